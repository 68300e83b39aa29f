/*
 * Shared state and sync types: colour and progress parameters, competition result and energy
 * records, a judge message buffer, and the per-robot first and sync records. Every type marked
 * with Pack = 1 has a fixed byte layout set by its field order, so adding, removing or reordering
 * a field changes the layout of every such struct. RobotSyncData is the largest and bundles
 * electrical, weapon, sensor, position, damage, buff and scoring data into one record.
 */
namespace Light2020
{
    using System.Windows.Controls;
    using System.Runtime.InteropServices;

    /*******状态信息结构体****/
#region robotStatus
    public struct RGB_Param
    {
        public byte Red;
        public byte Green;
        public byte Blue;
    }

    public struct Percent_Param
    {
        public RGB_Param RGB;
        /// <summary>
        /// A long, so with default alignment it may be preceded by padding after the three-byte
        /// colour.
        /// </summary>
        public long last_time;
        public int percent;
        public int time;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ICRAResultSync
    {
        /// <summary>
        /// With the default ANSI charset this is 32 bytes inline, and the terminating null takes
        /// one, so at most 31 characters survive marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string teamName;
        public int round;
        public int blueTeamDamage;
        public int gameLeftTime;
        public int redTeamDamage;
        public int attendRobotNumber;
        /// <summary>
        /// With the 32-byte name and five ints, the score float brings the record to 56 bytes.
        /// </summary>
        public float score;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IslandEnergyData
    {
        /// <summary>
        /// Five floats, so the record is 20 bytes.
        /// </summary>
        public float islandDisbleTime;
        public float red_tempEnergy;
        public float blue_tempEnergy;
        public float red_cacheEnergy;
        public float blue_cacheEnergy;
    };

    /*******裁判系统判定通知结构体****/
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct JudgeMessage
    {
        /// <summary>
        /// Fixed 256-byte buffer; the array must hold at least that many elements when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] message;
    };

    /*******机器人信息结构体****/
    /// <summary>
    /// 机器人数据FirstData,非冗余数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotFirstData
    {
        /// <summary>
        /// Holds only the user id, two bytes.
        /// </summary>
        public ushort userid;
    }

    /// <summary>
    /// 机器人数据SyncData,可冗余数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotSyncData
    {
        /// <summary>
        /// A ushort HP caps at 65535, whereas RobotDataInfo keeps HP as an int.
        /// </summary>
        public ushort userid;               //唯一ID
        public ushort curhp;                //当前血量
        public float voltage;               //电压
        public float current;               //电流
        public byte rssi;                   //信号强度
        public float curPower;              //当前功率
        public byte warningCredit;          //预警信用点
        public float cachePower;            //当前可用缓冲功率
        public float curSmallSpeed1;        //当前小枪1弹速 
        public float curSmallFreq1;         //当前小枪1射频 
        public float curSmallHeatEnergy1;   //当前小枪1枪口热量
        public float curSmallHeatEnergyCoolRate1;//当前小枪1枪口热量冷却速度
        public float curSmallSpeed2;        //当前小枪2弹速 
        public float curSmallFreq2;         //当前小枪2射频 
        public float curSmallHeatEnergy2;   //当前小枪2枪口热量
        public float curSmallHeatEnergyCoolRate2;//当前小枪2枪口热量冷却速度
        public float curBigSpeed;           //当前大炮弹速 
        public float curBigFreq;            //当前大炮射频 
        public float curBigHeatEnergy;      //当前大炮枪口热量
        public float curBigHeatEnergyCoolRate;//当前大炮枪口热量冷却速度
        public float curExp;              //当前自身经验值
        public int byAttackTotal;           //被攻击累计次数
        public byte murderId;               //最近一次击杀本机器人的机器人序号
        public int smallBulletsShootCnt;    //小枪发射计数
        public int bigBulletsShootCnt;      //大炮发射计数
        public int hadBullet;               //已有子弹
        public bool power;                  //底盘通电情况

        /// <summary>
        /// Each sensor group below is a count byte followed by a fixed set of flags, so the layout
        /// stays the same whatever the count says.
        /// </summary>
        public byte rfidNum;                //底盘RFID个数
        public bool rfid0;                  //底盘RFID0的状态
        public bool rfid1;                  //底盘RFID1的状态

        public byte bloodNum;               //装甲板个数
        public bool blood0;                 //装甲板0的状态
        public bool blood1;                 //装甲板1的状态
        public bool blood2;                 //装甲板2的状态

        public byte shooterDetectNum;       //光电门个数
        public bool shooterDetect0;         //光电门0的状态
        public bool shooterDetect1;         //光电门1的状态
        public bool shooterDetect2;         //光电门2的状态
        public bool hasshooterDetect0;      //是否有光电门0
        public bool hasshooterDetect1;      //是否有光电门1
        public bool hasshooterDetect2;      //是否有光电门2

        public byte uwbNum;                 //UWB个数
        public bool uwb;                    //UWB状态

        /// <summary>
        /// Ten strike flags follow this count, more than any other group here.
        /// </summary>
        public byte strikeNum;              //击打检测个数
        public bool strike0;               //击打检测0的状态
        public bool strike1;               //击打检测1的状态
        public bool strike2;               //击打检测2的状态
        public bool strike3;               //击打检测3的状态
        public bool strike4;               //击打检测4的状态
        public bool strike5;               //击打检测5的状态
        public bool strike6;               //击打检测6的状态
        public bool strike7;               //击打检测7的状态
        public bool strike8;               //击打检测8的状态
        public bool strike9;               //击打检测9的状态

        public byte cameraNum;              //相机标定个数
        public bool camera;                 //相机标定

        public byte capNum;                 //底盘电容个数
        public bool cap;                    //底盘电容

        public bool RebornRFID;             //重生RFID

        public float x;                     //x位置
        public float y;                     //y位置
        public float z;                     //z位置
        public float compass;               //指南针朝向
        public float coustomData1;  	    //自定义数据
        public float coustomData2;		    //自定义数据
        public float coustomData3;	  	    //自定义数据

        public byte mask;//底盘掩码

        /// <summary>
        /// Embedded inline, adding 52 bytes of per-cause damage amounts at this point in the
        /// record.
        /// </summary>
        public hp_change_detail_val rtsDmgData;

        public BuffSlot buffSlot;           //增益槽

        public float remaindReviveTime;		//重生剩余时间
        /// <summary>
        /// The total score and the three level fields that close the record are all ints.
        /// </summary>
        public int current_performance_point;//总性能分
        public int hpLevel;                     //血量成绩等级
        public int chassisPowerLevel;           //底盘功率成绩等级
        public int shootSpeedLevel;             //射击弹速成绩等级
    };
#endregion

}
