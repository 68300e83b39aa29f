

//定时加子弹（单位s）
public class AddBulletTimingBox
{
    public float fixTime;
    public float curTime;
    public int bullet;
    /// <summary>
    /// Call once per frame; curTime only grows and nothing here resets it, so Accept stays true
    /// once curTime reaches fixTime. Example: fixTime 10 with 0.1 s frames is accepted after about
    /// 100 Update calls.
    /// </summary>
    public void Update()
    {
        curTime += GameService.deltaTime;
    }
    public bool Accept()
    {
        return curTime >= fixTime;
    }
}

//补弹状态定义
public class SupplyStateDef
{
    public const int Idle = 0;//补弹机构锁死状态
    public const int Freed = 1;//补弹机构复位状态
    public const int Reload = 2;//补弹机构加弹状态
    public const int Uninit = 3;//补弹机构未初始化状态
}

public class SupplyActionDef
{
    public const byte Offline = 0;  //补弹机构未上线
    public const byte Online = 1;   //补弹机构上线

    /// <summary>
    /// Several groups reuse 0 and 1, so a byte's meaning depends on the field it is used with.
    /// </summary>
    public const byte Unaccepted = 0;//补弹机构不接受CMD指令
    public const byte Accepted = 1;//补弹机构接受CMD指令

    public const byte ReloadTurnOff = 0;     //备弹装置归位(关闭备弹转换装置)
    public const byte ReloadTurnOn = 1;      //开启备弹转换装置
    
    
    public const byte No = 0;       //补弹两枚时发送指令，清除数据结构
    public const byte Yes = 1;       //补弹两枚时，在比赛中和比赛结束前的10s发送指令，上层想要补弹

    public const byte WaitReloadOnAck = 1;
    public const byte WaitReloadOffAck = 2;
    public const byte WaitFreedAck = 3;
}
