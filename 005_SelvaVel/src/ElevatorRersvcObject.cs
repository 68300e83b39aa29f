/*
 * Simulates nine elevators addressed by index 0 to 8. It keeps two copies of their settings: an
 * ElevatorReport posted into the Game service every 0.2 s, and the synced SvcElevatorNetData that
 * base.Update broadcasts. The control handlers write both copies so they stay in step, and Start
 * zeroes them before the base start-up.
 */
using SimulatorClientProto;


public class ElevatorRersvcObject : ResvcObject
{
    public float time = 0;
    /// <summary>
    /// Seconds accumulated since the last report; the remainder carries across periods.
    /// </summary>
    private float m_heartBeatTime;

    /// <summary>
    /// The report posted by the heartbeat; the same instance is posted each time, so later control
    /// changes appear in the reports that follow.
    /// </summary>
    private ElevatorReport elevatorStatus;

    public ElevatorRersvcObject(int uid) : base(uid)
    {
        // Type id 6 marks elevators among the resource objects (bases use 5, supplies 4, runes 3).
        rdata = new SvcElevatorNetData();
        ObjectType = 6;

    }

    public SvcElevatorNetData RtData
    {
        get
        {
            return (SvcElevatorNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }

    public override void Start()
    {
        // Created here rather than in the constructor, so DoHeartBeat and the control handlers
        // depend on Start having run first.
        elevatorStatus = new ElevatorReport();
        elevatorStatus.error = 0;
        elevatorStatus.elevator_0 = 0;
        elevatorStatus.elevator_1 = 0;
        elevatorStatus.elevator_2 = 0;
        elevatorStatus.elevator_3 = 0;
        elevatorStatus.elevator_4 = 0;
        elevatorStatus.elevator_5 = 0;
        elevatorStatus.elevator_6 = 0;
        elevatorStatus.elevator_7 = 0;
        elevatorStatus.elevator_8 = 0;

        RtData.elevator_0 = 0;
        RtData.elevator_1 = 0;
        RtData.elevator_2 = 0;
        RtData.elevator_3 = 0;
        RtData.elevator_4 = 0;
        RtData.elevator_5 = 0;
        RtData.elevator_6 = 0;
        RtData.elevator_7 = 0;
        RtData.elevator_8 = 0;
        base.Start();
    }

    public override void Update()
    {
        DoHeartBeat();
        base.Update();
    }

    private void DoHeartBeat()
    {
        m_heartBeatTime += GameService.deltaTime;
        // Subtracting keeps a steady 0.2 s period: an accumulated 0.25 fires once and leaves 0.05.
        if (m_heartBeatTime >= 0.2f)
        {
            m_heartBeatTime -= 0.2f;
            RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.ElevatorReport, userid);
            recvEvent.proto = elevatorStatus;
            PostEvent(ServiceID.Game, recvEvent);
        }
    }

    public void OnProtoElevatorControlSingle(ElevatorReq_ControlSingle proto)
    {
        // Indexes outside 0 to 8 are dropped without any reply or log.
        if (proto.index < 0 || proto.index > 8)
            return;
        switch (proto.index)
        {
            // Each case writes the same control value to the report and to the synced field; for
            // example, index 3 with control 1 sets both elevator_3 values to 1.
            case 0:
                elevatorStatus.elevator_0 = proto.control;
                RtData.elevator_0 = proto.control;
                break;
            case 1:
                elevatorStatus.elevator_1 = proto.control;
                RtData.elevator_1 = proto.control;
                break;
            case 2:
                elevatorStatus.elevator_2 = proto.control;
                RtData.elevator_2 = proto.control;
                break;
            case 3:
                elevatorStatus.elevator_3 = proto.control;
                RtData.elevator_3 = proto.control;
                break;
            case 4:
                elevatorStatus.elevator_4 = proto.control;
                RtData.elevator_4 = proto.control;
                break;
            case 5:
                elevatorStatus.elevator_5 = proto.control;
                RtData.elevator_5 = proto.control;
                break;
            case 6:
                elevatorStatus.elevator_6 = proto.control;
                RtData.elevator_6 = proto.control;
                break;
            case 7:
                elevatorStatus.elevator_7 = proto.control;
                RtData.elevator_7 = proto.control;
                break; 
            case 8:
                elevatorStatus.elevator_8 = proto.control;
                RtData.elevator_8 = proto.control;
                break;
            default:
                break;
        }
    }

    public void OnProtoElevatorControlAll(ElevatorReq_ControlAll proto)
    {
        // The report's state holds one bit per elevator, so the per-elevator fields read the new
        // settings back into the synced values.
        elevatorStatus.state = proto.control;
        // Each report value is cast to byte for the synced field.
        RtData.elevator_0 = (byte)elevatorStatus.elevator_0;
        RtData.elevator_1 = (byte)elevatorStatus.elevator_1;
        RtData.elevator_2 = (byte)elevatorStatus.elevator_2;
        RtData.elevator_3 = (byte)elevatorStatus.elevator_3;
        RtData.elevator_4 = (byte)elevatorStatus.elevator_4;
        RtData.elevator_5 = (byte)elevatorStatus.elevator_5;
        RtData.elevator_6 = (byte)elevatorStatus.elevator_6;
        RtData.elevator_7 = (byte)elevatorStatus.elevator_7;
        RtData.elevator_8 = (byte)elevatorStatus.elevator_8;
    }
}
