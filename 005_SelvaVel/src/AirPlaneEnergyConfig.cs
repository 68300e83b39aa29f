/*
 * Loads airplane energy and shooting settings from an XML file into static properties that the
 * rest of the program reads. Only LoadConfig can set these properties, so each one stays at its
 * default of zero until LoadConfig runs. Each setting comes from the first element with a given
 * tag anywhere under the root. The attribute it is read from is named time, value or limit,
 * depending on the setting.
 */
using System;

using System.IO;

using System.Xml;

public class AirPlaneEnergyConfig
{
    #region 属性

    public static float AddEnergyTimeSpan { get; private set; }

    public static int EnergyPoint { get; private set; }

    public static float Multiple { get; private set; }

    public static float ShootTimeLimit { get; private set; }

    public static float ShootSpeedLimit { get; private set; }

    public static float FirstFireBulletLimit { get; private set; }

    public static float ShootBulletLimit { get; private set; }

    public static float DecreaseBullets { get; private set; }

    public static int OpenFireSubEnergy { get; private set; }

    #endregion

    /// <summary>
    /// Throws if the path does not exist. If an element is missing, the indexer yields null and
    /// GetAttribute then throws. If an attribute is missing, GetAttribute returns an empty string,
    /// which Parse rejects with a FormatException. Parsing follows the current culture, so the
    /// decimal separator in the file must match it.
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new Exception("file not found" + path);
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;
        XmlElement addEnergyTimespan = (XmlElement)root.GetElementsByTagName("AddEnergyTimeSpan")[0];
        XmlElement energyPoint = (XmlElement)root.GetElementsByTagName("EnergyPoint")[0];
        XmlElement multiple = (XmlElement)root.GetElementsByTagName("Multiple")[0];
        // ShootTimeLimit is filled from the ShootTime element, not from a tag named like the
        // property.
        XmlElement shootTime = (XmlElement)root.GetElementsByTagName("ShootTime")[0];
        XmlElement shootSpeedLimit = (XmlElement)root.GetElementsByTagName("ShootSpeedLimit")[0];
        XmlElement firstFireBulletLimit = (XmlElement)root.GetElementsByTagName("FirstFireBulletLimit")[0];
        XmlElement shootBulletLimit = (XmlElement)root.GetElementsByTagName("ShootBulletLimit")[0];
        XmlElement decreaseBullets = (XmlElement)root.GetElementsByTagName("DecreaseBullets")[0];
        XmlElement openFireSubEnergy = (XmlElement)root.GetElementsByTagName("OpenFireSubEnergy")[0];

        AddEnergyTimeSpan = float.Parse(addEnergyTimespan.GetAttribute("time"));
        // EnergyPoint and OpenFireSubEnergy use int.Parse, so a fractional value such as 1.5
        // throws instead of being truncated.
        EnergyPoint = int.Parse(energyPoint.GetAttribute("value"));
        Multiple = float.Parse(multiple.GetAttribute("value"));
        ShootTimeLimit = float.Parse(shootTime.GetAttribute("time"));
        ShootSpeedLimit = float.Parse(shootSpeedLimit.GetAttribute("limit"));
        FirstFireBulletLimit = float.Parse(firstFireBulletLimit.GetAttribute("limit"));
        ShootBulletLimit = float.Parse(shootBulletLimit.GetAttribute("limit"));
        DecreaseBullets = float.Parse(decreaseBullets.GetAttribute("value"));
        OpenFireSubEnergy = int.Parse(openFireSubEnergy.GetAttribute("value"));
    }
}
