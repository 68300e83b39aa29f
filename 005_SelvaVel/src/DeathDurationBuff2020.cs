/// <summary>
/// 机器人复活倒计时的buff
/// </summary>
public class DeathDurationBuff2020 : BattleRobotBuff
{
	/// <summary>
	/// Points needed to revive, copied once from curRebornCD at construction; later changes to that
	/// cooldown do not affect this buff.
	/// </summary>
	float recoverNeedTime;
	public DeathDurationBuff2020(Robot robot) : base(robot)
	{
		recoverNeedTime = m_rdata.curRebornCD;
	}
	public bool bRFID = false;
	bool canReborn = false;
	public float SendEventTimer;
	public override void Update()
	{
		OnAddResurrectionPoint();
	}
	public override void OnDestroy()
	{
		// Resets the death sub-state so the revive-progress state does not outlive the buff.
		m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath(EDeathState.defencebuff_none);
		base.OnDestroy();
	}

	void Resurgence()
	{
		//发送给底盘复活了
		//发送给UI复活了
		RobotManager.Instance.robots[this.m_rdata.userid].Resurgence();
		PostEvent(EventDef.LightEffect, new LightEffectEvent(m_rdata.userid, LightEffetEnum.ResurgeInVincible, true));
	}

	public int currentResurrectionPoint;
	public float ResurrectionPointTimer;

	public bool CheckResurrectionPoint()
	{
		return false;
	}

	public void OnAddResurrectionPoint()
	{
		//通讯异常，buff、复活都停止计时
		if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
		{
			ResurrectionPointTimer += GameService.deltaTime;
		}

		// The timer grows only while the connection flag is set, so a lost link pauses point gain.
		// Each call awards points for at most one whole second: 2 on a resurrection position, 1 on
		// the sapper card, none elsewhere. Subtracting one keeps the fractional remainder for the
		// next second.
		if (ResurrectionPointTimer > 1)
		{
			//双倍积分区的点击或站立都可
			if (IsOnResurrectionPosition())
			{
				currentResurrectionPoint += 2;
			}
			//正常区域只能点击
			else if (IsOnSapperRecoverCard())
			{
				currentResurrectionPoint++;
			}
			ResurrectionPointTimer--;
		}

		// Remaining time is the point deficit clamped at zero; with recoverNeedTime 10 and 4
		// points it shows 6.
		m_rdata.remaindReviveTime = recoverNeedTime - currentResurrectionPoint;
		if (m_rdata.remaindReviveTime <= 0)
		{
			m_rdata.remaindReviveTime = 0;
		}
		
		bRFID = IsOnResurrectionPosition() || IsOnSapperRecoverCard();

		if (bRFID)
		{
			// Revival needs the point target, the connection flag and presence on a card in the
			// same call; the check at the end then calls Resurgence within that call.
			if (currentResurrectionPoint >= recoverNeedTime)
			{
				if (m_robot.m_rdata.m_robotStateMachine.CONNCETSTATE)
				{
					canReborn = true;
				}
			}
			m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath(EDeathState.defencebuff_inrevive);
			SendEventTimer += GameService.deltaTime;
			// Progress packets and light effects are throttled to one per 0.15 s of summed time, a
			// timer shared with the off-card branch.
			if (SendEventTimer >= 0.15f)
			{
				SendEventTimer -= 0.15f;
				CONTROL_CMD_T revivePoint = new CONTROL_CMD_T();
				revivePoint.opt_code = (ushort)EDeathState.defencebuff_inrevive;
				// Progress is sent as a percentage capped at 100; for example 4 points of 10 gives
				// 40.
				revivePoint.data = (ushort)(currentResurrectionPoint * 100 / (recoverNeedTime));
				if (revivePoint.data >= 100)
				{
					revivePoint.data = 100;
				}
				PostUDPReliableProto(ProtoDef.RobotControlAck, revivePoint, m_rdata.userid);
				PostEvent(EventDef.LightEffect, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, true));
			}
		}
		else
		{
			SendEventTimer += GameService.deltaTime;
			if (SendEventTimer >= 0.15f)
			{
				SendEventTimer -= 0.15f;
				m_robot.m_rdata.m_robotStateMachine.SetSubStateInDeath(EDeathState.defencebuff_nullincrement);
				PostEvent(EventDef.LightEffect, new LightEffectEvent(m_rdata.userid, LightEffetEnum.RtReliving, false));
			}
		}

		if (canReborn && bRFID)
		{
			Shell.LogError_Game(LogType.Log_Robot, m_rdata.userid, "R{0}成功复活", m_rdata.userid);
			Resurgence();
		}
	}

	public bool IsOnResurrectionPosition()
	{
		bool isOnPosition = false;
		// Only user ids 1 to 7 are checked against the red locations and 101 to 107 against the
		// blue ones; any other id is never on a position and earns no points.
		if (m_rdata.userid >= 1 && m_rdata.userid <= 7)
		{
			isOnPosition = RFIDManager2020.Instance.RedResurgenceLocMgr0.bStepOn(m_rdata.userid) ||
				RFIDManager2020.Instance.RedResurgenceLocMgr1.bStepOn(m_rdata.userid) ||
				RFIDManager2020.Instance.RedResurgenceLocMgr2.bStepOn(m_rdata.userid);
		}
		else if (m_rdata.userid >= 101 && m_rdata.userid <= 107)
		{
			isOnPosition = RFIDManager2020.Instance.BlueResurgenceLocMgr0.bStepOn(m_rdata.userid) ||
				RFIDManager2020.Instance.BlueResurgenceLocMgr1.bStepOn(m_rdata.userid) ||
				RFIDManager2020.Instance.BlueResurgenceLocMgr2.bStepOn(m_rdata.userid);
		}
		return isOnPosition;
	}
	public bool IsOnSapperRecoverCard()
	{
		bool isOnPosition = false;
		if (m_rdata.userid >= 1 && m_rdata.userid <= 7)
		{
			isOnPosition = RFIDManager2020.Instance.RedSapperOfferedLocMgr.bStepOn(m_rdata.userid);
		}
		else if (m_rdata.userid >= 101 && m_rdata.userid <= 107)
		{
			isOnPosition = RFIDManager2020.Instance.BlueSapperOfferedLocMgr.bStepOn(m_rdata.userid);
		}
		return isOnPosition;
	}
}
