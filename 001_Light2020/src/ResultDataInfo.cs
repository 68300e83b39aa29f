using System.Runtime.InteropServices;

/// <summary>
/// Field order and Pack = 1 define the wire layout. Reordering or resizing any field shifts every
/// later offset.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ResultDataInfo
{
    public long GameID;//unix timestamp as unique ID 
    public byte gameOverReasonID;// 比赛结束原因 ID， 1为学校数量限制
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=512)]
    public byte[] gameOverReason;//比赛结束原因，不超过 256个汉字  --- 540 字节

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public byte[] startTime;//注意：由 uint8_t* 改为 uint8_t[64]
    public int durationTime;//比赛持续时间 比赛进行时长，不包含比赛开始前的 倒计时时间， 单位：秒 --- 58 字节

    /// <summary>
    /// 0 is the revival match, 1 a single round robin, and 2 a double round robin.
    /// </summary>
    public byte gameOrder;//比赛的场次，0为复活赛 1为单循环赛 2为双循环赛
    public byte total_round;

    /// <summary>
    /// Exactly 7 ints in the order listed after this field.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
    public int[] records; // round_id, current_progress, control_cmd, kb_instruction_id, kb_execute_status, kb_instruction, kb_errmsg;

    public byte winner;//--- 38 字节

    public int ScoreRed;//这一轮游戏的得分：红方
    public int ScoreBlue;//这一轮游戏的得分:蓝方


    public int redCurrentHP;//剩余血量：红方(哨兵A)
    public int blueCurrentHP;//剩余血量：蓝方(哨兵A)


    public int redTotalHP;//总血量:红方
    public int blueTotalHP;//总血量:蓝方 --- 32 字节



    //红蓝双方 1 级、 2 级、 3 级警告的数量 
    //1 级警告包括：射速超出 40HZ/射击功率超出 120W/ 弹丸超出 100 个/底盘超功率/超冷却。

    //2 级警告包括：一级警告累计 3 次。
    //3 级包括：超高速度限制 20HZ，超高射击功率 225W
    public int redWarning1;   //32
    public int redWarning2;
    public int redWarning3;
    public int blueWarning1;   //40
    public int blueWarning2;
    public int blueWarning3;   // --- 24 字节


    public int redHits;
    public int blueHits;
    public int redRuneCount;    // 能量机关激活次数
    public int blueRuneCount;
    public int redKillCount;    // 击杀数
    public int blueKillCount;
    // --- 24 字节

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
    public RobotDataInfo[] RobotsInfo;
}
