using UnityEngine;

/// <summary>
/// Message boxes, confirmations and the warning panel. A message box only writes its text to the log.
/// </summary>
public class UIWidgetFactory
{
    public static void ShowMessageBox(string format, params object[] args)
    {
        Debug.Log("[提示] " + (args.Length == 0 ? format : string.Format(format, args)));
    }

    /// <summary>
    /// A message box that closes itself after time seconds.
    /// </summary>
    public static void ShowMessageBox(string message, float time)
    {
        Debug.Log("[提示] " + message);
    }

    /// <summary>
    /// Opens a confirmation panel; the order is sent as a GM command when the operator confirms.
    /// Both texts are format strings taking args.
    /// </summary>
    public static void ConfirmOrder(string message, string order, params object[] args)
    {
        GameObject go = PannelManager.CreatePannel("Prefabs/ConfirmPanel");
        go.GetComponent<ConfirmWidget>().Init(string.Format(message, args), string.Format(order, args));
    }

    public static GameObject CreateWarningPanel()
    {
        return PannelManager.CreatePannel("Prefabs/WarningWidget");
    }
}
