using UnityEngine;

/// <summary>
/// The root of the UI. m_judgeWidget is the judge message waiting to be sent to a robot, if any.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static MainUI Instance;

    [System.NonSerialized]
    public JudgeWidget m_judgeWidget;

    void Awake()
    {
        Instance = this;
    }
}
