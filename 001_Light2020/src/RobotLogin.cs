/*
 * Login exchange types: RobotLoginReq sends two 32-bit values, robotIdentifier and robot_version,
 * and RobotLoginAck returns one 32-bit result; RobotLoginResult names the codes 0 through 4.
 */
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

public class RobotLoginResult
{
    public const int LOGIN_OK = 0;
    public const int LOGIN_ALREADY_EXISTS = 1;
    public const int LOGIN_PERMISSION_DENIED = 2;
    public const int LOGIN_TYPE_ERROR = 3;
    public const int LOGIN_ALREADY_EXISTS_WITH_SAME_IP = 4;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotLoginReq
{
    public uint robotIdentifier;
    public uint robot_version;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RobotLoginAck
{
    public uint result;
}
