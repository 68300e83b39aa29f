/*
 * One-byte packed payload that ServerClientManager.SyncTestMode sends as the test-mode ack.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
public struct TestModeAckData                               // 赛前地图模块测试
{
    /// Return Type: byte
    public byte TestMode;
}
