using UnityEngine;

/// <summary>
/// The power plot inside a robot's power panel.
/// </summary>
public class PowerPlot : MonoBehaviour
{
    public int robotID;
}
