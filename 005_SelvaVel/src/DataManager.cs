using System.Collections.Concurrent;
using Google.Protobuf;
using System.Numerics;
using ServiceStack.Redis;
using MySql.Data.MySqlClient;


/// <summary>
/// Robot transform, gimbal pitch and yaw poses, hp and wheel offsets; every field is marked
/// ClientVar with Broadcast.
/// </summary>
public class RobotNetData:ReflectData
{
    /// <summary>
    /// Positions and quaternion parts (x, y, z, w) are kept as separate floats, and each one is
    /// marked on its own for broadcast.
    /// </summary>
    [ClientVar(Net_Attribute.Broadcast)] public float x;
    [ClientVar(Net_Attribute.Broadcast)] public float y;
    [ClientVar(Net_Attribute.Broadcast)] public float z;

    [ClientVar(Net_Attribute.Broadcast)] public float rx;
    [ClientVar(Net_Attribute.Broadcast)] public float ry;
    [ClientVar(Net_Attribute.Broadcast)] public float rz;
    [ClientVar(Net_Attribute.Broadcast)] public float rw;
    
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosX;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosY;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchPosZ;

    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotX;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotY;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotZ;
    [ClientVar(Net_Attribute.Broadcast)] public float gPitchRotW;


    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosX;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosY;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawPosZ;

    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotX;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotY;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotZ;
    [ClientVar(Net_Attribute.Broadcast)] public float gYawRotW;

    //base
    [ClientVar(Net_Attribute.Broadcast)] public float brx;
    [ClientVar(Net_Attribute.Broadcast)] public float bry;
    [ClientVar(Net_Attribute.Broadcast)] public float brz;
    [ClientVar(Net_Attribute.Broadcast)] public float brw;

    //robot
    [ClientVar(Net_Attribute.Broadcast)] public float robotx;
    [ClientVar(Net_Attribute.Broadcast)] public float roboty;
    [ClientVar(Net_Attribute.Broadcast)] public float robotz;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotx;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRoty;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotz;
    [ClientVar(Net_Attribute.Broadcast)] public float robotRotw;

    [ClientVar(Net_Attribute.Broadcast)] public int curhp;
    [ClientVar(Net_Attribute.Broadcast)] public int maxhp;

    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetFL;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetFR;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetBL;
    [ClientVar(Net_Attribute.Broadcast)] public float wheelOffsetBR;
}

/// <summary>
/// Declares no fields of its own, so only what ReflectData carries is left.
/// </summary>
public class BulletNetData:ReflectData
{

}

/// <summary>
/// Uses SyncVar where the robot and caisson data use ClientVar.
/// </summary>
public class RuneNetData:ReflectData
{
    [SyncVar(Net_Attribute.Broadcast)] public short ctl_mode;		//符控制方式
	[SyncVar(Net_Attribute.Broadcast)] public short rotate_speed;		//符旋转速度
	[SyncVar(Net_Attribute.Broadcast)] public short pos_deg;			//符角度
	[SyncVar(Net_Attribute.Broadcast)] public byte arm0_light;			//0号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm1_light;			//1号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm2_light;			//2号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm3_light;			//3号臂的亮灯限位
	[SyncVar(Net_Attribute.Broadcast)] public byte arm4_light;			//4号臂的亮灯限位

    //大符转动速度弧度值字段
    [SyncVar(Net_Attribute.ClientOnly)]public float xRotationAngle;

}


public class SupplyNetData:ReflectData
{
    [SyncVar(Net_Attribute.Broadcast)] public byte totalBoxNum;
    [SyncVar(Net_Attribute.Broadcast)] public byte reloadEnable;
    [SyncVar(Net_Attribute.Broadcast)] public byte freedBoxNum;
    [SyncVar(Net_Attribute.Broadcast)] public byte exportState;
}

public class BaseStationNetData:ReflectData
{
    [SyncVar(Net_Attribute.Broadcast)] public byte baseStatus;
    [SyncVar(Net_Attribute.Broadcast)] public float baseHpPercent;
}

public class ElevatorNetData:ReflectData
{
    /// <summary>
    /// Nine elevator states, each stored as one byte and starting at 0.
    /// </summary>
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_0 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_1 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_2 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_3 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_4 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_5 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_6 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_7 = 0;
    [SyncVar(Net_Attribute.Broadcast)] public byte elevator_8 = 0;
}

public class CaissonNetData:ReflectData
{
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_x;
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_y;
    [ClientVar(Net_Attribute.Broadcast)] public float cassion_position_z;
    [ClientVar(Net_Attribute.Broadcast)] public float rx;
    [ClientVar(Net_Attribute.Broadcast)] public float ry;
    [ClientVar(Net_Attribute.Broadcast)] public float rz;
    [ClientVar(Net_Attribute.Broadcast)] public float rw;
}
