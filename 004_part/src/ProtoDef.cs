/*
 * Maps protocol ids to the classes their bodies are unmarshalled into. Each public static field is
 * initialised through DefType, which stores the type in typeArr at that id and returns the id. The
 * field therefore holds the number, and the table fills as the static initializers run. GetType
 * returns null for ids outside 0 to 1999 and for ids never registered.
 */
using System;

/// <summary>
/// 协议定义类
/// </summary>
public static partial class ProtoDef
{

    public const int MAX_EVENTID = 2000;    //最大事件ID
    /// <summary>
    /// Left null until the first DefType call creates it with MAX_EVENTID slots. Reading it from
    /// GetType makes the static field initializers run first, so all registrations below are in
    /// place by then.
    /// </summary>
    static Type[] typeArr;
    public static Type GetType(int _id)
    {
        // An id in range but never registered, such as 110, still returns null, and
        // ProtoClientDecoder then emits the event with a null proto.
        if(_id>=0 && _id< MAX_EVENTID)
            return typeArr[_id];
        return null;
    }
    private static int DefType(int id,Type type)
    {
        if(typeArr == null)
        {
            typeArr = new Type[MAX_EVENTID];
        }
        try
        {
            // A later DefType with the same id replaces the earlier type. An id outside 0 to 1999
            // throws IndexOutOfRangeException, which is caught and its stack trace written to
            // standard error.
            typeArr[id] = type;
        }
        catch(System.Exception e)
        {
            Console.Error.WriteLine(e.StackTrace);
        }
        // The id is returned even when registration failed, so the field still gets its number.
        return id;
    }
    /// <summary>
    /// Each field is a plain static int holding the id; for example, LoginClientReq is 101 and
    /// typeArr[101] holds ClientLoginReq.
    /// </summary>
    public static int LoginClientReq = DefType(101, typeof(ClientLoginReq));
    public static int LoginClientAck = DefType(102, typeof(ClientLoginAck));
    public static int GMCommand = DefType(103, typeof(GameMangerCommand));
    public static int CurGameProgressAck = DefType(104, typeof(CurrentProgress));
    public static int FirstSyncAck = DefType(105, typeof(FirstSync));
    public static int RobotStatusNotifiy = DefType(106, typeof(RobotStatusNotify));
    public static int TeamNameAndLogoAck = DefType(107, typeof(TeamNameAndLogos));
    public static int MapOffsetAck = DefType(108, typeof(MapAngleOffset));
    
    public static int ClientHeartBeat = DefType(119, typeof(ClientHeartBeatData));
    public static int ClientHeartBeatAck = DefType(120, typeof(ClientHeatBeatDataAck));
    public static int ServerSyncAck = DefType(121, typeof(ServerSync));
    public static int ChatAck = DefType(122, typeof(chat_message));
    public static int HitNotify = DefType(123, typeof(HitNotify));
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
    public static int ServerBaseSyncAck = DefType(142, typeof(ServerBaseSync));

    public static int RuneSyncAck = DefType(143, typeof(AttackRuneStatusSyncData));
    public static int MagazineSyncAck = DefType(144, typeof(MagazineStatusSyncData));
    public static int FirePointSyncAck = DefType(145, typeof(FirePointStatusSyncData));
    public static int GameModeAck = DefType(146, typeof(GameModeSync));
    public static int RobotConnectStatus = DefType(147, typeof(RobotConnectStatusSync));
    public static int ClientStatus = DefType(148, typeof(ClientStatusSync));
    public static int AllClientStatus = DefType(149, typeof(AllClientStatusSync));
    public static int ICRAResultAck = DefType(151, typeof(ICRAResultSync));
    public static int ServerLogNotify = DefType(152, typeof(ServerLogNotify));
    public static int BaseRobotDevSyncAck = DefType(153, typeof(BaseRobotDevStatusSyncData));
    public static int ServerMapSync = DefType(154, typeof(ServerMapSync));
    public static int AmorLifeNotify = DefType(155, typeof(AmorLifeNotify));
    public static int SchoolNameToLog = DefType(159, typeof(SchoolNameTolog));
    /// <summary>
    /// Registration order does not matter: registering 157 after 159 only fills a different slot.
    /// </summary>
    public static int GameSysUploadResultNotify = DefType(157, typeof(GameResultUploadToGameSys));

    public static int AILoginReq = DefType(161, typeof(AILoginReq));
    public static int AILogoutReq = DefType(162, typeof(AILogoutReq));
    public static int AICtrlReq = DefType(163, typeof(AICtrlReq));
    public static int AIDataSync = DefType(164, typeof(AIDataSync));
    public static int AIRoboEmer = DefType(165, typeof(AIRoboEmer));

    public static int TechRoboCtrlReq = DefType(166, typeof(TechRoboCtrlReq));
    public static int TechRoboEmer = DefType(167, typeof(TechRoboEmer));
    public static int TechStudentDataSync = DefType(168, typeof(TechStudentDataSyncToClient));
    public static int S2C_性能体系_Notify_数据 = DefType(178, typeof(S2C_性能体系_Notify_数据));
}
