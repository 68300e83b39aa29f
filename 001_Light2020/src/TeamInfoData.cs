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
}
