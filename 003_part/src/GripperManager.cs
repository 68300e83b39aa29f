/*
 * Drives a five-gripper status display each frame and reports gripper faults. Update falls back to
 * Clear when the server link is down or m_data.gripper is null. Otherwise it refreshes the
 * connection icon, then the per-gripper clamp text, then errors, in that order because UpdateError
 * reads m_connect. Any fault sets hasGripperException and posts the combined text to EnvWidget
 * under id 18; otherwise empty text is posted. The button opens the GripperPanel prefab.
 */
using UnityEngine;
using TMPro;

public class GripperManager : MonoBehaviour {
    #region 变量
    public string envName = "机械爪";
    public SpriteRenderer connect;

    /// <summary>
    /// Must hold at least lengh (5) labels, because UpdateState and Clear write indexes 0 to 4
    /// without a check.
    /// </summary>
    public TextMeshPro[] stateArr;

    public ComplexBtn openElevatorPanel;

    DataManager m_data;
    int m_connect;
    /// <summary>
    /// Sets the gripper count for every loop here; gripperStates, errors and IDs must each have at
    /// least this many entries.
    /// </summary>
    private byte lengh = 5;
    #endregion

    #region unity方法
    // Use this for initialization
    void Start () {
        m_data = DataManager.Instance;
        openElevatorPanel.AddListener(OnOpenELevatorPanel);
    }
	
	// Update is called once per frame
	void Update () {
        if (!Utility.IsConnectServer() || m_data.gripper == null)
        {
            Clear();
            return;
        }
        UpdateConncetion();
        UpdateState();
        UpdateError();
    }
    #endregion
    #region 方法
    private void OnOpenELevatorPanel()
    {
        PannelManager.CreatePannel("Prefabs/EnvWidget/GripperPanel");
    }

    void UpdateConncetion()
    {
        // A value other than 0 or 1 leaves the previous sprite in place.
        m_connect = m_data.gripper.isconnect;
        if (m_connect == 0)
        {
            connect.sprite = SpritesManager.GetSprite_Static("robot_error");
        }
        if (m_connect == 1)
        {
            connect.sprite = SpritesManager.GetSprite_Static("robot_suc");
        }
    }

    void UpdateState()
    {
        if(m_data.gripper == null)
        {
            return;
        }
        for(int i = 0; i <lengh;i++)
        {
            if(m_data.gripper.gripperStates[i] ==1)
            {
                stateArr[i].text = "抓紧";
            }
            else
            {
                stateArr[i].text = "打开";
            }
        }
    }

    void UpdateError()
    {
        string ErrorInfo = string.Empty;
        string NoMineralInfo = string.Empty;

        if (m_connect != 1)
        {
            return;
        }

        if (m_data.gripper == null)
        {
            return;
        }

        for (int i = 0; i < lengh; i++)
        {
            if (m_data.gripper.errors[i] == 1)
            {
                // Gripper numbers are 1-based in the text: errors at indexes 0 and 3 give "[机械爪:1号
                // 4号  错误]".
                ErrorInfo += string.Format("{0}号 ", i + 1);
            }
        }

        if (ErrorInfo != string.Empty)
        {
            ErrorInfo = string.Format("[机械爪:{0} 错误]", ErrorInfo);
        }

        // Missing ore counts as a fault only while progress is 3; an IDs value of 0 means gripper
        // i + 1 holds none.
        if (m_data.progress == 3)
        {
            for (int i = 0; i < lengh; i++)
            {
                if (m_data.gripper.IDs[i] == 0)
                {
                    NoMineralInfo += string.Format("{0}号 ", i + 1);
                }
            }

            if(NoMineralInfo != string.Empty)
            {
                NoMineralInfo = string.Format("[机械爪:{0} 无矿石]", NoMineralInfo);
            }
        }

        if (ErrorInfo != string.Empty || NoMineralInfo != string.Empty)
        {
            // ExchangeStation also writes this flag, so whichever Update runs last in a frame
            // decides its value.
            m_data.hasGripperException = true;
            EnvWidget.AddError(18, ErrorInfo + NoMineralInfo);
        }
        else
        {
            m_data.hasGripperException = false;
            EnvWidget.AddError(18, string.Empty);
        }
    }


    void Clear()
    {
        // Clear shows the error icon and labels every gripper "抓紧", the closed text, not the open
        // text.
        connect.sprite = SpritesManager.GetSprite_Static("robot_error");
        for(int i = 0; i < lengh;i++)
        {
            stateArr[i].text = "抓紧";
        }
    }
    #endregion
}
