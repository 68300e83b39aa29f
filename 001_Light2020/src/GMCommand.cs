/*
 * Defines the GM command packet, protocol id 103: a length byte followed by a fixed 128-byte cmd
 * buffer, 129 bytes when packed. GM_COMMAND lists the command words as string constants, and the
 * comments on ADDBUFF and REMOVEBUFF show that those two take further arguments.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameMangerCommand
{
    public byte len;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
    public byte[] cmd;
}

public class GM_COMMAND
{
    public const string GM_CMD_STARTGAME = "STARTGAME";
    public const string GM_CMD_RESETGAME = "RESETGAME";
    public const string GM_CMD_SELFCHECK = "SELFCHECK";
    public const string GM_CMD_PREPAREGAME = "PREPAREGAME";
    public const string GM_CMD_RESETALLROBOTS = "RESETALLROBOTS";
    public const string GM_CMD_KILLALLROBOTS = "KILLALLROBOTS";
    public const string GM_CMD_WIN = "WIN";
    public const string GM_CMD_WARNING = "WARNING";
    public const string GM_CMD_PENALTY = "PENALTY";
    public const string GM_CMD_ADDBUFF = "ADDBUFF"; //ADDBUFF recoveryHP 1; only for recovery, not for electro-magnetic shield;
    public const string GM_CMD_REMOVEBUFF = "REMOVEBUFF"; // recoveryHP 1;only for recovery,not for electro-magnetic shield;
    public const string GM_CMD_REMOVEALLBUFF = "REMOVEALLBUFF";
}
