/*
 * Shows one robot's fault summary in a status slot. Start caches DataManager and writes the slot
 * name from RobotID and isRedTeam. Every 0.2 seconds Update copies the robot's status fields from
 * DataManager.robots[RobotID] into private mirrors with SyncExceptionData, then builds the display
 * text from those mirrors with UpdateExceptionBar, which also asks GetRobotError about module
 * error info. A robot with any fault gets a yellow list of fault tags and sets
 * DataManager.hasRobotException; otherwise the slot shows a light green "Normal".
 */
using System.Text;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using Message;

public class RobotExceptionWidget : MonoBehaviour
{

    public int RobotID;
    private int m_robotType;
    public bool isRedTeam;
    public TextMeshPro textException;
    public TextMeshPro textName;

    private DataManager m_data;
    private float m_time;

    private bool bException;

    private bool m_wifi;
    private bool m_idconflict;
    private bool m_joinstate;
    private int m_client;

    private bool m_keymoduleOnline;
    private bool m_othermoduleOnline;

    /// <summary>
    /// Each count limits how many entries of the matching flag array UpdateExceptionBar checks, so
    /// it must not exceed that array's length: 3 for LEDs, 10 for armor and 2 for RFID.
    /// </summary>
    private int m_ledNum;
    private bool[] m_led = new bool[3];
    private int m_strikeNum;
    private bool[] m_strike = new bool[10];
    private int m_shootNum;
    private bool[] m_shooter = new bool[3];
    /// <summary>
    /// Marks which of the three shooter slots are fitted; a false shooter flag only counts as a
    /// fault where its slot is fitted.
    /// </summary>
    private bool[] m_hasshooter = new bool[3];
    private int m_rfidNum;
    private bool[] m_rfid = new bool[2];
    private int m_cameraNum;
    private bool m_camera;
    private int m_capNum;
    private bool m_cap;
    private int m_uwbNum;
    private bool m_uwb;

    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
        InitSlotName();
    }

    // Update is called once per frame
    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time > 0.2f)
        {
            // Subtracting the interval instead of resetting to zero keeps the overshoot, e.g. 0.23
            // leaves 0.03, so refreshes average one per 0.2 seconds.
            m_time -= 0.2f;
            SyncExceptionData();
            UpdateExceptionBar();
        }
    }

    private void InitSlotName()
    {
        if (isRedTeam)
        {
            if (RobotID == RobotUserID.ROBOT_REDBASE)
            {
                textName.text = "【RedBase】";
            }
            else
            {
                textName.text = "【Red"+RobotID+"】";
            }
        }
        else
        {
            if(RobotID == RobotUserID.ROBOT_BLUEBASE)
            {
                textName.text = "【BlueBase】";
            }
            else
            {
                // Blue IDs have 100 subtracted for display, e.g. RobotID 103 shows 【Blue3】; red
                // IDs are shown unchanged.
                textName.text = "【Blue"+(RobotID-100)+"】";
            }
        }
    }



    public void OnDestroy()
    {
        
    }

    //跟新当前状态
    void SyncExceptionData()
    {
        // Copies everything in one pass, so UpdateExceptionBar, which runs right after, works from
        // a consistent snapshot; robots[RobotID] must hold an entry for this ID.
        m_robotType = m_data.robots[RobotID].type;
        m_joinstate = m_data.robots[RobotID].robotStatus.joinState;
        m_idconflict = m_data.robots[RobotID].robotStatus.idConflict;
        m_wifi = m_data.robots[RobotID].robotStatus.connState;
        m_client = m_data.robots[RobotID].clientStatusData;

        m_strikeNum = m_data.robots[RobotID].strikeNum;
        m_strike[0] = m_data.robots[RobotID].strike0;
        m_strike[1] = m_data.robots[RobotID].strike1;
        m_strike[2] = m_data.robots[RobotID].strike2;
        m_strike[3] = m_data.robots[RobotID].strike3;
        m_strike[4] = m_data.robots[RobotID].strike4;
        m_strike[5] = m_data.robots[RobotID].strike5;
        m_strike[6] = m_data.robots[RobotID].strike6;
        m_strike[7] = m_data.robots[RobotID].strike7;
        m_strike[8] = m_data.robots[RobotID].strike8;
        m_strike[9] = m_data.robots[RobotID].strike9;

        m_shootNum = m_data.robots[RobotID].shooterDetectNum;
        m_shooter[0] = m_data.robots[RobotID].shooterDetect0;
        m_shooter[1] = m_data.robots[RobotID].shooterDetect1;
        m_shooter[2] = m_data.robots[RobotID].shooterDetect2;
        //发弹计数器开关
        m_hasshooter[0] = m_data.robots[RobotID].hasshooterDetect0;
        m_hasshooter[1] = m_data.robots[RobotID].hasshooterDetect1;
        m_hasshooter[2] = m_data.robots[RobotID].hasshooterDetect2;
        m_rfidNum = m_data.robots[RobotID].rfidNum;
        m_rfid[0] = m_data.robots[RobotID].rfid0;
        m_rfid[1] = m_data.robots[RobotID].rfid1;

        m_cameraNum = m_data.robots[RobotID].cameraNum;
        m_camera = m_data.robots[RobotID].camera;

        m_capNum = m_data.robots[RobotID].capNum;
        m_cap = m_data.robots[RobotID].cap;

        m_uwbNum = m_data.robots[RobotID].uwbNum;
        m_uwb = m_data.robots[RobotID].uwb;

        m_ledNum = m_data.robots[RobotID].bloodNum;
        m_led[0] = m_data.robots[RobotID].blood0;
        m_led[1] = m_data.robots[RobotID].blood1;
        m_led[2] = m_data.robots[RobotID].blood2;
    }

    //显示异常状态
    void UpdateExceptionBar()
    {

        // The text is rebuilt from scratch and bException is reset on each refresh, so a fault
        // that clears disappears on the next tick.
        StringBuilder exceptionStr = new StringBuilder();

        bException = false;

        //client异常检测
        if (m_client != 1)
        {
            // A client status other than 1 is only reported for robot types 1, 2, 3 and 5; other
            // types never show Client.
            if (m_robotType == 3 ||
                m_robotType == 1 ||
                m_robotType == 2 ||
                 m_robotType == 5)
            {
                exceptionStr.Append("Client ");
                bException = true;
            }
        }

        //设备异常检测
        if (!m_wifi)
        {
            //wifi异常
            exceptionStr.Append("WiFi ");
            // Without WiFi only Client and WiFi can be reported, because every device and module
            // check sits in the else branch.
            bException = true;
        }
        else
        {
            //id冲突
            if (m_idconflict)
            {
                exceptionStr.Append("ID_Conflict ");
                bException = true;
            }
            //装甲板异常
            bool armorSymbol = false;
            // Lists the failing armor indices after a single tag, e.g. strikeNum 4 with strike1
            // and strike3 false gives "Armor13 "; the trailing space is added only if something
            // failed.
            for (int i = 0; i < m_strikeNum; i++)
            {
                if (!m_strike[i])
                {
                    if (!armorSymbol)
                    {
                        exceptionStr.Append("Armor");
                        bException = true;
                        armorSymbol = true;
                    }
                    exceptionStr.Append(i);
                }
            }
            if (armorSymbol)
            {
                exceptionStr.Append(" ");
            }
            //发射器异常
            bool shooterSymbol = false;
            // Only fitted shooters count: with slots 0 and 2 fitted and shooter 2 down, the text
            // is "Speed2 ", and an unfitted slot is ignored even when its flag is false.
            if ((m_hasshooter[0] && !m_shooter[0]) || (m_hasshooter[1] && !m_shooter[1]) ||
            (m_hasshooter[2] && !m_shooter[2]))
            {
                shooterSymbol = true;
                exceptionStr.Append("Speed");
                if (m_hasshooter[0] && !m_shooter[0])
                {
                    exceptionStr.Append("0");
                }
                if (m_hasshooter[1] && !m_shooter[1])
                {
                    exceptionStr.Append("1");
                }
                if (m_hasshooter[2] && !m_shooter[2])
                {
                    exceptionStr.Append("2");
                }
                bException = true;

            }
            if (shooterSymbol)
            {
                exceptionStr.Append(" ");
            }

            //血条灯光异常
            bool ledSymbol = false;
            // LED and RFID faults follow the armor pattern, e.g. "Light0 " or "RFID1 ".
            for (int i = 0; i < m_ledNum; i++)
            {
                if (!m_led[i])
                {
                    if (!ledSymbol)
                    {
                        exceptionStr.Append("Light");
                        bException = true;
                        ledSymbol = true;
                    }
                    exceptionStr.Append(i);
                }
            }
            if (ledSymbol)
            {
                exceptionStr.Append(" ");
            }
            //RFID异常
            bool rfidSymbol = false;
            for (int i = 0; i < m_rfidNum; i++)
            {
                if (!m_rfid[i])
                {
                    if (!rfidSymbol)
                    {
                        exceptionStr.Append("RFID");
                        bException = true;
                        rfidSymbol = true;
                    }
                    exceptionStr.Append(i);
                }
            }
            if (rfidSymbol)
            {
                exceptionStr.Append(" ");
            }
            //视觉异常
            if (m_cameraNum > 0)
            {
                // Camera, capacitor and UWB are single devices, each checked only when its count
                // is above 0.
                if (!m_camera)
                {
                    exceptionStr.Append("VTM ");
                    bException = true;
                }
            }
            //电容异常
            if (m_capNum > 0)
            {
                if (!m_cap)
                {
                    exceptionStr.Append("CAP ");
                    bException = true;
                }
            }
            //定位异常
            if (m_uwbNum > 0)
            {
                if (!m_uwb)
                {
                    exceptionStr.Append("UWB");
                    bException = true;
                }
            }
            //模块错误异常
            if(m_wifi)
            {
                // GetRobotError returns false when it finds a module fault; the leading space
                // separates this tag from a preceding UWB tag, which has no trailing space.
                if (!GetRobotError(RobotID))
                {
                    exceptionStr.Append(" ModuleState");
                    bException = true;
                }
            }

        }

        // This method sets hasRobotException to true but never clears it, and a normal robot
        // leaves the flag as it is.
        if (bException)
        {
            textException.color = ColorDef.Yellow;
            textException.text = exceptionStr.ToString();
            m_data.hasRobotException = true;
        }
        else
        {
            textException.color = ColorDef.LightGreen;
            textException.text = "Normal";
        }

    }

    /// <summary>
    /// Returns true when no module fault is found, including when the robot or its moduleInfo is
    /// null. A field counts as a fault when it is neither 0 nor 255 and the matching count says
    /// that slot exists, and the first such field returns false. For example, armorNum 3 with
    /// armor3 at 5 is ignored, while armor2 at 5 returns false.
    /// </summary>
    private bool GetRobotError(int robotid)
    {
        if (m_data.robots[robotid] == null)
            return true;
        if (m_data.robots[robotid].moduleInfo == null)
            return true;
        RobotData robot = m_data.robots[robotid];
        RobotModuleErrorInfo errInfo = m_data.robots[robotid].moduleInfo;

        if (errInfo.info.power != 0 &&
           errInfo.info.power != 255)
        {
            return false;
        }
        if (errInfo.info.rfid0 != 0 &&
            errInfo.info.rfid0 != 255 &&
            errInfo.rfidNum >= 1)
        {
            return false;
        }

        if (errInfo.info.rfid1 != 0 &&
            errInfo.info.rfid1 != 255 &&
            errInfo.rfidNum >= 2)
        {
            return false;
        }

        if (errInfo.info.camera != 0 &&
            errInfo.info.camera != 255 &&
            errInfo.cameraTxNum >= 1)
        {
            return false;
        }

        if (errInfo.info.cap != 0 &&
            errInfo.info.cap != 255 &&
            errInfo.capNum >= 1)
        {
            return false;
        }

        if (errInfo.info.blood0 != 0 &&
            errInfo.info.blood0 != 255 &&
            errInfo.ledbarNum >= 1)
        {
            return false;
        }

        if (errInfo.info.blood1 != 0 &&
            errInfo.info.blood1 != 255 &&
            errInfo.ledbarNum >= 2)
        {
            return false;
        }

        // shooterDetect0 and shooterDetect2 are gated by smallShooterNum, at least 1 and 2
        // respectively, while shooterDetect1 is gated by bigShooterNum.
        if (errInfo.info.shooterDetect0 != 0 &&
            errInfo.info.shooterDetect0 != 255 &&
            errInfo.smallShooterNum >= 1)
        {
            return false;
        }

        if (errInfo.info.shooterDetect1 != 0 &&
            errInfo.info.shooterDetect1 != 255 &&
            errInfo.bigShooterNum >= 1)
        {
            return false;
        }

        if (errInfo.info.shooterDetect2 != 0 &&
            errInfo.info.shooterDetect2 != 255 &&
            errInfo.smallShooterNum >= 2)
        {
            return false;
        }

        if (errInfo.info.uwb != 0 &&
            errInfo.info.uwb != 255 &&
            errInfo.uwbNum >= 1)
        {
            return false;
        }

        if (errInfo.info.armor0 != 0 &&
           errInfo.info.armor0 != 255 &&
           errInfo.armorNum >= 1)
        {
            return false;
        }

        if (errInfo.info.armor1 != 0 &&
           errInfo.info.armor1 != 255 &&
           errInfo.armorNum >= 2)
        {
            return false;
        }

        if (errInfo.info.armor2 != 0 &&
           errInfo.info.armor2 != 255 &&
           errInfo.armorNum >= 3)
        {
            return false;
        }
        if (errInfo.info.armor3 != 0 &&
           errInfo.info.armor3 != 255 &&
           errInfo.armorNum >= 4)
        {
            return false;
        }
        if (errInfo.info.armor4 != 0 &&
           errInfo.info.armor4 != 255 &&
           errInfo.armorNum >= 5)
        {
            return false;
        }
        if (errInfo.info.armor5 != 0 &&
           errInfo.info.armor5 != 255 &&
           errInfo.armorNum >= 6)
        {
            return false;
        }
        if (errInfo.info.armor6 != 0 &&
           errInfo.info.armor6 != 255 &&
           errInfo.armorNum >= 7)
        {
            return false;
        }
        if (errInfo.info.armor7 != 0 &&
           errInfo.info.armor7 != 255 &&
           errInfo.armorNum >= 8)
        {
            return false;
        }

        if (errInfo.info.armor8 != 0 &&
          errInfo.info.armor8 != 255 &&
          errInfo.armorNum >= 9)
        {
            return false;
        }

        if (errInfo.info.armor9 != 0 &&
          errInfo.info.armor9 != 255 &&
          errInfo.armorNum >= 10)
        {
            return false;
        }

        return true;
    }


}
