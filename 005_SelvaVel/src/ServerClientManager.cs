/*
 * Builds and sends server-to-client sync messages, and converts between robot IDs and
 * operator-client IDs. Each Send/Sync method fills a message from DataManager or RFIDManager2020
 * state and passes it to PostProto with the target userid, which routes it to the Gate service.
 * The instance is created on the first access to Instance, and the private constructor leaves that
 * as the only way to get one.
 */
using System;

/// <summary>
/// 服务器到客户端的同步: 机器人基础数据、测试模式、修复卡状态; 以及机器人与操作手客户端的ID对应
/// (机器人1..7对应客户端41..47, 101..107对应51..57, 同CommunicationUtility)
/// </summary>
public class ServerClientManager : GameServiceObject
{
    private static ServerClientManager m_instance;
    public static ServerClientManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ServerClientManager();
            }
            return m_instance;
        }
    }

    private ServerClientManager() { }

    /// <summary>
    /// 发送机器人基础数据(血量上限、功率、枪口、经验、复活时间), 22个位置按GetRobotIndexByID排列
    /// </summary>
    public void SendServerBaseSyncData(int userid)
    {
        // Slots are placed by GetRobotIndexByID, not by iteration order. A slot whose robot does
        // not appear in the iterator stays null in the 22-element array.
        ServerBaseSync msg = new ServerBaseSync();
        msg.robotsBaseSyncData = new RobotBaseDataSync[22];
        foreach (RobotData rb in DataManager.Instance.GetRobotDataIterator())
        {
            RobotBaseDataSync data = new RobotBaseDataSync();
            data.userid = (UInt16)rb.userid;
            data.id = (byte)rb.id;
            data.type = (byte)rb.type;
            data.level = (byte)rb.level;
            data.cpuID = rb.cpuID;
            data.fixHp = rb.fixHp;
            data.fixPower = rb.fixPower;
            data.fixPowerBufferRecoverable = rb.fixCachePowerRecoverableThreshold;
            data.fixPowerBufferUnrecoverable = rb.fixCachePowerUnRecoverableThreshold;
            data.fixSmallSpeed = rb.fixSmallSpeed;
            data.fixSmallFreq = rb.fixSmallFreq;
            data.fixSmallHeatEnergy = rb.fixSmallHeatEnergy;
            data.fixSmallHeatEnergyCoolRate = rb.fixSmallHeatEnergyCoolRate;
            data.fixBigSpeed = rb.fixBigSpeed;
            data.fixBigFreq = rb.fixBigFreq;
            data.fixBigHeatEnergy = rb.fixBigHeatEnergy;
            data.fixBigHeatEnergyCoolRate = rb.fixBigHeatEnergyCoolRate;
            data.expOffer = rb.expOffer;
            data.curExpAddRate = rb.curExpAddRate;
            data.curRebornCD = rb.curRebornCD;
            data.fixExpUpgradeNeed = rb.fixExpUpgradeNeed;
            data.fixExpAddRate = rb.fixExpAddRate;
            data.fixRebornCD = rb.fixRebornCD;
            msg.robotsBaseSyncData[UserIDConvertor.GetRobotIndexByID(rb.id)] = data;
        }
        PostProto(ProtoDef.ServerBaseSyncAck, msg, userid);
    }

    /// <summary>
    /// 同步测试模式 1：进入测试模式 0：退出测试模式
    /// </summary>
    public void SyncTestMode(int type, int userid)
    {
        TestModeAckData data = new TestModeAckData();
        data.TestMode = (byte)type;
        PostProto(ProtoDef.TestModeAck, data, userid);
    }

    /// <summary>
    /// 同步双方修复卡(工程车提供回血符)是否可用 1可用 0禁用
    /// </summary>
    public void SyncRecoverCard(int userid)
    {
        RFIDManager2020 rfid = RFIDManager2020.Instance;
        RecoverCardStatus data = new RecoverCardStatus();
        // A card counts as usable only when that side's manager exists and reports isValidity; a
        // missing manager yields 0.
        data.redcard = (byte)(rfid.RedSapperOfferedLocMgr != null && rfid.RedSapperOfferedLocMgr.isValidity ? 1 : 0);
        data.bluecard = (byte)(rfid.BlueSapperOfferedLocMgr != null && rfid.BlueSapperOfferedLocMgr.isValidity ? 1 : 0);
        PostProto(ProtoDef.RecoverCardStatus, data, userid);
    }

    /// <summary>
    /// 机器人对应的操作手客户端ID, 没有对应客户端时返回0
    /// </summary>
    public int GetClientIDbyRobotID(int robotid)
    {
        // Robots 1-7 map to consecutive clients starting at CLIENT_RED1, and robots 101-107 to
        // consecutive clients starting at CLIENT_BLUE1. For example, robot 3 gives CLIENT_RED1 + 2
        // and robot 105 gives CLIENT_BLUE1 + 4. Any other id, including 0, returns 0.
        if (robotid >= 1 && robotid <= 7)
            return UserID.CLIENT_RED1 + robotid - 1;
        if (robotid >= 101 && robotid <= 107)
            return UserID.CLIENT_BLUE1 + robotid - 101;
        return 0;
    }

    /// <summary>
    /// 操作手客户端对应的机器人ID, 不是操作手客户端时返回0
    /// </summary>
    public int GetRobotIDbyClientID(int clientid)
    {
        // Inverse of GetClientIDbyRobotID over the two seven-client ranges: CLIENT_RED1 + 2 gives
        // 3 and CLIENT_BLUE1 + 4 gives 105. Clients outside both ranges give 0.
        if (clientid >= UserID.CLIENT_RED1 && clientid <= UserID.CLIENT_RED1 + 6)
            return clientid - UserID.CLIENT_RED1 + 1;
        if (clientid >= UserID.CLIENT_BLUE1 && clientid <= UserID.CLIENT_BLUE1 + 6)
            return clientid - UserID.CLIENT_BLUE1 + 101;
        return 0;
    }
}
