/// <summary>
/// Translates between the program's ProtoDef command ids and the robot-side command ids, using one
/// fixed array filled once by the static constructor. The array index is the ProtoDef value and the
/// element is the robot-side id. Every ProtoDef constant used here must therefore be below 600, or
/// the type initializer fails. Any index not assigned keeps the default 0, which both lookups
/// return to mean no mapping. GetRobotCmdID is a direct index read, while GetProtoDefCmdID scans
/// the array to map a robot-side id back to a ProtoDef value. Some robot-side ids are shared, such
/// as 128 and 40, so the reverse direction cannot tell those pairs apart.
/// </summary>
public static class RobotProtoIDConvertor
{
    /// <summary>
    /// Element 0 is never read by either lookup: GetRobotCmdID rejects index 0 and the reverse scan
    /// starts at 1.
    /// </summary>
    static int[] m_arr;
    static RobotProtoIDConvertor()
    {        
        // The size bounds the largest ProtoDef value that can be mapped; a constant of 600 or more
        // needs a larger array.
        m_arr = new int[600];
        m_arr[ProtoDef.RobotLoginReq] = 32;       
        m_arr[ProtoDef.RobotLoginAck] = 33;
        m_arr[ProtoDef.RobotStatusReq] = 1;
        m_arr[ProtoDef.CustomDataReq] = 6144;
        m_arr[ProtoDef.WeaponFireReq] = 38;
        m_arr[ProtoDef.RobotDataSyncAck] = 36;
        m_arr[ProtoDef.RobotControlAck] = 2;
        m_arr[ProtoDef.OnHitReq] = 37;
        m_arr[ProtoDef.OrderServerReq] = 9;
        m_arr[ProtoDef.RfidReq] = 39;
        m_arr[ProtoDef.ConfigTabReq] = 34;
        m_arr[ProtoDef.ConfigTabAck] = 35;
        m_arr[ProtoDef.CMD_RobotBuffInfoReq] = 5141;//机器人buff信息包                        
        m_arr[ProtoDef.CMD_RobotBuffInfoAck] = 5142;//机器人buff信息包                        
        m_arr[ProtoDef.CMD_RobotIRCheck] = 14593;//	红外调整标志位和视频更新标志位
        m_arr[ProtoDef.CAP_MeasureStartReq] = 24579;
        m_arr[ProtoDef.CAP_MeasureStartRsp] = 24580;
        m_arr[ProtoDef.CAP_MeasureStopReq] = 24581;
        m_arr[ProtoDef.CAP_MeasureStopRsp] = 24582;
        m_arr[ProtoDef.CAP_PushCAPInfo] = 24583;
        m_arr[ProtoDef.CAP_PushCAPRTInfo] = 24584;        
        m_arr[ProtoDef.CAP_PushSensorInfo] = 24585;
        m_arr[ProtoDef.ServerToExt] = 42;
        m_arr[ProtoDef.ExtToServer] = 41;
        m_arr[ProtoDef.CommunicationTest] = 48;
        m_arr[ProtoDef.CommunicationReport] = 49;
        m_arr[ProtoDef.Robot_ArmorConfig_data] = 50;
        m_arr[ProtoDef.QueryInfoResult] = 128;
        // QueryInfo and QueryInfoResult both map to 128, so a received 128 resolves to whichever
        // of the two has the lower ProtoDef value.
        m_arr[ProtoDef.QueryInfo] = 128;
        m_arr[ProtoDef.AmorLifeReq] = 4105;
        m_arr[ProtoDef.BaseAmorRestart] = 5382;
        m_arr[ProtoDef.CMD_MoudleLifeReq] = 47;//机器人部件响应状态
        m_arr[ProtoDef.TestTimeDelayDownData] = 145;//测时传输--云台手下发检查数据               
        m_arr[ProtoDef.TestTimeDelayDownComplete] = 146;//测时传输--云台手下发测试完成指令        
        m_arr[ProtoDef.TestTimeDelayDownDataAck] = 147;//测时传输--机器人回传检查数据，以便地面站更新丢包率显示         
        m_arr[ProtoDef.TestTimeDelayDownRecord] = 148;//测时传输--机器人回传丢包的ID序列       
        m_arr[ProtoDef.TestTimeDelayUpStart] = 149;//测时传输--上传延时
        m_arr[ProtoDef.TestTimeDelayUpData] = 150;//机器人上传检查数据
        m_arr[ProtoDef.TestTimeDelayUpRecord] = 151;//机器人上传时延检查数据包ID丢包序列
        m_arr[ProtoDef.TestTimeDelayUpDataAck] = 152;//云台手处理检查数据包响应一次
        m_arr[ProtoDef.TechRobotDeviceUploadReq] = 126;
        m_arr[ProtoDef.TechRobotDeviceCtrlAck] = 127;
        m_arr[ProtoDef.RobotResultAck] = 40;                        //机器人判分结果(任务失败结果)结构体
        // RobotBuffAck shares 40 with RobotResultAck; either one yields 40 going out, and 40
        // coming back returns the lower of their two ProtoDef values.
        m_arr[ProtoDef.RobotBuffAck] = 40;  //机器人判buff结果

        m_arr[ProtoDef.SetSupplyStateReq] = 12545;
        m_arr[ProtoDef.SupplyStateReport] = 12546;
        m_arr[ProtoDef.SupplyReloadReq] = 12547;
        m_arr[ProtoDef.SupplyReloadAck] = 12548;
        m_arr[ProtoDef.SupplyFreedReq] = 12549;
        m_arr[ProtoDef.SupplyFreedAck] = 12550;
        m_arr[ProtoDef.SupplyRestart] = 12551;
        m_arr[ProtoDef.SupplyReset] = 12552;
        //供应区弹药箱模块
        //--工业通讯协议
        //0x3030-0x3031
        m_arr[ProtoDef.MagazineReq] = 51;//定时发送工业指令
        m_arr[ProtoDef.MagazineAck] = 52;//定时返回工业应答
        m_arr[ProtoDef.MagazineStatusReq] = 53;//弹药箱数据包，50Hz

        m_arr[ProtoDef.RobotOnBigAttackBuffRFIDReq] = 54;

        m_arr[ProtoDef.BigAttackBuffReq] = 55;
        m_arr[ProtoDef.BigAttackBuffAck] = 56;
        //计时器
        m_arr[ProtoDef.TimeCountAck] = 57;
        //基地设施数据包
        m_arr[ProtoDef.BaseRobotDevReq] = 8197;//基地设施数据包
        m_arr[ProtoDef.BaseRobotDevCtlCmd] = 8195;
        m_arr[ProtoDef.BaseRobotDevCtlCmdAck] = 8196;
        m_arr[ProtoDef.BaseLightEffect] = 8199;//基地小队灯效(应该属于RFID模块硬件缺陷)
        m_arr[ProtoDef.BaseLightEffectAck] = 8200;//基地小队灯效应答  
        m_arr[ProtoDef.GroundLightEffectBlockHouse] = 8449;//堡垒灯效数据帧
        m_arr[ProtoDef.GroundLightEffectRecoverPoint] = 8450;
        m_arr[ProtoDef.GroundLightEffectBaseDevice] = 8451;
        m_arr[ProtoDef.GroundLightEffectHeartBeat] = 8452;//地面站光效板心跳
        //大能量术心跳包(地面站广播发送给该模块)
        m_arr[ProtoDef.BigAttackBuffHitReq] = 60;

        m_arr[ProtoDef.BigAttackHeartBeat] = 61;

        m_arr[ProtoDef.BigAttackErrorCode] = 63;
        //基地飞机停靠平台模块
        m_arr[ProtoDef.AirPlaneParkingCtrlReq] = 3857;
        m_arr[ProtoDef.AirplaneParkingReq] = 3858;
        m_arr[ProtoDef.AirplaneParkingInit] = 3859;
        m_arr[ProtoDef.AirplaneParkLedControl] = 3860;
        //2019官方前哨灯效模块
        //云台、基地状态报告
        m_arr[ProtoDef.Energy2019StateReport] = 12802;
        //设置灯条灯效
        m_arr[ProtoDef.Energy2019SetArmLight] = 12803;
        //设置装甲板灯光状态
        m_arr[ProtoDef.Energy2020SetArmRotate] = 12804;
        m_arr[ProtoDef.Energy2020SetArmRotateAck] = 12805;
        //装甲板受击上报
        m_arr[ProtoDef.Energy2019ArmorHitUpload] = 12806;
        m_arr[ProtoDef.Evengy2019AmorSelfCHeck] = 12807;
        m_arr[ProtoDef.Energy2019LogoRGB] = 12808;
        //设置装甲板id指令
        m_arr[ProtoDef.Evengy2020SetID] = 12811;
        //装甲重启 2020
        m_arr[ProtoDef.Evengy2020Reset] = 12810;

        //RMA升降模块
        m_arr[ProtoDef.ElevatorReport] = 13058;
        m_arr[ProtoDef.ElevatorControl_All] = 13059;
        m_arr[ProtoDef.ElevatorControl_Single] = 13060;
        m_arr[ProtoDef.ElevatorAck] = 13061;

        m_arr[ProtoDef.CMD_SYCN_TIME_REQUEST] = 253;
        m_arr[ProtoDef.CMD_SYCN_TIME_INFO] = 254;

        //2020电梯安全区
        /*===============================升降机控制指令=====================================*/
        m_arr[ProtoDef.Safety_LiftControl] = 13571;
        m_arr[ProtoDef.Safety_LiftReport] = 13572;
        m_arr[ProtoDef.Safety_LiftAck] = 3923;

        m_arr[ProtoDef.Safety_FlycatControl] = 3937;
        m_arr[ProtoDef.Safety_FlycatReport] = 3938;
        m_arr[ProtoDef.Safety_FlycatAck] = 3939;

        m_arr[ProtoDef.TestTimeDelayEnvData] = 153; //环境模块下发检查数据
        m_arr[ProtoDef.TestTimeDelayEnvComplete] = 154;//环境模块下发测试完成指令

        //补弹站协议
        m_arr[ProtoDef.SupplyBulletDataSync] = 100;

        //环境模块与上传心跳包，0x1500，每20ms调一次
        m_arr[ProtoDef.EnvHeartBeatReq] = 5376;
        //地面站给环境模块 基地模块、升降机模块、停机坪模块发送心跳回复，0x1501，每20ms调一次
        m_arr[ProtoDef.EnvHeartBeatAck] = 5377;

        m_arr[ProtoDef.Safety_SetFlycatStatus] = 13569;
        m_arr[ProtoDef.Safety_FlycatStatus] = 13570;

        m_arr[ProtoDef.AirplanePark_SetStatus] = 13313;
        m_arr[ProtoDef.AirplanePark_Status] = 13314;

        m_arr[ProtoDef.SiloDoorCtelCMD] = 13825;     //发导弹基站门的打开或关闭
        m_arr[ProtoDef.SiloDoorCtelCMDACK] = 13826;  //导弹基站门的打开或关闭收到ACK
        m_arr[ProtoDef.SiloStatusReq] = 13827; //发导弹基站其它状态
        m_arr[ProtoDef.MissileDataReq] = 13829;  //发发导弹帖检测到没
        m_arr[ProtoDef.FaShaJiaStatus] = 13831;
        m_arr[ProtoDef.FaShaJiaStatusAck] = 13832;
        m_arr[ProtoDef.SiloTimeSync] = 13833;

        //环境接入模块收劲旅环境授权
        m_arr[ProtoDef.EnvConnectACK] = 768;
        //环境模块电机车门状态上报
        m_arr[ProtoDef.CMDMotoDoorState] = 15361;
        //环境模块电机车门控制请求
        m_arr[ProtoDef.CMDMotoDoorSetReq] = 15362;
        //环境模块电机车门控制应答
        m_arr[ProtoDef.CMDMotoDoorSetAck] = 15363;

        //IO控制板(兑换站等场地设备), 0x3D01-0x3D06
        m_arr[ProtoDef.IOCtr_State] = 15617;        //IO状态上报
        // The robot-side ids here are decimal; the hex range in the comment above names the same
        // values, with 0x3D01 through 0x3D06 matching 15617 through 15622.
        m_arr[ProtoDef.IOCtr_CfgSet] = 15618;       //设置IO模式
        m_arr[ProtoDef.IOCtr_CfgAck] = 15619;
        m_arr[ProtoDef.IOCtr_SetVal] = 15620;       //设置输出值
        m_arr[ProtoDef.IOCtr_SetValAck] = 15621;
        m_arr[ProtoDef.IOCtr_TriggerUpload] = 15622; //IO触发上报

    }

    public static int GetProtoDefCmdID(int robotCmdID)
    {

        // Linear scan from index 1 upward that returns the first match, so cost grows with the
        // array length rather than the number of mappings. If one ProtoDef index were assigned
        // twice above, only the later value could be found, because it overwrote the earlier one.
        for (int i = 1; i < m_arr.Length; i++)
        {
            if(m_arr[i]== robotCmdID)
            {
                return i;
            }
        }
        // Zero signals that the robot-side id has no ProtoDef mapping, and callers must treat it
        // as unknown.
        return 0;
    }

    public static int GetRobotCmdID(int protoDefCmdID)
    {
        // Zero and negative ids, and ids at or past the array end, return 0 instead of throwing;
        // unmapped ids inside the range also give 0.
        if (protoDefCmdID <= 0)
            return 0;

        if (protoDefCmdID >= m_arr.Length)
            return 0;

        return m_arr[protoDefCmdID];
    }
}
