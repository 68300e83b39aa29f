/*
 * Panel for inspecting and releasing the five grippers. Each numbered button calls DropGripper
 * with 1 to 5, which sends "-drop n" when LoginStatus is 1. The all button sends 255 when
 * connected. Update runs UpdateError first. Then, if the link is down or there is no gripper data,
 * it blanks the error label and shows the error icon; otherwise it refreshes the connection icon
 * and each gripper's clamp and ore text.
 */
using UnityEngine;
using MyTools;
using TMPro;

public class GripperPanel : MonoBehaviour
{
    #region 变量
    public SpriteRenderer connect;
    public TextMeshPro errorLabel;

    public ComplexBtn btnopen1;
    public ComplexBtn btnopen2;
    public ComplexBtn btnopen3;
    public ComplexBtn btnopen4;
    public ComplexBtn btnopen5;

    /// <summary>
    /// Both arrays need five labels, and entry i shows gripper i + 1.
    /// </summary>
    public TextMeshPro[] stateArr;
    public TextMeshPro[] stateIro;

    public ComplexBtn allUp;

    DataManager m_data;
    int m_connect;
    #endregion

    #region unity方法
    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        allUp.AddListener(OnAllUp);
        btnopen1.AddListener(OnOPen1);
        btnopen2.AddListener(OnOPen2);
        btnopen3.AddListener(OnOPen3);
        btnopen4.AddListener(OnOPen4);
        btnopen5.AddListener(OnOPen5);
    }
    private void OnOPen1()
    {
        DropGripper(1);
    }
    private void OnOPen2()
    {
        DropGripper(2);
    }
    private void OnOPen3()
    {
        DropGripper(3);
    }
    private void OnOPen4()
    {
        DropGripper(4);
    }
    private void OnOPen5()
    {
        DropGripper(5);
    }

    private void DropGripper(int i)
    {
        // This check uses LoginStatus == 1, whereas OnAllUp checks Utility.IsConnectServer
        // instead.
        if (m_data.LoginStatus != 1)
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        // The number sent is 1-based, as passed by the OnOPen handlers.
        GMWidget.SendGMComment("-drop {0}", i);//释放指定号爪子
    }
    // Update is called once per frame
    void Update()
    {
        // Because this runs before UpdateConnection, UpdateError sees the m_connect value from the
        // previous frame.
        UpdateError();
        if (!Utility.IsConnectServer() || m_data.gripper == null)
        {
            if (errorLabel.text != string.Empty)
            {
                errorLabel.text = string.Empty;
            }
            connect.sprite = SpritesManager.GetSprite_Static("robot_error");
            return;
        }
        UpdateConnection();
        UpdateState();
    }

    private void UpdateState()
    {
        for (int i = 0; i < 5; i++)
        {
            if (m_data.gripper.gripperStates[i] == 1)
            {
                stateArr[i].text = "抓紧";
            }
            else
            {
                stateArr[i].text = "打开";
            }
            // Only a value of exactly 1 counts as holding ore; any other value shows "无矿石".
            if (m_data.gripper.IDs[i] == 1)
            {
                stateIro[i].text = "有矿石";
            }
            else
            {
                stateIro[i].text = "无矿石";
            }
        }
    }

    private void UpdateConnection()
    {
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

    private void OnAllUp()
    {
        if (!Utility.IsConnectServer())
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
        }
        else
        {
            // The all button sends 255 in place of a single gripper number.
            GMWidget.SendGMComment("-drop {0}", 255);
        }
    }


    private void UpdateError()
    {
        string ErrorInfo = string.Empty;
        if (m_data.gripper == null)
        {
            return;
        }

        // m_connect stays 0 until UpdateConnection has run once, so no error text is shown on the
        // first frame with data.
        if (m_connect != 1)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            if (m_data.gripper.errors[i] == 1)
            {
                // Each entry has a space before and after it: errors on grippers 2 and 5 give
                // "机械爪: 2号  5号  错误".
                ErrorInfo += string.Format(" {0}号 ", i + 1);
            }
        }
        if (ErrorInfo != string.Empty)
        {
            errorLabel.text = string.Format("机械爪:{0} 错误", ErrorInfo);
        }
        else
        {
            errorLabel.text = string.Empty;
        }
    }
    #endregion
}
