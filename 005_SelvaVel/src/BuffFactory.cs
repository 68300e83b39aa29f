/*
 * Builds robot buffs by reflection from their config entries. The configured type is constructed
 * with the robot, then given the entry's key, id and duration. A null robot returns null.
 */
using System;

/// <summary>
/// BUFF工厂: 按buffKey查BuffConfig, 用配置的类型(buffType)创建BUFF, 填好key、id和存在时间
/// </summary>
public class BuffFactory
{
    /// <summary>
    /// 配置里没有这个key或类型创建失败时, 记错误日志并返回一个不起作用的永久BUFF, 以免调用方拿到null
    /// </summary>
    public static object CreateBuffByKey(string buffKey, Robot robot)
    {
        if (robot == null)
            return null;

        BuffConfigItem item = null;
        // If the config dictionary is not loaded, the key is treated as missing.
        if (BuffConfig.m_buffDic != null)
            item = BuffConfig.GetBuffItemByKey(buffKey);

        BattleRobotBuff buff = null;
        if (item == null)
        {
            Shell.LogError_Game(LogType.Log_Robot, robot.m_rdata.userid, "BuffConfig中没有BUFF:{0}", buffKey);
        }
        else
        {
            try
            {
                // 配置的类型须继承BattleRobotBuff, 且有以Robot为参数的构造
                buff = Activator.CreateInstance(item.buffType, robot) as BattleRobotBuff;
            }
            catch (Exception ex)
            {
                Utility.PrintException(ex);
            }
            // A type that is not a BattleRobotBuff gives null from the as cast without throwing,
            // and is reported like a failed construction.
            if (buff == null)
                Shell.LogError_Game(LogType.Log_Robot, robot.m_rdata.userid, "BUFF:{0}的类型{1}无法创建", buffKey, item.buffType);
        }

        if (buff == null)
        {
            buff = new BattleRobotBuff(robot);
            buff.buffKey = buffKey;
            // With a negative RemainTime, Update returns before any expiry check, so the fallback
            // stays until removed; buffid stays 0.
            buff.RemainTime = -1;
            buff.CDTime = -1;
            return buff;
        }

        buff.buffKey = item.buffKey;
        buff.buffid = item.buffId;
        // remainTime drives expiry and also seeds CDTime, the countdown shown to clients.
        buff.RemainTime = item.remainTime;
        buff.CDTime = item.remainTime;
        return buff;
    }
}
