/*
 * Drives the open and close state of one team's base device and sends each change out as a control
 * message. Update runs every frame and reads the shared DataManager: the phase, the time left, and
 * the HP and join/survival flags of that team's two chassis robots. From these it decides whether
 * to call setBaseDevStatus. setBaseDevStatus logs the change, stores the local state, then posts a
 * control proto both to the network and to the simulator. A game-progress subscription added in
 * the constructor closes the base when the match reaches Report or Over, and OnDestroy removes
 * that subscription.
 */
using System;
namespace SHGame
{
    public class BaseRobotDevice : GameServiceObject
    {

        /// <summary>
        /// Shared DataManager instance; Update reads progress, leftTime and robots from it on every
        /// call.
        /// </summary>
        DataManager m_data;

        //蓝方机器人ID相对红方的偏移
        const int BLUE_ID_OFFSET = 100;

        public Int32 userID;
        /// <summary>
        /// Holds only OPEN or CLOSE after setBaseDevStatus, because a DEFAULT request is stored as
        /// CLOSE.
        /// </summary>
        public byte baseRobotStatus;
        public byte baseRobotUpStatus;  //中层状态

        //底座展开合闭电机相关
        public byte base_moto_one_status;
        public byte base_moto_one_block_status;
        public byte base_moto_one_online_status;
        public byte base_moto_two_status;
        public byte base_moto_two_block_status;
        public byte base_moto_two_online_status;
        public byte base_moto_three_status;
        public byte base_moto_three_block_status;
        public byte base_moto_three_online_status;

        //底座开合时间
        public float deletaTime = 0;

        /// <summary>
        /// Sets CLOSE directly, without sending a proto, so the device is not told anything until
        /// the first setBaseDevStatus call.
        /// </summary>
        public BaseRobotDevice(Int32 _userID)
        {
            userID = _userID;
            m_data = DataManager.Instance;
            baseRobotStatus = BASEHOME.BASEROBOT_CLOSE;

            AddEvent(SH.EventDef.NotifyGameProgress, new System.Action<SHGame.NotifyGameProgressEvent>(OnNotifyGameProgress));
        }

        public override void Update()
        {
            // In Flow the base opens while leftTime is strictly between 8 and 20 and closes below
            // 8. Example: at 15 s a closed base opens, and at 7.9 s it closes; at exactly 8
            // neither branch fires.
            if (m_data.progress == Progress.Flow)      //对战状态
            {
                // The status check makes each transition fire once rather than resend every frame.
                if (m_data.leftTime < 20 && m_data.leftTime > 8 && baseRobotStatus == BASEHOME.BASEROBOT_CLOSE)
                {
                    //通知底盘启动  
                    setBaseDevStatus(BASEHOME.BASEROBOT_OPEN);
                }
                if (m_data.leftTime < 8 && baseRobotStatus == BASEHOME.BASEROBOT_OPEN)
                {
                    setBaseDevStatus(BASEHOME.BASEROBOT_CLOSE);
                }
            }

            //基地的护甲管理暂时不通过状态机来触发
            if (userID == 10)
            {
                //暂时采用死亡触发
                if (m_data.progress == Progress.Battle && m_data.robots[RobotId.ROBOT_CHASSIS_RED].curhp == 0
                    && m_data.robots[RobotId.ROBOT_CHASSIS_BLUE].curhp == 0
                    && m_data.robots[RobotId.ROBOT_CHASSIS_RED].m_robotStateMachine.JOINSTATE
                    && m_data.robots[RobotId.ROBOT_CHASSIS_BLUE].m_robotStateMachine.JOINSTATE
                    && baseRobotStatus == BASEHOME.BASEROBOT_CLOSE)
                {
                    // Reached in Battle when both of this team's chassis robots have 0 HP and are
                    // joined. It sends both middle messages, tagged 197 for this side and 198 for
                    // the other.
                    setBaseDevStatus(BASEHOME.BASEROBOT_OPEN);
                    MessageManager.SendMiddle("我方基地护甲打开", 197);
                    MessageManager.SendMiddle("敌方基地护甲打开", 198);
                }
                //当比赛已经开始，且红方英雄基地其中之一死亡 
                if (m_data.progress == Progress.Battle && !m_data.robots[RobotId.ROBOT_CHASSIS_RED].m_robotStateMachine.JOINSTATE &&
                    !m_data.robots[RobotId.ROBOT_CHASSIS_BLUE].m_robotStateMachine.SURVIVALSTATE)   //对战状态
                {
                    //基地开启
                    if (baseRobotStatus == BASEHOME.BASEROBOT_CLOSE)
                    {
                        // Second trigger: the first chassis robot is not joined and the second is
                        // not alive. The CLOSE check prevents repeated messages.
                        setBaseDevStatus(BASEHOME.BASEROBOT_OPEN);
                        MessageManager.SendMiddle("我方基地护甲打开", 197);
                        MessageManager.SendMiddle("敌方基地护甲打开", 198);
                    }
                }
            }// end red
            else if (userID == 110)
            {
                // Blue checks the same robot IDs shifted by BLUE_ID_OFFSET, and its message codes
                // are swapped (198 and 197) relative to red.
                if (m_data.progress == Progress.Battle && m_data.robots[RobotId.ROBOT_CHASSIS_RED + BLUE_ID_OFFSET].curhp == 0
                    && m_data.robots[RobotId.ROBOT_CHASSIS_BLUE + BLUE_ID_OFFSET].curhp == 0
                    && m_data.robots[RobotId.ROBOT_CHASSIS_RED + BLUE_ID_OFFSET].m_robotStateMachine.JOINSTATE
                    && m_data.robots[RobotId.ROBOT_CHASSIS_BLUE + BLUE_ID_OFFSET].m_robotStateMachine.JOINSTATE
                    && baseRobotStatus == BASEHOME.BASEROBOT_CLOSE)
                {
                    setBaseDevStatus(BASEHOME.BASEROBOT_OPEN);
                    MessageManager.SendMiddle("我方基地护甲打开", 198);
                    MessageManager.SendMiddle("敌方基地护甲打开", 197);
                }
                //当比赛已经开始，且蓝方英雄基地其中之一死亡 
                if (m_data.progress == Progress.Battle && !m_data.robots[RobotId.ROBOT_CHASSIS_RED + BLUE_ID_OFFSET].m_robotStateMachine.JOINSTATE &&
                    !m_data.robots[RobotId.ROBOT_CHASSIS_BLUE + BLUE_ID_OFFSET].m_robotStateMachine.SURVIVALSTATE)   //对战状态
                {
                    //基地开启
                    if (baseRobotStatus == BASEHOME.BASEROBOT_CLOSE)
                    {
                        setBaseDevStatus(BASEHOME.BASEROBOT_OPEN);
                        MessageManager.SendMiddle("我方基地护甲打开", 198);
                        MessageManager.SendMiddle("敌方基地护甲打开", 197);
                    }
                }
            }// end blue

        }

        /// <summary>
        /// Values other than OPEN, CLOSE and DEFAULT are ignored entirely: no log, no state change,
        /// no proto. Any userID other than 10 is logged as blue.
        /// </summary>
        public void setBaseDevStatus(byte status)
        {
            if (status == BASEHOME.BASEROBOT_OPEN || status == BASEHOME.BASEROBOT_CLOSE || status == BASEHOME.BASEROBOT_DEFAULT)
            {
                if (status == BASEHOME.BASEROBOT_OPEN)
                {
                    if (userID == 10)
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "红方基地展开");
                    }
                    else
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "蓝方基地展开");
                    }
                    baseRobotStatus = status;
                }
                else if (status == BASEHOME.BASEROBOT_CLOSE)  //闭合
                {
                    if (userID == 10)
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "红方基地闭合");
                    }
                    else
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "蓝方基地闭合");
                    }
                    baseRobotStatus = status;
                }
                else if (status == BASEHOME.BASEROBOT_DEFAULT)
                {
                    if (userID == 10)
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "红方基地自检");
                    }
                    else
                    {
                        Shell.LogInfo_Game(LogType.Log_Other, 0, "蓝方基地自检");
                    }
                    // For DEFAULT, the local state becomes CLOSE, but the proto below still
                    // carries the DEFAULT byte.
                    baseRobotStatus = BASEHOME.BASEROBOT_CLOSE;
                }

                // Sends the requested status even if it equals the current one; only the callers'
                // guards prevent duplicates.
                SendBaseRobotDeviceProto(status);
            }
        }

        //基地开合控制数据
        void SendBaseRobotDeviceProto(byte ctrl)
        {
            // Wraps the control byte, posts it under this device's userID as a single-robot module
            // message, and also forwards it to any simulator device.
            baseShellControl proto = new baseShellControl();
            proto.base_shell_control = ctrl;
            SHGame.SendProtoEvent ev = new SHGame.SendProtoEvent(SH.ProtoDef.BaseRobotDevCtlCmd, userID);
            ev.proto = proto;
            ev.module_type = RestoreManager.Module_singleRobot;
            PostProto(ev);
            NetObjectManager.TryNotifySimulatorDev(SH.ProtoDef.BaseRobotDevCtlCmd, proto, userID);
        }

        void OnNotifyGameProgress(NotifyGameProgressEvent ev)
        {
            int progress = ev.progress;
            // Report or Over forces a close, which sends a proto even when the base is already
            // closed.
            if (progress == Progress.Report || progress == Progress.Over)   //评价和结束
            {
                setBaseDevStatus(BASEHOME.BASEROBOT_CLOSE);
            }
        }

        public override void OnDestroy()
        {
            // Unregisters the progress handler with a fresh delegate over the same method, which
            // matches the one added in the constructor.
            RemoveEvent(SH.EventDef.NotifyGameProgress, new System.Action<SHGame.NotifyGameProgressEvent>(OnNotifyGameProgress));
        }
    }
}
