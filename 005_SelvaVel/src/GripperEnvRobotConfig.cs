/*
 * Static holder for the gripper environment robot settings: LoadConfig parses one XML file into
 * static fields and the read-only properties expose them, so callers must load before reading or
 * they see default values.
 */
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class GripperEnvRobotConfig
{
    //环境机器人ID
    static int envRobotID;
    public static int EnvRobotID { get { return envRobotID; } }

    //开启pwm输出的频率该值为一百以内的正整数
    static ushort pwmFrq;
    public static ushort PwmFrq { get { return pwmFrq; } }

    //开启pwm占空比该值小于100
    static int dutyCycle;
    public static int DutyCycle { get { return dutyCycle; } }

    //监控的ＩＯ状态
    static byte monitorIOState;
    public static byte MonitorIOState { get { return monitorIOState; } }

    //机械臂复位后保持ＩＯ正常的时间
    static float motorSafeTime;
    public static float MotorSafeTime { get { return motorSafeTime; } }

    //光电触发后报警灯闪烁时间
    static float preLightFlashTime;
    public static float PreLightFlashTime { get { return preLightFlashTime; } }

    //夹取机械臂接收到ob后多久开始发送控制掉落的ob
    static float preSendOBTime;
    public static float PreSendOBTime { get { return preSendOBTime; } }

    /// <summary>
    /// Replaced only when the file has DropTime elements; otherwise the previous list, initially
    /// empty, is kept.
    /// </summary>
    static List<float> dropTimes = new List<float>();

    public static List<float> DropTimes { get { return dropTimes; } }

    public static void LoadConfig(string path) {
        //配置文件检测
        if (!File.Exists(path))
        {
            // A missing file throws before any field changes, leaving earlier values intact.
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument XmlDoc = new XmlDocument();
        XmlDoc.Load(path);
        XmlElement root = XmlDoc.DocumentElement;//读取Xml文档的根元素

        // Each setting uses the first element with its tag; a missing tag makes the index return
        // null and GetAttribute then throws NullReferenceException, with fields read so far
        // already updated.
        var envRobotIDElement = root.GetElementsByTagName("GripperID")[0] as XmlElement;
        envRobotID = int.Parse(envRobotIDElement.GetAttribute("id"));

        var pwmFrqElement = root.GetElementsByTagName("PwmFrq")[0] as XmlElement;
        // ushort.Parse enforces only the 0 to 65535 range, throwing OverflowException outside it.
        pwmFrq = ushort.Parse(pwmFrqElement.GetAttribute("val"));

        var dutyCycleElement = root.GetElementsByTagName("DutyCycle")[0] as XmlElement;
        dutyCycle = int.Parse(dutyCycleElement.GetAttribute("val"));

        var monitorIOStateElement = root.GetElementsByTagName("MonitorIOState")[0] as XmlElement;
        monitorIOState = byte.Parse(monitorIOStateElement.GetAttribute("state"));

        var motorSafeTimeElement = root.GetElementsByTagName("MotorSafeTime")[0] as XmlElement;
        // float.Parse follows the current culture, so the decimal separator in the file must match
        // it.
        motorSafeTime = float.Parse(motorSafeTimeElement.GetAttribute("time"));

        var preLightFlashTimeElement = root.GetElementsByTagName("PreLightFlashTime")[0] as XmlElement;
        preLightFlashTime = float.Parse(preLightFlashTimeElement.GetAttribute("time"));

        var preSendOBTimeElement = root.GetElementsByTagName("PreSendOBTime")[0] as XmlElement;
        preSendOBTime = float.Parse(preSendOBTimeElement.GetAttribute("time"));

        var dropTimesElements = root.GetElementsByTagName("DropTime");
        // GetElementsByTagName searches all descendants, so DropTime elements at any depth are
        // collected in document order.
        if (dropTimesElements != null && dropTimesElements.Count != 0) {
            dropTimes = new List<float>();
            foreach (XmlElement monitor in dropTimesElements)
            {
                float time = float.Parse(monitor.GetAttribute("time"));
                dropTimes.Add(time);
            }
        }
    }
}
