namespace Light2020
{
    /// <summary>
    /// 灯效按钮锁定的比赛阶段: 这两个阶段由Airport.Update按比赛数据控制灯效
    /// </summary>
    public enum GameProgess
    {
        InCoutSummarize = GameProgressType.FREEZE,  // 比赛倒计时
        InMatch = GameProgressType.BATTLE,          // 比赛中
    }
}
