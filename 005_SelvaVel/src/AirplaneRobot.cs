/*
 * Tracks one aerial robot's energy and gates a player's request to open fire, handing the firing
 * itself to a FireModule. Start must run first: it resets energy, creates the fire and energy
 * modules, and subscribes the control-request and kill-notification handlers that OnDestroy later
 * removes. Energy comes from kill rewards and must reach OpenFireSubEnergy before fire can open.
 * Each Update copies the fire module's remaining time and bullets, stops firing once the robot is
 * no longer alive, and broadcasts a status message to all clients about once per second.
 */
using System;

public class AirplaneRobot : Robot
{
    /// <summary>
    /// AddEnergy raises this only while the robot is alive, and SubEnergy never lets it drop below
    /// zero. The status broadcast truncates it to an int.
    /// </summary>
    public float Energy { get; private set; } = 0;
    public float LeftShooteTime { get; private set; } = 0;
    public float LeftShooteBullet { get; private set; } = 0;

    public bool firstFire;
    public FireModule fireModule;
    AddEneryModule addModule;
    /// <summary>
    /// Seconds built up since the last status broadcast. It is reset to zero rather than reduced by
    /// one, so any time past the second is dropped.
    /// </summary>
    float syncTiming;

    public AirplaneRobot(int id, int type, int level) : base(id, type, level)
    {

    }
    public override void Start()
    {
        Energy = 0;
        syncTiming = 0;
        firstFire = true;
        fireModule = new FireModule(this);
        addModule = new AddEneryModule(this);
        AddEvent(ProtoDef.AirplaneCtrlReq, OnPlayerSetPowerOn);
        AddEvent(EventDef.RobotMurdererNotify,OnRobotDeath);
    }
    public override void Update()
    {
        base.Update();
        if (fireModule.Firing)
        {
            LeftShooteTime = fireModule.ShootTime;
            LeftShooteBullet = fireModule.ShootBullet;
        }
        else
        {
            LeftShooteTime = 0;
            LeftShooteBullet = 0;
        }

        // Stops an open fire window as soon as the robot leaves the survival state.
        if (!m_rdata.m_robotStateMachine.SURVIVALSTATE && fireModule.Firing)
        {
            fireModule.ShutdownFire();
        }

        syncTiming += GameService.deltaTime;
        // The test is strictly greater than one second, so the broadcast goes out on the first
        // frame where more than a second has built up.
        if (syncTiming > 1.0f)
        {
            syncTiming = 0;
            AirplaneStatusNotify msg = new AirplaneStatusNotify();
            msg.robotid = (byte)m_rdata.id;
            msg.energy = (int)Energy;
            msg.isFire = fireModule.Firing;
            // The current and fixed bullet and time fields are only filled in while firing;
            // otherwise they keep their defaults.
            if (fireModule.Firing)
            {
                msg.curbullet = LeftShooteBullet;
                msg.curshoottime = LeftShooteTime;
                msg.fixbullet = fireModule.BulletLimit;
                msg.fixshoottime = AirPlaneEnergyConfig.ShootTimeLimit;
            }
            PostProto(ProtoDef.AirplaneStatusInfo, msg, UserID.CLIENTS_ALL);
        }
    }
    /// <summary>
    /// Every guard returns silently: a different robot id, not alive, match not in the fight phase,
    /// sitting on an open airport, energy below OpenFireSubEnergy, or already firing.
    /// </summary>
    void OnPlayerSetPowerOn(RecvProtoEvent ev)
    {
        AirplaneCtrlReq msg = (AirplaneCtrlReq)ev.proto;

        if (msg.robotid != m_rdata.id) return;

        //已死亡，不能开启枪口
        if (!m_rdata.m_robotStateMachine.SURVIVALSTATE) return;
        if (m_data.progress != (int)ProgressType.Fight) return;
        //在机场，而且机场已经打开，不能开启枪口
        if (CheckIsOnAirport()) return;
        if (Energy < AirPlaneEnergyConfig.OpenFireSubEnergy) return;
        if(fireModule.Firing) return;
        fireModule.OpenFire();
        // Robot ids 6 and 106 each pair with one airport, the same pairing CheckIsOnAirport uses,
        // and keyDown_H is set only after OpenFire.
        if (m_rdata.id == 6) 
            EnvManager.Instance.airPort1.keyDown_H = true;
        if (m_rdata.id == 106) 
            EnvManager.Instance.airPort2.keyDown_H = true;
    }

    void OnRobotDeath(RobotDeathKillerNotifyEvent ev)
    {
        //最终击杀者ID为0表示无人机自爆或者坠落，不发奖励
        if (ev.finalmurdererId == 0)
            return;
        // Pays out only when the dead robot's teamId equals this robot's. The reward is expOffer
        // times Multiple, rounded to one decimal with halves away from zero; for example, expOffer
        // 25 and Multiple 0.5 give 12.5.
        if (m_rdata.teamId == m_rbMgr.robots[ev.deathRtId].m_rdata.teamId) 
        {
            //无人机增加能量
            float energy = m_rbMgr.robots[ev.deathRtId].m_rdata.expOffer;
            AddEnergy((float)Math.Round(energy * AirPlaneEnergyConfig.Multiple, 1, MidpointRounding.AwayFromZero));
        }
    }

    /// <summary>
    /// While alive, the amount is added unchanged; while dead, it is only logged and dropped.
    /// </summary>
    public void AddEnergy(float energy)
    {
        
        if (!m_rdata.m_robotStateMachine.SURVIVALSTATE)
        {
            Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.id, "无人机死亡，无法加能量：{0}点", energy);
        }
        else
        {
            Energy += energy;
            Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.id, "Robot{0} 加能量：{1}点,当前能量为：{2}", m_rdata.id, energy,Energy);
        }        
    }

    /// <summary>
    /// Clamps at zero: Energy 3 minus 5 leaves 0. Unlike AddEnergy, it runs whether or not the
    /// robot is alive.
    /// </summary>
    public void SubEnergy(float energy)
    {
        Energy -= energy;
        if (Energy < 0)
            Energy = 0;
        Shell.LogInfo_Game(LogType.Log_Robot, m_rdata.id, "Robot{0} 减能量：{1}点,当前能量为：{2}", m_rdata.id, energy,Energy);
    }

    /// <summary>
    /// PowerUp and PowerOff differ only in the data word sent with opt code 4: 0 here and 0xffff
    /// for PowerOff.
    /// </summary>
    public void PowerUp()
    {
        SendAirplaneControl(0);
    }

    public void PowerOff()
    {
        SendAirplaneControl(0xffff);
    }

    /// <summary>
    /// Posted reliably over UDP to this robot's own user id.
    /// </summary>
    void SendAirplaneControl(ushort state)
    {
        CONTROL_CMD_T msg = new CONTROL_CMD_T();
        msg.opt_code = 4;
        msg.data = state;
        PostUDPReliableProto(ProtoDef.RobotControlAck, msg, m_rdata.userid);
    }

    /// <summary>
    /// Only robots 6 and 106 can count as on an airport: each reads its airport's State, and 1
    /// means on it. Any other id returns false.
    /// </summary>
    public bool CheckIsOnAirport()
    {
        if (m_rdata.id == 6)
        {
            return EnvManager.Instance.airPort1.State == 1;
        }
        else if (m_rdata.id == 106)
        {
            return EnvManager.Instance.airPort2.State == 1;
        }
        else
            return false;
    }

    /// <summary>
    /// Both checks always run, so both warnings can be logged in one call. The implementation flags
    /// come from entry 0 of the module config, and a module counts as offline only if at least one
    /// is fitted and its online flag is false.
    /// </summary>
    public bool CheckModuleIsOffline()
    {
        bool isOffline = false;
        if (m_rdata.uwbNum >= 1 && !m_rdata.uwb &&
            RobotsConfig.m_robotsModuleImpConfigItems[0].isUwbImp)
        {
            isOffline = true;
            Shell.LogWarning_Debug(LogType.Log_Robot, m_rdata.id, "检测到无人机uwb离线");
        }
        if (m_rdata.smallShooterNum >= 1 && !m_rdata.smallShooterOnline1 &&
            RobotsConfig.m_robotsModuleImpConfigItems[0].isSmallShooterImp)
        {
            isOffline = true;
            Shell.LogWarning_Debug(LogType.Log_Robot, m_rdata.id, "检测到无人机枪口离线");
        }
        return isOffline;
    }

    /// <summary>
    /// Releases both modules and unsubscribes the two handlers added in Start.
    /// </summary>
    public override void OnDestroy()
    {
        Destroy(addModule);
        Destroy(fireModule);
        RemoveEvent(ProtoDef.AirplaneCtrlReq, OnPlayerSetPowerOn);
        RemoveEvent(EventDef.RobotMurdererNotify, OnRobotDeath);
    }
}
