/// <summary>
/// Tracks the first counted death on each team during battle and applies the buff changes that
/// follow outpost and guard deaths. Setter is the entry point: it filters by progress and robot
/// type, then sends red ids 1–11 and blue ids 101–111 to a per-team handler. Each handler first
/// updates buffs, then either records the first death or notifies the base. The recorded ids use 0
/// for "none yet" and are cleared by the progress handler that the constructor subscribes on
/// service slot 2.
/// </summary>
public class FirstDeathMechanism
{
    //两队第一个死亡单位的rbtid，红队1~11，蓝队101~111,默认为0
    int m_redFirstDeathRbtId;
    int m_blueFirstDeathRbtId;

    public int RedFirstDeathRbtID
    {
        get { return m_redFirstDeathRbtId; }
    }
    public int BlueFirstDeathRbtID
    {
        get { return m_blueFirstDeathRbtId; }
    }

    public FirstDeathMechanism()
    {
        ServiceManager.Instance.m_svcArr[2].AddEvent(EventDef.NotifyGameProgress, OnGameProgressNotify);//redis eventFall
    }

    void OnGameProgressNotify(NotifyGameProgressEvent ev)
    {
        // Any of these five progress values restarts tracking, so the next battle can record a new
        // first death.
        if (ev.progress == GameProgressType.BATTLE || ev.progress == GameProgressType.FREE || ev.progress == GameProgressType.PREPARE || ev.progress == GameProgressType.SELFCHECK || ev.progress == GameProgressType.FREEZE)
        {
            m_redFirstDeathRbtId = 0;
            m_blueFirstDeathRbtId = 0;
        }
    }


    //设定在redis eventFall中
    public bool Setter(int robotid, int deathType)
    {
        // Deaths outside battle are ignored completely, including their buff side effects.
        if (DataManager.Instance.progress != GameProgressType.BATTLE)
            return false;
        // The type lookup runs before the id range checks, so robotid must be a valid index into
        // robots with a non-null entry.
        if (RobotManager.Instance.robots[robotid].GetRobotType() == 5)
            return false;//不计算前哨站

        // Ids in neither range, such as 12 or 100, fall through to false.
        if (robotid >= 1 && robotid < 12)
            return SetterOfRed(robotid);
        if (robotid >= 101 && robotid < 112)
            return SetterOfBlue(robotid);
        return false;
    }
    bool SetterOfRed(int redRobotid)
    {
        //结算红方第一次死亡后状态
        RedRobotDeath(redRobotid);

        // The buff changes above run for every death, but only the first death stores its id and
        // returns true. For example, if robot 3 dies and then robot 5, id 3 is recorded and robot
        // 5's call returns false.
        if (m_redFirstDeathRbtId == 0)//无第一滴血，则标记，并发消息给基地。
        {
            m_redFirstDeathRbtId = redRobotid;
            NotifyBaseStatRobot(RobotManager.RedBaseRobotId, redRobotid, true);
            return true;
        }
        else
        {
            if (redRobotid == 7)//已经第一哨兵，则后面的哨兵死，基地不招架防御
            {
                NotifyBaseStatRobot(RobotManager.RedBaseRobotId, redRobotid, false);
            }
            return false;
        }
    }
    bool SetterOfBlue(int blueRobotid)
    {
        // Same order as the red side: buffs first, then the first-death check.
        BlueRobotDeath(blueRobotid);

        if (m_blueFirstDeathRbtId == 0)//无第一滴血，则标记，并发消息给基地。
        {
            m_blueFirstDeathRbtId = blueRobotid;
            NotifyBaseStatRobot(RobotManager.BlueBaseRobotId, blueRobotid, true);
            return true;
        }
        else
        {
            if (blueRobotid == 107)//已经第一哨兵，则后面的哨兵死，基地不招架防御
            {
                NotifyBaseStatRobot(RobotManager.BlueBaseRobotId, blueRobotid, false);
            }
            return false;
        }
    }

    /// <summary>
    /// The outpost check and the guard check are separate ifs, and each reads the state flags of
    /// the robots involved before changing any buff.
    /// </summary>
    void RedRobotDeath(int robotid)
    {
        //前哨战死亡，
        if (robotid == RobotManager.RedOutPostRobotId)
        {
            // The base loses its permanent invincibility buff only if it has joined the match.
            if(RobotManager.Instance.robots[RobotManager.RedBaseRobotId].m_rdata.m_robotStateMachine.JOINSTATE)
                RobotManager.Instance.robots[RobotManager.RedBaseRobotId].RemoveBuffByKey("基地永久无敌符");

            // The guard gives up '防御符100' only while it has joined and is alive. The base gets
            // '永久虚拟护盾符' only if it has joined, and the CheckBuffExist test stops the shield being
            // added twice.
            if(RobotManager.Instance.robots[RobotManager.RedGuardRobotId].m_rdata.m_robotStateMachine.JOINSTATE
                && RobotManager.Instance.robots[RobotManager.RedGuardRobotId].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                RobotManager.Instance.robots[RobotManager.RedGuardRobotId].RemoveBuffByKey("防御符100");
                if(RobotManager.Instance.robots[RobotManager.RedBaseRobotId].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    if (!RobotManager.Instance.robots[RobotManager.RedBaseRobotId].CheckBuffExist("永久虚拟护盾符"))
                        RobotManager.Instance.AddBuffInTop(RobotManager.RedBaseRobotId, "永久虚拟护盾符");
                }
            }
        }

        //哨兵死亡，前哨站已死亡则移除基地永久虚拟护盾符
        if (robotid == RobotManager.RedGuardRobotId)
        {
            // While the outpost is still alive, the base keeps any shield it already has.
            if (!RobotManager.Instance.robots[RobotManager.RedOutPostRobotId].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                RobotManager.Instance.robots[RobotManager.RedBaseRobotId].RemoveBuffByKey("永久虚拟护盾符");
            }
        }
    }

    /// <summary>
    /// Same as RedRobotDeath, using the blue robot ids.
    /// </summary>
    void BlueRobotDeath(int robotid)
    {
        //前哨战死亡，
        if (robotid == RobotManager.BlueOutPostRobotId)
        {
            if (RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].m_rdata.m_robotStateMachine.JOINSTATE)
                RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].RemoveBuffByKey("基地永久无敌符");

            if (RobotManager.Instance.robots[RobotManager.BlueGuardRobotId].m_rdata.m_robotStateMachine.JOINSTATE
                && RobotManager.Instance.robots[RobotManager.BlueGuardRobotId].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                RobotManager.Instance.robots[RobotManager.BlueGuardRobotId].RemoveBuffByKey("防御符100");
                if (RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].m_rdata.m_robotStateMachine.JOINSTATE)
                {
                    if (!RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].CheckBuffExist("永久虚拟护盾符"))
                        RobotManager.Instance.AddBuffInTop(RobotManager.BlueBaseRobotId, "永久虚拟护盾符");
                }
            }
        }

        //哨兵死亡，前哨站已死亡则移除基地永久虚拟护盾符
        if (robotid == RobotManager.BlueGuardRobotId)
        {
            if (!RobotManager.Instance.robots[RobotManager.BlueOutPostRobotId].m_rdata.m_robotStateMachine.SURVIVALSTATE)
            {
                RobotManager.Instance.robots[RobotManager.BlueBaseRobotId].RemoveBuffByKey("永久虚拟护盾符");
            }
        }
    }


    //发消息给机器人
    void NotifyBaseStatRobot(int baseRobotid, int deathRobotid, bool isFirstDeath)
    {
        // Sends the dead robot's id, the receiving base id and the first-death flag together as
        // one event through service slot 2.
        BaseStatRobotNotifyEnv bev = new BaseStatRobotNotifyEnv();
        bev.deathRobotID = deathRobotid;
        bev.baseStatRecvID = baseRobotid;
        bev.bFirstDeathInTeam = isFirstDeath;
        ServiceManager.Instance.m_svcArr[2].SendEvent(bev);
    }
    void NotifyGuardRobot(int guardRobotid, int deathRobotid, bool isFirstDeath)
    {
        if (isFirstDeath && deathRobotid != guardRobotid)
        {
            return;
        }
    }
}
