/// <summary>
/// Holds one team's data. team_id is 1 for red and 2 for blue, and the warning counts are kept per
/// level.
/// </summary>
public class TeamInfoData
{
    public int team_id;          // 红1，蓝2
    public string team_name;     // 队伍名字
    public string team_draw;     // 队伍自定义标识图片
    public string emblem;        // 队伍机甲代表图
    public string college_name;  // 学校简称
    public string college_logo;  // 学校logo图
    public int score;            // 积分
    public int totalHP;          // 总装甲
    public int totalHurt;        // 总伤害
    public int currentHP;        // 当前生命值
    public int warning1Count;    // 一级警告
    public int warning2Count;    // 二级警告
    public int warning3Count;    // 三级警告
    public int warning4Count;    // 四级警告
    public int team_web_id;      // 赛事系统里的队伍ID
    public object college_name_il8n;        // 赛事系统的多语言名称(服务器的OB.Gi18n)
    public object name_i18n;
    public object history_rank_remark_i18n;
    public int killNum;          // 击杀
    public int deadNum;          // 阵亡
    public int assistNum;        // 助攻
    public int rebornNum;        // 复活
    public int shootNum;         // 发弹量
    public int smallNum;         // 小弹丸发弹量
    public int bigNum;           // 大弹丸发弹量
    public int smallRuneCount;   // 小能量机关激活次数
    public int bigRuneCount;     // 大能量机关激活次数
    public int m_金币;
    public int m_金币_累计消耗;
    public int m_金币_累计增加;
    public int m_exchange_coins; // 兑换矿石所得金币
    public int m_血包数量;
    public int m_中心增益点能量;
    public ushort smallBulletPenalty自动步兵;
    public float first_exchange_time;  // 第一次兑换矿石的比赛时间
    public int glod_mineral_cnt;       // 兑换的金矿数
    public int silver_mineral_cnt;     // 兑换的银矿数
}
