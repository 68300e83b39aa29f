/// <summary>
/// Keeps a big energy rune disabled. Construction resets rotation to 0, sends black lights and a
/// black logo, and reports the Init state. Update starts the spin in battle while rotation mode is
/// 0. An unfrozen rune spins once passTime exceeds 230 and neither attack rune is Connected; a
/// frozen rune spins after 240 with rune_end_timer under 10. After 240 in battle, an unfrozen rune
/// moves to EnergyRuneAvailable when its paired attack rune is not Connected: Rune2 for the right
/// rune and Rune1 for the left. Black lights are resent every 0.5 s, and the timer keeps its
/// remainder.
/// </summary>
public class EnergyRuneDisable : BaseEnergyRuneState {
	float fixAvaliabeTime = AttackRuneConfig.BigFirstCD;
	public float SendTimer = 0f;
	//初始化完成--等待转招中
	public EnergyRuneDisable(EnergyRune _parent)
	   : base(_parent) {
		logicState = EnergyRune_State.Init;
		InitLogicState();
		Shell.LogInfo_Game(LogType.Log_Other, 0, "大能量机关{0}不可激活", parent.userID);
		NotifyRuneStateChange(EnergyRune_State.Init);
	}

	public override void Update() {
		if (m_data.passTime > 230 && m_data.progress == GameProgressType.BATTLE && parent.LogicRotateMod == 0 && parent.rune_freeze == false) {
			if (EnvManager.Instance.AttackEnergyRune1.curState.logicState != EnergyRune_State.Connected && EnvManager.Instance.AttackEnergyRune2.curState.logicState != EnergyRune_State.Connected) {
				parent.LogicRotateMod = (int)EnergyRuneAction.SpinStart;
				parent.SetRuneRotate(parent.LogicRotateMod);
			}
		} else if (m_data.passTime > 240 && m_data.progress == GameProgressType.BATTLE && parent.LogicRotateMod == 0 && parent.rune_freeze == true && parent.rune_end_timer < 10) {
			parent.LogicRotateMod = (int)EnergyRuneAction.SpinStart;
			parent.SetRuneRotate(parent.LogicRotateMod);
		}

		if (m_data.passTime > 240 && m_data.progress == GameProgressType.BATTLE && parent.rune_freeze == false) {
			if (parent.userID == (int)UserId.BigRune_Right && EnvManager.Instance.AttackEnergyRune2.curState.logicState != EnergyRune_State.Connected) {
				parent.SetState(typeof(EnergyRuneAvailable));
			}
			if (parent.userID == (int)UserId.BigRune_Left && EnvManager.Instance.AttackEnergyRune1.curState.logicState != EnergyRune_State.Connected) {
				parent.SetState(typeof(EnergyRuneAvailable));
			}
		}

		SendTimer += GameService.deltaTime;
		if (SendTimer > 0.5f) {
			SendTimer -= 0.5f;
			parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, 0, 0, 255);
        }
	}

	void InitLogicState() {
		ResetLogicState();
		//逻辑转动复位
		parent.LogicRotateMod = 0;
		parent.SetRuneRotate(parent.LogicRotateMod);
		//风火轮设定黑色灯光
		enery_set_logo_r_light message = default(enery_set_logo_r_light);
		message.iconR_color = (uint)EnergyRune_LightColor.Black;
		PostUDPReliableProto(ProtoDef.Energy2019LogoRGB, message, parent.userID);

		Shell.LogInfo_Game(LogType.Log_Other, 0, "大能量机关{0}黑色", parent.userID);
	}

	void ResetLogicState() {
		parent.SetAndSendEnergyLight(EnergyRune_LightColor.Black, EnergyRune_LightColor.Black, 0, 0, 255);
		parent.round = 0;
	}
}
