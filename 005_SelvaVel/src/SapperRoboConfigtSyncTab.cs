/// <summary>
/// Sapper config sync table that passes its type to RobotConfigSyncTab.
/// </summary>
public class SapperRoboConfigtSyncTab : RobotConfigSyncTab
{
    public SapperRoboConfigtSyncTab(int type) : base(type)
    {

    }
}
