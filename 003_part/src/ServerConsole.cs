using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class ServerConsole : MonoBehaviour
{
    #region 变量
    public TextMeshPro status;

    public ComplexBtn BtnOpenConsole;
    public ComplexBtn BtnHideConsole;
    public ComplexBtn BtnCloseConsole;
    private DataManager m_data;
    #endregion
    #region unity方法
    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        BtnOpenConsole.AddListener(OnBtnOpenConsole);
        BtnCloseConsole.AddListener(OnBtnCloseConsole);
        BtnHideConsole.AddListener(OnBtnBtnHideConsole);
    }
    //隐藏控制台
    private void OnBtnBtnHideConsole()
    {
        // Show and hide are only sent when ServeruiID is 60; on any other id the click does
        // nothing and logs nothing.
        if (DataManager.ServeruiID == UserID.ServerUI)
        {
            GMWidget.SendGMCommentForce("-console {0}", 0);
            Debug.Log("隐藏服务器console");
        }
    }
    //关闭服务器
    private void OnBtnCloseConsole()
    {
        // Ends the process named SelvaVel directly instead of sending a command, so it works even
        // when no command channel is open.
        Utility.KillProcess("SelvaVel");
        Debug.Log("关闭服务器");
    }

    private void OnBtnOpenConsole()
    {
        if (DataManager.ServeruiID == UserID.ServerUI)
        {
            GMWidget.SendGMCommentForce("-console {0}", 1);
            Debug.Log("显示服务器console");
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Shows the test mode flag each frame, not the state of the console window.
        if (DataManager.Instance.isTestMode)
        {
            status.text = "打开";
        }
        else
        {
            status.text = "关闭";
        }
    }
    #endregion
}
