/*
 * Holds the data that the game service's objects share for one match. The small classes declare
 * per-object fields that are mirrored over the network, each tagged ClientVar or SyncVar with a
 * Net_Attribute. DataManager is a single lazily created object that holds the robot table indexed
 * by user id, the two team records, match progress, the schedule and result statistics.
 * InitDataManager clears the results between matches and carries team identity over.
 * GetRobotDataIterator yields the populated match robots, either all of them or one team's.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using Google.Protobuf;
using System.Numerics;
using MySql.Data.MySqlClient;


public class RobotNetData:ReflectData
{
    /// <summary>
    /// Every field in this class carries the same ClientVar(Net_Attribute.Broadcast) tag. Positions
    /// are stored as three separate floats and rotations as four components (x, y, z, w).
    /// </summary>
    [ClientVar(Net_Attribute.Broadcast)] public float x;
    [ClientVar(Net_Attribute.Broadcast)] public float y;
    [ClientVar(Net_Attribute.Broadcast)] public float z;

    [ClientVar(Net_Attribute.Broadcast)] public float rx;
    [ClientVar(Net_Attribute.Broadcast)] public float ry;
    [ClientVar(Net_Attribute.Broadcast)] public float rz;
    [ClientVar(Net_Attribute.Broadcast)] public float rw;
    
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosX;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosY;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosZ;

    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotX;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotY;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotZ;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotW;


    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosX;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosY;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosZ;

    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotX;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotY;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotZ;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotW;

    //base
    [ClientVar(Net_Attribute.Broadcast)] public float brx;
    [ClientVar(Net_Attribute.Broadcast)] public float bry;
    [ClientVar(Net_Attribute.Broadcast)] public float brz;
    [ClientVar(Net_Attribute.Broadcast)] public float brw;

    //robot
    [ClientVar(Net_Attribute.Broadcast)] public float robotx;
    [ClientVar(Net_Attribute.Broadcast)] public float roboty;
    [ClientVar(Net_Attribute.Broadcast)] public float robotz;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotx;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRoty;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotz;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotw;

    [ClientVar(Net_Attribute.Broadcast)] public int curhp;
    [ClientVar(Net_Attribute.Broadcast)] public int maxhp;

    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetFL;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetFR;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetBL;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetBR;
}

public class BulletNetData:ReflectData
{

}

public class RuneNetData:ReflectData
{
    /// <summary>
    /// Unlike the robot and caisson data, these fields use SyncVar. The five arm bytes are separate
    /// fields, not an array.
    /// </summary>
    [SyncVar(Net_Attribute.Broadcast)] public short ctl_mode;		//符控制方式
	[SyncVar(Net_Attribute.Broadcast)] public short rotate_speed;		//符旋转速度
	[SyncVar(Net_Attribute.Broadcast)] public short pos_deg;			//符角度
	[SyncVar(Net_Attribute.Broadcast)] public byte arm0_light;			//0号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm1_light;			//1号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm2_light;			//2号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm3_light;			//3号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm4_light;			//4号臂的亮灯限位

    //大符转动速度弧度值字段
    [SyncVar(Net_Attribute.ClientOnly)]public float xRotationAngle;

}


public class SupplyNetData:ReflectData
{
    [SyncVar(Net_Attribute.Broadcast)] public byte totalBoxNum;
    [SyncVar(Net_Attribute.Broadcast)] public byte reloadEnable;
    [SyncVar(Net_Attribute.Broadcast)] public byte freedBoxNum;
    [SyncVar(Net_Attribute.Broadcast)] public byte exportState;
}

public class BaseStationNetData:ReflectData
{
    [SyncVar(Net_Attribute.Broadcast)] public byte baseStatus;
    [SyncVar(Net_Attribute.Broadcast)] public float baseHpPercent;
}

public class ElevatorNetData:ReflectData
{
    /// <summary>
    /// Nine lift bytes, each starting at 0.
    /// </summary>
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_0 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_1 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_2 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_3 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_4 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_5 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_6 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_7 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_8 = 0;
}

public class CaissonNetData:ReflectData
{
    /// <summary>
    /// Same ClientVar Broadcast layout as the robot's position and rotation: a three-float position
    /// plus a four-component rotation.
    /// </summary>
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_x;
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_y;
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_z;
    [ClientVar(Net_Attribute.Broadcast)] public float rx;
    [ClientVar(Net_Attribute.Broadcast)] public float ry;
    [ClientVar(Net_Attribute.Broadcast)] public float rz;
    [ClientVar(Net_Attribute.Broadcast)] public float rw;
}

/// <summary>
/// 数据中心: 一场比赛的机器人数据(按userid)、双方队伍数据(0红 1蓝)和比赛进程, 游戏服务的对象共同读写
/// </summary>
public class DataManager
{
    private static DataManager m_instance = null;
    /// <summary>
    /// Created on the first read. Every later read returns that same object, so all code using
    /// DataManager.Instance shares these fields.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new DataManager();
            return m_instance;
        }
    }

    /// <summary>
    /// The length comes from UserID.GROUPID and the array is indexed by user id. Slots stay null
    /// until a robot is stored, which GetRobotDataIterator checks for.
    /// </summary>
    public RobotData[] robots = new RobotData[UserID.GROUPID];
    /// <summary>
    /// Index 0 is the red team and index 1 the blue team; the constructor fills both.
    /// </summary>
    public TeamInfoData[] teamInfo = new TeamInfoData[2];

    public int GameMode;
    public GameStyle GameStyle;
    public bool isTestMode;

    //比赛进程
    public int progress;
    public bool isPaused;
    public float passTime;
    /// <summary>
    /// SendGameStatus and SendStuMissileStatus cast this to UInt16, which truncates to whole
    /// seconds, e.g. 179.6 goes out as 179.
    /// </summary>
    public float leftTime;
    public long game_id;
    public string gameStartTime;
    public int gameLast;                //比赛时长(秒)

    //赛程(来自赛事系统, 本地比赛时为默认值)
    public string stage = "Local";
    public int webID;
    public int currentRound = 1;
    public int totalRound = 3;
    public List<int> records = new List<int>();

    //比赛结果
    public int Winner;
    public string WinReason = "";
    public int winReasonID;
    public float icraScore;
    public int RedHits;
    public int BlueHits;
    public bool firstBlood;
    public List<int> economyMap = new List<int>();   //每秒红蓝双方总伤害之差

    public int redBaseShield;
    public int blueBaseShield;
    public float CourtYawOffset;
    public int weapfireID;
    public int damangeSourceID;

    /// <summary>
    /// Six slots, each null until it is assigned.
    /// </summary>
    public TechChanllengeStudentDataFromApp[] TechChanllengeStudentData = new TechChanllengeStudentDataFromApp[6];

    private DataManager()
    {
        // Team ids are one-based (red 1, blue 2). Both name fields start with the same default
        // label.
        for (int i = 0; i < teamInfo.Length; i++)
        {
            teamInfo[i] = new TeamInfoData();
            teamInfo[i].team_id = i + 1;
            teamInfo[i].team_name = teamInfo[i].college_name = i == 0 ? "红队" : "蓝队";
        }
    }

    /// <summary>
    /// 新一场比赛开始前清空上一场的结果和统计; 赛程、队伍名称、比分和在线的机器人保留
    /// </summary>
    public void InitDataManager()
    {
        // Progress, passTime, leftTime, game_id, the schedule fields and the base shield values
        // are left as they are.
        Winner = 0;
        WinReason = "";
        winReasonID = 0;
        icraScore = 0;
        RedHits = 0;
        BlueHits = 0;
        firstBlood = false;
        economyMap.Clear();
        gameLast = 0;
        for (int i = 0; i < teamInfo.Length; i++)
        {
            // Each record is replaced by a fresh TeamInfoData with only the fields below copied,
            // so every other field goes back to its default. Code that still holds the old object
            // keeps seeing the old values.
            TeamInfoData old = teamInfo[i];
            teamInfo[i] = new TeamInfoData();
            teamInfo[i].team_id = old.team_id;
            teamInfo[i].team_web_id = old.team_web_id;
            teamInfo[i].team_name = old.team_name;
            teamInfo[i].team_draw = old.team_draw;
            teamInfo[i].emblem = old.emblem;
            teamInfo[i].college_name = old.college_name;
            teamInfo[i].college_logo = old.college_logo;
            teamInfo[i].college_name_il8n = old.college_name_il8n;
            teamInfo[i].name_i18n = old.name_i18n;
            teamInfo[i].history_rank_remark_i18n = old.history_rank_remark_i18n;
            teamInfo[i].score = old.score;
        }
    }

    /// <summary>
    /// Shorthand for every team.
    /// </summary>
    public IEnumerable<RobotData> GetRobotDataIterator()
    {
        return GetRobotDataIterator(TeamID.All);
    }

    /// <summary>
    /// 比赛机器人(红1-11, 蓝101-111): 调用者按GetRobotIndexByID把它们排进22个位置, 兑换站等其他id没有位置
    /// </summary>
    public IEnumerable<RobotData> GetRobotDataIterator(TeamID team)
    {
        // The iterator body runs lazily each time the result is enumerated, so it reflects the
        // robot table at that moment, not at the call.
        foreach (RobotData robot in robots)
        {
            // The index round trip keeps only ids whose slot maps back to the same id. For
            // example, red 3 passes, while an id without a slot comes back different and is
            // skipped. TeamID.All skips the team test; otherwise teamId must equal the team cast
            // to byte.
            if (robot != null && UserIDConvertor.GetRobotIDByIndex(UserIDConvertor.GetRobotIndexByID(robot.id)) == robot.id
                && (team == TeamID.All || robot.teamId == (byte)team))
                yield return robot;
        }
    }
}
