/*
 * Declares protocol body types that carry no data. Each uses Sequential layout with Pack = 1 like
 * the other protocol classes, so ProtoManager.BytesToStruct can still marshal it, and
 * PtrToStructure returns a fresh instance whatever byte it reads. Adding a field here changes
 * Marshal.SizeOf. That in turn changes how many bytes StructToBytes produces and how many
 * BytesToStruct requires before it stops returning null.
 */
using System.Runtime.InteropServices;

// ProtoDef按typeof登记的协议体, 本客户端不读它们的字段: 每个是没有字段的1字节类,
// 收到这些协议时Gate照包头的长度整包跳过, 投递的事件没有处理函数.

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneStatusNotify
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AirplaneCtrlReq
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameResultUploadToGameSys
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SupplySync
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILoginReq
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AILogoutReq
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AICtrlReq
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AIDataSync
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class AIRoboEmer
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboCtrlReq
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class TechRoboEmer
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ServerUIMessage
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ConfirmResendOrder
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneSync
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneControl
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RuneNotify
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SafetySync
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SundryInfo
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RFIDEffectSync
{
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotHurtData
{
}
