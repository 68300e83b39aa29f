/// <summary>
/// Groups protocol constants. EnvAckDef values are the wait types passed to CreateAckWaiter and
/// matched in CheckAck, with 0 meaning none. The other classes hold codes for air-park control,
/// occupancy, error level, airplane state and connection, where offline 0 is the value that blocks
/// ack waiters.
/// </summary>
public class EnvAckDef {
	public const int None = 0;
	public const int Supply_ReloadOn = 1;		//供弹站上弹应答
	public const int Supply_ReloadOff = 2;		//供弹站下弹应答
    public const int Supply_Freed = 3;          //供弹站解锁手动
	public const int Safety_FlycatAck = 4;		//飞猫应答
	public const int Safety_LiftAck = 5;        //升降机应答
}

public class AirParkingCtrlType {
	public const byte auto = 0;
	public const byte serverCtrl = 1;
}

public class AirportType { //场地状态
	public const byte NoPlane = 0;
	public const byte HavePlane = 1;
}

public class AirParkErrorType {
	public const byte normal = 0;
	public const byte warning = 1;
	public const byte error = 2;
}

public class AirplaneState {
	public const byte Airplane_AddEnery = 1;
	public const byte Airplane_EneryFull = 2;
	public const byte Airplane_PowerOn = 3;
	public const byte Airplane_PowerOff = 4;
}

public class EnvConnectionDef {
	public const int offline = 0;
	public const int online = 1;
}
