public class GameMode : GameServiceObject
{
    private int m_gameMode;

    public void SetGameMode(int gameMode)
    {
        // Stores the mode in DataManager, which BattleValidateState reads when it picks the
        // scoring path (2 gives the ICRA path).
        data.GameMode = gameMode;
        Shell.LogInfo_Debug(LogType.Log_GameProc, 0, "Current Game Mode {0}", data.GameMode);

        GameModeSync gameModeSync;
        gameModeSync.GameMode = data.GameMode;
        PostProto(ProtoDef.GameModeAck, gameModeSync, 199);
    }

    #region Instance
    /// <summary>
    /// Lazy singleton without locking; it assumes only the game service thread reads Instance.
    /// </summary>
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
        // The default mode is 1, so results use BattleAccount until SetGameMode changes the mode.
        m_gameMode = 1;
        data.GameMode = m_gameMode;
        Shell.LogInfo_Debug(LogType.Log_GameProc, 0, "当前比赛模式为{0}", data.GameMode);
    }
    #endregion
}
