using UnityEngine;

/// <summary>
/// One robot's power panel.
/// </summary>
public class PowerSubPanel : MonoBehaviour
{
    public int robotID;
}
