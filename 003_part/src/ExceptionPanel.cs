/*
 * Builds a text summary of module faults for connected robots and writes it to a TextMeshPro
 * label. Start calls UpdateInfo once, and Update calls it again after more than a second of
 * accumulated frame time. UpdateInfo walks ids 1–10 and 101–110 through GetRobotErrorString and
 * joins the non-empty lines. Each line starts with an R or B tag and lists every module whose
 * error code is nonzero and which the robot reports as fitted, with the code looked up in
 * module_state_error_info. A GameProgressNotify message sets the label to the no-fault text.
 */
using UnityEngine;
using TMPro;

public class ExceptionPanel : MonoBehaviour {
    public TextMeshPro info;

    DataManager m_data;

    /// <summary>
    /// Seconds since the last rebuild; UpdateInfo resets it to 0.
    /// </summary>
    float m_timing = 0;

    void Start() {
        m_data = DataManager.Instance;
        UpdateInfo();
        ThreadPool.MainLoop.RegisterMessage(EventDef.GameProgressNotify,OnGameProgressNotify);
    }

    void Update() {
        m_timing += Time.deltaTime;
        if (m_timing > 1)
        {
            UpdateInfo();
        } 
    }

    /// <summary>
    /// The next UpdateInfo call replaces this text with whatever the robot data then shows.
    /// </summary>
    void OnGameProgressNotify(GameProgressNotify notify) {
        info.text = "<#00FF00FF>无异常</color>";
    }

    void UpdateInfo() {
        m_timing = 0;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // R ids 1–10 are walked first and B ids 101–110 second, so R lines always come before B
        // lines.
        for (int i = 1; i <= 10; i++) {
            string str = GetRobotErrorString(i);
            if (str==string.Empty)
            {
                continue;
            }
            sb.Append(str + "\n");
        }
        for (int i = 101; i <= 110; i++) {
            string str = GetRobotErrorString(i);
            if (str == string.Empty) {
                continue;
            }
            sb.Append(str + "\n");
        }
        string info = sb.ToString();
        // No robot produced a line, so the no-fault text is shown instead of an empty label.
        if (string.IsNullOrEmpty(info)) {
            this.info.text = "<#00FF00FF>无异常</color>";
        }
        else {
            this.info.text =info;
        }
       
    }

    /// <summary>
    /// Returns an empty string for a missing robot, a robot without moduleInfo, or one whose
    /// connState is false, so disconnected robots never appear. Otherwise the result is the name
    /// prefix followed by one "module：description " entry per reported fault.
    /// </summary>
    string GetRobotErrorString(int robotid) {
        if (m_data.robots[robotid]==null)
        {
            return string.Empty;
        }
        if (m_data.robots[robotid].moduleInfo == null)
        {
            return string.Empty;
        }
        if (!m_data.robots[robotid].robotStatus.connState)
        {
            return string.Empty;
        }
        var robot = m_data.robots[robotid];
        string robotName = string.Empty;
        // Id 3 gives the prefix R3 and id 103 gives B3; ids outside both ranges get an empty
        // prefix.
        if (robotid>=1&&robotid<=10)
        {
            robotName = "<#F06A6AFF>R" + robotid + ":</color>";
        }
        if (robotid >= 101 && robotid <= 110)
        {
            robotName = "<#6A81F0FF>B" + (robotid - 100) + ":</color>";
        }
        var str = new System.Text.StringBuilder();
        str.Append(robotName);
        RobotModuleErrorInfo error = m_data.robots[robotid].moduleInfo;
        // A module is listed only if its code is nonzero and the matching count or has-flag says
        // that module is present; the code itself is the key into module_state_error_info.
        if (error.info.power != 0)
        {
            str.Append("<#FFFF00FF>Power：</color>" + m_data.module_state_error_info[error.info.power] + " ");
        }
        // The count gates numbered modules. With rfidNum 1, a nonzero rfid1 code is ignored while
        // rfid0 is still listed; likewise armorN needs armorNum of at least N+1.
        if (error.info.rfid0 != 0 && error.rfidNum >= 1)
        {
            str.Append("<#FFFF00FF>rfid0：</color>" + m_data.module_state_error_info[error.info.rfid0]+" ");
        }
        if (error.info.rfid1 != 0 && error.rfidNum >= 2)
        {
            str.Append("<#FFFF00FF>rfid1：</color>" + m_data.module_state_error_info[error.info.rfid1]+" ");
        }
        if (error.info.camera != 0 && error.cameraTxNum >= 1)
        {
            str.Append("<#FFFF00FF>camera：</color>" + m_data.module_state_error_info[error.info.camera]+" ");
        }
        if (error.info.cap != 0 && error.capNum >= 1)
        {
            str.Append("<#FFFF00FF>cap：</color>" + m_data.module_state_error_info[error.info.cap]+" ");
        }
        if (error.info.blood0 != 0 && error.ledbarNum >= 1)
        {
            str.Append("<#FFFF00FF>blood0：</color>" + m_data.module_state_error_info[error.info.blood0]+" ");
        }
        if (error.info.blood1 != 0 && error.ledbarNum >= 2)
        {
            str.Append("<#FFFF00FF>blood1：</color>" + m_data.module_state_error_info[error.info.blood1]+" ");
        }
        if (error.info.shooterDetect0 != 0 &&m_data.robots[robotid].hasshooterDetect0)
        {
            str.Append("<#FFFF00FF>shooter0：</color>" + m_data.module_state_error_info[error.info.shooterDetect0]+" ");
        }
        if (error.info.shooterDetect1 != 0 && m_data.robots[robotid].hasshooterDetect1)
        {
            str.Append("<#FFFF00FF>shooter1：</color>" + m_data.module_state_error_info[error.info.shooterDetect1]+" ");
        }
        if (error.info.shooterDetect2 != 0 && m_data.robots[robotid].hasshooterDetect2)
        {
            str.Append("<#FFFF00FF>shooter2：</color>" + m_data.module_state_error_info[error.info.shooterDetect2]+" ");
        }
        if (error.info.uwb != 0 && error.uwbNum >= 1)
        {
            str.Append("<#FFFF00FF>uwb：</color>" + m_data.module_state_error_info[error.info.uwb]+" ");
        }
        if (error.info.armor0 != 0 && error.armorNum >= 1)
        {
            str.Append("<#FFFF00FF>armor0：</color>" + m_data.module_state_error_info[error.info.armor0]+" ");
        }
        if (error.info.armor1 != 0 && error.armorNum >= 2)
        {
            str.Append("<#FFFF00FF>armor1：</color>" + m_data.module_state_error_info[error.info.armor1]+" ");
        }
        if (error.info.armor2 != 0 && error.armorNum >= 3)
        {
            str.Append("<#FFFF00FF>armor2：</color>" + m_data.module_state_error_info[error.info.armor2]+" ");
        }
        if (error.info.armor3 != 0 && error.armorNum >= 4)
        {
            str.Append("<#FFFF00FF>armor3：</color>" + m_data.module_state_error_info[error.info.armor3]+" ");
        }
        if (error.info.armor4 != 0 && error.armorNum >= 5)
        {
            str.Append("<#FFFF00FF>armor4：</color>" + m_data.module_state_error_info[error.info.armor4]+" ");
        }
        if (error.info.armor5 != 0 && error.armorNum >= 6)
        {
            str.Append("<#FFFF00FF>armor5：</color>" + m_data.module_state_error_info[error.info.armor5]+" ");
        }
        if (error.info.armor6 != 0 && error.armorNum >= 7)
        {
            str.Append("<#FFFF00FF>armor6：</color>" + m_data.module_state_error_info[error.info.armor6]+" ");
        }
        if (error.info.armor7 != 0 && error.armorNum >= 8)
        {
            str.Append("<#FFFF00FF>armor7：</color>" + m_data.module_state_error_info[error.info.armor7]+" ");
        }
        if (error.info.armor8 != 0 && error.armorNum >= 9)
        {
            str.Append("<#FFFF00FF>armor8：</color>" + m_data.module_state_error_info[error.info.armor8]+" ");
        }
        if (error.info.armor9 != 0 && error.armorNum >= 10)
        {
            str.Append("<#FFFF00FF>armor9：</color>" + m_data.module_state_error_info[error.info.armor9]+" ");
        }
        string errorString = str.ToString();
        // Nothing was appended after the prefix, so the robot has no listed faults and UpdateInfo
        // skips it.
        if (errorString==robotName)
        {
            return string.Empty;
        }
        return errorString;
    }
}
