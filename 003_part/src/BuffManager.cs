using UnityEngine;

/// <summary>
/// The buff icons of one robot row.
/// </summary>
public class BuffManager : MonoBehaviour
{
    public int RobotID;
}
