/*
 * Simulates a rotating rune target. Each frame it advances the rotation angle in fixed 0.1 s steps
 * when in control mode 1 with a nonzero speed. It also posts an all-zero state report into the
 * Game service every 0.2 s, then syncs its data. Light and rotation commands write straight into
 * the synced data, and armor-hit remote events are forwarded as hit uploads.
 */
using System;
using SimulatorClientProto;


public class RuneResvcObject : ResvcObject
{
    public float time = 0;
    private float m_heartBeatTime;
    //单位 rad/100ms
    public float fixRotateSpeedPer100Ms;

    public RuneResvcObject(int uid) : base(uid)
    {
        rdata = new SvcRuneNetData();
        ObjectType = 3;

    }

    public SvcRuneNetData RtData
    {
        get
        {
            return (SvcRuneNetData)rdata;
        }
        set
        {
            rdata = value;
        }
    }

    public override void Start()
    {
        base.Start();
        // Fixed step per 0.1 s tick; for example, RotateSpeed 10 gives 10 * 360 / 60 / 10 = 6. Abs
        // drops the sign.
        fixRotateSpeedPer100Ms = Math.Abs(AttackRuneConfig.RotateSpeed * 360f / 60f / 10f);
    }

    public override void Update()
    {
        DoNatureRotation();
        DoHeartBeat();
        // The sync runs last so the angle advanced this frame is sent in the same frame.
        base.Update();
    }

    private void DoHeartBeat()
    {
        m_heartBeatTime += GameService.deltaTime;
        if (m_heartBeatTime >= 0.2f)
        {
            m_heartBeatTime -= 0.2f;
            energy_state_upload_t e = new energy_state_upload_t();
            e.armor_0 = 0;
            e.armor_1 = 0;
            e.armor_2 = 0;
            e.armor_3 = 0;
            e.armor_4 = 0;
            e.state = 0;
            RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.Energy2019StateReport, userid);
            recvEvent.proto = e;
            PostEvent(ServiceID.Game, recvEvent);
        }
    }

    private void DoNatureRotation()
    {
        if (RtData.ctl_mode != 1) return;
        // rotate_speed only gates the rotation; the step size comes from the configured fixed
        // speed.
        if (RtData.rotate_speed == 0)
        {
            return;
        }
        time += GameService.deltaTime;
        if (time >= 0.1f)
        {
            time -= 0.1f;
            RtData.xRotationAngle += fixRotateSpeedPer100Ms;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public void SetLight(energy_set_arm_light t)
    {
        // Requires at least five entries in lights, one per arm.
        RtData.arm0_light = t.lights[0].effect;
        RtData.arm1_light = t.lights[1].effect;
        RtData.arm2_light = t.lights[2].effect;
        RtData.arm3_light = t.lights[3].effect;
        RtData.arm4_light = t.lights[4].effect;
    }

    public void SetRotMod(energy_set_arm_rotate t)
    {
        RtData.ctl_mode = t.ctrl_mode;
        RtData.rotate_speed = (short)t.rotate_speed;
        RtData.pos_deg = (short)t.pos_deg;
        // Leaving mode 1 resets the angle to 0.
        if (RtData.ctl_mode != 1)
        {
            RtData.xRotationAngle = 0;
        }
    }

    public override void OnRemoteEvent(RemoteEvent re)
    {
        if (re.EventId == RemoteEventDef.RE_EnergyArmorHit)
        {
            Shell.LogWarning_Game(LogType.Log_Other, 0, "大符[{0}]收到RemoteEvent[{1}] -- 打击事件", userid, re.EventId);
            RecvProtoEvent recvEvent = new RecvProtoEvent(ProtoDef.Energy2019ArmorHitUpload, userid);
            // The parameter bytes are decoded as an energy_armor_hit_upload_t.
            recvEvent.proto = ProtoManager.BytesToStruct(re.Paras.ToByteArray(), 0, typeof(energy_armor_hit_upload_t));
            PostEvent(ServiceID.Game, recvEvent);
        }
        else
        {
            Shell.LogErrorOnConsole("收到未知RemoteEvent[{0}]", re.EventId);
        }
    }
}
