/*
 * Drives the operator window. On load it lists the network cards through the native FQ512 library,
 * sets the default remote address and registers the two receive callbacks. It then fetches
 * DataManager, creates an EventNotifier for the main service and starts two timers. The 1-second
 * timer mirrors the login state into the title bar, and the 200 ms timer locks the main grid
 * during the match and its summary. Each parking-apron and outpost button builds a control event
 * with a side id and a command code and posts it to the game service; FQ512Net replies are decoded
 * in FQ512Net_RecProcessCallBack.
 */
using System;
using System.Text;
using System.Windows;
using System.Runtime.InteropServices;
using static FQ512NET;
using System.Windows.Threading;

namespace Light2020
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public DispatcherTimer HeatBeartTimer;
        public DispatcherTimer UpdaterTimer;
        /// <summary>
        /// Starts at -1, so the first HeatBeart tick sets the title unless DataManager also reports
        /// -1.
        /// </summary>
        public int LoginStatus = -1;

        public string version = "6.0.0.47";
        public DataManager m_data;
        EventNotifier m_notifier;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// HeatBeart dereferences m_data and the buttons use m_notifier, so both are assigned
        /// before InitTimer starts the timers. A button click before OnLoad would find m_notifier
        /// null.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            InitDmxController();
            m_data = DataManager.Instance;
            m_notifier = new EventNotifier((uint)SvcName.Mainservice);
            InitTimer();
        }

        void InitTimer()
        {
            HeatBeartTimer = new DispatcherTimer();
            HeatBeartTimer.Tick += new EventHandler(HeatBeart);
            HeatBeartTimer.Interval = new TimeSpan(0, 0, 0, 1);
            HeatBeartTimer.Start();
            UpdaterTimer = new DispatcherTimer();
            UpdaterTimer.Tick += new EventHandler(Update);
            UpdaterTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            UpdaterTimer.Start();
        }

        /// <summary>
        /// -1 means not yet evaluated, so after a logout the next login always re-applies the grid
        /// state, even if progress is unchanged.
        /// </summary>
        public int current_game_progress = -1;
        /// <summary>
        /// Acts only when progress changes while logged in: InMatch and InCoutSummarize disable
        /// MianGrid, and any other value enables it. When not logged in, the grid is re-enabled and
        /// the cached progress reset.
        /// </summary>
        private void Update(object sender, EventArgs e)
        {
            if (DataManager.Instance.LoginStatus == DataManager.LOGIN_STATUS_LOGINED)
            {
                if (current_game_progress != DataManager.Instance.progress)
                {
                    current_game_progress = DataManager.Instance.progress;
                    if (current_game_progress == (int)GameProgess.InMatch || current_game_progress == (int)GameProgess.InCoutSummarize)
                    {
                        MianGrid.IsEnabled = false;
                    }
                    else
                    {
                        MianGrid.IsEnabled = true;
                    }

                }
            }
            else
            {
                if (!MianGrid.IsEnabled) MianGrid.IsEnabled = true;
                current_game_progress = -1;
            }

        }

        /// <summary>
        /// Rewrites the title only when the login state changes: LOGIN_STATUS_LOGINED shows
        /// [online], and every other value shows [offline].
        /// </summary>
        private void HeatBeart(object sender, EventArgs e)
        {
            if (LoginStatus != m_data.LoginStatus)
            {
                LoginStatus = m_data.LoginStatus;
                if (LoginStatus == DataManager.LOGIN_STATUS_LOGINED)
                {
                    Title = "RM灯效系统" + version + " [online]";
                }
                else
                {
                    Title = "RM灯效系统" + version + " [offline]";
                }
            }
        }

        //红方停机坪主光效
        private void OnBtnRedParkingApronBright(object sender, RoutedEventArgs e)
        {
            // The red side uses id 1 and the blue side id 2. cmd is 1 for the Bright buttons, 0
            // for Turnoff and 2 for Breathe.
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 1;
            parking_evt.cmd = 1;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);
        }
        //红方停机坪主光效
        private void OnBtnRedParkingTurnoff(object sender, RoutedEventArgs e)
        {
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 1;
            parking_evt.cmd = 0;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);

        }
        //红方停机坪主光效
        private void OnBtnRedParkingBreathe(object sender, RoutedEventArgs e)
        {
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 1;
            parking_evt.cmd = 2;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);
        }

        //蓝方
        private void OnBtnBlueParkingApronBright(object sender, RoutedEventArgs e)
        {
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 2;
            parking_evt.cmd = 1;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);
        }

        private void OnBtnBlueParkingTurnoff(object sender, RoutedEventArgs e)
        {
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 2;
            parking_evt.cmd = 0;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);
        }

        private void OnBtnBlueParkingBreathe(object sender, RoutedEventArgs e)
        {
            AirportCrtlEvent parking_evt = new AirportCrtlEvent();
            parking_evt.id = 2;
            parking_evt.cmd = 2;
            m_notifier.PostEvent((uint)SvcName.Gameservice, parking_evt);
        }

        //////////////////////////////////////////////////
        public void InitLightNetWork()
        {
            Int32 NumCard = 0;
            NumCard = Init_Net(); //初始化网络环境
            if(NumCard == 0xFF)
            {
                Console.WriteLine("初始化网络失败，请右击以管理员模式运行！否则不能查询设备，但可以控制设备！");
            }
        }

		// 初始化Dmx控制器部分
		private void InitDmxController()
		{
			int NumCard;
			Byte CurSel;
			String s;
			uint Re1;
			Byte[] CardName = new Byte[100];
			for (int i = 0; i < CardName.Length; i++)
			{
				CardName[i] = 0;
			}

			NumCard = Get_Sum_NetCardNum();
			CurSel = Get_CurSel_NetCardIndex(); // 0表示第一个网卡
			// Combo box entries are added in card order, so an item's index equals the native card
			// index that OnBtnCheckMac passes back.
			for (Byte i = 0; i < NumCard; i++)
			{
				Re1 = Get_NetCard_IpName(i, ref CardName[0]);
				// Each name is decoded from the whole 100-byte buffer with the system default
				// encoding, then stripped of NULs at both ends.
				s = System.Text.Encoding.Default.GetString(CardName, 0, CardName.Length);
				s = s.Trim('\0');
                Shell.LogInfo(s);
                MacComboBox.Items.Add(s);
			}

			MacComboBox.SelectedIndex = 0;
			Set_RemoteIp(192, 168, 2,255);

			// The delegates are kept in fields so they are not garbage-collected while the native
			// library holds their function pointers.
			CallbackFQ512NetRecProcess = new FQ512NetRecProcess(FQ512Net_RecProcessCallBack);
			FQ512NET.SetFQ512NetReceiveCallBack(CallbackFQ512NetRecProcess);
			CallbackArtNetRecProcess = new ArtNetRecProcess(ArtNet_RecProcessCallBack);
			FQ512NET.SetArtNetReceiveCallBack(CallbackArtNetRecProcess);
        }

		FQ512NetRecProcess CallbackFQ512NetRecProcess;
		ArtNetRecProcess CallbackArtNetRecProcess;

		private void OnBtnCheckMac(object sender, RoutedEventArgs e)
        {
            MacComboBox.IsEnabled = false; // 设置为不可操作状态
            // Locks the combo box and switches the library to the selected card; a SelectedIndex
            // of -1 becomes 255 after the byte cast. OnBtnCheckSelectMac unlocks the box again.
            Set_Change_NetCard((byte)MacComboBox.SelectedIndex);
        }

        private void OnBtnCheckSelectMac(object sender, RoutedEventArgs e)
        {
            MacComboBox.IsEnabled = true;
        }

        private void FQ512Net_RecProcessCallBack(UInt16 Cmd, IntPtr pDataBuf, UInt16 Len)
		{
			// The packet is ignored unless the pointer is non-null and Len covers ShortName
			// (offsets 52–69, so at least 70 bytes) and the firmware byte. The native buffer is
			// then copied into a managed array before any field is read.
			if (pDataBuf == IntPtr.Zero || Len < 52 + 18 || Len <= FQ512NetDevice_CONSTVALUE.FireWareVer)
			{
				return;
			}
			Byte[] TempBuf = new Byte[Len];
			Marshal.Copy(pDataBuf, TempBuf, 0, Len);
			// SN gets 24 bytes and ShortName gets 18, so the extra zero bytes always end the
			// string. IndexOf('\0') therefore never returns -1 for Substring.
			byte[] SN = new byte[30];// 设备24位SN序列号
			byte[] ShortName = new byte[20]; // 设备型号
			Array.Copy(TempBuf, 0, SN, 0, 24);
            Array.Copy(TempBuf, 52, ShortName, 0, 18);
            String S1;
            S1 = Encoding.Default.GetString(ShortName);
            S1 = S1.Substring(0, S1.IndexOf('\0'));

            // Only replies whose firmware byte is 15 or more are decoded further; others produce
            // no output.
            if (TempBuf[FQ512NetDevice_CONSTVALUE.FireWareVer] >= 15)//说明返回查询报文的固件版本大于1.5
            {
                // Each offset read below is checked against the copied length, so a short reply
                // returns without logging.
                if (TempBuf.Length <= FQ512NetDevice_CONSTVALUE.NumDmxPorts
                    || TempBuf.Length <= FQ512NetDevice_CONSTVALUE.WorkMode
                    || TempBuf.Length <= FQ512NetDevice_CONSTVALUE.IP + 3
                    || TempBuf.Length <= FQ512NetDevice_CONSTVALUE.OutUx + 3
                    || TempBuf.Length <= FQ512NetDevice_CONSTVALUE.InUx + 3)
                {
                    return;
                }
                // Example: a port byte of 0x24 gives Endpoint 4 and Appoint 2.
                int Endpoint = TempBuf[FQ512NetDevice_CONSTVALUE.NumDmxPorts] & 0x0F;   // 端口数量
                int Appoint = (TempBuf[FQ512NetDevice_CONSTVALUE.NumDmxPorts] >> 4) & 0x0F; // 端口数量
                String s;
                // The whole WorkMode byte is compared with the Net==>DMX code, and any other value
                // is reported as DMX-->NET.
                if (TempBuf[FQ512NetDevice_CONSTVALUE.WorkMode] == FQ512NetCurState_CONSTVALUE.WorkMode_Net_DMX)
                {
                    s = "NET-->DMX节点模式";
                }
                else
                {
                    s = "DMX-->NET服务器模式";
                }
                // IP bytes are joined with dots, so 192, 168, 2, 10 becomes 192.168.2.10. The SN
                // is decoded from the 30-byte copy with its trailing NULs removed.
                Shell.LogInfo("当前设备IP：" + TempBuf[FQ512NetDevice_CONSTVALUE.IP] + "." + TempBuf[FQ512NetDevice_CONSTVALUE.IP + 1] + "." + TempBuf[FQ512NetDevice_CONSTVALUE.IP + 2] + "." + TempBuf[FQ512NetDevice_CONSTVALUE.IP + 3] + Environment.NewLine + "当前设备可Net转DMX或SPI的 总DMX域数：" + Endpoint + Environment.NewLine + "当前设备可DMX转Net的 总DMX域数：" + Appoint + Environment.NewLine + "工作模式：" + s + Environment.NewLine + "主DMX输出口绑定的域为：DMX1=" + TempBuf[FQ512NetDevice_CONSTVALUE.OutUx] + ",DMX2=" + TempBuf[FQ512NetDevice_CONSTVALUE.OutUx + 1] + ",DMX3=" + TempBuf[FQ512NetDevice_CONSTVALUE.OutUx + 2] + ",DMX4=" + TempBuf[FQ512NetDevice_CONSTVALUE.OutUx + 3] + Environment.NewLine + "主DMX输入口绑定的域为：DMX1=" + TempBuf[FQ512NetDevice_CONSTVALUE.InUx] + ",DMX2=" + TempBuf[FQ512NetDevice_CONSTVALUE.InUx + 1] + ",DMX3=" + TempBuf[FQ512NetDevice_CONSTVALUE.InUx + 2] + ",DMX4=" + TempBuf[FQ512NetDevice_CONSTVALUE.InUx + 3] + Environment.NewLine + "当前设备型号：" + S1 + Environment.NewLine + "当前设备序列号SN：" + System.Text.Encoding.Default.GetString(SN).TrimEnd('\0') + Environment.NewLine + "固件版本：" + TempBuf[FQ512NetDevice_CONSTVALUE.FireWareVer],"设备返回的信息显示范例");
            }//发现设备

        }
		/// <summary>
		/// None of the arguments are read, so ArtNet data delivered here is discarded.
		/// </summary>
		private static void ArtNet_RecProcessCallBack(Byte Net, Byte SubUni, IntPtr pDataBuf)
		{
			Int32 index = 0;
 			index++;
		}

		private void OnBtnFindDevice(object sender, RoutedEventArgs e)
		{
			Send_FQ512Net_Poll();
		}

        //红方前哨站光效
        private void OnBtnRedOutpostBright(object sender, RoutedEventArgs e)
        {
            // Same id and cmd scheme as the parking-apron handlers, but posts an outpostCrtlEvent.
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 1;
            outpost_evt.cmd = 1;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }
        //红方前哨站光效
        private void OnBtnRedOutpostTurnoff(object sender, RoutedEventArgs e)
        {
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 1;
            outpost_evt.cmd = 0;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }
        //红方前哨站光效
        private void OnBtnRedOutpostBreathe(object sender, RoutedEventArgs e)
        {
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 1;
            outpost_evt.cmd = 2;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }

        //蓝方
        private void OnBtnBlueOutpostApronBright(object sender, RoutedEventArgs e)
        {
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 2;
            outpost_evt.cmd = 1;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }

        private void OnBtnBlueOutpostTurnoff(object sender, RoutedEventArgs e)
        {
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 2;
            outpost_evt.cmd = 0;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }

        private void OnBtnBlueOutpostgBreathe(object sender, RoutedEventArgs e)
        {
            outpostCrtlEvent outpost_evt = new outpostCrtlEvent();
            outpost_evt.id = 2;
            outpost_evt.cmd = 2;
            m_notifier.PostEvent((uint)SvcName.Gameservice, outpost_evt);
        }
    }

}
