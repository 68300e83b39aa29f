using UnityEngine;

/// <summary>
/// The supply-station panel: its button colours and one fault line per station (1-4).
/// </summary>
public class SupplyPanel : MonoBehaviour
{
    public Color graycolor;
    public Color redcolor;
    public Color bluecolro;

    private string[] m_errors = new string[5];

    public void SetSupplyErrorLabel(int userid, string error)
    {
        m_errors[userid] = error;
    }
}
