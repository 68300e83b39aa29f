/*
 * A robot buff whose Start only logs, and whose Update removes the buff through RobotManager on
 * any frame where match progress is not PROGRESS_GAMING; neither override calls its base method.
 */
using System;

//枪口断电符
public class ShooterPowOffBuff : BattleRobotBuff
{
    public ShooterPowOffBuff(Robot robot)
        : base(robot)
    {
    }

    public override void Start()
    {
        Shell.LogInfo_Game(LogType.Log_Robot,m_rdata.userid, "Robot{0}复活，添加枪口断电符", Shell.ConverRobotIdToName(m_rdata.userid));
    }

    public override void Update()
    {
        //当比赛重启游戏流程，Buff不会移除，需手动移除
        if (DataManager.Instance.progress != (int)Progress.PROGRESS_GAMING)
        {
            RobotManager.Instance.RemoveBuffInTop(m_rdata.userid, this);
        }
    }
}
