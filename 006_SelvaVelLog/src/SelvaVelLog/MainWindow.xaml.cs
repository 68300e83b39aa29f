/*
 * Main window of a log viewer that receives log records over UDP, shows a filtered view of them in
 * a grid, and saves or reloads them as CSV files. OnLoad reads the config, then CustomInit starts
 * the UDP client, the one-second heartbeat timer, the Redis thread and an external helper process,
 * then ResisterEvent binds network and protocol events to handlers. Each received record goes into
 * Total_DataList; UpdateUI rebuilds the grid's list from that list or from History_DataList using
 * the shared FilterRule. A separate thread buffers match events from a Redis channel and, when a
 * battle ends, writes them to a JSON file, zips it and posts it to the configured upload URL.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Windows.Threading; 
using System.Net;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using DotNetty.Buffers;
using System.Xml;
using System.Text;
using StackExchange.Redis;
using System.Net.Http;

namespace SelvaVelLog
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static timer that ticks once a second and drives SendHeatBeat, which sends either a
        /// heartbeat or a new login request.
        /// </summary>
        static DispatcherTimer readDataTimer = new DispatcherTimer(); 

        /// <summary>
        /// Relative path, so it resolves against the process's working directory; LoadConfig throws
        /// if the file is not there.
        /// </summary>
        private const string ipAddressConfig = "Config/Config.xml";
        /// <summary>
        /// Created in CustomInit, which must run before ResisterEvent adds handlers to it.
        /// </summary>
        private INotifier notifier { set; get; }
        /// <summary>
        /// List bound to the grid; UpdateUI clears and refills it, and realtime records are
        /// appended to it directly when they pass the filter.
        /// </summary>
        private ObservableCollection<LogDataItem> Filter_DataList = new ObservableCollection<LogDataItem>();
        /// <summary>
        /// Rows parsed from a CSV file by LoadHistoryLog; it is the source for the grid only while
        /// load_type is not Log_RealTime.
        /// </summary>
        private ObservableCollection<LogDataItem> History_DataList = new ObservableCollection<LogDataItem>();
        /// <summary>
        /// Every realtime record received since the last ClearList, whatever the filter; SaveData
        /// and GetLogContent write from this list.
        /// </summary>
        private ObservableCollection<LogDataItem> Total_DataList = new ObservableCollection<LogDataItem>();
        public LogCount log_count;
        /// <summary>
        /// Numbering for realtime records: incremented before each new record is numbered, so the
        /// first one after a clear gets 1.
        /// </summary>
        public int realtime_log_index;
        public int history_log_index;
        private LogManager m_logMgr = LogManager.Instance;
        public FilterRule rule;
        /// <summary>
        /// Stays null until OnUDPConnectEvent stores the channel delivered by the connect event;
        /// SendProto writes through it.
        /// </summary>
        public IChannel udpclient = null;
        private string ipAddr = "127.0.0.1";
        private string uploadUrl;
        /// <summary>
        /// Destination of every datagram SendProto sends; LoadConfig replaces the address with the
        /// configured one and keeps the same port.
        /// </summary>
        public IPEndPoint SELVAVEL_RP = new IPEndPoint( IPAddress.Parse("127.0.0.1") , 62103);
        /// <summary>
        /// Root folder for the CSV log folder and for the DB folder written by RedisThread.
        /// </summary>
        public string m_SavePath = "./";
        /// <summary>
        /// These four names make up the per-match CSV file names; a record with sub_type 999
        /// overwrites them through UpdateSchoolAndTeamName.
        /// </summary>
        public string schoolNameRed = "红方学校";
        public string teamNameRed = "红队";
        public string schoolNameBlue = "蓝方学校";
        public string teamNameBlue = "蓝队";
        public string version = "3.0.0.6-2021-04-23"; 
        /// <summary>
        /// After LoadConfig it lies between 150 and 155; it is cast to byte as the sender id in
        /// every header and in login and heartbeat payloads.
        /// </summary>
        public int RMlogUserid = 150;
        /// <summary>
        /// Holds one of the three LOGIN_STATUS constants; SendHeatBeat picks heartbeat or login
        /// from it.
        /// </summary>
        public int LoginStatus = LOGIN_STATUS_NORMAL;

        public const int LOGIN_STATUS_NORMAL = 0;
        public const int LOGIN_STATUS_LOGINED = 1;
        public const int LOGIN_STATUS_DISCONNECTED = 2;
        /// <summary>
        /// Timer ticks since the last heartbeat or login ack; both ack handlers reset it to 0.
        /// </summary>
        public float offlineTimeCount = 0;

        /// <summary>
        /// Decoded messages of the current match, cleared on a scene-init event and after each
        /// battle-leave write; only touched under m_lock_redis_events.
        /// </summary>
        private List<string> m_redis_events = new List<string>();
        private object m_lock_redis_events = new object();

        /// <summary>
        /// One shared client for all uploads started by RedisThread.
        /// </summary>
        private static readonly System.Net.Http.HttpClient m_client = new System.Net.Http.HttpClient();

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the grid following new rows only if it was already at the bottom. The old offset
        /// and sizes come from subtracting each change from the new value; example: old extent
        /// 1000, viewport 200, offset 798 gives 798 + 200 + 5 = 1003 &gt;= 1000, so it scrolls to
        /// the last item, while offset 700 gives 905 and leaves the view where the user put it.
        /// </summary>
        private void ControlScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Content shorter than the viewport has nothing to scroll.
            if(e.ExtentHeight < e.ViewportHeight)
                return;
            if(!(MessageDataGRID.Items.Count > 0))
                return ;
            // A pure user scroll changes neither size, so it is ignored and the user can move up
            // without being pulled back.
            if(e.ExtentHeightChange == 0 && e.ViewportHeightChange == 0)
                return;
            double oldExtentHeight = e.ExtentHeight - e.ExtentHeightChange;
            double oldVerticalOffset = e.VerticalOffset - e.VerticalChange;
            double oldViewportHeight = e.ViewportHeight - e.ViewportHeightChange;
            if(oldVerticalOffset + oldViewportHeight + 5 >= oldExtentHeight)
                MessageDataGRID.ScrollIntoView(MessageDataGRID.Items[MessageDataGRID.Items.Count - 1]);
            return;
        }
        /// <summary>
        /// Config must load first, because CustomInit starts the UDP client and the heartbeat
        /// timer, and login uses the address and user id read from the config.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            Title = "RM日志系统" + version;
            LoadConfig(ipAddressConfig);
            CustomInit();
            ResisterEvent();
        }

        private void CustomInit()
        {
            log_count = new LogCount();
            rule = new FilterRule();
            rule.mode = LogMode.Log_AllMode;
            rule.type = LogType.Log_All;
            notifier = new Notifier();

             DispatcherTimer dpt = new DispatcherTimer();
            dpt.Interval = TimeSpan.FromMilliseconds(20);
            dpt.Start();
            // Each time the dispatcher queue goes idle, work queued for the main thread by
            // MainThreadMsgCenter runs, so network-side events reach their handlers on the UI
            // thread.
            Dispatcher.Hooks.DispatcherInactive += OnUpdateEventRunTimer;

            // The channel is not available yet; it arrives later through the UDP_Connect event
            // handled by OnUDPConnectEvent.
            if (udpclient == null)
            {
                NettyClient.RunUDPClient();
            }

            // Bound to the ObservableCollection, so adds and clears show up in the grid without
            // any other refresh.
            MessageDataGRID.ItemsSource = Filter_DataList;
            DataStatistics.DataContext = log_count;

            LogRule1.Content = "调试模式";
            LogRule2.Content = "实时日志";
            LogRule3.Content = "ALL";
            readDataTimer.Tick += SendHeatBeat;
            readDataTimer.Interval = new TimeSpan(0, 0, 0, 1);
            readDataTimer.Start();


            // RedisThread never returns, so it runs on its own thread; OnClosed ends it by ending
            // the process.
            Thread thread1 = new Thread(RedisThread);
            thread1.Start();

            // Any running WSClientRM process is killed first, so the hidden copy started here is
            // the only one with that name.
            var startInfo = new ProcessStartInfo();
		    startInfo.CreateNoWindow = false;
		    startInfo.UseShellExecute = true;
            startInfo.FileName = "WSClientRM.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            KillProcess("WSClientRM");
            Process.Start(startInfo);


            System.Threading.Thread.Sleep(100); 
        }

        /// <summary>
        /// Runs each second. Each tick without an ack raises the count, and the sixth one marks the
        /// client disconnected and changes the title. Example: acks stop; ticks 1 to 5 still send
        /// heartbeats, and tick 6 sets DISCONNECTED and sends a login instead. Every tick while not
        /// logged in sends a new login request.
        /// </summary>
        private void SendHeatBeat(object sender, EventArgs e)
        {
            offlineTimeCount++;
            if (offlineTimeCount > 5)
            {
                this.LoginStatus = MainWindow.LOGIN_STATUS_DISCONNECTED;
                Title = "RM日志系统" + version + " [offline]";
            }

            if (this.LoginStatus == MainWindow.LOGIN_STATUS_LOGINED)
            {
                ClientHeartBeatData data = new ClientHeartBeatData();
                data.clientid = (byte)this.RMlogUserid;
                byte[] sendMsg = ProtoManager.StructToBytes(data);
                this.SendProto(ProtoDef.ClientHeartBeat, sendMsg);
            }else
            {
                this.login(); 
            }
        }

        private void OnUpdateEventRunTimer(object sender, EventArgs e)
        {
            // Drains work queued by network threads so their handlers run on the UI thread.
            MainThreadMsgCenter.Instance.m_loop.RunInMainThread();
        }

        private void ResisterEvent()
        {
            // Local events and protocol ids share one notifier; the last five handlers receive
            // decoded protocol messages.
            notifier.AddEvent((int)EventID.UDP_Connect, OnUDPConnectEvent);
            notifier.AddEvent((int)EventID.Display_LogData_Changed, OnDisplayLogDataChanged);
            notifier.AddEvent(ProtoDef.ServerLogNotify, OnServerLogNotify);
            notifier.AddEvent(ProtoDef.GameFinish, OnGameFinish);
            notifier.AddEvent(ProtoDef.SchoolNameToLog, OnSchoolNameToLog);
            notifier.AddEvent(ProtoDef.LoginClientAck, OnLoginAck);
            notifier.AddEvent(ProtoDef.ClientHeartBeatAck, OnHeartBeatAck);
        }

        private void OnHeartBeatAck(RecvProtoEvent obj)
        {
            // Any heartbeat ack counts as proof of a live link, whatever it contains.
            offlineTimeCount = 0;
        }

        private void OnLoginAck(RecvProtoEvent ev)
        {
            ClientLoginAck evdata = ev.proto as ClientLoginAck;
            // Only LOGIN_OK changes the status; any other result leaves it as is, so SendHeatBeat
            // keeps sending login requests.
            if (evdata.result == ClientLoginResult.LOGIN_OK)
            {
                this.LoginStatus = LOGIN_STATUS_LOGINED;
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
       
        private void OnDisplayLogDataChanged(DisplayLogDataChangedEvent ev)
        {

        }
        private void OnUDPConnectEvent(UDPConnectEvent ev)
        {
            // The channel is stored before login because SendProto writes through udpclient;
            // logging in here means the first login does not wait for a timer tick.
            udpclient = ev.channel;
            login();
        }

        public void login()
        {
            // Request with no client name, version 1 and the user id truncated to a byte.
            ClientLoginReq data = new ClientLoginReq();
            data.client_name = null;
            data.client_version = 1;
            data.user_id = (byte)this.RMlogUserid;
            byte[] sendMsg = ProtoManager.StructToBytes(data);
            this.SendProto(ProtoDef.LoginClientReq, sendMsg);
        }

        /// <summary>
        /// Frames a payload as header plus data and sends it as one datagram to SELVAVEL_RP.
        /// Example: with a header of H bytes and a 10-byte payload the buffer is H + 10 bytes, with
        /// the payload copied at offset H.
        /// </summary>
        public void SendProto(int cmdid, byte[]data)
        {
            ProtoClientHeader head = new ProtoClientHeader();
            head.prefix = 0xF1;

            head.sender_id = (byte)this.RMlogUserid;
            head.protoid = (UInt16)cmdid;
            // datalen is 16 bits, so the cast keeps only the low 16 bits of the payload length.
            head.datalen = (UInt16)data.Length;

            int sendLen = ProtoManager.GetPCHeaderLen() + head.datalen;
            byte[] sendMsg = new byte[sendLen];
            byte[] headdata = ProtoManager.StructToBytes(head);

            Array.Copy(headdata, 0, sendMsg, 0, headdata.Length);
            Array.Copy(data, 0, sendMsg, headdata.Length, data.Length);

            IByteBuffer buf = Unpooled.Buffer();
            if (sendMsg != null)
                buf.WriteBytes(sendMsg);

            DatagramPacket packet = new DatagramPacket(buf, SELVAVEL_RP);
            // The returned task is not awaited, so this method returns before the datagram is
            // sent.
            udpclient.WriteAndFlushAsync(packet);
        }

        /// <summary>
        /// Expects exactly five comma-separated fields and ignores the first. Example: "x,A,B,C,D"
        /// gives red school A, red team B, blue school C, blue team D; any other field count
        /// restores the default names.
        /// </summary>
        private void UpdateSchoolAndTeamName(String content)
        {
            String[] contents = content.Split(',');
            if (contents.Length == 5)
            {
               schoolNameRed = contents[1];
               teamNameRed = contents[2];
               schoolNameBlue = contents[3];
               teamNameBlue =  contents[4];
            }
            else
            {
               schoolNameRed = "红方学校";
               teamNameRed = "红队";
               schoolNameBlue = "蓝方学校";
               teamNameBlue =  "蓝队";
            }
        }
        private void OnServerLogNotify(RecvProtoEvent ev)
        {
            ServerLogNotify evdata = ev.proto as ServerLogNotify;

            // The text is cut at the first NUL; a NUL at position 0 gives index 0, which fails the
            // check, so the full string is kept.
            string str = Encoding.UTF8.GetString(evdata.log);

            int index = str.IndexOf('\0');
            if (index > 0)
                str = str.Substring(0, index); 
            
            LogDataItem newItem = new LogDataItem();
            // time is in seconds; example: 125.5 gives 125 / 60 = 2 minutes, 125 % 60 = 5 seconds
            // shown as "05", and 500 milliseconds, so "2分05秒500毫秒".
            int milliseconds = (int)((evdata.time - (int)evdata.time) * 1000);
            realtime_log_index++;
            newItem.num = realtime_log_index;
            newItem.server_time = string.Format("{0}分{1:D2}秒{2:D3}毫秒", (int)evdata.time / 60, (int)evdata.time % 60, milliseconds);
            newItem.log_type = evdata.logType;
            newItem.sub_type = evdata.subTypeId;
            newItem.logmode = evdata.logmode;
            newItem.colorid = evdata.colorID;
            newItem.log_content = str;
            newItem.local_time = DateTime.Now.ToLongTimeString();
            // Stored before filtering, so saving includes it even if it is hidden; in local view
            // it is stored but not shown.
            Total_DataList.Add(newItem);

            if (rule.load_type == LogLoadType.Log_RealTime)
            {
                if (rule.FilterLogByRealTime(newItem))
                {
                    Filter_DataList.Add(newItem);
                    log_count.CurentLogCount = Filter_DataList.Count;
                }
            }    

            // The current record is already in Total_DataList, so it is included in the day's
            // backup before both lists are cleared and numbering restarts at 1.
            if (newItem.sub_type == 998)
            {
                //备份log 
                string filename = string.Format("{0}-{1}-{2}_Log_Backup.csv", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                SaveData(false, filename);

                ClearList();
            }    

            // Names are updated first so the per-match file name carries the new teams; unlike
            // 998, the lists are not cleared.
            if (newItem.sub_type == 999)
            {
               //示教器更换队名   
               UpdateSchoolAndTeamName(newItem.log_content);

               //备份log 
               string filename2 = string.Format("{0}-{1}-{2}_Log_Backup.csv", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
               SaveData(false, filename2);

               //保存log 
               string filename = string.Format("{0}_{1}_VS_{2}_{3}____{4}-{5}-{6}_{7:D2}-{8:D2}-{9:D2}_Log.csv", schoolNameRed, teamNameRed,
                    schoolNameBlue, teamNameBlue, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
               SaveData(false, filename);
            }    
        }

        /// <summary>
        /// Appends every record in Total_DataList to the named file under the save folder, creating
        /// the folder when needed. A name that resolves outside that folder makes it return without
        /// writing. Because it appends, saving twice to the same name writes the rows twice.
        /// </summary>
        public void SaveData(bool showtip, string filename)
        {
            string savePath = Path.Combine(m_SavePath,"RM裁判系统日志文件夹3.0");
            if(Directory.Exists(savePath) == false)
                Directory.CreateDirectory(savePath);

            //日志文件保存的完整地址
            string file = Path.Combine(savePath, filename); 
            if (!IsPathInsideFolder(savePath, file))
                return;
            File.AppendAllLines(file, GetLogContent() , Encoding.UTF8); 
            if(showtip)
            {
                SaveOK child2 = new SaveOK();
                child2.Owner = this;
                child2.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                child2.ShowDialog();
            }
        }

        /// <summary>
        /// Builds one CSV row per record in Total_DataList: list position from 0, local time,
        /// server time, type text, sub type, mode, color id, content. Content is not quoted, so any
        /// comma in it produces extra fields, which ParseLogCSV joins back together.
        /// </summary>
        public List<string> GetLogContent()
        {
            List<string> content = new List<string>();
            for(int i = 0;i<Total_DataList.Count; i++)
            {
                string param = "";
                param = string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", i,Total_DataList[i].local_time, Total_DataList[i].server_time, LogTypeDescription.TxtArray[Total_DataList[i].log_type], Total_DataList[i].sub_type,
                                        Total_DataList[i].logmode, Total_DataList[i].colorid, Total_DataList[i].log_content);
                content.Add(param);
            }
            return content;
        }

        public void ClearList()
        {
            // Both lists are emptied and numbering is reset; UpdateUI then refreshes the count
            // shown.
            Total_DataList.Clear();
            Filter_DataList.Clear();
            realtime_log_index =0;
            UpdateUI();
        }
        //删除
        private void OnClearLogList(object sender, RoutedEventArgs e)
        {
            // Clearing only happens in realtime view; the dialog's DialogResult is a nullable
            // bool, so only an explicit false stops it.
            if (rule.load_type == LogLoadType.Log_RealTime)
            {
                Confirm child = new Confirm();
                child.Owner = this;
                child.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                child.ShowDialog();
                if (child.DialogResult ==false)
                {
                    return ;
                }

                ClearList();
            }
        }


        /// <summary>
        /// The three mode buttons set the filter's mode and rebuild the grid list; the label shows
        /// the chosen mode.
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
            rule.mode = LogMode.Log_AllMode;
            LogRule1.Content = "全部模式";
            UpdateUI();
        }

        /// <summary>
        /// Rebuilds the grid list from the source chosen by load_type, using the same
        /// FilterLogByRealTime test for both sources, then updates the shown count.
        /// </summary>
        private void UpdateUI()
        {
            Filter_DataList.Clear();
            if(rule.load_type == LogLoadType.Log_RealTime)
            {

                foreach (LogDataItem item in Total_DataList)
                {
                    if (rule.FilterLogByRealTime(item))
                    {
                        Filter_DataList.Add(item);
                    }
                }
                log_count.CurentLogCount = Filter_DataList.Count;

            }else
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
        /// The red robot buttons set log_id 1 to 11 and the blue ones 101 to 111, each with type
        /// Log_Robot.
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
            LogRule3.Content = "ROBOT_RED8";
            UpdateUI();
        }

        private void BtnLogR9(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 9;
            LogRule3.Content = "ROBOT_RED9";
            UpdateUI();
        }

        private void BtnLogR10(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 10;
            LogRule3.Content = "ROBOT_RED10";
            UpdateUI();
        }

        private void BtnLogR11(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 11;
            LogRule3.Content = "ROBOT_RED11";
            UpdateUI();
        }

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
            LogRule3.Content = "ROBOT_BLUE8";
            UpdateUI();
        }

        private void BtnLogB9(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 109;
            LogRule3.Content = "ROBOT_BLUE9";
            UpdateUI();
        }

        private void BtnLogB10(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 110;
            LogRule3.Content = "ROBOT_BLUE10";
            UpdateUI();
        }

        private void BtnLogB11(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 111;
            LogRule3.Content = "ROBOT_BLUE11";
            UpdateUI();
        }

        private void BtnLogAllType(object sender, RoutedEventArgs e)
        {
            // log_id is left as it was, so it keeps the last robot chosen.
            rule.type = LogType.Log_All;
            LogRule3.Content = "ALL";
            UpdateUI();
        }

        private void BtnLogAllRobot(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_Robot;
            rule.log_id = 0;
            LogRule3.Content = "ALL ROBOT";
            UpdateUI();
        }

        private void BtnLogStadium(object sender, RoutedEventArgs e)
        {
            rule.type = LogType.Log_GameProc;
            rule.log_id = 0;
            LogRule3.Content = "赛场";
            UpdateUI();
        }
        private void BtnLoadRealTime(object sender, RoutedEventArgs e)
        {
            LogRule2.Content = "实时日志";
            // The grid is rebuilt only when the view actually switches to realtime.
            if (rule.load_type != LogLoadType.Log_RealTime)
            {
                rule.load_type = LogLoadType.Log_RealTime;
                UpdateUI();
            }
        }

        private void BtnLoadLocal(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Image Files(*.csv)|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                string histroyLogPath = openFileDialog.FileName;
                // The view switches to local only if the file loaded; lines that fail to parse are
                // skipped, not reported here.
                if (LoadHistoryLog(histroyLogPath))
                {
                    rule.load_type = LogLoadType.Log_Local;
                    LogRule2.Content = "本地日志";
                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Returns false only when the file does not exist; otherwise it clears History_DataList
        /// and numbering and parses every line, skipping lines that fail.
        /// </summary>
        public bool LoadHistoryLog(string _histroyLogPath)
        {
            if (!File.Exists(_histroyLogPath))
                return false;
            History_DataList.Clear();
            history_log_index = 0;
            foreach (string line in File.ReadLines(_histroyLogPath, Encoding.Default))
            {
                ParseLogCSV(line);
            }
            return true;
        }

        /// <summary>
        /// Reads columns 1 to 6 and joins columns 7 onward with commas as the content; column 0 is
        /// ignored and numbering restarts. Example: "3,t1,t2,TXT,5,1,2,a,b" gives content "a,b".
        /// Any exception (too few fields, unknown type text, non-integer value) is logged and the
        /// line is dropped without using up a number.
        /// </summary>
        private void ParseLogCSV(string line)
        {
            try
            {
                string[] lineContents = line.Split(',');
                LogDataItem newItem = new LogDataItem();
                newItem.local_time = lineContents[1];
                newItem.server_time = lineContents[2];
                // Reverses the TxtArray lookup that GetLogContent used to write the type text.
                newItem.log_type = (int)LogTypeDescription.TypeDic[lineContents[3]];
                newItem.sub_type = int.Parse(lineContents[4]);
                newItem.logmode = int.Parse(lineContents[5]);
                newItem.colorid = int.Parse(lineContents[6]);
                String log_content1 = "";
                for (int i = 7; i <= (lineContents.Length - 1); ++i)
                {
                   if (i > 7)
                       log_content1 += ",";
                   log_content1 += lineContents[i];
                }
                newItem.log_content = log_content1;
                history_log_index++;
                newItem.num = history_log_index;
                History_DataList.Add(newItem);

            }
            catch(Exception ex)
            {
                Shell.LogError(ex.Message);
            }
        }

        private void OnSaveLogList(object sender, RoutedEventArgs e)
        {
            // Saves only in realtime view with at least one record; month and day are not padded,
            // while hour, minute and second use two digits.
            if (rule.load_type == LogLoadType.Log_RealTime && Total_DataList.Count != 0)
            {
               string filename = string.Format("{0}_{1}_VS_{2}_{3}____{4}-{5}-{6}_{7:D2}-{8:D2}-{9:D2}_Log.csv", schoolNameRed, teamNameRed,
                    schoolNameBlue, teamNameBlue, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
               SaveData(true, filename);
            }
        }

        void OnMessageLoadingRow(object sender, DataGridRowEventArgs e)
        {

            LogDataItem logItem = e.Row.Item as LogDataItem;
            // Color ids 0 to 3 choose a foreground color; any other value leaves the row's
            // Foreground unchanged.
            switch (logItem.colorid)
            {
                case 0:
                    e.Row.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Black);  //Foreground 前景字体颜色
                    break;
                case 1:
                    e.Row.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Green);  //Foreground 前景字体颜色
                    break;
                case 2:
                    e.Row.Foreground = new SolidColorBrush(System.Windows.Media.Colors.DarkOrange);  //Foreground 前景字体颜色
                    break;
                case 3:
                    e.Row.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Red);  //Foreground 前景字体颜色
                    break;
            }
        }

        /// <summary>
        /// The search text takes effect only on this button; OnSearchTextChanged acts only when the
        /// box becomes blank.
        /// </summary>
        private void OnSearch(object sender, RoutedEventArgs e)
        {
            LogRule6.Content = searchBox.Text;
            rule.search = searchBox.Text;
            UpdateUI();
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            if(string.IsNullOrWhiteSpace(searchBox.Text))
            {
                rule.search = string.Empty;
                LogRule6.Content = string.Empty;
                UpdateUI();
            }
        }

        /// <summary>
        /// Reads the value attribute of the first serverip, userid and uploadurl elements. A
        /// missing file throws, and IPAddress.Parse throws on an invalid address.
        /// </summary>
        public  void LoadConfig(string path)
        {
            if(!File.Exists(path))
            {
                throw new System.IO.FileNotFoundException("file not found : " + path);
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            XmlElement node1 =  root.GetElementsByTagName("serverip")[0] as XmlElement;
            XmlElement node2 =  root.GetElementsByTagName("userid")[0] as XmlElement;
            XmlElement node3 =  root.GetElementsByTagName("uploadurl")[0] as XmlElement;

            ipAddr = node1.GetAttribute("value");
            SELVAVEL_RP = new IPEndPoint( IPAddress.Parse(ipAddr) , 62103);
            uploadUrl = node3.GetAttribute("value");

            try
            { 
                // A userid that is not an integer counts as 0.
                RMlogUserid = int.Parse(node2.GetAttribute("value"));
            }catch(Exception)
            {
                RMlogUserid = 0;
            }

            // Example: userid 3 gives 153; userid 9 gives 159 and userid -1 gives 149, both
            // outside 150 to 155, so they fall back to 150.
            RMlogUserid = RMlogUserid + 150;

            if (RMlogUserid <150 ||  RMlogUserid > 155)
            {
                RMlogUserid = 150;
            }

        }

        /// <summary>
        /// Subscribes to the "match_event" channel on a local Redis server. Each message is
        /// base64-decoded, read as GB2312 text and parsed as JSON. A scene-init event clears the
        /// buffer, every message is then added to it, and a battle-leave event writes the buffer to
        /// a file, zips it, starts an upload and clears the buffer.
        /// </summary>
        private void RedisThread()
        {
            try
            {
                var redis = ConnectionMultiplexer.Connect("127.0.0.1:6379", null);
                var sub = redis.GetSubscriber();
                var channelName = "match_event";
                sub.Subscribe(channelName, (channel, message) =>
                {
                    // The lock is held for the whole callback, file writing and zipping included.
                    lock (m_lock_redis_events)
                    {
                        byte[] messgaeArray = Convert.FromBase64String(message);
                        message = System.Text.Encoding.GetEncoding("gb2312").GetString(messgaeArray);
                        dynamic jsonObject = Newtonsoft.Json.Linq.JObject.Parse(message);

                        if (jsonObject._event_ == "Event_Scene_Init")
                        {
                            m_redis_events.Clear();
                        }

                        m_redis_events.Add(message);
                        Console.WriteLine((string)message);

                        // write log file

                        if (jsonObject._event_ == "Event_Scene_Leave_Battle")
                        {
                            // The division comes from the message and becomes a folder under DB;
                            // both checks below reject a division or file name that would resolve
                            // outside DB.
                            string subDir = jsonObject._pars_._division_;
                            string dbDir = Path.Combine(m_SavePath, "DB");
                            string logDir = Path.Combine(m_SavePath,"DB\\"+subDir);
                            // Name example: year_month_day-hh_mm_ss, then both team ids with
                            // "_VS_" and the game id; month and day are not padded.
                            string logName = string.Format("{0}_{1}_{2}-{3:D2}_{4:D2}_{5:D2}_{6}_VS_{7}_gameid_{8}.json",
                                                            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                                            DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, jsonObject._pars_._team0id_, jsonObject._pars_._team1id_, jsonObject._pars_._gameid_);
                            string logPath = Path.Combine(logDir,logName);
                            if (!IsPathInsideFolder(dbDir, logDir) || !IsPathInsideFolder(logDir, logPath))
                            {
                                Console.WriteLine(string.Format("invalid match db path : {0}", logPath));
                                m_redis_events.Clear();
                                // This returns from the callback only, so later messages are still
                                // handled.
                                return;
                            }
                            if (Directory.Exists(logDir) == false)
                                Directory.CreateDirectory(logDir);

                            string param = "";
                            foreach (string log in m_redis_events)
                            {
                                param += log;
                                param += "\r\n";
                            }
                            // Appends, so an existing file with the same name keeps its earlier
                            // content.
                            File.AppendAllText(logPath, param, Encoding.UTF8);

                            // zip
                            ZipUtility zip = new ZipUtility();
                            zip.ZipFile(logPath, logPath + ".zip",false,5,10*1024*1024);
                            // Only the zip remains on disk; the upload below reads that zip.
                            File.Delete(logPath);

                            // Runs on the thread pool so the callback does not wait for HTTP;
                            // division, file name and zip bytes are each base64-encoded in a JSON
                            // body, and any exception is only printed.
                            Task.Run(async () => {
                                try{
                                    var values = new Dictionary<string, string>
                                        {
                                            { "matchname", Convert.ToBase64String(Encoding.UTF8.GetBytes(subDir)) },
                                            { "filename", Convert.ToBase64String(Encoding.UTF8.GetBytes(logName+".zip")) },
                                            { "filedata", Convert.ToBase64String(File.ReadAllBytes(logPath+".zip")) }
                                        };

                                    var jsonstr = Newtonsoft.Json.JsonConvert.SerializeObject(values);
                                    var content = new StringContent(jsonstr, Encoding.UTF8, "application/json");

                                    var response = await m_client.PostAsync(uploadUrl, content);

                                    var responseString = await response.Content.ReadAsStringAsync();
                                }catch(Exception e)
                                {
                                    Console.WriteLine(string.Format("upload match db exception : {0}", e.Message));
                                }
                            });

                            // Cleared after the upload has started; the upload reads the zip file,
                            // not this buffer.
                            m_redis_events.Clear();
                        }
                    }
                });

                // Subscription callbacks run on the Redis library's threads, so this loop only
                // keeps this thread from ending.
                while (true)
                {
                    System.Threading.Thread.Sleep(1);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        /// <summary>
        /// Both paths are made absolute and trailing separators are removed; the path must equal
        /// the base or start with base plus a separator, ignoring case. Example: base "C:\logs"
        /// accepts "C:\logs\a.csv" but rejects "C:\logs2\a.csv", which shares the prefix without
        /// the separator.
        /// </summary>
        private static bool IsPathInsideFolder(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(fullPath, fullBase, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            Confirm child = new Confirm();

            child.Owner = this;
            child.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The shared Confirm dialog is relabeled to ask about exiting; only an explicit false
            // cancels the close.
            child.Label0.Content = "";
            child.Label1.Content = "确定退出吗";
            child.ShowDialog();
            if (child.DialogResult ==false)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Ends the process with exit code 1, which also stops the Redis thread that never
            // returns.
            Environment.Exit(1);
        }

        public  void KillProcess(string processName)
        {
            // Each process with that name is killed and waited for; a process that cannot be
            // killed or has already exited raises one of the two caught exceptions and is skipped.
            Process[] myproc = System.Diagnostics.Process.GetProcessesByName(processName);
		    foreach (Process item in myproc)
		    {
			    try
			    {
				    item.Kill();
				    item.WaitForExit();
			    }
			    catch(System.ComponentModel.Win32Exception)
			    {
			    }
			    catch (InvalidOperationException)
			    {
			    }
		    }
        }
    }
}
