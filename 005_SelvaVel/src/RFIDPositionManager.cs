
/// <summary>
/// 战场定位系统RFID管理
/// </summary>
public class RFIDPositionManager : GameServiceObject
{
    private static RFIDPositionManager m_instance;
    /// <summary>
    /// Six bytes per team, allocated with the instance. No code in this class writes these arrays.
    /// </summary>
    public byte[] red_postiton = new byte[6];
    public byte[] blue_postiton = new byte[6];
    public float timer;  // 战场定位系统定时器

    public static RFIDPositionManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new RFIDPositionManager();
            }
            return m_instance;
        }
    }

    public override void Start()
    {
        // Start resets only this value. Nothing else in the class changes it.
        timer = 0f;
    }

    public override void Update()
    {
    }
}
