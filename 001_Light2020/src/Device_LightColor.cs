/*
 * Holds the shared 24-bit color values that the light states write to the LEDs, and lets an XML
 * file replace them at run time. The fields start with built-in defaults. LoadConfig overwrites
 * all twelve of them from the file in a fixed order. Any code that reads a field after that sees
 * the loaded value.
 */
using System;

public class Device_LightColor
{
    public static uint Orange = 0x7F2000;

    public static uint Cyan = 0x006043;

    public static uint Red = 0xFF0000;

    public static uint Blue = 0x0000FF;

    public static uint Black = 0;

    public static uint White = 0xFFFFFF;

    public static uint DarkCyan = 0x002016;

    public static uint DarkOrange = 0x311000;

    public static uint OrangeHalf = 0x3F1000;

    public static uint CyanHalf = 0X003021;

    public static uint DarkCyanHalf = 0X00150F;

    public static uint DarkOrangeHalf = 0X150F00;

    /// <summary>
    /// Matches colors to the root element's children by position only: child 0 sets Orange, child 1
    /// sets Cyan, and so on up to child 11 for DarkOrangeHalf, so the file must list them in
    /// exactly this order. Each Value attribute is parsed as base 16, so "FF" gives 255. Fields are
    /// assigned one at a time, so a bad entry throws after the earlier fields have already changed.
    /// </summary>
    public static void LoadConfig(string path)
    {
        if (!System.IO.File.Exists(path))
        {
            throw new System.IO.FileNotFoundException("file not found : " + path);
        }

        var xml = new System.Xml.XmlDocument();
        xml.Load(path);

        System.Xml.XmlElement document = xml.DocumentElement;
        // ChildNodes also counts XML comment nodes, so a comment among the first twelve children
        // fails the cast to XmlElement below.
        System.Xml.XmlNodeList xmlNodeList1 = document.ChildNodes;
        
        Orange = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[0]).GetAttribute("Value"), 16);
        Cyan = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[1]).GetAttribute("Value"), 16);
        Red = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[2]).GetAttribute("Value"), 16);
        Blue = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[3]).GetAttribute("Value"), 16);
        Black = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[4]).GetAttribute("Value"), 16);
        White = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[5]).GetAttribute("Value"), 16);
        DarkCyan = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[6]).GetAttribute("Value"), 16);
        DarkOrange = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[7]).GetAttribute("Value"), 16);
        OrangeHalf = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[8]).GetAttribute("Value"), 16);
        CyanHalf = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[9]).GetAttribute("Value"), 16);
        DarkCyanHalf = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[10]).GetAttribute("Value"), 16);
        DarkOrangeHalf = System.Convert.ToUInt32(((System.Xml.XmlElement)xmlNodeList1[11]).GetAttribute("Value"), 16);
    }
}
