/*
 *机器人功能变化定义 Sync[Ball]ConifgSyncTab
 */
public class EnvDeviceXConfigSyncTab : RobotConfigSyncTab {
    /// <summary>
    /// Passes type straight to RobotConfigSyncTab; the class adds no members.
    /// </summary>
    public EnvDeviceXConfigSyncTab(int type) : base(type) {
    }
}
