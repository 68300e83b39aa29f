/*
 * A lazily created singleton that relays tech-challenge messages once Start has subscribed its
 * handlers and cached the robot and data managers. Device uploads are stored per sending user id.
 * Emergency messages kick the robot they name. Control requests are echoed back as a 32-byte
 * acknowledgement to the infantry robot whose user id is derived from robots_id.
 */
using System;

public class ChallengeManager : GameServiceObject
{
    private static ChallengeManager m_instance;
	private RobotManager m_robotMgr =null;
	private DataManager m_data = null;
    public static ChallengeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ChallengeManager();
            }
            return m_instance;
        }
    }
    private ChallengeManager()
    {

    }
    public override void Start()
    {
		AddEvent(ProtoDef.TechRoboCtrlReq, OnTechRoboCtrlReq);
		AddEvent(ProtoDef.TechRoboEmer, OnTechRoboEmer);
		AddEvent(ProtoDef.TechRobotDeviceUploadReq, OnTechRoboDeviceUploadReq);

		m_robotMgr = RobotManager.Instance;
		m_data = DataManager.Instance;
	}

	//机器人上传攻防信息
	private void OnTechRoboDeviceUploadReq(RecvProtoEvent ev)
	{
		ProtoV3Header header = (ProtoV3Header)ev.header;
		int deviceuserid=ev.userid;

		if (ev.proto == null) return;
		TechDeviceToServer_t msg = (TechDeviceToServer_t)ev.proto;
		// Overwrites any data stored earlier for this user id.
		m_data.TechChanllengeStudentData[deviceuserid].data_arr = msg.userData;
	}

	private void OnTechRoboEmer(RecvProtoEvent ev)
	{
		if (ev.proto == null) return;
		TechRoboEmer msg = ev.proto as TechRoboEmer;
		m_robotMgr.KickRobot(msg.robot_id);
	}

	private void OnTechRoboCtrlReq(RecvProtoEvent ev)
	{
		if (ev.proto == null) return;
		TechRoboCtrlReq msg = ev.proto as TechRoboCtrlReq;

		//返回ACK
		TechSeverToDevice_t msg_ack = new TechSeverToDevice_t();
		// The request is serialized and copied into a fixed 32-byte buffer: a longer struct is cut
		// at 32 bytes, and a shorter one leaves the remaining bytes zero.
		byte[] bytes = ProtoManager.StructToBytes(msg);
		byte[] bytes2 = new byte[32];
		Array.Copy(bytes, bytes2, Math.Min(bytes.Length, bytes2.Length));

		msg_ack.userData = bytes2; 
		byte tempid = msg.robots_id;
		int recvid = UserIDConvertor.GetRobotUserID((int)RobotType.RT_INFANTRY, tempid);
		PostProto(ProtoDef.TechRobotDeviceCtrlAck, msg_ack, recvid);
	}
}
