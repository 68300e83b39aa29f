/*
 * Lays out a packed 38-byte record of I/O state for marshaling. It holds a DP1 level byte, a DP3
 * ADC level byte, eight 16-bit ADC values, a DP2 PWM configuration byte, eight 16-bit output
 * values, a 16-bit PWM frequency and an error byte. The three mask bytes are private and are read
 * bit by bit through getters that pass the mask, a bit position from 0 to 7 and a width of 1 to
 * ProtoManager.GetBitValue.
 */
using System;
using System.Runtime.InteropServices;

namespace SelvaVel
{
    /// <summary>
    /// Pack = 1 puts the fields back to back in declaration order, so reordering or resizing any
    /// field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IOCtrState
    {
        byte DP1_level_mask;
        byte DP3_ADC_level_mask;
        /// <summary>
        /// SizeConst makes this eight inline elements (16 bytes, offsets 2 to 17), and a default
        /// struct holds null here until marshaling fills it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public UInt16[] DP3_ADC_var;
        byte DP2_PWM_CFG_MASK;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public UInt16[] DP2_OUT_var; // 0 ~ 1024 , 占空比
        /// <summary>
        /// Sits unaligned at offset 35, so error is the last byte at 37.
        /// </summary>
        public UInt16 DP2_PWM_frq;
        public byte error;

        // 接口引脚控制 dp1
        public byte DP1_GPIO0 { get { return ProtoManager.GetBitValue(DP1_level_mask, 0, 1); } }
        /// <summary>
        /// Each getter's bit position equals its suffix digit, for example DP1_GPIO1 reads bit 1
        /// and DP2_OutIsPWM7 reads bit 7.
        /// </summary>
        public byte DP1_GPIO1 { get { return ProtoManager.GetBitValue(DP1_level_mask, 1, 1); } }
        public byte DP1_GPIO2 { get { return ProtoManager.GetBitValue(DP1_level_mask, 2, 1); } }
        public byte DP1_GPIO3 { get { return ProtoManager.GetBitValue(DP1_level_mask, 3, 1); } }
        public byte DP1_GPIO4 { get { return ProtoManager.GetBitValue(DP1_level_mask, 4, 1); } }
        public byte DP1_GPIO5 { get { return ProtoManager.GetBitValue(DP1_level_mask, 5, 1); } }
        public byte DP1_GPIO6 { get { return ProtoManager.GetBitValue(DP1_level_mask, 6, 1); } }
        public byte DP1_GPIO7 { get { return ProtoManager.GetBitValue(DP1_level_mask, 7, 1); } }

        // 接口ADC输入  dp3
        public byte DP3_ADC1_IN0 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 0, 1); } }
        public byte DP3_ADC1_IN1 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 1, 1); } }
        public byte DP3_ADC1_IN2 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 2, 1); } }
        public byte DP3_ADC1_IN3 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 3, 1); } }
        public byte DP3_ADC1_IN4 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 4, 1); } }
        public byte DP3_ADC1_IN5 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 5, 1); } }
        public byte DP3_ADC1_IN6 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 6, 1); } }
        public byte DP3_ADC1_IN7 { get { return ProtoManager.GetBitValue(DP3_ADC_level_mask, 7, 1); } }

        // 接口PWM输出  dp2
        public byte DP2_OutIsPWM0 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 0, 1); } }
        public byte DP2_OutIsPWM1 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 1, 1); } }
        public byte DP2_OutIsPWM2 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 2, 1); } }
        public byte DP2_OutIsPWM3 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 3, 1); } }
        public byte DP2_OutIsPWM4 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 4, 1); } }
        public byte DP2_OutIsPWM5 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 5, 1); } }
        public byte DP2_OutIsPWM6 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 6, 1); } }
        public byte DP2_OutIsPWM7 { get { return ProtoManager.GetBitValue(DP2_PWM_CFG_MASK, 7, 1); } }
    }
}
