/*
 * Keeps a single in-memory table of I/O controller state for each environment device and keeps it
 * in step with the hardware over the network. Start subscribes four protocol handlers and builds
 * the table, and OnDestroy unsubscribes the same four. Public setters edit the stored DP1/DP2/DP3
 * records and, when isSend is true, post a config message, a value message, or both. Incoming
 * state reports rebuild each module's record, and if the report disagrees with what was set here,
 * the stored settings are sent again. Trigger uploads are split into one event per changed input
 * bit.
 */
using System;
using System.Collections.Generic;

namespace SelvaVel
{
    public class EnvDevicesRobotManager : GameServiceObject
    {
        /// <summary>
        /// Created on first read of Instance; the private constructor means no other code can make
        /// a second copy.
        /// </summary>
        static private EnvDevicesRobotManager m_instance;
        private EnvDevicesRobotManager()
        {
        }

        static public EnvDevicesRobotManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new EnvDevicesRobotManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Filled in Start after the device table is built.
        /// </summary>
        ExchangeStationManager m_exchangeStationMgr;

        /// <summary>
        /// Maps each environment device ID to its seven module slots. Keys exist only for the
        /// ranges added in InitEnvDecviceData, so most indexers below throw KeyNotFoundException
        /// for any other ID.
        /// </summary>
        Dictionary<int, ExtModulesData> m_ExtModulesData = new Dictionary<int, ExtModulesData>();

        /// <summary>
        /// Handlers are registered before the table exists, so the table must be built before any
        /// message is handled.
        /// </summary>
        public override void Start()
        {
            AddEvent(ProtoDef.IOCtr_State, OnRecvIOCtrState);
            AddEvent(ProtoDef.IOCtr_CfgAck, OnRecvIOCtrCfgAck);
            AddEvent(ProtoDef.IOCtr_SetValAck, OnRecvIOCtrSetValAck);
            AddEvent(ProtoDef.IOCtr_TriggerUpload, OnRecvIOCtrTriggerVal);
            
            InitEnvDecviceData();
            m_exchangeStationMgr = ExchangeStationManager.Instance;
        }

        /// <summary>
        /// Removes exactly the four handlers that Start added, so the same instance can be started
        /// again without doubled handlers.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveEvent(ProtoDef.IOCtr_State, OnRecvIOCtrState);
            RemoveEvent(ProtoDef.IOCtr_CfgAck, OnRecvIOCtrCfgAck);
            RemoveEvent(ProtoDef.IOCtr_SetValAck, OnRecvIOCtrSetValAck);
            RemoveEvent(ProtoDef.IOCtr_TriggerUpload, OnRecvIOCtrTriggerVal);
        }

        /// <summary>
        /// 初始化环境中设备IO资源。
        /// 1. 兑换站 ModuleID.EB21_ECode
        /// 2. 兑换站 ModuleID.EB31_IO（DP2继电器模块）
        /// 3. 资源岛环境感知（EB32			计分） 【10个】
        /// ==========================================================================
        /// 只要一个地方知道具体的模块ID就行了
        /// EnvDevice 是全局唯一ID
        /// </summary>
        private void InitEnvDecviceData()
        {
            //EB21_ECode兑换站传感器id（112~117）
            for (int i = 112; i <= 117; ++i)
            {
                // Adds 22 keys in three separate ranges: 112–117, 12–17 and 201–210.
                // Dictionary.Add throws on a repeated key, so the ranges must stay disjoint.
                ExtModulesData data = new ExtModulesData();
                m_ExtModulesData.Add((int)i, data);
            }
            //EB31_IO Dp关站模式ID（12~17）
            for (int i = 12; i <= 17; ++i)
            {
                ExtModulesData data = new ExtModulesData();
                m_ExtModulesData.Add((int)i, data);
            }
            
            //资源岛mcu传感器id（201~210）
            for (int i = 201; i <= 210; ++i)
            {
                ExtModulesData data = new ExtModulesData();
                m_ExtModulesData.Add((int)i, data);
            }
        }

        /// <summary>
        /// Returns null for an unregistered ID instead of throwing, unlike the indexer-based
        /// methods below.
        /// </summary>
        public ExtModulesData GetEnvDeviceData(int envDeviceID)
        {
            if (m_ExtModulesData.ContainsKey(envDeviceID))
                return m_ExtModulesData[envDeviceID];
            return null;
        }

        /// <summary>
        /// An unknown ID is ignored, so this can only replace an existing entry and never adds one.
        /// </summary>
        private void SetEnvDeviceData(int envDeviceID, ExtModulesData data)
        {
            if (m_ExtModulesData.ContainsKey(envDeviceID))
                m_ExtModulesData[envDeviceID] = data;
        }

        #region 接收和发送消息
        /// <summary>
        /// Checks only DP1 and DP3, because those are the banks with trigger flags. The sender's
        /// user ID becomes the robot ID on every event raised.
        /// </summary>
        void OnRecvIOCtrTriggerVal(RecvProtoEvent ev)
        {
            IOCtrTriggerVal val = (IOCtrTriggerVal)ev.proto;
            CheckTriggerIO(1, val.DP1_input_val_before, val.DP1_input_val_after, ev.userid);
            CheckTriggerIO(3, val.DP3_input_val_before, val.DP3_input_val_after, ev.userid);
        }

        /// <summary>
        /// 接收详细状态
        /// </summary>
        void OnRecvIOCtrState(RecvProtoEvent ev)
        {
            // Both header versions carry the same two IDs: robot.id is used as the environment
            // device key and sender.id as the module slot.
            int envDeviceID = 0;
            int moduleID = 0;
            if (DecoderSelecType.V1_Decoder == ev.headerType)
            {
                ProtoV1Header pv1 = (ProtoV1Header)ev.header;
                envDeviceID = pv1.robot.id;
                moduleID = pv1.sender.id;
            }
            else
            {
                ProtoV3Header pv3 = (ProtoV3Header)ev.header;
                envDeviceID = pv3.robot.id;
                moduleID = pv3.sender.id;
            }
            IOCtrState ack = (IOCtrState)ev.proto;
            UpdateEnvDevicesUpData(envDeviceID, moduleID, ack);
        }

        /// <summary>
        /// 接收设置详细配置应答
        /// </summary>
        void OnRecvIOCtrCfgAck(RecvProtoEvent ev)
        {
            if (((IOCtrCfgSetAck)ev.proto).errCode != 0)
            {

            }
        }

        void OnRecvIOCtrSetValAck(RecvProtoEvent ev)
        {
            if (((IOCtrSetValAck)ev.proto).errCode != 0)
            {

            }
        }
        #endregion

        #region 接口
        /// <summary>
        /// 设置DP1IO触发或查询（normalQuery）
        /// </summary>
        /// <param name="isTrigger">0：查询，非0：触发查询</param>
        public void SetDP1IOIsTrigger(byte isTrigger, byte envDeviceID, byte moduleID, byte ioID, bool isSend = false)
        {
            // The setters assume envDeviceID is registered and moduleID is below 7. Otherwise the
            // dictionary throws, or GetIOCtrData returns null and the dereference fails.
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1.ioIsTrigger[ioID] = isTrigger;

            // Trigger flags are part of the config message, so this sends a config set rather than
            // values.
            if (isSend)
                SendIOCtrCfgSet(envDeviceID, moduleID);
        }

        /// <summary>
        /// 设置DP3IO触发或查询（normalQuery）
        /// </summary>
        /// <param name="isTrigger">0：查询，非0：触发查询</param>
        public void SetDP3IOIsTrigger(byte isTrigger, byte envDeviceID, byte moduleID, byte ioID, bool isSend = false)
        {
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp3.ioIsTrigger[ioID] = isTrigger;

            if (isSend)
                SendIOCtrCfgSet(envDeviceID, moduleID);
        }

        /// <summary>
        /// 设置DP1IO输出模式
        /// </summary>
        public void SetDP1OutOrIn(byte isOut, byte envDeviceID, byte moduleID, bool isSend = false)
        {
            // 1 means output and any other value means input, as IsDP1Out compares against 1. Call
            // this before SetDP1IOVal, which ignores writes in input mode.
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1.isOut = isOut;

            if (isSend)
                SendIOCtrCfgSet(envDeviceID, moduleID);
        }

        /// <summary>
        /// DP1IO输出模式
        /// </summary>
        public bool IsDP1Out(byte envDeviceID, byte moduleID)
        {
            return m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1.isOut == 1;
        }

        /// <summary>
        /// 设置IO输出的值。
        /// DP1_IO数据有效，但是需要有output模式
        /// </summary>
        public void SetDP1IOVal(byte ioVal, byte ioID, byte envDeviceID, byte moduleID, bool isSend = false)
        {
            // In input mode the call does nothing, including sending, because DP1 values are then
            // taken from device reports.
            if (!IsDP1Out(envDeviceID, moduleID))
                return;

            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1.ioVal[ioID] = ioVal;
           
            if (isSend)
                SendIOCtrSetVal(envDeviceID, moduleID);
        }

        public byte GetDP1IOVal(byte ioID, byte envDeviceID, byte moduleID)
        {
            return m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1.ioVal[ioID];
        }

        /// <summary>
        /// 设置MCU模块的PWM输出频率
        /// </summary>
        public void SetDP2PWMFrq(UInt16 frq, byte envDeviceID, byte moduleID, bool isSend = false)
        {
            // Frequency is sent in the config message together with the PWM flags.
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2.pwmFrq = frq;

            if (isSend)
                SendIOCtrCfgSet(envDeviceID, moduleID);
        }

        /// <summary>
        /// 设置DP2IO输出模式
        /// </summary>
        public void SetDP2IOIsPWM(byte isPWM, byte ioID, byte envDeviceID, byte moduleID, bool isSend = false)
        {
            // Only IOs 2, 5, 6 and 7 can be switched to PWM, because only those four flags are
            // sent in SendIOCtrCfgSet. Other IDs are ignored, but isSend still posts a config.
            if (ioID == 2 || ioID == 5 || ioID == 6 || ioID == 7)
            {
                m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2.ioState[ioID].isPWM = isPWM;
            }

            if (isSend)
                SendIOCtrCfgSet(envDeviceID, moduleID);
        }

        /// <summary>
        /// DP2IO输出模式
        /// </summary>
        public bool IsDP2IOPWM(byte ioID, byte envDeviceID, byte moduleID)
        {
            // If ioID is past the 8-entry array, the error is logged and false is returned, so
            // callers see a non-PWM IO.
            try
            {
                return m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2.ioState[ioID].isPWM == 1;
            }
            catch(IndexOutOfRangeException e)
            {
                Shell.LogError_Debug(LogType.Log_Env, envDeviceID, "IsDP2IOPWM-{0}", e.Message);
            }
            return false;
        }
        
        /// <summary>
        /// 设置MCU模块的数据
        /// </summary>
        public  void SetDP2IOVal(UInt16 val, byte ioID, byte envDeviceID, byte moduleID, bool isSend = false)
        {
            // A non-PWM output is clamped to 0 or 1. For example, 500 on IO 3 with isPWM 0 is
            // stored as 1, while 500 on IO 2 with isPWM 1 is kept as 500.
            if (!IsDP2IOPWM(ioID, envDeviceID, moduleID) && val > 1)
                val = 1;
            
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2.ioState[ioID].val = val;
            
            if (isSend)
                SendIOCtrSetVal(envDeviceID, moduleID);
        }
        /// <summary>
        /// 获取MCU模块的数据
        /// </summary>
        public UInt16 GetDP2IOVal(byte ioID, byte envDeviceID, byte moduleID)
        {
            return m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2.ioState[ioID].val;
        }

        /// <summary>
        /// 获取DP3的AdcValue值
        /// </summary>
        public void GetDP3AdcVal(out byte logicVal,out UInt16 realVal, byte ioID, byte envDeviceID, byte moduleID)
        {
            // Both values come from the most recent state report, because UpdateEnvDevicesUpData
            // rewrites DP3 on every report.
            logicVal = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp3.adcData[ioID].logicVal;
            realVal = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp3.adcData[ioID].realVal;
        }

        /// <summary>
        /// 设置io模式
        /// </summary>
        public void SetDP1State(byte envDeviceID, byte moduleID, DP1 dp1Data, bool isSend = false)
        {
            // Replaces the whole DP1 record, trigger flags included, so the caller's object
            // becomes the stored one.
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1 = dp1Data;

            if (isSend)
                SendIOCtrSetAndVal(envDeviceID, moduleID);
        }

        /// <summary>
        /// 设置io模式
        /// </summary>
        public void SetDP2State(byte envDeviceID, byte moduleID, DP2 dp2Data, bool isSend = false)
        {
            m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2 = dp2Data;

            if (isSend)
                SendIOCtrSetAndVal(envDeviceID, moduleID);
        }

        /// <summary>
        /// Config goes first so the PWM and output modes are set before the values that depend on
        /// them.
        /// </summary>
        private void SendIOCtrSetAndVal(byte envDeviceID, byte moduleID)
        {
            SendIOCtrCfgSet(envDeviceID, moduleID);
            SendIOCtrSetVal(envDeviceID, moduleID);
        }

        /// <summary>
        /// 发送 IO查询模式 和 PWM频率
        /// </summary>
        private void SendIOCtrCfgSet(byte envDeviceID, byte moduleID)
        {
            // The message is built from the stored record, so every setter must change the table
            // before this runs.
            IOCtrData d = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID);

            IOCtrCfgSet setVal = new IOCtrCfgSet()
            {
                DP2_OutIsPWM2 = d.dp2.ioState[2].isPWM,
                DP2_OutIsPWM5 = d.dp2.ioState[5].isPWM,
                DP2_OutIsPWM6 = d.dp2.ioState[6].isPWM,
                DP2_OutIsPWM7 = d.dp2.ioState[7].isPWM,

                DP2_PWM_frq = d.dp2.pwmFrq,

                DP1_IsOutPut = d.dp1.isOut,

                DP1IO_IsTrigger0 = d.dp1.ioIsTrigger[0],
                DP1IO_IsTrigger1 = d.dp1.ioIsTrigger[1],
                DP1IO_IsTrigger2 = d.dp1.ioIsTrigger[2],
                DP1IO_IsTrigger3 = d.dp1.ioIsTrigger[3],
                DP1IO_IsTrigger4 = d.dp1.ioIsTrigger[4],
                DP1IO_IsTrigger5 = d.dp1.ioIsTrigger[5],
                DP1IO_IsTrigger6 = d.dp1.ioIsTrigger[6],
                DP1IO_IsTrigger7 = d.dp1.ioIsTrigger[7],

                DP3IO_IsTrigger0 = d.dp3.ioIsTrigger[0],
                DP3IO_IsTrigger1 = d.dp3.ioIsTrigger[1],
                DP3IO_IsTrigger2 = d.dp3.ioIsTrigger[2],
                DP3IO_IsTrigger3 = d.dp3.ioIsTrigger[3],
                DP3IO_IsTrigger4 = d.dp3.ioIsTrigger[4],
                DP3IO_IsTrigger5 = d.dp3.ioIsTrigger[5],
                DP3IO_IsTrigger6 = d.dp3.ioIsTrigger[6],
                DP3IO_IsTrigger7 = d.dp3.ioIsTrigger[7]
            };

            // Sent with PostUDPReliableProto, and the module ID is set on the event itself rather
            // than in the proto body.
            SendProtoEvent ev = new SendProtoEvent(ProtoDef.IOCtr_CfgSet, envDeviceID, (byte)32);
            ev.module_id = moduleID;
            ev.proto = setVal;
            PostUDPReliableProto(ev);
        }

        /// <summary>
        /// 发送值
        /// </summary>
        private void SendIOCtrSetVal(byte envDeviceID, byte moduleID)
        {
            IOCtrData d = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID);

            // All eight DP2 values are always sent, whatever each IO's PWM mode is.
            UInt16[] outVal = new UInt16[8];
            outVal[0] = d.dp2.ioState[0].val;
            outVal[1] = d.dp2.ioState[1].val;
            outVal[2] = d.dp2.ioState[2].val;
            outVal[3] = d.dp2.ioState[3].val;
            outVal[4] = d.dp2.ioState[4].val;
            outVal[5] = d.dp2.ioState[5].val;
            outVal[6] = d.dp2.ioState[6].val;
            outVal[7] = d.dp2.ioState[7].val;

            IOCtrSetVal setVal = new IOCtrSetVal
            {
                DP2_OutPutVar = outVal,
            };

            // The DP1 output fields are filled only in output mode, and are otherwise left unset
            // in the proto.
            if (IsDP1Out(envDeviceID, moduleID))
            {
                setVal.DP1_OutPut0 = d.dp1.ioVal[0];
                setVal.DP1_OutPut1 = d.dp1.ioVal[1];
                setVal.DP1_OutPut2 = d.dp1.ioVal[2];
                setVal.DP1_OutPut3 = d.dp1.ioVal[3];
                setVal.DP1_OutPut4 = d.dp1.ioVal[4];
                setVal.DP1_OutPut5 = d.dp1.ioVal[5];
                setVal.DP1_OutPut6 = d.dp1.ioVal[6];
                setVal.DP1_OutPut7 = d.dp1.ioVal[7];
            }

            SendProtoEvent ev = new SendProtoEvent(ProtoDef.IOCtr_SetVal, envDeviceID, (byte)32);
            ev.module_id = moduleID;
            ev.proto = setVal;
            PostUDPReliableProto(ev);
        }
        #endregion

        #region 内部逻辑处理
        /// <summary>
        /// IO模式发生改变
        /// </summary>
        private void CheckDP1State(byte envDeviceID, byte moduleID, IOCtrState data)
        {
            // Runs only when DP1 is in output mode. A reported GPIO level that differs from the
            // stored ioVal sends the stored values again, so the device is pushed back to what was
            // set here.
            DP1 ioState = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp1;

            if (ioState.ioVal[0] != data.DP1_GPIO0 ||
                ioState.ioVal[1] != data.DP1_GPIO1 ||
                ioState.ioVal[2] != data.DP1_GPIO2 ||
                ioState.ioVal[3] != data.DP1_GPIO3 ||
                ioState.ioVal[4] != data.DP1_GPIO4 ||
                ioState.ioVal[5] != data.DP1_GPIO5 ||
                ioState.ioVal[6] != data.DP1_GPIO6 ||
                ioState.ioVal[7] != data.DP1_GPIO7)
            {
                SendIOCtrSetVal(envDeviceID, moduleID);
            }
        }

        /// <summary>
        /// IO模式发生改变
        /// </summary>
        private void CheckDP2State(byte envDeviceID, byte moduleID, IOCtrState data)
        {
            // Config and values are checked on their own, so a report can cause zero, one or two
            // messages. Frequency and all eight PWM flags are compared against the report.
            DP2 ioState = m_ExtModulesData[envDeviceID].GetIOCtrData(moduleID).dp2;

            if (ioState.pwmFrq != data.DP2_PWM_frq ||
                ioState.ioState[0].isPWM != data.DP2_OutIsPWM0 ||
                ioState.ioState[1].isPWM != data.DP2_OutIsPWM1 ||
                ioState.ioState[2].isPWM != data.DP2_OutIsPWM2 ||
                ioState.ioState[3].isPWM != data.DP2_OutIsPWM3 ||
                ioState.ioState[4].isPWM != data.DP2_OutIsPWM4 ||
                ioState.ioState[5].isPWM != data.DP2_OutIsPWM5 ||
                ioState.ioState[6].isPWM != data.DP2_OutIsPWM6 ||
                ioState.ioState[7].isPWM != data.DP2_OutIsPWM7)
            {
                SendIOCtrCfgSet(envDeviceID, moduleID);
            }

            if (ioState.ioState[0].val != data.DP2_OUT_var[0] ||
                ioState.ioState[1].val != data.DP2_OUT_var[1] ||
                ioState.ioState[2].val != data.DP2_OUT_var[2] ||
                ioState.ioState[3].val != data.DP2_OUT_var[3] ||
                ioState.ioState[4].val != data.DP2_OUT_var[4] ||
                ioState.ioState[5].val != data.DP2_OUT_var[5] ||
                ioState.ioState[6].val != data.DP2_OUT_var[6] ||
                ioState.ioState[7].val != data.DP2_OUT_var[7])
            {
                SendIOCtrSetVal(envDeviceID, moduleID);
            }
        }

        /// <summary>
        /// Reports from unregistered devices are dropped. The (byte) casts are safe for every
        /// registered key, as the largest is 210.
        /// </summary>
        private void UpdateEnvDevicesUpData(int envDeviceID, int moduleID, IOCtrState data)
        {
            if (!m_ExtModulesData.ContainsKey(envDeviceID))
                return;

            // The module record is replaced with a new object, not edited. DP1 in input mode and
            // the DP3 values come from the report, while DP2 stays as the server set it. DP1 and
            // DP3 trigger flags are carried over from the old record.
            IOCtrData iocData = new IOCtrData();

            // The mismatch check runs against the old record before it is replaced. In output mode
            // the new record reuses the same DP1 object, so the stored values are kept.
            if (IsDP1Out((byte)envDeviceID, (byte)moduleID))
            {
                CheckDP1State((byte)envDeviceID, (byte)moduleID, data);
                iocData.dp1 = m_ExtModulesData[envDeviceID].GetIOCtrData((byte)moduleID).dp1;
            }
            else
            {
                iocData.dp1.ioVal[0] = data.DP1_GPIO0;
                iocData.dp1.ioVal[1] = data.DP1_GPIO1;
                iocData.dp1.ioVal[2] = data.DP1_GPIO2;
                iocData.dp1.ioVal[3] = data.DP1_GPIO3;
                iocData.dp1.ioVal[4] = data.DP1_GPIO4;
                iocData.dp1.ioVal[5] = data.DP1_GPIO5;
                iocData.dp1.ioVal[6] = data.DP1_GPIO6;
                iocData.dp1.ioVal[7] = data.DP1_GPIO7;
                Array.Copy(m_ExtModulesData[envDeviceID].GetIOCtrData((byte)moduleID).dp1.ioIsTrigger, iocData.dp1.ioIsTrigger, iocData.dp1.ioIsTrigger.Length);
            }

            // DP2 is never taken from the report. The existing object is reused after any resend.
            CheckDP2State((byte)envDeviceID, (byte)moduleID, data);
            iocData.dp2 = m_ExtModulesData[envDeviceID].GetIOCtrData((byte)moduleID).dp2;

            iocData.dp3.adcData[0].logicVal = data.DP3_ADC1_IN0;
            iocData.dp3.adcData[1].logicVal = data.DP3_ADC1_IN1;
            iocData.dp3.adcData[2].logicVal = data.DP3_ADC1_IN2;
            iocData.dp3.adcData[3].logicVal = data.DP3_ADC1_IN3;
            iocData.dp3.adcData[4].logicVal = data.DP3_ADC1_IN4;
            iocData.dp3.adcData[5].logicVal = data.DP3_ADC1_IN5;
            iocData.dp3.adcData[6].logicVal = data.DP3_ADC1_IN6;
            iocData.dp3.adcData[7].logicVal = data.DP3_ADC1_IN7;

            iocData.dp3.adcData[0].realVal = data.DP3_ADC_var[0];
            iocData.dp3.adcData[1].realVal = data.DP3_ADC_var[1];
            iocData.dp3.adcData[2].realVal = data.DP3_ADC_var[2];
            iocData.dp3.adcData[3].realVal = data.DP3_ADC_var[3];
            iocData.dp3.adcData[4].realVal = data.DP3_ADC_var[4];
            iocData.dp3.adcData[5].realVal = data.DP3_ADC_var[5];
            iocData.dp3.adcData[6].realVal = data.DP3_ADC_var[6];
            iocData.dp3.adcData[7].realVal = data.DP3_ADC_var[7];
            Array.Copy(m_ExtModulesData[envDeviceID].GetIOCtrData((byte)moduleID).dp3.ioIsTrigger, iocData.dp3.ioIsTrigger, iocData.dp3.ioIsTrigger.Length);

            if (m_ExtModulesData.ContainsKey(envDeviceID))//不一定维护所有模块id
            {
                m_ExtModulesData[envDeviceID].SetIOCtrData((byte)moduleID, iocData);
            }
        }

        /// <summary>
        /// XOR marks the bits that changed. For example, before 0b101 and after 0b110 give 0b011,
        /// which raises two events: IO 0 going from 1 to 0 and IO 1 going from 0 to 1.
        /// </summary>
        private void CheckTriggerIO(byte dpNum, byte beforeVal, byte afterVal, int robotID)
        {
            byte changeVal = (byte)(beforeVal ^ afterVal);

            // If no bit changed, no event is raised and nothing else happens.
            if (changeVal == 0)
                return;

            for (byte i = 0; i < 8; ++i)
            {
                byte source = (byte)(1 << i);
                if ((changeVal & source) != 0)
                {
                    IOCtrTriggerEvent data = new IOCtrTriggerEvent();
                    data.robotID = robotID;
                    // Each event is stamped with DataManager's passTime at the time the upload is
                    // handled.
                    data.triggerTime = DataManager.Instance.passTime;
                    data.dpNum = dpNum;
                    data.ioNum = i;
                    data.beforeVal = (byte)((source & beforeVal) == 0 ? 0 : 1);
                    data.afterVal = (byte)((source & afterVal) == 0 ? 0 : 1);

                    ProcessEvent(data);
                }
            }
        }

        #endregion
    }
}
