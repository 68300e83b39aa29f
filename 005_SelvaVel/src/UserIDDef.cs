/// <summary>
/// Defines the user id space shared by the gate and game code, where every robot, field device,
/// client program and broadcast group is a fixed integer. Field devices occupy 18–39 and match both
/// the UserIDConvertor table and the offsets GetRobotUserID adds. Player and display clients start
/// at 40, with simulator, recording and display programs above 100. Ids from GROUPID upward address
/// groups. A LoginService that only runs the base start sequence is also defined here.
/// </summary>
public class UserID
{
    public const int ENV_NONE = 18;

    /// <summary>
    /// Each device pair is consecutive, because GetRobotUserID computes first id + ordinal - 1.
    /// Reordering these ids would change which device a header maps to.
    /// </summary>
    public const int ENV_REDMOTODOOR = 19;
    public const int ENV_BLUEMOTODOOR = 20;

    /// <summary>
    /// ISLAND has a single id, so GetRobotUserID ignores the id byte for it.
    /// </summary>
    public const int ENV_ISLAND = 21;           // 基地

    public const int ENV_MAINBUFF1 = 22; // pool
    public const int ENV_MAINBUFF2 = 23; 

    public const int ENV_AIRPORT1 = 24; // 进口
    public const int ENV_AIRPORT2 = 25;

    public const int ENV_REDLIFT1 = 26; //梯形
    public const int ENV_REDLIFT2 = 27;

    public const int ENV_MISSILE1 = 28; //补给缓冲装置
    public const int ENV_MISSILE2 = 29;

    /// <summary>
    /// The convertor table stores 30 and 31 as LIFT ordinals 5 and 6. GetRobotUserID computes
    /// ENV_REDLIFT1 + 5 - 1 = 30, so these must stay four above ENV_REDLIFT1.
    /// </summary>
    public const int ENV_BLUELIFT1 = 30; //梯形
    public const int ENV_BLUELIFT2 = 31;

    /// <summary>
    /// SUPPLY ordinals 1–4 map to 32–35, covering the boxes of both sides.
    /// </summary>
    public const int ENV_SUPPLY_RED1 = 32; //弹药箱
    public const int ENV_SUPPLY_RED2 = 33;
    public const int ENV_SUPPLY_BLUE1 = 34;
    public const int ENV_SUPPLY_BLUE2 = 35;

    public const int ENV_REDFLYCAT = 36; //SupplyReckonerContainerRobot
    public const int ENV_BLUEFLYCAT = 37;

    public const int ENV_END = 39;

    /// <summary>
    /// The CLIENT and CLIENT_RED/CLIENT_BLUE names alias the same values: CLIENT_RED1 equals
    /// CLIENT1 (41) and CLIENT_BLUE1 equals CLIENT11 (51).
    /// </summary>
    public const int CLIENT0 = 40; // 显示屏 无效
    public const int CLIENT1 = 41; // 显示屏红1
    public const int CLIENT2 = 42;
    public const int CLIENT3 = 43;
    public const int CLIENT4 = 44;
    public const int CLIENT5 = 45;
    public const int CLIENT6 = 46;
    public const int CLIENT7 = 47;
    public const int CLIENT8 = 48;
    public const int CLIENT9 = 49;
    public const int CLIENT10 = 50;
    public const int CLIENT11 = 51; // 蓝1
    public const int CLIENT12 = 52;
    public const int CLIENT13 = 53;
    public const int CLIENT14 = 54;
    public const int CLIENT15 = 55;
    public const int CLIENT16 = 56;
    public const int CLIENT17 = 57;
    public const int CLIENT18 = 58;
    public const int CLIENT19 = 59;

    public const int CLIENT_RED1 = 41;
    public const int CLIENT_RED2 = 42;
    public const int CLIENT_RED3 = 43;
    public const int CLIENT_RED4 = 44;
    public const int CLIENT_RED5 = 45;
    public const int CLIENT_RED6 = 46;
    public const int CLIENT_BLUE1 = 51;
    public const int CLIENT_BLUE2 = 52;
    public const int CLIENT_BLUE3 = 53;
    public const int CLIENT_BLUE4 = 54;
    public const int CLIENT_BLUE5 = 55;
    public const int CLIENT_BLUE6 = 56;

    /// <summary>
    /// These are small per-side numbers, not user ids. Blue starts at 11, so the two sides differ
    /// by 10.
    /// </summary>
    public const int CLIENT_INDEX_RED1 = 1;
    public const int CLIENT_INDEX_RED2 = 2;
    public const int CLIENT_INDEX_RED3 = 3;
    public const int CLIENT_INDEX_RED4 = 4;
    public const int CLIENT_INDEX_RED5 = 5;
    public const int CLIENT_INDEX_RED6 = 6;
    public const int CLIENT_INDEX_RED7 = 7;
    public const int CLIENT_INDEX_RED8 = 8;
    public const int CLIENT_INDEX_BLUE1 = 11;
    public const int CLIENT_INDEX_BLUE2 = 12;
    public const int CLIENT_INDEX_BLUE3 = 13;
    public const int CLIENT_INDEX_BLUE4 = 14;
    public const int CLIENT_INDEX_BLUE5 = 15;
    public const int CLIENT_INDEX_BLUE6 = 16;
    public const int CLIENT_INDEX_BLUE7 = 17;
    public const int CLIENT_INDEX_BLUE8 = 18;

    public const int ServerUI = 60;
    public const int ChallengeClient_Red = 61;
    public const int ChallengeClient_Blue = 62;
    public const int OB0 = 63;
    public const int OB1 = 64;
    public const int OB2 = 65;
    public const int ServerLog = 66;
    public const int ServerMap = 67;
    public const int ServerMap1 = 68;
    public const int ServerMap2 = 69;
    public const int ServerMap3 = 70;

    public const int MC1 = 71;
    public const int MC2 = 72;
    public const int MC3 = 73;
    public const int MC4 = 74;
    public const int MC5 = 75;
    public const int MC6 = 76;

    public const int AUTOTEST = 77;

    public const int MAX_USER_ID = 80;

    // 仿真
    public const int SIMULATOR_INDEX_RED1 = 101;
    public const int SIMULATOR_INDEX_RED2 = 102;
    public const int SIMULATOR_INDEX_RED3 = 103;
    public const int SIMULATOR_INDEX_RED4 = 104;
    public const int SIMULATOR_INDEX_RED5 = 105;
    public const int SIMULATOR_INDEX_RED6 = 106;
    public const int SIMULATOR_INDEX_RED7 = 107;
    public const int SIMULATOR_INDEX_RED8 = 108;
    public const int SIMULATOR_INDEX_RED9 = 109;
    public const int SIMULATOR_INDEX_RED10 = 110;
    public const int SIMULATOR_INDEX_BLUE1 = 111;
    public const int SIMULATOR_INDEX_BLUE2 = 112;
    public const int SIMULATOR_INDEX_BLUE3 = 113;
    public const int SIMULATOR_INDEX_BLUE4 = 114;
    public const int SIMULATOR_INDEX_BLUE5 = 115;
    public const int SIMULATOR_INDEX_BLUE6 = 116;
    public const int SIMULATOR_INDEX_BLUE7 = 117;
    public const int SIMULATOR_INDEX_BLUE8 = 118;
    public const int SIMULATOR_INDEX_BLUE9 = 119;
    public const int SIMULATOR_INDEX_BLUE10 = 120;
    public const int SIMULATOR_INDEX_OTHER_ALL = 121;
    public const int SIMULATOR_INDEX_ALL = 122;


    //视频录制
    public const int VIDEO_RECORD_CLIENT1 = 131;
    public const int VIDEO_RECORD_CLIENT2 = 132;
    public const int VIDEO_RECORD_CLIENT3 = 133;
    public const int VIDEO_RECORD_CLIENT4 = 134;
    public const int VIDEO_RECORD_CLIENT5 = 135;

    public const int SITELIGHT_CLIENT = 143;
    public const int VIDEOJUDGE_CLIENT = 144;


    /// <summary>
    /// 145 and 146 also have rows in the convertor table as SUPPLYSCREEN ordinals 1 and 2, which
    /// GetRobotUserID does not map back.
    /// </summary>
    public const int RedSupplyScreen = 145;//红方补给缓冲显示屏
    public const int BlueSupplyScreen = 146;//蓝方补给缓冲显示屏

    /// <summary>
    /// ScreenVideoClient1 and ScreenVideoClient12 use 147–148, while numbers 2–11 sit at 180–189.
    /// </summary>
    public const int ScreenVideoClient1 = 147;//录课显示程序1-12
    public const int ScreenVideoClient12 = 148;


    public const int ServerLog1 = 150;
    public const int ServerLog2 = 151;
    public const int ServerLog3 = 152;
    public const int ServerLog4 = 153;
    public const int ServerLog5 = 154;
    public const int ServerLog6 = 155;

    public const int ServerUI1 = 156;
    public const int ServerUI2 = 157;
    public const int ServerUI3 = 158;
    public const int ServerUI4 = 159;
    public const int ServerUI5 = 160;
    public const int ServerUI6 = 161;

    public const int ServerEnvUI1 = 162;
    public const int ServerEnvUI2 = 163;
    public const int ServerEnvUI3 = 164;
    public const int ServerEnvUI4 = 165;
    public const int ServerEnvUI5 = 166;
    public const int ServerEnvUI6 = 167;

    public const int AR_BLOOD_CLIENT1 = 170;
    public const int AR_BLOOD_CLIENT2 = 171;
    public const int AR_BLOOD_CLIENT3 = 172;
    public const int AR_BLOOD_CLIENT4 = 173;
    public const int AR_BLOOD_CLIENT5 = 174;
    public const int AR_BLOOD_CLIENT6 = 175;
    public const int AR_BLOOD_CLIENT7 = 176;
    public const int AR_BLOOD_CLIENT8 = 177;
    public const int AR_BLOOD_CLIENT9 = 178;

    public const int RECORD_CONTROL = 179;

    public const int ScreenVideoClient2 = 180;//录课显示程序1-12
    public const int ScreenVideoClient3 = 181;
    public const int ScreenVideoClient4 = 182;
    public const int ScreenVideoClient5 = 183;
    public const int ScreenVideoClient6 = 184;
    public const int ScreenVideoClient7 = 185;
    public const int ScreenVideoClient8 = 186;
    public const int ScreenVideoClient9 = 187;
    public const int ScreenVideoClient10 = 188;
    public const int ScreenVideoClient11 = 189;


    /// <summary>
    /// GetRobotTypeAndID treats any id at or above this value as a group and writes type 255, id
    /// 255 into robot headers.
    /// </summary>
    public const int GROUPID = 190;

    // 广播用户ID
    public const int ROBOTS_ALL = 191;
    public const int ROBOTS_RED_ALL = 192;
    public const int ROBOTS_BLUE_ALL = 193;
    public const int ENVS_ALL = 194;
    public const int CLIENTS_ALL = 195;
    public const int PLAYER_CLIENTS_ALL = 196;
    public const int PLAYER_CLIENTS_RED_ALL = 197;
    public const int PLAYER_CLIENTS_BLUE_ALL = 198;
    public const int SERVERUI_ALL = 199;
    public const int RMAR_ALL = 200;

}

#region Login继承自BaseService
/// <summary>
/// Adds nothing beyond BaseService startup. ServiceManager.Init does not register it, although
/// ServiceID.Login exists.
/// </summary>
public class LoginService : BaseService
{
    protected override void Start()
    {
        base.Start();
    }
}
#endregion
