using UnityEngine;
using TMPro;

/// <summary>
/// The supply-station panel: its button colours and, in errorLabel, one fault line per station (1-4).
/// </summary>
public class SupplyPanel : MonoBehaviour
{
    public Color graycolor;
    public Color redcolor;
    public Color bluecolro;
    public TextMeshPro errorLabel;

    private string[] m_errors = new string[5];

    /// <summary>
    /// An empty text clears the station's line.
    /// </summary>
    public void SetSupplyErrorLabel(int userid, string error)
    {
        m_errors[userid] = error;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (string line in m_errors)
            if (!string.IsNullOrEmpty(line))
                sb.Append(line + "\n");
        errorLabel.text = sb.ToString();
    }
}
