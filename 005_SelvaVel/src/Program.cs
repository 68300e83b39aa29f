/*
 * Registers the code-page encodings, runs ServiceManager's PreInit, Init and Run in that order,
 * then blocks the main thread forever so the process stays alive.
 */
using System.Text;
using System.Threading;

/// <summary>
/// 比赛服务器入口: 加载配置, 建立并启动各服务的线程, 然后一直运行到进程被结束
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // 日志和客户端字符串用gb2312编码
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        ServiceManager.Instance.PreInit();
        ServiceManager.Instance.Init();
        ServiceManager.Instance.Run();

        Thread.Sleep(Timeout.Infinite);
    }
}
