/*
 * At startup it opens a console for logging, initialises the native network layer, and then
 * initialises and runs the service manager. Finally it ties the main service's event loop to the
 * WPF dispatcher, so that loop runs on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using static FQ512NET;
using System.Net.Sockets;

namespace Light2020
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        EventLoop m_mainEvloop;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Shell.CreateConsole();
            Shell.SetConsole();
            Shell.LogSuc("Start Console Success.");

            InitLightNetWork();

            ServiceManager svcMgr = ServiceManager.Instance;
            svcMgr.Init();
            svcMgr.Run();

            DispatcherTimer updatetimer = new DispatcherTimer();
            updatetimer.Interval = TimeSpan.FromMilliseconds(20);
            updatetimer.Start();

            m_mainEvloop = svcMgr.m_svcArr[(int)SvcName.Mainservice].EventLoop;
            // DispatcherInactive fires each time the dispatcher runs out of queued work, so
            // RunInMainThread is called repeatedly between UI operations. m_mainEvloop must be
            // assigned before this hook is attached.
            this.Dispatcher.Hooks.DispatcherInactive += OnRunUIEventLoop;
        }

        private void OnRunUIEventLoop(Object sender, EventArgs e)
        {
            m_mainEvloop.RunInMainThread();
        }

        public void InitLightNetWork()
        {
            Int32 NumCard = 0;
            NumCard = Init_Net(); //初始化网络环境
            // Init_Net returns a byte; only 0xFF is treated as failure.
            if(NumCard == 0xFF)
            {
                Console.WriteLine("初始化网络失败，请右击以管理员模式运行！否则不能查询设备，但可以控制设备！");
            }
        }
    }
}
