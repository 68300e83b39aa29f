/*
 * Turns eight on-screen buttons into forced GM "-addmoney" commands for two teams, with four fixed
 * amounts each. Start binds each ComplexBtn to its own handler. Each handler sends one fixed
 * command string through GMWidget.SendGMCommentForce and then logs it. Red buttons send team
 * number 1 and blue buttons send team number 2, followed by the amount, so pressing red plus 50
 * sends "-addmoney 1 50".
 */
using UnityEngine;

public class AddCoin : MonoBehaviour {
    #region 变量
    /// <summary>
    /// All eight button fields must be assigned in the inspector, because Start calls AddListener
    /// on each one without a null check.
    /// </summary>
    public ComplexBtn BtnRedAdd10;
    public ComplexBtn BtnRedAdd50;
    public ComplexBtn BtnRedAdd100;
    public ComplexBtn BtnRedAdd500;
    public ComplexBtn BtnBlueAdd10;
    public ComplexBtn BtnBlueAdd50;
    public ComplexBtn BtnBlueAdd100;
    public ComplexBtn BtnBlueAdd500;
    #endregion

    #region unity方法
    // Use this for initialization
    void Start () {
        // Each button gets exactly one handler, and the pairing of side and amount exists only in
        // which handler is bound here.
        BtnRedAdd10.AddListener(OnBtnRedAdd10);
        BtnRedAdd50.AddListener(OnBtnRedAdd50);
        BtnRedAdd100.AddListener(OnBtnRedAdd100);
        BtnRedAdd500.AddListener(OnBtnRedAdd500);
        BtnBlueAdd10.AddListener(OnBtnBlueAdd10);
        BtnBlueAdd50.AddListener(OnBtnBlueAdd50);
        BtnBlueAdd100.AddListener(OnBtnBlueAdd100);
        BtnBlueAdd500.AddListener(OnBtnBlueAdd500);
    }

    private void OnBtnBlueAdd10()
    {
        // The blue handlers all use team number 2 in the command, where the red ones use 1; only
        // the trailing amount differs between buttons of one side.
        GMWidget.SendGMCommentForce("-addmoney 2 10");
        Debug.Log("裁判加弹 OnBtnBlueAdd10");
    }

    private void OnBtnBlueAdd50()
    {
        GMWidget.SendGMCommentForce("-addmoney 2 50");
        Debug.Log("裁判加弹 OnBtnBlueAdd50");
    }

    private void OnBtnBlueAdd100()
    {
        GMWidget.SendGMCommentForce("-addmoney 2 100");
        Debug.Log("裁判加弹 OnBtnBlueAdd100");
    }

    private void OnBtnBlueAdd500()
    {
        GMWidget.SendGMCommentForce("-addmoney 2 500");
        Debug.Log("裁判加弹 OnBtnBlueAdd500");
    }

    private void OnBtnRedAdd10()
    {
        GMWidget.SendGMCommentForce("-addmoney 1 10");
        Debug.Log("裁判加弹 OnBtnRedAdd10");
    }

    private void OnBtnRedAdd50()
    {
        GMWidget.SendGMCommentForce("-addmoney 1 50");
        Debug.Log("裁判加弹 OnBtnRedAdd50");
    }

    private void OnBtnRedAdd100()
    {
        GMWidget.SendGMCommentForce("-addmoney 1 100");
        Debug.Log("裁判加弹 OnBtnRedAdd100");
    }

    private void OnBtnRedAdd500()
    {
        GMWidget.SendGMCommentForce("-addmoney 1 500");
        Debug.Log("裁判加弹 OnBtnRedAdd500");
    }

    // Update is called once per frame
    void Update () {
		
	}
    #endregion
}
