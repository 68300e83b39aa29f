/*
 * Two referee buttons that request a "-kill" order for red robot 9 or blue robot 109. Update turns
 * each button sprite gray while that robot's hp is 0 and red otherwise. Before the order,
 * CheckException blocks it with a message when progress is 0 or the robot is not connected or has
 * not joined.
 */
using UnityEngine;

public class SentOffRobot : MonoBehaviour {
    DataManager m_data;
    public ComplexBtn SentOfR8;
    public ComplexBtn SentOfB8;
    public SpriteRenderer SentOfR8Sprite;
    public SpriteRenderer SentOfB8Sprite;

    void Start () {
        m_data = DataManager.Instance;
        SentOfR8.AddListener(OnSentOfR8);
        SentOfB8.AddListener(OnSentOfB8);

    }

	void Update () {
        if(m_data.robots[9].curhp == 0)
        {
            SentOfR8Sprite.color = Color.gray;
        } else
        {
            SentOfR8Sprite.color = Color.red;
        }
        if (m_data.robots[109].curhp == 0)
        {
            SentOfB8Sprite.color = Color.gray;
        }
        else
        {
            SentOfB8Sprite.color = Color.red;
        }
    }

    //击杀指定id号机器人
    private void KillRobot(int robotid)
    {
        if (CheckException(robotid)){ return; }
        // Passes a prompt and a command template with the same robot id, so 109 fills "-kill {0}"
        // as "-kill 109".
        UIWidgetFactory.ConfirmOrder("Confirm {0} Robot Defeat", "-kill {0}", robotid);
    }
    //裁判击败蓝8
    private void OnSentOfB8()
    {
        KillRobot(109);
    }
    //裁判击败红8
    private void OnSentOfR8()
    {
        KillRobot(9);
    }
    private bool CheckException(int robotid)
    {
        // A progress value of 0 is taken to mean there is no server connection, and the checks
        // stop at the first failure.
        if (m_data.progress == 0)
        {
            UIWidgetFactory.ShowMessageBox("Server not connected");
            return true;
        }
        if (!m_data.robots[robotid].robotStatus.connState)
        {
            UIWidgetFactory.ShowMessageBox("该机器人未连接服务器");
            return true;
        }
        if (!m_data.robots[robotid].robotStatus.joinState)
        {
            UIWidgetFactory.ShowMessageBox("This robot has not entered the stage");
            return true;
        }
        return false;
    }
}
