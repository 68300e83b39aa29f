/*
 * Turns integer protocol IDs into payload types and carries network events into an event system.
 * The login, logout and device-notify event classes pass a fixed EventDef id, and usually a user
 * id, to BaseEvent. The static class ProtoDef is a lookup table from IDs to payload types. Each
 * public static int field is filled by DefType, which records the type at the ID's slot and
 * returns the same number, so the field's value is the ID and GetType(id) gives back the type. The
 * Stu* classes are byte-packed wire messages. Their bit-field properties read and write sub-ranges
 * of one private byte or uint through ProtoManager helpers.
 */
using System;

using System.Runtime.InteropServices;




/// <summary>
/// 客户端登录请求
/// </summary>
public class SimulatorLoginReqEvent : BaseEvent
{
    /// <summary>
    /// The network channel the login request came in on. It is null until someone assigns it,
    /// because the constructor does not set it.
    /// </summary>
    public DotNetty.Transport.Channels.IChannel channel = null;

    /// <summary>
    /// The event kind is fixed to EventDef.SimulatorLoginReq, so callers supply only the user id.
    /// </summary>
    public SimulatorLoginReqEvent(int _userid) : base(EventDef.SimulatorLoginReq, _userid)
    {
    }
}
/// <summary>
/// 客户端登录初始化事件
/// </summary>
public class SimulatorLoginInitEvent : BaseEvent
{
    /// <summary>
    /// Carries no payload of its own, only the fixed event id and the user id handed to BaseEvent.
    /// </summary>
    public SimulatorLoginInitEvent(int _userid) : base(EventDef.SimulatorLoginInit, _userid)
    {
    }
}
/// <summary>
/// 客户端断开连接通知事件
/// </summary>
public class SimulatorLogoutNotifyEvent : BaseEvent
{
    /// <summary>
    /// Filled in by whoever raises the event after construction. The constructor's _userid goes to
    /// BaseEvent and is not copied into this field.
    /// </summary>
    public int simulatorUserID;
    /// <summary>
    /// Set after construction like simulatorUserID. This code does not define what its values mean.
    /// </summary>
    public int status;
    public SimulatorLogoutNotifyEvent(int _userid) : base(EventDef.SimulatorLogoutNotify, _userid)
    {
    }
}



/// <summary>
/// Wraps one protocol message as an event: protoId says which ProtoDef entry proto belongs to, and
/// ProtoDef.GetType(protoId) gives the type proto is expected to have.
/// </summary>
public class SimuDeviceNotifyEvent:BaseEvent
{
    public int protoId;
    public object proto;
    /// <summary>
    /// Leaves protoId at 0 and proto at null, and passes no user id, so BaseEvent's own default
    /// applies. Callers must fill both fields before the event is useful.
    /// </summary>
    public SimuDeviceNotifyEvent() : base(EventDef.SimutatorEnergySendProtoNotigy)
    {

    }
    /// <summary>
    /// proto is stored as object with no type check, so a mismatch with protoId only shows up when
    /// a consumer casts it.
    /// </summary>
    public SimuDeviceNotifyEvent(int _protoid, object _proto,int _userid) : base(EventDef.SimutatorEnergySendProtoNotigy,_userid)
    {
        protoId = _protoid;
        proto = _proto;
    }
}
//协议数据接口定义ID
public static class ProtoDef
{
    /// <summary>
    /// Reverse lookup from a wire ID to its payload type. An ID outside 0..599 returns null without
    /// touching the array. An ID inside the range that was never registered, or was registered with
    /// null (15, 31, 34), also returns null, so callers cannot tell "no body" from "unknown" by
    /// this result alone. Reading typeArr here makes the runtime run every field initializer below
    /// first, so the table is full by the time the lookup happens.
    /// </summary>
    public static System.Type GetType(int id)
    {
        // The bounds test guards the array index. For example, GetType(600) returns null instead
        // of throwing.
        if (id >= 0 && id < MAX_PROTOID)
            return typeArr[id];
        return null;
    }
    #region 服务器与大本营等通信所需要的定义
    /// <summary>
    /// Has no initializer on purpose: it stays null until the first DefType call allocates it.
    /// Because of that, the textual order of the field initializers does not matter.
    /// </summary>
    private static System.Type[] typeArr;
    /// <summary>
    /// Every registered ID must be below this value. The highest one used is 471.
    /// </summary>
    public const int MAX_PROTOID = 600;

    /// <summary>
    /// Registers type under id and returns id unchanged, which lets each public field below be both
    /// the registration and the constant. A second call with an ID already in use would silently
    /// overwrite the earlier type.
    /// </summary>
    private static int DefType(int id, System.Type type)
    {
        // Lazy allocation inside the first call, because field initializers run in declaration
        // order and this is the only way to have the array ready for whichever DefType runs first.
        if (typeArr == null)
        {
            typeArr = new System.Type[MAX_PROTOID];
        }
        // An id of 600 or more, or a negative one, throws IndexOutOfRangeException here. The
        // exception is only printed, and the id is still returned, so the field gets its number
        // but GetType gives null for it.
        try
        {
            typeArr[id] = type;
        }
        catch (System.Exception e)
        {
            Utility.PrintException(e);
        }
        // The return value becomes the field's value, so ProtoDef.SyncProto == 306 after
        // initialization.
        return id;
    }

    /// <summary>
    /// These fields are assigned at run time through DefType, not declared const, so they cannot be
    /// used as case labels in a switch. Compare them with if/else or a dictionary instead.
    /// </summary>
    public static int NotifyNetObjectsPoolReq = DefType(300, typeof(SimulatorClientProto.NotifyNetObjectsPoolReq));
    public static int NotifyNetObjectsPoolAck = DefType(301, typeof(SimulatorClientProto.NotifyNetObjectsPoolAck));
    public static int InstantiationReq = DefType(302, typeof(SimulatorClientProto.InstantiationReq));
    public static int InstantiationAck = DefType(303, typeof(SimulatorClientProto.InstantiationAck));
    public static int DestroyReq = DefType(304, typeof(SimulatorClientProto.DestroyReq));
    public static int DestroyAck = DefType(305, typeof(SimulatorClientProto.DestroyAck));
    public static int SyncProto = DefType(306, typeof(SimulatorClientProto.SyncProto));
    public static int SimulatorLoginReq = DefType(307, typeof(SimulatorClientProto.SimulatorLoginReq));
    public static int SimulatorLoginAck = DefType(308, typeof(SimulatorClientProto.SimulatorLoginAck));
    public static int SimulatorRpc = DefType(309, typeof(SimulatorClientProto.SimulatorRpc));
    public static int SerializeProto = DefType(310, typeof(SimulatorClientProto.SerializeProto));
    public static int MasterClientValidateAck = DefType(311, typeof(SimulatorClientProto.MasterClientValidateAck));
    public static int RemoteEvent = DefType(312, typeof(SimulatorClientProto.RemoteEvent));
     #endregion

    #region 公共差分数据定义
    /// <summary>
    /// Five IDs (32, 33, 111, 112, 113) all map to CommunicationByteData. The type alone does not
    /// identify the direction, so the ID must travel with the payload.
    /// </summary>
    public static int ServerToExt = DefType(32, typeof(CommunicationByteData));//大屏数据转发
    public static int ExtToServer = DefType(33, typeof(CommunicationByteData));//大屏数据转发
    public static int ServerToClient = DefType(111, typeof(CommunicationByteData));
    public static int ClientToServer = DefType(112, typeof(CommunicationByteData));
    public static int StudentPCToClient = DefType(113, typeof(CommunicationByteData));//学生PC客户端往服务器发送包
    /// <summary>
    /// Inside typeof the name resolves to the type CommunicationTest, not to this int field of the
    /// same name. The same holds for the other fields named after their payload types.
    /// </summary>
    public static int CommunicationTest = DefType(114, typeof(CommunicationTest));//通信测试
    public static int CommunicationReport = DefType(115, typeof(CommunicationReport));//通信质量上报
                                                                                      #endregion

    #region Console
    // 控制台定义
    public static int LoginClientReq = DefType(101, typeof(ClientLoginReq));
    public static int LoginClientAck = DefType(102, typeof(ClientLoginAck));
    public static int GMCommand = DefType(103, typeof(GameMangerCommand));
    public static int CurGameProgressAck = DefType(104, typeof(CurrentProgress));
    public static int FirstSyncAck = DefType(105, typeof(FirstSync));
    public static int RobotStatusNotifiy = DefType(106, typeof(RobotStatusNotify));
    public static int TeamNameAndLogoAck = DefType(107, typeof(TeamNameAndLogos));
    public static int MapOffsetAck = DefType(108, typeof(MapAngleOffset));
    public static int ClientVersionQuery = DefType(109, typeof(ClientVersion));
    /// <summary>
    /// Query (109) and reply (110) share ClientVersion, so only the ID tells a request from an
    /// answer.
    /// </summary>
    public static int ClientVersionAck = DefType(110, typeof(ClientVersion));



    public static int ClientHeartBeat = DefType(119, typeof(ClientHeartBeatData));
    public static int ClientHeartBeatAck = DefType(120, typeof(ClientHeartBeatDataAck));
    /// <summary>
    /// IDs 111 to 118 are taken by the common-data region above and 119 continues here. Check both
    /// regions before picking a new number in this range.
    /// </summary>
    public static int ServerSyncAck = DefType(121, typeof(ServerSync));
    public static int ChatAck = DefType(122, typeof(chat_message));
    public static int HitNotify = DefType(123, typeof(HitNotify));
    public static int FirstBlood = DefType(124, typeof(first_blood));
    public static int WarningAck = DefType(125, typeof(WarningNotify));
    public static int OverLimit = DefType(126, typeof(OverLimitNotify));
    public static int WeaponFire = DefType(127, typeof(WeaponFireNotify));
    public static int BuffNotify = DefType(128, typeof(BuffNotify));
    public static int RobotDeathNotify = DefType(129, typeof(RobotDeathNotify));
    public static int ResultDataAck = DefType(130, typeof(ResultDataInfo));
    public static int JudgeMessage = DefType(131, typeof(JudgeMessage));
    public static int GameFinish = DefType(132, typeof(GameFinish));
    public static int AddBulletNotify = DefType(133, typeof(AddBulletNotify));
    public static int RobotUpgradeNotify = DefType(134, typeof(RobotUpgradeNotify));
    public static int RobotResurgenceNotify = DefType(135, typeof(RobotResurgenceNotify));
    public static int BaseDefenceNotify = DefType(136, typeof(BaseDefenceNotify));
    public static int AirplaneStatusInfo = DefType(137, typeof(AirplaneStatusNotify));
    public static int AirplaneCtrlReq = DefType(138, typeof(AirplaneCtrlReq));
    public static int KillAchievement = DefType(139, typeof(KillAchievementData));
    public static int ShowMessage = DefType(140, typeof(ShowMessage));
    public static int TuchuanSpeed = DefType(141, typeof(vtm_speed_sync));

    public static int ServerBaseSyncAck = DefType(142, typeof(ServerBaseSync));
    public static int RuneSyncAck = DefType(143, typeof(AttackRuneStatusSyncData));
    public static int MagazineSyncAck = DefType(144, typeof(MagazineStatusSyncData));
    public static int FirePointSyncAck = DefType(145, typeof(FirePointStatusSyncData));
    public static int GameModeAck = DefType(146, typeof(GameModeSync));
    public static int RobotConnectStatus = DefType(147, typeof(RobotConnectStatusSync));

    //老版大屏
    public static int ClientStatus = DefType(148, typeof(ClientStatusSync));
    public static int AllClientStatus = DefType(149, typeof(AllClientStatusSync));
    public static int ServerVersionAck = DefType(150, typeof(ServerVersion));

    public static int ICRAResultAck = DefType(151, typeof(ICRAResultSync));
    public static int ServerLogNotify = DefType(152, typeof(ServerLogNotify));
    public static int BaseRobotDevSyncAck = DefType(153, typeof(BaseRobotDevStatusSyncData));//基地壳体状态同步
    public static int ServerMapSync = DefType(154, typeof(ServerMapSync));
    public static int AmorLifeNotify = DefType(155, typeof(AmorLifeNotify));
    public static int GroundLightNotify = DefType(156, typeof(GroundLightStatusSyncData));
    public static int GameSysUploadResultNotify = DefType(157, typeof(GameResultUploadToGameSys));

    public static int UpdateSupplyDataSync = DefType(158, typeof(SupplySync));
    public static int SchoolNameToLog = DefType(159, typeof(SchoolNameTolog));
    public static int IslandEnergyDataSync = DefType(160, typeof(IslandEnergyData));

    //AI连接服务器
    public static int AILoginReq = DefType(161, typeof(AILoginReq));//AI登录请求
    public static int AILogoutReq = DefType(162, typeof(AILogoutReq));//AI登出请求
    public static int AICtrlReq = DefType(163, typeof(AICtrlReq));//AI小车控制请求
    public static int AIDataSync = DefType(164, typeof(AIDataSync));//AI小车信息
    public static int AIRoboEmer = DefType(165, typeof(AIRoboEmer));//AI小车急停信息

    //技术链
    public static int TechRoboCtrlReq = DefType(166, typeof(TechRoboCtrlReq));//技术链小车控制请求
    public static int TechRoboEmer = DefType(167, typeof(TechRoboEmer));//技术链小车急停信息
    public static int TechStudentDataSync = DefType(168, typeof(TechStudentDataSyncToClient));//技术链同步到大屏PC数据
    public static int MessageToServerUI = DefType(169, typeof(ServerUIMessage));//向比赛服务器发送一些调试或通知消息

    //联盟赛增加2021/3/28
    public static int ConfirmResendOrder= DefType(170, typeof(ConfirmResendOrder));  //强制大屏端确认是否同意录制裁判系统

    /// <summary>
    /// The console IDs jump from 170 to 205. Within 205..241 some numbers (209, 210, 213, 214, 216,
    /// 224) are left unregistered, so GetType returns null for them.
    /// </summary>
    public static int RuneSync = DefType(205, typeof(RuneSync));
    public static int RuneControl = DefType(206, typeof(RuneControl));
    public static int RuneNotify = DefType(207, typeof(RuneNotify));
    public static int ElevatorSync = DefType(208, typeof(ElevatorSync));
    public static int ElevatorNotify = DefType(211, typeof(ElevatorNotify));
    public static int AirportSync = DefType(212, typeof(AirportSync));
    public static int SafetySync = DefType(215, typeof(SafetySync));
    public static int SyncRobotModuleErrorInfo = DefType(217, typeof(RobotModuleErrorInfo));
    public static int StieLightEffect = DefType(218, typeof(SiteLight_Ack_Report));
    public static int LightStatusNotify = DefType(219, typeof(Device_LightEffect_Commond));

    public static int TestTimeDelayClientData = DefType(220, typeof(TestTimeDelayClientData));
    public static int TestTimeDelayClientComplete = DefType(221, typeof(TestTimeDelayClientComplete));
    /// <summary>
    /// 220 and 222 share TestTimeDelayClientData, in the same way as 20/21/22 and 25/27 below, so
    /// the data message and its echo differ only by ID.
    /// </summary>
    public static int TestTimeDelayClientDataAck = DefType(222, typeof(TestTimeDelayClientData));
    public static int TestTimeDelayClientRecord = DefType(223, typeof(TestTimeDelayClientRecord));

    public static int SundryInfoSync = DefType(225, typeof(SundryInfo));
    public static int RFIDEffect = DefType(226, typeof(RFIDEffectSync));
    public static int RobotHurtValue = DefType(227, typeof(RobotHurtData));

    public static int ScreenHeartTick = DefType(228, typeof(Screen_Heart_Tick));
    public static int SchoolName = DefType(229, typeof(SchoolNameToScreenCap));
    public static int PerformanceSync = DefType(230, typeof(PerformanceSync));

    public static int ShieldData = DefType(231, typeof(SHIELDDATA));
    public static int SiloSyncAck = DefType(232, typeof(SiloDevStatusSyncData));//基地壳体状态同步

    public static int TestModeAck = DefType(233, typeof(TestModeAckData));
    public static int IslandNotify = DefType(234, typeof(IslandNotify));
    public static int RFIDSync = DefType(235, typeof(RFIDSync));
    public static int SiloCtrlReq = DefType(236, typeof(SiloCtrlReq));//战备仓控制请求
    public static int RobotEXPNotify = DefType(237, typeof(RobotExpAddData));
    public static int MotoDoorSyncAck = DefType(238, typeof(MotoDoorDevStatusSyncData));//摩托门状态同步
    public static int CapException = DefType(239, typeof(ExceptionCapData));
    public static int RecoverCardException = DefType(240, typeof(ExceptionRecoverCardData));

    /// <summary>
    /// This region's last ID is 241, and the IO control board continues at 242 near the end of the
    /// class.
    /// </summary>
    public static int RecoverCardStatus = DefType(241, typeof(RecoverCardStatus));  // 修复卡状态- 添加2020-5-25
    #endregion

    // TCP通信协议定义
    #region 以下是服务器TCP通讯协议
    public static int RobotLoginReq = DefType(1, typeof(RobotLoginReq));
    public static int RobotLoginAck = DefType(2, typeof(RobotLoginAck));
    public static int RobotStatusReq = DefType(3, typeof(pkg_robot_status_t));
    public static int CustomDataReq = DefType(4, typeof(student_custom));
    public static int WeaponFireReq = DefType(6, typeof(weapon_fire_event_t));
    public static int RobotDataSyncAck = DefType(7, typeof(robots_data_sync));
    public static int RobotControlAck = DefType(8, typeof(CONTROL_CMD_T));
    public static int OnHitReq = DefType(9, typeof(on_hit_event_t));
    public static int OrderServerReq = DefType(10, typeof(order_server_event_t));
    public static int RfidReq = DefType(11, typeof(RobotRfidData2020));
    public static int ConfigTabAck = DefType(12, typeof(RobotInitCfgTab));
    public static int ConfigTabReq = DefType(13, typeof(RobotInitCfgTabReq));
    public static int QueryInfoResult = DefType(14, typeof(QueryRobotInfoResult));
    /// <summary>
    /// Registered with a null type: the ID is reserved and its field holds 15, but GetType(15)
    /// returns null. Handlers have to treat it as a message without a body.
    /// </summary>
    public static int QueryInfo = DefType(15, null);
    public static int TechRobotDeviceCtrlAck = DefType(16, typeof(TechSeverToDevice_t));
    public static int TechRobotDeviceUploadReq = DefType(17, typeof(TechDeviceToServer_t));

    public static int TestTimeDelayDownData = DefType(20, typeof(TestTimeDelayDownData));
    /// <summary>
    /// Completion (21) and ack (22) reuse the TestTimeDelayDownData layout of the data packet (20).
    /// </summary>
    public static int TestTimeDelayDownComplete = DefType(21, typeof(TestTimeDelayDownData));
    public static int TestTimeDelayDownDataAck = DefType(22, typeof(TestTimeDelayDownData));
    public static int TestTimeDelayDownRecord = DefType(23, typeof(TestTimeDelayDownRecord));

    public static int TestTimeDelayUpStart = DefType(24, typeof(TestTimeDelayUpStartAck));
    public static int TestTimeDelayUpData = DefType(25, typeof(TestTimeDelayUpData));
    public static int TestTimeDelayUpRecord = DefType(26, typeof(TestTimeDelayUpRecord));
    public static int TestTimeDelayUpDataAck = DefType(27, typeof(TestTimeDelayUpData));

    public static int RobotResultAck = DefType(28, typeof(RobotResultAck));
    public static int RobotBuffAck = DefType(29, typeof(RobotBuffAck));

    public static int AmorLifeReq = DefType(30, typeof(AmorLife));
    /// <summary>
    /// Like 34 below, a command without a payload type. GetType yields null for it.
    /// </summary>
    public static int BaseAmorRestart = DefType(31, null);//基地装甲版重启
    public static int CMD_SYCN_TIME_REQUEST = DefType(34, null);//时间同步
    public static int CMD_SYCN_TIME_INFO = DefType(35, typeof(syncTimeInfo));
    public static int CMD_MoudleLifeReq = DefType(36, typeof(RobotMoudleLife));
    public static int Robot_ArmorConfig_data = DefType(37, typeof(RobotArmorConfigData));

    public static int TestTimeDelayEnvData = DefType(38, typeof(TestTimeDelayEnvData));
    public static int TestTimeDelayEnvComplete = DefType(39, typeof(TestTimeDelayEnvComplete));
    public static int TestEnvStick = DefType(40, typeof(TestEnvStickIndex));

    /******************** 问题反馈修改 ********************/
    public static int CMD_RobotBuffInfoReq = DefType(41, typeof(RobotBuffInfoReq));
    public static int CMD_RobotBuffInfoAck = DefType(42, typeof(RobotBuffInfoAck));
    /*****************************************************/

    public static int CMD_RobotIRCheck = DefType(43, typeof(RobotIRCheckReq));


    public static int CAP_MeasureStartReq = DefType(44, typeof(MeasureStartReq));
    public static int CAP_MeasureStartRsp = DefType(45, typeof(MeasureStartRsp));
    public static int CAP_MeasureStopReq = DefType(46, typeof(MeasureStopReq));
    public static int CAP_MeasureStopRsp = DefType(47, typeof(MeasureStopRsp));
    public static int CAP_PushCAPInfo = DefType(48, typeof(PushCAPInfo));
    public static int CAP_PushCAPRTInfo = DefType(49, typeof(PushCAPRTInfo));
    public static int CAP_PushSensorInfo = DefType(50, typeof(PushSensorInfo));

    //20200528 增加弹药补给单元数据包
    public static int MagazineReq = DefType(51, typeof(tMagazineUpLinkData));
    public static int MagazineAck = DefType(52, typeof(tMagazineDownLinkData));
    public static int MagazineStatusReq = DefType(53, typeof(tMagazineUpStatus));


    //20200529 增加攻防增益模块数据包
    public static int RobotOnBigAttackBuffRFIDReq = DefType(54, typeof(tRobotOnAttackRuneRFID));
    public static int BigAttackBuffReq = DefType(55, typeof(tMainBuffUpLinkData));
    public static int BigAttackBuffAck = DefType(56, typeof(tMainBuffDownLinkData));
    public static int TimeCountAck = DefType(57, typeof(tTimeCounterLinkData));

    public static int BaseRobotDevReq = DefType(58, typeof(baseShellStatus));//基地壳体状态
    public static int BaseRobotDevCtlCmd = DefType(59, typeof(baseShellControl));//基地壳体
    public static int BigAttackBuffHitReq = DefType(60, typeof(AttackRuneHitReq));//击中攻防增益模块
    public static int BigAttackHeartBeat = DefType(61, typeof(HeartBeat));//发送命令
    public static int GroundLightEffectBlockHouse = DefType(62, typeof(LightEffectBlockHouse));
    public static int BigAttackErrorCode = DefType(63, typeof(ErrorInfo));
    public static int GroundLightEffectRecoverPoint = DefType(64, typeof(LightEffectRecoverPoint));   //地面灯光复活点模块返回信息
    public static int GroundLightEffectBaseDevice = DefType(65, typeof(LightEffectBaseDevice));   //地面灯光基地装置返回信息
    public static int GroundLightEffectHeartBeat = DefType(66, typeof(LightEffectHeartBeat));   //地面灯光心跳
    /// <summary>
    /// This entry sits among the 60s but uses 471, the highest ID in the table, which is still
    /// below MAX_PROTOID.
    /// </summary>
    public static int BaseLightEffect = DefType(471, typeof(BaseLightingEffect));//基地灯光效果
    public static int SetSupplyStateReq = DefType(67, typeof(SetSupplyStateReq));
    public static int SupplyStateReport = DefType(68, typeof(SupplyReport));
    public static int SupplyReloadReq = DefType(69, typeof(SupplyReloadReq));
    public static int SupplyReloadAck = DefType(70, typeof(SupplyReloadAck));
    public static int SupplyFreedReq = DefType(71, typeof(SupplyFreedReq));
    public static int SupplyFreedAck = DefType(72, typeof(SupplyFreedAck));
    public static int SupplyRestart = DefType(73, typeof(SupplyRestartReq));
    public static int SupplyReset = DefType(74, typeof(SupplyResetReq));
    public static int EnvHeartBeatReq = DefType(75, typeof(Env_Heart_Beat));
    public static int EnvHeartBeatAck = DefType(76, typeof(Env_Heart_Beat_Ack));

    //天空车库修改
    public static int AirPlaneParkingCtrlReq = DefType(80, typeof(AirPlaneParkingControl));    //空中车库控制
    public static int AirplaneParkingReq = DefType(81, typeof(AirplaneParkingStatus));  //空中车库状态上报
    public static int AirplaneParkingSet = DefType(82, typeof(AirplaneParkingAck));//空中车库状态设置
    public static int AirplaneParkingInit = DefType(83, typeof(AirplaneParkingCalib));//空中车库校准
    public static int AirplaneParkLedControl = DefType(84, typeof(AirPlaneParkLed));//空中车库led灯控制

    //2019能量单元
    public static int Energy2019StateReport = DefType(85, typeof(energy_state_upload_t));         //能量单元上报状态
    public static int Energy2019SetArmLight = DefType(86, typeof(energy_set_arm_light));            //能量单元设置装甲板灯光
    public static int Energy2020SetArmRotate = DefType(87, typeof(energy_set_rotate));          //能量单元设装置转动板灯光亮暗效果
    public static int Energy2019ArmorHitUpload = DefType(88, typeof(energy_armor_hit_upload_t));                 //敌对机器人打击装甲板报告

    //高度升降系统修改
    public static int ElevatorReport = DefType(89, typeof(ElevatorReport));//ElevatorControl          //升降装置状态上报
    public static int ElevatorControl_All = DefType(90, typeof(ElevatorReq_ControlAll));//桌面上层按下按键及上层机器人上台后反馈给升降按键盒，按键盒反馈给服务器所有升降道。侧面按键盒
    public static int ElevatorControl_Single = DefType(91, typeof(ElevatorReq_ControlSingle));//桌面上层按下按键及上层机器人上台后反馈给升降按键盒，按键盒反馈给服务器单个升降道
                                                                   //桌面的可以上下的机器人
    public static int Safety_LiftControl = DefType(92, typeof(LiftControlReq));                   //桌面的可锁上下的机器人

    public static int Safety_LiftReport = DefType(93, typeof(LiftReport));  //起飞塔前起飞塔上报剪刀机构状态
    public static int Safety_FlycatControl = DefType(94, typeof(FlycatControlReq));   //控制起飞塔后剪刀机构
    public static int Safety_FlycatReport = DefType(95, typeof(FlycatReport));   //起飞塔后剪刀机构状态
    public static int Safety_LiftAck = DefType(96, typeof(LiftAck));   //起飞塔前控制响应
    public static int Safety_FlycatAck = DefType(97, typeof(FlycatAck));   //起飞塔后控制响应
    public static int Evengy2019AmorSelfCHeck = DefType(98, typeof(energy_armor_self_check));    //能量机关检测装甲板状态
    public static int Energy2019LogoRGB = DefType(99, typeof(enery_set_logo_r_light));            //能量机关R标灯光指示

    /// <summary>
    /// Along with 101..110 and 119..180 from the console region, this fills the 1..180 space. The
    /// server-controlled device IDs below start again at 450.
    /// </summary>
    public static int SupplyBulletDataSync = DefType(100, typeof(SupplyBulletData));//补给圈数据同步


    //天空车库控制(服务器控制)
    public static int Safety_SetFlycatStatus = DefType(450, typeof(Safety_SetFlycatStatus));
    public static int Safety_FlycatStatus = DefType(451, typeof(Safety_FlycatStatus));
    public static int AirplanePark_SetStatus = DefType(452, typeof(AirplanePark_SetStatus));
    public static int AirplanePark_Status = DefType(453, typeof(AirplanePark_Status));

    public static int SiloDoorCtelCMD = DefType(454, typeof(SiloCtrlDoor));
    public static int SiloStatusReq = DefType(455, typeof(SiloStatus));
    public static int MissileDataReq = DefType(456, typeof(MissleData));
    public static int FaShaJiaStatus = DefType(457, typeof(FaSheJiaStatus));

    //随便什么琐琐碎碎的回响包
    public static int Energy2020SetArmRotateAck = DefType(458, typeof(energy_set_rotate_ack)); //能量单元回复
    public static int ElevatorAck = DefType(459, typeof(ElevatorAck));
    /// <summary>
    /// IDs 460 to 464 all register the primitive byte, so their payload is a single status byte
    /// rather than a structure.
    /// </summary>
    public static int BaseRobotDevCtlCmdAck = DefType(460, typeof(byte));//ACK
    public static int BaseLightEffectAck = DefType(461, typeof(byte));//ACK

    public static int SiloDoorCtelCMDACK = DefType(462, typeof(byte));//NAK

    public static int FaShaJiaStatusAck = DefType(463, typeof(byte));//NAK
    public static int EnvConnectACK = DefType(464, typeof(byte));//环境通信ACK


    //2020校联赛打靶场_摩托门
    public static int CMDMotoDoorState = DefType(465, typeof(MotoDoorPush));    //摩托门状态推送信号
    public static int CMDMotoDoorSetReq = DefType(466, typeof(MotoDoorSetReq));    //摩托门控制命令
    public static int CMDMotoDoorSetAck = DefType(467, typeof(MotoDoorSetAck));    //摩托门控制命令ACK



    //2020联盟赛_能量机关及战备仓2020年第二次完善需求
    public static int Evengy2020SetID = DefType(468, typeof(energy_set_id));         //设置能量机关装置ID号
    public static int Evengy2020Reset = DefType(469, typeof(energy_reset));          //能量机关装置复位控制
    /// <summary>
    /// Reuses tTimeCounterLinkData, also registered as TimeCountAck (57). A type-to-ID lookup over
    /// this table would not give a single answer.
    /// </summary>
    public static int SiloTimeSync = DefType(470, typeof(tTimeCounterLinkData));     //战备仓时间同步

    //客户端 场地道具、性能体系、经济系统
    public static int FeipoDataSync = DefType(171, typeof(FeipoData));
    public static int GripperStateNotify = DefType(172, typeof(GripperStateNotify));
    public static int GripperReleasePreNotify = DefType(173, typeof(GripperReleasePreNotify));
    public static int MineralInfoSync = DefType(174, typeof(MineralInfoSync));
    public static int MineralExchangeNotify = DefType(175, typeof(MineralExchangeNotify));
    /// <summary>
    /// Field and type names here use non-ASCII identifiers. C# allows this, and the exact spelling
    /// must be matched at every use.
    /// </summary>
    public static int C2S_性能体系_Req_设置底盘类型 = DefType(176, typeof(C2S_性能体系_Req_设置性能类型));
    public static int S2C_性能体系_Ack_设置底盘类型 = DefType(177, typeof(S2C_性能体系_Ack_设置性能类型));
    public static int S2C_性能体系_Notify_数据 = DefType(178, typeof(S2C_性能体系_Notify_数据));
    public static int C2S_经济系统_Req_兑换子弹 = DefType(179, typeof(C2S_经济系统_Req_兑换子弹));
    public static int S2C_中心增益点_Notify_添加血包 = DefType(180, typeof(S2C_中心增益点_Notify_添加血包));

    //IO控制板
    public static int IOCtr_State = DefType(242, typeof(SelvaVel.IOCtrState));
    public static int IOCtr_CfgSet = DefType(243, typeof(IOCtrCfgSet));
    public static int IOCtr_CfgAck = DefType(244, typeof(IOCtrCfgSetAck));
    public static int IOCtr_SetVal = DefType(245, typeof(IOCtrSetVal));
    public static int IOCtr_SetValAck = DefType(246, typeof(IOCtrSetValAck));
    public static int IOCtr_TriggerUpload = DefType(247, typeof(IOCtrTriggerVal));

    //用户ID分组(UserID), Gate按它转发: 机器人、场地设备走UDP 62101, 日志和地图客户端走UDP 62103, 其他客户端走TCP
    public const int RED_ROBOTS_FIRST = 1;                   //红方机器人 1..11, 兑换站 12
    /// <summary>
    /// Exclusive end of the red user-ID range: IDs from RED_ROBOTS_FIRST up to but not including
    /// this value are red, so 12 is inside and 13 is not.
    /// </summary>
    public const int RED_ROBOTS_END = 13;
    public const int BLUE_ROBOTS_FIRST = 101;                 //蓝方机器人 101..111, 兑换站 112
    /// <summary>
    /// Exclusive end for blue in the same way: 101 to 112 are inside and 113 is not.
    /// </summary>
    public const int BLUE_ROBOTS_END = 113;
                                                                                     #endregion
}

/// <summary>
/// Remote event ids, numbered on their own. The value 1 here has nothing to do with ProtoDef ID 1.
/// </summary>
public static class RemoteEventDef
{
    public static int RE_EnergyArmorHit = 1;
    public static int RE_BaseStataionArmorHit = 2;
}


#region 服务器传输结构体
///2020-比赛系统增加
///
/// <summary>
/// 比赛状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuGameStatus
{
    /// <summary>
    /// Named values for GameMode. There is no member for 0, which the GameMode bit-field comment
    /// calls practice, so casting a raw 0 gives an unnamed enum value.
    /// </summary>
    public enum GameModeType
    {
        Standard = 1,// 标准模式
        Individual = 2,//单挑模式
        ICRA = 3,//自主挑战赛
    }

    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;

    /// <summary>
    /// Backs both GameMode and GameStatus. With sequential Pack=1 layout this private field is the
    /// third byte on the wire, between cmd and RemainTime, making the packet 5 bytes. Moving or
    /// removing it shifts every later field.
    /// </summary>
    private byte innerData = 0;

    /// <summary>
    /// 【位域】 Bit0-3：游戏模式。0=练习赛，1=标准模式，2=单挑模式，3=ICRA自主挑战赛
    /// </summary>
    public byte GameMode
    {
        // Low nibble, start 0 and width 4. With innerData 0x42, GameMode reads as 2, which is the
        // individual mode.
        get { return ProtoManager.GetBitValue(innerData, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData, value, 0, 4); }
    }
    /// <summary>
    /// 【位域】 Bit4-7：比赛状态。0=比赛未开始，1=赛前准备，2=自检中，3=5s计时，4=比赛中，5=已结算
    /// </summary>
    public byte GameStatus
    {
        // High nibble, start 4 and width 4. The same 0x42 gives GameStatus 4, which is in the
        // match. Setting one nibble goes through ref innerData so the other nibble is kept.
        get { return ProtoManager.GetBitValue(innerData, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData, value, 4, 4); }
    }
    /// <summary>
    /// 剩余时间
    /// </summary>
    public UInt16 RemainTime;

}






/// <summary>
/// 比赛结果
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuGameResult
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 比赛结束-获胜方：0=本局比赛平局，1=红方胜利，2=蓝方胜利
    /// </summary>
    public byte winner;

}




/// <summary>
/// 本机器人血量
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotCurrentHP
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 红方英雄机器人当前血量
    /// </summary>
    public UInt16 redHero;
    /// <summary>
    /// 红方工程机器人当前血量
    /// </summary>
    public UInt16 redSapper;
    /// <summary>
    /// 红方步兵机器人1当前血量
    /// </summary>
    public UInt16 redInfantry_1;
    /// <summary>
    /// 红方步兵机器人2当前血量
    /// </summary>
    public UInt16 redInfantry_2;
    /// <summary>
    /// 红方步兵机器人3当前血量
    /// </summary>
    public UInt16 redInfantry_3;
    /// <summary>
    /// 红方哨兵机器人当前血量
    /// </summary>
    public UInt16 redGuard;
    /// <summary>
    /// 红方前哨战当前血量
    /// </summary>
    public UInt16 redOutpost;
    /// <summary>
    /// 红方基地当前血量
    /// </summary>
    public UInt16 redBase;
    /// <summary>
    /// 蓝方英雄机器人当前血量
    /// </summary>
    public UInt16 blueHero;
    /// <summary>
    /// 蓝方工程机器人当前血量
    /// </summary>
    public UInt16 blueSapper;
    /// <summary>
    /// 蓝方步兵机器人1当前血量
    /// </summary>
    public UInt16 blueInfantry_1;
    /// <summary>
    /// 蓝方步兵机器人2当前血量
    /// </summary>
    public UInt16 blueInfantry_2;
    /// <summary>
    /// 蓝方步兵机器人3当前血量
    /// </summary>
    public UInt16 blueInfantry_3;
    /// <summary>
    /// 蓝方哨兵机器人当前血量
    /// </summary>
    public UInt16 blueGuard;
    /// <summary>
    /// 蓝方前哨战当前血量
    /// </summary>
    public UInt16 blueOutpost;
    /// <summary>
    /// 蓝方基地当前血量
    /// </summary>
    public UInt16 blueBase;
}



/// <summary>
/// 飞镖基地状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuMissileStatus
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 飞镖中靶时己方的目标基地：0=红方基地，1=蓝方基地
    /// </summary>
    public byte belong;
    /// <summary>
    /// 本方基地飞镖剩余发射窗口倒计时（0=可发射）
    /// </summary>
    public UInt16 remainingTime;

}



public class StuICRA_Buff_Debuff_Zone_Status
{
}

/// <summary>
/// 能量机关状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuEnvStatus
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// A single uint carrying four flags, so after the 2-byte cmd the packet is 6 bytes. It uses
    /// the UInt32 variants of the bit helpers, not the byte ones.
    /// </summary>
    private uint innerData = 0;

    public uint AirPort
    {
        // Two bits starting at bit 0, so AirPort ranges 0..3, for example innerData 0b10110 gives
        // AirPort 2.
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 0, 2); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 0, 2); }
    }

    /// <summary>
    /// 小能量机关激活状态
    /// </summary>
    public uint SmallState
    {
        // Bit 2 alone. In the 0b10110 example SmallState is 1.
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 2, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 2, 1); }
    }

    /// <summary>
    /// 大能量机关激活状态
    /// </summary>
    public uint BigState
    {
        // Bit 3. It is 0 in the 0b10110 example.
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 3, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 3, 1); }
    }
    /// <summary>
    /// 基地防御状态
    /// </summary>
    public uint BaseDefence
    {
        // Bit 4. It is 1 in the 0b10110 example. Bits 5 to 31 are not exposed by any property and
        // stay as set in innerData.
        get { return ProtoManager.GetBitValueFromUInt32(innerData, 4, 1); }
        set { ProtoManager.SetBitValueFromUInt32(ref innerData, value, 4, 1); }
    }



}

/// <summary>
/// 资源岛状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuSupplyStatus
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;

    /// <summary>
    /// 补给站ID
    /// </summary>
    public byte SupplyEnvID;
    /// <summary>
    /// 补给机器人ID
    /// </summary>
    public byte SupplyRobotID;
    /// <summary>
    /// 状态有效位/0=不可补给，1=未补给，2=补给18发弹丸,3=补给36发弹丸
    /// </summary>
    public byte SupplyEnvStatus;
    /// <summary>
    /// 弹丸数
    /// </summary>
    public byte bullts;


}


/// <summary>
/// 资源岛状态控制
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuSupplyCtrl
{

    /// <summary>
    /// 补给站ID
    /// </summary>
    public byte supplyid;
    /// <summary>
    /// 允许补给机器人ID
    /// </summary>
    public byte robotid;
    /// <summary>
    /// 补给弹丸给数
    /// </summary>
    public byte bullets;
}

/// <summary>
/// 比赛警告
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuWarning
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 警告等级
    /// </summary>
    public byte warningLevel;
    /// <summary>
    /// 犯规机器人ID
    /// </summary>
    public byte warningRobot;
}

/// <summary>
/// 飞镖剩余发射时间
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuMissileRemainingTime
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmdid;

    /// <summary>
    /// 剩余发射时间
    /// </summary>
    public byte time;
}



/// <summary>
/// 比赛机器人状态
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotData
{
    ///<summary>
    ///命令ID
    ///</summary>
    public UInt16 cmd;
    ///<summary>
    ///本机器人ID
    ///</summary>
    public byte robotid;
    ///<summary>
    ///机器人等级
    ///</summary>
    public byte robot_level;
    ///<summary>
    ///机器人当前血量
    ///</summary>
    public UInt16 robot_remainhp;
    ///<summary>
    ///机器人满血量
    ///</summary>
    public UInt16 robot_maxhp;
    ///<summary>
    ///发射机构ID1 17mm枪口热量每秒冷却值
    ///</summary>
    public UInt16 shooter_heat0_cooling_rate;
    ///<summary>
    ///发射机构ID1 17mm枪口上线枪口热量上限
    ///</summary>
    public UInt16 shooter_heat0_cooling_limit;
    ///<summary>
    ///发射机构ID2 42mm枪口热量每秒冷却值
    ///</summary>
    public UInt16 shooter_heat1_cooling_rate;
    ///<summary>
    ///发射机构ID2 42mm枪口上线枪口热量上限
    ///</summary>
    public UInt16 shooter_heat1_cooling_limit;
    ///<summary>
    ///17mm 弹丸射击初速度上限 单位 m/s
    ///</summary>
    public byte shooter_heat0_speed_limit;
    ///<summary>
    ///42mm 弹丸射击初速度上限 单位 m/s
    ///</summary>
    public byte shooter_heat1_speed_limit;
    ///<summary>
    ///机器人底盘功率限制上限
    ///</summary>
    public byte max_chassis_power;
    /// <summary>
    /// Holds three one-bit power flags in its low bits and is the last byte of the 20-byte packet.
    /// Its position after max_chassis_power is fixed by the sequential layout.
    /// </summary>
    private byte mains_power_innerdata = 0;
    /// <summary>
    /// Bit 0. With mains_power_innerdata 0b101 the gimbal output reads 1, chassis (bit 1) reads 0
    /// and shooter (bit 2) reads 1.
    /// </summary>
    public byte mains_power_gimbal_output { set { ProtoManager.SetBitValue(ref mains_power_innerdata, value, 0, 1); } get { return ProtoManager.GetBitValue(mains_power_innerdata, 0, 1); } }
    public byte mains_power_chassis_output { set { ProtoManager.SetBitValue(ref mains_power_innerdata, value, 1, 1); } get { return ProtoManager.GetBitValue(mains_power_innerdata, 1, 1); } }
    public byte mains_power_shooter_output { set { ProtoManager.SetBitValue(ref mains_power_innerdata, value, 2, 1); } get { return ProtoManager.GetBitValue(mains_power_innerdata, 2, 1); } }
}

/// <summary>
/// 实时热量消息
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuPowerAndHeatData
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 底盘输出电压 单位 mV
    /// </summary>
    public UInt16 chassis_volt;
    /// <summary>
    /// 底盘输出电流 单位 mA
    /// </summary>
    public UInt16 chassis_current;
    /// <summary>
    /// 底盘输出功率 单位 W
    /// </summary>
    public float chassis_power;
    /// <summary>
    /// 底盘功率缓冲 单位 J 备注：飞坡根据规则增加至 250J
    /// </summary>
    public UInt16 chassis_power_buffer;
    /// <summary>
    /// 枪口热量
    /// </summary>
    public UInt16 shooter_heat0;
    /// <summary>
    /// 枪口热量
    /// </summary>
    public UInt16 shooter_heat1;
    /// <summary>
    /// 枪口热量
    /// </summary>
    public UInt16 mobile_shooter_heat2;
}

/// <summary>
/// 机器人位置
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotPos
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 本机器人位置X坐标，单位 m
    /// </summary>
    public float x;
    /// <summary>
    /// 本机器人位置Y坐标，单位 m
    /// </summary>
    public float y;
    /// <summary>
    /// 本机器人位置Z坐标，单位 m
    /// </summary>
    public float z;
    /// <summary>
    /// 本机器人测速模块的朝.角度，单位 度。正北为 0 度。
    /// </summary>
    public float yaw;
}

/// <summary>
/// 机器人增益
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotBuff
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;

    /// <summary>
    /// One byte of four one-bit buffs, bits 0 to 3, following cmd, for a 3-byte packet.
    /// </summary>
    private byte innerData = 0;

    /// <summary>
    /// 【位域】 Bit0：机器人回血增益
    /// </summary>
    public byte HealBuff
    {
        // Bit 0. If innerData is 0b1001, HealBuff and AttackBuff (bit 3) read 1 and the other two
        // read 0.
        get { return ProtoManager.GetBitValue(innerData, 0, 1); }
        set { ProtoManager.SetBitValue(ref innerData, value, 0, 1); }
    }
    /// <summary>
    /// 【位域】Bit1：机器人射击热量冷却增益
    /// </summary>
    public byte CoolBuff
    {
        get { return ProtoManager.GetBitValue(innerData, 1, 1); }
        set { ProtoManager.SetBitValue(ref innerData, value, 1, 1); }
    }
    /// <summary>
    /// 【位域】 Bit2：机器人防御增益
    /// </summary>
    public byte DefenceBuff
    {
        get { return ProtoManager.GetBitValue(innerData, 2, 1); }
        set { ProtoManager.SetBitValue(ref innerData, value, 2, 1); }
    }
    /// <summary>
    /// 【位域】 Bit3：机器人攻击增益
    /// </summary>
    public byte AttackBuff
    {
        get { return ProtoManager.GetBitValue(innerData, 3, 1); }
        set { ProtoManager.SetBitValue(ref innerData, value, 3, 1); }
    }
}


/// <summary>
/// 能量机关充能
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuAreialEnergy
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 累计能量伤害
    /// </summary>
    public UInt16 energy;
    /// <summary>
    /// 剩余领取时间，单位s
    /// </summary>
    public byte remainTime;

}


/// <summary>
/// 机器人装甲伤害
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotHurt
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;

    /// <summary>
    /// Splits one byte into two nibbles, armor low and hurttype high, giving a 3-byte packet with
    /// cmd.
    /// </summary>
    private byte innerData = 0;
    /// <summary>
    /// 【位域】 伤害装甲编号：0~3 对应机器人的 4 个装甲模块
    /// </summary>
    public byte armor
    {
        // Low four bits. For innerData 0x21, armor is 1.
        get { return ProtoManager.GetBitValue(innerData, 0, 4); }
        set { ProtoManager.SetBitValue(ref innerData, value, 0, 4); }
    }
    /// <summary>
    /// 【位域】 血量变化类型：0=装甲被弹丸攻击，1=模块离线原因导致扣血，2=枪口热量超限，3=路轨撞击，4=初始化及重启扣血，5=修复卡超时扣血，6=击打充能号角扣血
    /// </summary>
    public byte hurttype
    {
        // High four bits. For the same 0x21, hurttype is 2, overheat of the barrel according to
        // the field comment.
        get { return ProtoManager.GetBitValue(innerData, 4, 4); }
        set { ProtoManager.SetBitValue(ref innerData, value, 4, 4); }
    }
}

/// <summary>
/// 机器人发射机构射速
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuRobotShoot
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 子弹类型
    /// </summary>
    public byte bullttype;
    /// <summary>
    /// 发射机构射频
    /// </summary>
    public byte rate;
    /// <summary>
    /// 弹丸射速 单位 m/s
    /// </summary>
    public float speed;

}


/// <summary>
/// 弹丸剩余量
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class StuLeftBullet
{
    /// <summary>
    /// 命令ID
    /// </summary>
    public UInt16 cmd;
    /// <summary>
    /// 剩余弹丸量 
    /// </summary>
    public UInt16 bullets;

}




#endregion
