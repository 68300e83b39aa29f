using System.Collections.Generic;

/// <summary>
/// Live per-robot record; the fields are public and written by other components.
/// </summary>
public class RobotData
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public int userid;

    /// <summary>
    /// 机器人id
    /// </summary>
    public int id;

    /// <summary>
    /// 机器人类型
    /// </summary>
    public int type;

    /// <summary>
    /// 性能体系
    /// </summary>
    public S2C_性能体系_Notify_数据 performance;

    /// <summary>
    /// 等级
    /// </summary>
    public int level;

    /// <summary>
    /// 警告信用值
    /// </summary>
    public int warningCredit;

    /// <summary>
    /// Rated health, paired with curhp.
    /// </summary>
    public int fixHp;

    /// <summary>
    /// 当前生命值
    /// </summary>
    public int curhp;

    /// <summary>
    /// 电压
    /// </summary>
    public float voltage;

    /// <summary>
    /// 电流
    /// </summary>
    public float current;

    /// <summary>
    /// 信号强度
    /// </summary>
    public byte rssi;

    /// <summary>
    /// cpuid
    /// </summary>
    public uint cpuID;

    /// <summary>
    /// 额定功率限制
    /// </summary>
    public float fixPower;

    /// <summary>
    /// 当前功率限制
    /// </summary>
    public float curPower;

    /// <summary>
    /// 当前功率
    /// </summary>
    public float cachePower;

    /// <summary>
    /// 当前功率缓冲上限
    /// </summary>
    public float cachePowerThreshlod;

    /// <summary>
    /// 射击速度上限
    /// </summary>
    public float fixSmallSpeed;

    /// <summary>
    /// 射击频率上限
    /// </summary>
    public float fixSmallFreq;

    /// <summary>
    /// 发射器上限冷却值
    /// </summary>
    public float fixSmallHeatEnergy;

    /// <summary>
    /// 冷却速度上限
    /// </summary>
    public float fixSmallHeatEnergyCoolRate;

    /// <summary>
    /// 射击速度上限
    /// </summary>
    public float fixBigSpeed;

    /// <summary>
    /// 射击频率上限
    /// </summary>
    public float fixBigFreq;

    /// <summary>
    /// 发射器上限冷却值
    /// </summary>
    public float fixBigHeatEnergy;

    /// <summary>
    /// 冷却速度上限
    /// </summary>
    public float fixBigHeatEnergyCoolRate;

    /// <summary>
    /// 击杀提供的经验
    /// </summary>
    public float expOffer;

    /// <summary>
    /// 升至下一级所需的经验
    /// </summary>
    public float fixExpUpgradeNeed;

    /// <summary>
    /// 当前经验
    /// </summary>
    public float curExp;

    /// <summary>
    /// 额定经验增益速度
    /// </summary>
    public float fixExpAddRate;

    /// <summary>
    /// 当前经验增益速度倍率
    /// </summary>
    public float curExpAddRate;

    /// <summary>
    /// 额定复活cd(秒)
    /// </summary>
    public int fixRebornCD;

    /// <summary>
    /// 当前复活cd(秒)
    /// </summary>
    public int curRebornCD;

    /// <summary>
    /// WIFI模块是否存在
    /// </summary>
    public bool wifiModule;

    /// <summary>
    /// RFID模块数量
    /// </summary>
    public byte rfidNum;
    /// <summary>
    /// RFID模块0状态
    /// </summary>
    public bool rfid0 = false;
    /// <summary>
    /// RFID模块1状态
    /// </summary>
    public bool rfid1 = false;
    /// <summary>
    /// 复活点RFID
    /// </summary>
    public bool RebornRFID = true;

    /// <summary>
    /// 返回增益BuffID列表
    /// </summary>
    public List<int> buffIdList = new List<int>();

    /// <summary>
    /// 扣血增益货币详情
    /// </summary>
    public hp_change_detail_val RTSHpChangeVal = new hp_change_detail_val();

    /// <summary>
    /// 血量模块数量
    /// </summary>
    public byte bloodNum;
    /// <summary>
    /// 血量模块0状态
    /// </summary>
    public bool blood0 = false;
    /// <summary>
    /// 血量模块1状态
    /// </summary>
    public bool blood1 = false;
    /// <summary>
    /// 血量模块2状态
    /// </summary>
    public bool blood2 = false;

    /// <summary>
    /// 射击检测模块数量
    /// </summary>
    public byte shooterDetectNum;
    /// <summary>
    /// 射击检测模块0状态
    /// </summary>
    public bool shooterDetect0 = false;
    /// <summary>
    /// 射击检测模块1状态
    /// </summary>
    public bool shooterDetect1 = false;
    /// <summary>
    /// 射击检测模块2状态
    /// </summary>
    public bool shooterDetect2 = false;

    /// <summary>
    /// 射击检测模块0状态
    /// </summary>
    public bool hasshooterDetect0 = false;
    /// <summary>
    /// 射击检测模块1状态
    /// </summary>
    public bool hasshooterDetect1 = false;
    /// <summary>
    /// 射击检测模块2状态
    /// </summary>
    public bool hasshooterDetect2 = false;

    /// <summary>
    /// 定位模块数量
    /// </summary>
    public byte uwbNum;
    /// <summary>
    /// 定位模块状态
    /// </summary>
    public bool uwb = false;

    /// <summary>
    /// 装甲数量
    /// </summary>
    public byte strikeNum;
    /// <summary>
    /// 装甲模块0状态
    /// </summary>
    public bool strike0 = false;
    /// <summary>
    /// 装甲模块1状态
    /// </summary>
    public bool strike1 = false;
    /// <summary>
    /// 装甲模块2状态
    /// </summary>
    public bool strike2 = false;
    /// <summary>
    /// 装甲模块3状态
    /// </summary>
    public bool strike3 = false;
    /// <summary>
    /// 装甲模块4状态
    /// </summary>
    public bool strike4 = false;
    /// <summary>
    /// 装甲模块5状态
    /// </summary>
    public bool strike5 = false;
    /// <summary>
    /// 装甲模块6状态
    /// </summary>
    public bool strike6 = false;
    /// <summary>
    /// 装甲模块7状态
    /// </summary>
    public bool strike7 = false;
    /// <summary>
    /// 装甲模块8状态
    /// </summary>
    public bool strike8 = false;
    /// <summary>
    /// 装甲模块9状态
    /// </summary>
    public bool strike9 = false;

    /// <summary>
    /// 电容数量
    /// </summary>
    public byte capNum;
    /// <summary>
    /// 电容模块状态
    /// </summary>
    public bool cap = false;

    /// <summary>
    /// 摄像头数量
    /// </summary>
    public byte cameraNum;
    /// <summary>
    /// 摄像头模块状态
    /// </summary>
    public bool camera = false;

    /// <summary>
    /// 定位模块X
    /// </summary>
    public float x;
    /// <summary>
    /// 定位模块Y
    /// </summary>
    public float y;
    /// <summary>
    /// 定位模块Z
    /// </summary>
    public float z;
    /// <summary>
    /// 指向
    /// </summary>
    public float compass;

    /// <summary>
    /// 启用基站数量
    /// </summary>
    public byte anchor_mask;
    /// <summary>
    /// 当前接入基站数量
    /// </summary>
    public byte wifi_en;

    /// <summary>
    /// 标识本血量发生变化时，ARES界面需要播放Buff动画， 在界面逻辑中更改值为false
    /// </summary>
    public bool bBuffModify = false; 

    /// <summary>
    /// 自定义数据1
    /// </summary>
    public float customData1;
    /// <summary>
    /// 自定义数据2
    /// </summary>
    public float customData2;
    /// <summary>
    /// 自定义数据3
    /// </summary>
    public float customData3;

    /// <summary>
    /// 机器人受到攻击的总伤害
    /// </summary>
    public int byAttackTotal;

    /// <summary>
    /// 击杀者id
    /// </summary>
    public byte murderId;

    /// <summary>
    /// 剩余复活时间计时器
    /// </summary>
    public float remaindReviveTime;

    /// <summary>
    /// 允许发射的数量
    /// </summary>
    public int hadbullet;

    /// <summary>
    /// 射击模块数据
    /// </summary>
    public BigShooterData[] bigShooters = new BigShooterData[1];

    /// <summary>
    /// 射击模块数据
    /// </summary>
    public SmallShooterData[] smallShooters = new SmallShooterData[2];

    /// <summary>
    /// Each reference-type member is allocated per instance, so robots never share these objects.
    /// </summary>
    public RobotStatus robotStatus = new RobotStatus();

    /// <summary>
    /// Eight buff slots; the elements start null and are never filled here.
    /// </summary>
    public BuffItem[] buffSlots = new BuffItem[8];

    /// <summary>
    /// A struct or reference field left at its default; it has no initializer.
    /// </summary>
    public vtm_speed_sync vtmData;
    public RobotModuleErrorInfo moduleInfo = new RobotModuleErrorInfo();
    /// <summary>
    /// 客户端状态数据
    /// </summary>
    public int clientStatusData = 2;

    /// <summary>
    /// Defaults to false on every new robot.
    /// </summary>
    public bool hasfeibobuff = false;

    /// <summary>
    /// Fills the shooter arrays so callers can index them without null checks; the sizes are 2
    /// small and 1 big.
    /// </summary>
    public RobotData()
    {
        for (int i = 0; i < smallShooters.Length; i++)
        {
            smallShooters[i] = new SmallShooterData();
        }
        for (int i = 0; i < bigShooters.Length; i++)
        {
            bigShooters[i] = new BigShooterData();
        }

    }
}
