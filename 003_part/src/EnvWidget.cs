using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Field-device faults by device slot (18 grippers, 19 and 20 the exchange stations), shown one line
/// per slot in text; an empty text clears a slot.
/// </summary>
public class EnvWidget : MonoBehaviour
{
    public TextMeshPro text;

    static SortedDictionary<int, string> m_errors = new SortedDictionary<int, string>();

    public static void AddError(int id, string error)
    {
        m_errors[id] = error;
    }

    void Update()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (string line in m_errors.Values)
            if (line != string.Empty)
                sb.Append(line + "\n");
        text.text = sb.ToString();
    }
}
