/// <summary>
/// Builds single-bit masks once, when the type is first initialised, and fills the static team
/// masks from them. maskArr[0] is 0 and maskArr[i] is 1 &lt;&lt; (i - 1), so maskArr[3] is 4.
/// RedRobotMask ORs indices 1 to 11, giving 0x7FF, and RedClientMask ORs indices 1 to 6, giving
/// 0x3F. IsOpen tests one user's bit in a given mask. Any userid outside 0 to 19 throws
/// IndexOutOfRangeException.
/// </summary>
public class MaskDef
{
    private MaskDef()
    {
        this.maskArr = new uint[20];
        this.maskArr[1] = 1U;
        for (int i = 2; i < 20; i++)
        {
            this.maskArr[i] = this.maskArr[i - 1] << 1;
        }
        this.Init();
    }

    private void Init()
    {
        MaskDef.RedRobotMask = 0U;
        for (int i = 1; i < 12; i++)
        {
            MaskDef.RedRobotMask |= this.maskArr[i];
        }
        MaskDef.BlueRobotMask = 0U;
        for (int i = 101; i < 112 && i < this.maskArr.Length; i++)
        {
            MaskDef.BlueRobotMask |= this.maskArr[i];
        }
        MaskDef.RedClientMask = 0U;
        for (int i = 1; i <= 6; i++)
        {
            MaskDef.RedClientMask |= this.maskArr[i];
        }
        MaskDef.BlueClientMask = 0U;
        for (int i = 101; i <= 106 && i < this.maskArr.Length; i++)
        {
            MaskDef.BlueClientMask |= this.maskArr[i];
        }
        MaskDef.RedStuPCMask = MaskDef.RedClientMask;
        MaskDef.BlueStuPCMask = MaskDef.BlueClientMask;
    }

    public static bool IsOpen(uint mask, int userid)
    {
        return (mask & MaskDef.self.maskArr[userid]) > 0U;
    }

    public static uint RedRobotMask;

    public static uint BlueRobotMask;

    public static uint RedClientMask;

    public static uint BlueClientMask;

    public static uint RedStuPCMask;

    public static uint BlueStuPCMask;

    private uint[] maskArr = null;

    private static MaskDef self = new MaskDef();
}
