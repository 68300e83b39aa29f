/*
 * Runs one energy rune device as a state machine: the current BaseEnergyRuneState object in
 * curState is replaced through SetState or SetStateById. The code branches on userID 22 for team 1
 * and 23 for team 2. The rune listens for game progress and RFID occupation events and passes
 * armor hits to the current state. It also stores heartbeat armor data, which SendSyncPack
 * broadcasts about once per second. States call back into the rune to send lights and rotation and
 * to set timing fields. LogicLightArr holds the five per-armor light settings, and every light
 * send transmits all of them. The freeze methods start a 30-second countdown that Update runs down
 * before the disabled small state may become available again.
 */
using System;


public class EnergyRune: GameServiceObject
{
    public EnvManager envManager;//环境管理器
    /// <summary>
    /// Device id of this rune; the code branches on the values 22 and 23, and the team id is
    /// derived from it.
    /// </summary>
    public int userID;
    public DataManager m_data; 
    public Robot robotRFID;
    /// <summary>
    /// Reset to 0 by the small-rune states whenever a hit sequence restarts, and sent as a byte in
    /// the sync packet.
    /// </summary>
    public int round;  //能量机关的激活轮次
    /// <summary>
    /// Last heartbeat from the device, replaced whole by OnHearBeat and read only when the sync
    /// packet is built.
    /// </summary>
    public energy_state_upload_t amorStates;  //装甲数据
    public int belongToTeamID;
    /// <summary>
    /// True while the team's activation point reports an occupant; the available state needs it to
    /// stay true, and the activating state leaves as soon as it turns false.
    /// </summary>
    public bool bRFIDInActive;
    /// <summary>
    /// Always five entries, one per armor index 0 to 4; each send transmits the whole array, so
    /// entries set by earlier calls are re-sent unchanged.
    /// </summary>
    public energy_light[] LogicLightArr;  //发送的逻辑状态灯光数组
    public UInt16 LogicArmRotation;  //当前灯光目标装甲板角度[0,359]
    public Byte LogicRotateMod;  //灯光旋转模式  0:停止旋转  2:持续旋转 3:摆动

    /// <summary>
    /// 灯光旋转模式 (LogicRotateMod)
    /// </summary>
    public enum RotateMode
    {
        /// <summary>
        /// Values are taken from EnergyRuneConfig.RotateState and cast to byte before they are
        /// passed to SetRuneRotate.
        /// </summary>
        Stop = EnergyRuneConfig.RotateState.Stop,
        SPD_10 = EnergyRuneConfig.RotateState.NormalRotate,   // 持续旋转
    }

    public float activateUseTime = 0;  //激活耗时
    /// <summary>
    /// startTime of 0 means no first hit has been recorded; the activating state sets it on the
    /// first correct hit only while it is still 0.
    /// </summary>
    public float startTime = 0;

    /// <summary>
    /// Created by SetState with this rune as the constructor argument; a state constructor runs
    /// before this field is reassigned, so during construction the field still refers to the
    /// previous state.
    /// </summary>
    public BaseEnergyRuneState curState = null; //当前逻辑运行状态

    /// <summary>
    /// Freeze countdown in seconds; the freeze methods start it at 30, and
    /// Update_AvailibleCountDown runs it down while rune_freeze is set.
    /// </summary>
    public float rune_end_timer = 0;
    public bool rune_freeze = false;
    /// <summary>
    /// Seconds shown to the UI before a rune becomes available, sent as a truncated byte in the
    /// sync packet.
    /// </summary>
    public float availble_countdown=0;

    public EnergyRune(int _userid)
    {
        m_data = DataManager.Instance;
        envManager = EnvManager.Instance;
        userID = _userid;
        LogicLightArr = new energy_light[5];
        // Team id from device id: 22 gives 22 - 22 + 1 = 1, and 23 gives 2.
        belongToTeamID = userID - 22 + 1;
        // State 7 is set before the events are registered, so the rune starts in the disabled
        // small state.
        InitEnergyRune();
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(EventDef.EnergyRuneRFIDNotify, OnEnergyRuneRFIDNotify);
    }
    public override void OnDestroy()
    {
        RemoveEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        RemoveEvent(EventDef.EnergyRuneRFIDNotify, OnEnergyRuneRFIDNotify);
    }
    public void InitEnergyRune()
    {
        SetStateById(7);  //默认小能量机关不可激活
    }

    private void OnEnergyRuneRFIDNotify(EnergyRuneRFIDNotifyEvent ev)
    {
        // Both teams share this notification, so only the rune of the matching team reacts.
        if (ev.teamId != belongToTeamID)
            return;
        // bEmpty false means the activation point is occupied.
        bRFIDInActive = !ev.bEmpty;
        if (bRFIDInActive)
        {
            // A message is sent on every non-empty notification, not only on the first one, and
            // each of the two rune ids uses its own second argument.
            if (userID == 22)
                MessageManager.SendGreen("已占领能量机关激活点",197);
            if (userID == 23)
                MessageManager.SendGreen("已占领能量机关激活点", 198);
        }
    }

    protected virtual void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Before the match and during self-check, the rune is forced into the disabled small
        // state; this handler ignores other progress values.
        if (ev.progress == GameProgressDef.Checking || ev.progress == GameProgressDef.Ready || ev.progress == GameProgressDef.GameInit) //等待比赛开始或自检时让机关不可激活
        {
            SetState(typeof(EnergySmallRuneDisable));
        }
        else if(ev.progress == GameProgressDef.PreparingStage)//比赛倒计时时关闭，并且进行自检
        {
            SetState(typeof(EnergySmallRuneDisable));

            // The self-check packet is addressed to device 22, whichever rune handles the event.
            PostUDPReliableProto(ProtoDef.Evengy2019AmorSelfCHeck, new energy_armor_self_check(), 22);
        }
    }

    public void SetState(Type type)
    {
        // The old state is destroyed before the new one is built; if the constructor throws, the
        // exception is printed and curState keeps its previous, already destroyed object.
        Destroy(curState);
        try
        {
            // The type must have a constructor that takes this EnergyRune; the as-cast gives null
            // for any type not derived from BaseEnergyRuneState.
            curState = Activator.CreateInstance(type, this) as BaseEnergyRuneState;
        }
        catch (Exception ex)
        {
            Utility.PrintException(ex);
            return;
        }
    }

    public void SetStateById(int status_id)
    {
        // Ids 0 to 3 select the EnergyRune states and ids 4 to 7 the EnergySmallRune states; any
        // other id leaves the state unchanged, but the log below still runs.
        switch (status_id)
        {
            case 0:
                SetState(typeof(EnergyRuneDisable));
                break;
            case 1:
                SetState(typeof(EnergyRuneAvailable));
                break;
            case 2:
                SetState(typeof(EnergyRuneActivating));
                break;
            case 3:
                SetState(typeof(EnergyRuneAchieved));
                break;
            case 4:
                SetState(typeof(EnergySmallRuneAvailable));
                break;
            case 5:
                SetState(typeof(EnergySmallRuneActivating));
                break;
            case 6:
                SetState(typeof(EnergySmallRuneAchieved));
                break;
            case 7:
                SetState(typeof(EnergySmallRuneDisable));//初始化小机关不可激活
                break;
            default:
                break;
        }
        Shell.LogSuc_Game(LogType.Log_Other, 0, "能量机关[{0}]状态切换至:{1}", userID, curState.ToString());
    }


    public override void Update()
    {
        // The UI sync and the freeze countdown run every frame, before the time-window checks.
        Update_SyncToUI();
        Update_AvailibleCountDown();

        //当比赛进入第五阶段的180秒后(4分钟)
        if (m_data.leftTime < 240f && m_data.leftTime >=181f && m_data.progress == 5)
        {
            // While progress is 5 and leftTime is in [181, 240), any state other than Disable or
            // SmallRecovered is replaced by EnergyRuneDisable on every frame of that window.
            if (curState.logicState != EnergyRuneConfig.RuneState.Disable && curState.logicState != EnergyRuneConfig.RuneState.SmallRecovered)
            {
                SetState(typeof(EnergyRuneDisable));
            }
        }

        //小能量机关可激活时倒计时
        if (rune_end_timer <= 10f && rune_end_timer >= 0)
        {
            // The assignments run in order and the later ones win: the freeze timer is copied
            // while it is within 10 s of ending, then the two leftTime windows override it.
            availble_countdown = rune_end_timer;
        }
        //大能量机关可激活时倒计时
        if(m_data.leftTime - 360f <= 10 && m_data.leftTime >= 360f)
        {
            // Example: leftTime 365.4 gives (int)5.4 = 5; this window covers leftTime in [360,
            // 370].
            availble_countdown = (int)(m_data.leftTime - 360f);
        }
        if (m_data.leftTime - 180f <= 10 && m_data.leftTime >= 180f)
        {
            // Same rule around 180: leftTime 187.9 gives 7.
            availble_countdown = (int)(m_data.leftTime - 180f);
        }
    }

    private void Update_AcvtingState()
    {
        // Resends the current lights only while the state is Activating or SmallActivating.
        if (curState.logicState == EnergyRuneConfig.RuneState.Activating || curState.logicState == EnergyRuneConfig.RuneState.SmallActivating)
        {
            SetRuneArmorLight(LogicLightArr);
        }

    }
    private void Update_AvailibleCountDown()
    {
        // Counts down only while frozen and above zero; when it passes zero, the timer is clamped
        // to 0 and the freeze is lifted, which lets the disabled small state become available. At
        // 60 fps the 30 s freeze takes about 1800 frames.
        if(rune_end_timer > 0 && rune_freeze)
        {
            rune_end_timer -= GameService.deltaTime;
            if(rune_end_timer < 0)
            {
                rune_end_timer = 0;
                rune_freeze = false;
            }
        }
    }

    /// <summary>
    /// Clears the freeze without changing the current state.
    /// </summary>
    public void ResetFreezeTimer()
    {
        rune_end_timer = 0f;
        rune_freeze = false;
    }

    /// <summary>
    /// 发送灯光特效逻辑
    /// </summary>
    /// <param name="armid">[0,4]，其他值表示该区域的所有灯</param>
    public void SetAndSendEnergyLight(uint armorColor, uint armColor, byte armEffect, UInt16 var,byte armid= 255)
    {
        // armid is a byte, so the lower bound always holds; 255, or any value from 5 up, writes
        // all five entries.
        if (armid >= 0 && armid <= 4)
        {
            LogicLightArr[armid].armor_color = armorColor;
            LogicLightArr[armid].arm_color = armColor;
            LogicLightArr[armid].effect = armEffect;
            LogicLightArr[armid].ext_var = var;
        }
        else
        {
            for (int i = 0; i < LogicLightArr.Length; i++)
            {
                LogicLightArr[i].armor_color = armorColor;
                LogicLightArr[i].arm_color = armColor;
                LogicLightArr[i].effect = armEffect;
                LogicLightArr[i].ext_var = var;
            }
        }
        // The whole array is sent, including entries this call did not touch.
        SetRuneArmorLight(LogicLightArr);
    }
    /// <summary>
    /// Same update as SetAndSendEnergyLight, but the array is sent through the reliable UDP post
    /// instead of PostProto.
    /// </summary>
    public void SetAndSendEnergyLightWithReSend(uint armorColor, uint armColor, byte armEffect, ushort var, byte armid = 255)
    {
        if (armid >= 0 && armid <= 4)
        {
            LogicLightArr[armid].armor_color = armorColor;
            LogicLightArr[armid].arm_color = armColor;
            LogicLightArr[armid].effect = armEffect;
            LogicLightArr[armid].ext_var = var;
        }
        else
        {
            for (int i = 0; i < LogicLightArr.Length; i++)
            {
                LogicLightArr[i].armor_color = armorColor;
                LogicLightArr[i].arm_color = armColor;
                LogicLightArr[i].effect = armEffect;
                LogicLightArr[i].ext_var = var;
            }
        }
        SetRuneArmorLightWithReSend(LogicLightArr);
    }
    private float t;
    private void Update_SyncToUI()
    {
        // The remainder is carried over: with 0.4 s frames, t runs 0.4, 0.8, 1.2, then a packet is
        // sent and t is left at 0.2.
        t += GameService.deltaTime;
        if (t >= 1)
        {
            t--;
            SendSyncPack();
        }

    }

    /// <summary>
    /// Builds the RuneSync packet from the current state, the round, the last heartbeat and the
    /// environment link status.
    /// </summary>
    private void SendSyncPack()
    {
        RuneSync runesync = new RuneSync();
        runesync.runeId = (byte)userID;
        runesync.state = curState.logicState;
        runesync.round = (byte)round;
        runesync.motor = amorStates.state;
        runesync.armor0 = amorStates.armor_0;
        runesync.armor1 = amorStates.armor_1;
        runesync.armor2 = amorStates.armor_2;
        runesync.armor3 = amorStates.armor_3;
        runesync.armor4 = amorStates.armor_4;

        // Link status is looked up by this rune's device id.
        runesync.connect = (byte)(envManager.EnvStatusData[userID]);
        runesync.error = amorStates.state;
        // Truncated to a byte, so fractional seconds are dropped.
        runesync.availble_countdown = (byte)availble_countdown;

        // time keeps its default unless the rune is Achieved or SmallRecovered and the matching
        // aura exists; then it is remainTime minus PassTime, truncated to a byte.
        if (curState.logicState == EnergyRuneConfig.RuneState.Achieved)  //大能量机关停留时间发送
        {
            if (userID == RuneFixUserID.RedBigRune)
            {
                if (AuraManager.Instance.RedBigRuneAuraInst == null)
                    runesync.time = 0;
                else
                    runesync.time = (byte)(AuraManager.Instance.RedBigRuneAuraInst.remainTime - AuraManager.Instance.RedBigRuneAuraInst.PassTime);

            }

            if (userID == RuneFixUserID.BlueBigRune)
            {
                if (AuraManager.Instance.BlueBigRuneAura == null)
                    runesync.time = 0;
                else
                    runesync.time = (byte)(AuraManager.Instance.BlueBigRuneAura.remainTime - AuraManager.Instance.BlueBigRuneAura.PassTime);
            }
        }

        // SmallRecovered reads the small-rune auras but still selects them by the big-rune ids.
        if (curState.logicState == EnergyRuneConfig.RuneState.SmallRecovered)
        {
            if (userID == RuneFixUserID.RedBigRune)
            {
                if (AuraManager.Instance.RedSmallRuneAuraInst == null)
                    runesync.time = 0;
                else
                    runesync.time = (byte)(AuraManager.Instance.RedSmallRuneAuraInst.remainTime - AuraManager.Instance.RedSmallRuneAuraInst.PassTime);

            }

            if (userID == RuneFixUserID.BlueBigRune)
            {
                if (AuraManager.Instance.BlueSmallRuneAura == null)
                    runesync.time = 0;
                else
                    runesync.time = (byte)(AuraManager.Instance.BlueSmallRuneAura.remainTime - AuraManager.Instance.BlueSmallRuneAura.PassTime);
            }
        }

        // The same packet goes to the server UI and to all player clients.
        PostProto(ProtoDef.RuneSync, runesync, UserID.ServerUI); //发送给客户端（主控方)
        PostProto(ProtoDef.RuneSync, runesync, UserID.PLAYER_CLIENTS_ALL); //发送给串口转发服务器（提供给裁判方)

    }


    /// <summary>
    /// 设置是否受击状态
    /// </summary>
    public void OnHit(byte armorId, UInt16 hitType)
    {
        // Hits that arrive while there is no state are dropped.
        if (curState != null)
        {
            curState.OnHit(armorId, hitType);
        }
    }

    /// <summary>
    /// 接收心跳包回调
    /// </summary>
    public void OnHearBeat(energy_state_upload_t _state)
    {
        amorStates = _state;
    }

    public void ResetRuneProto()
    {
        // Turns all five armors black with effect 0 and stops rotation.
        this.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, 0, 0, 255);
        this.SetRuneRotate(EnergyRuneConfig.RotateState.Stop);
    }

    public void SetRuneArmorLight(energy_light[] _lights)
    {
        energy_set_arm_light jig_data = new energy_set_arm_light();
        jig_data.lights = _lights;
        // Unreliable post addressed to this rune's own id; rotation and the maintenance commands
        // go to 22 instead.
        PostProto(ProtoDef.Energy2019SetArmLight, jig_data, userID);
    }

    public void SetRuneArmorLightWithReSend(energy_light[] _lights)
    {
        energy_set_arm_light jig_data = new energy_set_arm_light();
        jig_data.lights = _lights;
        PostUDPReliableProto(ProtoDef.Energy2019SetArmLight, jig_data, userID);
    }

    public void SetRuneRotate(byte mode)
    {
        energy_set_rotate rotate_data = new energy_set_rotate();
        rotate_data.ctrl_mode = mode;
        rotate_data.direct = EnvManager.Instance.LogicArmDirect;
        // The rotation direction comes from EnvManager, not from this rune, and the command is
        // addressed to 22.
        PostUDPReliableProto(ProtoDef.Energy2020SetArmRotate, rotate_data, 22);
    }

    private void ConsoleLightsLog(energy_light[] _lights)
    {
        // Reads indices 0 to 4, so the array must hold at least five entries.
        Shell.LogInfo_Game(LogType.Log_Other, 0, "\n========================= 能量[{0}]机关灯效设置 =====================", userID);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "装甲0: 0x{0:X},装甲1: 0x{1:X},装甲2: 0x{2:X},装甲3: 0x{3:X},装甲4: 0x{4:X}",
                                                        _lights[0].armor_color, _lights[1].armor_color, _lights[2].armor_color, _lights[3].armor_color, _lights[4].armor_color);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "臂灯0: 0x{0:X},臂灯1: 0x{1:X},臂灯2: 0x{2:X},臂灯3: 0x{3:X},臂灯4: 0x{4:X}",
                                                        _lights[0].arm_color, _lights[1].arm_color, _lights[2].arm_color, _lights[3].arm_color, _lights[4].arm_color);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "臂形0:{0}, 臂形1:{1}, 臂形2:{2}, 臂形3:{3}, 臂形4:{4}", _lights[0].effect, _lights[1].effect, _lights[2].effect, _lights[3].effect, _lights[4].effect);
    }

    /// <summary>
    /// 重置激活耗时
    /// </summary>
    public void ResetActiveTime()
    {
        // Clearing startTime lets the next first correct hit record a new start.
        activateUseTime = 0;
        startTime = 0;

    }

    public void SetSmallEnergyFreeze()
    {
        // 30-second freeze; state 7 is the disabled small state, which stays put until rune_freeze
        // is cleared.
        rune_end_timer = 30f;
        rune_freeze = true;
        SetStateById(7);
    }

    public void SetBigEnergyFreeze()
    {
        // Same 30 s freeze, but the state id comes from casting RuneState.Disable to int.
        rune_end_timer = 30f;
        rune_freeze = true;
        SetStateById((int)EnergyRuneConfig.RuneState.Disable);
    }
    /// <summary>
    /// SetSelfCheck, SetID and SetReset each log once and post one reliable command addressed to
    /// device 22.
    /// </summary>
    public void SetSelfCheck()
    {
        Shell.LogInfo_Game(LogType.Log_Env, userID, "能量机关自检");
        PostUDPReliableProto(ProtoDef.Evengy2019AmorSelfCHeck, new energy_armor_self_check(), 22);
    }
    public void SetID()
    {
        Shell.LogInfo_Game(LogType.Log_Env, userID, "能量机关设置ID");
        PostUDPReliableProto(ProtoDef.Evengy2020SetID, new energy_set_id(), 22);

    }
    public void SetReset()
    {
        Shell.LogInfo_Game(LogType.Log_Env, userID, "能量机关重置");
        PostUDPReliableProto(ProtoDef.Evengy2020Reset, new energy_reset(), 22);
    }

}
