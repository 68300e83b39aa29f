/*
 * Lazily created singleton that holds the live robots. InstantiateRobot creates a robot whose
 * object type comes from the request, fills its synced position, rotation, parent and owner, and
 * broadcasts an InstantiationAck with the new netId to all simulators. DestroyRobotByUserId
 * removes every robot owned by a user and logs each removal.
 */
using System.Collections.Generic;
using SimulatorClientProto;

public class NetRobotManager : GameServiceObject
{
    private static NetRobotManager m_instance;
    public static NetRobotManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new NetRobotManager();
            return m_instance;
        }
    }
    //全局机器人数据，可以通过这个访问在场的机器人
    public List<RobotNetObject> robots;

    private NetRobotManager()
    {
        robots = new List<RobotNetObject>();
    }
    
    public void InstantiateRobot(InstantiationReq req)
    {
        // Unlike bullets, robots keep the request's ObjectType, both on the object and in the ack.
        RobotNetObject robot = new RobotNetObject(req.ObjectType);
        robots.Add(robot);
        robot.RtData.x = req.Position.X;
        robot.RtData.y = req.Position.Y;
        robot.RtData.z = req.Position.Z;
        robot.RtData.rx = req.Rotation.X;
        robot.RtData.ry = req.Rotation.Y;
        robot.RtData.rz = req.Rotation.Z;
        robot.RtData.rw = req.Rotation.W;
        robot.RtData.parentId = req.ParentId;
        robot.RtData.userId = req.UserId;

        InstantiationAck ack = new InstantiationAck();
        ack.UserId = robot.RtData.userId;
        ack.Position = req.Position;
        ack.Rotation = req.Rotation;
        ack.UserId = req.UserId;
        ack.ObjectType = req.ObjectType;
        ack.ParentId = req.ParentId;
        ack.NetWorkId = robot.netId;
        PostProto(ProtoDef.InstantiationAck, ack, UserID.SIMULATOR_INDEX_ALL);

        Shell.LogInfo_Debug(LogType.Log_Other, 0, "网络对象[{0}]已创建", robot.netId);
    }

    public void DestroyRobotByUserId(int userId)
    {
        List<RobotNetObject> removeArray = new List<RobotNetObject>();
        foreach (var robot in robots)
        {
            if (robot.RtData.userId == userId)
            {
                removeArray.Add(robot);
            }
        }
        // Matches are gathered first and destroyed in a second loop, because a robot's OnDestroy
        // removes it from robots and the first loop must not see the list change.
        foreach (var item in removeArray)
        {
            ServiceObject.Destroy(item);
            Shell.LogErrorOnConsole("机器人[{0}]移除", item.RtData.userId);
        }
    }


}
