/*
 * Adds no behaviour of its own. The constructor passes team, effect, RFID card id and buff keys
 * unchanged to DefenseBonusPoint.
 */
using System.Collections.Generic;

/// <summary>
/// ICRA防御区管理器(ICRA_RFIDManager使用): 规则与DefenseBonusPoint相同,
/// 踩卡5秒激活, 离开超过2秒取消, 激活后给己方机器人加buffkeys里的BUFF
/// </summary>
public class DefenseBonusLocManager : DefenseBonusPoint
{
    public DefenseBonusLocManager(TeamID _teamid, LocEffectEnum _effect, int _rfidid, List<string> _buffkeys)
        : base(_teamid, _effect, _rfidid, _buffkeys)
    {
    }
}
