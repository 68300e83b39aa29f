/// <summary>
/// Per-launcher limits (fix) and live values (cur) for a small launcher.
/// </summary>
public class SmallShooterData
{
    /// <summary>
    /// 射击速度上限
    /// </summary>
    public float fixSmallSpeed;

    /// <summary>
    /// 当前射击速度
    /// </summary>
    public float curSmallSpeed;

    /// <summary>
    /// 射击频率上限
    /// </summary>
    public float fixSmallFreq;

    /// <summary>
    /// 当前射击频率
    /// </summary>
    public float curSmallFreq;

    /// <summary>
    /// 发射器上限冷却值
    /// </summary>
    public float fixSmallHeatEnergy;

    /// <summary>
    /// 当前冷却值
    /// </summary>
    public float curSmallHeatEnergy;

    /// <summary>
    /// 冷却速度上限
    /// </summary>
    public float fixSmallHeatEnergyCoolRate;
    /// <summary>
    /// 当前冷却速度
    /// </summary>
    public float curSmallHeatEnergyCoolRate;
}
