/*
 * Shows one supply station's status, chosen by the inspector userid, from
 * DataManager.supplyStatus. Start passes that id to Init, which sets the title. Update stops early
 * for ids outside 1–4 or for an offline station; otherwise it refreshes counts, state text and
 * fault text in that order. Counts are rewritten every frame, while the state text changes only
 * when the state code changes. Two buttons send the clear and reload GM commands once logged in.
 */
using TMPro;
using UnityEngine;

public class SupplyWidget : MonoBehaviour
{
    /// <summary>
    /// The station id (1-4), set in the scene; Start passes it to Init.
    /// </summary>
    public byte userid;
    /// <summary>
    /// Stays 0 until Init runs, and Update does nothing while it is outside 1–4.
    /// </summary>
    int m_userid;
    public TextMeshPro title;
    public TextMeshPro connect;
    public TextMeshPro state;
    public TextMeshPro usableBox;
    public TextMeshPro studentUsableBulletsNum;
    public TextMeshPro usedBox;
    public TextMeshPro usedBulletsNum;
    public TextMeshPro bulletsLeakNum;
    public TextMeshPro nextAddBulletsNum;
    public TextMeshPro makeFreedNum;
    public TextMeshPro curFreedNum;
    public TextMeshPro error;

    public ComplexBtn clearBullets;
    public ComplexBtn reloadBullets;

    DataManager m_data;

    int m_connect;
    int m_state;
    int m_errortype;
    int m_usableBox;
    int m_studentUsableNum;
    int m_usedBox;
    int m_studentUsedNum;
    uint m_leakNum;
    int m_nextAddNum;
    int m_makeFreedBox;
    int m_curFreedBox;

    /// <summary>
    /// Ids other than 1–4 store the id but leave the title text as it was.
    /// </summary>
    public void Init(byte userid) {
        m_userid = userid;
        if (m_userid == 1)
        {
            title.text = "红方1号补给站";
        }
        if (m_userid == 2)
        {
            title.text = "红方2号补给站";
        }
        if (m_userid == 3)
        {
            title.text = "蓝方1号补给站";
        }
        if (m_userid == 4)
        {
            title.text = "蓝方2号补给站";
        }
    }

    void Start() {
        Init(userid);
        m_data = DataManager.Instance;
        clearBullets.AddListener(OnClearBullets);
        reloadBullets.AddListener(OnReloadBullets);
    }

    void Update() {
        if (m_userid!=1&&m_userid!=2&&m_userid!=3&&m_userid!=4)
        {
            return;
        }
        // Offline means ClearUIData has zeroed the counts; the state and fault texts keep their
        // values.
        if (!UpdateConnection())
        {
            return;
        }
        UpdateInfos();
        UpdateState();
        UpdateErrorState();
    }

    bool UpdateConnection() {
        if (m_connect != m_data.supplyStatus[m_userid].connect)
        {
            m_connect = m_data.supplyStatus[m_userid].connect;
        }
        // Only 1 counts as online.
        if (m_connect == 1)
        {
            connect.text = "在线";
            return true;
        }
        else
        {
            connect.text = "离线";
            ClearUIData();
            return false;
        }
    }

    void UpdateInfos() {
        if (m_studentUsableNum != m_data.supplyStatus[m_userid].usableBullets)
        {
            m_studentUsableNum = m_data.supplyStatus[m_userid].usableBullets;
        }
        if (m_studentUsedNum != m_data.supplyStatus[m_userid].usedBullets)
        {
            m_studentUsedNum = m_data.supplyStatus[m_userid].usedBullets;
        }
        if (m_nextAddNum != m_data.supplyStatus[m_userid].nextaddBullets)
        {
            m_nextAddNum = m_data.supplyStatus[m_userid].nextaddBullets;
        }
        if (m_usableBox != m_data.supplyStatus[m_userid].readyBox)
        {
            m_usableBox = m_data.supplyStatus[m_userid].readyBox;
        }
        if (m_usedBox != m_data.supplyStatus[m_userid].freedBox)
        {
            m_usedBox = m_data.supplyStatus[m_userid].freedBox;
        }
        // Box counts are shown as 50 rounds per box, so 3 ready boxes display 150.
        usableBox.text = (m_usableBox * 50) + "";
        studentUsableBulletsNum.text = m_studentUsableNum + "";
        usedBox.text = (m_usedBox * 50) + "";
        usedBulletsNum.text = m_studentUsedNum + "";
        bulletsLeakNum.text = m_leakNum + "";
        nextAddBulletsNum.text = m_nextAddNum + "";
    }

    void UpdateState() {
        // Only a changed state code rewrites the text; codes other than 0–3 keep the previous one.
        if (m_state != m_data.supplyStatus[m_userid].state)
        {
            m_state = m_data.supplyStatus[m_userid].state;
            switch (m_state)
            {
                case 0:
                    state.text = "空闲";
                    break;
                case 2:
                    state.text = "装填中";
                    break;
                case 1:
                    state.text = "释放中";
                    break;
                case 3:
                    state.text = "无初始化";
                    break;
                default:
                    break;
            }
        }
    }

    void UpdateErrorState() {
        int[] errorcodeArr = m_data.supplyStatus[m_userid].errorCodeArr;
        // A first code of 0 means no fault and empties the label, whatever the later entries hold.
        if (errorcodeArr[0]==0)
        {
            error.text = "无";
            error.text = string.Empty;
            return;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Codes 1–8 each append a description; code 8 has no match in SupplyPanelItem, and any
        // other value is skipped.
        foreach (int code in m_data.supplyStatus[m_userid].errorCodeArr)
        {
            if (code == 1)
            {
                sb.Append("拨弹轮0号故障 ");
            }
            if (code == 2)
            {
                sb.Append("拨弹轮1号故障 ");
            }
            if (code == 3)
            {
                sb.Append("拨弹轮通道选择器0号故障 ");
            }
            if (code == 4)
            {
                sb.Append("供弹盒0号故障 ");
            }
            if (code == 5)
            {
                sb.Append("供弹盒1号故障 ");
            }
            if (code == 6)
            {
                sb.Append("供弹盒2号故障 ");
            }
            if (code == 7)
            {
                sb.Append("挡板故障 ");
            }
            if (code == 8)
            {
                sb.Append("子弹称故障 ");
            }
        }
        error.text = sb.ToString();
    }

    /// <summary>
    /// Clears only the numeric labels; the cached fields, title, state and fault texts keep their
    /// values.
    /// </summary>
    void ClearUIData() {
        usableBox.text = "0";
        studentUsableBulletsNum.text = "0";
        usedBox.text = "0";
        usedBulletsNum.text = "0";
        bulletsLeakNum.text = "0";
        nextAddBulletsNum.text = "0";
        makeFreedNum.text = "0";
        curFreedNum.text = "0";
    }

    void OnClearBullets() {
        // LoginStatus 1 means logged in; otherwise a message box reports no server connection and
        // nothing is sent.
        if (m_data.LoginStatus != 1)
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        // Frees 1800 rounds with the referee (60) as refiller, as the panel's buttons do, to empty
        // the station. A confirmation box then names the station title.
        GMWidget.SendGMComment("-supplyfreed {0} {1} {2}", m_userid, UserID.ServerUI, 1800);
        UIWidgetFactory.ShowMessageBox("已请求清空{0}", title.text);
    }

    void OnReloadBullets() {
        if (m_data.LoginStatus != 1)
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        // Sends the same reload command and argument as SupplyPanelItem's reload button.
        GMWidget.SendGMComment("-supplyreload {0} {1}", m_userid, 1);
    }
}
