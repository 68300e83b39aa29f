/*
 * Shows one team's exchange station each frame: coin count, gold and silver ore counts, a
 * connection icon and an infrared warning, all read from DataManager. userid selects the team and
 * is used as index userid - 1 into teamInfos and directly into mineralInfo. When the server link
 * is down or the team has no mineral data, Clear resets the labels. Otherwise connection, counts
 * and error run in that order, because UpdateError reads the m_connect value that UpdateConncetion
 * has just stored.
 */
using UnityEngine;
using TMPro;

public class ExchangeStation : MonoBehaviour
{
    #region 变量
    public string envName = "兑换站";

    /// <summary>
    /// Must be 1 (red) or 2 (blue): Update indexes teamInfos[userid - 1], and GetEnvId returns 0
    /// for any other value.
    /// </summary>
    public byte userid;
    public SpriteRenderer connect;
    public TextMeshPro goldNum;
    public TextMeshPro silverNum;
    public TextMeshPro coinNum;
    public TextMeshPro ExchangeStationError;

    private DataManager m_data;
    private byte m_connect;
    #endregion

    #region unity方法
    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
    }
    // Update is called once per frame
    void Update()
    {
        // The coin count is written before the connection check, so it keeps updating even on
        // frames where Clear runs.
        coinNum.text = (m_data.teamInfos[userid - 1].coinNum).ToString();
        if (!Utility.IsConnectServer() ||m_data.mineralInfo[userid] == null)
        {
            Clear();
            return;
        }
        UpdateConncetion();
        UpdateState();
        UpdateError();
    }
    private void UpdateError()
    {
        string Type;
        if (userid == 1) { Type = "红"; } else { Type = "蓝"; }
        string ErrorInfo = string.Empty;
        if (m_data.mineralInfo[userid] == null)
        {
            return;
        }
        if (m_connect == 0)
        {
            return;
        }
        for (int i = 0; i < 2; i++)
        {
            // A state of 0 marks beam i (0 or 1) as triggered; with both beams triggered,
            // ErrorInfo becomes "0号红外 1号红外 ".
            if (m_data.mineralInfo[userid].InfraredState[i] == 0)
            {
                ErrorInfo += string.Format("{0}号红外 ", i);
            }
        }

        if (ErrorInfo != string .Empty)
        {
            ExchangeStationError.text = "红外被触发";
            ExchangeStationError.color = Color.yellow;
        }
        else
        {
            ExchangeStationError.text = string.Empty;
        }

        //上传错误
        if(m_data.progress == 3)
        {
            if(ErrorInfo != string.Empty)
            {
                EnvWidget.AddError(GetEnvId(), string.Format("[{0}兑换站:{1} 红外被触发]", Type,ErrorInfo));
                m_data.hasGripperException = true;
            }
            else
            {
                // With no triggered beam, an empty error is posted under the same id and the
                // shared flag is reset; GripperManager also writes hasGripperException, so the
                // last Update to run in a frame sets its value.
                EnvWidget.AddError(GetEnvId(), string.Empty);
                m_data.hasGripperException = false;
            }

        }
    }
    private void UpdateState()
    {

        if(m_data.mineralInfo[userid] == null)
        {
            return;
        }
        goldNum.text = m_data.mineralInfo[userid].GoldCount.ToString();
        silverNum.text = m_data.mineralInfo[userid].SilverCount.ToString();
    }

    private void UpdateConncetion()
    {
        if (m_data.mineralInfo[userid] == null)
        {
            return;
        }
         m_connect = m_data.mineralInfo[userid].isConnect;
        if (m_connect == 0)
        {
            connect.sprite = SpritesManager.GetSprite_Static("robot_error");
        }
        if (m_connect == 1)
        {
            connect.sprite = SpritesManager.GetSprite_Static("robot_suc");
        }
    }

    private void Clear()
    {
        goldNum.text = "0";
        silverNum.text = "0";
        ExchangeStationError.text = string.Empty;
        ExchangeStationError.color = Color.white;
    }

    private byte GetEnvId()
    {
        // Red maps to env id 19 and blue to 20, next to the gripper's id 18 in GripperManager.
        if (userid == 1) { return 19;  }
        if (userid == 2) { return 20; }
        return 0;
    }
    #endregion
}
