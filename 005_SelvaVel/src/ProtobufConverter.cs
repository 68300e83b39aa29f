/*
 * Converts simulator protobuf messages to and from bytes. A null message gives an empty array, and
 * a wrong type or a parse failure gives null.
 */
using System;
using System.Reflection;
using Google.Protobuf;

/// <summary>
/// 仿真器协议体(protobuf)的序列化和反序列化
/// </summary>
public static class ProtobufConverter
{
    public static byte[] Serializes(IMessage msg)
    {
        if (msg == null)
            return new byte[0];
        return msg.ToByteArray();
    }

    /// <summary>
    /// type是protobuf生成的消息类(有静态Parser); 类型不对或数据错误时返回null
    /// </summary>
    public static object Deserialize(byte[] data, Type type)
    {
        if (data == null || type == null || !typeof(IMessage).IsAssignableFrom(type))
            return null;
        try
        {
            // Uses the generated static Parser when present. Otherwise it creates the type with
            // its parameterless constructor and fills it with MergeFrom. A type without such a
            // constructor throws and ends in the catch.
            PropertyInfo prop = type.GetProperty("Parser", BindingFlags.Public | BindingFlags.Static);
            MessageParser parser = prop == null ? null : prop.GetValue(null) as MessageParser;
            if (parser != null)
                return parser.ParseFrom(data);
            IMessage msg = (IMessage)Activator.CreateInstance(type);
            msg.MergeFrom(data);
            return msg;
        }
        catch (Exception e)
        {
            Utility.PrintException(e);
            return null;
        }
    }
}
