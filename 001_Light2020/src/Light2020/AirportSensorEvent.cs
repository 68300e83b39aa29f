namespace Light2020
{
    /**
     * 停机坪充电控制类型   自动充电 或 服务器控制充电
     */
    public class AirParkingCtrlType
    {
        /// <summary>
        /// Charging control mode: automatic or controlled by the server.
        /// </summary>
        public const byte auto = 0;
        public const byte serverCtrl = 1;
    }

    /**
     * 停机坪状态类型  无飞机 有飞机
     */
    public class AirportType
    {
        /// <summary>
        /// Pad occupancy; Airport.Update compares airportInfo.state against these values.
        /// </summary>
        public const byte NoPlane = 0;
        public const byte HavePlane = 1;
    }

    /**
     * 停机坪错误状态类型  正常 充电异常 停机位异常
     */
    public class AirParkErrorType
    {
        /// <summary>
        /// Pad error level, where 0 is normal, 1 is a charging fault and 2 is a parking fault.
        /// </summary>
        public const byte normal = 0;
        public const byte warning = 1;
        public const byte error = 2;
    }

    /**
     * 飞机状态类型  添加能量 充能满 飞机启动 飞机关闭
     */
    public class AirplaneState
    {
        /// <summary>
        /// Aircraft charge and power events. Numbering starts at 1.
        /// </summary>
        public const byte Airplane_AddEnery = 1;
        public const byte Airplane_EneryFull = 2;
        public const byte Airplane_PowerOn = 3;
        public const byte Airplane_PowerOff = 4;
    }
}
