/*
 * Reads the big energy-rune settings from one XML file into static fields exposed through
 * read-only properties, and writes nine light colours into the static members of
 * EnergyRune_LightColor. Each setting comes from a named attribute on the first element with a
 * given tag anywhere under the root. Numbers are parsed with float.Parse and int.Parse under the
 * current culture, and colours are parsed as hexadecimal unsigned integers. Until LoadConfig runs,
 * the properties return 0 or null. A second call overwrites every field.
 */
using System.Xml;
using System.IO;

public class AttackRuneConfig
{
    /// <summary>
    /// These fields are written only by LoadConfig and read back only through the properties below.
    /// </summary>
    private static float m_rotateSpeed;
    private static float m_bigFirstCD;
    private static float m_bigRFIDStepRemianTime;
    private static float m_bigChangeCircle;
    private static float m_bigRuneEffectRemainTime;
    private static string m_bigBonusKey;
    private static string m_bigPenaltyKey;
    private static float m_bigSendProtoInterval;
    private static int m_bigScintillationFrequency;
    private static int m_bigScintillationPercent;
    private static int m_runeDirection;

    public static float RotateSpeed
    {
        get
        {
            return m_rotateSpeed;
        }
    }

    public static float BigFirstCD
    {
        get
        {
            return m_bigFirstCD;
        }
    }

    public static float bigRFIDStepRemianTime
    {
        get
        {
            return m_bigRFIDStepRemianTime;
        }
    }

    public static float BigChangeCircle
    {
        get
        {
            return m_bigChangeCircle;
        }
    }

    public static float BigRuneEffectRemainTime
    {
        get
        {
            return m_bigRuneEffectRemainTime;
        }
    }

    public static string BigBonusKey
    {
        get
        {
            return m_bigBonusKey;
        }
    }

    public static string BigPenaltyKey
    {
        get
        {
            return m_bigPenaltyKey;
        }
    }

    public static float BigSendProtoInterval
    {
        get
        {
            return m_bigSendProtoInterval;
        }
    }

    public static int BigScintillationFrequency
    {
        get
        {
            return m_bigScintillationFrequency;
        }
    }

    public static int BigScintillationPercent
    {
        get
        {
            return m_bigScintillationPercent;
        }
    }

    /// <summary>
    /// Read as a raw integer from the value attribute of the bigRuneDirect element; this class does
    /// not check the number.
    /// </summary>
    public static int RuneDirection
    {
        get
        {
            return m_runeDirection;  //顺时针或者逆时针
        }
    }

    public static void LoadConfig(string path)
    {
        // The existence check comes first, so a missing file raises a FileNotFoundException that
        // names the path.
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;

        // GetElementsByTagName searches every descendant, so a tag may sit at any depth. When a
        // tag is absent, indexing [0] yields null, and the matching GetAttribute call below then
        // throws NullReferenceException.
        XmlElement rotateSpeedElement = root.GetElementsByTagName("bigRotateSpeed")[0] as XmlElement;
        XmlElement bigFirstCDElement = root.GetElementsByTagName("bigFirstCD")[0] as XmlElement;
        XmlElement bigRFIDStepRemianTimeElement = root.GetElementsByTagName("bigRFIDStepRemianTime")[0] as XmlElement;
        XmlElement bigChangeCircleElement = root.GetElementsByTagName("bigChangeCircle")[0] as XmlElement;
        XmlElement bigRuneEffectRemainTimeElement = root.GetElementsByTagName("bigRuneEffectRemainTime")[0] as XmlElement;
        XmlElement bigBonusIDElement = root.GetElementsByTagName("bigBonusID")[0] as XmlElement;
        XmlElement bigPenaltyIDElement = root.GetElementsByTagName("bigPenaltyID")[0] as XmlElement;
        XmlElement bigSendProtoIntervalElement = root.GetElementsByTagName("bigSendProtoInterval")[0] as XmlElement;
        XmlElement bigScintillationFrequencyElement = root.GetElementsByTagName("bigScintillationFrequency")[0] as XmlElement;
        XmlElement bigScintillationPercentElement = root.GetElementsByTagName("bigScintillationPercent")[0] as XmlElement;
        XmlElement bigRuneDirectionElement = root.GetElementsByTagName("bigRuneDirect")[0] as XmlElement;
        

        // Colour elements are looked up alongside the rune settings. A missing one therefore fails
        // only when its parse line runs, after the rune fields above have already been assigned.
        XmlElement colorBlackElement = root.GetElementsByTagName("color_black")[0] as XmlElement; 
        XmlElement colorWhiteElement = root.GetElementsByTagName("color_white")[0] as XmlElement;
        XmlElement colorHalfWhiteElement = root.GetElementsByTagName("color_halfwhite")[0] as XmlElement;
        XmlElement colorRedElement = root.GetElementsByTagName("color_red")[0] as XmlElement; 
        XmlElement colorHalfRedElement = root.GetElementsByTagName("color_half_red")[0] as XmlElement; 
        XmlElement colorBlueElement = root.GetElementsByTagName("color_blue")[0] as XmlElement; 
        XmlElement colorHalfBlueElement = root.GetElementsByTagName("color_half_blue")[0] as XmlElement;
        XmlElement colorOrangeElement = root.GetElementsByTagName("color_orange")[0] as XmlElement; 
        XmlElement colorCyanElement = root.GetElementsByTagName("color_Cyan")[0] as XmlElement;

        // Assignments run in this order. If one throws, the fields before it keep their new values
        // and the rest keep their old ones. GetAttribute returns an empty string for a missing
        // attribute, which makes float.Parse throw FormatException.
        m_rotateSpeed = float.Parse(rotateSpeedElement.GetAttribute("speed"));
        m_bigFirstCD = float.Parse(bigFirstCDElement.GetAttribute("time"));
        m_bigRFIDStepRemianTime = float.Parse(bigRFIDStepRemianTimeElement.GetAttribute("time"));
        m_bigChangeCircle = float.Parse(bigChangeCircleElement.GetAttribute("time"));
        m_bigRuneEffectRemainTime = float.Parse(bigRuneEffectRemainTimeElement.GetAttribute("time"));
        // Bonus and penalty keys are stored as raw strings without parsing; an absent attribute
        // gives an empty string, not null.
        m_bigBonusKey = bigBonusIDElement.GetAttribute("buffkey");
        m_bigPenaltyKey = bigPenaltyIDElement.GetAttribute("buffkey");
        // The interval, frequency and percent values are each read from an attribute named buffkey
        // on their own element.
        m_bigSendProtoInterval = float.Parse(bigSendProtoIntervalElement.GetAttribute("buffkey"));
        m_bigScintillationFrequency = int.Parse(bigScintillationFrequencyElement.GetAttribute("buffkey"));
        m_bigScintillationPercent = int.Parse(bigScintillationPercentElement.GetAttribute("buffkey"));
        m_runeDirection = int.Parse(bigRuneDirectionElement.GetAttribute("value"));
        

        // NumberStyles.HexNumber takes hex digits without a prefix, so "FF00FF" parses to
        // 16711935, while "0xFF00FF" throws FormatException.
        EnergyRune_LightColor.Black = uint.Parse(colorBlackElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.White = uint.Parse(colorWhiteElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.HalfWhite = uint.Parse(colorHalfWhiteElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.Red = uint.Parse(colorRedElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.HalfRed = uint.Parse(colorHalfRedElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.Blue = uint.Parse(colorBlueElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.HalfBlue = uint.Parse(colorHalfBlueElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.Orange = uint.Parse(colorOrangeElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
        EnergyRune_LightColor.Cyan = uint.Parse(colorCyanElement.GetAttribute("value"), System.Globalization.NumberStyles.HexNumber);
    }
}
