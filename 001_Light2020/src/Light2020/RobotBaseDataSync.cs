/*
 * Packed base-attribute record for one robot: identity bytes, processor id, fixed HP, power and
 * buffer limits, per-gun speed, rate and heat figures, and experience and rebirth values.
 */
namespace Light2020
{
    using System.Runtime.InteropServices;

    /*******基础属性结构体****/
#region RobotBaseData
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RobotBaseDataSync
    {
        /// <summary>
        /// Field order fixes the byte layout; as every field is a plain number with Pack = 1 the
        /// record is 81 bytes, and cpuID sits at the unaligned offset 5.
        /// </summary>
        public ushort userid;
        public byte id;
        public byte type;
        public byte level;
        public uint cpuID;
        public int fixHp;//固有血量
        public float fixPower;//固有功率
        public float fixPowerBufferRecoverable;//固有可恢复功率缓冲
        public float fixPowerBufferUnrecoverable;//固有不可恢复功率缓冲
        public float fixSmallSpeed;//固有小枪弹速
        public float fixSmallFreq;//固有小枪射频
        public float fixSmallHeatEnergy;//固有小枪热量
        public float fixSmallHeatEnergyCoolRate;//固有小枪热量冷却速度
        public float fixBigSpeed;//固有大炮弹速
        public float fixBigFreq;//固有大炮射频
        public float fixBigHeatEnergy;//固有大炮热量
        public float fixBigHeatEnergyCoolRate;//固有大炮热量冷却速度
        public float expOffer;//提供的经验值
        /// <summary>
        /// These two current values sit among the fixed ones, so the record carries both kinds of
        /// data.
        /// </summary>
        public float curExpAddRate;//当前经验值增益百分比
        public int curRebornCD;//重生所需时间
        public float fixExpUpgradeNeed;//升级所需经验
        public float fixExpAddRate;//固有经验值系数
        public int fixRebornCD;//固有重生CD
    }
#endregion

}
