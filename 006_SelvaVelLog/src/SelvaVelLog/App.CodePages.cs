/*
 * Registers code-page encodings once, before App is first used, so gb2312 text can be decoded.
 */
using System.Text;

namespace SelvaVelLog;

public partial class App
{
    /// <summary>
    /// gb2312(比赛事件的文字)不在.NET自带的编码里, 启动时注册代码页编码
    /// </summary>
    static App()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }
}
