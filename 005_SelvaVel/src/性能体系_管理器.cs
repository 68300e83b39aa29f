/*
 * Keeps, for every robot, a set of performance entries read from a config table (hp cap, chassis
 * power cap, barrel heat cap, heat cooling per second, launch speed cap) and copies them onto the
 * robot's live RobotData. Game-progress events drive the lifecycle: entries are reset to "初始设置" at
 * progress 1, applied to all robots shortly after progress 5, and match state is published to
 * Redis at the same time. Client requests, robot level-ups and resets each replace entries in
 * RobotData.m_性能体系数据, resend them with SyncTalentData, and then re-apply them with
 * TalentAffectRobot. m_factor scales every applied value except hp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

//性能体系：底盘+J星
public class 性能体系_管理器 : GameServiceObject
{
    /// <summary>
    /// Lazily created on first access to Instance; the private constructor leaves Instance as the
    /// only way to obtain the object.
    /// </summary>
    private static 性能体系_管理器 m_instance;
    public static 性能体系_管理器 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new 性能体系_管理器();
            }
            return m_instance;
        }
    }

    private 性能体系_管理器() {
    }

    /// <summary>
    /// -1 means idle. Progress 5 sets it to 0.001 so that on the next Update the entries are
    /// applied to every robot, after m_factor has already been set back to 1.
    /// </summary>
    float m_timer_delay_init = -1;
    /// <summary>
    /// -1 means idle. Progress 1 sets it to 0.1 seconds, and when it runs out Update sends the
    /// simulated default requests once.
    /// </summary>
    float m_timer_赛外天赋重置属性 = -1;
    /// <summary>
    /// Multiplies power, heat cap, cooling rate and launch speed when they are applied; hp is not
    /// scaled. It is 5 from progress 1 until progress 5 and 1 afterwards. For example, a config
    /// power cap of 60 gives fixPower 300 before the match starts and 60 after.
    /// </summary>
    float m_factor = 1;

    public override void Start()
    {
        // Progress changes drive the reset, apply and publish steps. Level-ups re-derive the
        // entries, and the client request below is routed to the handler that replaces one entry.
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
        AddEvent(EventDef.RobotUpdradeNotify, OnRobotUpgradeEvent);

        AddEvent(ProtoDef.C2S_性能体系_Req_设置底盘类型, On_C2S_性能体系_Req_设置性能类型);
    }

    public override void Update()
    {
        // Each timer counts down by frame time and fires only on the frame it crosses below zero.
        // After that it stays negative, so it does not fire again until a progress event re-arms
        // it.
        if (m_timer_delay_init >= 0)
        {
            m_timer_delay_init -= GameService.deltaTime;

            if (m_timer_delay_init < 0)
            {
                // This is the single point at which stored entries take effect for all robots at
                // match start. Robots with an empty entry dictionary are skipped inside
                // TalentAffectRobot.
                foreach (RobotData robot in DataManager.Instance.GetRobotDataIterator(TeamID.All))
                {
                    TalentAffectRobot(robot.id);
                }
            }
        }

        if(m_timer_赛外天赋重置属性 >= 0)
        {
            m_timer_赛外天赋重置属性 -= GameService.deltaTime;
            // When it fires, "维持原状" is sent for each listed client id and role name through
            // RFIDManager2020's simulated client request. The numbers and role names are passed
            // exactly as written.
            if (m_timer_赛外天赋重置属性 < 0)
            {
                //选中默认选项
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(41, "英雄", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(43, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(44, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(45, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(47, "哨兵", "维持原状", 0);

                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(51, "英雄", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(53, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(54, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(55, "步兵", "维持原状", 0);
                RFIDManager2020.Instance.func_设置步兵的性能类型_模拟客户端发包(57, "哨兵", "维持原状", 0);
            }
        }
    }

    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        if (ev.progress == 1)
        {
            // A match begins anew in the free stage (the server starts in it): every robot's
            // profile is reset here, and kept through self-check and battle.
            foreach (RobotData robot in DataManager.Instance.GetRobotDataIterator(TeamID.All))
                ResetTalentData(robot.id);
            // The default requests are deferred by 0.1 seconds rather than sent during this event,
            // so they run from Update after every robot has been reset.
            m_timer_赛外天赋重置属性 = 0.1f;
            // Values applied before the match are scaled by 5. Progress 5 restores 1 before the
            // delayed apply runs.
            m_factor = 5;
        }

        if (ev.progress == 5)
        {
            // Arms the one-frame delayed apply in Update. The publish branch further down also
            // runs for this progress value.
            m_timer_delay_init = 0.001f;
            m_factor = 1;
        }

        // Progress 2, 3 and 4 map to CountDown1, CountDown2 and CountDown3. Each publishes the
        // remaining time along with RobotManager's latest process data under "add_one".
        if (ev.progress == 2 || ev.progress == 3 || ev.progress == 4)
        {
            string game_state = "CountDown1";
            if (ev.progress == 3) game_state = "CountDown2";
            if (ev.progress == 4) game_state = "CountDown3";

            JObject json = new JObject();
            json["state"] = game_state;
            json["time_left"] = DataManager.Instance.leftTime;

            json["add_one"] = RobotManager.Instance.m_最近一次流程系统数据;

            //发往redis
            var ev1 = new RedisPublishEvent();
            ev1.channel_name = "match_info";
            ev1.data = JsonConvert.SerializeObject(json);
            // The JSON is encoded to gb2312 bytes and then Base64-encoded, so subscribers to
            // "match_info" must decode Base64 and then gb2312 to read it.
            ev1.data = Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(ev1.data)); //中文网址不能传，要base64编码
            PostEvent(0, ev1);
        }
        else if (ev.progress == 5)
        {
            // Match start publishes "GameStart" with a null "add_one" and logs both teams' college
            // and team names, taken from teamInfo[0] and teamInfo[1].
            JObject json = new JObject();
            json["state"] = "GameStart";
            json["time_left"] = DataManager.Instance.leftTime;
            json["add_one"] = null;

            //发往redis
            var ev1 = new RedisPublishEvent();
            ev1.channel_name = "match_info";
            ev1.data = JsonConvert.SerializeObject(json);
            ev1.data = Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(ev1.data)); //中文网址不能传，要base64编码
            PostEvent(0, ev1);

            //发送信息至服务器
            string st_out = string.Format("开始比赛,{0},{1},{2},{3}", DataManager.Instance.teamInfo[0].college_name, 
                DataManager.Instance.teamInfo[0].team_name, 
                DataManager.Instance.teamInfo[1].college_name, 
                DataManager.Instance.teamInfo[1].team_name);
            Shell.LogInfo_Game(LogType.Log_GameProc, 998, st_out);
        }
        else if (ev.progress == 6)
        {
            // Match end mirrors the start branch, with "GameEnd" and a different log code.
            JObject json = new JObject();
            json["state"] = "GameEnd";
            json["time_left"] = DataManager.Instance.leftTime;
            json["add_one"] = null;

            //发往redis
            var ev1 = new RedisPublishEvent();
            ev1.channel_name = "match_info";
            ev1.data = JsonConvert.SerializeObject(json);
            ev1.data = Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(ev1.data)); //中文网址不能传，要base64编码
            PostEvent(0, ev1);

            //发送信息至服务器
            string st_out = string.Format("结束比赛,{0},{1},{2},{3}", DataManager.Instance.teamInfo[0].college_name,
                DataManager.Instance.teamInfo[0].team_name,
                DataManager.Instance.teamInfo[1].college_name,
                DataManager.Instance.teamInfo[1].team_name);
            Shell.LogInfo_Game(LogType.Log_GameProc, 999, st_out);
        }
    }

    /// <summary>
    /// Re-applies every stored entry of one robot to its live stats, passing each entry's type
    /// string and slot index to Talent2021. The slots follow the layout built by ResetTalentData:
    /// one role entry, two "17mm" entries, and one "42mm" entry for Hero only.
    /// </summary>
    public void TalentAffectRobot(int robotid)
    {
        RobotData data = DataManager.Instance.robots[robotid];
        Dictionary<string, List<性能体系_数据>> it = data.m_性能体系数据;
        // The dictionary stays empty until ResetTalentData has run for this robot, so nothing is
        // applied before the first progress-1 reset.
        if (it.Count == 0) return;

        // Robot types other than these four have no entries applied.
        if (data.type == (int)MechanismID.Infantry)
        {
            Talent2021(data.id, "步兵", it["步兵"][0].性能类型, 0);
            Talent2021(data.id, "17mm", it["17mm"][0].性能类型, 0);
            Talent2021(data.id, "17mm", it["17mm"][1].性能类型, 1);
        }
        else if (data.type == (int)MechanismID.Hero)
        {
            Talent2021(data.id, "英雄", it["英雄"][0].性能类型, 0);
            Talent2021(data.id, "42mm", it["42mm"][0].性能类型, 0);
            Talent2021(data.id, "17mm", it["17mm"][0].性能类型, 0);
            Talent2021(data.id, "17mm", it["17mm"][1].性能类型, 1);
        }
        else if (data.type == (int)MechanismID.Sentry)
        {
            Talent2021(data.id, "哨兵", it["哨兵"][0].性能类型, 0);
        }
        else if (data.type == (int)MechanismID.UAV)
        {
            Talent2021(data.id, "飞机", it["飞机"][0].性能类型, 0);
        }
    }

    /// <summary>
    /// On a level-up, each entry of an Infantry or Hero is re-read from the config at the robot's
    /// new level, then synced to clients and re-applied. Other robot types are left unchanged.
    /// </summary>
    void OnRobotUpgradeEvent(RobotUpgradeEvent ev)
    {
        int result = 1;
        try
        {
            // The event's userid is used directly as the robot id and is also passed to
            // SyncTalentData as the client id.
            int robotid = ev.userid;
            RobotData data = DataManager.Instance.robots[robotid];

            Dictionary<string, List<性能体系_数据>> it = data.m_性能体系数据;

            if (data.type == (int)MechanismID.Infantry)
            {
                it["步兵"][0] = TalentUpgrade("步兵", it["步兵"][0], data.level);
                it["17mm"][0] = TalentUpgrade("17mm", it["17mm"][0], data.level);
                it["17mm"][1] = TalentUpgrade("17mm", it["17mm"][1], data.level);

                SyncTalentData(ev.userid, robotid);
                TalentAffectRobot(robotid);
            }
            else if (data.type == (int)MechanismID.Hero)
            {
                it["英雄"][0] = TalentUpgrade("英雄", it["英雄"][0], data.level);
                it["42mm"][0] = TalentUpgrade("42mm", it["42mm"][0], data.level);
                it["17mm"][0] = TalentUpgrade("17mm", it["17mm"][0], data.level);
                it["17mm"][1] = TalentUpgrade("17mm", it["17mm"][1], data.level);

                SyncTalentData(ev.userid, robotid);
                TalentAffectRobot(robotid);
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            if (result != 1)
            {
                Shell.LogError_Debug(LogType.Log_Other, 0, "OnRobotUpgradeEvent error {0}", result);
            }
        }
    }

    /// <summary>
    /// Returns the entry re-read from the config table at the given level. An entry still on
    /// "初始设置", or a level above 3, keeps the existing entry. For example, an entry of some chosen
    /// type at level 1 becomes that type's level-2 row when level is 2.
    /// </summary>
    性能体系_数据 TalentUpgrade(string 目标类型, 性能体系_数据 item ,int level)
    {
        if (item.性能类型 == "初始设置") return item;
        if (level > 3) return item;
        return GetTalentData(目标类型, item.性能类型, level);
    }

    //步兵血量上限、底盘功率上限
    void Talent2021_Role(int robotid, 性能体系_数据 item)
    {
        // Only an increase in the hp cap is added to current hp. Example: a cap of 200 raised to
        // 250 with curhp 120 gives dh 50 and curhp 170. Lowering 250 to 200 gives dh 0 and leaves
        // curhp unchanged, apart from the clamp.
        int 健康度上限 = item.血量上限;
        RobotData data = DataManager.Instance.robots[robotid];
        int dh = 健康度上限 - data.fixHp;
        if (dh < 0)
        {
            dh = 0;
        }
        data.fixHp = 健康度上限;
        // During progress 5, only a robot whose state machine reports SURVIVALSTATE gains hp or is
        // clamped. Outside progress 5, every robot is adjusted.
        if (DataManager.Instance.progress == 5)
        {
            if (data.m_robotStateMachine.SURVIVALSTATE)
            {
                data.curhp += dh;
                if (data.curhp > data.fixHp) data.curhp = data.fixHp;
            }
        }
        else
        {
            data.curhp += dh;
            if (data.curhp > data.fixHp) data.curhp = data.fixHp;
        }

        // The new fixHp and fixPower only reach clients through the base sync sent just below.
        data.fixPower = item.底盘功率上限 * m_factor;

        //以通知服务器的方式通知客户端  自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    //步兵英雄天赋设置
    void Talent2021_INFANTRY(int robotid)
    {
        // Infantry, Hero, Sentry and UAV each apply their role entry through Talent2021_Role.
        // Sentry and UAV also feed that same role entry into their shooter settings.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 role_item = data.m_性能体系数据["步兵"][0];
        Talent2021_Role(robotid, role_item);
    }

    void Talent2021_HERO(int robotid)
    {
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 role_item = data.m_性能体系数据["英雄"][0];
        Talent2021_Role(robotid, role_item);
    }

    void Talent2021_GUARD(int robotid)
    {
        // A Sentry uses its single role entry for the big shooter and for both small shooters. Its
        // "17mm" entries are not read here.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 role_item = data.m_性能体系数据["哨兵"][0];
        Talent2021_Role(robotid, role_item);
        Talent2021_GUARD_Weapon1(robotid, role_item);
        Talent2021_GUARD_Weapon2(robotid, role_item);
    }

    void Talent2021_AIRPLANE(int robotid)
    {
        // A UAV uses its role entry for both small shooters, splitting them between the Weapon1
        // and Weapon2 helpers.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 role_item = data.m_性能体系数据["飞机"][0];
        Talent2021_Role(robotid, role_item);
        Talent2021_AIRPLANE_Weapon1(robotid, role_item);
        Talent2021_AIRPLANE_Weapon2(robotid, role_item);
    }

    void Talent2021_INFANTRY_Affect_Weapon(int robotid)
    {
        // Runs after either "17mm" slot is applied. With the role type "平衡底盘", it rewrites both
        // small shooters' cooling rates from their own slots, because each weapon helper sets only
        // one shooter. It also sets the armor count to 2.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 role_item = data.m_性能体系数据["步兵"][0];
        性能体系_数据 weapon1_item = data.m_性能体系数据["17mm"][0];
        性能体系_数据 weapon2_item = data.m_性能体系数据["17mm"][1];
        if (role_item.性能类型 == "平衡底盘")
        {
            data.smallShooters[0].fixSmallHeatEnergyCoolRate = weapon1_item.枪口热量每秒冷却值 * m_factor;
            data.smallShooters[0].curSmallHeatEnergyCoolRate = weapon1_item.枪口热量每秒冷却值 * m_factor;

            data.smallShooters[1].fixSmallHeatEnergyCoolRate = weapon2_item.枪口热量每秒冷却值 * m_factor;
            data.smallShooters[1].curSmallHeatEnergyCoolRate = weapon2_item.枪口热量每秒冷却值 * m_factor;

            //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
            ServerClientManager.Instance.SendServerBaseSyncData(195);

            // Under "平衡底盘" the armor count is fixed at 2. Any other role type restores the
            // Infantry config's combined count of small and big armor.
            data.amorNum = 2;
        }
        else
        {
            data.amorNum = (byte)(RobotsConfig.GetRobotModuleNumConfig((int)MechanismID.Infantry).smallAmorNum + RobotsConfig.GetRobotModuleNumConfig((int)MechanismID.Infantry).bigAmorNum);
        }
        // Sent on every call of this method, whichever branch ran.
        RobotManager.Instance.SendConfigTabChangeXingneng(robotid, 1);
    }

    void Talent2021_INFANTRY_Weapon1(int robotid)
    {
        // The Infantry "17mm" slot 0 drives small shooter 0 and slot 1 drives small shooter 1.
        // Fixed and current cooling are both set, so the new rate takes effect at once instead of
        // waiting for a later refresh.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 weapon_item = data.m_性能体系数据["17mm"][0];

        data.smallShooters[0].fixSmallHeatEnergy = weapon_item.枪口热量上限 * m_factor;
        data.smallShooters[0].fixSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].curSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].fixSmallSpeed = weapon_item.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_INFANTRY_Weapon2(int robotid)
    {
        // This is the slot-1 counterpart of Weapon1, writing small shooter 1.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 weapon_item = data.m_性能体系数据["17mm"][1];

        data.smallShooters[1].fixSmallHeatEnergy = weapon_item.枪口热量上限 * m_factor;
        data.smallShooters[1].fixSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].curSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].fixSmallSpeed = weapon_item.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_HERO_Weapon1(int robotid)
    {
        // The Hero's "42mm" slot 0 drives big shooter 0, scaled by m_factor like the other weapon
        // values.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 weapon_item = data.m_性能体系数据["42mm"][0];

        data.bigShooters[0].fixBigHeatEnergy = weapon_item.枪口热量上限 * m_factor;
        data.bigShooters[0].fixBigHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.bigShooters[0].curBigHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.bigShooters[0].fixBigSpeed = weapon_item.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_HERO_Weapon2(int robotid)
    {
        // Whatever index Talent2021 receives, this reads "17mm" slot 1 and writes it to both small
        // shooters. The Hero's "17mm" slot 0 therefore never changes its stats.
        RobotData data = DataManager.Instance.robots[robotid];
        性能体系_数据 weapon_item = data.m_性能体系数据["17mm"][1];

        data.smallShooters[0].fixSmallHeatEnergy = weapon_item.枪口热量上限 * m_factor;
        data.smallShooters[0].fixSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].curSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].fixSmallSpeed = weapon_item.射击初速度上限 * m_factor;

        data.smallShooters[1].fixSmallHeatEnergy = weapon_item.枪口热量上限 * m_factor;
        data.smallShooters[1].fixSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].curSmallHeatEnergyCoolRate = weapon_item.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].fixSmallSpeed = weapon_item.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_GUARD_Weapon1(int robotid, 性能体系_数据 主武器天赋)
    {
        // Takes the entry as a parameter instead of reading the dictionary, because the caller
        // passes the Sentry's role entry.
        RobotData data = DataManager.Instance.robots[robotid];

        data.bigShooters[0].fixBigHeatEnergy = 主武器天赋.枪口热量上限 * m_factor;
        data.bigShooters[0].fixBigHeatEnergyCoolRate = 主武器天赋.枪口热量每秒冷却值 * m_factor;
        data.bigShooters[0].curBigHeatEnergyCoolRate = 主武器天赋.枪口热量每秒冷却值 * m_factor;
        data.bigShooters[0].fixBigSpeed = 主武器天赋.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_GUARD_Weapon2(int robotid, 性能体系_数据 副武器天赋)
    {
        // Both small shooters receive identical values from the one entry passed in.
        RobotData data = DataManager.Instance.robots[robotid];

        data.smallShooters[0].fixSmallHeatEnergy = 副武器天赋.枪口热量上限 * m_factor;
        data.smallShooters[0].fixSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].curSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].fixSmallSpeed = 副武器天赋.射击初速度上限 * m_factor;

        data.smallShooters[1].fixSmallHeatEnergy = 副武器天赋.枪口热量上限 * m_factor;
        data.smallShooters[1].fixSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].curSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].fixSmallSpeed = 副武器天赋.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_AIRPLANE_Weapon1(int robotid, 性能体系_数据 主武器天赋)
    {
        // Sets only small shooter 0. Weapon2 sets shooter 1 from the same entry.
        RobotData data = DataManager.Instance.robots[robotid];
        data.smallShooters[0].fixSmallHeatEnergy = 主武器天赋.枪口热量上限 * m_factor;
        data.smallShooters[0].fixSmallHeatEnergyCoolRate = 主武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].curSmallHeatEnergyCoolRate = 主武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[0].fixSmallSpeed = 主武器天赋.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    void Talent2021_AIRPLANE_Weapon2(int robotid, 性能体系_数据 副武器天赋)
    {
        // This is the shooter-1 half of the UAV weapon settings.
        RobotData data = DataManager.Instance.robots[robotid];

        data.smallShooters[1].fixSmallHeatEnergy = 副武器天赋.枪口热量上限 * m_factor;
        data.smallShooters[1].fixSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].curSmallHeatEnergyCoolRate = 副武器天赋.枪口热量每秒冷却值 * m_factor;
        data.smallShooters[1].fixSmallSpeed = 副武器天赋.射击初速度上限 * m_factor;

        //以通知服务器的方式通知客户端 自定义血量、功率、热量上限
        ServerClientManager.Instance.SendServerBaseSyncData(195);
    }

    /// <summary>
    /// Routes one entry to the matching apply method, using the robot's type and the target string.
    /// A target that does not belong to the robot's type does nothing. For Sentry and UAV, the role
    /// is applied only while 性能类型 is "初始设置".
    /// </summary>
    void Talent2021(int robotid, string 目标类型, string 性能类型, int index)
    {
        int result = 1;
        try
        {
            RobotData data = DataManager.Instance.robots[robotid];

            if (data.type == (int)MechanismID.Infantry)
            {
                if (目标类型 == "步兵")
                {
                    Talent2021_INFANTRY(robotid);
                }
                else if (目标类型 == "17mm")
                {
                    // Index 0 selects small shooter 0 and any other index selects shooter 1. Both
                    // paths then run the role-dependent pass, so a "平衡底盘" role can override the
                    // value just written.
                    if (index == 0)
                    {
                        Talent2021_INFANTRY_Weapon1(robotid);
                    }
                    else
                    {
                        Talent2021_INFANTRY_Weapon2(robotid);
                    }

                    Talent2021_INFANTRY_Affect_Weapon(robotid);
                }
            }
            else if (data.type == (int)MechanismID.Hero)
            {
                if (目标类型 == "英雄")
                {
                    Talent2021_HERO(robotid);
                }
                else if (目标类型 == "42mm")
                {
                    Talent2021_HERO_Weapon1(robotid);
                }
                else if (目标类型 == "17mm")
                {
                    Talent2021_HERO_Weapon2(robotid);
                }
            }
            else if (data.type == (int)MechanismID.Sentry)
            {
                if (目标类型 == "哨兵")
                {
                    // For Sentry and UAV, any other 性能类型 leaves the robot's current stats
                    // untouched.
                    if (性能类型 == "初始设置")
                    {
                        Talent2021_GUARD(robotid);
                    }
                }
            }
            else if (data.type == (int)MechanismID.UAV)
            {
                if (目标类型 == "飞机")
                {
                    if (性能类型 == "初始设置")
                    {
                        Talent2021_AIRPLANE(robotid);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        finally
        {
            if (result != 1)
            {
                Shell.LogError_Debug(LogType.Log_Other, 0, "Talent2021 error {0}", result);
            }
        }
    }

    //将天赋数据 同步客户端
    public void SyncTalentData(int clientid, int robotid)
    {
        int result = 1;
        try
        {
            // Client ids outside 41..56 get no notification at all, including any id that maps to
            // no client.
            if (clientid < 41 || clientid > 56) return;
    
            RobotData data = DataManager.Instance.robots[robotid];
            Dictionary<string, List<性能体系_数据>> it = data.m_性能体系数据;
    
            S2C_性能体系_Notify_数据 notify;
            notify = default;
            // The notification always carries three slots. For robot types without a branch here,
            // such as UAV, the slots stay at their default values.
            notify.data = new 性能体系_数据[3];
            notify.clientid = (byte)clientid;
    
            if (data.type == (int)MechanismID.Infantry)
            {
                notify.data[0] = it["步兵"][0];
                notify.data[1] = it["17mm"][0];
                notify.data[2] = it["17mm"][1];
            }
            else if (data.type == (int)MechanismID.Hero)
            {
                notify.data[0] = it["英雄"][0];
                notify.data[1] = it["42mm"][0];
                notify.data[2] = it["17mm"][1]; //英雄的天赋里没有机关枪 索引1对应枪口热量等设置
            }   
            else if (data.type == (int)MechanismID.Sentry)
            {
                notify.data[0] = it["哨兵"][0];
                notify.data[1] = it["17mm"][0];
                notify.data[2] = it["17mm"][1];
            }


            // A null type string is sent as "". Any other type string is sent as Base64 of its
            // gb2312 bytes, matching how the request handler decodes what clients send back.
            for (int i = 0; i < 3; i++)
            {
                if (notify.data[i].性能类型 == null)
                {
                    notify.data[i].性能类型 = "";
                }
                else
                {
                    notify.data[i].性能类型 = Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(notify.data[i].性能类型)); //中文网址不能传，要base64编码
                }
            }

            PostProto(ProtoDef.S2C_性能体系_Notify_数据, notify, UserID.CLIENTS_ALL);
        }
        catch(Exception)
        {
        }
        finally
        {
            if (result != 1)
            {
                Shell.LogError_Debug(LogType.Log_Other, 0, "SyncTalentData error {0}", result);
            }
        }
    }

    /// <summary>
    /// Sends each Infantry, Hero and Sentry robot's three slots to ServerUI, tagged with the client
    /// id mapped from that robot. A failure on one robot moves on to the next robot.
    /// </summary>
    public void SyncAllRobotsTalentDataToServerUI()
    {
        foreach (RobotData robot in DataManager.Instance.GetRobotDataIterator(TeamID.All))
        {
            try
            {
                RobotData data = DataManager.Instance.robots[robot.id];

                // Only these three types have the three-slot layout the notification expects, so
                // all other robots are skipped.
                if(data.type != (int)MechanismID.Infantry && 
                    data.type != (int)MechanismID.Hero && 
                    data.type != (int)MechanismID.Sentry)
                {
                    continue;
                }

                Dictionary<string, List<性能体系_数据>> it = data.m_性能体系数据;

                S2C_性能体系_Notify_数据 notify;
                notify = default;
                notify.data = new 性能体系_数据[3];
                notify.clientid = (byte)ServerClientManager.Instance.GetClientIDbyRobotID(robot.id);

                if (data.type == (int)MechanismID.Infantry)
                {
                    notify.data[0] = it["步兵"][0];
                    notify.data[1] = it["17mm"][0];
                    notify.data[2] = it["17mm"][1];
                }
                else if (data.type == (int)MechanismID.Hero)
                {
                    notify.data[0] = it["英雄"][0];
                    notify.data[1] = it["42mm"][0];
                    notify.data[2] = it["17mm"][1]; //英雄的天赋里没有机关枪 索引1对应枪口热量等设置
                }
                else if (data.type == (int)MechanismID.Sentry)
                {
                    notify.data[0] = it["哨兵"][0];
                    notify.data[1] = it["17mm"][0];
                    notify.data[2] = it["17mm"][1];
                }

                for (int i = 0; i < 3; i++)
                {
                    if (notify.data[i].性能类型 == null)
                    {
                        notify.data[i].性能类型 = "";
                    }
                    else
                    {
                        notify.data[i].性能类型 = Convert.ToBase64String(Encoding.GetEncoding("gb2312").GetBytes(notify.data[i].性能类型)); //中文网址不能传，要base64编码
                    }
                }

                PostProto(ProtoDef.S2C_性能体系_Notify_数据, notify, UserID.ServerUI);
            }
            catch (Exception)
            {
                continue;
            }
        }
    }

    //比赛开始前重置天赋 并且同步客户端
    public void ResetTalentData(int robotid)
    {
        RobotData data = DataManager.Instance.robots[robotid];
        // Clearing first makes a reset repeatable. All six keys are then re-added, so the request
        // handler's key check passes for every key, even those this robot type never fills.
        data.m_性能体系数据.Clear();
        data.m_性能体系数据.Add("步兵", new List<性能体系_数据>());
        data.m_性能体系数据.Add("英雄", new List<性能体系_数据>());
        data.m_性能体系数据.Add("哨兵", new List<性能体系_数据>());
        data.m_性能体系数据.Add("飞机", new List<性能体系_数据>());
        data.m_性能体系数据.Add("17mm", new List<性能体系_数据>());
        data.m_性能体系数据.Add("42mm", new List<性能体系_数据>());
        // Each type fills its role key with one level-1 "初始设置" entry and gets two "17mm" slots, so
        // indexes 0 and 1 are valid. Hero gets an additional "42mm" slot.
        if (data.type == (int)MechanismID.Infantry)
        {
            data.m_性能体系数据["步兵"].Add(GetTalentData("步兵", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
        }
        else if (data.type == (int)MechanismID.Hero)
        {
            data.m_性能体系数据["英雄"].Add(GetTalentData("英雄", "初始设置", 1));
            data.m_性能体系数据["42mm"].Add(GetTalentData("42mm", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
        }
        else if (data.type == (int)MechanismID.Sentry)
        {
            data.m_性能体系数据["哨兵"].Add(GetTalentData("哨兵", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
        }
        else if (data.type == (int)MechanismID.UAV)
        {
            data.m_性能体系数据["飞机"].Add(GetTalentData("飞机", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
            data.m_性能体系数据["17mm"].Add(GetTalentData("17mm", "初始设置", 1));
        }
        // Stats are not applied here. They are applied later, through the delayed apply or a
        // request.
        SyncTalentData(ServerClientManager.Instance.GetClientIDbyRobotID(robotid), robotid);
    }

    /// <summary>
    /// Looks up the config row keyed by target type, performance type and level, and copies its
    /// seven fields into a new entry. Each stored entry is therefore its own object, not the
    /// table's row.
    /// </summary>
    public 性能体系_数据 GetTalentData(string type1, string type2, int level)
    {
        性能体系_配置项 item = 性能体系_配置表.GetItem(type1, type2, level);
        return new 性能体系_数据()
        {
            性能类型 = item.Data.性能类型,
            性能等级 = item.Data.性能等级,
            血量上限 = item.Data.血量上限,
            底盘功率上限 = item.Data.底盘功率上限,
            枪口热量上限 = item.Data.枪口热量上限,
            枪口热量每秒冷却值 = item.Data.枪口热量每秒冷却值,
            射击初速度上限 = item.Data.射击初速度上限
        };
    }

    ////////////////////////////////
    public void On_C2S_性能体系_Req_设置性能类型(RecvProtoEvent ev)
    {
        int result = 1;
        try
        {
            // Requesters outside 41..57 are rejected with result 0. The ack in finally still goes
            // back to them.
            if (ev.userid < 41 || ev.userid > 57)
            {
                result = 0;
                return;
            }

            int robotid = ServerClientManager.Instance.GetRobotIDbyClientID(ev.userid);

            C2S_性能体系_Req_设置性能类型 req = (C2S_性能体系_Req_设置性能类型)ev.proto;

            // Both strings arrive as Base64 of gb2312 bytes. Encoding mirrors SyncTalentData, so a
            // value read from a notification can be sent back unchanged.
            req.目标类型 = Encoding.GetEncoding("gb2312").GetString(Convert.FromBase64String(req.目标类型));
            req.性能类型 = Encoding.GetEncoding("gb2312").GetString(Convert.FromBase64String(req.性能类型));

            // "未设置" from a client is treated as the initial setting.
            if (req.性能类型 == "未设置")
            {
                req.性能类型 = "初始设置";
            }

            Dictionary<string, List<性能体系_数据>> it = DataManager.Instance.robots[robotid].m_性能体系数据;
            // An unknown target key returns -1. The keys come from ResetTalentData, so before the
            // first reset every target is unknown.
            if (it.ContainsKey(req.目标类型) == false)
            {
                result = -1;
                return;
            }
            
            int index = 0;
            // Only 是否设置副武器 == 1 selects slot 1. Any other value selects slot 0.
            if (req.是否设置副武器 == 1) index = 1;
            性能体系_数据 old = it[req.目标类型][index];

            // During progress 5, a change is allowed once per robot level. Re-selecting the
            // initial setting over the initial setting returns -2. Changing an entry already at
            // the robot's level returns -3. Example: at robot level 2, an entry still at level 1
            // is accepted and stored at level 2, and a second request at level 2 is refused with
            // -3.
            if (DataManager.Instance.progress == 5)
            {
                if (old.性能类型 == "初始设置")
                {
                    if (req.性能类型 == "初始设置")
                    {
                        result = -2;
                        return;
                    }
                }
                else 
                {
                    if (old.性能等级 == DataManager.Instance.robots[robotid].level)
                    {
                        result = -3;
                        return;
                    }
                }

                // The stored level follows the robot's level only during progress 5. Outside it,
                // the new type is read at the old entry's level.
                old.性能等级 = DataManager.Instance.robots[robotid].level;
            }

            // The whole slot is replaced by a fresh config row, so every value in it comes from
            // the new type and level.
            it[req.目标类型][index] = Instance.GetTalentData(req.目标类型, req.性能类型, old.性能等级);

            // Sync comes before apply, and the requester's client id is used for the notification.
            Instance.SyncTalentData(ev.userid, robotid);
            Instance.TalentAffectRobot(robotid);

            Shell.LogInfo_Game(LogType.Log_Robot, ev.userid, "机器人{0}设置性能体系 目标类型:{1} 性能类型:{2} 性能等级:{3}", ev.userid, req.目标类型, req.性能类型, old.性能等级);
        }
        catch (Exception)
        {

        }
        finally
        {
            //返回请求结果
            S2C_性能体系_Ack_设置性能类型 ack;
            // Because this runs in finally, every path that enters the try, including early
            // returns, sends the ack with the last result: 1 on success, or 0, -1, -2 or -3 for
            // the rejections above.
            ack = default;
            ack.result = result;
            PostProto(ProtoDef.S2C_性能体系_Ack_设置底盘类型, ack, ev.userid);

            if (result != 1)
            {
                Shell.LogError_Debug(LogType.Log_Other, 0, "On_C2S_性能体系_Req_设置性能类型 error {0}", result);
            }
        }
    }
}
