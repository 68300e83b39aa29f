namespace Light2020
{
    public class BuffID
    {
        /// <summary>
        /// 小回血
        /// </summary>
        public const int BuffID_AddHPStatVal_LV1 = 1;
        /// <summary>
        /// 大回血
        /// </summary>
        public const int BuffID_AddHPStatVal_LV2 = 2;
        /// <summary>
        /// 基地加血1
        /// </summary>
        public const int BuffID_AddHPStatPCT_LV1 = 3;
        /// <summary>
        /// 基地加血2
        /// </summary>
        public const int BuffID_AddHPStatPCT_LV2 = 4;
        /// <summary>
        /// 基地加血3
        /// </summary>
        public const int BuffID_AddHPStatPCT_LV3 = 5;
        /// <summary>
        /// 持续加血1
        /// </summary>
        public const int BuffID_AddHPContVal_LV1 = 6;
        /// <summary>
        ///持续加血2
        /// </summary>
        public const int BuffID_AddHPContVal_LV2 = 7;
        /// <summary>
        /// 持续加血3
        /// </summary>
        public const int BuffID_AddHPContPCT_LV1 = 8;
        /// <summary>
        /// 持续加血4
        /// </summary>
        public const int BuffID_AddHPContPCT_LV2 = 9;
        /// <summary>
        /// 减伤害1
        /// </summary>
        public const int BuffID_SubADPCT_LV1 = 10;
        /// <summary>
        /// 减伤害2
        /// </summary>
        public const int BuffID_SubADPCT_LV2 = 11;
        /// <summary>
        /// 减伤害3
        /// </summary>
        public const int BuffID_SubADPCT_LV3 = 12;
        /// <summary>
        /// 减伤害4
        /// </summary>
        public const int BuffID_SubADPCT_LV4 = 13;
        /// <summary>
        /// 无敌buff
        /// </summary>
        public const int BuffID_InCincibilityForever = 14;
        /// <summary>
        /// 减少防御力1
        /// </summary>
        public const int BuffID_SubDefendence_LV1 = 15;
        /// <summary>
        /// 减少防御力2
        /// </summary>
        public const int BuffID_SubDefendence_LV2 = 16;
        /// <summary>
        /// 枪口冷却速度
        /// </summary>
        public const int BuffID_AccCoolRatePCT = 17;
        /// <summary>
        /// 机器人眩晕
        /// </summary>
        public const int BuffID_Giddy = 18;
        /// <summary>
        /// 机器人假死
        /// </summary>
        public const int BuffID_DeathDuration = 19;
        /// <summary>
        /// 一段时间的无敌BUFF
        /// </summary>
        public const int BuffID_InCincibilityInTime = 20;
        /// <summary>
        /// 气血协议
        /// </summary>
        public const int BuffID_RestorePCT = 21;
        /// <summary>
        /// 无哨兵防护基地减伤害BUFF
        /// </summary>
        public const int BuffID_SubADPCT_BaseNoGuard = 22;
        /// <summary>
        /// 有哨兵防护基地减伤害BUFF
        /// </summary>
        public const int BuffID_SubADPCT_BaseWithGuard = 23;
        /// <summary>
        /// 小能量机关
        /// </summary>
        public const int BuffID_SmallRune = 24;
        /// <summary>
        /// 大能量机关
        /// </summary>
        public const int BuffID_BigRune = 25;
    }

    /// <summary>
    /// Buff operation: add, remove or clear.
    /// </summary>
    public class BuffExcuteType
    {
        /// <summary>
        /// 增加buff
        /// </summary>
        public const int ADD_BUFF = 1;
        /// <summary>
        /// 移除buff
        /// </summary>
        public const int REMOVE_BUFF = 2;
        /// <summary>
        /// 清除buff
        /// </summary>
        public const int CLR_BUFF = 3;
    }
}
