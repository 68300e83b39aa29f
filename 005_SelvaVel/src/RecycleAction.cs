/// <summary>
/// 安全体系错误
/// </summary>
public class SafetyErrorType
{
    /// <summary>
    /// These values match the 1 and 2 that SafetyManager.IsCanControl compares lift error codes
    /// against.
    /// </summary>
    public const byte none = 0x00;
    public const byte motor_block = 0x01;
    public const byte motor_offline = 0x02;
}

/// <summary>
/// 回收动作类
/// </summary>
public class RecycleAction
{
    private string label;

    /// <summary>
    /// Each flag marks a step whose command has been sent, so Update, called every tick, sends it
    /// only once; the flags are never cleared, so one object runs the sequence once.
    /// </summary>
    private bool bToup;
    private bool bTodown;
    private bool bToborder;
    private TeamID userTeam;
    public RecycleAction(TeamID team)
    {
        this.userTeam = team;
        this.bToup = false;
        this.bTodown = false;
        this.bToborder = false;
        // label stays null for any team other than Red or Blue.
        if (userTeam == TeamID.Red) label = "红方飞机安全绳";
        if (userTeam == TeamID.Blue) label = "蓝方飞机安全绳";
        // The first command goes out at construction, before the first Update call.
        SafetyManager.PreparedFlycat(team);

        Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 飞猫去拉线盒", label);
    }

    public void Update()
    {
        LiftState l1 = SafetyManager.GetLift1CurrentState(userTeam);
        LiftState l2 = SafetyManager.GetLift2CurrentState(userTeam);
        FlycatState fc = SafetyManager.GetFlycatCurrentState(userTeam);

        // Error states are checked first and end the action at whatever step it had reached.
        if (l1 == LiftState.Error)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 1号升降机状态错误,回收停止", label);
            SafetyManager.DestoryRecycle(this);
        }
        else if (l2 == LiftState.Error)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 2号升降机状态错误,回收停止", label);
            SafetyManager.DestoryRecycle(this);
        }
        else if (fc == FlycatState.Error)
        {
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 飞猫状态错误,回收停止", label);
            SafetyManager.DestoryRecycle(this);
        }
        else if (fc == FlycatState.PREPARED && l1 == LiftState.Down && l2 == LiftState.Down && bToup == false)
        {
            SafetyManager.UpLift(userTeam);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 飞猫已经去到拉线盒，升起升降机", label);
            bToup = true;
        }
        else if (l1 == LiftState.Up && l2 == LiftState.Up && bToborder == false)
        {
            SafetyManager.RecycleFlycat(userTeam);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 升降机已经升到最高点，让飞猫去边", label);
            bToborder = true;
        }
        else if (fc == FlycatState.Recycled && l1 == LiftState.Up && l2 == LiftState.Up && bTodown == false)
        {
            SafetyManager.DownLift(userTeam);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 飞猫已去边，下降升降机", label);
            bTodown = true;
        }
        else if (fc == FlycatState.Recycled && l1 == LiftState.Down && l2 == LiftState.Down)
        {
            SafetyManager.ResetFlycat(userTeam);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收，当前步骤 -> 升降机已下降完毕，复位飞猫", label);
            Shell.LogSuc_Debug(LogType.Log_Other, 0, "{0}回收完毕", label);

            SafetyManager.DestoryRecycle(this);
        }
    }
}
