/*
 * Maps robot and field-device type codes to display names for logs, picks the all-robots user id
 * of a robot's team, and prints exceptions to the console.
 */
using System;

/// <summary>
/// 通用工具: 日志里用的机器人、场地设备名称, 异常输出
/// </summary>
public static class Utility
{
    /// <summary>
    /// 机器人类型(RobotType)的名称, 如 "步兵"; 不认识的类型返回 "类型N"
    /// </summary>
    public static string GetRobotNameByRobotID(int type)
    {
        switch (type)
        {
            case RobotType.INFANTRY: return "步兵";
            case RobotType.HERO: return "英雄";
            case RobotType.SAPPER: return "工程";
            case RobotType.GUARD: return "哨兵";
            case RobotType.AIRPLANE: return "无人机";
            case RobotType.MISSILE_LAUNCHER: return "飞镖";
            case RobotType.RADAR: return "雷达";
            case RobotType.OUTPOST: return "前哨站";
            case RobotType.BASESTATION: return "基地";
        }
        // An unlisted code falls through to the prefix "类型" followed by the number.
        return "类型" + type;
    }

    /// <summary>
    /// 场地设备类型(RobotType 35以上)的名称, 如 "补给站"; 不认识的类型返回 "类型N"
    /// </summary>
    public static string GetEnvNameByType(int type)
    {
        switch (type)
        {
            case RobotType.SUPPLY: return "补给站";
            case RobotType.ISLAND: return "环形岛";
            case RobotType.MAIN_BUFF: return "主buff区";
            case RobotType.AIRPORT: return "停机坪";
            case RobotType.LIFT: return "升降机";
            case RobotType.FLYCAT: return "飞行器";
            case RobotType.SUPPLYSCREEN: return "补给显示屏";
            case RobotType.MISSILESILO: return "导弹发射架";
            case RobotType.MOTODOOR: return "电机门";
            case RobotType.FIREPOINT: return "火力点";
            case RobotType.TIMNECOUNT: return "计数器";
            case RobotType.GROUNDLIGHTEFFECT: return "灯光效果";
            case RobotType.SERVERUI: return "Server_UI";
            case RobotType.PCCLIENT: return "PC";
            // BASESTATION is listed in both switches, so either lookup names it.
            case RobotType.BASESTATION: return "基地";
        }
        return "类型" + type;
    }

    /// <summary>
    /// 机器人所在队伍的全体机器人用户ID: 红方(1..99) 192, 蓝方(101..) 193
    /// </summary>
    public static int RobotIdtoUserTeamId(int robotid)
    {
        // Anything up to 100, including 0 and negative values, counts as red; only ids above 100
        // are blue.
        if (robotid > 100)
            return UserID.ROBOTS_BLUE_ALL;
        return UserID.ROBOTS_RED_ALL;
    }

    /// <summary>
    /// 异常写到控制台(含调用栈); 可能在ProtoDef的静态初始化里被调用, 只用Shell
    /// </summary>
    public static void PrintException(Exception e)
    {
        // A null exception prints nothing.
        if (e == null)
            return;
        // The text is passed as an argument to "{0}", so braces inside an exception message are
        // not read as format items.
        Shell.LogErrorOnConsole("{0}", e.ToString());
    }
}
