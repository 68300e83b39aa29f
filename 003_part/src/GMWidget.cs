using System.Text;
using UnityEngine;

/// <summary>
/// Sends referee (GM) commands to the server as GameMangerCommand over the UI's connection. The
/// command is a format string with its arguments, e.g. ("-kill {0}", 3).
/// </summary>
public class GMWidget
{
    /// <summary>
    /// Sent only while logged in; otherwise the operator is told.
    /// </summary>
    public static void SendGMComment(string format, params object[] args)
    {
        if (DataManager.Instance.LoginStatus != 1)
        {
            UIWidgetFactory.ShowMessageBox("未连接服务器");
            return;
        }
        SendGMCommentForce(format, args);
    }

    /// <summary>
    /// Sent whenever the connection is up, logged in or not.
    /// </summary>
    public static void SendGMCommentForce(string format, params object[] args)
    {
        string order = args.Length == 0 ? format : string.Format(format, args);
        GameMangerCommand gm = new GameMangerCommand();
        gm.cmd = new byte[128];
        // UTF-8, as the server reads it; a command longer than 128 bytes throws here.
        gm.len = (byte)Encoding.UTF8.GetBytes(order, 0, order.Length, gm.cmd, 0);
        SendProtoEvent ev = new SendProtoEvent(ProtoDef.GMCommand);
        ev.package = gm;
        NettyClient.Send(ev);
        Debug.Log("GM指令: " + order);
    }
}
