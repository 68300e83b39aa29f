/// <summary>
/// RFID小资源岛刷新需求：
/// 1.当两侧英雄机器人，任意一侧进入大资源岛，发送[4,1|0]的数据包（当RFID丢失时，发送[4,1]）     [不能再发"当进入并停留第一次被刷新"，否则上次占领的机关被关闭，下次一进入就失去了激活的机会，只能等待一轮能量刷新为可激活态]
/// 2.当两侧英雄机器人，任意一侧进入小资源岛，发送[7,1|0]的数据包（当RFID丢失时，发送[7,1]）     [不用像占领大资源岛那样设计，英雄操作灵活方便，且对局部分辨率要求很高，而且能量提升模块不给力，所以发送未占领状态，让其离开仍可刷新操作]
/// </summary>
public class EnergyRuneAvailable : BaseEnergyRuneState
{
    private float m_curtime;//不依赖于计时器，依赖于丢失后的次数 
    private int m_status;

    /// <summary>
    /// Seconds of continuous RFID presence needed before the rune starts activating.
    /// </summary>
    private float fixRFIDStayTime = AttackRuneConfig.bigRFIDStepRemianTime;




    public EnergyRuneAvailable(EnergyRune _parent) : base(_parent)
    {
        parent = _parent;
        logicState = EnergyRuneConfig.RuneState.Recovering;
        InitLogicState();
        m_status = m_data.progress;
        NotifyRuneStateChange((int)EnergyRuneConfig.RuneState.Recovering);
        Shell.LogInfo_Game(LogType.Log_Other, 0, "大能量机关{0}可激活", parent.userID);
    }

    public void InitLogicState()
    {
        parent.ResetActiveTime();//每次激活，重置激活用时
        // Rotation returns to normal spinning here, whereas the achieved state stops it.
        parent.LogicRotateMod = EnergyRuneConfig.RotateState.NormalRotate;//改为常转
        parent.SetRuneRotate(parent.LogicRotateMod);
        // Every arm is switched off (black, effect 0, armor 255) while the rune waits to be
        // activated.
        parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, 0, 0, 255);//关灯光
        enery_set_logo_r_light energyLightColor = new enery_set_logo_r_light();
        if (parent.userID == RuneFixUserID.RedBigRune)
        {
            energyLightColor.iconR_color = EnergyRune_LightColor.Orange;
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}橘色", parent.userID);
        }
        else if (parent.userID == RuneFixUserID.BlueBigRune)
        {
            energyLightColor.iconR_color = EnergyRune_LightColor.Cyan;
            Shell.LogInfo_Game(LogType.Log_Other, 0, "小能量机关{0}青色", parent.userID);
        }
        PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, energyLightColor, parent.userID);
    }


    public override void Update()
    {
        // Clearing here and then adding deltaTime in CheckStayTime means presence must be
        // unbroken: a single frame without the flag drops the count back to that frame's
        // deltaTime.
        if (!parent.bRFIDInActive)
            m_curtime = 0;//未刷新时间 始终为0
        CheckStayTime();
    }

    /// <summary>
    /// 只有停留时，才刷新
    /// </summary>
    private void CheckStayTime()
    {
        m_curtime += GameService.deltaTime;
        // Once the threshold is reached, SetStateById switches the rune to Activating; the request
        // is repeated on each frame that meets it.
        if (m_curtime >= fixRFIDStayTime)
        {
            parent.SetStateById((int)EnergyRuneConfig.RuneState.Activating);
        }
    }
}
