using System.Collections.Generic;

/// <summary>
/// 飞坡管理器(RFIDManager2020使用): 规则与LauchRampPoint相同,
/// rfid 1和2是飞坡两端, 从一端起跳10秒内到达另一端获得飞坡BUFF
/// </summary>
public class LauchRampLocManager : LauchRampPoint
{
    public LauchRampLocManager(TeamID _teamid, int _rfidid, List<string> _buffkeys)
        : base(_teamid, _rfidid, _buffkeys)
    {
    }
}
