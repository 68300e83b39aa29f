/*
 * Runs the log viewer window: it reads the server address and user id from an XML config, starts a
 * UDP client, logs in, and keeps the session alive with a one-second heartbeat timer that falls
 * back to re-sending login after missed acks. Incoming server log notifications are decoded into
 * LogDataItem rows and appended to Total_DataList. Rows that pass the current FilterRule go to
 * Filter_DataList, which the grid shows. Filter buttons change the shared rule and call UpdateUI,
 * which rebuilds the shown list from either the live rows or rows loaded from a CSV file. A
 * game-start log clears the live rows, and a game-finish log writes them to a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Xml;
using DotNetty.Buffers;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Win32 = Microsoft.Win32;

using SelvaVelLog.SelvaVelProto;

namespace SelvaVelLog
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Bound as the grid's ItemsSource in CustomInit; holds only rows that pass rule, rebuilt
        /// whole by UpdateUI and appended to directly by OnServerLogNotify while in real-time mode.
        /// </summary>
        ObservableCollection<LogDataItem> Filter_DataList = new ObservableCollection<LogDataItem>();
        /// <summary>
        /// Filled by ParseLogCSV from a loaded file; ClearList does not touch it, so each loaded
        /// file's rows are added after any already present.
        /// </summary>
        ObservableCollection<LogDataItem> History_DataList = new ObservableCollection<LogDataItem>();
        /// <summary>
        /// Every live log row received, in arrival order, whatever the filter; it is the source
        /// both for real-time rebuilds and for the saved CSV.
        /// </summary>
        ObservableCollection<LogDataItem> Total_DataList = new ObservableCollection<LogDataItem>();

        LogManager m_logMgr = LogManager.Instance;

        /// <summary>
        /// Relative path, so it resolves against the process working directory; LoadConfig throws
        /// if it is absent.
        /// </summary>
        const string ipAddressConfig = "Config/Config.xml";

        /// <summary>
        /// Maps event and protocol ids to the handlers registered in ResisterEvent.
        /// </summary>
        INotifier notifier;

        /// <summary>
        /// Stays null until OnUDPConnectEvent stores the channel; SendProto writes every outgoing
        /// packet through it.
        /// </summary>
        public IChannel udpclient = null;
        /// <summary>
        /// Default only; LoadConfig replaces it with the configured server IP.
        /// </summary>
        string ipAddr = "127.0.0.1";

        /// <summary>
        /// Local port handed to NettyClient.RunUDPClient; the server side uses 62103 in
        /// SELVAVEL_RP.
        /// </summary>
        const int port = 62102;

        /// <summary>
        /// Values for LoginStatus: it starts at 0, becomes 1 on a successful login ack and 2 after
        /// the heartbeat counter runs out.
        /// </summary>
        public const int LOGIN_STATUS_NORMAL = 0;
        public const int LOGIN_STATUS_LOGINED = 1;
        public const int LOGIN_STATUS_DISCONNECTED = 2;

        /// <summary>
        /// Sent as a byte in every header and in login and heartbeat payloads; LoadConfig keeps it
        /// within 150..155, so the byte cast cannot wrap.
        /// </summary>
        public int RMlogUserid = 150;
        public int LoginStatus = 0;
        /// <summary>
        /// Counts heartbeat ticks (one per second) since the last login or heartbeat ack; reset to
        /// 0 by either ack.
        /// </summary>
        public float offlineTimeCount = 0;
        /// <summary>
        /// Destination of every packet; LoadConfig rebuilds it from the configured IP, keeping port
        /// 62103.
        /// </summary>
        public IPEndPoint SELVAVEL_RP = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 62103);

        /// <summary>
        /// DataContext of DataStatistics; CurentLogCount is set to the shown row count after each
        /// change to Filter_DataList.
        /// </summary>
        public LogCount log_count;
        /// <summary>
        /// Gives live rows 1-based numbers; ClearList resets it, while history_log_index keeps
        /// growing across loaded files.
        /// </summary>
        public int realtime_log_index = 0;
        public int history_log_index = 0;

        /// <summary>
        /// Base folder under which Save and SaveData create their log folder.
        /// </summary>
        public string m_SavePath = "./";
        /// <summary>
        /// Team names placed in the file name written by Save at game finish.
        /// </summary>
        public string schoolNameRed = "红队";
        public string schoolNameBlue = "蓝队";
        public string version = "3.0.0.2";

        /// <summary>
        /// Shared filter state (mode, type, log_id, search text, load_type) that every button
        /// handler changes and that FilterLogByRealTime checks for each row.
        /// </summary>
        public FilterRule rule;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the grid pinned to its last row while new rows arrive, but only if the view was
        /// already at the bottom before the change.
        /// </summary>
        private void ControlScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // the new extent is invalid. ignore
            if (e.ExtentHeight < e.ViewportHeight)
                return;

            if (MessageDataGRID.Items.Count <= 0)
                return;

            // ignore horizontal scrollings
            if (e.ExtentHeightChange == 0 && e.ViewportHeightChange == 0)
                return;

            // Rebuilds the values from before this change. Example: old extent 1000, old viewport
            // 400, old offset 598 gives 598 + 400 + 5 = 1003 >= 1000, so the view was at the end
            // and scrolls to the newest row; an old offset of 500 gives 905 and leaves the view
            // where the user put it.
            double oldExtentHeight = e.ExtentHeight - e.ExtentHeightChange;
            double oldVerticalOffset = e.VerticalOffset - e.VerticalChange;
            double oldViewportHeight = e.ViewportHeight - e.ViewportHeightChange;

            // we are at the end if we were at the end before and there was
            // either no change of the viewport height or the change was caused
            // by modification of the items of the list
            if (oldVerticalOffset + oldViewportHeight + 5 >= oldExtentHeight)
                MessageDataGRID.ScrollIntoView(MessageDataGRID.Items[MessageDataGRID.Items.Count - 1]);
        }

        /// <summary>
        /// The order matters: the config sets SELVAVEL_RP and RMlogUserid, which the login and
        /// heartbeat started by CustomInit put in their packets, and the handlers are registered
        /// afterwards.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            Title = "RM日志系统" + version;

            // A missing config file throws FileNotFoundException out of this Loaded handler.
            LoadConfig(ipAddressConfig);
            CustomInit();
            ResisterEvent();
        }

        //--------------------
        void CustomInit()
        {
            //log_count
            log_count = new LogCount();
            //初始化过滤规则
            rule = new FilterRule();
            // Start unfiltered: all modes and all log types.
            rule.mode = LogMode.Log_All;
            rule.type = LogType.Log_All;
            //observer
            notifier = new Notifier();
            //update ui
            DispatcherTimer RunTimer = new DispatcherTimer();
            RunTimer.Interval = TimeSpan.FromMilliseconds(20);
            RunTimer.Start();
            // Each time the UI dispatcher's queue goes idle, the main-thread message loop is
            // pumped, so queued work runs on the UI thread.
            Dispatcher.Hooks.DispatcherInactive += OnUpdateEventRunTimer;

            // On first load no channel exists yet, so the UDP client is started; the channel
            // arrives later through UDPConnectEvent.
            if (udpclient == null)
            {
                NettyClient.RunUDPClient(port);
            }

            //datagrid
            MessageDataGRID.ItemsSource = Filter_DataList;
            // Binds the statistics panel to the counter object whose CurentLogCount is updated
            // after filtering.
            DataStatistics.DataContext = log_count;
            LogRule1.Content = "调试模式";
            LogRule2.Content = "实时日志";
            LogRule3.Content = "ALL";

            // Fires SendHeatBeat once a second on the UI thread; the timer is static, so it is one
            // instance shared by the class.
            readDataTimer.Tick += new EventHandler(SendHeatBeat);
            readDataTimer.Interval = new TimeSpan(0, 0, 0, 1);
            readDataTimer.Start();
        }

        static DispatcherTimer readDataTimer = new DispatcherTimer();

        /// <summary>
        /// Each tick adds one to the counter. With ack resets, ticks 1 to 5 stay online; the sixth
        /// tick without an ack gives 6 &gt; 5, marks the session disconnected and, in the same
        /// tick, sends login instead of a heartbeat. While not logged in, every tick re-sends
        /// login.
        /// </summary>
        private void SendHeatBeat(object sender, System.EventArgs e)
        {
            offlineTimeCount += 1;
            if (offlineTimeCount > 5.0f)
            {
                LoginStatus = LOGIN_STATUS_DISCONNECTED;
                Title = "RM日志系统" + version + " [offline]";
            }

            if (LoginStatus == LOGIN_STATUS_LOGINED)
            {
                // The heartbeat payload carries only the client id.
                ClientHeartBeatData heartbeatstruct = new ClientHeartBeatData();

                heartbeatstruct.clientid = (byte)RMlogUserid;

                byte[] heartbeatdata = ProtoManager.StructToBytes(heartbeatstruct);
                SendProto(ProtoDef.ClientHeartBeat, heartbeatdata);
            }
            else
            {
                //再次login
                login();
            }
        }
        /// <summary>
        /// Runs whatever the main-thread message center has queued.
        /// </summary>
        private void OnUpdateEventRunTimer(object sender, EventArgs e)
        {
            MainThreadMsgCenter.Instance.m_loop.RunInMainThread();
        }
        //-----------------------
        private void ResisterEvent()
        {
            // 添加 服务器等改变的回调
            notifier.AddEvent((int)EventManager.EventMgrDef.UDPConnectEvent, OnUDPConnectEvent);
            // Each id is linked to a handler with a matching event type: internal events by
            // EventMgrDef value, server messages by ProtoDef command id.
            notifier.AddEvent((int)EventManager.EventMgrDef.DisplayLogDataChanged, OnDisplayLogDataChanged);

            notifier.AddEvent(ProtoDef.ServerLogNotify, OnServerLogNotify);
            notifier.AddEvent(ProtoDef.GameFinish, OnGameFinish);
            notifier.AddEvent(ProtoDef.SchoolNameToLog, OnSchoolNameToLog);
            notifier.AddEvent(ProtoDef.LoginClientAck, OnLoginAck);
            notifier.AddEvent(ProtoDef.ClientHeartBeatAck, OnHeartBeatAck);
        }

        /// <summary>
        /// Any heartbeat ack counts as proof of life and restarts the offline count.
        /// </summary>
        private void OnHeartBeatAck(RecvProtoEvent obj)
        {
            offlineTimeCount = 0;
        }

        /// <summary>
        /// Only result 0 marks the session logged in; any other result leaves LoginStatus
        /// unchanged, so the next timer tick sends login again.
        /// </summary>
        private void OnLoginAck(RecvProtoEvent ev)
        {
            ClientLoginAck proto = ev.proto as ClientLoginAck;
            if (proto.result == 0)
            {
                LoginStatus = LOGIN_STATUS_LOGINED;
                Title = "RM日志系统" + version + " [Online]";
                offlineTimeCount = 0;
            }
        }

        private void OnSchoolNameToLog(RecvProtoEvent ev)
        {
        }

        private void OnGameFinish(RecvProtoEvent ev)
        {
        }
        //-----------------
        private void OnDisplayLogDataChanged(DisplayLogDataChangedEvent ev)
        {
        }



        /// <summary>
        /// Stores the channel that all sends use, then logs in right away instead of waiting for
        /// the first timer tick.
        /// </summary>
        private void OnUDPConnectEvent(UDPConnectEvent ev)
        {
            udpclient = ev.channel;

            login();
        }

        /// <summary>
        /// Builds a login request with no client name, client version 1 and the user id as a byte,
        /// and sends it as LoginClientReq.
        /// </summary>
        public void login()
        {
            ClientLoginReq req = new ClientLoginReq();

            req.client_name = null;
            req.client_version = 1;
            req.user_id = (byte)RMlogUserid;
            byte[] data = ProtoManager.StructToBytes(req);
            SendProto(ProtoDef.LoginClientReq, data);
        }

        /// <summary>
        /// Builds one datagram: the serialized header followed by the payload. With a 3-byte
        /// payload and a header of length H, the buffer is H + 3 bytes, the header at 0 and the
        /// payload from H on.
        /// </summary>
        public void SendProto(int cmdid, byte[] data)
        {
            ProtoClientHeader pch = new ProtoClientHeader();
            // Fixed prefix value that starts every frame.
            pch.prefix = 0xf1;
            pch.cmd_type = (UInt16)cmdid;
            pch.sender_id = (byte)RMlogUserid;
            // The length field is 16 bits, so a payload over 65535 bytes would wrap in the header.
            pch.data_length = (UInt16)data.Length;

            int protolen = ProtoManager.GetPCHeaderLen() + pch.data_length;
            byte[] protodata = new byte[protolen];
            byte[] headerdata = ProtoManager.StructToBytes(pch);
            System.Array.Copy(headerdata, 0, protodata, 0, headerdata.Length);
            System.Array.Copy(data, 0, protodata, headerdata.Length, data.Length);

            // The frame is copied into an unpooled buffer and sent to SELVAVEL_RP; the returned
            // task is not awaited, so send failures do not surface here.
            IByteBuffer buf = Unpooled.Buffer();
            if (protodata != null) buf.WriteBytes(protodata);
            DatagramPacket packet = new DatagramPacket(buf, SELVAVEL_RP);
            udpclient.WriteAndFlushAsync(packet);
        }
        //----------------

        private void OnServerLogNotify(RecvProtoEvent ev)
        {
            // The log bytes are decoded as UTF-8, and any padding after the first NUL is cut off.
            ServerLogNotify proto = ev.proto as ServerLogNotify;
            string content = Encoding.UTF8.GetString(proto.log);
            // Only a NUL after position 0 trims; with -1 (no NUL) or 0 the whole decoded string is
            // kept.
            int endindex = content.IndexOf("\0");
            if (endindex > 0)
                content = content.Substring(0, endindex);

            LogDataItem item = new LogDataItem();
            // proto.time is in seconds with a fraction; the fraction becomes milliseconds.
            // Example: 125.4567 gives 456 ms, 125 / 60 = 2 minutes and 125 % 60 = 5 seconds, shown
            // as 2分05秒456毫秒.
            int time = (int)((proto.time - (int)proto.time) * 1000);
            // Incremented before use, so the first row after a clear is numbered 1.
            realtime_log_index++;
            item.num = realtime_log_index;
            item.server_time = String.Format("{0}分{1:D2}秒{2:D3}毫秒", (int)proto.time / 60, (int)proto.time % 60, time);
            item.log_type = proto.logType;
            item.sub_type = proto.subTypeId;
            item.logmode = proto.logmode;
            item.colorid = proto.colorID;
            item.log_content = content;
            item.local_time = DateTime.Now.ToLongTimeString().ToString();
            // Every row is kept, whatever the filter, so changing the rule later can show it.
            Total_DataList.Add(item);


            // In local mode the grid shows history rows, so the live row waits in Total_DataList
            // until the user switches back to real-time.
            if (rule.load_type == LogLoadType.Log_RealTime)
            {
                if (rule.FilterLogByRealTime(item))
                {

                    Filter_DataList.Add(item);
                    log_count.CurentLogCount = Filter_DataList.Count;
                }
            }
            //表明启动了比赛
            if (item.log_type == (int)LogType.Time_state)
            {
                // A game-start row clears both lists, including this row just added; a game-finish
                // row writes everything received since then to a CSV.
                if (item.sub_type == (int)TimeState.Start_Game)
                {
                    BattleState();
                }
                if (item.sub_type == (int)TimeState.Game_Finish)
                {
                    ValidateState();
                }
            }
        }
        //-------------------

        //------------
        private void BattleState()
        {
            // Starts a new match with empty live lists and numbering back at 1.
            ClearList();
        }

        private void ValidateState()
        {
            // Saves the match log automatically at game finish.
            Save();
        }

        /// <summary>
        /// Creates the log folder if needed, then names the file after both teams and the local
        /// date and time to the second. The header is appended first, so a second save within the
        /// same second adds a second header line to the same file. Encoding.Default uses the
        /// system's ANSI code page on .NET Framework.
        /// </summary>
        public void Save()
        {
            string dir_path = System.IO.Path.Combine(m_SavePath, "RM裁判系统日志文件夹3.0");
            if (!Directory.Exists(dir_path))
                Directory.CreateDirectory(dir_path);

            string txt_path = System.IO.Path.Combine(dir_path, String.Format("{0}  VS  {1}, {2}年{3}月{4}日 {5:D2}时{6:D2}分{7:D2}秒_总日志.csv", schoolNameRed, schoolNameBlue, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));
            File.AppendAllText(txt_path, String.Format("ID,本地时间,比赛时间,日志类型,子类型,日志模式,颜色ID,内容\r\n"), Encoding.Default);
            File.AppendAllLines(txt_path, GetLogContent(), Encoding.Default);
        }

        /// <summary>
        /// Same CSV layout as Save, but the name has no team names; after writing, it shows a modal
        /// confirmation window.
        /// </summary>
        public void SaveData()
        {
            string dir_path = System.IO.Path.Combine(m_SavePath, "RM裁判系统日志文件夹3.0");
            if (!Directory.Exists(dir_path))
                Directory.CreateDirectory(dir_path);

            string txt_path = System.IO.Path.Combine(dir_path, String.Format("{0}年{1}月{2}日 {3:D2}时{4:D2}分{5:D2}秒_总日志.csv", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));
            File.AppendAllText(txt_path, String.Format("ID,本地时间,比赛时间,日志类型,子类型,日志模式,颜色ID,内容\r\n"), Encoding.Default);
            File.AppendAllLines(txt_path, GetLogContent(), Encoding.Default);

            SaveOK saveok = new SaveOK();
            saveok.Owner = this;
            saveok.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            saveok.ShowDialog();
        }

        /// <summary>
        /// Makes one CSV line per live row. The ID column is the 0-based list position, not
        /// item.num, and the log type is written as its description text from TxtArray. Content is
        /// not quoted, so commas in it spill into extra columns; ParseLogCSV joins every column
        /// from the eighth on to undo this.
        /// </summary>
        public List<string> GetLogContent()
        {
            List<string> txt_content = new List<string>();
            for (int i = 0; i < Total_DataList.Count; i++)
            {
                string _str = "";
                _str = String.Format("{0},{1},{2},{3},{4},{5},{6},{7}", i ,Total_DataList[i].local_time, Total_DataList[i].server_time, LogTypeDescription.TxtArray[Total_DataList[i].log_type],Total_DataList[i].sub_type, Total_DataList[i].logmode, Total_DataList[i].colorid, Total_DataList[i].log_content);
                txt_content.Add(_str);
            }
            return txt_content;
        }
        /// <summary>
        /// Empties the live lists and numbering, then rebuilds the view so the counter shows 0 in
        /// real-time mode.
        /// </summary>
        public void ClearList()
        {
            Total_DataList.Clear();
            Filter_DataList.Clear();
            realtime_log_index = 0;
            UpdateUI();
        }

        /// <summary>
        /// Only acts in real-time mode, and only after the Confirm dialog is not declined; loaded
        /// history is never cleared here.
        /// </summary>
        private void OnClearLogList(object sender, RoutedEventArgs e)
        {
            if (rule.load_type == LogLoadType.Log_RealTime)
            {

                //询问是否覆盖
                Confirm confirm = new Confirm();
                confirm.Owner = this;
                confirm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                confirm.ShowDialog();
                if (confirm.DialogResult == false)
                {
                    return;
                }

                ClearList();
            }
        }

        /// <summary>
        /// Mode buttons set only rule.mode and then refilter; type, robot and search choices stay
        /// as they were.
        /// </summary>
        private void OnBtnGameModel(object sender, RoutedEventArgs e)
        {
            rule.mode = LogMode.Log_GameMode;

            LogRule1.Content = "比赛模式";
            UpdateUI();
        }
        private void OnBtnDebugModel(object sender, RoutedEventArgs e)
        {
            rule.mode = LogMode.Log_DebugMode;
            LogRule1.Content = "调试模式";
            UpdateUI();
        }

        private void OnBtnAllModel(object sender, RoutedEventArgs e)
        {
            rule.mode = LogMode.Log_All;
            LogRule1.Content = "全部模式";
            UpdateUI();
        }

        //-----------------------
        private void UpdateUI()
        {
            Filter_DataList.Clear();

            if (rule.load_type == LogLoadType.Log_RealTime)
            {
                foreach (LogDataItem item in Total_DataList)
                {
                    if (rule.FilterLogByRealTime(item))
                    {
                        Filter_DataList.Add(item);
                    }
                }
                log_count.CurentLogCount = Filter_DataList.Count;
            }
            else
            {
                foreach (LogDataItem item in History_DataList)
                {
                    if (rule.FilterLogByRealTime(item))
                    {
                        Filter_DataList.Add(item);
                    }
                }
                log_count.CurentLogCount = Filter_DataList.Count;
            }
        }

        /// <summary>
        /// Red robot buttons set log_id 1 to 11 and blue ones 101 to 111; ids 8 to 11 and 108 to
        /// 111 all share the BASE label.
        /// </summary>
        private void BtnLogR1(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 1;
            LogRule3.Content = "ROBOT_RED1";
            UpdateUI();
        }

        private void BtnLogR2(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 2;
            LogRule3.Content = "ROBOT_RED2";
            UpdateUI();
        }

        private void BtnLogR3(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 3;
            LogRule3.Content = "ROBOT_RED3";
            UpdateUI();
        }

        private void BtnLogR4(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 4;
            LogRule3.Content = "ROBOT_RED4";
            UpdateUI();
        }

        private void BtnLogR5(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 5;
            LogRule3.Content = "ROBOT_RED5";
            UpdateUI();
        }

        private void BtnLogR6(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 6;
            LogRule3.Content = "ROBOT_RED6";
            UpdateUI();
        }

        private void BtnLogR7(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 7;
            LogRule3.Content = "ROBOT_RED7";
            UpdateUI();
        }

        private void BtnLogR8(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 8;
            LogRule3.Content = "ROBOT_REDBASE";
            UpdateUI();
        }

        private void BtnLogR9(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 9;
            LogRule3.Content = "ROBOT_REDBASE";
            UpdateUI();
        }

        private void BtnLogR10(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 10;
            LogRule3.Content = "ROBOT_REDBASE";
            UpdateUI();
        }

        private void BtnLogR11(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 11;
            LogRule3.Content = "ROBOT_REDBASE";
            UpdateUI();
        }
        //----------------

        private void BtnLogB1(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 101;
            LogRule3.Content = "ROBOT_BLUE1";
            UpdateUI();
        }

        private void BtnLogB2(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 102;
            LogRule3.Content = "ROBOT_BLUE2";
            UpdateUI();
        }

        private void BtnLogB3(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 103;
            LogRule3.Content = "ROBOT_BLUE3";
            UpdateUI();
        }

        private void BtnLogB4(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 104;
            LogRule3.Content = "ROBOT_BLUE4";
            UpdateUI();
        }

        private void BtnLogB5(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 105;
            LogRule3.Content = "ROBOT_BLUE5";
            UpdateUI();
        }

        private void BtnLogB6(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 106;
            LogRule3.Content = "ROBOT_BLUE6";
            UpdateUI();
        }

        private void BtnLogB7(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 107;
            LogRule3.Content = "ROBOT_BLUE7";
            UpdateUI();
        }

        private void BtnLogB8(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 108;
            LogRule3.Content = "ROBOT_BLUEBASE";
            UpdateUI();
        }

        private void BtnLogB9(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 109;
            LogRule3.Content = "ROBOT_BLUEBASE";
            UpdateUI();
        }

        private void BtnLogB10(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 110;
            LogRule3.Content = "ROBOT_BLUEBASE";
            UpdateUI();
        }

        private void BtnLogB11(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 111;
            LogRule3.Content = "ROBOT_BLUEBASE";
            UpdateUI();
        }

        /// <summary>
        /// Sets only the type; the last log_id stays in rule.
        /// </summary>
        private void BtnLogAllType(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_All;
            LogRule3.Content = "ALL";
            UpdateUI();
        }

        /// <summary>
        /// Robot type with log_id 0; how FilterRule treats id 0 decides which robots pass.
        /// </summary>
        private void BtnLogAllRobot(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 0;
            LogRule3.Content = "ALL ROBOT";
            UpdateUI();
        }

        /// <summary>
        /// Sets only the type; log_id is left as it was.
        /// </summary>
        private void BtnLogStadium(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_GameProc;
            LogRule3.Content = "赛场";
            UpdateUI();
        }


        //------------

        private void BtnLoadRealTime(object sender, RoutedEventArgs e)
        {
            // The label is set every time, but the view is rebuilt only when the mode really
            // changes.
            LogRule2.Content = "实时日志";
            if (rule.load_type != LogLoadType.Log_RealTime)
            {
                rule.load_type = LogLoadType.Log_RealTime;
                UpdateUI();
            }
        }

        /// <summary>
        /// Switches to local mode only if the chosen file exists; a cancelled dialog changes
        /// nothing.
        /// </summary>
        private void BtnLoadLocal(object sender, RoutedEventArgs e)
        {
            Win32.OpenFileDialog fileDlg = new Win32.OpenFileDialog();
            fileDlg.Filter = "Image Files(*.csv)|*.csv";
            bool? res = fileDlg.ShowDialog();
            if (res == true)
            {
                string item_path = fileDlg.FileName;
                if (LoadHistoryLog(item_path))//加载文件成功
                {
                    rule.load_type = LogLoadType.Log_Local;
                    LogRule2.Content = "本地日志";
                    UpdateUI();
                }
            }
        }


        //读取文件
        public bool LoadHistoryLog(string _histroyLogPath)
        {
            if (!File.Exists(_histroyLogPath))
                return false;

            bool isFirstLine = true;
            foreach (string line in File.ReadLines(_histroyLogPath, Encoding.Default))
            {
                if (isFirstLine == true)
                {
                    isFirstLine = false;
                }
                else
                {
                    ParseLogCSV(line);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one line in the layout that GetLogContent writes. Column 0 is ignored and the row
        /// is renumbered from history_log_index. Example: 3,10:00:01,2分05秒456毫秒,X,1,0,2,a,b gives
        /// content "a,b". An unknown type text, a bad number or too few columns throws; the error
        /// is logged and that line is skipped.
        /// </summary>
        private void ParseLogCSV(string line)
        {
            try
            {
                //ID,本地时间,比赛时间,日志类型,子类型,日志模式,颜色ID,内容
                string[] token = line.Split(',');
                LogDataItem item = new LogDataItem();
                item.local_time= token[1];
                item.server_time = token[2];
                item.log_type = (int)LogTypeDescription.TypeDic[token[3]];
                item.sub_type = int.Parse(token[4]);
                item.logmode = int.Parse(token[5]); ;
                item.colorid = int.Parse(token[6]);
                string _content = "";
                for (int i = 7; i <= token.Length - 1; i++)
                {
                    if (i > 7)
                        _content += ",";
                    _content += token[i];
                }
                item.log_content = _content;

                history_log_index++;
                item.num = history_log_index;
                History_DataList.Add(item);
            }
            catch (Exception ex)
            {
                Shell.LogError(ex.Message);
            }
        }

   
        /// <summary>
        /// Saves only in real-time mode and only when there is at least one live row.
        /// </summary>
        private void OnSaveLogList(object sender, RoutedEventArgs e)
        {
            if (rule.load_type == LogLoadType.Log_RealTime)
            {
                if (Total_DataList.Count != 0)
                {
                    SaveData();
                }
            }
        }

        /// <summary>
        /// Colours each row as it loads: colour id 2 is red; 0, 1 and 3 are black; any other id
        /// leaves the foreground as it is.
        /// </summary>
        private void OnMessageLoadingRow(object sender, DataGridRowEventArgs e)
        {
            LogDataItem item = e.Row.Item as LogDataItem;

            //根据item的颜色给row上色
            switch (item.colorid)
            {
                case 0:
                    e.Row.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                case 1:
                    e.Row.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                case 2:
                    e.Row.Foreground = new SolidColorBrush(Colors.Red);
                    break;
                case 3:
                    e.Row.Foreground = new SolidColorBrush(Colors.Black);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies the typed text as the search filter only when the search button is pressed.
        /// </summary>
        private void OnSearch(object sender, RoutedEventArgs e)
        {
            LogRule6.Content = searchBox.Text;

            rule.search = searchBox.Text;
            UpdateUI();
        }

        /// <summary>
        /// Clearing the box drops the search filter at once; typing new text does not filter until
        /// OnSearch.
        /// </summary>
        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(searchBox.Text))
            {
                rule.search = string.Empty;
                LogRule6.Content = string.Empty;
                UpdateUI();
            }
        }
        //---------------------------
        public void LoadConfig(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("file not found : " + path);
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            XmlElement root = xmlDoc.DocumentElement;

            XmlElement config_ip = root.GetElementsByTagName("serverip")[0] as XmlElement;
            XmlElement config_uid = root.GetElementsByTagName("userid")[0] as XmlElement;

            ipAddr = config_ip.GetAttribute("value");
            SELVAVEL_RP = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(ipAddr), 62103);
            try
            {
                RMlogUserid = int.Parse(config_uid.GetAttribute("value"));
            }
            catch (Exception)
            {
                RMlogUserid = 0;
            }
            RMlogUserid += 150;
            if (RMlogUserid < 150 || RMlogUserid > 155)
            {
                RMlogUserid = 150;
            }
        }
    }
}
