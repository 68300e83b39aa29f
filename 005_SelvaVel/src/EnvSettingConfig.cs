/*
 * Holds environment timings as static fields with built-in defaults. The static constructor
 * overwrites them once, on first use of the class, from env_setting.xml in the working directory.
 * Most entries are optional and keep their default when their node is missing. The lift entries
 * are read unconditionally. Elevator events are collected into an array that ElevatorEnv turns
 * into its battle timeline.
 */
using System;
using System.Collections.Generic;

public class EnvSettingConfig {
	public static int SendFullTime = 1;	//供弹站上弹时间；
	public static int ReloadOffTime = 3;  //供弹站下弹时间；
	public static ushort AttackMoveTime = 5;	//攻击方飞机移动时间

	//升降机
	public static float LiftTimeout = 5;
	public static byte LiftTubeTime = 20;
	public static byte LiftMoveTime = 25;
	public static byte LiftPopTime = 1;
	public static byte LiftPopActiveTime = 10;
	public static byte LiftPopStopTime = 2;

	//光电互动
	public static int[] FireworkArr = null;   //烟花定时时间
	public static float FireworkUpChangeTime = 5; //升起过渡时间
	public static float FireworkLoopScale = 2;	//循环亮度倍数
	public static float FireworkStandScale = 0.3f; //待机亮度倍数

	public static int[] FireworkLoopArr = null;	//闪烁循环时间
	public static float FireworkLoopMinScale = 0.3f;	//循环闪烁最低倍数

	public static float FireworkColorChangeScale = 0.3f; //灯光变换过渡时间

	//电梯
	public static ushort ElevatorSafetyCount = 1;   //安全上升地层

	public static ElevatorEventBox[] ElevatorEventArr = null;   //电梯状态

	static EnvSettingConfig() {
		LoadConfig();
	}

	private static void LoadConfig() {
		// The path comes from the process working directory, so starting from another folder reads
		// a different file.
		string filename = System.IO.Directory.GetCurrentDirectory() + "/env_setting.xml";
		Console.WriteLine("Envconfig path:" + filename);
		XmlConfigLoader loader = new XmlConfigLoader(filename);
		
		if (loader.FindNode("send_reloadon") != null) {
			EnvSettingConfig.SendFullTime = loader.GetInt("value");
        }
        if (loader.FindNode("safe_reload_off")!=null)
        {
			EnvSettingConfig.ReloadOffTime = loader.GetInt("value");
        }		
		if (loader.FindNode("safetyCount") != null) {
			EnvSettingConfig.ElevatorSafetyCount = loader.GetUShort("value");
		}

		//升降机
		loader.SetRootNode("/lift");
		LiftTimeout = loader.GetFloat("timeout");
		LiftTubeTime = (byte)loader.GetUShort("tubetime");
		LiftMoveTime = (byte)loader.GetUShort("movetime");
		LiftPopTime = (byte)loader.GetUShort("poptime");
		LiftPopActiveTime = (byte)loader.GetUShort("popactivetime");
		LiftPopStopTime = (byte)loader.GetUShort("popstoptime");

		//光电互动
		if (loader.FindNode("fireworkup") != null) {
			FireworkUpChangeTime = loader.GetFloat("changetime");
        }

		loader.SetRootNode("/lighting");
		if (loader.FindNode("fireworktime") != null) {
			FireworkArr = loader.GetIntArray("value");
        }

		if (loader.FindNode("fireworkloop") != null) {
			FireworkLoopArr = loader.GetIntArray("value");
        }

		if (loader.FindNode("fireworkscale") != null)
		{
			// Both scales are read as integers, so fractional defaults such as 0.3 cannot be
			// reproduced here. Only flashlight's minscale is a percentage, where 30 gives 0.3.
			EnvSettingConfig.FireworkLoopScale = (float)loader.GetInt("loop");
			EnvSettingConfig.FireworkStandScale = (float)loader.GetInt("stand");
        }

		if (loader.FindNode("flashlight") != null)
		{
			EnvSettingConfig.FireworkLoopMinScale = (float)loader.GetInt("minscale")/100.0f;
        }

		if (loader.FindNode("lampchange") != null)
		{
			EnvSettingConfig.FireworkColorChangeScale = loader.GetFloat("changetime");
        }

		//电梯状态
		loader.SetRootNode("/eventLine");
		string label = "event";
		List<ElevatorEventBox> list = new List<ElevatorEventBox>();
		XmlNodeReader.ReadLoop(loader, label, delegate () {
			ElevatorEventBox row = new ElevatorEventBox();
			row.time = loader.GetFloat("time");
			row.state = loader.GetString("state");
			// Events with an empty state string are dropped.
			if (!row.state.Equals(""))  list.Add(row);
		});

		// If no events remain, ElevatorEventArr keeps its null default, which ElevatorEnv treats
		// as no timeline.
		if (list != null && list.Count != 0) {
			ElevatorEventArr = list.ToArray();
        }

    }
}
