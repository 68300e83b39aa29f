/*
 * Drives the arena light bars and their linked outpost, airport, silo and base lights from
 * numbered commands. Start subscribes to control events on the logic thread. Each working handler
 * checks IsCanControl and then maps a command number onto new state objects: for every bar at once
 * through m_curState, for one bar in bararray, for one area group or for one win_chunk group. Area
 * and chunk updates also pass the command to LEDManager's outpost and airport objects. Silo and
 * base changes go out as GM command strings posted to the network thread. A 5 by 512 byte colour
 * buffer, written by the SetColor methods, is pushed to every light box on each Update.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;


namespace Elvavo.Nova.ServerMod
{
    public class LedBarManager : GameServiceObject
    {
        static private LedBarManager m_instance;
        /// <summary>
        /// Creates the manager on first read. The constructor also reads LEDManager.Instance, so
        /// that singleton must be buildable at this point.
        /// </summary>
        static public LedBarManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new LedBarManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Holds all 37 bars in index order. Each entry's second constructor argument equals its
        /// list position, so LedBarCtrlByIndex and SetColorByIndex can index it directly with 0 to
        /// 36.
        /// </summary>
        public List<LightMoudleInfo> bararray; //灯条阵列
        /// <summary>
        /// Keyed 1 to 13, matching the keys GetAreaIndex produces. Every bar appears in exactly one
        /// list. The lists hold the same objects as bararray, so a change made through one view
        /// shows in all three.
        /// </summary>
        public Dictionary<int, List<LightMoudleInfo>> area;//按区域分类
        /// <summary>
        /// Keyed 1 to 7 for SeChunkLight. Every bar is again in exactly one list, but grouped
        /// differently from area: bar 17, for example, is in area 4 and in chunk 2.
        /// </summary>
        public Dictionary<int, List<LightMoudleInfo>> win_chunk;//按阵营分类
        /// <summary>
        /// Assigned only in Start. SendGMOrder posts through it, so no base or silo order may be
        /// sent before Start has run.
        /// </summary>
        EventNotifier m_notifier;
        /// <summary>
        /// Number of light boxes. ClearAllLight loops over this constant, while the constructor and
        /// SyncLightEffect use the literal 5, so all three must stay equal.
        /// </summary>
        public const int LIGHTBOXNUM = 5;
        /// <summary>
        /// Time of the previous TestUpdateTime call. Until the first call it holds
        /// DateTime.MinValue, so the first logged interval is enormous.
        /// </summary>
        public DateTime dateTime;
        public LEDManager lm;

        /// <summary>
        /// Colour buffer. The first index selects the box, 0 to 4. The second holds 512 bytes laid
        /// out as 4-byte slots of r, g, b, a, which gives 128 slots per box.
        /// </summary>
        public byte[,] g_RGBBuf = null;


        public LedBarManager()
        {
            // Caches the LEDManager singleton, whose outposts, airports and status text fields the
            // area, chunk and env helpers update.
            lm = Elvavo.Nova.ServerMod.LEDManager.Instance;
   
            InitLightBar();
            // Allocated after InitLightBar. ClearAllLight must run after this line because it
            // writes into this array.
            g_RGBBuf = new byte[5, 512];
            ClearAllLight();
        }

        //设置灯光事件
        public override void Start()
        {
            // Subscribes three control events. LedBarCtrl goes to an empty handler, so only the
            // by-index and area events actually change lights.
            m_notifier = new EventNotifier((int)LogicThreadID.LOGIC_ID);
            m_notifier.AddEvent(EventDef.LedBarCtrl, OnLightBarCrtlEvent);
            m_notifier.AddEvent(EventDef.LedBarCtrlByIndex, OnLedBarCtrlByIndex);
            m_notifier.AddEvent(EventDef.AreaLedBarCtrl, OnAreaLightCrtlEvent);
        }

        public override void Update()
        {
            // Runs every tick and resends all five buffers, whether or not any byte changed since
            // the last tick.
            SyncLightEffect();
        }


        /// <summary>
        /// Id 255 addresses every bar plus the env lights; any other id addresses a single bar.
        /// With 255, each of commands 1 to 8 picks one all-bars state, and any other command turns
        /// everything off.
        /// </summary>
        public void OnLedBarCtrlByIndex(LightBarCrtlEventByIndex ev)
        {
            // Ignored unless logged in and in battle; see IsCanControl.
            if (!IsCanControl()) return;
            // 255 lies outside the bar indices 0 to 36, so it cannot clash with a real bar id.
            if (ev.id == 255)
            {
                switch (ev.cmd)
                {
                    case 1://1 亮
                        SetAllBright();
                        break;
                    case 2://2 灭
                        SetAllOff();
                        break;
                    case 3://3呼吸
                        SetAllBreathe();
                        break;
                    case 4://4闪烁
                        SetAllBreatheQuick();
                        break;
                    case 6://6 队伍1增益
                        // Commands 5 to 8 replace only the bar state. Unlike 1 to 4, they leave
                        // the outposts, airports, silos and bases as they were.
                        SetAllRedWin();
                        break;
                    case 7://7 队伍2增益
                        SetAllBlueWin();
                        break;
                    case 5:
                        SetAllCOUNTDOWN10();
                        break;
                    case 8:
                        SetAllDraw();
                        break;
                    default:
                        SetAllOff();
                        break;
                }
            }
            else
            {
                // Every other id goes straight to bararray. An id above 36 throws
                // ArgumentOutOfRangeException there.
                LedBarCtrlByIndex(ev.id, ev.cmd);
            }
        }

        /// <summary>
        /// Applies a command to one bar only and touches no env lights. Commands 3 and 4 are
        /// accepted but change nothing, and any unknown command forces the bar off.
        /// </summary>
        public void LedBarCtrlByIndex(int index, int cmd)
        {
            // Repeats the control check, so direct callers are blocked outside battle as well.
            if (!IsCanControl()) return;
            LightMoudleInfo lb = bararray[index];
            switch (cmd)
            {
                case 1://1 亮
                    lb.SetDefaultColor();
                    break;
                case 2://2 灭
                    lb.SetStateByForce(typeof(LightMoudleInfoStateOff));
                    break;
                case 3://3呼吸
                    break;
                case 4://4闪烁
                    break;
                default:
                    lb.SetStateByForce(typeof(LightMoudleInfoStateOff));
                    break;
            }
        }


        /// <summary>
        /// Control is allowed only when DataManager reports LoginStatus 1 and the match progress is
        /// the already-battling stage. Any other combination blocks every handler that calls this.
        /// </summary>
        bool IsCanControl()
        {
            if (DataManager.Instance.LoginStatus != 1) return false;
            if (DataManager.Instance.progress != (byte)Elvavo.Nova.Core.server.PROGRESSTYPE.PROGRESSTYPE_ALREADY_BATTELING) return false;
            return true;
        }

        public void OnLightBarCrtlEvent(LightBarCrtlEvent ev)
        {
        }


        public void OnAreaLightCrtlEvent(AreaLightCrtlEvent ev)
        {
            // Both the index below and the applied command depend on the event's area_id and
            // teamid.
            if (!IsCanControl()) return;
            int index = GetAreaIndex(ev.area_id, ev.teamid);
            // The three-argument overload recomputes the area key itself from area_id and teamid.
            SetAreaLightWithEnv(ev.area_id, ev.teamid, ev.cmd);
        }

        /// <summary>
        /// Takes an area key (1 to 13) directly rather than an area id and team. Only command 1
        /// lights the bars; every other value, including 6 and 7, turns them off. Only the outpost
        /// and airport helpers are updated afterwards.
        /// </summary>
        public void SetAreaLightWithEnv(int index, int cmd)
        {
            //设置灯光
            var lightArray = area[index];
            foreach (var item in lightArray)
            {
                switch (cmd)
                {
                    case 1://1 亮
                        item.SetDefaultColor();
                        break;
                    case 2://2 灭
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                    default:
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                }
            }
            // Each helper returns at once unless the key is one of its own two areas, so calling
            // both for every key changes nothing elsewhere.
            OutpostOnArea(index, cmd);
            AirPortOnArea(index, cmd);
        }


        /// <summary>
        /// Maps commands like the two-argument SetAreaLightWithEnv (1 lights, anything else off)
        /// but touches no env lights. A key missing from area throws KeyNotFoundException.
        /// </summary>
        public void SetAreaLight(int index, int cmd)
        {
            //设置灯光
            var lightArray = area[index];
            foreach (var item in lightArray)
            {
                switch (cmd)
                {
                    case 1://1 亮
                        item.SetDefaultColor();
                        break;
                    case 2://2 灭
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                    default:
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                }
            }
        }

        /// <summary>
        /// Resolves area_id and teamid to a key through GetAreaIndex and adds the team colours: 6
        /// forces red and 7 forces blue. Env lights are not touched.
        /// </summary>
        public void SetAreaLight(int area_id, int teamid, int cmd)
        {
            int index = GetAreaIndex(area_id, teamid);
            //设置灯光
            var lightArray = area[index];
            foreach (var item in lightArray)
            {
                switch (cmd)
                {
                    case 1://1 亮
                        item.SetDefaultColor();
                        break;
                    case 2://2 灭
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                    case 6://6 队伍1增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateRed));
                        break;
                    case 7://7 队伍2增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateBlue));
                        break;
                    default:
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                }
            }
        }
        /// <summary>
        /// Main path for area events. It sets the bars like the three-argument SetAreaLight, then
        /// lets each env helper decide whether the key is one of its areas. Example: area_id 4 with
        /// team 2 gives key 10, so the bars of area 10 change, OutpostOnArea drives outpost2, and
        /// the other three helpers return early.
        /// </summary>
        public void SetAreaLightWithEnv(int area_id, int teamid, int cmd)
        {
            // GetAreaIndex returns 0 for a team other than 1 or 2 (unless area_id is 1). Key 0 is
            // not in area, so such an event throws KeyNotFoundException at the lookup below.
            int index = GetAreaIndex(area_id, teamid);

            //设置灯光
            var lightArray = area[index];
            foreach (var item in lightArray)
            {
                switch (cmd)
                {
                    case 1://1 亮
                        item.SetDefaultColor();
                        break;
                    case 2://2 灭
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                    case 6://6 队伍1增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateRed));
                        break;
                    case 7://7 队伍2增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateBlue));
                        break;
                    default:
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                }
            }
            //控制区内其他
            OutpostOnArea(index, cmd);
            AirPortOnArea(index, cmd);
            SiloROnArea(index, cmd);
            BaseLedLightOnArea(index, cmd);
        }
        /// <summary>
        /// 基地数据灯条命令
        /// </summary>
        /// <param name="areaid"></param>
        /// <param name="cmd"></param>
        void BaseLedLightOnArea(int areaid, int cmd)
        {
            // Only area keys 5 and 11 hold a base bar (bars 18 and 34). Key 5 means team 1 and key
            // 11 means team 2.
            if (areaid != 5 && areaid != 11) return;
            int team = 1;
            if (areaid == 5)
            {
                team = 1;
            }
            else
            {
                team = 2;
            }
            // Every command other than 1 collapses to state 2. A team colour sent through an area
            // event therefore turns the base light off instead of colouring it.
            switch (cmd)
            {
                case 1:
                    SetBaseOrder(team, 1);
                    break;
                case 2:
                    SetBaseOrder(team, 2);
                    break;
                default:
                    SetBaseOrder(team, 2);
                    break;
            }
        }
        /// <summary>
        /// 发射站
        /// </summary>
        /// <param name="areaid"></param>
        /// <param name="cmd"></param>
        void SiloROnArea(int areaid, int cmd)
        {
            // Area keys 7 and 13 trigger the silo order; 7 means team 1 and 13 means team 2.
            if (areaid != 7 && areaid != 13) return;
            int team = 1;
            if (areaid == 7)
            {
                team = 1;
            }
            else
            {
                team = 2;
            }
            // As with the base, only command 1 maps to state 1 and every other value sends 2.
            switch (cmd)
            {
                case 1:
                    SetSiloOrder(team, 1);
                    break;
                case 2:
                    SetSiloOrder(team, 2);
                    break;
                default:
                    SetSiloOrder(team, 2);
                    break;
            }
        }

        /// <summary>
        /// Chunk version of the base helper. Chunks 4 and 7 contain the base bars (18 and 34), for
        /// team 1 and team 2. Unlike the area version, it passes 6 and 7 through so the base can
        /// take a team colour.
        /// </summary>
        void BaseLedLightOnChunk(int areaid, int cmd)
        {
            if (areaid != 4 && areaid != 7) return;
            int team = 1;
            if (areaid == 4)
            {
                team = 1;
            }
            else
            {
                team = 2;
            }
            // Commands 3, 4, 9 and 10 reach the default branch and send state 2.
            switch (cmd)
            {
                case 1:
                    SetBaseOrder(team, 1);
                    break;
                case 2:
                    SetBaseOrder(team, 2);
                    break;
                case 6:
                    SetBaseOrder(team, 6);
                    break;
                case 7:
                    SetBaseOrder(team, 7);
                    break;
                default:
                    SetBaseOrder(team, 2);
                    break;
            }
        }
        /// <summary>
        /// Uses the same chunk keys as the base helper, but maps 6 and 7 to state 2 along with
        /// every other value except 1.
        /// </summary>
        void SiloROnChunk(int areaid, int cmd)
        {
            if (areaid != 4 && areaid != 7) return;
            int team = 1;
            if (areaid == 4)
            {
                team = 1;
            }
            else
            {
                team = 2;
            }
            switch (cmd)
            {
                case 1:
                    SetSiloOrder(team, 1);
                    break;
                case 2:
                    SetSiloOrder(team, 2);
                    break;
                case 6:
                    SetSiloOrder(team, 2);
                    break;
                case 7:
                    SetSiloOrder(team, 2);
                    break;
                default:
                    SetSiloOrder(team, 2);
                    break;
            }
        }


        /// <summary>
        /// Applies a command to every bar of one win_chunk group (keys 1 to 7), adding red and blue
        /// blink for 9 and 10. It then passes the same key and command to the four chunk env
        /// helpers. Example: chunk 4 with command 6 forces its five bars red, sets airport1 red,
        /// sends silo state 2 and base state 6 for team 1, and leaves the outposts alone.
        /// </summary>
        public void SeChunkLight(int index, int cmd)
        {
            //设置灯光
            var lightArray = win_chunk[index];
            foreach (var item in lightArray)
            {
                switch (cmd)
                {
                    case 1://1 亮
                        item.SetDefaultColor();
                        break;
                    case 2://2 灭
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                    case 6://6 队伍1增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateRed));
                        break;
                    case 7://7 队伍2增益
                        item.SetStateByForce(typeof(LightMoudleInfoStateBlue));
                        break;
                    case 9://9 红色闪烁
                        item.SetStateByForce(typeof(LightMoudleInfoStateRedBlink));
                        break;
                    case 10://10 蓝色闪烁
                        item.SetStateByForce(typeof(LightMoudleInfoStateBlueBlink));
                        break;
                    default:
                        item.SetStateByForce(typeof(LightMoudleInfoStateOff));
                        break;
                }
            }
            //控制区内其他
            OutpostOnChunk(index, cmd);
            // The env helpers have no branch for 9 or 10, so those commands fall to each default:
            // off for the airport and outpost, state 2 for silo and base.
            AirPortOnChunk(index, cmd);
            SiloROnChunk(index, cmd);
            BaseLedLightOnChunk(index, cmd);
        }

        /// <summary>
        /// 机场灯光
        /// </summary>
        /// <param name="areaid"></param> 
        /// <param name="cmd"></param>
        public void AirPortOnArea(int areaid, int cmd)
        {
            // Area keys 7 and 13 select airport1 and airport2. Each of the six named commands has
            // its own airport state, and any other value turns the airport off.
            if (areaid != 7 && areaid != 13) return;

            Airport airport = null;
            if (areaid == 7)
            {
                airport = lm.airport1;
            }
            else
            {
                airport = lm.airport2;
            }
            switch (cmd)
            {
                case 2://灭
                    airport.SetState(typeof(AirportStateOff));
                    break;

                case 1://亮
                    airport.SetState(typeof(AirportStateOn));
                    break;
                case 3://呼吸
                    airport.SetState(typeof(AirportStateBreathe));
                    break;
                case 4://闪烁
                    airport.SetState(typeof(AirportStateBlink));
                    break;
                case 6://6 队伍1增益
                    airport.SetState(typeof(AirportStateRed));
                    break;
                case 7://7 队伍2增益
                    airport.SetState(typeof(AirportStateBlue));
                    break;
                default:
                    airport.SetState(typeof(AirportStateOff));
                    break;
            }
        }

        /// <summary>
        /// 前哨站灯光
        /// </summary>
        /// <param name="areaid"></param>
        /// <param name="cmd"></param>
        public void OutpostOnArea(int areaid, int cmd)
        {
            // Area keys 4 and 10 select outpost1 and outpost2. The command mapping matches the
            // airport helper.
            if (areaid != 4 && areaid != 10) return;
            Outpost op = null;

            if (areaid == 4)
            {
                op = lm.outpost1;
            }
            else
            {
                op = lm.outpost2;
            }
            switch (cmd)
            {
                case 2://灭
                    op.SetState(typeof(OutpostStateOff));
                    break;
                case 1://亮
                    op.SetState(typeof(OutpostStateOn));
                    break;
                case 3://呼吸
                    op.SetState(typeof(OutpostStateBreathe));
                    break;
                case 4://闪烁
                    op.SetState(typeof(OutpostStateBlink));
                    break;
                case 6://6 队伍1增益
                    op.SetState(typeof(OutpostStateRed));
                    break;
                case 7://7 队伍2增益
                    op.SetState(typeof(OutpostStateBlue));
                    break;
                default:
                    op.SetState(typeof(OutpostStateOff));
                    break;
            }
        }

        /// <summary>
        /// 机场灯光
        /// </summary>
        /// <param name="areaid"></param> 
        /// <param name="cmd"></param>
        public void AirPortOnChunk(int areaid, int cmd)
        {
            // Chunk keys 4 and 7 select the airports. A chunk update for 4 or 7 therefore reaches
            // the airport, silo and base helpers together.
            if (areaid != 4 && areaid != 7) return;

            Airport airport = null;
            if (areaid == 4)
            {
                airport = lm.airport1;
            }
            else
            {
                airport = lm.airport2;
            }
            switch (cmd)
            {
                case 2://灭
                    airport.SetState(typeof(AirportStateOff));
                    break;

                case 1://亮
                    airport.SetState(typeof(AirportStateOn));
                    break;
                case 3://呼吸
                    airport.SetState(typeof(AirportStateBreathe));
                    break;
                case 4://闪烁
                    airport.SetState(typeof(AirportStateBlink));
                    break;
                case 6://6 队伍1增益
                    airport.SetState(typeof(AirportStateRed));
                    break;
                case 7://7 队伍2增益
                    airport.SetState(typeof(AirportStateBlue));
                    break;
                default:
                    airport.SetState(typeof(AirportStateOff));
                    break;
            }
        }

        public void OutpostOnChunk(int areaid, int cmd)
        {
            // Chunk keys 2 and 5 contain the outpost bars (17 and 33) and select outpost1 and
            // outpost2.
            if (areaid != 2 && areaid != 5) return;
            Outpost op = null;

            if (areaid == 2)
            {
                op = lm.outpost1;
            }
            else
            {
                op = lm.outpost2;
            }
            switch (cmd)
            {
                case 2://灭
                    op.SetState(typeof(OutpostStateOff));
                    break;
                case 1://亮
                    op.SetState(typeof(OutpostStateOn));
                    break;
                case 3://呼吸
                    op.SetState(typeof(OutpostStateBreathe));
                    break;
                case 4://闪烁
                    op.SetState(typeof(OutpostStateBlink));
                    break;
                case 6://6 队伍1增益
                    op.SetState(typeof(OutpostStateRed));
                    break;
                case 7://7 队伍2增益
                    op.SetState(typeof(OutpostStateBlue));
                    break;
                default:
                    op.SetState(typeof(OutpostStateOff));
                    break;
            }
        }

        /// <summary>
        /// Turns an event's area id and team into an area key. Area id 1 is shared and always gives
        /// 1; team 1 keeps the id; team 2 shifts it up by 6. Examples: (3,1) gives 3, (3,2) gives
        /// 9, (7,2) gives 13. Any other team gives 0, which is not a key of area.
        /// </summary>
        public int GetAreaIndex(int area_id, int teamid)
        {
            int index = 0;
            if (area_id == 1)
            {
                index = 1;
            }
            else if (teamid == 1)
            {
                index = area_id;
            }
            else if (teamid == 2)
            {
                // Ids 2 to 7 for team 2 land on keys 8 to 13, directly after team 1's keys 2 to 7.
                index = area_id + 7 - 1;
            }
            return index;
        }

        /// <summary>
        /// Builds the 37 bar objects in index order, then groups the same objects twice: by area
        /// key and by win_chunk key. Position i of bararray must hold the bar whose second argument
        /// is i, because every lookup below, and in LedBarCtrlByIndex and SetColorByIndex, uses
        /// list positions.
        /// </summary>
        public void InitLightBar()
        {
            this.bararray = new List<LightMoudleInfo>();
            this.bararray.Add(new LightMoudleInfo(1, 0, "红方能量机关", 0, 1));
            this.bararray.Add(new LightMoudleInfo(2, 1, "蓝方能量机关", 0, 2));
            this.bararray.Add(new LightMoudleInfo(1, 2, "红方资源增益", 0, 3));
            this.bararray.Add(new LightMoudleInfo(2, 3, "蓝方资源增益", 0, 4));
            this.bararray.Add(new LightMoudleInfo(3, 4, "能量机关白条", 0, 5));

            this.bararray.Add(new LightMoudleInfo(1, 5, "红方停机坪R字", 1, 1));
            this.bararray.Add(new LightMoudleInfo(1, 6, "红方停机坪勾边灯条", 1, 2));
            this.bararray.Add(new LightMoudleInfo(1, 7, "红方菱形高地", 1, 3));
            this.bararray.Add(new LightMoudleInfo(1, 8, "红方菱形高地围墙", 1, 4));
            this.bararray.Add(new LightMoudleInfo(1, 9, "红方环形高地", 1, 5));

            this.bararray.Add(new LightMoudleInfo(1, 10, "红方环形高地围墙", 1, 6));
            this.bararray.Add(new LightMoudleInfo(1, 11, "蓝方飞坡红方段", 1, 7));

            this.bararray.Add(new LightMoudleInfo(1, 12, "红方发射站", 2, 1));
            this.bararray.Add(new LightMoudleInfo(1, 13, "红方补给站", 2, 2));
            this.bararray.Add(new LightMoudleInfo(1, 14, "红方梯形高地", 2, 3));
            this.bararray.Add(new LightMoudleInfo(1, 15, "红方梯形高地围墙", 2, 4));
            this.bararray.Add(new LightMoudleInfo(1, 16, "红方能量机关触发点", 2, 5));
            this.bararray.Add(new LightMoudleInfo(1, 17, "红方前哨增益", 2, 6));
            this.bararray.Add(new LightMoudleInfo(1, 18, "红方基地增益", 2, 7));
            this.bararray.Add(new LightMoudleInfo(1, 19, "红方哨兵增益", 2, 8));
            this.bararray.Add(new LightMoudleInfo(1, 20, "红方飞坡红方段", 2, 9));

            this.bararray.Add(new LightMoudleInfo(2, 21, "蓝方停机坪R字", 3, 1));
            this.bararray.Add(new LightMoudleInfo(2, 22, "蓝方停机坪勾边灯条", 3, 2));
            this.bararray.Add(new LightMoudleInfo(2, 23, "蓝方菱形高地", 3, 3));
            this.bararray.Add(new LightMoudleInfo(2, 24, "蓝方菱形高地围墙", 3, 4));
            this.bararray.Add(new LightMoudleInfo(2, 25, "蓝方环形高地", 3, 5));

            this.bararray.Add(new LightMoudleInfo(2, 26, "蓝方环形高地围墙", 3, 6));
            this.bararray.Add(new LightMoudleInfo(2, 27, "红方飞坡蓝方段", 3, 7));

            this.bararray.Add(new LightMoudleInfo(2, 28, "蓝方发射站", 4, 1));
            this.bararray.Add(new LightMoudleInfo(2, 29, "蓝方补给站", 4, 2));
            this.bararray.Add(new LightMoudleInfo(2, 30, "蓝方梯形高地", 4, 3));
            this.bararray.Add(new LightMoudleInfo(2, 31, "蓝方梯形高地围墙", 4, 4));
            this.bararray.Add(new LightMoudleInfo(2, 32, "蓝方能量机关触发点", 4, 5));
            this.bararray.Add(new LightMoudleInfo(2, 33, "蓝方前哨增益", 4, 6));
            this.bararray.Add(new LightMoudleInfo(2, 34, "蓝方基地增益", 4, 7));
            this.bararray.Add(new LightMoudleInfo(2, 35, "蓝方哨兵增益", 4, 8));
            this.bararray.Add(new LightMoudleInfo(2, 36, "蓝方飞坡蓝方段", 4, 9));

            // Key 1 holds bars 0 to 4, keys 2 to 7 cover bars 5 to 20, and keys 8 to 13 cover bars
            // 21 to 36. This mirrors the +6 team offset in GetAreaIndex.
            area = new Dictionary<int, List<LightMoudleInfo>>();

            // Shared group; win_chunk key 1 holds the same five bars.
            area[1] = new List<LightMoudleInfo>();
            area[1].Add(bararray[0]);
            area[1].Add(bararray[1]);
            area[1].Add(bararray[2]);
            area[1].Add(bararray[3]);
            area[1].Add(bararray[4]);

            area[2] = new List<LightMoudleInfo>();
            area[2].Add(bararray[9]);
            area[2].Add(bararray[10]);
            area[2].Add(bararray[11]);
            area[3] = new List<LightMoudleInfo>();
            area[3].Add(bararray[7]);
            area[3].Add(bararray[8]);
            area[4] = new List<LightMoudleInfo>();
            area[4].Add(bararray[14]);
            area[4].Add(bararray[15]);
            area[4].Add(bararray[16]);
            area[4].Add(bararray[17]);
            area[4].Add(bararray[19]);
            area[4].Add(bararray[20]);
            area[5] = new List<LightMoudleInfo>();
            area[5].Add(bararray[18]);
            area[6] = new List<LightMoudleInfo>();
            area[6].Add(bararray[5]);
            area[6].Add(bararray[6]);
            area[7] = new List<LightMoudleInfo>();
            area[7].Add(bararray[12]);
            area[7].Add(bararray[13]);

            // Keys 8 to 13 mirror keys 2 to 7: key k+6 holds the bars found 16 positions after
            // those of key k, e.g. area 2 has bars 9 to 11 and area 8 has 25 to 27.
            area[8] = new List<LightMoudleInfo>();
            area[8].Add(bararray[25]);
            area[8].Add(bararray[26]);
            area[8].Add(bararray[27]);
            area[9] = new List<LightMoudleInfo>();
            area[9].Add(bararray[23]);
            area[9].Add(bararray[24]);
            area[10] = new List<LightMoudleInfo>();
            area[10].Add(bararray[30]);
            area[10].Add(bararray[31]);
            area[10].Add(bararray[32]);
            area[10].Add(bararray[33]);
            area[10].Add(bararray[35]);
            area[10].Add(bararray[36]);
            area[11] = new List<LightMoudleInfo>();
            area[11].Add(bararray[34]);
            area[12] = new List<LightMoudleInfo>();
            area[12].Add(bararray[21]);
            area[12].Add(bararray[22]);
            area[13] = new List<LightMoudleInfo>();
            area[13].Add(bararray[28]);
            area[13].Add(bararray[29]);

            // Chunks regroup the same bars into seven zones. Chunk 1 equals area 1, chunks 2 to 4
            // hold bars 5 to 20, and chunks 5 to 7 mirror them 16 positions later (chunk 2 has bar
            // 17, chunk 5 has bar 33).
            this.win_chunk = new Dictionary<int, List<LightMoudleInfo>>();
            this.win_chunk[1] = new List<LightMoudleInfo>();//1区
            this.win_chunk[1].Add(bararray[0]);
            this.win_chunk[1].Add(bararray[1]);
            this.win_chunk[1].Add(bararray[2]);
            this.win_chunk[1].Add(bararray[3]);
            this.win_chunk[1].Add(bararray[4]);

            this.win_chunk[2] = new List<LightMoudleInfo>();//2区
            this.win_chunk[2].Add(bararray[9]);
            this.win_chunk[2].Add(bararray[10]);
            this.win_chunk[2].Add(bararray[11]);
            this.win_chunk[2].Add(bararray[17]);//红方前哨
            this.win_chunk[2].Add(bararray[20]);

            this.win_chunk[3] = new List<LightMoudleInfo>();//3区
            this.win_chunk[3].Add(bararray[7]);
            this.win_chunk[3].Add(bararray[8]);
            this.win_chunk[3].Add(bararray[14]);
            this.win_chunk[3].Add(bararray[15]);
            this.win_chunk[3].Add(bararray[16]);
            this.win_chunk[3].Add(bararray[19]);

            this.win_chunk[4] = new List<LightMoudleInfo>();//4区
            this.win_chunk[4].Add(bararray[5]);
            this.win_chunk[4].Add(bararray[6]);
            this.win_chunk[4].Add(bararray[12]);
            this.win_chunk[4].Add(bararray[13]);
            this.win_chunk[4].Add(bararray[18]);//红方基地

            this.win_chunk[5] = new List<LightMoudleInfo>();//5区
            this.win_chunk[5].Add(bararray[25]);
            this.win_chunk[5].Add(bararray[26]);
            this.win_chunk[5].Add(bararray[27]);
            this.win_chunk[5].Add(bararray[33]);//蓝方前哨
            this.win_chunk[5].Add(bararray[36]);

            this.win_chunk[6] = new List<LightMoudleInfo>();//6区
            this.win_chunk[6].Add(bararray[23]);
            this.win_chunk[6].Add(bararray[24]);
            this.win_chunk[6].Add(bararray[30]);
            this.win_chunk[6].Add(bararray[31]);
            this.win_chunk[6].Add(bararray[32]);
            this.win_chunk[6].Add(bararray[35]);//蓝方哨兵

            this.win_chunk[7] = new List<LightMoudleInfo>();//7区
            this.win_chunk[7].Add(bararray[21]);
            this.win_chunk[7].Add(bararray[22]);
            this.win_chunk[7].Add(bararray[28]);
            this.win_chunk[7].Add(bararray[29]);
            this.win_chunk[7].Add(bararray[34]);//蓝方基地

        }





        //用修改缓存区的方式操作灯光, 调用SPI_RGB_Value_Flush发送

        public void SetColor(int decoder_id, int offset, LedColor p)
        {
            // Offset is 1-based: offset 1 writes bytes 0 to 3 and offset 9 writes bytes 32 to 35.
            // An offset below 1 or above 128, or a decoder_id outside 0 to 4, throws
            // IndexOutOfRangeException.
            g_RGBBuf[decoder_id, (offset - 1) * 4] = (byte)p.r;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 1] = (byte)p.g;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 2] = (byte)p.b;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 3] = (byte)p.a;
        }

        public void SetColor(int decoder_id, int offset, uint color)
        {
            // Unpacks the value as alpha, red, green, blue from high byte to low, then writes the
            // four bytes in the same r, g, b, a order as the LedColor overload.
            LedColor ledcolor = new LedColor(color);
            g_RGBBuf[decoder_id, (offset - 1) * 4] = (byte)ledcolor.r;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 1] = (byte)ledcolor.g;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 2] = (byte)ledcolor.b;
            g_RGBBuf[decoder_id, (offset - 1) * 4 + 3] = (byte)ledcolor.a;
        }

        /// <summary>
        /// Finds the slot from the bar itself: its decoder_id picks the box row and its
        /// decoder_sub_id gives the 1-based slot, using the same 4-byte layout as SetColor.
        /// </summary>
        public void SetColorByIndex(int index, LedColor p)
        {
            LightMoudleInfo lb = bararray[index];
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4] = (byte)p.r;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 1] = (byte)p.g;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 2] = (byte)p.b;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 3] = (byte)p.a;
        }

        public void SetColorByIndex(int index, uint color)
        {
            // Same unpacking as the uint SetColor, then the same bar-based slot lookup as the
            // overload above.
            LedColor ledcolor = new LedColor(color);
            LightMoudleInfo lb = bararray[index];
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4] = (byte)ledcolor.r;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 1] = (byte)ledcolor.g;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 2] = (byte)ledcolor.b;
            g_RGBBuf[lb.decoder_id, (lb.decoder_sub_id - 1) * 4 + 3] = (byte)ledcolor.a;
        }

        //-----------------
        // Shell命令,设置灯光

        // 全部亮
        public void SetAllBright()
        {
            // On and off use the forcing setter, so they rebuild the state even when it is already
            // active. The env lights are then set to match.
            SetStateByForce(typeof(LightBarStateOn));
            SetEnvBright();
        }

        // 全部灭
        public void SetAllOff()
        {
            SetStateByForce(typeof(LightBarStateOff));
            SetEnvOff();
        }

        // 全部呼吸
        public void SetAllBreathe()
        {
            // Breathing and blink use SetState, so repeating the same command keeps the running
            // state instead of rebuilding it.
            SetState(typeof(LightBarStateBreathing));
            SetEnvBreathe();
        }

        // 全部闪烁
        public void SetAllBreatheQuick()
        {
            SetState(typeof(LightBarStateBlink));
            SetEnvBreatheQuick();
        }
        public void SetAllRedWin()
        {
            // Team win, draw and countdown change only the bar state; the env lights keep whatever
            // they were showing.
            SetState(typeof(LightBarStateRedWin));
        }
        public void SetAllBlueWin()
        {
            SetState(typeof(LightBarStateBlueWin));
        }
        public void SetAllDraw()
        {
            SetState(typeof(LightBarStateDraw));
        }
        public void SetAllCOUNTDOWN10()
        {
            SetState(typeof(LightBarStateCountDown10));
        }

        // 清除所有灯光
        public void ClearAllLight()
        {
            // Zeroes every slot of every box. Nothing reaches the devices until the next
            // SyncLightEffect.
            for (int k = 0; k < LIGHTBOXNUM; k++)
            {
                for (int i = 0; i < 512; ++i)
                {
                    g_RGBBuf[k, i] = 0;
                }
            }
        }

        // Flush grb buffer to ls96
        public void SyncLightEffect()
        {
            // Flushes boxes 0 to 4 in order with the default Out_Mode of 1, so the extra hard
            // command in SPI_RGB_Value_Flush is never sent from here.
            for (int i = 0; i < 5; ++i)
            {
                SPI_RGB_Value_Flush(i);
            }

        }

        //-------------------------
        public void SPI_RGB_Value_Flush(int box_index, byte Out_Mode = 1)
        {
            // Set_RemoteIp must come first: the send call takes no address, so it goes to
            // whichever device was set last. The four address parts come from
            // LightBarConfig.lightDevice at the same box index.
            FQ512NET.Set_RemoteIp(LightBarConfig.lightDevice[box_index].ip1, LightBarConfig.lightDevice[box_index].ip2, LightBarConfig.lightDevice[box_index].ip3, LightBarConfig.lightDevice[box_index].ip4);
            // Passing g_RGBBuf[box_index, 0] by ref hands over the start of that box's row. A
            // rectangular array stores rows one after another, so the box's 512 bytes follow it in
            // memory.
            FQ512NET.Send_FQ512Net_DmxPacket(0, 0, 0, Out_Mode, 0, ref g_RGBBuf[box_index, 0]);
            // Only Out_Mode 0 adds hard command 3, sent with a one-byte buffer.
            if (Out_Mode == 0)
            {
                byte[] data = new byte[1];
                FQ512NET.Set_FQ512Net_HardCommand(3, 0, ref data[0]);
            }
        }




        //时间测试
        public void TestUpdateTime()
        {
            // Logs the milliseconds since the previous call and then restarts the timer, so
            // calling it once per Update reports the tick length.
            DateTime now = DateTime.Now;
            TimeSpan t = now - dateTime;
            Shell.LogInfo("Update耗时{0}", t.TotalMilliseconds);
            dateTime = DateTime.Now;
        }
        #region
        /// <summary>
        /// Puts all eight env lights into their on state: both outposts, both airports, and silo
        /// and base orders with state 1 for each team.
        /// </summary>
        public void SetEnvBright()
        {
            lm.outpost1.SetState(typeof(OutpostStateOn));
            lm.outpost2.SetState(typeof(OutpostStateOn));
            lm.airport1.SetState(typeof(AirportStateOn));
            lm.airport2.SetState(typeof(AirportStateOn));
            SetSiloOrder(1, 1);
            SetSiloOrder(2, 1);
            SetBaseOrder(1, 1);
            SetBaseOrder(2, 1);
        }
        public void SetEnvOff()
        {
            lm.outpost1.SetState(typeof(OutpostStateOff));
            lm.outpost2.SetState(typeof(OutpostStateOff));
            lm.airport1.SetState(typeof(AirportStateOff));
            lm.airport2.SetState(typeof(AirportStateOff));
            SetSiloOrder(1, 2);
            SetSiloOrder(2, 2);
            SetBaseOrder(1, 2);
            SetBaseOrder(2, 2);
        }
        /// <summary>
        /// Silo and base orders get state 1, not 3. Only the outposts and airports breathe, while
        /// silos and bases are set to the state GetStateStr names as on.
        /// </summary>
        public void SetEnvBreathe()
        {
            lm.outpost1.SetState(typeof(OutpostStateBreathe));
            lm.outpost2.SetState(typeof(OutpostStateBreathe));
            lm.airport1.SetState(typeof(AirportStateBreathe));
            lm.airport2.SetState(typeof(AirportStateBreathe));
            SetSiloOrder(1, 1);
            SetSiloOrder(2, 1);
            SetBaseOrder(1, 1);
            SetBaseOrder(2, 1);
        }
        /// <summary>
        /// Here silo and base do receive state 4, the same value GetStateStr names as blink.
        /// </summary>
        public void SetEnvBreatheQuick()
        {
            lm.outpost1.SetState(typeof(OutpostStateBlink));
            lm.outpost2.SetState(typeof(OutpostStateBlink));
            lm.airport1.SetState(typeof(AirportStateBlink));
            lm.airport2.SetState(typeof(AirportStateBlink));
            SetSiloOrder(1, 4);
            SetSiloOrder(2, 4);
            SetBaseOrder(1, 4);
            SetBaseOrder(2, 4);
        }
        #endregion

        //设置灯条状态
        LightBaseState m_curState = null;
        /// <summary>
        /// Keeps one active LightBaseState for all bars. If the requested type is already active,
        /// nothing happens. Otherwise the previous state is destroyed and a new instance of type is
        /// created with this manager passed to its constructor.
        /// </summary>
        public void SetState(Type type)
        {
            if (m_curState != null)
            {
                if (m_curState.GetType() == type)
                {
                    return;
                }
                ServiceObject.Destroy(m_curState);
            }
            // The type needs a constructor that accepts this LedBarManager. If the created object
            // is not a LightBaseState, the as-cast leaves m_curState null.
            m_curState = Activator.CreateInstance(type, this) as LightBaseState;
        }

        /// <summary>
        /// Same as SetState without the same-type check, so the current state is always destroyed
        /// and rebuilt.
        /// </summary>
        public void SetStateByForce(Type type)
        {
            if (m_curState != null)
                ServiceObject.Destroy(m_curState);
            m_curState = Activator.CreateInstance(type, this) as LightBaseState;
        }

        /// <summary>
        /// Records the state text on LEDManager for the team's base, then sends a GM command
        /// carrying the team and the numeric state. Any team other than 1 updates the team 2 field
        /// but is still sent with its own number.
        /// </summary>
        public void SetBaseOrder(int team, int state)
        {
            if(team == 1)
            {
                lm.base1status = GetStateStr(state);
            }
            else
            {
                lm.base2status = GetStateStr(state);
            }
            
            // Example: team 2 with state 6 formats to "-baselightled 2 6".
            SendGMOrder("-baselightled {0} {1}", team, state);
        }
        /// <summary>
        /// Same pattern as SetBaseOrder, using the silo status fields and the "-silolightledr"
        /// order; team 1, state 4 gives "-silolightledr 1 4".
        /// </summary>
        public void SetSiloOrder(int team, int state)
        {
            if (team == 1)
            {
                lm.silo1status = GetStateStr(state);
            }
            else
            {
                lm.silo2status = GetStateStr(state);
            }
            SendGMOrder("-silolightledr {0} {1}", team, state);
        }
        /// <summary>
        /// Maps the shared command numbers 1 to 10 to their display text. Any other value,
        /// including 0, gives an empty string.
        /// </summary>
        public string GetStateStr(int state)
        {
            string states = "";
            switch (state)
            {
                case 1:
                    states = "亮";
                    break;
                case 2:
                    states = "灭";
                    break;
                case 3:
                    states = "呼吸";
                    break;
                case 4:
                    states = "闪烁";
                    break;
                case 6:
                    states = "红";
                    break;
                case 7:
                    states = "蓝";
                    break;
                case 5:
                    states = "10s倒计时";
                    break;
                case 8:
                    states = "平局";
                    break;
                case 9:
                    states = "红色闪烁";
                    break;
                case 10:
                    states = "蓝色闪烁";
                    break;
                default:
                    states = "";
                    break;
            }
            return states;
        }

        /// <summary>
        /// Formats the order, copies its UTF-8 bytes into a new 128-byte buffer and posts it as a
        /// GMCommand proto to the network thread.
        /// </summary>
        public void SendGMOrder(string order, params Object[] args)
        {
            order = string.Format(order, args);
            var gmc = new GameMangerCommand();
            gmc.cmd = new byte[128];
            byte[] bytepwd = Encoding.UTF8.GetBytes(order);
            // Bytes after the encoded text stay zero. An order whose UTF-8 form is longer than 128
            // bytes throws IndexOutOfRangeException here.
            for (int i = 0; i < bytepwd.Length; ++i)
            {
                gmc.cmd[i] = bytepwd[i];
            }
            // len is the character count of order cast to a byte. The orders formatted in this
            // class contain only ASCII, so for them it equals the number of bytes copied.
            gmc.len = (byte)order.Length;

            var use = new SendProtoEvent(ProtoDef.GMCommand);
            use.proto = gmc;
            // Posting hands the proto to the network thread rather than sending from the caller's
            // thread. m_notifier must exist, so Start must have run.
            m_notifier.PostEvent((int)LogicThreadID.NETWORK_ID, use);

        }
    }

    /// <summary>
    /// Holds one colour both as separate bytes and as a packed uint, with alpha in the high byte
    /// followed by red, green and blue.
    /// </summary>
    public class LedColor
    {
        public uint color;
        public byte r = 0;
        public byte g = 0;
        public byte b = 0;
        public byte a = 0;
        public LedColor(int _r, int _g, int _b, int _a)
        {
            // The casts keep only the low 8 bits, so 300 becomes 44.
            r = (byte)_r;
            b = (byte)_b;
            g = (byte)_g;
            a = (byte)_a;
            // Example: r 255, g 16, b 0, a 128 packs to 0x80FF1000.
            color = ((uint)a << 24) + ((uint)r << 16) + ((uint)g << 8) + b;
        }
        /// <summary>
        /// Without an alpha argument, a stays 0 and the packed value has a zero high byte.
        /// </summary>
        public LedColor(int _r, int _g, int _b)
        {
            r = (byte)_r;
            b = (byte)_b;
            g = (byte)_g;
            color = ((uint)r << 16) + ((uint)g << 8) + b;
        }
        /// <summary>
        /// Reverses the packing: 0x80FF1000 gives a 128, r 255, g 16, b 0, and the value is kept
        /// unchanged in color.
        /// </summary>
        public LedColor(uint rgb)
        {
            a = (byte)(rgb >> 24);
            r = (byte)(rgb >> 16);
            g = (byte)(rgb >> 8);
            b = (byte)rgb;
            color = rgb;
        }
    }

}
