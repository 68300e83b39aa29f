/*
 * Keeps team gold for both sides as a lazily created singleton service. Start registers its
 * handlers; a GameStart progress event then arms a 60-second timer that Update counts down while
 * the game is not paused, paying both teams on each expiry. Every change goes through AddTeamGold,
 * which updates the balance and running totals and raises a CoinsChangeRecordEvent. The class also
 * handles that event, taking any pending automatic-infantry bullet penalty out of the next gain.
 * Balances live in DataManager at index team value minus 1.
 */
using System;

public class 经济系统_管理器 : GameServiceObject
{
    private static 经济系统_管理器 m_instance;
    public static 经济系统_管理器 Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new 经济系统_管理器();
            return m_instance;
        }
    }

    /// <summary>
    /// A negative timer means payouts are stopped; the count holds how many payouts have happened
    /// since the last GameStart.
    /// </summary>
    float m_timer_add_gold = -1f;
    int m_add_gold_count = 0;

    private 经济系统_管理器()
    {
    }

    #region 接口
    /// <summary>
    /// Until Start runs, no progress event reaches this class, so the timer is never armed.
    /// </summary>
    public override void Start()
    {
        AddEvent(EventDef.NotifyGameProgress, (Action<NotifyGameProgressEvent>)OnNotifyGameProgress);
        AddEvent(EventDef.WeaponFireEvent, (Action<WeaponFireEvent>)OnWeaponFireEvent);
        AddEvent(EventDef.CoinsChangeInfoEvent, (Action<CoinsChangeRecordEvent>)OnCoinsChangeRecord);
        AddEvent(ProtoDef.C2S_经济系统_Req_兑换子弹, (Action<RecvProtoEvent>)On_C2S_经济系统_Req_兑换子弹);
    }

    /// <summary>
    /// leftCoins is read here, so calling this after the balance update records the new balance.
    /// </summary>
    void SendCoinsRecordEvent(TeamID teamid, int gold, CoinsChangeReason reason, int mineralID = 0)
    {

        var ev = new CoinsChangeRecordEvent();
        ev.data = new CoinsChangeRecord()
        {
            gameID = DataManager.Instance.game_id,
            passTime = DataManager.Instance.passTime,
            leftCoins = DataManager.Instance.teamInfo[(int)teamid - 1].m_金币,
            changeVal = gold,
            teamId = (int)teamid,
            changeReason = ((int)reason),
            mineralID = mineralID
        };
        ProcessEvent(ev);
    }
    /// <summary>
    /// Returns 0 and changes nothing when a deduction would go below zero, otherwise 1. Example:
    /// balance 150 with gold -200 gives -50 and is refused, while gold -150 leaves exactly 0 and is
    /// allowed. Gold 0 changes no totals but still raises an event and returns 1.
    /// </summary>
    public int  AddTeamGold(TeamID teamid,int gold,CoinsChangeReason reason,int mineralID=0)
    {
        TeamInfoData teamInfo = DataManager.Instance.teamInfo[(int)teamid - 1];

        //扣钱时 如果金币不足
        if(gold<0 )
        {
            if(teamInfo.m_金币+gold<0)
                return 0;
        }

        
        teamInfo.m_金币 += gold;
        if (gold < 0)
        {
            teamInfo.m_金币_累计消耗 += Math.Abs(gold);
        }
        if(gold>0)
        {
            teamInfo.m_金币_累计增加 += Math.Abs(gold);
        }

        // Mineral reasons add the absolute amount, so a negative mineral change also raises
        // m_exchange_coins.
        if (reason == CoinsChangeReason.GoldMineral || reason == CoinsChangeReason.SilverMineral)
        {
            teamInfo.m_exchange_coins += Math.Abs(gold);
        }

        // Handled by OnCoinsChangeRecord here: a positive change can cause a penalty deduction,
        // whose own event is negative and so causes no further one.
        SendCoinsRecordEvent(teamid, gold, reason, mineralID);
        return 1;
    }
    public int GetTeamGold( TeamID teamid)
    {
        TeamInfoData teamInfo = DataManager.Instance.teamInfo[(int)teamid - 1];
        return teamInfo.m_金币;
    }
    #endregion


    public override void Update()
    {
        // 比赛开始后每60秒两队各自动获得一次金币, 共四次: 前两次200, 后两次300
        if (m_timer_add_gold < 0 || DataManager.Instance.isPaused)
            return;

        // Paused frames skip the countdown entirely. On expiry the timer is set back to 60 instead
        // of having 60 added, so each frame's overshoot is dropped. After the fourth payout the
        // timer stays negative and Update returns early.
        m_timer_add_gold -= GameService.deltaTime;
        if (m_timer_add_gold < 0)
        {
            m_add_gold_count++;
            int gold = m_add_gold_count <= 2 ? 200 : 300;
            AddTeamGold(TeamID.Red, gold, CoinsChangeReason.Time);
            AddTeamGold(TeamID.Blue, gold, CoinsChangeReason.Time);
            ShowTips();
            // 第四次之后停止倒计时
            if (m_add_gold_count < 4)
                m_timer_add_gold = 60;
        }
    }

    /// <summary>
    /// Sends the shown message for counts 1 to 4 and logs both teams' balances after both payouts;
    /// any other count shows nothing.
    /// </summary>
    void ShowTips()
    {
        if (m_add_gold_count == 1)
        {
            MessageManager.SendWhite("3:59, 获得200金币", 195, 5);
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"3:59, 红方自动获得200金币，当前剩余{GetTeamGold(TeamID.Red)}金币");
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"3:59, 蓝方自动获得200金币，当前剩余{GetTeamGold(TeamID.Blue)}金币");
        }
        else if (m_add_gold_count == 2)
        {
            MessageManager.SendWhite("2:59, 获得200金币", 195, 5);
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"2:59, 红方自动获得200金币，当前剩余{GetTeamGold(TeamID.Red)}金币");
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"2:59, 蓝方自动获得200金币，当前剩余{GetTeamGold(TeamID.Blue)}金币");
        }
        else if (m_add_gold_count == 3)
        {
            MessageManager.SendWhite("1:59, 获得300金币", 195, 5);
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"1:59, 红方自动获得300金币，当前剩余{GetTeamGold(TeamID.Red)}金币");
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"1:59, 蓝方自动获得300金币，当前剩余{GetTeamGold(TeamID.Blue)}金币");
        }
        else if (m_add_gold_count == 4)
        {
            MessageManager.SendWhite("0:59, 获得300金币", 195, 5);
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"0:59, 红方自动获得300金币，当前剩余{GetTeamGold(TeamID.Red)}金币");
            Shell.LogInfo_Debug(LogType.Log_GameProc, 0, $"0:59, 蓝方自动获得300金币，当前剩余{GetTeamGold(TeamID.Blue)}金币");
        }
    }
    #region 游戏事件
    /// <summary>
    /// GameStart restarts from the first amount even mid-run. GameOver, GameTimeEnd and
    /// GameWaitStart stop payouts, and other progress values leave the timer running.
    /// </summary>
    void OnNotifyGameProgress(NotifyGameProgressEvent ev)
    {
        if (ev.progress == GameProgress.GameStart)//开始倒计时
        {
            m_timer_add_gold = 60;
            m_add_gold_count = 0;
        }
        else if (ev.progress == GameProgress.GameOver || ev.progress == GameProgress.GameTimeEnd
            || ev.progress == GameProgress.GameWaitStart)
        {
            m_timer_add_gold = -1;
            m_add_gold_count = 0;//停止倒计时
        }
    }

    public int WeaponFireCheck(RecvProtoEvent ev)
    {
        return 0;
    }
    void OnWeaponFireEvent(WeaponFireEvent ev)
    {
  
    }

    /// <summary>
    /// 金币增加时，扣除自动步兵超发子弹的惩罚金币
    /// </summary>
    void OnCoinsChangeRecord(CoinsChangeRecordEvent ev)
    {
        // Only gains trigger a deduction. With a penalty of 120 and a balance of 250 after the
        // gain, the deduction leaves 130 and the counter is zeroed; at 80 it is refused and the
        // 120 waits.
        if (ev.data.changeVal > 0)
        {
            int team = ev.data.teamId;
            // The penalty is paid in full or not at all; if the team lacks the gold, AddTeamGold
            // refuses it and the counter below is kept for a later gain.
            ushort c = DataManager.Instance.teamInfo[team-1].smallBulletPenalty自动步兵;
            if (c > 0)
            {
                // c is a ushort; unary minus promotes it to int, so -c is a proper negative
                // amount.
                if (AddTeamGold((TeamID)team, -c, CoinsChangeReason.AutoInfantryPenalty) == 0)
                    return;
                DataManager.Instance.teamInfo[team-1].smallBulletPenalty自动步兵 = 0;
                Shell.LogWarning_Game(LogType.Log_GameProc, ev.userid, "自动步兵超发子弹惩罚, 扣除 {0} 金币", c);
            }
        }
    }

    #endregion

    #region 客户端消息
    private void On_C2S_经济系统_Req_兑换子弹(RecvProtoEvent ev)
    {

    }
    #endregion
}
