using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field-device faults by device slot (18 grippers, 19 and 20 the exchange stations); an empty text
/// clears a slot.
/// </summary>
public class EnvWidget : MonoBehaviour
{
    static Dictionary<int, string> m_errors = new Dictionary<int, string>();

    public static void AddError(int id, string error)
    {
        m_errors[id] = error;
    }
}
