/*
 * Static helpers for the server. They cover Windows API imports for timing and the console window,
 * global settings, timestamps and formatted local time, local IPv4 lookup, listening-port checks,
 * byte-array chunking, a counter that skips zero, JPEG thumbnail compression and killing
 * processes. The methods do not depend on each other; the only mutable state they share is
 * sAutoIndex, which only AutoIncrementIndex changes.
 */
using DotNetty.Buffers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Google.Protobuf;

public class Common
{
	/// <summary>
	/// Windows multimedia timer giving milliseconds since system start, as a uint that wraps
	/// around.
	/// </summary>
	[DllImport("winmm.dll", EntryPoint = "timeGetTime")]
	public static extern uint timeGetTime();

	static uint sAutoIndex = 0;
	[DllImport("kernel32.dll")]
	public static extern IntPtr GetConsoleWindow();
	/// <summary>
	/// Pass SW_HIDE or SW_SHOW below, with the handle from GetConsoleWindow, to hide or show the
	/// console.
	/// </summary>
	[DllImport("user32.dll")]
	public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
	public const int SW_HIDE = 0;  //窗体处于隐藏状态  
	public const int SW_SHOW = 5;  //窗体处于激活状态  
	public static string g_svr_name = "SelvaVel";
    public static string g_token_for_gm = "";
	//智能网络相关
	public static string g_wifi_name = "studentAP";
	public static string g_wifi_password = "<WIFI_PASSWORD>";

	public static byte g_lock_seat = 0; // 座位锁定
	public static byte g_team_player_num = 4;
	public static string g_curr_division1 = "未知";
	public static string g_curr_division2 = "未知";
	public static string g_curr_match = "S1Scene0";

	public static int g_sleep_factor = 100; // 休眠系数 0% ~ 100%
	public enum PortType
	{
		TCP = 0,
		UDP = 1,
	}
	/// <summary>
	/// Type 0 gives whole seconds and any other type gives milliseconds, because a tick is 100 ns.
	/// Both count UTC ticks past the constant offset.
	/// </summary>
	public static long GetCurrTimeStamp(int type=0)
	{
		if (type == 0)
		{
			DateTime startTime = DateTime.Now.ToUniversalTime();
			return (startTime.Ticks - 621355968000000000) / 10000000;
		}
		else
		{
			DateTime startTime = DateTime.Now.ToUniversalTime();
			return (startTime.Ticks - 621355968000000000) / 10000;
		}
	}
	/// <summary>
	/// Local time as yyyy-MM-dd HH:mm:ss, each part zero-padded.
	/// </summary>
	public static string GetCurrDateTime()
	{
		DateTime info = DateTime.Now;
		string strTime = String.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", info.Year, info.Month, info.Day, info.Hour, info.Minute, info.Second);
		return strTime;
	}
	/// <summary>
	/// The argument is used as a count of 100 ns ticks and added to the start instant built on the
	/// next line, after that instant is converted to local time.
	/// </summary>
	public static DateTime TimeStampToDateTime(long timeStamp)
	{
		DateTime dateTimeStart = new DateTime(1970, 1, 1).ToLocalTime();
		TimeSpan toNow = new TimeSpan(timeStamp);
		return dateTimeStart.Add(toNow);
	}

    public static void _Trace(string str)
    {
        Trace.WriteLine(str);
    }
    /// <summary>
    /// Encodes the string to GB2312 bytes and returns them as Base64 text.
    /// </summary>
    public static string CSharpStr_to_LuaStr(string csharp_str)
    {
        byte[] data = System.Text.Encoding.GetEncoding("gb2312").GetBytes(csharp_str);
        return Convert.ToBase64String(data);
    }

	// 获得当前网络环境能够通信的IP地址
	public static string GetActiveIPv4Address()
	{
		try
		{
			//通过一个socket连接外网地址，获取本机IP
			TcpClient tc = new TcpClient();
			// Connecting outward makes the OS choose the local interface for that route, and that
			// interface's address is returned. Any failure, including having no network, returns
			// the loopback address.
			tc.Connect("203.0.113.10", 443);
			IPEndPoint ip = (IPEndPoint)tc.Client.LocalEndPoint;
			var ipaddr = ip.Address.ToString();
			tc.Close();
			return ipaddr;
		}
		catch (Exception e)
		{
			return "127.0.0.1";
		}
	}
	// 获得所有可用的IP地址
	public static string GetAllIPv4Address(ref ArrayList List)
	{
		// Returns each IPv4 address of the host joined with a trailing comma, so two addresses
		// give "a,b,". Each is also added to List when List is not null.
		string result = "";
		string hostname = Dns.GetHostName();
		IPAddress[] addrs = Dns.GetHostAddresses(hostname);

		foreach (IPAddress addr in addrs)
		{
			if (addr.AddressFamily == AddressFamily.InterNetwork)
			{
				if (List != null)
				{
					List.Add(addr);
				}
				result += addr.ToString() + ",";
			}
		}
		return result;
	}
	// 监测端口是否占用
	public static bool CheckPortInUse(int port, PortType type)
	{
		// Only ports with an active listener count. type picks the TCP or the UDP table, and the
		// scan stops at the first match.
		bool isInUse = false;
		//获取所有监听的端口列表
		IPGlobalProperties ipGlobal = IPGlobalProperties.GetIPGlobalProperties();
		IPEndPoint[] ipPoints = null;
		if (type == PortType.TCP)
		{
			ipPoints = ipGlobal.GetActiveTcpListeners();
		}
		else
		{
			ipPoints = ipGlobal.GetActiveUdpListeners();
		}

		for (int i = 0; i < ipPoints.Length; i++)
		{
			if (((IPEndPoint)ipPoints.GetValue(i)).Port == port)
			{
				isInUse = true;
				break;
			}
		}

		ipPoints = null;
		ipGlobal = null;

		return isInUse;
	}
	/// <summary>
	/// Splits into chunks of len bytes, with a shorter last chunk: 10 bytes with len 4 give 4, 4
	/// and 2. An empty source gives an empty list.
	/// </summary>
	public static List<byte[]> splitByteArray(byte[] source, int len)
	{
		//拆包成len字节数组
		List<byte[]> _listBytes = new List<byte[]>();
		for (int i = 0; i < source.Length; i += len)
		{
			int ilen = len;
			int temp = source.Length - i;
			if (temp < len)
				ilen = temp;
			byte[] newBytes = new byte[ilen];
			System.Buffer.BlockCopy(source, i, newBytes, 0, ilen);
			_listBytes.Add(newBytes);
		}
		return _listBytes;
	}
	/// <summary>
	/// Swaps each position with a random index in place and returns the same list instance.
	/// </summary>
	private List<T> ListRandomSort<T>(List<T> sources)
	{
		Random random = new Random();
		int index = 0;
		for (int i = 0; i < sources.Count; i++)
		{
			index = random.Next(0, sources.Count - 1);
			if (index != i)
			{
				T temp = sources[i];
				sources[i] = sources[index];
				sources[index] = temp;
			}
		}
		return sources;
	}
    /// <summary>
    /// Skips 0 on wraparound: past uint.MaxValue the unchecked increment yields 0, which is bumped
    /// to 1, so callers never get 0.
    /// </summary>
    public static uint AutoIncrementIndex()
    {
        sAutoIndex++;
        if (sAutoIndex == 0)
        {
            sAutoIndex++;
        }

        return sAutoIndex;
    }


    /// <summary>
    /// 等比缩放图片
    /// </summary>
    /// <param name="sFile">源地址</param>
    /// <param name="dFile">目的地址</param>
    /// <param name="flag">压缩质量(数字越小压缩率越高)1-100</param>
    /// <param name="filesize">压缩后图片大小</param>
    /// <param name="dWidth">设置图片宽度</param>
    /// <param name="dHeight">设置图片高度</param>
    /// <returns></returns>
    public static bool CompressImage(string sFile, string dFile, int flag = 90, int filesize = 256, int dWidth = 128, int dHeight = 128)
    {
        System.Drawing.Image iSource = System.Drawing.Image.FromFile(sFile);
        System.Drawing.Imaging.ImageFormat tFormat = iSource.RawFormat;
        if (dWidth > iSource.Width)
            dWidth = iSource.Width;
        if (dHeight > iSource.Height)
            dHeight = iSource.Height;
        int sW = 0, sH = 0;
        // 按比例缩放
        System.Drawing.Size tem_size = new System.Drawing.Size(iSource.Width, iSource.Height);
        // Fits the image inside the box while keeping its aspect ratio. A 1000x500 source in a
        // 128x128 box becomes 128x64, drawn at y offset 32 on a WhiteSmoke canvas the size of the
        // box.
        if (tem_size.Height > dHeight || tem_size.Width > dWidth)
        {
            if ((tem_size.Width * dHeight) > (tem_size.Height * dWidth))
            {
                sW = dWidth;
                sH = (dWidth * tem_size.Height) / tem_size.Width;
            }
            else
            {
                sH = dHeight;
                sW = (tem_size.Width * dHeight) / tem_size.Height;
            }
        }
        else
        {
            // Reached only when the clamped box equals the source size, so the image fills the
            // canvas unscaled.
            sW = tem_size.Width;
            sH = tem_size.Height;
        }

        System.Drawing.Bitmap ob = new System.Drawing.Bitmap(dWidth, dHeight);
        System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(ob);
        g.Clear(System.Drawing.Color.WhiteSmoke);
        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        g.DrawImage(iSource, new System.Drawing.Rectangle((dWidth - sW) / 2, (dHeight - sH) / 2, sW, sH), 0, 0, iSource.Width, iSource.Height, System.Drawing.GraphicsUnit.Pixel);
        g.Dispose();
        System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
        long[] qy = new long[1];
        qy[0] = flag;
        System.Drawing.Imaging.EncoderParameter eParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
        ep.Param[0] = eParam;
        // Errors while encoding or saving return false; errors from loading or drawing above
        // propagate. Once the try is entered, both images are disposed either way.
        try
        {
            System.Drawing.Imaging.ImageCodecInfo[] arrayICI = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            System.Drawing.Imaging.ImageCodecInfo jpegICIinfo = null;
            // Picks the encoder described as JPEG. Without one, the bitmap is saved in the source
            // format with no quality setting or size check.
            for (int x = 0; x < arrayICI.Length; x++)
            {
                if (arrayICI[x].FormatDescription.Equals("JPEG"))
                {
                    jpegICIinfo = arrayICI[x];
                    break;
                }
            }
            if (jpegICIinfo != null)
            {
                ob.Save(dFile, jpegICIinfo, ep);//dFile是压缩后的新路径
                System.IO.FileInfo fi = new System.IO.FileInfo(dFile);
                // filesize counts units of 1024 bytes. When the file is larger, the whole job
                // reruns from sFile with quality lowered by 10 and overwrites dFile; the nested
                // result is ignored and this call still returns true.
                if (fi.Length > 1024 * filesize)
                {
                    flag = flag - 10;
                    CompressImage(sFile, dFile, flag, filesize, dWidth, dHeight);
                }
            }
            else
            {
                ob.Save(dFile, tFormat);
            }
            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            iSource.Dispose();
            ob.Dispose();
        }
    }

    //杀死进程  
    public static void KillProcess(string processName)
    {
        // Kills each process with that name and waits for it to exit. Win32Exception and
        // InvalidOperationException are swallowed so one failure does not stop the rest, while
        // other exceptions propagate.
        foreach (Process p in Process.GetProcessesByName(processName))
        {
            try
            {
                p.Kill();//杀死进程  
                p.WaitForExit();//等待进程死掉  
            }
            catch (Win32Exception e1)
            {
            }
            catch (InvalidOperationException e2)
            {
            }
        }
    }

}
