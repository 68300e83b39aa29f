/*
 * Relays messages between robots, clients and student PCs, and handles supply requests for more
 * projectiles. Start subscribes OnCommunication to two incoming message types, and Update clears
 * each robot's byte counters once per second. A 0x0103 command is decoded and handed to
 * SupplyManager. A 0x0301 command is checked by CommunicationEvent: length first, then the sender
 * and receiver ids, then the receiver's per-second byte quota. The payload is then rebuilt by
 * EncodBuffer and dispatched through evtArr to the send method chosen by the receiver's transfer
 * type. Start must run before any message or Update arrives, because both rely on the arrays it
 * builds.
 */
using System.Collections.Generic;
using DotNetty.Buffers;
using DotNetty.Common.Utilities;
using System;

public class CommunicationManager : GameServiceObject
{
    static CommunicationManager m_ins = null;
    /// <summary>
    /// Lazily created on first access; every caller shares the same instance and its byte counters.
    /// </summary>
    public static CommunicationManager Instance { get { if (m_ins == null) m_ins = new CommunicationManager(); return m_ins; } }

    /// <summary>
    /// Indexed by robot or client id; an entry supplies type, userid, team and title, and is null
    /// for an id it does not know.
    /// </summary>
    CommunicationUtility commutiliy;

    //动作方法数组
    private Action<byte[],int>[] evtArr = null;


    /// <summary>
    /// Registers the incoming handlers, builds the dispatch table and creates the byte counters.
    /// </summary>
    public override void Start()
    {
        commutiliy = CommunicationUtility.Instance;

        //监听UDP通信
        this.AddEvent(ProtoDef.ExtToServer, OnCommunication);
        this.AddEvent(ProtoDef.ClientToServer, OnCommunication);
        

        //将动作写入方法数组
        evtArr = new Action<byte[], int>[4];
        evtArr[ (int)TransType.ToReferee]  = null;    // 裁判系统
        evtArr[(int)TransType.ToRobot]     = OnSendToRobot;           // 机器人
        evtArr[(int)TransType.ToClient]    = OnSendToClient;           // 客户端
        evtArr[(int)TransType.ToSturctPC]  = OnSendToStuPC;           // 学生PC

        // ClearRecvBytesArray indexes fixed keys directly, so these dictionaries must exist before
        // the first one-second reset.
        InitRecvBytesArray();
    }

    /// <summary>
    /// 车间通信总计字节数清零时间
    /// </summary>
    float clearTimer = 0;
    public override void Update()
    {
        clearTimer += deltaTime;
        if(clearTimer > 1)
        {
            // Subtracting one instead of zeroing keeps the overshoot, so the period stays close to
            // a second: 1.03 becomes 0.03.
            clearTimer--; 
            ClearRecvBytesArray();
        }
    }

    /// <summary>
    /// 车辆通信推送
    /// </summary>
    /// <param name="ev"></param>
    void OnCommunication(RecvProtoEvent ev) {   
        // Events without a decoded body are dropped.
        if (ev == null || ev.proto == null) return;

        CommunicationByteData data = (CommunicationByteData)ev.proto;

        // A supply request; the two command checks are independent, but one cmd value can match at
        // most one of them.
        if(data.cmd == 0x0103)
        {
            RobotAddBullets_ICRA(ev, data);
        }

        if (data.cmd == 0x0301)  { 
            // Only V1 and V3 headers carry the datalen used here; events with any other decoder
            // type are ignored.
            if (ev.headerType == DecoderSelecType.V1_Decoder)
            {
                ProtoV1Header header = (ProtoV1Header)ev.header;

                CommunicationEvent(header.datalen, data);
            }
            if (ev.headerType == DecoderSelecType.V3_Decoder)
            {
                ProtoV3Header header = (ProtoV3Header)ev.header;

                CommunicationEvent(header.datalen, data);
            }        
        }
    }

    // 补弹规则
    void RobotAddBullets_ICRA(RecvProtoEvent ev, CommunicationByteData proto)
    {
        // The request body is read from the start of the payload.
        StuSupplyCtrl req = (StuSupplyCtrl)ProtoManager.BytesToStruct(proto.data, 0, typeof(StuSupplyCtrl));

        Shell.LogSuc_Debug(LogType.Log_Other, 0, "ICRA补弹,机器人id：{0}，补给站id：{1}, 请求弹量：{2}",
          req.robotid, req.supplyid, req.bullets);

        // 哪个队伍的机器人
        int team = 0;
        // The team comes from the header's robot id, not from req.robotid: ids 1–10 give 1, ids
        // 101–110 give 2, and any other id leaves 0, which is still passed on.
        if (ev.headerType == DecoderSelecType.V1_Decoder)
        {
            ProtoV1Header header = (ProtoV1Header)ev.header;
            if (header.robot.id >= 1 && header.robot.id <= 10)
                team = 1;

            if (header.robot.id >= 101 && header.robot.id <= 110)
                team = 2;
        }
        if (ev.headerType == DecoderSelecType.V3_Decoder)
        {
            ProtoV3Header header = (ProtoV3Header)ev.header;
            if (header.robot.id >= 1 && header.robot.id <= 10)
                team = 1;

            if (header.robot.id >= 101 && header.robot.id <= 110)
                team = 2;
        }

        SupplyManager.Instance.OnStuMakeBullets(
                  team, 
                  req.robotid,
                  req.bullets
        );
    }


    /// <summary>
    /// 车间通信
    /// </summary>
    /// <param name="datalen"></param>
    /// <param name="proto"></param>
    void CommunicationEvent(int datalen,CommunicationByteData proto)
    {
        // 数据长度需与实际数据相符
        if (proto.data == null || datalen < 2 || datalen - 2 > proto.data.Length)
        {
            // Reached when data is null, datalen is below 2, or data is shorter than datalen−2.
            // Datalen counts the 2-byte cmd plus the payload, so datalen 10 needs at least 8 data
            // bytes.
            Shell.LogWarning_Debug(LogType.Log_Other, 0, "车间通信错误 - 数据长度错误，长度为：{0}", datalen);
            return;
        }

        //发给指定id的客户端        参照《车间通信协议》
        Communication req = (Communication)ProtoManager.BytesToStruct(proto.data, 0, typeof(Communication));

        //检查id是否合法
        if (!CheckCommunication(req)) return;

        // 每周期数据总量不超过该机器人的上限
        if (recvBytesLength.ContainsKey(req.receiverid))
        {
            // Only the ids 1–9 and 101–109 are counted; client receivers have no key and are never
            // throttled.
            recvBytesLength[req.receiverid] += datalen;
            // Each message costs its length plus 9 framing bytes. The cost is added before the
            // limit check, so a rejected message still counts until the next reset.
            recvBytesLength[req.receiverid] += 9;   // 客户端实际数据包大小为：数据量+数据包头+帧尾
            // With a 3720 limit and datalen 30, each message costs 39: 95 messages total 3705, and
            // the 96th reaches 3744 and is dropped.
            if (recvBytesLength[req.receiverid] > recvBytesMaxLength[req.receiverid])
            {
                Shell.LogWarning_Debug(LogType.Log_Other, 0, "车间通信警告，该机器人收到的数据过多，已屏蔽本条通信");
                return;
            }
        }

        // 转发方式
        int type = commutiliy[req.receiverid].type;
        // CheckCommunication has already confirmed this entry is not null.
        int userid = commutiliy[req.receiverid].userid;
        // Guards the array index and unset slots before dispatch.
        if (type < 0 || type >= evtArr.Length || evtArr[type] == null)
        {
            Shell.LogWarning_Debug(LogType.Log_Other, 0, "车间通信错误 - 不支持的转发方式：{0}", type);
            return;
        }
        // The send method receives the rebuilt frame and the receiver's userid.
        evtArr[type](EncodBuffer(datalen,proto), userid);

        string log = "[车间通信 - 0x{0:X}] {1} 发给 {2}";
        // The sender's title can be read here because CheckCommunication rejected null senders.
        Shell.LogSuc_Debug(LogType.Log_Other, 0, log,
            req.dataid,
            commutiliy[req.senderid].title,
            commutiliy[req.receiverid].title
        );
    }



    /// <summary>
    /// 增加data长度的字节
    /// </summary>
    /// <returns></returns>
    byte[] EncodBuffer(int datalen,CommunicationByteData comm) {

        // The frame is exactly datalen bytes: 2 bytes of cmd followed by datalen−2 payload bytes,
        // which the length check in CommunicationEvent guarantees are present.
        byte[] encodBuffer = new byte[datalen];

        // The cmd bytes come from ProtoManager's struct conversion, so their layout follows that
        // helper.
        Array.Copy(ProtoManager.StructToBytes(comm.cmd), 0, encodBuffer, 0, 2);

        Array.Copy(comm.data, 0, encodBuffer, 2, datalen - 2);

        return encodBuffer;
    }




    /// <summary>
    /// 车间通信到机器人
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="userid"></param>
    void OnSendToRobot(byte[] buffer,int userid)
    {
        // Robots are reached through the reliable UDP post, addressed by userid.
        PostUDPReliableProto(ProtoDef.ServerToExt, buffer, userid);

        Shell.LogSuc_Debug(LogType.Log_Other, userid, "车间通信 - 已转发给机器人:{0}", userid);
    }

    /// <summary>
    /// 车间通信到客户端
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="userid"></param>
    void OnSendToClient(byte[] buffer, int userid)
    {
        // Clients get a plain post of the same frame.
        PostProto(ProtoDef.ServerToClient, buffer, userid);

        Shell.LogSuc_Debug(LogType.Log_Other, userid, "车间通信 - 已转发给客户端:{0}", userid);
    }

    /// <summary>
    /// 车间通信到学生PC
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="userid"></param>
    void OnSendToStuPC(byte[] buffer, int userid)
    {
        // Student PCs get the same message type and post method as clients; only the log text
        // differs.
        PostProto(ProtoDef.ServerToClient, buffer, userid);

        Shell.LogSuc_Debug(LogType.Log_Other, userid, "车间通信 - 已转发给学生PC:{0}", userid);
    }


    /// <summary>
    /// 检查id是否合法
    /// </summary>
    /// <param name="req"></param>
    /// <returns></returns>
    bool CheckCommunication(Communication req)
    {
        // The null checks must come first, because the later checks read team and title from both
        // entries.
        if (commutiliy[req.senderid] == null)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "车间通信错误 - 发送者ID错误，ID为：{0}", req.senderid);
            return false;
        }

        if (commutiliy[req.receiverid] == null)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "车间通信错误 - 接收者ID错误，ID为：{0}", req.receiverid);
            return false;
        }

        // Cross-team messages are refused whatever the receiver type.
        if (commutiliy[req.senderid].team != commutiliy[req.receiverid].team)
        {
            string sender = commutiliy[req.senderid].title;
            string receiver = commutiliy[req.receiverid].title;
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "车间通信错误 - 只允许给己方队友发送, 发送者：{0}\t接收者：{1}", sender, receiver);
            return false;
        }

        // 机器人只允许给自身对应的客户端发送，即robotid -> client (robotid+250)
        if ( 
                // 红方客户端 接收
                ( (req.receiverid >= 257 && req.receiverid <= 263) || 
                // 蓝方客户端 接收
                 (req.receiverid >= 357 && req.receiverid <= 363) )
           )
        {
            if(! CheckRobotIsForTheClient(req.senderid, req.receiverid))
            {
                string sender = commutiliy[req.senderid].title;
                string receiver = commutiliy[req.receiverid].title;
                Shell.LogSuc_Debug(LogType.Log_Other, 0, "车间通信错误 - 只允许发给自身对应的客户端, 发送者：{0}\t接收者：{1}", sender, receiver);
                return false;
            }
        }

        return true;
    }

    bool CheckRobotIsForTheClient(int sender, int receiver)
    {
        // Pairs are client = robot + 256: red robot 3 may send only to 259, and blue robot 103
        // only to 359.
        if (receiver >= 257 && receiver <= 263)     // 红方
        {
            if (sender == 1 && receiver == 257)
                return true;
            if (sender == 2 && receiver == 258)
                return true;
            if (sender == 3 && receiver == 259)
                return true;
            if (sender == 4 && receiver == 260)
                return true;
            if (sender == 5 && receiver == 261)
                return true;
            if (sender == 6 && receiver == 262)
                return true;
            if (sender == 7 && receiver == 263)
                return true;
        }

        if(receiver >= 357 && receiver <= 363)      // 蓝方 (红方id+100)  3xx
        {
            if (sender == 101 && receiver == 357)
                return true;
            if (sender == 102 && receiver == 358)
                return true;
            if (sender == 103 && receiver == 359)
                return true;
            if (sender == 104 && receiver == 360)
                return true;
            if (sender == 105 && receiver == 361)
                return true;
            if (sender == 106 && receiver == 362)
                return true;
            if (sender == 107 && receiver == 363)
                return true;
        }

        // Any pair not listed, including a sender outside 1–7 or 101–107, fails.
        return false;
    }

    /// <summary>
    /// 车间通信计数长度数组
    /// </summary>
    Dictionary<int, int> recvBytesLength = null;
    /// <summary>
    /// Per-second byte limit for each counted receiver; its keys match recvBytesLength exactly.
    /// </summary>
    Dictionary<int, int> recvBytesMaxLength = null;

    /// <summary>
    /// 记录车间通信总计字节数初始化
    /// </summary>
    void InitRecvBytesArray()
    {
        // Counters start at zero for ids 1–9 and 101–109, the only receivers that are throttled.
        recvBytesLength = new Dictionary<int, int>();
        recvBytesLength.Add(1, 0);
        recvBytesLength.Add(2, 0);
        recvBytesLength.Add(3, 0);
        recvBytesLength.Add(4, 0);
        recvBytesLength.Add(5, 0);
        recvBytesLength.Add(6, 0);
        recvBytesLength.Add(7, 0);
        recvBytesLength.Add(8, 0);
        recvBytesLength.Add(9, 0);

        recvBytesLength.Add(101, 0);
        recvBytesLength.Add(102, 0);
        recvBytesLength.Add(103, 0);
        recvBytesLength.Add(104, 0);
        recvBytesLength.Add(105, 0);
        recvBytesLength.Add(106, 0);
        recvBytesLength.Add(107, 0);
        recvBytesLength.Add(108, 0);
        recvBytesLength.Add(109, 0);


        // Most robots get 3720 bytes per second; ids 7, 9, 107 and 109 get 5120.
        recvBytesMaxLength = new Dictionary<int, int>();
        recvBytesMaxLength.Add(1, 3720);
        recvBytesMaxLength.Add(2, 3720);
        recvBytesMaxLength.Add(3, 3720);
        recvBytesMaxLength.Add(4, 3720);
        recvBytesMaxLength.Add(5, 3720);
        recvBytesMaxLength.Add(6, 3720);
        recvBytesMaxLength.Add(7, 5120);     // 飞机，更大
        recvBytesMaxLength.Add(8, 3720);
        recvBytesMaxLength.Add(9, 5120);     // 哨兵，更大

        recvBytesMaxLength.Add(101, 3720);
        recvBytesMaxLength.Add(102, 3720);
        recvBytesMaxLength.Add(103, 3720);
        recvBytesMaxLength.Add(104, 3720);
        recvBytesMaxLength.Add(105, 3720);
        recvBytesMaxLength.Add(106, 3720);
        recvBytesMaxLength.Add(107, 5120);     // 飞机，更大
        recvBytesMaxLength.Add(108, 3720);
        recvBytesMaxLength.Add(109, 5120);     // 哨兵，更大
    }

    /// <summary>
    /// 定时清空车间通信总计字节数
    /// </summary>
    void ClearRecvBytesArray()
    {
        // Only non-zero counts are logged, to avoid one line per idle robot every second.
        for(int i = 1; i <= 9; i++)
        {
            if(recvBytesLength[i] != 0)
            {
                Shell.LogSuc_Debug(LogType.Log_Robot, i, "Robot {0} 本周期内(1s)收到字节数：{1}", i, recvBytesLength[i]);
            }
        }
        for (int i = 101; i <= 109; i++)
        {
            if (recvBytesLength[i] != 0)
            {
                Shell.LogSuc_Debug(LogType.Log_Robot, i, "Robot {0} 本周期内(1s)收到字节数：{1}", i, recvBytesLength[i]);
            }
        }

        // Every key is zeroed, starting a fresh one-second budget for each receiver.
        recvBytesLength[1] = 0;
        recvBytesLength[2] = 0;
        recvBytesLength[3] = 0;
        recvBytesLength[4] = 0;
        recvBytesLength[5] = 0;
        recvBytesLength[6] = 0;
        recvBytesLength[7] = 0;
        recvBytesLength[8] = 0;
        recvBytesLength[9] = 0;

        recvBytesLength[101] = 0;
        recvBytesLength[102] = 0;
        recvBytesLength[103] = 0;
        recvBytesLength[104] = 0;
        recvBytesLength[105] = 0;
        recvBytesLength[106] = 0;
        recvBytesLength[107] = 0;
        recvBytesLength[108] = 0;
        recvBytesLength[109] = 0;
    }
}
