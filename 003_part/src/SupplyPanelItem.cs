/*
 * Drives one supply-station row of a SupplyPanel, selected by userid, from
 * DataManager.supplyStatus. Every frame, Update refreshes the connection, state, bullet, refiller
 * and button displays. After more than a second of accumulated time it also rebuilds the fault
 * text and hands it to the parent through SetSupplyErrorLabel. The add, reload, reset and restart
 * buttons require a server login and then send GM command strings; reset and restart go through a
 * confirmation dialog.
 */
using System;
using UnityEngine;
using TMPro;

public class SupplyPanelItem : MonoBehaviour {
    /// <summary>
    /// Station id 1–4, used as the supplyStatus index, as the first GM command argument, and to
    /// pick the red (1–2) or blue (3–4) button color.
    /// </summary>
    public int userid;

    public SpriteRenderer connectLabel;
    public TextMeshPro stateLabel;
    public TextMeshPro useableLabel;
    public TextMeshPro usedLabel;

    public TextMeshPro useableBoxLabel;
    public TextMeshPro usedBoxLable;

    public TextMeshPro makerLabel;
    public TextMeshPro nextAddBulletLabel;

    public ComplexBtn add50Btn;
    public ComplexBtn add100Btn;
    public ComplexBtn add200Btn;
    public ComplexBtn restartBtn;
    public ComplexBtn reloadBtn;
    public ComplexBtn resetBtn;
    public SupplyPanel parent;

    /// <summary>
    /// Copies of the last values read; UpdateOther also reads m_state, so UpdateState has to run
    /// before it in each frame.
    /// </summary>
    int m_connect;
    int m_state;
    int m_useable;
    int m_used;
    int m_useableBox;
    int m_usedBox;

    float m_timing = 0;

    DataManager m_data;

    void Start () {
        m_data = DataManager.Instance;
        add50Btn.AddListener(OnAdd50);
        add100Btn.AddListener(OnAdd100);
        add200Btn.AddListener(OnAdd200);
        restartBtn.AddListener(OnRestartAll);
        reloadBtn.AddListener(OnReload);
        resetBtn.AddListener(OnReset);
    }

    void Update () {
        UpdateConnection();
        UpdateState();
        UpdateBullet();
        UpdateOther();
        UpdateButtons();
        m_timing += Time.deltaTime;
        if (m_timing > 1) {
            UpdateErrorState();
        }
    }

    void UpdateConnection() {
        m_connect = m_data.supplyStatus[userid].connect;
        // Only 1 counts as connected; any other value shows the error icon and clears the row.
        if (m_connect == 1)
        {
            connectLabel.sprite = SpritesManager.GetSprite_Static("robot_suc");
        }
        else
        {
            connectLabel.sprite = SpritesManager.GetSprite_Static("robot_error");
            ClearItemData();
        }
    }

    void UpdateState() {
        m_state = m_data.supplyStatus[userid].state;
        // State codes: 0 idle, 1 releasing, 2 loading, 3 not initialized; any other code leaves
        // the previous text.
        switch (m_state) {
            case 0:
                stateLabel.text = "空闲";
                break;
            case 2:
                stateLabel.text = "装填中";
                break;
            case 1:
                stateLabel.text = "释放中";
                break;
            case 3:
                stateLabel.text = "无初始化";
                break;
            default:
                break;
        }
    }

    void UpdateBullet() {
        m_used = m_data.supplyStatus[userid].usedBullets;
        m_useable = m_data.supplyStatus[userid].usableBullets;
        m_usedBox = m_data.supplyStatus[userid].freedBox;
        m_useableBox = m_data.supplyStatus[userid].readyBox;
        usedLabel.text = "已用：" + m_used + "颗";
        useableLabel.text = "可用：" + m_useable + "颗";
        usedBoxLable.text = "已释放：" + m_usedBox + "盒";
        useableBoxLabel.text = "可释放：" + m_useableBox + "盒";
    }

    void UpdateOther() {
        int makerid = m_data.supplyStatus[userid].makerRobotid;
        int makeNum = m_data.supplyStatus[userid].makeBullets;
        // makerRobotid 0 means no refill has been recorded. While the station is releasing (state
        // 1) the label says current refill, otherwise last refill.
        if (makerid == 0) {
            makerLabel.text = "无补弹记录";
        }
        else {
            string supplyName = GetMakerName(makerid);
            if (m_state == 1) {
                makerLabel.text = $"当前补弹：{supplyName} {makeNum}颗";
            }
            else {
                makerLabel.text = $"最后补弹：{supplyName} {makeNum}颗";
            }
        }
        // Remaining seconds are rounded up, so a timespan of 2.1 shows as 3s.
        int timing = (int)Math.Ceiling(m_data.supplyStatus[userid].timespan);
        int addNum = m_data.supplyStatus[userid].nextaddBullets;
        nextAddBulletLabel.text = $"{timing}s后加可用弹{addNum}颗";
    }

    /// <summary>
    /// The checks are independent and the last matching one wins. ServerUI maps to the referee
    /// text, 4 to R4 and 103 to B3; an unmatched id gives an empty name.
    /// </summary>
    string GetMakerName(int makerid) {
        string name = string.Empty;
        if (makerid == UserID.ServerUI) {
            name = "裁判";
        }
        if (makerid >= 1 && makerid <= 10) {
            name = "R" + makerid;
        }
        if (makerid >= 101 && userid <= 110) {
            name = "B" + (makerid - 100);
        }
        return name;
    }

    void UpdateButtons() {
        // Only the state code 0 enables the buttons. Reset and restart are in neither set, so they
        // stay clickable in every state.
        if (m_data.supplyStatus[userid].state == 0) {
            EnableAllButton();
        }
        else {
            DisableAllButton();
        }
    }

    void DisableAllButton() {
        DisableButton(add50Btn);
        DisableButton(add100Btn);
        DisableButton(add200Btn);
        DisableButton(reloadBtn);
    }

    void EnableAllButton() {
        EnableButton(add50Btn);
        EnableButton(add100Btn);
        EnableButton(add200Btn);
        EnableButton(reloadBtn);
    }

    /// <summary>
    /// Turns off the button's BoxCollider2D and tints its child sprite with the parent's gray
    /// color.
    /// </summary>
    void DisableButton(ComplexBtn btn) {
        var col = btn.btn_obj.GetComponent<BoxCollider2D>();
        var rect = btn.btn_obj.GetComponentInChildren<SpriteRenderer>();
        col.enabled = false;
        rect.color = parent.graycolor;
    }

    void EnableButton(ComplexBtn btn) {
        var col = btn.btn_obj.GetComponent<BoxCollider2D>();
        var rect = btn.btn_obj.GetComponentInChildren<SpriteRenderer>();
        col.enabled = true;
        // The color follows the station's side; for an id outside 1–4 the collider is re-enabled
        // but the gray tint stays.
        if (userid==1||userid==2)
        {
            rect.color = parent.redcolor;
        }
        if (userid==3||userid==4)
        {
            rect.color = parent.bluecolro;
        }
    }

    void UpdateErrorState() {
        int[] errorcodeArr = m_data.supplyStatus[userid].errorCodeArr;
        // Nothing is reported when the array is null, its first code is 0, or the station is
        // offline; in those cases state 3 and an empty station are not reported either.
        if (errorcodeArr == null || errorcodeArr[0] == 0 || m_data.supplyStatus[userid].connect == 0) {
            parent.SetSupplyErrorLabel(userid, string.Empty);
            return;
        } else
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(GetSupplyName() + ":");
            if (m_data.supplyStatus[userid].state == 3) {
                sb.Append("无初始化 ");
            }
            if (m_data.supplyStatus[userid].readyBox <= 0)
            {
                sb.Append("补给站空 ");
            }
            byte code;
            for (int i = 0; i < errorcodeArr.Length; i++) {
                // Each code is cast to byte and matched against 1–7. Other values add nothing, and
                // a repeated code repeats its text.
                code= (byte)errorcodeArr[ i];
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
            }
            string str = sb.ToString();
            // A string holding only the name and colon means no recognized fault, so the parent's
            // label is cleared. Example: station 1 with state 3, two ready boxes and codes [4, 0]
            // gives the name, a colon, the not-initialized text and the box-0 fault text.
            if (str == GetSupplyName() + ":")
            {
                parent.SetSupplyErrorLabel(userid, string.Empty);
            }
            else
            {
                parent.SetSupplyErrorLabel(userid,str);
            }
        }
    }

    void OnAdd50() {
        if (!IsConnectServer()) {
            return;
        }
        // Frees 50 rounds at this station with ServerUI as the refiller; OnAdd100 and OnAdd200
        // differ only in the count.
        GMWidget.SendGMComment("-supplyfreed {0} {1} {2}", userid, UserID.ServerUI, 50);
    }

    void OnAdd100() {
        if (!IsConnectServer()) {
            return;
        }
        GMWidget.SendGMComment("-supplyfreed {0} {1} {2}", userid, UserID.ServerUI, 100);
    }

    void OnAdd200() {
        if (!IsConnectServer()) {
            return;
        }
        GMWidget.SendGMComment("-supplyfreed {0} {1} {2}", userid, UserID.ServerUI, 200);
    }

    void OnReload() {
        if (!IsConnectServer()) {
            return;
        }
        GMWidget.SendGMComment("-supplyreload {0} {1}", userid, 1);
    }

    void OnReset() {
        if (!IsConnectServer()) {
            return;
        }
        // ConfirmOrder receives a prompt template, a command template and userid.
        UIWidgetFactory.ConfirmOrder("确认重置{0}号补给站", "-supplyreset {0}", userid);
    }

    void OnRestartAll() {
        if (!IsConnectServer()) {
            return;
        }
        UIWidgetFactory.ConfirmOrder("确认重启{0}号补给站", "-supplyrestart {0}", userid);
    }

    bool IsConnectServer() {
        // LoginStatus 1 means logged in; otherwise a message box reports no server connection and
        // no command is sent.
        if (m_data.LoginStatus != 1) {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Zeroes the cached counts, shows the offline and zero texts, and clears this station's fault
    /// label in the parent.
    /// </summary>
    void ClearItemData() {
        m_used = 0;
        m_state = 0;
        m_useable = 0;
        m_usedBox = 0;
        m_useableBox = 0;
        stateLabel.text="离线";
        usedLabel.text = "已用:0";
        useableLabel.text = "可用:0";
        parent.SetSupplyErrorLabel(userid,string.Empty);
    }

    string GetSupplyName() {
        // Ids outside 1–4 give an empty name, so the fault prefix becomes just a colon.
        string str = string.Empty;
        if (userid==1)
        {
            str = "红方1号补给站";
        }
        if (userid==2)
        {
            str = "红方2号补给站";
        }
        if (userid==3)
        {
            str = "蓝方1号补给站";
        }
        if (userid==4)
        {
            str = "蓝方2号补给站";
        }
        return str;
    }
}
