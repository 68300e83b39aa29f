/// <summary>
/// Builds the default configuration table for a robot. The subclasses add nothing and only pass a
/// type number to RobotConfigSyncTab. Its constructor stores that number and allocates the whole
/// nested RobotInitCfgTab, so callers can fill fields without creating sub-objects first. Each
/// limit array gets three entries, and the power table and each entry get their own 12-byte hurt
/// table.
/// </summary>
public class AirplaneRobotConfigSyncTab : RobotConfigSyncTab {
    public AirplaneRobotConfigSyncTab(int type) : base(type) {

    }
}

public class BaseRobotConfigSyncTab : RobotConfigSyncTab {
    public BaseRobotConfigSyncTab(int type) : base(type) {

    }
}

public class GuardRobotConfigSyncTab : RobotConfigSyncTab {
    public GuardRobotConfigSyncTab(int type) : base(type) {

    }
}

public class HeroRobotConfigSyncTab : RobotConfigSyncTab {
    public HeroRobotConfigSyncTab(int type) : base(type) {

    }
}

public class InfantryRobotConfigSyncTab : RobotConfigSyncTab {
    public InfantryRobotConfigSyncTab(int type) : base(type) {

    }
}

public class RobotConfigSyncTab {

    public RobotInitCfgTab robotInitCfgTab;
    public int type;

    public RobotConfigSyncTab(int r_type) {
        type = r_type;
        robotInitCfgTab = new RobotInitCfgTab();
        // The magic value is set here for every table, whatever the type.
        robotInitCfgTab.magic = 0x783a084f;
        robotInitCfgTab.moudleNum = new MoudleNum();
        robotInitCfgTab.healthCalc = new HealthCalc();
        robotInitCfgTab.armorData = new RobotArmorConfigData();
        robotInitCfgTab.gameLimit = new GameLimit();
        robotInitCfgTab.gameLimit.powerHurtTab = new byte[12];
        robotInitCfgTab.gameLimit.shooterLimits = new ShooterLimit[3];
        robotInitCfgTab.gameLimit.heatLimits = new HeatLimit[3];
        robotInitCfgTab.gameLimit.freqLimits = new ShooterFreqLimit[3];
        // The loops create every entry separately, so no two entries share one hurt table array.
        for (int i = 0; i < robotInitCfgTab.gameLimit.shooterLimits.Length; i++) {
            robotInitCfgTab.gameLimit.shooterLimits[i] = new ShooterLimit();
            robotInitCfgTab.gameLimit.shooterLimits[i].shooterSpdHurtTab = new byte[12];
        }
        for (int i = 0; i < robotInitCfgTab.gameLimit.heatLimits.Length; i++) {
            robotInitCfgTab.gameLimit.heatLimits[i] = new HeatLimit();
            robotInitCfgTab.gameLimit.heatLimits[i].heatHurtTab = new byte[12];
        }
        for (int i = 0; i < robotInitCfgTab.gameLimit.freqLimits.Length; i++) {
            robotInitCfgTab.gameLimit.freqLimits[i] = new ShooterFreqLimit();
            robotInitCfgTab.gameLimit.freqLimits[i].shooterFreqHurtTab = new byte[12];
        }
    }
}
