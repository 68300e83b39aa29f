/*
 * Converts between the server's integer user ids and the type and id bytes carried in robot frame
 * headers, and decodes incoming V3 frames. UserIDConvertor fills a 150-slot table once. Robot
 * slots 1–12 and 101–112 take their type from RobotLoginConfig and use the user id as the id byte.
 * Field devices at 19–37, 145 and 146 get a fixed RobotType with a small ordinal. ProtoV3Encoder
 * reads this table, and GetRobotUserID maps headers back to ids. The decoders check the flag, CRC8
 * and CRC16 before translating ids and parsing the payload.
 */
using System;
using System.Net;
using DotNetty.Buffers;

/// <summary>
/// One table row: a server user id together with the type and id bytes that represent it in frame
/// headers.
/// </summary>
public class UserDef
{
    public int userid;
    public byte type;
    public byte id;

    public UserDef(int _userid, byte _type, byte _id)
    {
        userid = _userid;
        type = _type;
        id = _id;
    }
}


public static class UserIDConvertor {
    /// <summary>
    /// Indexed by user id. Unset slots stay null, and lookups on them fall back to defaults.
    /// </summary>
    static UserDef[] m_arr = null;

    static UserIDConvertor()
    {
        m_arr = new UserDef[150];
        m_arr[1] = new UserDef(1, RobotLoginConfig.StandardRobotTypeTab[1], 1); //RobotWarriorT0
        m_arr[2] = new UserDef(2, RobotLoginConfig.StandardRobotTypeTab[2], 2); //RobotSoldierT0
        m_arr[3] = new UserDef(3, RobotLoginConfig.StandardRobotTypeTab[3], 3); //RobotShootDroneT0
        m_arr[4] = new UserDef(4, RobotLoginConfig.StandardRobotTypeTab[4], 4); //特斯拉
        m_arr[5] = new UserDef(5, RobotLoginConfig.StandardRobotTypeTab[5], 5); //RobotShooterT0 
        m_arr[6] = new UserDef(6, RobotLoginConfig.StandardRobotTypeTab[6], 6); //## 哨兵 （蓝）
        m_arr[7] = new UserDef(7, RobotLoginConfig.StandardRobotTypeTab[7], 7); //狙击
        m_arr[8] = new UserDef(8, RobotLoginConfig.StandardRobotTypeTab[8], 8); //面甲
        m_arr[9] = new UserDef(9, RobotLoginConfig.StandardRobotTypeTab[9], 9); //RobotWarriorT0
        m_arr[10] = new UserDef(10, RobotLoginConfig.StandardRobotTypeTab[10], 10); //RobotSoldierT0
        m_arr[11] = new UserDef(11, RobotLoginConfig.StandardRobotTypeTab[11], 11);  //RobotShootDroneT0
        m_arr[12] = new UserDef(12, RobotLoginConfig.StandardRobotTypeTab[12], 12);  //红方兑换站

        m_arr[101] = new UserDef(101, RobotLoginConfig.StandardRobotTypeTab[101], 101); //哨兵
        m_arr[102] = new UserDef(102, RobotLoginConfig.StandardRobotTypeTab[102], 102); //RobotWarriorT1
        m_arr[103] = new UserDef(103, RobotLoginConfig.StandardRobotTypeTab[103], 103); //RobotSoldierT1
        m_arr[104] = new UserDef(104, RobotLoginConfig.StandardRobotTypeTab[104], 104); //RobotShooterT1
        m_arr[105] = new UserDef(105, RobotLoginConfig.StandardRobotTypeTab[105], 105); //RobotShootDroneT1
        m_arr[106] = new UserDef(106, RobotLoginConfig.StandardRobotTypeTab[106], 106); //RobotWarriorT1
        m_arr[107] = new UserDef(107, RobotLoginConfig.StandardRobotTypeTab[107], 107); //RobotSoldierT1
        m_arr[108] = new UserDef(108, RobotLoginConfig.StandardRobotTypeTab[108], 108); //RobotShooterT1
        m_arr[109] = new UserDef(109, RobotLoginConfig.StandardRobotTypeTab[109], 109); // Engineer
        m_arr[110] = new UserDef(110, RobotLoginConfig.StandardRobotTypeTab[110], 110); // Aerial
        m_arr[111] = new UserDef(111, RobotLoginConfig.StandardRobotTypeTab[111], 111); // Dart
        m_arr[112] = new UserDef(112, RobotLoginConfig.StandardRobotTypeTab[112], 112); //蓝方兑换站

        m_arr[21] = new UserDef(21, RobotType.ISLAND, 0); //红方翻修基地装置

        m_arr[22] = new UserDef(22, RobotType.MAIN_BUFF, 1); //中央增益点1
        m_arr[23] = new UserDef(23, RobotType.MAIN_BUFF, 2); //中央增益点2

        m_arr[24] = new UserDef(24, RobotType.AIRPORT, 1);
        m_arr[25] = new UserDef(25, RobotType.AIRPORT, 2);

        m_arr[28] = new UserDef(28, RobotType.MISSILESILO, 1); //红方补给缓冲装置1
        m_arr[29] = new UserDef(29, RobotType.MISSILESILO, 2); //红方补给缓冲装置2

        m_arr[26] = new UserDef(26, RobotType.LIFT, 1); //武装减速装置1
        m_arr[27] = new UserDef(27, RobotType.LIFT, 2); //武装减速装置2

        m_arr[30] = new UserDef(30, RobotType.LIFT, 5); 
        m_arr[31] = new UserDef(31, RobotType.LIFT, 6); 

        m_arr[36] = new UserDef(36, RobotType.FLYCAT, 1); //sp1
        m_arr[37] = new UserDef(37, RobotType.FLYCAT, 2); //sp2

        //车载弹药箱
        m_arr[32] = new UserDef(32, RobotType.SUPPLY, 1);
        m_arr[33] = new UserDef(33, RobotType.SUPPLY, 2);
        m_arr[34] = new UserDef(34, RobotType.SUPPLY, 3);
        m_arr[35] = new UserDef(35, RobotType.SUPPLY, 4);

        m_arr[19] = new UserDef(19, RobotType.MOTODOOR, 1);
        m_arr[20] = new UserDef(20, RobotType.MOTODOOR, 2);
        //基地红外
        m_arr[145] = new UserDef(145, RobotType.SUPPLYSCREEN, 1);
        //基地血条
        m_arr[146] = new UserDef(146, RobotType.SUPPLYSCREEN, 2);

    }

    public static void SetRobotType(int _userid, int _type)
    {
        if (_userid < 0 || _userid >= m_arr.Length)
            return;

        // Creates or replaces a row at runtime. Both bytes are truncated, and the id byte is the
        // user id itself, which fits for every index below 150.
        m_arr[_userid] = new UserDef(_userid, (byte)_type, (byte)_userid);
    }

    public static void GetRobotTypeAndID(int _userid, ref byte _type, ref byte _id)
    {
        // Group and broadcast ids from UserID.GROUPID (190) upward are encoded as type 255, id
        // 255. Lower ids without a row leave the caller's bytes unchanged.
        if (_userid >= UserID.GROUPID)
        {
            _type = 255;
            _id = 255;
        }
        else
        {
            if (_userid < 0 || _userid >= m_arr.Length || m_arr[_userid] == null)
                return;
            _type = m_arr[_userid].type;
            _id = m_arr[_userid].id;
        }
    }

    public static int GetRobotID(int _userid)
    {
        // Returns 0 for id 0, for ids of 150 or more, and for slots without a row.
        if (_userid <= 0 || _userid >= 150 || m_arr[_userid] == null)
            return 0;
        return m_arr[_userid].id;
    }

    public static int GetRobotUserID(byte _type, byte _id)
    {
        // Robot types (1–8, ROBOT_BUT_BASE and BASESTATION) carry the user id directly in the id
        // byte, so id 3 maps back to user 3. Id 0 and ids of 200 or more give 0.
        if((_type >= 1 && _type <= 5) ||
            _type == RobotType.ROBOT_BUT_BASE ||
            _type == 6 || _type == 7 || _type == 8 ||
            _type == RobotType.BASESTATION)
        {
            if (_id > 0 && _id < 200)
                return _id;
            return 0;
        }
        else
        {
            // Device types map to the first id of their block plus id - 1. For example, MAIN_BUFF
            // with id 2 gives ENV_MAINBUFF1 + 1 = 23, matching the table row. Unlisted types such
            // as SUPPLYSCREEN give 0.
            switch (_type)
            {
                case RobotType.ISLAND:
                    return UserID.ENV_ISLAND;
                case RobotType.MAIN_BUFF:
                    return UserID.ENV_MAINBUFF1 + _id - 1;
                case RobotType.AIRPORT:
                    return UserID.ENV_AIRPORT1 + _id - 1;
                case RobotType.SUPPLY:
                    return UserID.ENV_SUPPLY_RED1 + _id - 1;
                case RobotType.LIFT:
                    return UserID.ENV_REDLIFT1 + _id - 1;
                case RobotType.FLYCAT:
                    return UserID.ENV_REDFLYCAT + _id - 1;
                case RobotType.MISSILESILO:
                    return UserID.ENV_MISSILE1 + _id - 1;
                case RobotType.MOTODOOR:
                    return UserID.ENV_REDMOTODOOR + _id - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据机器人的ID 计算数组的Index
    /// </summary>
    public static int GetRobotIndexByID(int robot_id)
    {
        // Packs robot ids into a contiguous index: 1–11 become 0–10 and 101–111 become 11–21, so
        // 105 gives 15. Anything else, including 12 and 112, returns 0.
        if (1 <= robot_id && 12 > robot_id)
        {
            return robot_id - 1;
        }
        else if (101 <= robot_id && 112 > robot_id)
        {
            return robot_id - 90;
        }

        return 0;
    }

    /// <summary>
    /// 根据机器人的Index计算机器人的ID
    /// </summary>
    public static int GetRobotIDByIndex(int index)
    {
        // Inverse of GetRobotIndexByID for indexes 0–21, so index 15 gives 105. Any other index
        // gives 0.
        if (0 <= index && 11 > index)
        {
            return index + 1;
        }
        else if (11 <= index && 22 > index)
        {
            return index + 90;
        }
        return 0;
    }

}

/// <summary>
/// Both decoders read the same layout: a header ending in its CRC8, then datalen payload bytes,
/// then a little-endian CRC16 over header and payload.
/// </summary>
public static class ProtoV3Decoder
{
    /// <summary>
    /// Stream version. It reads one frame at the reader index, and every path past the first length
    /// check clears the whole buffer. So at most one frame is taken per call, and bytes after it
    /// are discarded.
    /// </summary>
    public static RecvProtoEvent Decode(IByteBuffer input)
    {
        int headerLen = ProtoManager.GetV3HeaderLen();
        if (input.ReadableBytes < headerLen)
            return null;

        input = input.WithOrder(ByteOrder.LittleEndian);
        // The mark lets the reader index be restored after skipping ahead to the trailing
        // checksum.
        input.MarkReaderIndex();
        int prefix = input.ReaderIndex;

        ProtoV3Header header = (ProtoV3Header)ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + prefix, typeof(ProtoV3Header));

        if (header.flag != 0x5A)
        {
            input.Clear();
            return null;
        }

        if (header.crc8 != CRCCheck.GetCRC8(input.Array, input.ArrayOffset + prefix, headerLen - 1))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc8 failed, protoid : {0}", header.protoid);
            input.Clear();
            return null;
        }

        // A buffer too short for the full frame is cleared rather than kept for more bytes.
        if (input.ReadableBytes < headerLen + header.datalen + 2)
        {
            input.Clear();
            return null;
        }

        input.ResetReaderIndex();
        // With a header of H bytes and datalen 10, the CRC16 is read at offset H + 10 from the
        // frame start.
        input.SkipBytes(headerLen + header.datalen);
        ushort chk16 = input.ReadUnsignedShort();
        input.ResetReaderIndex();

        if (chk16 != CRCCheck.GetCRC16(input.Array, input.ArrayOffset + prefix, headerLen + header.datalen))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc16 failed, protoid : {0}", header.protoid);
            input.Clear();
            return null;
        }

        // 消耗掉一个下位机协议
        int userid = UserIDConvertor.GetRobotUserID(header.robot.type, header.robot.id);
        // An unmapped robot command id gives 0, and such frames are dropped.
        int protoid = RobotProtoIDConvertor.GetProtoDefCmdID(header.protoid);
        if(protoid == 0)
        {
            input.Clear();
            return null;
        }

        object proto = null;
        Type type = ProtoDef.GetType(protoid);
        // A protoid with no registered payload type still yields an event, with proto left null.
        if (type == null)
        {
            proto = null;
        }
        else
        {
            proto = ProtoManager.BytesToStruct(input.Array, input.ArrayOffset + prefix + headerLen, type);
        }

        input.Clear();

        RecvProtoEvent req = new RecvProtoEvent(protoid, userid);
        req.headerType = DecoderSelecType.V3_Decoder;
        req.header = header;
        req.proto = proto;
        return req;
    }

    /// <summary>
    /// Datagram version: input holds one frame at offset 0, and len is the received byte count. The
    /// parsed header is returned through the ref parameter even when a later check fails.
    /// senderEndPoint is not read here.
    /// </summary>
    public static RecvProtoEvent Decode(byte[] input, ref int len, ref ProtoV3Header header, EndPoint senderEndPoint)
    {
        int headerLen = ProtoManager.GetV3HeaderLen();
        header = (ProtoV3Header)ProtoManager.BytesToStruct(input, 0, typeof(ProtoV3Header));

        if (header.flag != 0x5A)
        {
            return null;
        }

        if (header.crc8 != CRCCheck.GetCRC8(input, 0, headerLen - 1))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc8 failed, protoid : {0}", header.protoid);
            return null;
        }

        if (len < headerLen + header.datalen + 2)
        {
            return null;
        }

        ushort chk16 = BitConverter.ToUInt16(input, headerLen + header.datalen);

        if (chk16 != CRCCheck.GetCRC16(input, 0, headerLen + header.datalen))
        {
            Shell.LogError_Game(LogType.Log_GameProc, 0, "crc16 failed, protoid : {0}", header.protoid);
            return null;
        }

        // 消耗掉一个下位机协议
        int userid = UserIDConvertor.GetRobotUserID(header.robot.type, header.robot.id);
        int protoid = RobotProtoIDConvertor.GetProtoDefCmdID(header.protoid);
        if (protoid == 0)
        {
            return null;
        }

        object proto = null;
        Type type = ProtoDef.GetType(protoid);
        if (type == null)
        {
            proto = null;
        }
        else
        {
            proto = ProtoManager.BytesToStruct(input, headerLen, type);
        }
        
        RecvProtoEvent req = new RecvProtoEvent(protoid, userid);
        req.headerType = DecoderSelecType.V3_Decoder;
        req.header = header;
        req.proto = proto;

       

        return req;
    }
}
