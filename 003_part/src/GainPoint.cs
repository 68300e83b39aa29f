/*
 * Each frame, copies both teams' blood-pack counts and gain-point energy from DataManager into
 * text labels, together with the center gain point's cooldown. Red reads teamInfos[0] and blue
 * reads teamInfos[1].
 */
using UnityEngine;
using TMPro;
using MyTools;

public class GainPoint : MonoBehaviour
{
    #region 变量
    public TextMeshPro redBloodPack;
    public TextMeshPro redEnergy;
    public TextMeshPro coolingTime;
    public TextMeshPro blueBloodPack;
    public TextMeshPro blueEnergy;

    DataManager m_data;
    private int cooltime; 
    #endregion

    #region unity方法
    // Use this for initialization
    void Start()
    {
        m_data = DataManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {

        redBloodPack.text = m_data.teamInfos[0].bloodPackNum.ToString();
        redEnergy.text = m_data.teamInfos[0].gainPointData.ToString();
        //显示浮点数的时候向上取整。
        cooltime = (int)System.Math.Ceiling(m_data.中心增益点冷却时间);
        // A remaining 2.1 seconds is shown as "3S", and exactly 0 is shown as "0S".
        coolingTime.text = cooltime.ToString() +"S";
        blueBloodPack.text = m_data.teamInfos[1].bloodPackNum.ToString();
        blueEnergy.text = m_data.teamInfos[1].gainPointData.ToString();
    }
    #endregion
}
