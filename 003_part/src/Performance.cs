/*
 * Shows the three performance types chosen by each of four robots per team. Start registers
 * OnPerformanceSync with the main loop for the performance notify. Each message's clientid is
 * mapped to a robot id, and for a nonzero id the whole message is stored in m_data.robots. Update
 * then, for robot ids 1, 3, 4, 5 (red) and 101, 103, 104, 105 (blue), decodes entries 0 to 2 of
 * data from Base64 to GB2312 text and joins them with two spaces.
 */
using MyTools;
using TMPro;
using UnityEngine;

/// <summary>
/// 性能体系
/// </summary>
public class Performance : MonoBehaviour {
    public TextMeshPro r1, r3, r4, r5;
    public TextMeshPro b1, b3, b4, b5;
    DataManager m_data;

    void Start ()
    {
        m_data = DataManager.Instance;
        // Registration happens once, and the handler writes shared DataManager state that Update
        // reads on later frames.
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.S2C_性能体系_Notify_数据, OnPerformanceSync);
    }

    //机器人性能接受器
    private void OnPerformanceSync(RecvProtoEvent ev)
    {
        S2C_性能体系_Notify_数据 s2c_ext = (S2C_性能体系_Notify_数据)ev.proto;
        int RobotId = UserIDConvertor.GetRobotIDbyClientID(s2c_ext.clientid);
        // A clientid with no robot mapping yields 0, and the message is dropped.
        if (RobotId != 0)
        {
            // The new message replaces the stored one whole, so the labels show the most recent
            // three types.
            m_data.robots[RobotId].performance = s2c_ext;
        }
    }

    void Update ()
    {
        // data stays null until a message for this robot arrives; once set, it must hold at least
        // three entries, because indexes 0 to 2 are read unchecked.
        if (m_data.robots[1].performance.data != null)
        {
            r1.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[0].性能类型)+ "  " +
                UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[1].性能类型)+ "  " +
                UserIDConvertor.GetGB2312FromBase64(m_data.robots[1].performance.data[2].性能类型);
        }
        if (m_data.robots[3].performance.data != null)
        {
            r3.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[3].performance.data[2].性能类型);
        }
        if (m_data.robots[4].performance.data != null)
        {
            r4.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[4].performance.data[2].性能类型);
        }
        if (m_data.robots[5].performance.data != null)
        {
            r5.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[5].performance.data[2].性能类型);
        }
        
        // Blue robot ids are the red ids plus 100, so 101 pairs with 1.
        if (m_data.robots[101].performance.data != null)
        {
            b1.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[101].performance.data[2].性能类型);
        }
        if (m_data.robots[103].performance.data != null)
        {
            b3.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[103].performance.data[2].性能类型);
        }
        if (m_data.robots[104].performance.data != null)
        {
            b4.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[104].performance.data[2].性能类型);
        }
        if (m_data.robots[105].performance.data != null)
        {
            b5.text = UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[0].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[1].性能类型) + "  " +
            UserIDConvertor.GetGB2312FromBase64(m_data.robots[105].performance.data[2].性能类型);
        }
    }
}
