/*
 * Holds the plain data model behind EnvDevicesRobotManager. Each environment device has seven
 * controller slots, and each slot has three banks of eight IOs: DP1 digital in/out with trigger
 * flags, DP2 outputs with PWM settings, and DP3 ADC readings with trigger flags.
 */
using System;

namespace SelvaVel
{
    public class ExtModulesData
    {
        /// <summary>
        /// Module IDs 0–6 are valid, and each slot is filled in the constructor, so a fresh
        /// instance never returns null for them.
        /// </summary>
        static byte ioCtrNum = 7;
        IOCtrData[] ioCtrsData = new IOCtrData[ioCtrNum];

        public ExtModulesData()
        {
            for (int i = 0; i < ioCtrNum; i++)
            {
                ioCtrsData[i] = new IOCtrData();
            }
        }

        /// <summary>
        /// Returns null for ID 7 or higher. The manager's callers dereference the result directly.
        /// </summary>
        public IOCtrData GetIOCtrData(byte moduleID)
        {
            if (moduleID >= ioCtrsData.Length)
               return null;

            return ioCtrsData[moduleID];
        }

        /// <summary>
        /// Replaces the slot's object reference, and any out-of-range ID is silently ignored.
        /// </summary>
        public void SetIOCtrData(byte moduleID, IOCtrData data)
        {
            if (moduleID >= ioCtrsData.Length)
                return;

            ioCtrsData[moduleID] = data;
        }
    }

    public class IOCtrData
    {
        public DP1 dp1 = new DP1();
        public DP2 dp2 = new DP2();
        public DP3 dp3 = new DP3();
    }

    /// <summary>
    /// 数字输入输出IO
    /// </summary>
    public class DP1
    {
        static byte ioNum = 8;

        /// <summary>
        /// gpio 是否输出 0：输入 1：输出
        /// </summary>
        public byte isOut = 0;
        /// <summary>
        /// 设置gpio输出值，当是输出模式时，该值生效
        /// </summary>
        public byte[] ioVal = new byte[ioNum];
        /// <summary>
        /// gpio 触发模式 0：查询模式 非0：触发查询模式
        /// </summary>
        public byte[] ioIsTrigger = new byte[ioNum];

        /// <summary>
        /// The arrays start zeroed in C# already, so each IO begins as 0 and in query mode.
        /// </summary>
        public DP1()
        {
            for (int i = 0; i < ioNum; ++i)
            {
                ioVal[i] = 0;
                ioIsTrigger[i] = 0;
            }
        }
    }

    /// <summary>
    /// 输出模式PWM/gpio
    /// </summary>
    public class DP2
    {
        static byte ioNum = 8;

        /// <summary>
        /// 模式设定频率值，单位：hz
        /// </summary>
        public UInt16 pwmFrq = 0;
        /// <summary>
        /// DP2 IO口配置状态
        /// </summary>
        public DP2IOState[] ioState = new DP2IOState[ioNum];

        /// <summary>
        /// Array entries of a class type start null, so each DP2IOState must be created here before
        /// ioState[i] is read.
        /// </summary>
        public DP2()
        {
            for (int i = 0; i < ioNum; ++i)
            {
                ioState[i] = new DP2IOState();
            }
        }
    }
    /// <summary>
    /// 数字输入输出IO AD
    /// </summary>
    public class DP3
    {
        static byte ioNum = 8;
        /// <summary>
        /// 输入模式PWM/ad
        /// </summary>
        public IOCtrADCState[] adcData = new IOCtrADCState[ioNum];
        /// <summary>
        /// 输入模式PWM/ad   0：查询模式 非0：触发查询模式
        /// </summary>
        public byte[] ioIsTrigger = new byte[ioNum];

        /// <summary>
        /// Creates each ADC entry for the same reason as DP2, and zeroes the trigger flags.
        /// </summary>
        public DP3()
        {
            for (int i = 0; i < ioNum; ++i)
            {
                adcData[i] = new IOCtrADCState();
                ioIsTrigger[i] = 0;
            }
        }
    }

    public class IOCtrADCState
    {
        public byte logicVal = 0;
        public UInt16 realVal = 0;
    }

    public class DP2IOState
    {
        /// <summary>
        /// 输出模式 0：gpio  1：PWM 好像没用，已经定义4个特殊io口作为pwm，剩余的都是gpio
        /// </summary>
        public byte isPWM = 0;
        /// <summary>
        /// gpio PWM  设置输出值  解释：0：无效 非0：高电平 gpio 0~1 pwm:范围 0~1000
        /// </summary>
        public UInt16 val = 0;
    }
}
