/*
 * Lazily created singleton that builds the arena's fixed resource objects and routes incoming
 * protocol messages to them. Its constructor creates two runes (user ids 22, 23), four supplies
 * (32 to 35), two bases (10, 110) and one elevator (21). It then maps protocol ids to handlers
 * that take the message and the sender's user id. ProtoDispatch looks up a handler and invokes it,
 * turning exceptions and unknown ids into log entries instead of letting them escape.
 */
using System;
using System.Collections.Generic;


public class ResrcArenaManager : GameServiceObject
{
    private static ResrcArenaManager m_instance;
    public static ResrcArenaManager Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new ResrcArenaManager();
            return m_instance;
        }
    }

    public BaseStationDevResvcObject[] baseArr;
    public RuneResvcObject[] runeArr;
    public SupplyResvcObject[] supplyArr;
    public ElevatorRersvcObject elevator;

    //协议处理字典
    public Dictionary<int, Delegate> m_dic;

    private ResrcArenaManager()
    {
        Instanciate();
        // Each handler is stored as a Delegate and called through DynamicInvoke, so the posted
        // proto must match the registered parameter type or the call throws.
        m_dic = new Dictionary<int, Delegate>();
        m_dic.Add(ProtoDef.Energy2019SetArmLight, new Action<energy_set_arm_light, int>(OnProtoSetArmLiht));
        m_dic.Add(ProtoDef.SupplyReloadReq, new Action<SupplyReloadReq, int>(OnProtoSupplyReloadReq));
        m_dic.Add(ProtoDef.SupplyFreedReq, new Action<SupplyFreedReq, int>(OnProtoSupplyFreedReq));
        m_dic.Add(ProtoDef.BaseRobotDevCtlCmd, new Action<baseShellControl, int>(OnProtoBaseStationCtrl));
        m_dic.Add(ProtoDef.ElevatorControl_All, new Action<ElevatorReq_ControlAll, int>(OnProtoElevatorControlAll));
        m_dic.Add(ProtoDef.ElevatorControl_Single, new Action<ElevatorReq_ControlSingle, int>(OnProtoElevatorControlSingle));
    }

    public void Instanciate()
    {
        // Each constructor call also assigns a netId derived from the given user id and registers
        // the object with NetObjectManager.
        runeArr = new RuneResvcObject[2];
        runeArr[0] = new RuneResvcObject(22);
        runeArr[1] = new RuneResvcObject(23);

        supplyArr = new SupplyResvcObject[4];
        supplyArr[0] = new SupplyResvcObject(32);
        supplyArr[1] = new SupplyResvcObject(33);
        supplyArr[2] = new SupplyResvcObject(34);
        supplyArr[3] = new SupplyResvcObject(35);

        baseArr = new BaseStationDevResvcObject[2];
        baseArr[0] = new BaseStationDevResvcObject(10);
        baseArr[1] = new BaseStationDevResvcObject(110);

        elevator = new ElevatorRersvcObject(21);
    }



    /// <summary>
    /// Replacing RtData builds new data objects, which re-run the field scan, so every supply's
    /// sync timers and last-sent values start over.
    /// </summary>
    public void InitData()
    {
        //初始数据
        supplyArr[0].RtData = new SvcSupplyNetData();
        supplyArr[1].RtData = new SvcSupplyNetData();
        supplyArr[2].RtData = new SvcSupplyNetData();
        supplyArr[3].RtData = new SvcSupplyNetData();
    }

    private void OnProtoBaseStationCtrl(baseShellControl proto, int userid)
    {
        // Only user ids 10 and 110 name a base; any other id is logged as an error and dropped.
        if(userid == 10)
        {
            baseArr[0].BaseStationCtrl(proto);
        }
        else if(userid == 110)
        {
            baseArr[1].BaseStationCtrl(proto);
        }
        else
        {
            Shell.LogError_Debug(LogType.Log_Other, 0, "OnProtoBaseStationCtrl:[{0}] is error!", userid);
        }
    }
    private void OnProtoSetArmLiht(energy_set_arm_light proto, int userid)
    {
        if (userid == 22)
        {
            runeArr[0].SetLight(proto);
        }
        else if (userid == 23)
        {
            runeArr[1].SetLight(proto);
        }
        else
            Shell.LogError_Debug(LogType.Log_Other, 0, "OnProtoSetArmLiht:[{0}] is error!", userid);
    }

    private void OnProtoSetArmRotate(energy_set_arm_rotate proto, int userid)
    {
        if (userid == 22)
        {
            runeArr[0].SetRotMod(proto);
        }
        else if (userid == 23)
        {
            runeArr[1].SetRotMod(proto);
        }
        else
            Shell.LogError_Debug(LogType.Log_Other, 0, "OnProtoSetArmRotate:[{0}] is error!", userid);
    }

    private void OnProtoSupplyReloadReq(SupplyReloadReq proto, int userid)
    {
        // Maps user ids 32 to 35 onto indexes 0 to 3; for example, 34 gives supplyArr[2]. Any
        // other id indexes out of range, and ProtoDispatch logs the exception.
        int id = userid - 32;
        supplyArr[id].OnSupplyReload(proto);
    }

    private void OnProtoSupplyFreedReq(SupplyFreedReq proto, int userid)
    {
        int id = userid - 32;
        supplyArr[id].OnSupplyFreed(proto);
    }

    private void OnProtoElevatorControlSingle(ElevatorReq_ControlSingle proto, int userid)
    {
        elevator.OnProtoElevatorControlSingle(proto);
    }

    private void OnProtoElevatorControlAll(ElevatorReq_ControlAll proto, int userid)
    {
        elevator.OnProtoElevatorControlAll(proto);
    }

    //从服务器接收到消息后 解析protoid 调用注册的回调函数
    public void ProtoDispatch(int _protoid, object _proto, int _userid)
    {
        if (m_dic.ContainsKey(_protoid))
        {
            try
            {
                // DynamicInvoke wraps a handler's exception, so GetBaseException is used below to
                // log the innermost message and stack trace.
                m_dic[_protoid].DynamicInvoke(_proto, _userid);
            }
            catch (Exception e)
            {
                Shell.LogError_Debug(LogType.Log_Other, 0, "{0}\n{1}", e.GetBaseException().Message, e.GetBaseException().StackTrace);
            }
        }
        else
        {
            Shell.LogWarning_Debug(LogType.Log_Other, 0, "[模拟器]: protoID[{0}] 未注册回调!", _protoid);
        }
    }

}
