/*
 * Loads seven island energy settings as floats from an XML file into static properties with
 * private setters, so they stay zero until LoadConfig runs and change only when it is called
 * again.
 */
using System;
using System.IO;
using System.Xml;

public class IslandConfig
{
    #region 属性

    public static float ValidTime { get; private set; }

    public static float AddTempEnergyTimeSpan { get; private set; }

    public static float TempEnergy { get; private set; }

    public static float CacheEnergy { get; private set; }

    public static float TopEnergy { get; private set; }

    public static float BulletSub { get; private set; }

    public static float GolfSub { get; private set; }
    #endregion
    /// <summary>
    /// A missing file throws, and each value comes from the first descendant with the tag. The
    /// lookups don't throw, but a missing element or attribute makes an assignment throw partway,
    /// after the earlier properties have already been set.
    /// </summary>
    public static void LoadConfig(string path)
    {

        if (!File.Exists(path))
            throw new Exception("file not found" + path);
        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;
        XmlElement validTime = (XmlElement)root.GetElementsByTagName("ValidTime")[0];
        XmlElement addEnergyTimespan = (XmlElement)root.GetElementsByTagName("AddTempEnergyTimeSpan")[0];
        XmlElement tempEnergy = (XmlElement)root.GetElementsByTagName("TempEnergy")[0];
        XmlElement cacheEnergy = (XmlElement)root.GetElementsByTagName("CacheEnergy")[0];
        XmlElement topEnergy = (XmlElement)root.GetElementsByTagName("TopEnergy")[0];
        // BulletSub and GolfSub are read from tags named BulletSubEnergy and GolfSubEnergy, which
        // differ from the property names.
        XmlElement bulletSubEnergy = (XmlElement)root.GetElementsByTagName("BulletSubEnergy")[0];
        XmlElement golfSubEnergy = (XmlElement)root.GetElementsByTagName("GolfSubEnergy")[0];

        ValidTime = float.Parse(validTime.GetAttribute("time"));
        AddTempEnergyTimeSpan = float.Parse(addEnergyTimespan.GetAttribute("time"));
        TempEnergy = float.Parse(tempEnergy.GetAttribute("value"));
        CacheEnergy = float.Parse(cacheEnergy.GetAttribute("value"));
        TopEnergy = float.Parse(topEnergy.GetAttribute("value"));
        BulletSub = float.Parse(bulletSubEnergy.GetAttribute("value"));
        GolfSub = float.Parse(golfSubEnergy.GetAttribute("value"));
    }
}
