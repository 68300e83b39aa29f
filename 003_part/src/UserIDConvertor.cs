/*
 * Converts operator-client user ids to robot ids, and decodes server text that arrives as Base64
 * over GB2312 bytes. The static constructor registers the code-page provider before any call,
 * because GetEncoding("gb2312") is unavailable on runtimes without it.
 */
using System;
using System.Text;

namespace MyTools
{
    /// <summary>
    /// 用户id与机器人id的换算, 以及服务器发来的文字的解码
    /// </summary>
    public static class UserIDConvertor
    {
        static UserIDConvertor()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// 操作手客户端对应的机器人ID, 不是操作手客户端时返回0
        /// </summary>
        public static int GetRobotIDbyClientID(int clientid)
        {
            // Each side spans seven ids, with both bounds inclusive. Red clients map to 1-7 and
            // blue to 101-107. For example, CLIENT_RED1 + 2 gives 3 and CLIENT_BLUE1 gives 101.
            if (clientid >= UserID.CLIENT_RED1 && clientid <= UserID.CLIENT_RED1 + 6)
                return clientid - UserID.CLIENT_RED1 + 1;
            if (clientid >= UserID.CLIENT_BLUE1 && clientid <= UserID.CLIENT_BLUE1 + 6)
                return clientid - UserID.CLIENT_BLUE1 + 101;
            return 0;
        }

        /// <summary>
        /// 服务器把中文按gb2312编码后再base64
        /// </summary>
        public static string GetGB2312FromBase64(string text)
        {
            // Text that is not valid Base64 makes FromBase64String throw FormatException, and
            // nothing here catches it.
            return Encoding.GetEncoding("gb2312").GetString(Convert.FromBase64String(text));
        }
    }
}
