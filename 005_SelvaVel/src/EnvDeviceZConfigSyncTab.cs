/*
 *机器人功能变化定义 Sync[Ball]ConifgSyncTab
 */
public class EnvDeviceZConfigSyncTab : RobotConfigSyncTab
{
    /// <summary>
    /// Passes type straight to RobotConfigSyncTab; the class adds no members.
    /// </summary>
    public EnvDeviceZConfigSyncTab(int type) : base(type) { }
}
