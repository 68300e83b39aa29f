/// <summary>
/// Owns one LightEffectItem for each robot id 1–11 and 101–111 in a 200-slot array, sends
/// LightEffectCtr events to the matching item, and applies resets across all items when progress
/// changes. The singleton is created on first access to Instance, and Start subscribes the two
/// handlers. Each Update sets every item's outpost-alive flag from the current hp of robot 11 for
/// red ids and robot 111 for blue ids. A change to progress 1 clears all effects. Every progress
/// change turns FirstBlood on for progress 5 and off otherwise, and also resets warnings.
/// </summary>
public	class LightEffectManager : GameServiceObject
{
	private static LightEffectManager m_instance;
	public static LightEffectManager Instance
	{
		get
        {
			if(m_instance==null)
			{
				m_instance = new LightEffectManager();
			}
			return m_instance;
        }
	}

    /// <summary>
    /// Slots other than 1–11 and 101–111 stay null.
    /// </summary>
    public LightEffectItem[] lightEffectItemArray;
    //延时扣血计算
    public float time=0;
    public LightEffectManager()
	{
        lightEffectItemArray = new LightEffectItem[200];
        //初始化
        for (int i=1;i<12;i++)
        {
            lightEffectItemArray[i] = new LightEffectItem();
            lightEffectItemArray[i].RobotID = i;
        }
        for (int i = 101; i < 112; i++)
        {
            lightEffectItemArray[i] = new LightEffectItem();
            lightEffectItemArray[i].RobotID = i;
        }

	}
    public override void Update()
    {
        for (int i = 1; i < 12; i++)
        {
            if (lightEffectItemArray[i] != null)
            {
                // An hp of exactly 0 means not alive; any other value counts as alive.
                if (DataManager.Instance.robots[11].curhp == 0)
                {
                    lightEffectItemArray[i].SetOutpostAlive(false);
                }
                else
                {
                    lightEffectItemArray[i].SetOutpostAlive(true);
                }
            }
        }

        for (int i = 101; i < 112; i++)
        {
            //给光效里面类的基地是否存活的光效设置变量
            if (DataManager.Instance.robots[111].curhp == 0)
            {
                lightEffectItemArray[i].SetOutpostAlive(false);
            }
            else
            {
                lightEffectItemArray[i].SetOutpostAlive(true);
            }
        }
    }
	public override void Start ()
	{
        AddEvent(EventDef.LightEffectCtr,OnLightEffectEvent);
        AddEvent(EventDef.NotifyGameProgress, OnNotifyGameProgress);
    }
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        // Clearing happens first, so the FirstBlood and warning steps below still run afterward on
        // the cleared items.
        switch (ev.progress)
        {
            // Progress 1 resets every effect of each item.
            case 1:
            {
                //将进度设置为准备阶段时，清除所有光效值
                for (int i = 1; i < 12; i++)
                {
                    lightEffectItemArray[i].ClearAllLightEffect();
                }
                for (int i = 101; i < 112; i++)
                {
                    lightEffectItemArray[i].ClearAllLightEffect();
                }            
                break;
            }
        }

        //5.第一滴血, 切换为其他进度状态时初始为false
        if (ev.progress != 5)
        {
            for (int i = 1; i < 12; i++)
            {
                // Goes through LightEffetSetter, so each item's mask is rebuilt immediately.
                lightEffectItemArray[i].LightEffetSetter(LightEffetEnum.FirstBlood, false);
            }
            for (int i = 101; i < 112; i++)
            {
                lightEffectItemArray[i].LightEffetSetter(LightEffetEnum.FirstBlood, false);
            }
        }
        else
        {
            //进入比赛进程, light effect true
            for (int i = 1; i < 12; i++)
            {
                lightEffectItemArray[i].LightEffetSetter(LightEffetEnum.FirstBlood, true);
            }
            for (int i = 101; i < 112; i++)
            {
                lightEffectItemArray[i].LightEffetSetter(LightEffetEnum.FirstBlood, true);
            }
        }

        for (int i = 1; i < 12; i++)
        {
            // Warnings are set to zero on every progress change, whatever their count.
            lightEffectItemArray[i].LightEffetClear(LightEffetEnum.Warning);
        }

        for (int i = 101; i < 112; i++)
        {
            lightEffectItemArray[i].LightEffetClear(LightEffetEnum.Warning);
        }
    }
	public override void OnDestroy()
	{
        RemoveEvent(EventDef.LightEffectCtr, OnLightEffectEvent);
    }
    void OnLightEffectEvent(LightEffectEvent ev)
    {
        int roleid = ev.userid;

        // A userid of 0 is ignored; any other id must have an item in the array, or the call lands
        // on a null slot.
        if (roleid == 0) return;
        lightEffectItemArray[roleid].LightEffetSetter(ev.effectChoice, ev.bAddOrRemove);
    }
}
