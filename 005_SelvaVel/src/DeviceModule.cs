/*
 * Charges a robot health for sensor modules that report offline during a running match. Update
 * accumulates unpaused frame time and, each time GlobeConfig.OfflineCheckTime has passed, runs
 * OnCheckModuleOffline once. That check reads online flags and module counts from the robot's
 * RobotData, gated by the switches in RobotsConfig.m_robotsModuleImpConfigItems[0], collects the
 * offline module IDs into a reason text and weights each offline count by its GlobeConfig penalty.
 * A positive total goes to the Robot for deduction, followed by its death check, hit record and
 * client notification.
 */
using System;
using System.Linq;
using System.Text;

/// <summary>
/// 此模块管理机器人设备相关的功能，如模块离线扣血
/// </summary>
public class DeviceModule:GameServiceObject
{
    /// <summary>
    /// 持有此模块的机器人
    /// </summary>
    private Robot m_robot;

    /// <summary>
    /// 持有自己的robotdata
    /// </summary>
    private RobotData m_rdata;
    /// <summary>
    /// 数据管理器
    /// </summary>
    private DataManager m_data;

    /// <summary>
    /// Seconds accumulated since the last offline check; it is reduced by the interval rather than
    /// zeroed, so the remainder carries over.
    /// </summary>
    private float m_time;

    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="robot"></param>
    public DeviceModule(Robot robot)
    {
        m_robot = robot;
        m_rdata = m_robot.m_rdata;
        m_data = DataManager.Instance;

        Shell.LogInfo_Debug(LogType.Log_Robot, m_rdata.id, "创建机器人{0}设备模块", m_rdata.id);
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    public override void Update()
    {
        // While paused neither the timer advances nor checks run, so paused time never counts
        // toward the interval.
        if(m_data.isPaused)
        {
            return;
        }

        m_time += GameService.deltaTime;

        if(m_time >= GlobeConfig.OfflineCheckTime)
        {
            // Example: with an interval of 1 and frames of 0.3 s, m_time goes 0.3, 0.6, 0.9, 1.2,
            // the check runs and 0.2 carries into the next period. At most one check runs per
            // frame.
            m_time -= GlobeConfig.OfflineCheckTime;
            OnCheckModuleOffline();
        }
    }

    /// <summary>
    /// 检测模块离线
    /// </summary>
    void OnCheckModuleOffline()
    {
        //不是游戏中不检测
        if (m_data.progress != (int)Progress.Start) return;

        //没加入游戏不检测 or 没上线不检测 or 死亡不检测
        if (!(m_rdata.m_robotStateMachine.JOINSTATE 
            && m_rdata.m_robotStateMachine.SURVIVALSTATE)
            || !m_rdata.m_robotStateMachine.CONNCETSTATE
            ) return;

        // Only robots in a started match that have joined, are alive and are connected get this
        // far; client, base and hero types are then excluded as well.
        if (m_rdata.type == robotType.Client_ID) return;

        if (m_rdata.type == robotType.Base_ID) return;

        if (m_rdata.type == robotType.Hero_ID) return;

        int bigAmorOfflineNum = 0;
        int bigSpeedOfflineNum = 0;
        int smallSpeedOfflineNum = 0;
        int rfidSpeedOfflineNum = 0;
        int cameraOfflineNum = 0;
        int ledOfflineNum = 0;
        int uwbOfflineNum = 0;
        int totalOfflineValue = 0;


        // Collects readable IDs of each offline module found below; the text is logged and handed
        // to the deduction along with the amount.
        StringBuilder offlinereason = new StringBuilder();

        //装甲模块检查
        if (RobotsConfig.m_robotsModuleImpConfigItems[0].isBigAmorImp || RobotsConfig.m_robotsModuleImpConfigItems[0].isSmallAmorImp)
        {
            if (m_rdata.amorNum > 0)
            {
                // Each armor index from 0 to amorNum-1 whose amorOnline flag is false counts once;
                // the ID prefix is written only before the first one, so panels 1 and 3 offline
                // give the prefix followed by "1 3 ".
                for (int amorIndex = 0; amorIndex < m_rdata.amorNum; amorIndex++)
                {
                    if (!m_rdata.amorOnline[amorIndex])
                    {
                        if (bigAmorOfflineNum == 0)  offlinereason.Append("装甲ID: ");
                        bigAmorOfflineNum++;

                        offlinereason.AppendFormat("{0} ", amorIndex);
                    }
                }
            }
        }

        //小射击枪模块检查
        if (RobotsConfig.m_robotsModuleImpConfigItems[0].isSmallShooterImp)
        {
            // With an extra shooter, infantry check both small speed sensors and other types only
            // the first; without one, smallShooterNum of 1 or 2 decides, and any other count
            // checks nothing. The second sensor is reported as ID 2.
            if (m_rdata.isHasExtShooter)
            {
                if (m_rdata.type == robotType.Infantry_ID)
                {
                    if (!m_rdata.smallShooterOnline1)
                    {
                        offlinereason.Append("测速模块(小)ID: 0 ");
                        smallSpeedOfflineNum++;

                    }

                    if (!m_rdata.smallShooterOnline2)
                    {
                        offlinereason.Append("测速模块(小)ID: 2 ");
                        smallSpeedOfflineNum++;
                    }
                }
                else
                {
                    if (!m_rdata.smallShooterOnline1)
                    {
                        offlinereason.Append("测速模块(小)ID: 0 ");
                        smallSpeedOfflineNum++;
                    }
                }
            }
            else
            {
                if (m_rdata.smallShooterNum == 1)
                {
                    if (!m_rdata.smallShooterOnline1)
                    {
                        offlinereason.Append("测速模块(小)ID: 0 ");
                        smallSpeedOfflineNum++;

                    }
                }
                else if (m_rdata.smallShooterNum == 2)
                {
                    if (!m_rdata.smallShooterOnline1)
                    {
                        offlinereason.Append("测速模块(小)ID: 0 ");
                        smallSpeedOfflineNum++;

                    }

                    if (!m_rdata.smallShooterOnline2)
                    {
                        offlinereason.Append("测速模块(小)ID: 2 ");
                        smallSpeedOfflineNum++;
                    }
                }
            }

        }

        //大射击枪模块检查
        if (RobotsConfig.m_robotsModuleImpConfigItems[0].isBigShooterImp)
        {
            // The big speed sensor and the RFID reader are single modules, checked only when their
            // count is at least 1.
            if (m_rdata.bigShooterNum >= 1)
            {
                if (!m_rdata.bigShooterOnline)
                {
                    offlinereason.Append("测速模块(大)ID: 0 ");
                    bigSpeedOfflineNum++;

                }
            }
        }

        //Rfid模块检查
        if (RobotsConfig.m_robotsModuleImpConfigItems[0].isRfidImp)
        {
            if (m_rdata.rfidNum >= 1)
            {
                if (!m_rdata.rfidOnline)
                {
                    offlinereason.Append("Rfid模块 ID: 0 ");
                    rfidSpeedOfflineNum++;

                }
            }
        }

        //UWB模块检查
        if (m_data.GameMode != (int)GameMode.Resource)//资源岛模式不启用
        {
            // UWB is skipped entirely in the resource game mode, whatever its config switch says.
            if (RobotsConfig.m_robotsModuleImpConfigItems[0].isUwbImp)
            {
                if (m_rdata.uwbNum >= 1)
                {
                    if (!m_rdata.uwb)
                    {
                        offlinereason.Append("UWB_ID: 0 ");
                        uwbOfflineNum++;

                    }
                }
            }
        }


        ///根据设备扣血

        if (bigAmorOfflineNum==0 && bigSpeedOfflineNum ==0 && smallSpeedOfflineNum ==0 && rfidSpeedOfflineNum ==0 && cameraOfflineNum ==0 && ledOfflineNum ==0 && uwbOfflineNum ==0)return;
        // Weighted sum of the offline counts; for example two armor panels and one UWB offline
        // give 2 × BigStrikeOfflineSubHp + UwbOfflineSubHp.
        totalOfflineValue =   bigAmorOfflineNum * GlobeConfig.BigStrikeOfflineSubHp
                            + bigSpeedOfflineNum * GlobeConfig.BigSpeedOfflineSubHp 
                            + smallSpeedOfflineNum * GlobeConfig.SmallSpeedOfflineSubHp
                            + rfidSpeedOfflineNum * GlobeConfig.RfidSpeedOfflineSubHp
                            + cameraOfflineNum * GlobeConfig.CameraOfflineSubHp
                            + ledOfflineNum * GlobeConfig.LedOfflineSubHp
                            + uwbOfflineNum * GlobeConfig.UwbOfflineSubHp
                            ;

        // A total of 0, possible when the matching penalties are configured as 0, ends the check
        // without logging or deducting.
        if (totalOfflineValue > 0)
        {
            Shell.LogInfo_Debug(LogType.Log_Robot, m_rdata.id, "模块离线：" + offlinereason.ToString());
            Shell.LogInfo_Debug(LogType.Log_Robot, m_rdata.id, "hash值：{0}", GetHashCode());

            // The deduction is passed as a negative value together with the combined count of
            // offline armor, speed and UWB modules; the returned realVal is what the hit record
            // stores.
            int realVal = m_robot.BuckleBloodByModuleOffline(-totalOfflineValue, bigAmorOfflineNum + smallSpeedOfflineNum + bigSpeedOfflineNum + uwbOfflineNum,offlinereason.ToString());
            // Death handling runs right after the deduction and its result goes into the hit
            // record with source -1, the same source every penalty in these modules uses.
            bool death = m_robot.Proc_OnDeath(HpChangeType.MODULE_OFFLINE);
            m_robot.Proc_HitRecord(-1, realVal, OverLimitType.Ov_Module_Offline, death);
            m_robot.PostClientsHitNotify(-1, OverLimitType.Ov_Module_Offline);
        }
    }

}
