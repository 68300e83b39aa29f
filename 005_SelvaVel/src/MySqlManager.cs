/*
 * Turns one finished match's recorded data into MySQL rows. A singleton subscribes to the
 * SqlDataRecord event, and its handler passes each part of the event's RecordData to a writer for
 * one table. Most writers take a list, return at once when it is empty, and build multi-row INSERT
 * statements of up to 10000 rows each, using value tuples from InsertValues with every field
 * escaped and quoted. The game-info and result writers instead insert single rows through the
 * helper held in the static sql field. The constructor creates that helper and OnDestroy asks it
 * to close its connection.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 数据库连接对象
/// </summary>
public class MySqlManager : SQLServiceObject
{
    /// <summary>
    /// 数据库连接对象
    /// </summary>
    static MySqlHelper sql;

    private static MySqlManager m_instance;

    /// <summary>
    /// Builds the manager on the first read and returns the same object after that. The constructor
    /// is private, so this getter is the only way code outside the class gets an instance, and the
    /// static sql field is assigned only once through it.
    /// </summary>
    public static MySqlManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MySqlManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The helper is created before the handler is registered, so the handler never runs while sql
    /// is still unassigned.
    /// </summary>
    private MySqlManager():
        base()
    {
        sql = new MySqlHelper();

        AddEvent(EventDef.SqlDataRecord, OnSqlDataRecord);
    }

    public override void Start()
    {
    }

    /// <summary>
    /// Asks the shared helper to close its connection when the service is destroyed; the writers
    /// below all go through that same helper.
    /// </summary>
    public override void OnDestroy()
    {
        sql.CloseConnection();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// 记录SQL日志
    /// </summary>
    /// <param name="ev"></param>
    private void OnSqlDataRecord(SqlDataRecordEvent ev)
    {
        DateTime recodeTime = ev.RecordTime;
        RecordData data = ev.recordData;
        bool isSuccess = ev.isRecordSqlSuccess;
        TimeSpan consumeTime = ev.RecordEndTime - recodeTime;
        bool isSqlRetSuc = ev.isSqlRetSuc;

        // Tables are written in this fixed order, one call per table, with game info first and
        // result data last. Each list writer catches and logs its own exceptions, so one failing
        // table does not stop the ones after it. WriteTableGameInfo and WriteGameResultInfo have
        // no catch of their own, so an exception from them leaves this handler and skips the later
        // calls.
        WriteTableGameInfo(data.gameInfoData);
        WriteTableRobotStatus(data.robotStatusDataList);
        WriteWarningData(data.warningData);
        WriteSupplyData(data.supplyData);
        // atkSrcList goes to the weaponfire writer and dmgSrcList to the hpchange writer; the
        // method names do not follow the table names.
        WriteTableDmgSrc(data.atkSrcList);
        WriteTableHPChange(data.dmgSrcList);
        WriteTableDeadRobotInfo(data.deadInfoList);
        WriteKillInfoData(data.killInfoList);
        WriteBuffInfoData(data.RecordBuffInfoList);
        WriteUpgradeInfoData(data.UpgradeInfoList);
        WriteHitSourceData(data.hitSourceData);
        WriteUWBRFIDData(data.m_uwbData);
        WriteGameResultInfo(data.resultData);
    }

    /// <summary>
    /// Writes HitSource rows using the batching pattern that every list writer below shares. Each
    /// row becomes a quoted tuple, the tuples are joined into one INSERT per batch of up to 10000
    /// rows, and each batch is executed before the next one is built.
    /// </summary>
    private void WriteHitSourceData(List<HitSourceData> hitSourceData)
    {
        // An empty list writes nothing and logs nothing, not even the success message. A null list
        // throws here, before the try block, so the exception goes to the caller.
        if (hitSourceData.Count == 0)
        {
            return;
        }
        // The statement head is shared by every batch; each batch appends its own tuples to it.
        string insertStr_1 = "INSERT INTO HitSource VALUES ";

        try
        {
            int index = 0;
            // The batch count is Count / 10000 + 1, and the inner break stops at the end of the
            // list. For 25000 rows this gives 3 batches of 10000, 10000 and 5000 rows.
            for (int j = 0; j < hitSourceData.Count / 10000 + 1; ++j)
            {
                // A new builder for each batch keeps every statement to at most 10000 tuples.
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= hitSourceData.Count)
                    {
                        break;
                    }

                    // The second column is a 1-based running number taken from index. Because
                    // index is not reset between batches, the first row of the second batch gets
                    // 10001. Each field is turned into a string with + "" before it is escaped.
                    string insertStr_2 = InsertValues(new string[8] { hitSourceData[index].gameID + "",
                    (index + 1) + "",
                    hitSourceData[index].attackID + "",
                    hitSourceData[index].hpchangeID + "",
                    hitSourceData[index].gameTime + "",
                    hitSourceData[index].injuredRobotID + "",
                    hitSourceData[index].damageRobotBulletType + "",
                    hitSourceData[index].attackRobotID + ""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                // InsertValues ends every tuple with a comma. Dropping the last character leaves
                // the tuples separated by commas with none at the end, for example ('1', '1'
                // ),('1', '2' ).
                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                // If ExecuteQuery throws, the batches already executed stay written, the remaining
                // batches are skipped, and the catch below logs the failure.
                sql.ExecuteQuery(insertStr);
            }

            // Logged once after all batches have run, not once per batch.
            Shell.LogInfo_Game(LogType.Log_Other, 0, "HitSource 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "HitSource 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Writes UWB and RFID position records to the rfiduwb table as twelve-column rows, with the
    /// same batching and running numbers as WriteHitSourceData.
    /// </summary>
    private void WriteUWBRFIDData(List<UWBPosData> uwb_rfid)
    {
        if (uwb_rfid.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO rfiduwb VALUES ";

        try
        {

            int index = 0;
            for (int j = 0; j < uwb_rfid.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= uwb_rfid.Count)
                    {
                        break;
                    }

                    // x, z and yaw are formatted with f2, which rounds to two decimal places, so
                    // 3.14159 is stored as the text 3.14. The other fields use their default
                    // string form.
                    string insertStr_2 = InsertValues(new string[12] { uwb_rfid[index].gameId + "",
                    (index + 1) + "",
                    uwb_rfid[index].passTime + "",
                    uwb_rfid[index].robotId + "",
                    uwb_rfid[index].x.ToString("f2") + "",
                    uwb_rfid[index].y + "",
                    uwb_rfid[index].z.ToString("f2") + "",
                    uwb_rfid[index].yaw.ToString("f2") + "",
                    uwb_rfid[index].effect + "",
                    uwb_rfid[index].rfidType + "",
                    uwb_rfid[index].subType + "",
                    uwb_rfid[index].cardId + "",
                });

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "rfiduwb 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "rfiduwb 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Writes punishment rows with game ID, running number, game time, punish type, team ID and
    /// robot ID, in batches of up to 10000 rows as above.
    /// </summary>
    private void WriteWarningData(List<WarningNotifyRecord> warningData)
    {
        if (warningData.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO punishment VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < warningData.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= warningData.Count)
                    {
                        break;
                    }

                    string insertStr_2 = InsertValues(new string[6] { warningData[index].gameID + "",
                    (index + 1) + "",
                    warningData[index].gameTime+"",
                    warningData[index].punishType+"",
                    warningData[index].teamID+"",
                    warningData[index].robotID+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "warningData 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "warningData 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Writes kill records to the murder table, six columns per row: game ID, running number,
    /// dead_time, murder_id, dead_id and isFirstBlood.
    /// </summary>
    private void WriteKillInfoData(List<KillInfo> killInfoList)
    {
        if (killInfoList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO murder VALUES ";
        try
        {

            int index = 0;
            for (int j = 0; j < killInfoList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= killInfoList.Count)
                    {
                        break;
                    }

                    string insertStr_2 = InsertValues(new string[6] { killInfoList[index].gameID + "",
                    (index + 1) + "",
                    killInfoList[index].dead_time+"",
                    killInfoList[index].murder_id + "",
                    killInfoList[index].dead_id+"",
                    killInfoList[index].isFirstBlood+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "murder 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "murder 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Writes buff changes to the buff table. buff_key is passed without + "", so it must already
    /// be a string, and a null key is written as an empty quoted value because EscapeValue returns
    /// null and concatenation turns it into nothing.
    /// </summary>
    private void WriteBuffInfoData(List<RecordBuffInfo> recordBuffInfoList)
    {
        if (recordBuffInfoList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO buff VALUES ";

        try
        {

            int index = 0;
            for (int j = 0; j < recordBuffInfoList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= recordBuffInfoList.Count)
                    {
                        break;
                    }

                    string insertStr_2 = InsertValues(new string[6] { recordBuffInfoList[index].gameID + "",
                    (index + 1) + "",
                    recordBuffInfoList[index].robot_id + "",
                    recordBuffInfoList[index].time+"",
                    recordBuffInfoList[index].buff_key,
                    recordBuffInfoList[index].isAdd+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "buff 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "buff 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Writes one upgrade row per entry: robot, time, current level and current experience,
    /// numbered and batched like the other list writers.
    /// </summary>
    private void WriteUpgradeInfoData(List<UpgradeInfo> upgradeInfoList)
    {
        if (upgradeInfoList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO upgrade VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < upgradeInfoList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= upgradeInfoList.Count)
                    {
                        break;
                    }

                    string insertStr_2 = InsertValues(new string[6] { upgradeInfoList[index].gameID + "",
                    (index + 1) + "",
                    upgradeInfoList[index].robot_id + "",
                    upgradeInfoList[index].time+"",
                    upgradeInfoList[index].current_level+"",
                    upgradeInfoList[index].current_exp+""});


                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "upgrade 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "upgrade 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// 将GameInfoData结构体写数据库
    /// </summary>
    /// <param name="data"></param>
    private void WriteTableGameInfo(GameInfoData data)
    {
        // Inserts exactly one gameinfo row of 22 values through the helper's own InsertValues
        // rather than the batch builder. String fields such as team names, draws, emblems and
        // logos are passed as they are, and numeric fields are converted with + "".
        sql.InsertValues("gameinfo", new string[22] { data.game_id + "",
        data.webID+"",
        data.startTime,
        data.stage+"",
        data.round+"",
        data.red_team_id+"",
        data.red_team_name,
        data.red_team_draw,
        data.red_emblem,
        data.red_college_name,
        data.red_college_logo,
        data.red_score+"",
        data.blue_team_id+"",
        data.blue_team_name,
        data.blue_team_draw,
        data.blue_emblem,
        data.blue_college_name,
        data.blue_college_logo,
        data.blue_score+"",
        data.winner_team+"",
        data.win_reason+"",
        data.game_duration+"" });

        Shell.LogInfo_Game(LogType.Log_Other, 0, "GameInfoData");
    }

    /// <summary>
    /// 将伤害来源写入数据库
    /// </summary>
    private void WriteTableHPChange(List<DamageSrcData> DmgSrcList)
    {
        // Writes HP changes to hpchange. Unlike most writers, the second column is the record's
        // own damageID rather than the running number.
        if (DmgSrcList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO hpchange VALUES ";

        try
        {
            // 记录伤害来源信息
            int index = 0;
            for (int j = 0; j < DmgSrcList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= DmgSrcList.Count)
                    {
                        break;
                    }

                    DamageSrcData temp = DmgSrcList[index];
                    // The seventh column is always the literal "0". The last four columns are the
                    // gps position and yaw, each formatted to two decimal places.
                    string insertStr_2 = InsertValues(new string[12] { temp.gameID + "",
                    temp.damageID+"",
                    temp.userId+"",
                    temp.gametime+"",
                    temp.remainHP+"",
                    temp.hpChangeType+"",
                    "0",
                    temp.hpChange+"",
                    temp.gps.x.ToString("f2") + "",
                    temp.gps.y.ToString("f2") + "",
                    temp.gps.z.ToString("f2") + "",
                    temp.gps.yaw.ToString("f2") + ""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "hpchange 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "hpchange 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// 将机器人状态写入数据库
    /// </summary>
    /// <param name="robotStatusDataList"></param>
    private void WriteTableRobotStatus(List<RobotStatusData> robotStatusDataList)
    {
        // Writes robot status samples to robotstatus, eleven columns per row, with the running
        // number second. x, y, z and yaw are rounded to two decimal places by f2, followed by
        // power and the two shooter heat values.
        if (robotStatusDataList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO robotstatus VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < robotStatusDataList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= robotStatusDataList.Count)
                    {
                        break;
                    }

                    RobotStatusData temp = robotStatusDataList[index];
                    string insertStr_2 = InsertValues(new string[11] { temp.gameID + "",
                    (index + 1) + "",
                    temp.gametime+"",
                    temp.userId+"",
                    temp.x.ToString("f2"),
                    temp.y.ToString("f2"),
                    temp.z.ToString("f2"),
                    temp.yaw.ToString("f2")+"",
                    temp.power+"",
                    temp.small_shooter_heat1+"",
                    temp.big_shooter_heat+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "RobotStatus 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "RobotStatus 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// Builds one tuple for a multi-row VALUES list. Each value is escaped, wrapped in single
    /// quotes and separated by ", ", and the result ends in " )," for the batch builder to trim.
    /// For the values 7 and 3 the result is ('7', '3' ),. At least one value is required, because
    /// values[0] is read unconditionally and an empty array throws IndexOutOfRangeException.
    /// </summary>
    public string InsertValues(params string[] values)
    {
        string insertStr = "('" + EscapeValue(values[0]) + "'";
        for (int i = 1; i < values.Length; ++i)
        {
            insertStr = insertStr + ", '" + EscapeValue(values[i]) + "'";
        }
        insertStr += " ),";
        return insertStr;
    }

    /// <summary>
    /// The full namespace selects the MySql.Data library's EscapeString, which escapes quotes and
    /// other special characters. The unqualified MySqlHelper in this file is the type of the sql
    /// field. A null value is returned unchanged.
    /// </summary>
    private static string EscapeValue(string value)
    {
        return value == null ? value : MySql.Data.MySqlClient.MySqlHelper.EscapeString(value);
    }

    /// <summary>
    /// 写入每个机器人死亡信息
    /// </summary>
    /// <param name="deadInfoList"></param>
    private void WriteTableDeadRobotInfo(List<RobotRobotDeadInfo> deadInfoList)
    {
        // Writes one robotdeadinfo row of 17 columns per death record. Here the running number is
        // the third column, after userId. It is followed by gametime, isFirstBlood, deadReason,
        // the fields from byattack to bywifioffline, and all, each copied as its string form.
        if (deadInfoList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO robotdeadinfo VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < deadInfoList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= deadInfoList.Count)
                    {
                        break;
                    }

                    RobotRobotDeadInfo temp = deadInfoList[index];
                    string insertStr_2 = InsertValues(new string[17] { temp.gameID + "",
                    temp.userId+"",
                    (index + 1) + "",
                    temp.gametime+"",
                    temp.isFirstBlood+"",
                    temp.deadReason+"",
                    temp.byattack+"",
                    temp.byoverspeed+"",
                    temp.byoverfreq+"",
                    temp.byoverpower+"",
                    temp.byoverheat+"",
                    temp.bymoduleoffline+"",
                    temp.bypunish+"",
                    temp.bykill+"",
                    temp.bycrash+"",
                    temp.bywifioffline+"",
                    temp.all+"" });

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "robotdeadinfo 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "robotdeadinfo 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// 记录攻击来源相关信息
    /// </summary>
    private void WriteTableDmgSrc(List<AttackSrcData> AtkSrcList)
    {
        // Writes shot records to weaponfire. The record's attackID is the second column and a
        // literal "0" is the fourth; compass, x, y and z are formatted to two decimal places, and
        // freq comes last.
        if (AtkSrcList.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO weaponfire VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < AtkSrcList.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= AtkSrcList.Count)
                    {
                        break;
                    }

                    AttackSrcData temp = AtkSrcList[index];
                    string insertStr_2 = InsertValues(new string[12] { temp.gameID + "",
                    temp.attackID+"",
                    temp.userId+"",
                    "0",
                    temp.gametime.ToString()+"",
                    temp.hitType+"",
                    temp.speed+"",
                    temp.compass.ToString("f2"),
                    temp.x.ToString("f2"),
                    temp.y.ToString("f2"),
                    temp.z.ToString("f2")+"",
                    temp.freq+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "robotdeadinfo 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "robotdeadinfo 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }

    /// <summary>
    /// 将游戏结果信息写入数据库
    /// </summary>
    private void WriteGameResultInfo(GameResultData result)
    {
        // Walks the robots known to DataManager and maps each robot id to a slot in
        // result.robotsData with UserIDConvertor. A robotresultdata row of 20 values is inserted
        // only when that slot's is_joined is 1, so robots that did not join get no row. Every
        // mapped index must lie within robotsData.
        foreach (RobotData i in DataManager.Instance.GetRobotDataIterator())
        {
            int index = UserIDConvertor.GetRobotIndexByID(i.id);
            if (result.robotsData[index].is_joined == 1)
                sql.InsertValues("robotresultdata", new string[20] {result.GameID+"",
                result.robotsData[index].robot_id+"",
                result.robotsData[index].robot_type+"",
                result.robotsData[index].cur_hp+"",
                result.robotsData[index].max_hp+"",
                result.robotsData[index].is_connected+"",
                result.robotsData[index].dead_reason+"",
                result.robotsData[index].be_hited_val+"",
                result.robotsData[index].shoot_num+"",
                result.robotsData[index].kill_num+"",
                result.robotsData[index].dead_num+"",
                result.robotsData[index].reborn_num+"",
                result.robotsData[index].cur_level+"",
                result.robotsData[index].assist_num+"",
                result.robotsData[index].small_hit_num+"",
                result.robotsData[index].big_hit_num+"",
                result.robotsData[index].hit_base_bullet_num+"",
                result.robotsData[index].hit_base_golf_num+"",
                result.robotsData[index].warning2+"",
                result.robotsData[index].warning3+""});
        }

        //战队信息，参与两方
        for (int index = 0; index < 2; index++)
        {
            // teamData must hold at least two entries, or the index throws. Each row has 16 values
            // and starts with the game ID.
            sql.InsertValues("teamresultData", new string[16] { result.GameID+"",
            result.teamData[index].team_id+"",
            result.teamData[index].score+"",
            result.teamData[index].current_hp+"",
            result.teamData[index].total_hp+"",
            result.teamData[index].warning1+"",
            result.teamData[index].warning2+"",
            result.teamData[index].kill_count+"",
            result.teamData[index].small_rune_count+"",
            result.teamData[index].big_rune_count+"",
            result.teamData[index].hits+"",
            result.teamData[index].team_web_id+"",
            result.teamData[index].shoot_num+"",
            result.teamData[index].reborn_num+"",
            result.teamData[index].assist_num+"",
            result.teamData[index].dead_num+""});
        }

        Shell.LogInfo_Game(LogType.Log_Other, 0, "GameResultData");
    }

    /// <summary>
    /// Writes supply events to supplyrecord with game time, userId, supplyId and the bullet,
    /// freedBox and orderBox counts, batched and numbered like the other list writers.
    /// </summary>
    private void WriteSupplyData(List<SupplyRecord> supplyData)
    {
        if (supplyData.Count == 0)
        {
            return;
        }

        string insertStr_1 = "INSERT INTO supplyrecord VALUES ";

        try
        {
            int index = 0;
            for (int j = 0; j < supplyData.Count / 10000 + 1; ++j)
            {
                StringBuilder strBuilder = new StringBuilder();

                for (int i = 0; i < 10000; ++i)
                {
                    if (index >= supplyData.Count)
                    {
                        break;
                    }

                    string insertStr_2 = InsertValues(new string[8] { supplyData[index].gameID + "",
                    (index + 1) + "",
                    supplyData[index].gametime+"",
                    supplyData[index].userId+"",
                    supplyData[index].supplyId+"",
                    supplyData[index].bullet+"",
                    supplyData[index].freedBox+"",
                    supplyData[index].orderBox+""});

                    strBuilder.Append(insertStr_2);
                    ++index;
                }

                if (strBuilder.Length > 0)
                {
                    strBuilder.Remove(strBuilder.Length - 1, 1);
                }

                string insertStr = insertStr_1 + strBuilder;

                sql.ExecuteQuery(insertStr);
            }

            Shell.LogInfo_Game(LogType.Log_Other, 0, "supplyrecord 写入成功");
        }
        catch (Exception e)
        {
            Shell.LogInfo_Game(LogType.Log_Other, 0, "supplyrecord 写入失败");
            Shell.LogError_Game(LogType.Log_Other, 0, e.Message);
        }
    }
}
