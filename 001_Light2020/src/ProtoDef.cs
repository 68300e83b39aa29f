/*
 * Maps numeric protocol ids to the classes their bodies are decoded into. Each public field is
 * initialized by DefType, which stores the type in a lazily created array and returns the id. One
 * line therefore both registers the mapping and names the id used for sending and for subscribing
 * to RecvProtoEvent. GateService.Decode calls GetType on each received cmd_type and posts only
 * packets whose id resolves to a type. ClientLoginResult holds the codes GameManager compares with
 * ClientLoginAck.result.
 */
using System;

public static class ProtoDef
{
    /// <summary>
    /// Size of the lookup table: only ids 0 to 999 can be registered, and GetType returns null for
    /// anything outside that range.
    /// </summary>
    public const int MAX_EVENTID = 1000; //改这个值的时候必须慎重

    /// <summary>
    /// Declared before every DefType field, because static initializers run in text order; if this
    /// = null ran later, it would discard the filled table.
    /// </summary>
    static Type[] typeArr = null;

    /// <summary>
    /// Reading typeArr here makes the static initializers run first, so the table is complete at
    /// the first lookup. Ids in range that were never registered, such as 139 or 500, return null.
    /// </summary>
    public static Type GetType(int _id)
    {
        if (_id >= 0 && _id < MAX_EVENTID)
            return typeArr[_id];
        else
            return null;
    }

    /// <summary>
    /// 定义事件ID与类型之间的对应关系
    /// </summary>
    /// <param name="id"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private static int DefType(int id, Type type)
    {
        // Allocated on first registration, because the first DefType call is itself a field
        // initializer.
        if (typeArr == null)
        {
            typeArr = new Type[MAX_EVENTID];
        }

        // An id outside 0–999 throws IndexOutOfRangeException here. The exception is printed and
        // the id is still returned, so the field holds the id while GetType yields null for it.
        try
        {
            // A repeated id overwrites the earlier type, so the last registration wins.
            typeArr[id] = type;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.StackTrace);
        }

        return id;
    }

    /// <summary>
    /// 客户端登录请求 101->(ClientLoginReq)
    /// </summary>
    public static int LoginClientReq = DefType(101, typeof(ClientLoginReq));
    /// <summary>
    /// 客户端登录回应 (ClientLoginAck)
    /// </summary>
    public static int LoginClientAck = DefType(102, typeof(ClientLoginAck));
    /// <summary>
    /// Body type GameMangerCommand: a length byte plus a 128-byte cmd buffer.
    /// </summary>
    public static int GMCommand = DefType(103, typeof(GameMangerCommand));
    public static int CurGameProgressAck = DefType(104, typeof(CurrentProgress));
    public static int FirstSyncAck = DefType(105, typeof(FirstSync));
    /// <summary>
    /// 机器人状态变换 106->(RobotStatusNotify)
    /// </summary>
    public static int RobotStatusNotifiy = DefType(106, typeof(RobotStatusNotify));
    public static int TeamNameAndLogoAck = DefType(107, typeof(TeamNameAndLogos));
    public static int MapOffsetAck = DefType(108, typeof(MapAngleOffset));
    /// <summary>
    /// 客户端版本查询
    /// </summary>
    public static int ClientVersionQuery = DefType(109, typeof(ClientVersion));
    /// <summary>
    /// 客服端版本返回
    /// </summary>
    public static int ClientVersionAck = DefType(110, typeof(ClientVersion));

    /// <summary>
    /// Heartbeat pair driven by GameManager's timer: 119 is sent each tick while logged in, and
    /// each 120 reply resets its offline count.
    /// </summary>
    public static int ClientHeartBeat = DefType(119, typeof(ClientHeartBeatData));
    public static int ClientHeartBeatAck = DefType(120, typeof(ClientHeartBeatDataAck));
    public static int ServerSyncAck = DefType(121, typeof(ServerSync));
    public static int ChatAck = DefType(122, typeof(chat_message));
    /// <summary>
    /// Fields such as HitNotify, BuffNotify and GameFinish share their type's name. Inside typeof
    /// only types are looked up, so these still resolve to the classes.
    /// </summary>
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
    /// <summary>
    /// 机器人补充子弹通知
    /// </summary>
    public static int AddBulletNotify = DefType(133, typeof(AddBulletNotify));
    public static int RobotUpgradeNotify = DefType(134, typeof(RobotUpgradeNotify));
    public static int RobotResurgenceNotify = DefType(135, typeof(RobotResurgenceNotify));
    public static int BaseDefenceNotify = DefType(136, typeof(BaseDefenceNotify));
    public static int AirplaneStatusInfo = DefType(137, typeof(AirplaneStatusNotify));
    public static int AirplaneCtrlReq = DefType(138, typeof(AirplaneCtrlReq));
    public static int ShowMessage = DefType(140, typeof(ShowMessage)); // Shell/Assets 显示消息，提醒赛事裁判员
    public static int TuchuanSpeed = DefType(141, typeof(vtm_speed_sync));//图传链路通信速度
    public static int ServerBaseSyncAck = DefType(142, typeof(ServerBaseSync));
    /// <summary>
    /// 符文同步
    /// </summary>
    public static int RuneSyncAck = DefType(143, typeof(AttackRuneStatusSyncData));
    public static int MagazineSyncAck = DefType(144, typeof(MagazineStatusSyncData));
    public static int FirePointSyncAck = DefType(145, typeof(FirePointStatusSyncData)); // 发射点状态数据
    public static int GameModeAck = DefType(146, typeof(GameModeSync));
    public static int RobotConnectStatus = DefType(147, typeof(RobotConnectStatusSync));
    public static int ClientStatus = DefType(148, typeof(ClientStatusSync));
    public static int AllClientStatus = DefType(149, typeof(AllClientStatusSync));
    public static int ServerVersionAck = DefType(150, typeof(ServerVersion));
    public static int ICRAResultAck = DefType(151, typeof(ICRAResultSync)); // ICRA 测试用例结果
    /// <summary>
    /// 服务器日志通告
    /// </summary>
    public static int ServerLogNotify = DefType(152, typeof(ServerLogNotify));
    public static int BaseRobotDevSyncAck = DefType(153, typeof(BaseRobotDevStatusSyncData));
    public static int ServerMapSync = DefType(154, typeof(ServerMapSync));
    /// <summary>
    /// 防弹装甲剩余生命值同步，用于赛评机修改
    /// </summary>
    public static int AmorLifeNotify = DefType(155, typeof(AmorLifeNotify));
    /// <summary>
    /// 4. 场地灯光状态同步
    /// </summary>
    public static int GroundLightNotify = DefType(156, typeof(GroundLightStatusSyncData));
    public static int GameSysUploadResultNotify = DefType(157, typeof(GameResultUploadToGameSys));
    public static int UpdateSupplyDataSync = DefType(158, typeof(SupplySync));
    public static int SchoolNameToLog = DefType(159, typeof(SchoolNameTolog));
    public static int IslandEnergyDataSync = DefType(160, typeof(IslandEnergyData));

    /// <summary>
    /// 登录请求
    /// </summary>
    public static int AILoginReq = DefType(161, typeof(AILoginReq));
    /// <summary>
    /// 登出请求
    /// </summary>
    public static int AILogoutReq = DefType(162, typeof(AILogoutReq));
    /// <summary>
    /// 机器人控制指令
    /// </summary>
    public static int AICtrlReq = DefType(163, typeof(AICtrlReq));
    /// <summary>
    /// 机器人状态信息
    /// </summary>
    public static int AIDataSync = DefType(164, typeof(AIDataSync));
    /// <summary>
    /// 机器人急停请求
    /// </summary>
    public static int AIRoboEmer = DefType(165, typeof(AIRoboEmer));
    /// <summary>
    /// 技能课控制指令
    /// </summary>
    public static int TechRoboCtrlReq = DefType(166, typeof(TechRoboCtrlReq));
    /// <summary>
    /// 技能课机器人急停请求
    /// </summary>
    public static int TechRoboEmer = DefType(167, typeof(TechRoboEmer));
    /// <summary>
    /// 学生端信息同步——技能课
    /// </summary>
    public static int TechStudentDataSync = DefType(168, typeof(TechStudentDataSyncToClient));

    public static int MessageToServerUI = DefType(169, typeof(ServerUIMessage));
    public static int ConfirmResendOrder = DefType(170, typeof(ConfirmResendOrder));

    //符文系统指令
    public static int RuneSync = DefType(205, typeof(RuneSync));
    public static int RuneControl = DefType(206, typeof(RuneControl));
    public static int RuneNotify = DefType(207, typeof(RuneNotify));
    //停机坪和小复活区对应指令
    public static int AirportSync = DefType(212, typeof(AirportSync));
    public static int SafetySync = DefType(215, typeof(SafetySync));
    //客户端 外设灯效 对应指令
    public static int StieLightEffect = DefType(218, typeof(SiteLight_Ack_Report));
    public static int LightStatusNotify = DefType(219, typeof(Device_LightEffect_Commond));

    //测试对应的协议
    public static int TestTimeDelayClientData = DefType(220, typeof(TestTimeDelayClientData));//测试客户端发送的数据
    public static int TestTimeDelayClientComplete = DefType(221, typeof(TestTimeDelayClientComplete));
    /// <summary>
    /// Reuses the type registered for 220, as 109 and 110 also share one. Both ids decode the same
    /// way and differ only in the cmd_type the RecvProtoEvent carries.
    /// </summary>
    public static int TestTimeDelayClientDataAck = DefType(222, typeof(TestTimeDelayClientData));
    public static int TestTimeDelayClientRecord = DefType(223, typeof(TestTimeDelayClientRecord));

    public static int SundryInfoSync = DefType(225, typeof(SundryInfo));

    public static int RFIDEffect = DefType(226, typeof(RFIDEffectSync));

    /// <summary>
    /// 机器人受伤的各种情况
    /// </summary>
    public static int RobotHurtValue = DefType(227, typeof(RobotHurtData));

    public static int ScreenHeartTick = DefType(228, typeof(Screen_Heart_Tick));

    public static int SchoolName = DefType(229, typeof(SchoolNameToScreenCap));

    /// <summary>
    /// 性能数据
    /// </summary> 
    public static int PerformanceSync = DefType(230, typeof(PerformanceSync));

    /// <summary>
    /// 护盾数据
    /// </summary>
    public static int ShieldData = DefType(231, typeof(SHIELDDATA));
}

/// <summary>
/// GameManager.OnLoginAck handles 0 and 1 by name; 2 and any other value fall to the generic
/// failure message.
/// </summary>
public class ClientLoginResult
{
    public const int LOGIN_OK = 0;//成功
    public const int LOGIN_ALREADY_EXISTS = 1; //客户端已存在
    public const int LOGIN_PERMISSION_DENIED = 2;//客户端权限验证失败
}
