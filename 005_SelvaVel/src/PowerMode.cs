/*
 *电源管理状态枚举
 */
public class PowerMode {
    //命令
    public const int on = 2;
    /// <summary>
    /// off is 1 and on is 2, so 0 matches neither.
    /// </summary>
    public const int off = 1;

}
