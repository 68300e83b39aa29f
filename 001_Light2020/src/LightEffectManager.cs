/*
 * Holds a light-effect singleton that Instance creates on first access. Of its effect methods,
 * only SendPackage has a body: it points the native library's Dmx==>Net destination at the LED's
 * address.
 */
using static FQ512NET;

public class LightEffectManager : GameServiceObject
{
    private static LightEffectManager m_instance;

    public static LightEffectManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LightEffectManager();
            }
            return m_instance;
        }
    }

    public float BreatheCycleTime;

    private static void EverBright()
    {
    }

    private static void BreatheBright(BaseLED led)
    {

    }

    private static void EverDown(BaseLED led)
    {

    }

    private static void Twinkle(BaseLED led)
    {

    }

    private static void SendPackage(BaseLED led)
    {
        // IP[0] is the first octet, so {192,168,2,10} targets 192.168.2.10.
        Set_RemoteIp(led.IP[0], led.IP[1], led.IP[2], led.IP[3]);
    }
}
