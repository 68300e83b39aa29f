/*
 * Holds gripper and exchange-station state as plain classes, plus two packed message classes.
 * GripperData and MineralData are the shapes that GripperManager, GripperPanel and ExchangeStation
 * read every frame, indexing their arrays without length checks.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/*
 * 处理与服务器相关的数据
 */ 

public class GripperData
{
    public Byte isconnect;
    public byte[] IDs;
    public byte[] errors;
    public byte[] gripperStates;
}

public class MineralData
{
    public Byte isConnect;
    public byte GoldCount;
    public byte SilverCount;
    public byte[] InfraredState;

}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientHeartBeatDataAck
{
    public byte clientid;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class SiloCtrlReq
{
    public byte teamid;//队伍ID
    public byte controlCode;//控制码
    public byte target;//目标位置
}
