/*
 * Robot synced data, adding the owner and parent ids copied from the request.
 */
using SimulatorClientProto;

public class SvcRobotNetData : RobotNetData
{
    public int userId;
    public int parentId;
    public SvcRobotNetData()
    {

    }
}
