/*
 * Lazily created single holder for an array of Robot_Item panels, one slot per robot id below
 * RobotUserID.ROBOT_MAX. The instance is built on first access to Instance and caches
 * DataManager.Instance.
 */
using UnityEngine;

public class RobotManager
{
    public Robot_Item[] robot_Items = new Robot_Item[RobotUserID.ROBOT_MAX];
    private static RobotManager instance = null;

    private DataManager m_data;
    private RobotManager
        ()
    {
        m_data = DataManager.Instance;
    }

    public static RobotManager Instance
    {
        get
        {
            if (instance == null)
                instance = new RobotManager();
            return instance;
        }
    }
}
