/*
 * Drives one landing-pad LED board: each update turns the energy reading into a count of lit LEDs
 * and picks one of three state objects (off, steady or breathing) that paint the board. During
 * BATTLE or FREEZE the choice depends on whether a plane is present, whether the robot has joined
 * and is alive, and how energy compares with a cap of 300. In other phases only the lit count is
 * reset to the full board. Start must run first, so that a state object exists before SetStateById
 * reads it.
 */
using System;
using System.Windows.Media;

namespace Light2020
{
    /**
     * 停机坪对象
     */
    public class Airport : BaseLED
    {
        public Color m_color;                                                            // 停机坪颜色
        public AirportBaseState curState = null;                                            // LED灯板当前状态
        /// <summary>
        /// Supplies the energy and plane presence that Update reads; nothing in this class writes
        /// them.
        /// </summary>
        public AirportSync airportInfo = new AirportSync();
        /// <summary>
        /// Only joinState and survivalState are read here; both start false, so a fresh board stays
        /// off in battle until they are set.
        /// </summary>
        public RobotStatus status = new RobotStatus();
        public Airport(int id, LightDevice lightconfig) : base(id, lightconfig)
        {
            g_RGBBuf = new byte[4140];
            // 停机坪颜色取自配置
            SetColor(lightconfig.r, lightconfig.g, lightconfig.b);
        }
        public void SetColor(byte r, byte g, byte b)
        {
            m_color = Color.FromArgb(255, r, g, b);
        }

        public override void Start()
        {
            // 主程序起来后初始化为关闭状态
            SetState(typeof(AirportStateOff));
        }

        public override void Update()
        {
            if (DataManager.Instance.progress == GameProgressType.BATTLE || DataManager.Instance.progress == GameProgressType.FREEZE )
            {
                
                // Example: LEDNum 120 and energy 150 give 120 * 0.5 = 60 lit LEDs; energy 450
                // gives 180, which the next line cuts back to 120.
                needBrightNum = (int)(LEDNum * (airportInfo.energy * 1.0f / 300));// 点亮灯珠数量与当前能量值成正比
                if (needBrightNum > LEDNum) needBrightNum = LEDNum;                         // 当能量值上界300后能量值恒定 灯珠全亮
                if (airportInfo.state == AirportType.HavePlane && status.joinState && status.survivalState && airportInfo.energy < 300)// 当前停机坪区域有飞机 且机器人已加入比赛 且存活 且能量值小于上限300
                {
                    SetStateById(AirPortState.Airport_Breathe);                              // 设置为呼吸灯（亮灭）
                }
                else if (airportInfo.state == AirportType.HavePlane && status.joinState && status.survivalState && airportInfo.energy >= 300)// 当前停机坪区域有飞机 且机器人已加入比赛 且存活 且能量值大于等于上限300
                {
                    SetStateById(AirPortState.Airport_On);                                // 设置为常亮
                }
                else if (airportInfo.state == AirportType.NoPlane && status.joinState && status.survivalState)// 停机坪区域无飞机 且机器人已加入比赛 且存活
                {
                    SetStateById(AirPortState.Airport_On);                               // 设置为整亮
                }
                else                                                                                        // 停机坪离线 或 机器人未加入比赛 或 未存活
                {                                                                                           
                    SetStateById(AirPortState.Airport_Off);                                                   //设置为全灭
                }
            }
            else
            {
                needBrightNum = LEDNum;                                                      // 未进入对战 全量生效 并不进行其他变换
                
            }
        }
        public void SetState(Type type)
        {
            ServiceObject.Destroy(curState);
            // Any exception from constructing the new state is caught and dropped, leaving
            // curState at its previous value.
            try
            {
                curState = Activator.CreateInstance(type, this) as AirportBaseState;// 创建对应  （亮灭，整亮，全灭状态）状态对象
            }
            catch (Exception)
            {
            }
        }

        public void SetStateById(int status_id)
        {
            // Comparing with the running state's logicState means an unchanged decision each frame
            // does not rebuild the state object; this needs curState to be set, which Start does.
            if (status_id == curState.logicState)            // 若LED灯板处于 对应（亮灭，整亮，全灭状态）状态，则不重新创建状态对象
                return;
            switch (status_id)
            {
                case AirPortState.Airport_Off:
                    SetState(typeof(AirportStateOff));       // 设置灯板处于全灭状态
                    break;
                case AirPortState.Airport_On:
                    SetState(typeof(AirportStateOn));        // 设置灯板处于整亮状态
                    break;
                case AirPortState.Airport_Breathe:
                    SetState(typeof(AirportStateBreathe));   // 设置灯板处于呼吸灯（亮灭）状态
                    break;
            }
        }
    }
}
