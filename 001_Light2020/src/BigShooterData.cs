/// <summary>
/// Per-launcher limits (fix) and live values (cur) for a big launcher.
/// </summary>
public class BigShooterData
{
    /// <summary>
    /// 射击速度上限
    /// </summary>
    public float fixBigSpeed;

    /// <summary>
    /// 当前射击速度
    /// </summary>
    public float curBigSpeed;

    /// <summary>
    /// 射击频率上限
    /// </summary>
    public float fixBigFreq;

    /// <summary>
    /// 当前射击频率
    /// </summary>
    public float curBigFreq;

    /// <summary>
    /// 发射器上限冷却值
    /// </summary>
    public float fixBigHeatEnergy;

    /// <summary>
    /// 当前冷却值
    /// </summary>
    public float curBigHeatEnergy;

    /// <summary>
    /// 冷却速度上限
    /// </summary>
    public float fixBigHeatEnergyCoolRate;
    /// <summary>
    /// 当前冷却速度
    /// </summary>
    public float curBigHeatEnergyCoolRate;
}
