/*
 * Builds a ShowMessage proto from text, a display type and a color, then posts it through
 * GateManager to the given user id. The public helpers only fix the type and color, and all of
 * them share the private Send, which packs the text with Encode into a fixed 128-byte UTF-8
 * buffer.
 */
using System;
using System.Text;

/// <summary>
/// 给客户端发屏幕提示消息(ShowMessage): 颜色区分好坏消息, userid是接收者
/// (195全部客户端, 197红方操作手, 198蓝方操作手, 或单个客户端)
/// </summary>
public static class MessageManager
{
    // ShowMessage.color
    public const byte COLOR_WHITE = 0;
    public const byte COLOR_RED = 1;      // 对己方不利
    public const byte COLOR_GREEN = 2;    // 对己方有利

    // ShowMessage.type
    public const byte TYPE_NORMAL = 0;    // 消息栏
    public const byte TYPE_MIDDLE = 1;    // 屏幕中间

    public static void SendRed(string msg, int userid)
    {
        Send(msg, userid, TYPE_NORMAL, COLOR_RED);
    }

    public static void SendGreen(string msg, int userid)
    {
        Send(msg, userid, TYPE_NORMAL, COLOR_GREEN);
    }

    /// <summary>
    /// type: 消息类型, 原样发给客户端
    /// </summary>
    public static void SendWhite(string msg, int userid, int type)
    {
        // type is cast to a byte without a range check, so in the default unchecked context a
        // value above 255 keeps only its low 8 bits.
        Send(msg, userid, (byte)type, COLOR_WHITE);
    }

    public static void SendMiddle(string msg, int userid)
    {
        Send(msg, userid, TYPE_MIDDLE, COLOR_WHITE);
    }

    static void Send(string msg, int userid, byte type, byte color)
    {
        ShowMessage proto = new ShowMessage();
        proto.type = type;
        proto.color = color;
        proto.msg = Encode(msg, 128);
        GateManager.Instance.PostProto(ProtoDef.ShowMessage, proto, userid);
    }

    /// <summary>
    /// UTF-8编码到定长数组, 超长时在整字处截断, 其余补0
    /// </summary>
    static byte[] Encode(string msg, int size)
    {
        byte[] buf = new byte[size];
        if (string.IsNullOrEmpty(msg))
            return buf;
        int len = 0;
        // Walks one code point at a time, taking two chars for a surrogate pair, so each character
        // is written whole or not at all; e.g. with 127 bytes already used, a 3-byte Chinese
        // character ends the loop and the last byte stays 0.
        for (int i = 0; i < msg.Length; )
        {
            int n = char.IsSurrogatePair(msg, i) ? 2 : 1;
            int cnt = Encoding.UTF8.GetByteCount(msg.ToCharArray(i, n));
            if (len + cnt > size)
                break;
            len += Encoding.UTF8.GetBytes(msg, i, n, buf, len);
            i += n;
        }
        return buf;
    }
}
