/*
 * Collects one match's records from game events into a RecordData and hands the record off when
 * the match ends. The private constructor, reached only through the lazily created Instance,
 * registers a handler per event type and starts a background thread that writes queued attack
 * reports to CSV files on the desktop. Most handlers append event payloads to lists in
 * m_recordData. OnGameInfoDataReq sends results, posts the filled record to the SQL service and
 * starts a fresh one. HP changes from hits go to DetectAttacker for attacker lookup.
 */
using System;
using System.Text;
using System.Threading;
using System.IO;

public class RecordManager : GameServiceObject
{
    static RecordManager m_instance;
    public static RecordManager Instance
    {
        get
        {
            // Created on first access; the handlers are registered in the constructor, so no
            // events are recorded before Instance is first read.
            if (m_instance == null)
            {
                m_instance = new RecordManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Replaced by a fresh instance in OnGameInfoDataReq and OnClearRecord; the writer thread reads
    /// this field anew on each pass.
    /// </summary>
    public RecordData m_recordData= null;


    DataAnalysis m_dataAnalysis = null;

    private RecordManager()
    {
        m_recordData = new RecordData();
        m_dataAnalysis = new DataAnalysis(this);

        AddEvent(EventDef.RobotsHitValReq, OnRobotsHitValEventReq);
        AddEvent(EventDef.GameInfoDataReq, OnGameInfoDataReq);
        AddEvent(EventDef.RobotStatusReq, OnRobotStatusReq);
        AddEvent(EventDef.ClearRecordReq, OnClearRecord);
        AddEvent(EventDef.WarningRecordReq, OnWarningNotifyRecord);
        AddEvent(EventDef.GameResultDataToRecord, OnGameResultDataReqEvent);
        AddEvent(EventDef.RobotDeadToRecord, OnRobotDeadReqEvent);
        AddEvent(EventDef.KillInfoToRecord, OnRobotKillInfoEvent);
        AddEvent(EventDef.BuffToRecord, OnBuffToRecord);
        AddEvent(EventDef.UpgradeToRecord, OnUpgradeInfoEvent);
        AddEvent(EventDef.UWBPosDataNotify, OnUWBPosDataNotify);
        AddEvent(EventDef.SupplyRecordReq, OnSupplyNotifyRecord);
        AddEvent(EventDef.HPChangeRecord, OnHPChangeRecord);
        AddEvent(EventDef.AttackSrcDataReq, OnAttackSrcDataReq)
            ;
        Thread th = new Thread(AttackIOWrite);
        // As a background thread it does not keep the process alive at exit, since AttackIOWrite
        // loops forever.
        th.IsBackground = true;
        th.Start();
    }

    private void OnRobotStatusReq(RobotStatusReqEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.robotStatusDataList.Add(ev.robotStatusData);
    }

    private void OnClearRecord(ClearRecordEvent ev)
    {
        // Discards everything collected so far without posting it anywhere.
        m_recordData = new RecordData();
    }
    private void OnWarningNotifyRecord(WarningNotifyRecordEvent ev)
    {

        // Copies the fields into a separate record type instead of storing the event's own object.
        WarningNotifyRecord record = new WarningNotifyRecord();
        record.gameID = ev.warningNotify.gameID;
        record.gameTime = ev.warningNotify.gameTime;
        record.punishType = ev.warningNotify.punishType;
        record.teamID = ev.warningNotify.teamID;
        record.robotID = ev.warningNotify.robotID;


        m_recordData.warningData.Add(record);

    } 

    private void OnSupplyNotifyRecord(SupplyNotifyRecordEvent ev)
    {
        SupplyRecord record = new SupplyRecord();
        record.gameID = ev.supplydata.gameID;
        record.gametime = ev.supplydata.gametime;
        record.userId = ev.supplydata.userId;
        record.supplyId = ev.supplydata.supplyId;
        record.bullet = ev.supplydata.bullet;
        record.freedBox = ev.supplydata.freedBox;
        record.orderBox = ev.supplydata.orderBox;
        m_recordData.supplyData.Add(record);
    }
    private void OnGameResultDataReqEvent(GameResultDataReqEvent ev)
    {
        if (m_recordData == null) return;

        // A later result event overwrites an earlier one, so only one result is kept per record.
        m_recordData.resultData = ev.resultGameData;
    }
    private void OnRobotDeadReqEvent(RobotDeadReqEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.deadInfoList.Add(ev.robotDeadInfoData);
    }
    private void OnRobotKillInfoEvent(RobotKillInfoEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.killInfoList.Add(ev.robotKillInfo);
    }
    private void OnBuffToRecord(BuffToRecordEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.RecordBuffInfoList.Add(ev.recordBuffInfo);
    }
    private void OnUpgradeInfoEvent(UpgradeInfoEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.UpgradeInfoList.Add(ev.upgradeInfo);
    }
    private void OnUWBPosDataNotify(UWBPosDataNotifyEvent ev)
    {
        m_recordData.m_uwbData.Add(ev.uwbdata);
    }

    private void OnGameInfoDataReq(GameInfoDataReqEvent ev)
    {
        if (m_recordData == null) return;

        m_recordData.gameInfoData = ev.gameInfoData;

        // The order matters: results are sent and the filled record is posted before the field is
        // swapped, so the SQL service gets this match's data and later events land in the new
        // record.
        GameSystemManager.Instance.SendGameResultData();

        SqlDataRecordEvent evt = new SqlDataRecordEvent(0);
        evt.data = m_recordData;
        PostEvent(ServiceID.SQL, evt);

        m_recordData = new RecordData();

    }

    #region GetRobotRecord
    //打击伤害事件
    private void OnRobotsHitValEventReq(RobotsHitValReqEvent ev)
    {
        RobotsHitValAckEvent evt = null;
        // The reply is built entirely by DataAnalysis and sent straight back.
        evt = m_dataAnalysis.GetRobotsHisVal();
        SendEvent(evt);
    }

    //死亡统计事件
    public void StatisticInjuryRatio(RecordDeathEvent evt)
    {
        hp_change_detail_pct detail = m_dataAnalysis.GetInjuryRatio(evt.userid);
    }

    private void SendDeathStatistics(int userID, int hpchangeType, hp_change_detail_pct detail)
    {
        RobotDeathNotify msg1;
        msg1 = default(RobotDeathNotify);
        // Both values are narrowed to byte, so a type or id above 255 wraps, e.g. 256 becomes 0.
        msg1.deathReason = (byte)hpchangeType;
        msg1.robotid_death = (byte)userID;
        PostProto(ProtoDef.RobotDeathNotify, msg1,UserID.CLIENTS_ALL);
    }
    #endregion


    private void OnAttackSrcDataReq(AttackSrcDataReqEvent ev)
    {
        if (m_recordData == null) return;
        m_recordData.atkSrcList.Add(ev.attackSrcData);
    }

    private void OnHPChangeRecord(HPChangedRecordEvent ev)
    {
        if (m_recordData == null) return;

        // The change is stored in dmgSrcList first, whatever its type, and the stored object is
        // what DetectAttacker receives.
        DamageSrcData damageSrcData = RecordHp(ev);

        // Types 1 and 2 are the hit kinds that start an attacker search; every other type takes
        // the non-attack branch.
        if (ev.hpchangeType == 2 || ev.hpchangeType== 1)
        {
            DetectAttacker DetectAttacker = new DetectAttacker(ev);
            DetectAttacker.StartFindAttacker(damageSrcData, ev);
        }
        else //非攻击类型掉血
        {
            #region 记录触发器掉血死亡信息
            // mainType 3 is the value RecordHp marks as fatal; for a non-attack death the notice
            // names no murderer (both ids 0) and no assist.
            if (ev.mainType == 3)
            {
                RobotDeathKillerNotifyEvent robotDeathKillerNotifyEvent = new RobotDeathKillerNotifyEvent(0);
                robotDeathKillerNotifyEvent.deathRtId = ev.userid;
                robotDeathKillerNotifyEvent.originMurderId = 0;
                robotDeathKillerNotifyEvent.finalmurdererId = 0;
                robotDeathKillerNotifyEvent.assistId = null;
                SendEvent(robotDeathKillerNotifyEvent);
            }

#endregion
        }
 
    }

    DamageSrcData RecordHp(HPChangedRecordEvent ev)
    {
        if (m_recordData == null) return null;

        DamageSrcData hp = new DamageSrcData();
        hp.gameID = ev.gameID;
        hp.damageID = ev.hpChangeID;
        hp.userId = ev.userid;
        hp.gametime = ev.hpChangeTime;
        hp.hpChangeType = ev.hpchangeType;
        hp.hpChange = ev.hpchange;
        hp.dir = ev.dir;
        hp.gps = ev.gps;
        // bFatal is true only when mainType is 3.
        hp.bFatal = ev.mainType == 3 ? true : false;
        hp.remainHP = ev.remainHP;

        if (m_recordData == null) return null;

        m_recordData.dmgSrcList.Add(hp);

        return hp;
    }

    /// <summary>
    /// Polls every 100 ms and writes queued reports one by one. It reads m_recordData on each pass, so
    /// after a match-end swap it drains the new record's queue.
    /// </summary>
    void AttackIOWrite()
    {
        while (true)
        {
            AttackDetectReport item;
            // Empties the whole queue before sleeping, so a burst of reports is written in one
            // pass.
            while (m_recordData.attackLogData.TryDequeue(out item))
            {
                this.SaveCSV(item);
            }
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Example: robot 3 in game 1001 gives Desktop/攻击检测数据/比赛ID1001/3号机器人受击信息.csv, with the parent
    /// and game folders created when missing.
    /// </summary>
    private string GetDocumentPath(int die_robotid, long gameID)
    {
        //指定路径 桌面
        string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
        string folderPath = System.IO.Path.Combine(strPath, "攻击检测数据");
        string gameIdFloderPath = System.IO.Path.Combine(folderPath, "比赛ID" + gameID);
        string fileName = System.IO.Path.Combine(gameIdFloderPath, die_robotid + "号机器人受击信息.csv");

        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }
        if (!Directory.Exists(gameIdFloderPath))
        {
            Directory.CreateDirectory(gameIdFloderPath);
        }

        return fileName;
    }

    void SaveCSV(object _data)
    {
        if (_data == null) return;
        AttackDetectReport report = (AttackDetectReport)_data;
        if (report == null) return;
        // The file is chosen by the hit robot and the game, so all reports for one robot in one
        // match collect in the same file.
        string FilePath = this.GetDocumentPath(report.dmgData.userId, report.dmgData.gameID);
        FileStream fileStream = null;
        StreamWriter writer = null;
        try
        {
            // Append mode adds to an existing file, and each report writes its own headers, so a
            // file holding several reports repeats them.
            fileStream = new FileStream(FilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
            writer = new StreamWriter(fileStream, System.Text.Encoding.UTF8);//加入UTF8防止中文乱码 
            
            // Each report is four lines: victim header, victim row, attacker header, attacker row.
            writer.WriteLine(GetTitle1());
            if (report.dmgData != null)
            {
                writer.WriteLine(GetText(report.dmgData));
            }


            writer.WriteLine(GetTitle2());
            writer.WriteLine(GetText(report.attacker, "攻击者"));
        }
        catch (Exception e)
        {
            // On error the exception is printed and this report is lost, since it was already
            // dequeued; the writer thread keeps running.
            Utility.PrintException(e);
        }
        finally
        {
            // The writer is closed before the stream it wraps.
            if (writer != null) writer.Close();
            if (fileStream != null) fileStream.Close();
        }
    }

    /// <summary>
    /// Nine columns, matching GetText(DamageSrcData) one for one.
    /// </summary>
    string GetTitle1()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("类型");
        sb.Append(",");
        sb.Append("ID");
        sb.Append(",");
        sb.Append("比赛时间");
        sb.Append(",");
        sb.Append("受击类型");
        sb.Append(",");
        sb.Append("受击方向");
        sb.Append(",");
        sb.Append("扣血值");
        sb.Append(",");
        sb.Append("X");
        sb.Append(",");
        sb.Append("Y");
        sb.Append(",");
        sb.Append("Yaw");
        return sb.ToString();
    }
    /// <summary>
    /// Fourteen columns matching GetText(AttackResult, string); the "-" column lines up with that
    /// row's blank value, which keeps X, Y and Yaw in columns seven to nine, as in the victim rows.
    /// </summary>
    string GetTitle2()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("类型");
        sb.Append(",");
        sb.Append("ID");
        sb.Append(",");
        sb.Append("比赛时间");
        sb.Append(",");
        sb.Append("子弹类型");
        sb.Append(",");
        sb.Append("子弹速度");
        sb.Append(",");
        sb.Append("-");
        sb.Append(",");
        sb.Append("X");
        sb.Append(",");
        sb.Append("Y");
        sb.Append(",");
        sb.Append("Yaw");
        sb.Append(",");
        sb.Append("距离权重");
        sb.Append(",");
        sb.Append("角度权重");
        sb.Append(",");
        sb.Append("攻击类型权重");
        sb.Append(",");
        sb.Append("队伍权重");
        sb.Append(",");
        sb.Append("总权重");
        return sb.ToString();
    }
    string GetText(DamageSrcData _data)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("受击者");
        sb.Append(",");
        sb.Append(_data.userId);
        sb.Append(",");
        sb.Append(_data.gametime);
        sb.Append(",");
        sb.Append(GetbHitString(_data.hpChangeType));
        sb.Append(",");
        sb.Append(_data.dir);
        sb.Append(",");
        sb.Append(_data.hpChange);
        sb.Append(",");
        sb.Append(_data.gps.x);
        sb.Append(",");
        sb.Append(_data.gps.y);
        sb.Append(",");
        sb.Append(_data.gps.yaw);
        return sb.ToString();
    }
    string GetText(AttackResult _data,string killerIdentity)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(killerIdentity);
        sb.Append(",");
        sb.Append(_data.src.userId);
        sb.Append(",");
        sb.Append(_data.src.gametime);
        sb.Append(",");
        // Attacker rows map hitType through eAttackReason in GetHitString, while victim rows use
        // GetbHitString.
        sb.Append(GetHitString(_data.src.hitType));
        sb.Append(",");
        sb.Append(_data.src.speed);
        sb.Append(",");
        sb.Append(" ");
        sb.Append(",");
        sb.Append(_data.src.x);
        sb.Append(",");
        sb.Append(_data.src.y);
        sb.Append(",");
        // compass is the value written under the Yaw header for the attacker.
        sb.Append(_data.src.compass);
        sb.Append(",");
        sb.Append(_data.weight.factorDistance);
        sb.Append(",");
        sb.Append(_data.weight.factorAngle);
        sb.Append(",");
        sb.Append(_data.weight.factorBulletType);
        sb.Append(",");
        sb.Append(_data.weight.factorTeam);
        sb.Append(",");
        sb.Append(_data.weight.total);
        return sb.ToString();
    }

    /// <summary>
    /// Any id not matched here gives 未知.
    /// </summary>
    string GetHitString(int typeID)
    {
        if (typeID == (int)eAttackReason.ChassisHit)
        {
            return "小子弹";
        }
        else if (typeID == (int)eAttackReason.PenalizeHit)
        {
            return "碰撞";
        }
        else if (typeID == (int)eAttackReason.GolfHit)
        {
            return "高尔夫";
        }
        else if (typeID == (int)eAttackReason.Golfhit_delay)
        {
            return "飞镖";
        }
        else return "未知";
    }
    string GetbHitString(int typeID)
    {
        // HpChangeType and DamageForm constants share one switch, so their values must all differ
        // or the case labels would not compile.
        switch (typeID)
        {
            case (int)HpChangeType.BulletHit:
                return "小子弹";
            case (int)HpChangeType.GolfHit:
                return "高尔夫";
            case (int)HpChangeType.PhenetterHit:
                return "撞击";
            case (int)DamageForm.deadByPowerOutage:
                return "超功率";
            case (int)DamageForm.deadByOverHeat:
                return "超频";
            case (int)DamageForm.deadBySpeed:
                return "超速";
            case (int)DamageForm.deadByHeat:
                return "超热量";
            case (int)DamageForm.deadByCNOffline:
                return "模块离线";
            case (int)DamageForm.deadByWLIOffline:
                return "WIFI离线";
            case (int)DamageForm.deadByGate:
                return "服务器杀死";
            default:
                return "未知";
        }
    }
}
