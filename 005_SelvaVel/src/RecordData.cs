/*
 * Holds all per-match recorded data: game info, robot status, warnings, supply, attack and damage
 * records, paired shots, deaths and kills, buffs, upgrades, results, hit rows, UWB positions and
 * an attack log. Construction calls Init, which gives every collection a new empty instance. Init
 * also creates an empty PairedShoot list for robot keys 1–11 and 101–111 in both paired-shot
 * dictionaries. Other code reads these lists directly, as DetectKiller does with atkSrcList and
 * dmgSrcList and DetectShooter with robotDmgSrcDic.
 */
using System.Collections.Generic;

public class RecordData
{
    /// <summary>
    /// 比赛数据
    /// </summary>
    public GameInfoData gameInfoData;//比赛基础数据的结构体的一对一对象
    /// <summary>
    /// 机器人内实体状态
    /// </summary>
    public List<RobotStatusData> robotStatusDataList;//存放机器人实体状态数据
    /// <summary>
    /// 比赛警告
    /// </summary>
    public List<WarningNotifyRecord> warningData;
    /// <summary>
    /// 补血点血量数据
    /// </summary>
    public List<SupplyRecord> supplyData;
    /// <summary>
    /// 攻击源数据
    /// </summary>
    public List<AttackSrcData> atkSrcList;
    /// <summary>
    /// 受击源数据
    /// </summary>
    public List<DamageSrcData> dmgSrcList;
    /// <summary>
    /// 存放弹丸击打配对数据
    /// </summary>
    public Dictionary<int, List<PairedShoot>> robotDmgSrcDic;

    /// <summary>
    /// Has the same keys as robotDmgSrcDic and is filled separately; Init creates both empty.
    /// </summary>
    public Dictionary<int, List<PairedShoot>> robotDmgSrcDicSnap;
    /// <summary>
    /// 击杀数据
    /// </summary>
    public List<RobotRobotDeadInfo> deadInfoList;
    public List<KillInfo> killInfoList;//存放击杀信息
    /// <summary>
    /// 增益点记录
    /// </summary>
    public List<RecordBuffInfo> RecordBuffInfoList;//存放增益点数据
    /// <summary>
    /// 存放升级数据
    /// </summary>
    public List<UpgradeInfo> UpgradeInfoList;
    /// <summary>
    /// 比赛OB结果数据
    /// </summary>
    public GameResultData resultData;//比赛结果数据的一对一对象
    /// <summary>
    /// Receives one HitSourceData row per paired shot from OBAnalysis.
    /// </summary>
    public List<HitSourceData> hitSourceData;
    /// <summary>
    /// 当前UWB信息
    /// </summary>
    public List<UWBPosData> m_uwbData;
    /// <summary>
    /// 攻击方日志记录
    /// </summary>
    public System.Collections.Concurrent.ConcurrentQueue<AttackDetectReport> attackLogData;
    /// <summary>
    /// 击打ID是否正确标识,包括误伤的
    /// hit_id + 1000 为true说明正确   
    /// hit_id + 2000 为true说明误伤     
    /// </summary>
    public Dictionary<int, bool> attackIdFlag;
    public RecordData()
    {
        Init();
    }
    /// <summary>
    /// Each call replaces every collection with a new one, so anything holding a reference to an
    /// old list keeps the old contents. attackLogData is a ConcurrentQueue, so it can be enqueued
    /// from several threads.
    /// </summary>
    public void Init()
    {
        atkSrcList = new List<AttackSrcData>();
        dmgSrcList = new List<DamageSrcData>();
        gameInfoData = new GameInfoData();
        robotStatusDataList = new List<RobotStatusData>();
        warningData = new List<WarningNotifyRecord>();
        supplyData = new List<SupplyRecord>();
        deadInfoList = new List<RobotRobotDeadInfo>();
        killInfoList = new List<KillInfo>();
        RecordBuffInfoList = new List<RecordBuffInfo>();
        UpgradeInfoList = new List<UpgradeInfo>();
        hitSourceData = new List<HitSourceData>();
        m_uwbData = new List<UWBPosData>();
        robotDmgSrcDic = new Dictionary<int, List<PairedShoot>>();
        robotDmgSrcDicSnap = new Dictionary<int, List<PairedShoot>>();
        attackLogData = new System.Collections.Concurrent.ConcurrentQueue<AttackDetectReport>();
        attackIdFlag = new Dictionary<int, bool>();

        // Pre-creating a list for each robot id lets callers index by id without a ContainsKey
        // check. A key outside 1–11 and 101–111 throws on lookup.
        robotDmgSrcDic.Add(1, new List<PairedShoot>());
        robotDmgSrcDic.Add(2, new List<PairedShoot>());
        robotDmgSrcDic.Add(3, new List<PairedShoot>());
        robotDmgSrcDic.Add(4, new List<PairedShoot>());
        robotDmgSrcDic.Add(5, new List<PairedShoot>());
        robotDmgSrcDic.Add(6, new List<PairedShoot>());
        robotDmgSrcDic.Add(7, new List<PairedShoot>());
        robotDmgSrcDic.Add(8, new List<PairedShoot>());
        robotDmgSrcDic.Add(9, new List<PairedShoot>());
        robotDmgSrcDic.Add(10, new List<PairedShoot>());
        robotDmgSrcDic.Add(11, new List<PairedShoot>());
        robotDmgSrcDic.Add(101, new List<PairedShoot>());
        robotDmgSrcDic.Add(102, new List<PairedShoot>());
        robotDmgSrcDic.Add(103, new List<PairedShoot>());
        robotDmgSrcDic.Add(104, new List<PairedShoot>());
        robotDmgSrcDic.Add(105, new List<PairedShoot>());
        robotDmgSrcDic.Add(106, new List<PairedShoot>());
        robotDmgSrcDic.Add(107, new List<PairedShoot>());
        robotDmgSrcDic.Add(108, new List<PairedShoot>());
        robotDmgSrcDic.Add(109, new List<PairedShoot>());
        robotDmgSrcDic.Add(110, new List<PairedShoot>());
        robotDmgSrcDic.Add(111, new List<PairedShoot>());


        // Same key set as robotDmgSrcDic.
        robotDmgSrcDicSnap.Add(1, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(2, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(3, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(4, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(5, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(6, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(7, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(8, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(9, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(10, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(11, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(101, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(102, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(103, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(104, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(105, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(106, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(107, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(108, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(109, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(110, new List<PairedShoot>());
        robotDmgSrcDicSnap.Add(111, new List<PairedShoot>());
    }
}
/// <summary>
/// One recorded warning: game, game time, punishment type, team and robot.
/// </summary>
public class WarningNotifyRecord
{
    public long gameID;
    public float gameTime;
    public int punishType;
    public int teamID;
    public int robotID;
}
