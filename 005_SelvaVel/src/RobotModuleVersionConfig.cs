/*
 * Loads module version info from an XML file into two static lists: each Module element's app and
 * loader attributes go into list, and its name into names. Both lists are filled locally and
 * swapped in only after the loop, so a load that fails partway leaves the previous contents in
 * place. A missing file throws FileNotFoundException before anything is parsed.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

/// <summary>
/// 机器人模块最新版本配置: 每个Module元素依次放入APP版本和Loader版本,
/// 所以第n个模块的APP版本在list[2n], Loader版本在list[2n+1](RobotManager.VersionCompare使用), 名称在names[n];
/// 模块按类型(DeviceType 1, 2, ...)的顺序排列
/// 例: &lt;Module name="主控" app="1.0.0.0" loader="1.0.0.0"/&gt;
/// </summary>
public class RobotModuleVersionConfig
{
    public static List<string> list = new List<string>();
    public static List<string> names = new List<string>();

    public static void LoadVersionConfig(string path)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("file not found : " + path);
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(path);

        XmlElement root = doc.DocumentElement;

        List<string> versions = new List<string>();
        List<string> moduleNames = new List<string>();
        foreach (XmlNode node in root.GetElementsByTagName("Module"))
        {
            XmlElement module = node as XmlElement;
            versions.Add(module.GetAttribute("app"));
            versions.Add(module.GetAttribute("loader"));
            moduleNames.Add(module.GetAttribute("name"));
        }
        list = versions;
        names = moduleNames;
    }
}
