/// <summary>
/// 此模块执行机器人控制相关的功能，如下电等
/// </summary>
public class ControlModule:GameServiceObject
{
    public DataManager m_data;
    /// <summary>
    /// 持有自己的robotdata
    /// </summary>
    public RobotData m_rdata;
    /// <summary>
    /// 持有自己的robot
    /// </summary>
    private Robot m_robot;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="robot"></param>
    public ControlModule(Robot robot)
    {
        m_robot = robot;
        // robot.m_rdata is read once here and kept; every command below addresses m_rdata.userid,
        // so the robot's data must already exist when this module is built.
        m_rdata = robot.m_rdata;
    }

    /// <summary>
    /// 执行杀死此机器人的操作
    /// </summary>
    public void Kill()
    {
        // Health is zeroed before Proc_OnDeath is called with SERVER_KILL, so the death handling
        // runs on a robot already at 0 hp no matter how much it had.
        m_rdata.curhp = 0;
        m_robot.Proc_OnDeath(HpChangeType.SERVER_KILL);
    }
    /// <summary>
    /// 执行重置此机器人的操作
    /// </summary>
    public void Reset()
    {
        // Only health is restored, to the configured maximum fixHp; no packet is sent, so power
        // states set by the methods below stay as they were.
        m_rdata.curhp = m_rdata.fixHp;
    }

    /// <summary>
    /// 底盘上电
    /// </summary>
    public void PowerUp()
    {
        // Every command method here follows this pattern: a fresh CONTROL_CMD_T whose opt_code
        // picks the subsystem and whose data carries the setting, posted reliably over UDP with
        // ProtoDef.RobotControlAck to this robot's userid.
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.power_mode;
        cmd.data = (ushort)ControlType.Power_On;
        Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid,"发送robot {0}底盘上电",m_rdata.userid);
        // OverLimitModule calls this to restore a sentry chassis once its buffer power has
        // recovered.
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }
   
    /// <summary>
    /// 底盘下电
    /// </summary>
    public void PowerOff()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.power_mode;
        cmd.data = (ushort)ControlType.Power_Off;
        Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid, "发送robot {0}底盘断电", m_rdata.userid);
        // OverLimitModule calls this through Proc_OnOverPowerGuardOff when a sentry's buffer power
        // runs out.
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 云台上电
    /// </summary>
    public void GimbalPowerUp()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        // Gimbal and shooter power use the same Power_On and Power_Off values as the chassis; only
        // opt_code differs, and these four methods send without a log line.
        cmd.opt_code = control_opt_code_def.gimbal_power_mode;
        cmd.data = (ushort)ControlType.Power_On;
        PostUDPReliableProto(ProtoDef.RobotControlAck,cmd,m_rdata.userid);
    }

    /// <summary>
    /// 云台下电
    /// </summary>
    public void GimbalPowerOff()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.gimbal_power_mode;
        cmd.data = (ushort)ControlType.Power_Off;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 射击上电
    /// </summary>
    public void ShootPowerUp()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.shoot_power_mode;
        cmd.data = (ushort)ControlType.Power_On;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 射击下电
    /// </summary>
    public void ShootPowerOff()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.shoot_power_mode;
        cmd.data = (ushort)ControlType.Power_Off;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 下线指定机器人
    /// </summary>
    public void KickOffRobot()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        // The robot is kicked by switching its wifi_power_mode to Power_Off; KickOffRobotBytime
        // sends the same opt_code but puts a duration in data instead.
        cmd.opt_code = control_opt_code_def.wifi_power_mode;
        cmd.data = (ushort)ControlType.Power_Off;
        Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid, "踢掉robot {0}的WIFI连接", m_rdata.userid);
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    public void KickOffRobotBytime(int offlinetime)
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.wifi_power_mode;
        // The ushort cast keeps only the low 16 bits, so 70000 arrives as 4464 and -1 as 65535.
        cmd.data = (ushort)offlinetime;
        Shell.LogSuc_Game(LogType.Log_Robot, m_rdata.userid, "踢掉robot {0}的WIFI连接 ，持续时间{1}", m_rdata.userid, offlinetime);
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 闪灯
    /// </summary>
    public void LightBlink()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.light_mode;
        // Light and power-buffer commands take their data from info_code rather than ControlType.
        cmd.data = (ushort)info_code.light_mode_blink;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd,m_rdata.userid);
    }

    /// <summary>
    /// 启用缓冲能量
    /// </summary>
    public void SetPowerBuffer()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.power_buffer_mode;
        cmd.data = (ushort)info_code.power_use_buffer;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 停用缓冲能量
    /// </summary>
    public void ClearPowerBuffer()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.power_buffer_mode;
        // Paired with SetPowerBuffer: the same opt_code, with data switching between
        // power_use_buffer and power_unuse_buffer.
        cmd.data = (ushort)info_code.power_unuse_buffer;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 开启副射击模块
    /// </summary>
    public void AddExShooter()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code = control_opt_code_def.shoot_mode_ctr;
        // The extra shooter is switched through shoot_mode_ctr: Shoot_Mode_Single turns it on
        // here, Shoot_Mode_None in ReduceExShooter turns it off.
        cmd.data = (ushort)ControlType.Shoot_Mode_Single;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }

    /// <summary>
    /// 关闭副射击模块
    /// </summary>
    public void ReduceExShooter()
    {
        CONTROL_CMD_T cmd = new CONTROL_CMD_T();
        cmd.opt_code=control_opt_code_def.shoot_mode_ctr;
        cmd.data = (ushort)ControlType.Shoot_Mode_None;
        PostUDPReliableProto(ProtoDef.RobotControlAck, cmd, m_rdata.userid);
    }
}
