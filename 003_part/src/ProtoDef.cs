/// <summary>
/// 协议定义类中只有本界面收的协议: 协议体是本界面的结构(GameProto.cs)或链接进来的,
/// 与这个类其余部分(004_part)同用的日志客户端没有它们
/// </summary>
public static partial class ProtoDef
{
    /// <summary>
    /// Handlers register under these fields, each holding what DefType returns. A field's name need
    /// not match its body type: protocol 158 is read as SupplySync under UpdateSupplyDataSync.
    /// </summary>
    public static int UpdateSupplyDataSync = DefType(158, typeof(SupplySync));
    public static int GripperStateNotify = DefType(172, typeof(GripperStateNotify));
    public static int MineralInfoSync = DefType(174, typeof(MineralInfoSync));
    public static int AirportSync = DefType(212, typeof(AirportSync));
    public static int SyncRobotModuleErrorInfo = DefType(217, typeof(RobotModuleErrorInfo));
    public static int TestModeAck = DefType(233, typeof(TestModeAckData));
}
