/*
 * Packed message classes: an elevator sync that wraps a connect value and a report, and a silo
 * command that carries team, control code and target.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]// 1字节对齐
public class ElevatorSync
{
    public int connect;
    public ElevatorReport report;
}

/// <summary>
/// 基地充能口充能模式下发
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SiloCtrlReq
{
    /// <summary>红蓝方标记</summary>
    public byte teamid;
    /// <summary>充能口充能控制码，见充能口子系统协议</summary>
    public byte controlCode;
    /// <summary>充能口充能目标（达成目标之后自动关窗），见充能口子系统协议</summary>
    public byte target;
}
