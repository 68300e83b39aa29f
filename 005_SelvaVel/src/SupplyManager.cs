/*
 * Owns the four supply stations and each team's bullet budget, and routes control and student
 * requests to the right station. Start must run before use: it creates the stations at indices 1
 * to 4 and subscribes to station reports and progress changes. Each progress change tears down the
 * top-up timer and the scheduled events, switches reloading on or off, and in battle loads the
 * starting budget and rebuilds both. Update stops the periodic top-up after StopAddBulletTime and
 * applies at most one due scheduled event per frame. Release requests debit the team budget before
 * the station is ordered. Game mode 2 replaces the budget on each top-up instead of adding to it.
 */
using System;
using System.Collections.Generic;

public class SupplyManager : GameServiceObject
{
    /// <summary>
    /// Lazily creates the instance with no locking, and supplyArr stays null until Start runs.
    /// </summary>
    public static SupplyManager Instance
    {
        get
        {
            if (SupplyManager.m_ins == null)
            {
                SupplyManager.m_ins = new SupplyManager();
            }
            return SupplyManager.m_ins;
        }
    }

    public override void Start()
    {
        // The array has length 5 so station ids 1 to 4 index it directly. Slot 0 stays null, and
        // CheckSupplyId rejects it.
        this.supplyArr = new SupplyEnv[5];
        this.m_data = DataManager.Instance;
        this.supplyArr[1] = new SupplyEnv(1, 32, "红方1号补给站");
        this.supplyArr[2] = new SupplyEnv(2, 33, "红方2号补给站");
        this.supplyArr[3] = new SupplyEnv(3, 34, "蓝方1号补给站");
        this.supplyArr[4] = new SupplyEnv(4, 35, "蓝方2号补给站");
        base.AddEvent(ProtoDef.SupplyStateReport, new Action<RecvProtoEvent>(this.OnUpdateSupplyState));
        base.AddEvent(EventDef.NotifyGameProgress, new Action<NotifyGameProgressEvent>(this.OnNotifyGameProgress));
    }

    public override void Update()
    {
        if (this.addBulletTimer != null && this.m_data.passTime >= EnvSettingConfig.StopAddBulletTime)
        {
            this.addBulletTimer.Kill();
            this.addBulletTimer = null;
        }
        if (this.bulletEventList != null && this.bulletEventList.Count > 0)
        {
            // Every box is advanced first. Then the first accepted box is applied and removed, and
            // the early return ends the frame, so later due boxes wait for the next Update. The
            // removal happens in an index loop because a foreach over the list could not remove
            // items.
            foreach (AddBulletTimingBox timingBox in this.bulletEventList)
            {
                timingBox.Update();
            }
            for (int i = 0; i < this.bulletEventList.Count; i++)
            {
                if (this.bulletEventList[i].Accept())
                {
                    AddBulletTimingBox addBulletTimingBox = this.bulletEventList[i];
                    this.AddBullet(addBulletTimingBox.bullet);
                    this.bulletEventList.Remove(addBulletTimingBox);
                    return;
                }
            }
        }
    }

    private void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Timers and events are cleared on every progress change, so only the BATTLE branch below
        // recreates them.
        if (this.addBulletTimer != null)
        {
            this.addBulletTimer.Kill();
            this.addBulletTimer = null;
        }
        if (this.bulletEventList != null)
        {
            this.bulletEventList.Clear();
            this.bulletEventList = null;
        }
        switch (ev.progress)
        {
            // Progress 2 opens reloading on all four stations, and 3 to 5 close it.
            case 2:
                // 打开装填
                this.supplyArr[1].SendReloadEnvOrder(1);
                this.supplyArr[2].SendReloadEnvOrder(1);
                this.supplyArr[3].SendReloadEnvOrder(1);
                this.supplyArr[4].SendReloadEnvOrder(1);
                break;
            case 3:
            case 4:
            case 5:
                // 关闭装填
                this.supplyArr[1].SendReloadEnvOrder(0);
                this.supplyArr[2].SendReloadEnvOrder(0);
                this.supplyArr[3].SendReloadEnvOrder(0);
                this.supplyArr[4].SendReloadEnvOrder(0);
                break;
        }
        // For example, if stations 2 and 4 are connected below 36 boxes, one message lists both
        // labels followed by the warning text, shown through station 1.
        if (ev.progress == GameProgressType.SELFCHECK)
        {
            // 检查补给站是否装满子弹
            string text = string.Empty;
            text += this.supplyArr[1].CheckSelfIsReloadFull();
            text += this.supplyArr[2].CheckSelfIsReloadFull();
            text += this.supplyArr[3].CheckSelfIsReloadFull();
            text += this.supplyArr[4].CheckSelfIsReloadFull();
            if (!string.IsNullOrEmpty(text))
            {
                text += "未装填完36盒";
                this.supplyArr[1].SendMessageToServerUI(text);
            }
        }
        // Battle loads the starting budget. Every other progress zeroes all four counters, and
        // FREE then sets both remaining totals to 999.
        if (ev.progress == GameProgressType.BATTLE)
        {
            this.InitGameStartSupplyInfo();
        }
        else
        {
            this.redLeftBullets = 0;
            this.redUsedBullets = 0;
            this.blueLeftBullets = 0;
            this.blueUsedBullets = 0;
        }
        if (ev.progress == GameProgressType.FREE)
        {
            this.redLeftBullets = 999;
            this.blueLeftBullets = 999;
        }
        // 清空补弹数据
        for (int i = 1; i <= 4; i++)
        {
            this.supplyArr[i].maker = 0;
            this.supplyArr[i].makeBullets = 0;
        }
    }

    private void InitGameStartSupplyInfo()
    {
        this.redLeftBullets = EnvSettingConfig.StartBulletNum;
        this.blueLeftBullets = EnvSettingConfig.StartBulletNum;
        this.addBulletTimer = new Timer();
        // The config gives seconds and the interval takes milliseconds, so 60 becomes 60000.
        this.addBulletTimer.Interval = EnvSettingConfig.AddBulletTimeSpan * 1000;
        this.addBulletTimer.Tick += this.OnAddBullet;
        this.addBulletTimer.Start();
        BulletEventBox[] bulletEventArr = EnvSettingConfig.BulletEventArr;
        if (bulletEventArr != null && bulletEventArr.Length != 0)
        {
            this.bulletEventList = new List<AddBulletTimingBox>();
            foreach (BulletEventBox bulletEventBox in bulletEventArr)
            {
                // Each scheduled event gets a fresh box starting at curTime 0, measured from the
                // moment the battle begins.
                AddBulletTimingBox addBulletTimingBox = new AddBulletTimingBox();
                addBulletTimingBox.curTime = 0f;
                addBulletTimingBox.fixTime = bulletEventBox.time;
                addBulletTimingBox.bullet = bulletEventBox.bulletNum;
                this.bulletEventList.Add(addBulletTimingBox);
            }
        }
    }

    private void OnAddBullet()
    {
        // In mode 2 each top-up sets both budgets to the amount, with no client notice or log.
        // Otherwise it adds the amount to both teams and notifies the student clients.
        if (this.m_data.GameMode == 2)
        {
            this.redLeftBullets = EnvSettingConfig.AddBulletNum;
            this.blueLeftBullets = EnvSettingConfig.AddBulletNum;
            return;
        }
        this.redLeftBullets += EnvSettingConfig.AddBulletNum;
        this.blueLeftBullets += EnvSettingConfig.AddBulletNum;
        this.NotifyAddBulletOnlyToClient();
        Shell.LogSuc_Game(LogType.Log_Other, 0, "补给站加学生可用子弹：{0}, 红方总剩余：{1},蓝方总剩余：{2}", new object[]
        {
            EnvSettingConfig.AddBulletNum,
            this.redLeftBullets,
            this.blueLeftBullets
        });
    }

    private void AddBullet(int bullet)
    {
        if (this.m_data.GameMode == 2)
        {
            this.redLeftBullets = bullet;
            this.blueLeftBullets = bullet;
            return;
        }
        this.redLeftBullets += bullet;
        this.blueLeftBullets += bullet;
        this.NotifyAddBulletOnlyToClient();
        Shell.LogSuc_Game(LogType.Log_Other, 0, "补给站加学生可用子弹：{0}, 红方总剩余：{1},蓝方总剩余：{2}", new object[]
        {
            bullet,
            this.redLeftBullets,
            this.blueLeftBullets
        });
    }

    private void OnUpdateSupplyState(RecvProtoEvent ev)
    {
        SupplyReport supplyReport = (SupplyReport)ev.proto;
        // Converts station user ids 32 to 35 into indices 1 to 4; for example, 33 - 32 + 1 = 2.
        // User id 31 maps to the empty slot 0 and is ignored, like any out-of-range id.
        int num = ev.userid - 32 + 1;
        if (num < 0 || num >= this.supplyArr.Length || this.supplyArr[num] == null)
        {
            return;
        }
        this.supplyArr[num].report = supplyReport;
        // This runs before state is overwritten, so it compares the stored previous state with the
        // new one. Only a change from 1 to 0 sends the student-interface status.
        this.CheckSendStuProto(num, (int)supplyReport.state);
        this.supplyArr[num].state = (int)supplyReport.state;
        this.supplyArr[num].readyBox = supplyReport.box_readyNum;
        this.supplyArr[num].freedBox = supplyReport.box_freedNum;
    }

    private void CheckSendStuProto(int supplyid, int curState)
    {
        if (this.supplyArr[supplyid].report == null)
        {
            return;
        }
        if (curState != 0)
        {
            return;
        }
        if (this.supplyArr[supplyid].state != 1)
        {
            return;
        }
        this.supplyArr[supplyid].SendProtoForStuInterface();
    }

    private void NotifyAddBulletOnlyToClient()
    {
        AddBulletNotify addBulletNotify = new AddBulletNotify();
        addBulletNotify.MagazineUserId = 0;
        // The same notice goes to user ids 41 to 46 and 51 to 56, one post each.
        for (int i = 41; i <= 46; i++)
        {
            base.PostProto(ProtoDef.AddBulletNotify, addBulletNotify, i);
        }
        for (int i = 51; i <= 56; i++)
        {
            base.PostProto(ProtoDef.AddBulletNotify, addBulletNotify, i);
        }
    }

    /// <summary>
    /// Only runs in mode 2 and only for 50 or 100 bullets. Team 1 uses station 1 and team 2 uses
    /// station 3; any other team id does nothing. For example, with red at 80, a request for 100 is
    /// refused, and a request for 50 leaves 30 and orders 50 from station 1. This path does not
    /// check freeze.
    /// </summary>
    public void OnStuMakeBullets(int teamid, byte robotid, byte bullets)
    {
        if (this.m_data.GameMode != 2)
        {
            return;
        }
        if (bullets != 50 && bullets != 100)
        {
            return;
        }
        int num = 0;
        bool flag = false;
        bool flag2 = false;
        int num2 = 0;
        if (teamid == 1)
        {
            num = 1;
            num2 = this.redLeftBullets;
            if (this.redLeftBullets == 0)
            {
                flag = true;
            }
            if (bullets > this.redLeftBullets)
            {
                flag2 = true;
            }
        }
        if (teamid == 2)
        {
            num = 3;
            num2 = this.blueLeftBullets;
            if (this.blueLeftBullets == 0)
            {
                flag = true;
            }
            if (bullets > this.blueLeftBullets)
            {
                flag2 = true;
            }
        }
        if (flag)
        {
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "(ICRA)加弹请求已拒绝，该队当前可用子弹为0", Array.Empty<object>());
            return;
        }
        if (flag2)
        {
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "(ICRA)加弹请求已拒绝，要求补弹量大于当前可用弹量，要求补弹量：{0}，当前剩余可用弹量：{1}", new object[]
            {
                bullets,
                num2
            });
            return;
        }
        if (num != 0)
        {
            if (teamid == 1)
            {
                this.redLeftBullets -= bullets;
            }
            else
            {
                this.blueLeftBullets -= bullets;
            }
            this.supplyArr[num].FreeBulletOrder(robotid, bullets);
        }
    }

    public void OnControl_Restart(int supplyid)
    {
        if (!this.CheckSupplyId(supplyid))
        {
            return;
        }
        this.supplyArr[supplyid].OnRestartOrder();
    }

    public void OnControl_Reset(int supplyid)
    {
        if (!this.CheckSupplyId(supplyid))
        {
            return;
        }
        this.supplyArr[supplyid].OnResetOrder();
    }

    public void OnControl_ReloadBullets(int supplyid, int action)
    {
        if (!this.CheckSupplyId(supplyid))
        {
            return;
        }
        // Reloading is allowed only during PREPARE, FREE and BATTLE_VALIDATE.
        if (this.m_data.progress != GameProgressType.PREPARE && this.m_data.progress != GameProgressType.FREE && this.m_data.progress != GameProgressType.BATTLE_VALIDATE)
        {
            Shell.LogErrorOnConsole("非空闲、3分钟倒计时、比赛结束，不可装填子弹", Array.Empty<object>());
            return;
        }
        this.supplyArr[supplyid].SendReloadEnvOrder(action);
    }

    public void OnControl_FreedBullets(int supplyid, int maker, int bullets)
    {
        if (!this.CheckSupplyId(supplyid))
        {
            return;
        }
        if (this.supplyArr[supplyid].freeze)
        {
            Shell.LogError_Game(LogType.Log_Other, this.supplyArr[supplyid].envUserid, "{0}冻结中，无法补弹", new object[]
            {
                this.supplyArr[supplyid].envLabel
            });
            return;
        }
        // Referee orders (maker 60) skip the budget entirely.
        if (maker == 60)
        {
            this.supplyArr[supplyid].FreeBulletOrder(maker, bullets);
            return;
        }
        // SubBullets refuses only when the maker's team budget is exactly zero outside FREE.
        if (!this.SubBullets(maker, bullets))
        {
            Shell.LogWarning_Game(LogType.Log_GameProc, 0, "已拒绝：{0}请求{1}加弹，该队可用子弹为0", new object[]
            {
                supplyid,
                this.supplyArr[supplyid].envLabel
            });
            return;
        }
        this.supplyArr[supplyid].FreeBulletOrder(maker, bullets);
    }

    /// <summary>
    /// In FREE, only the used totals grow. Otherwise red makers 1 to 10 and blue makers 101 to 110
    /// debit their team and clamp at zero, so a request larger than the rest still succeeds. For
    /// example, 30 left minus 50 gives 0 left and 50 used. Makers outside both ranges return true
    /// with no change.
    /// </summary>
    private bool SubBullets(int maker, int bullets)
    {
        if (this.m_data.progress == GameProgressType.FREE)
        {
            if (maker >= 1 && maker <= 10)
            {
                this.redUsedBullets += bullets;
            }
            if (maker >= 101 && maker <= 110)
            {
                this.blueUsedBullets += bullets;
            }
            return true;
        }
        if (maker >= 1 && maker <= 10)
        {
            if (this.redLeftBullets == 0)
            {
                return false;
            }
            this.redLeftBullets -= bullets;
            this.redUsedBullets += bullets;
            if (this.redLeftBullets < 0)
            {
                this.redLeftBullets = 0;
            }
        }
        if (maker >= 101 && maker <= 110)
        {
            if (this.blueLeftBullets == 0)
            {
                return false;
            }
            this.blueLeftBullets -= bullets;
            this.blueUsedBullets += bullets;
            if (this.blueLeftBullets < 0)
            {
                this.blueLeftBullets = 0;
            }
        }
        return true;
    }

    /// <summary>
    /// Only ids 1 to 4 pass, since slot 0 is null. A failed check is logged with the bad id.
    /// </summary>
    private bool CheckSupplyId(int id)
    {
        if (id >= 0 && id < this.supplyArr.Length && this.supplyArr[id] != null)
        {
            return true;
        }
        Shell.LogError_Game(LogType.Log_GameProc, 0, "补给站ID错误,ID为:{0}", new object[]
        {
            id
        });
        return false;
    }

    private void OnSupplyClearScaleAck(RecvProtoEvent ev)
    {
        SupplyClearScaleAck arg = (SupplyClearScaleAck)ev.proto;
        Shell.LogInfo_Game(LogType.Log_GameProc, ev.userid, "收到补给站清扫子弹称Ack", Array.Empty<object>());
    }

    /// <summary>
    /// Returns "Blue 3" for 103 and "Red 7" for 7, and an empty string for any maker outside 60, 1
    /// to 10 and 101 to 110.
    /// </summary>
    public static string GetMakerLabel(int maker)
    {
        string result = string.Empty;
        if (maker == 60)
        {
            result = "裁判";
        }
        if (maker >= 1 && maker <= 10)
        {
            result = "Red " + maker;
        }
        if (maker >= 101 && maker <= 110)
        {
            result = "Blue " + (maker - 100);
        }
        return result;
    }

    private Timer addBulletTimer;

    private List<AddBulletTimingBox> bulletEventList;

    private static SupplyManager m_ins = null;

    public SupplyEnv[] supplyArr;

    private DataManager m_data;

    /// <summary>
    /// The team budget counters are public so SupplyEnv.OnSyncEnv can report them.
    /// </summary>
    public int redLeftBullets;

    public int blueLeftBullets;

    public int redUsedBullets;

    public int blueUsedBullets;
}
