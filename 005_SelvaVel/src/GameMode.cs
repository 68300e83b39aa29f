/// <summary>
/// Holds the match mode as a lazily created singleton whose constructor sets DataManager.GameMode
/// to 1. SetGameMode later overwrites that value, logs it and posts a GameModeAck to all server
/// UIs. The constants are alternative names for GameModeType values, for comparison against
/// DataManager.GameMode, so several share a value; for instance NORMAL, GameMode_Normal and
/// GAMEMODE_COMBAT all equal STANDARD_MODE. Mode changes reach other code only through DataManager,
/// since m_gameMode is read only in the constructor.
/// </summary>
public class GameMode : GameServiceObject
{
    #region 比赛模式常量 (与DataManager.GameMode比较, 值见GameModeType)
    public const int NORMAL = GameModeType.STANDARD_MODE;              // 标准赛
    public const int ICRA = GameModeType.ICRA_MODE;                    // ICRA赛
    public const int CHALLEGE = GameModeType.TECH_CHANLLENGE_MODE;     // 技术挑战赛
    public const int STUDENT = GameModeType.STUDENT_MODE;              // 学生模式
    public const int ROUGHB = GameModeType.USER_A_MODE;                // 自定义A模式
    public const int SINGLE = GameModeType.USER_B_MODE;                // 自定义B模式
    public const int DISTANCE = GameModeType.Individual_MODE;          // 单项赛

    public const int GameMode_Normal = GameModeType.STANDARD_MODE;
    public const int GameMode_ICRA = GameModeType.ICRA_MODE;
    public const int ModeICRA = GameModeType.ICRA_MODE;
    public const int Resource = GameModeType.TECH_CHANLLENGE_MODE;     // 资源岛模式

    public const int GAMEMODE_COMBAT = GameModeType.STANDARD_MODE;     // 学生端: 对抗
    public const int GAMEMODE_ENGINEER = GameModeType.TECH_CHANLLENGE_MODE; // 学生端: 工程
    public const int GAMEMODE_PRACTICE = GameModeType.STUDENT_MODE;    // 学生端: 练习
    #endregion

    private int m_gameMode;

    public void SetGameMode(int gameMode)
    {
        data.GameMode = gameMode;
        Shell.LogInfo_Debug(LogType.Log_GameProc, 0, "Current Game Mode {0}", data.GameMode);

        GameModeSync gameModeSync;
        gameModeSync.GameMode = data.GameMode;
        PostProto(ProtoDef.GameModeAck, gameModeSync, UserID.SERVERUI_ALL);
    }

    #region Instance
    private static GameMode m_instance = null;
    public static GameMode Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameMode();
            }
            return m_instance;
        }
    }

    DataManager data = DataManager.Instance;
    private GameMode()
    {
        m_gameMode = 1;
        data.GameMode = m_gameMode;
        Shell.LogInfo_Debug(LogType.Log_GameProc, 0, "当前比赛模式为{0}", data.GameMode);
    }
    #endregion
}
