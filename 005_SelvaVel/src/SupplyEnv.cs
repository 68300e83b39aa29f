/*
 * Drives one supply station: it sends reload, release, restart and reset requests to the station's
 * user id and tracks their acks. Each reload or release request registers an ack waiter under an
 * id: 1 for start reload, 2 for end reload, 3 for release. The matching ack handler passes the
 * same id to CheckAck. SupplyManager writes state, readyBox, freedBox and report from each station
 * report. OnSyncEnv, the error-code list and the student-interface status read those fields. A
 * release sets freeze, which Update clears after about a second, and the manager refuses release
 * orders while it is set.
 */
using System;

public class SupplyEnv : BaseEnv
{
    /// <summary>
    /// SupplyManager creates four instances, with envid 1 to 4 matching their index in its array
    /// and envUserid 32 to 35.
    /// </summary>
    public SupplyEnv(int envid, int envUserid, string envLabel) : base(envid, envUserid, envLabel, EnvActTimeoutAction.SendOrder)
    {
    }

    public override void Start()
    {
        base.Start();
        // Start clears freeze so a stale value cannot block the first release order.
        this.freeze = false;
        this.m_supplyMgr = SupplyManager.Instance;
        base.AddEvent(ProtoDef.SupplyFreedAck, new Action<RecvProtoEvent>(this.OnFreedAck));
        base.AddEvent(ProtoDef.SupplyReloadAck, new Action<RecvProtoEvent>(this.OnReloadAck));
    }

    public override void Update()
    {
        base.Update();
        // freezeTiming accumulates frame time and unfreezes once past one second. For example, 0.4
        // s frames clear it on the third frame, at 1.2 s. Setting freeze again while it is already
        // set does not reset the accumulated time.
        if (this.freeze)
        {
            this.freezeTiming += GameService.deltaTime;
            if (this.freezeTiming > 1f)
            {
                this.freeze = false;
                this.freezeTiming = 0f;
            }
        }
    }

    public void SendReloadEnvOrder(int _reloadEnable)
    {
        SupplyReloadReq supplyReloadReq = new SupplyReloadReq();
        supplyReloadReq.reloadEnable = (byte)_reloadEnable;
        base.PostUDPReliableProto(ProtoDef.SupplyReloadReq, supplyReloadReq, this.envUserid, false);
        NetObjectManager.TryNotifySimulatorDev(ProtoDef.SupplyReloadReq, supplyReloadReq, this.envUserid);
        Shell.LogSuc_Game(LogType.Log_Other, this.envUserid, "supply:{0} order:reload enable:{1}", new object[]
        {
            this.envId,
            _reloadEnable
        });
        // The waiter is created after the send, keyed by the reload direction.
        this.CreateReloadWaiter(_reloadEnable);
    }

    private void CreateReloadWaiter(int _reloadEnable)
    {
        if (EnvSettingConfig.ReloadTimeout == -1f)
        {
            return;
        }
        // Progress values 4 and 5 send the reload order but never track its ack.
        if (this.dataMgr.progress == 4 || this.dataMgr.progress == 5)
        {
            return;
        }
        string order = string.Format("-supplyreload {0} {1}", this.envId, _reloadEnable);
        // Only 1 and 0 create a waiter, so any other value is sent with no ack tracking.
        if (_reloadEnable == 1)
        {
            string label = "开始装填命令";
            this.CreateAckWaiter(1, label, order, EnvSettingConfig.ReloadTimeout);
        }
        if (_reloadEnable == 0)
        {
            string label2 = "结束装填";
            this.CreateAckWaiter(2, label2, order, EnvSettingConfig.ReloadTimeout);
        }
    }

    private void OnReloadAck(RecvProtoEvent ev)
    {
        // Every station registers for the same ack protos, so each handler drops acks from other
        // stations' user ids.
        if (ev.userid != this.envUserid)
        {
            return;
        }
        Shell.LogSuc_Debug(LogType.Log_Other, this.envUserid, "[{0}]收到装填Ack", new object[]
        {
            this.envLabel
        });
        SupplyReloadAck supplyReloadAck = (SupplyReloadAck)ev.proto;
        // The waiter is cleared before acceptance is checked, so a rejection still ends the wait
        // and is then shown on the server UI.
        if (supplyReloadAck.action == 1)
        {
            this.CheckAck(1);
        }
        if (supplyReloadAck.action == 0)
        {
            this.CheckAck(2);
        }
        if (supplyReloadAck.isAccept == 0)
        {
            string text = string.Empty;
            if (supplyReloadAck.action == 1)
            {
                text = string.Format("{0}拒绝开始装填", this.envLabel);
                this.SendMessageToServerUI(text);
            }
            if (supplyReloadAck.action == 0)
            {
                text = string.Format("{0}拒绝结束装填", this.envLabel);
                this.SendMessageToServerUI(text);
            }
        }
    }

    public void FreeBulletOrder(int _maker, int _freeNum)
    {
        // freeze is set before sending, so SupplyManager.OnControl_FreedBullets refuses another
        // order to this station for about a second.
        this.freeze = true;
        this.maker = _maker;
        this.makeBullets = _freeNum;
        SupplyFreedReq supplyFreedReq = new SupplyFreedReq();
        // This requests a cumulative box count: already-freed boxes plus the new boxes of 50. For
        // example, freedBox 3 with 100 bullets gives 2 + 3 = 5. Integer division turns 75 into 1
        // box, and the byte cast wraps totals above 255.
        supplyFreedReq.boxFreedNum = (byte)(_freeNum / 50 + (int)this.freedBox);
        base.PostUDPReliableProto(ProtoDef.SupplyFreedReq, supplyFreedReq, this.envUserid, false);
        NetObjectManager.TryNotifySimulatorDev(ProtoDef.SupplyFreedReq, supplyFreedReq, this.envUserid);
        // The robot's tally grows by the requested bullet count, not the boxes sent. A null robot
        // entry skips the tally.
        if (this.dataMgr.robots[_maker] != null)
        {
            this.dataMgr.robots[_maker].hadBullet += (ushort)_freeNum;
        }
        string tips = "supply:{0} order:freed robotid:{1} bullets:{2} freedBox:{3} orderBox:{4}";
        Shell.LogSuc_Game(LogType.Log_Other, this.envUserid, tips, new object[]
        {
            this.envId,
            _maker,
            _freeNum,
            this.freedBox,
            supplyFreedReq.boxFreedNum
        });
        this.SendProtoForStuInterface();
        this.CreateFreedWaiter(_maker, _freeNum);
        // The record keeps freedBox as it was before this order and orderBox as the target sent,
        // so the two differ by the boxes requested.
        SupplyNotifyRecordEvent supplyNotifyRecordEvent = new SupplyNotifyRecordEvent(SupplyNotifyRecordType.SendEvent);
        supplyNotifyRecordEvent.supplydata = new SupplyRecord();
        supplyNotifyRecordEvent.supplydata.gameID = DataManager.Instance.game_id;
        supplyNotifyRecordEvent.supplydata.gametime = DataManager.Instance.passTime;
        supplyNotifyRecordEvent.supplydata.userId = _maker;
        supplyNotifyRecordEvent.supplydata.supplyId = this.envUserid;
        supplyNotifyRecordEvent.supplydata.bullet = _freeNum;
        supplyNotifyRecordEvent.supplydata.freedBox = (int)this.freedBox;
        supplyNotifyRecordEvent.supplydata.orderBox = (int)supplyFreedReq.boxFreedNum;
        base.SendEvent(supplyNotifyRecordEvent);
    }

    private void CreateFreedWaiter(int _maker, int _freeNum)
    {
        // Only 50, 100 and 200 have configured timeouts; any other amount passes -1 to the waiter.
        float timeout = -1f;
        if (_freeNum == 50)
        {
            timeout = EnvSettingConfig.Freed50Timeout;
        }
        if (_freeNum == 100)
        {
            timeout = EnvSettingConfig.Freed100Timeout;
        }
        if (_freeNum == 200)
        {
            timeout = EnvSettingConfig.Freed200Timeout;
        }
        string order = string.Format("-supplyfreed {0} {1} {2}", this.envId, 60, _freeNum);
        // User id 60 is the referee, as in GetMakerLabel, and only the waiter label differs for
        // it.
        if (_maker == 60)
        {
            string label = string.Format("裁判释放子弹{0}颗", _freeNum);
            this.CreateAckWaiter(3, label, order, timeout);
            return;
        }
        string label2 = string.Format("{0}释放子弹{1}颗", _maker, _freeNum);
        this.CreateAckWaiter(3, label2, order, timeout);
    }

    private void OnFreedAck(RecvProtoEvent ev)
    {
        if (ev.userid != this.envUserid)
        {
            return;
        }
        Shell.LogSuc_Debug(LogType.Log_Other, this.envUserid, "[{0}]收到释放Ack", new object[]
        {
            this.envLabel
        });
        SupplyFreedAck supplyFreedAck = (SupplyFreedAck)ev.proto;
        // Releases use the single waiter id 3, which is cleared whatever isAccept says.
        this.CheckAck(3);
        if (supplyFreedAck.isAccept == 0)
        {
            this.SendMessageToServerUI("{0}拒绝释放子弹", new object[]
            {
                this.envLabel
            });
        }
    }

    public void OnRestartOrder()
    {
        // Restart and reset are sent with no ack waiter.
        SupplyRestartReq proto = new SupplyRestartReq();
        base.PostUDPReliableProto(ProtoDef.SupplyRestart, proto, this.envUserid, false);
        Shell.LogSuc_Debug(LogType.Log_Other, this.envId, "supplyid:{0} order:{1}", new object[]
        {
            this.envId,
            "resetart"
        });
    }

    public void OnResetOrder()
    {
        SupplyResetReq proto = new SupplyResetReq();
        base.PostUDPReliableProto(ProtoDef.SupplyReset, proto, this.envUserid, false);
        Shell.LogSuc_Debug(LogType.Log_Other, this.envId, "supplyid:{0} order:{1}", new object[]
        {
            this.envId,
            "reset"
        });
    }

    public override void OnSyncEnv()
    {
        SupplySync supplySync = new SupplySync();
        supplySync.supplyId = (byte)this.envId;
        supplySync.connect = (byte)this.connection;
        supplySync.state = (byte)this.state;
        // Red stations report the red team totals and blue stations the blue ones. Any other user
        // id leaves both counts at zero.
        if (this.envUserid == 32 || this.envUserid == 33)
        {
            supplySync.usedBullets = (ushort)this.m_supplyMgr.redUsedBullets;
            supplySync.usableBullets = (ushort)this.m_supplyMgr.redLeftBullets;
        }
        if (this.envUserid == 34 || this.envUserid == 35)
        {
            supplySync.usedBullets = (ushort)this.m_supplyMgr.blueUsedBullets;
            supplySync.usableBullets = (ushort)this.m_supplyMgr.blueLeftBullets;
        }
        // readyBox and freedBox are uint values truncated to ushort for the sync proto.
        supplySync.readyBox = (ushort)this.readyBox;
        supplySync.freedBox = (ushort)this.freedBox;
        supplySync.timespan = (ushort)EnvSettingConfig.AddBulletTimeSpan;
        supplySync.nextaddBullets = (ushort)EnvSettingConfig.AddBulletNum;
        supplySync.makerRobotid = (byte)this.maker;
        supplySync.makeBullets = (ushort)this.makeBullets;
        supplySync.errorCodeArr = this.GetErrorCodeArr();
        supplySync.rfid_robotIdArr = this.GetRFIDRobotIdArr();
        base.PostProto(ProtoDef.UpdateSupplyDataSync, supplySync, UserID.CLIENTS_ALL);
    }

    /// <summary>
    /// Picks the resurgence location manager for this station's user id. If it is captured, the
    /// array lists the indices of true entries in ownerIdArray, packed from the front. For example,
    /// [false, true, false, true] gives {1, 3, 0, ...}. The array is fixed at 20 slots, so more
    /// than 20 true entries would throw.
    /// </summary>
    private int[] GetRFIDRobotIdArr()
    {
        int[] array = new int[20];
        ResurgenceLocManager resurgenceLocManager = null;
        if (this.envUserid == 32)
        {
            resurgenceLocManager = RFIDManager2020.Instance.RedResurgenceLocMgr1;
        }
        if (this.envUserid == 33)
        {
            resurgenceLocManager = RFIDManager2020.Instance.RedResurgenceLocMgr2;
        }
        if (this.envUserid == 34)
        {
            resurgenceLocManager = RFIDManager2020.Instance.BlueResurgenceLocMgr1;
        }
        if (this.envUserid == 35)
        {
            resurgenceLocManager = RFIDManager2020.Instance.BlueResurgenceLocMgr2;
        }
        if (resurgenceLocManager == null || !resurgenceLocManager.bCapture)
        {
            return array;
        }
        int num = 0;
        for (int i = 0; i < resurgenceLocManager.ownerIdArray.Length; i++)
        {
            if (resurgenceLocManager.ownerIdArray[i])
            {
                array[num] = i;
                num++;
            }
        }
        return array;
    }

    /// <summary>
    /// Maps each flagged report field to a code from 1 to 7 in fixed order, packed from the front
    /// with zeros after. For example, BulletGear1 and Box0 flagged give {2, 4, 0, ...}. With no
    /// report, or nothing flagged, the result is all zeros.
    /// </summary>
    private int[] GetErrorCodeArr()
    {
        int num = 0;
        int[] array = new int[20];
        if (this.report == null)
        {
            return array;
        }
        if (this.report.BulletGear0 == 1)
        {
            array[num] = 1;
            num++;
        }
        if (this.report.BulletGear1 == 1)
        {
            array[num] = 2;
            num++;
        }
        if (this.report.Loadselector0 == 1)
        {
            array[num] = 3;
            num++;
        }
        if (this.report.Box0 == 1)
        {
            array[num] = 4;
            num++;
        }
        if (this.report.Box1 == 1)
        {
            array[num] = 5;
            num++;
        }
        if (this.report.Box2 == 1)
        {
            array[num] = 6;
            num++;
        }
        if (this.report.Relase == 1)
        {
            array[num] = 7;
            num++;
        }
        if (num == 0)
        {
            array[num] = 0;
        }
        return array;
    }

    /// <summary>
    /// Returns the label and a newline only when the station is connected and readyBox is not
    /// exactly 36, so SupplyManager can concatenate the results into one warning.
    /// </summary>
    public string CheckSelfIsReloadFull()
    {
        if (this.connection == 0)
        {
            return string.Empty;
        }
        if (this.readyBox != 36U)
        {
            return this.envLabel + "\n";
        }
        return string.Empty;
    }

    /// <summary>
    /// left is 192 for the red stations and 193 for the blue ones, and right is the station number
    /// within the team. robotid is 0 for state 0, 2 for state 1, and 0 for any other state.
    /// makeBullets is cast to byte, so 200 fits but 256 wraps to 0.
    /// </summary>
    public void SendProtoForStuInterface()
    {
        int left = 0;
        byte right = 0;
        byte robotid = 0;
        if (this.envUserid == 32)
        {
            right = 1;
            left = 192;
        }
        if (this.envUserid == 33)
        {
            right = 2;
            left = 192;
        }
        if (this.envUserid == 34)
        {
            right = 1;
            left = 193;
        }
        if (this.envUserid == 35)
        {
            right = 2;
            left = 193;
        }
        if (this.state == 0)
        {
            robotid = 0;
        }
        if (this.state == 1)
        {
            robotid = 2;
        }
        StudentInterface.SendSupplyEnvStatus(left, right, (byte)this.maker, robotid, (byte)this.makeBullets);
    }

    /// <summary>
    /// state, readyBox, freedBox and report are overwritten by SupplyManager on every station
    /// report.
    /// </summary>
    public int state;

    public uint readyBox;

    public uint freedBox;

    /// <summary>
    /// maker and makeBullets hold the last release order. SupplyManager zeroes them on each
    /// progress change.
    /// </summary>
    public int maker;

    public int makeBullets;

    public bool freeze;

    private float freezeTiming;

    public SupplyReport report;

    private SupplyManager m_supplyMgr;
}
