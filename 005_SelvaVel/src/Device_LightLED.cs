/// <summary>
/// Colour constants packed as 0xRRGGBB, a LedColor class that keeps a packed value beside its
/// channel bytes, and integer LED command codes.
/// </summary>
public class Device_LightColor {

    public const uint Orange = 0x7F2000;//橙色
    public const uint Cyan = 0x006043;//青色
    public const uint Red = 0xff0000;
    public const uint Blue = 0x0000ff;
    public const uint Black = 0x000000;
    public const uint White = 0xffffff;
    public const uint DarkCyan = 0x002016;
    public const uint DarkOrange = 0x311000;

    public const uint OrangeHalf = 0x3F1000;//橙色
    public const uint CyanHalf = 0x003021;//青色
    public const uint DarkCyanHalf = 0x00150F;
    public const uint DarkOrangeHalf = 0x150F00;
}

/// <summary>
/// Constructors and setters fill channel bytes and color together; int arguments are cut to their
/// low 8 bits, so 300 becomes 44.
/// </summary>
public class LedColor {
    public uint color;
    public byte r = 0;
    public byte g = 0;
    public byte b = 0;
    public byte a = 0;
    //ARGB
    public LedColor(int _r, int _g, int _b, int _a) {
        r = (byte)_r;
        b = (byte)_b;
        g = (byte)_g;
        a = (byte)_a;
        color = (uint)((a << 24) + (r << 16) + (g << 8) + b);
    }

    /// <summary>
    /// Leaves a at 0, so (255, 32, 0) packs to 0xFF2000.
    /// </summary>
    public LedColor(int _r, int _g, int _b) {    //RGB
        r = (byte)_r;
        b = (byte)_b;
        g = (byte)_g;
        color = (uint)((r << 16) + (g << 8) + b);
    }

    /// <summary>
    /// Splits by shifting, each byte cast keeping the low 8 bits: Orange 0x7F2000 gives a 0, r
    /// 0x7F, g 0x20, b 0.
    /// </summary>
    public LedColor(uint rgb) {
        //ARGB
        a = (byte)(rgb >> 24);
        r = (byte)(rgb >> 16);
        g = (byte)(rgb >> 8);
        b = (byte)rgb;
        color = rgb;
    }

    /// <summary>
    /// Packs only r, g and b; a keeps its previous value and is not included in color.
    /// </summary>
    public void SetColor(int _r, int _g, int _b) {
        r = (byte)_r;
        b = (byte)_b;
        g = (byte)_g;
        color = (uint)((r << 16) + (g << 8) + b);
    }

    public void SetColor(uint rgb) {   //ARGB
        a = (byte)(rgb >> 24);
        r = (byte)(rgb >> 16);
        g = (byte)(rgb >> 8);
        b = (byte)rgb;
        color = rgb;
    }
}

/// <summary>
/// Codes 1 to 4 and 5 to 10 form two groups; every value is distinct.
/// </summary>
public class LightLEDState {
    //命令
    public const int ON = 1;
    public const int OFF = 2;
    public const int BREATHING = 3;
    public const int BLINK = 4;
    //126命令
    public const int COUNTDOWN10 = 5;   //倒计时10s
    public const int REDWIN = 6;        //刷新红色胜利指示
    public const int BLUEWIN = 7;       //刷新蓝色胜利指示
    public const int DRAW = 8;      //刷新平局指示
    public const int REDBLINK = 9;      //刷新红色闪烁
    public const int BLUEBLINK = 10;      //刷新蓝色闪烁
}
