using UnityEngine;

/// <summary>
/// A judge message to be sent to the robot the operator clicks next.
/// </summary>
public class JudgeWidget : MonoBehaviour
{
    public string message = string.Empty;

    public string GetMessage()
    {
        return message;
    }
}
