/*
 *刷卡状态枚举
 */
public enum LocEffectEnum {
    /// <summary>
    /// None is 0, Red 1 and Blue 2 by declaration order; BlockHousePoint sends them as bytes.
    /// </summary>
    None,
    Red,
    Blue,
}
