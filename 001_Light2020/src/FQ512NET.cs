/*
 * Exposes the native FQ512NetShow.dll to C#. It holds the hardware command codes and their
 * parameter values, the broadcast, refresh and IP-mode constants, a device-description struct, the
 * P/Invoke entry points, and two Cdecl delegate types through which the library hands received
 * FQ512Net and ArtNet data back. The only managed logic is a 7×512 byte staging table.
 * Set_Decoder_RGB_Value writes colour bytes into one row, and Decoder_Value_Flush sends every row
 * as a DMX packet; in deferred mode it then issues one update-all command so the outputs change
 * together. A delegate given to a Set...ReceiveCallBack function must stay referenced by the
 * caller while the library may invoke it, because the garbage collector cannot see the native copy
 * of the pointer.
 */
using System;
using System.Runtime.InteropServices;

/*
 *FQ512.DLL是C/C++在VC++6.0编译环境下针对Intel(R)兼容的计算机系统平台编译的动态链接库。可由所有支持Win32 Visual C++编译
   开发环境调用该库。在运行FQ512.DLL之前请确认已经正确安装该设备驱动程序FQ512_NET.sys文件。FQ512.lib是调用该库时由编译器
   自动生成的输入文件。
 */

// FQ512>==>Net定义
public static class FQ512NET
{
    // ========================FQ512NET 指定类型硬件指令编号==============
    public const ushort Set_WorkMode = 0x0000;       // 设置工作模式(Dmx==>Net或Net==>Dmx)
	/// <summary>
	/// Param values sent with the Set_WorkMode command code; 0 and 1 are also the low-nibble codes
	/// listed under FQ512NetDevice.WorkMode.
	/// </summary>
	public const ushort WorkMode_NetToDmx =     0;    // 设置为Net==>Dmx工作模式
	public const ushort WorkMode_DmxToNet =     1;    // 设置为Dmx==>Net工作模式

	public const ushort Set_FQ512Net = 0x0001;        // 设置FQ512Net
	public const ushort Set_IPAddress = 0x0002;       // 设置IP地址
	public const ushort Set_OpUpdateAllDmxOut = 0x0003;  // 设置所有DMX输出口的数据即时刷新
	public const ushort Set_RecArtNetOnOff = 0x0032;  // 设置打开或关闭接收ArtNetDmx
	public const ushort RecArtNetOn = 1;              // 开启接收ArtNetDmx
	public const ushort RecArtNetOff = 0;             // 关闭接收ArtNetDmx
	public const ushort Set_ResetDevice = 0x0064;     // 复位设备
	public const ushort Set_ResetToFactory = 0x0065;  // 复位到出厂设置

    //===================广播模式常数定义===========
	public const byte Broadcast_NO =         0 ;       // 单播模式，只推送给附加项的D4,D5,D6,D7指定的DMX域
	public const byte Broadcast_DEVICE_ALLPORT = 1;    // 本设备全域广播模式
	public const byte Broadcast_SUBNET_ALLUNI =  2;    // 本子网全域广播模式
	public const byte Broadcast_NET_ALLSUBNET =  3;    // 本网络所有子网全域广播模式
	public const byte Broadcast_ALLNET =       255;    // 全网广播模式
    //=============================================

    //===================延时即时刷新控制常数定义===========
    public const byte OUT_Update =         1;          // 通知输出口数据即时刷新
    public const byte OUT_Temp =           0;          // 通知输出口数据延时刷新
    //=============================================

    //===================IP工作模式定义===========
    public const byte Static_IPMode =         0;       // 静态IP工作模式模式,即F3口指定的值只供内部保存不会被真正使用，参考程序中Set_IPAddress指令
    public const byte AutoArtNet_IPMode =     1;       // ArtNet工作模式,即F3口指定的值会被自动赋给IP使用，参考程序中Set_IPAddress指令
    //=============================================



    public struct FQ512NetDevice
    {
        /// <summary>
        /// All fields are bytes or fixed byte arrays in declaration order, so the native layout has
        /// no padding: SN 0–23, IP 24–27, Mask 28–31, Gate 32–35, RemoteIp 36–39, OutUx 40–43, InUx
        /// 44–47, NumDmxPorts 48, Net 49, SubNet 50, WorkMode 51, ShortName 52–69, FireWareVer 70,
        /// for 71 bytes in all. MainWindow's receive callback reads ShortName straight from offset
        /// 52 of the raw reply.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] SN;    // 设备24位字节序列号

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] IP;    // 设备当前 IP 地址
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Mask;  // 设备当前 子网掩码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Gate;  // 设备当前 网关的IP

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] RemoteIp;  // 设备工作于 Dmx==> Net方式时,Dmx数据的接收端IP

        /// <summary>
        /// Universe byte example, using the formula listed under WorkMode: 0x23 gives net = 0x23 /
        /// 0x10 = 2 and SubNet = 0x23 &amp; 0x0F = 3.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] OutUx;  // 输出域值，OutUx[0]表示net=0，SubNet=0，Uni=0 第一输出端IP绑定的域值
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] InUx;  // 输入域值，InUx[0]表示net=0，SubNet=0，Uni=0第一输入端IP绑定的域值

        /// <summary>
        /// Example: 0x24 means 4 output ports (0x24 &amp; 0x0F) and 2 input ports (0x24 &gt;&gt;
        /// 4). MainWindow splits the reply byte the same way into Endpoint and Appoint.
        /// </summary>
        public byte NumDmxPorts; // 低Nibble为设备包含的DMX输出端口数，高为设备包含的DMX输入端口数

        public byte Net;        // 低2位为网络号, 指ArtNet模式下的Net域,因为只支持FQ512NET 所以会被F6域自动赋与
        public byte SubNet;     // 低4位为子网号

        public byte WorkMode;    // 工作模式：D0~D3 组合到一起称为4bitを指DMX Port4 Mode
                                 // D7D6D5D4D3D2D1D0
                                 //        |___|____|
                                 //           |
                                 //            0000，设置为Net==>DMX512工作方式
                                 //            0001，设置为DMX==>Net工作方式
                                 // 当低4bit为0是指Dmx4口设置为Net==>DMX512工作方式; 当低4bit为1是指Dmx4口设置为DMX==>Net工作方式;
                                 // D4=0 设备完全Art-Net协议输出
                                 //    1 设备是受控模式，即为FQ512Net 指令格式
                                 // 一般不更改此FQ512Net 的缺省设置
                                 // D5D7不推荐使用
                                 // D6=0 使用F3指定静态IP,1表示ArtNet的自动模式
                                 // 当设备Net==>DMX512工作方式时Dmx输出端口绑定如下
                                 //OutUx[0]@UxTable[0]--->ArtNet_Out_Uni_Dmx1  //表示net=OutUx[0] /0x10，SubNet=OutUx[0] &0x0F，Dmx1 的值
                                 //OutUx[1]@UxTable[1]--->ArtNet_Out_Uni_Dmx2  //表示net=OutUx[1] /0x10，SubNet=OutUx[1] &0x0F，Dmx2 的值
                                 //OutUx[2]@UxTable[2]--->ArtNet_Out_Uni_Dmx3  //表示net=OutUx[2] /0x10，SubNet=OutUx[2] &0x0F，Dmx3 的值
                                 //OutUx[3]@UxTable[3]--->ArtNet_Out_Uni_Dmx4  //表示net=OutUx[3] /0x10，SubNet=OutUx[3] &0x0F，Dmx4 的值
                                 // 当设备Dmx==>Net工作方式时Dmx输入端口绑定如下
                                 //InUx[0]<==>UxTable[0]--->ArtNet_In_Uni_Dmx1  //表示net=InUx[0] /0x10，SubNet=InUx[0] &0x0F，Dmx1(Phy) 的值
                                 //InUx[1]<==>UxTable[1]--->ArtNet_In_Uni_Dmx2  //表示net=InUx[1] /0x10，SubNet=InUx[1] &0x0F，Dmx2(Phy) 的值
                                 //InUx[2]<==>UxTable[2]--->ArtNet_In_Uni_Dmx3  //表示net=InUx[2] /0x10，SubNet=InUx[2] &0x0F，Dmx3(Phy) 的值
                                 //InUx[3]<==>UxTable[3]--->ArtNet_In_Uni_Dmx4  //表示net=InUx[3] /0x10，SubNet=InUx[3] &0x0F，Dmx4(Phy) 的值
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] ShortName;    // 设备的型号
        /// <summary>
        /// MainWindow decodes and logs the full device report only when this byte is 15 or higher.
        /// </summary>
        public byte FireWareVer;    // 设备当前固件的版本
    };
    // =============================封装函数声明=====================================

    // ===========与设备无关的功能性函数，该函数必须第一个被调用=======
    [DllImport("FQ512NetShow.dll")]
    public extern static Byte Init_Net();

    // @功能：用于获取FQ512Net设备网卡数目
    // @返回：有效的网卡数目
    [DllImport("FQ512NetShow.dll")]
    public extern static Byte Get_Sum_NetCardNum();

    // @功能：用于获取FQ512Net设备网卡名称
    // @CardIndex:网卡序号
    // @CallerCardName:MAC地址存储在CallerCardName
    // @返回：CallerCardName的有效字节长度
    [DllImport("FQ512NetShow.dll")]
    public extern static UInt32 Get_NetCard_IpName(Byte CardIndex, ref byte CardName);

    // @功能：获取当前工作网卡
    // @返回：当前工作网卡的序号
    [DllImport("FQ512NetShow.dll")]
    public extern static Byte Get_CurSel_NetCardIndex();

    // @功能：切换工作网卡,可以在主动发送的情况下动态切换网卡
    // @CardIndex:网卡序号
    // @返回：1表示成功，0表示失败
    [DllImport("FQ512NetShow.dll")]
    public extern static Byte Set_Change_NetCard(Byte CardIndex);
    // ==============================================================

    // @功能：当设备工作于Dmx==> Net方式时,送往的IP
    //           如果IP表示为192.168.3.117,则Ip0=192，Ip1=168,Ip2=3,Ip3=117
    [DllImport("FQ512NetShow.dll")]
    public extern static void Set_RemoteIp(byte Ip1, byte Ip2, byte Ip3, byte Ip4);

    // ===================用于设备发现==============================================
    // @功能：查询本网络内的支持FQ512Net协议指定的设备,并自动显示在文本框中
    [DllImport("FQ512NetShow.dll")]
    public extern static void Send_FQ512Net_Poll();
    // =============================================================================

    // ===================公用数据发送函数==========================================
    // @功能：发送DMX包
    // @Net:Sub-Net:Sub-Uni ，在Dmx==>Net工作模式下 为设备绑定的目的地址
    // @SubUni:Sub-Net:Sub-Uni，在Net==>Dmx工作模式下 为设备绑定的对应DMX输出口的源地址地址
    // 附加项的D4,D5,D6,D7被设置为目的地址，因为Uni使用了低4bit,所以在这里D4是第5bit.
    // Ux，输出时 为1时指Net节点使用ArtNet协议封装好的Art-Net数据进行传输，为2时指Net节点使用FQ512NET封装的DMX数据进行传输；
    // 在Net>Dmx工作模式下（接受包）为FF，FE，FD温度探测报文,FC风速报文,FB,FA按键报文,10，11单片机同步数据
    // 为0时指Dmx域之间的数据通讯，FQ512NET 在UDP内部封装DMX数据，无网卡大小限制
    //    为FF时指使用网络Art-Net协议格式进行封装并广播通讯,UDPCLIENT
    //    为FE时指使用网络Art-Net协议格式进行封装并单播通讯,可永久指定目标IP
    //    为FD时指使用网络FQ512NET协议格式进行封装并广播通讯.
    [DllImport("FQ512NetShow.dll")]
    public extern static void Send_FQ512Net_DmxPacket(Byte Net, Byte SubUni, Byte Ux, Byte Update, Byte Broadcast, ref Byte DmxChBuf);
    // =============================================================================

    // ===================FQ512NET特有硬件指令，根据具体设备申请==================
    // @功能：发送硬件特殊命令，用于设备状态查询与参数设置
    // @返回：实际用到返回的硬件指令序号返回，0xFF 表示出现超时情况
    [DllImport("FQ512NetShow.dll")]
    public extern static UInt16 Set_FQ512Net_HardCommand(UInt16 Cmd, UInt16 Param, ref Byte DataBuf);
    // =============================================================================

    // ================FQ512NET特有发现设备===========================
    // @功能：发现本地网络是否有FQ512NET系列Net<==>Dmx设备
    // @返回：1表示有FQ512NET系列Net512设备，0表示没有FQ512NET系列Net512设备
    [DllImport("FQ512NetShow.dll")]
    public extern static Byte IsHaveFQ512NetDevice();
    // ===============================================================
    // ==================与设备无关的函数，应用程序退出时被调用==========
    // @功能：关闭准备推送的端口
    [DllImport("FQ512NetShow.dll")]
    public extern static void ExitClean();
    // =============================================================================

    // @功能：设置收到FQ512Net数据时调用的接受函数
    // @FQ512NetRecFun:函数指针

    [DllImport("FQ512NetShow.dll")]
    public extern static void SetFQ512NetReceiveCallBack(FQ512NetRecProcess FQ512NetRecFun);

    // @功能：设置收到ArtNet数据时调用的接受函数
    // @ArtNetRecFun:函数指针
    [DllImport("FQ512NetShow.dll")]
    public extern static void SetArtNetReceiveCallBack(ArtNetRecProcess ArtNetRecFun);

    // @功能：显示静态库版本关于信息
    [DllImport("FQ512NetShow.dll")]
    public extern static void DisplayAbout();

	// 解码器型

	// 缓存,512个字节，0,1,2,3
	static byte[,] g_RGBBuf = new byte[7,512];

	// 只能设置通道1~7
	public static void Set_Decoder_RGB_Value(byte SubUni, byte Offset, byte Red, byte Green, byte Blue)
	{
		// Writes four consecutive bytes of row SubUni starting at Offset: red, green, blue, then a
		// zero. SubUni must be 0–6 and Offset at most 508, or the array access throws
		// IndexOutOfRangeException. Nothing is sent until Decoder_Value_Flush runs. Example:
		// SubUni 2, Offset 9 sets bytes 9, 10 and 11 of row 2 to the colour and byte 12 to 0.
		g_RGBBuf[SubUni, Offset+0] = Red;
		g_RGBBuf[SubUni, Offset+1] = Green;
		g_RGBBuf[SubUni, Offset+2] = Blue;
		// This zero lands where the next triple starts when triples are packed three bytes apart,
		// so such fixtures must be written in rising Offset order. Writing Offset 3 and then
		// Offset 0 would clear the red byte just set at 3.
		g_RGBBuf[SubUni, Offset+3] = 0;
	}

	// 调用完Set_Decoder_RGB_Value后，可同时刷新各通道的RGB数据
	public static void Decoder_Value_Flush(byte Out_Mode)
	{
		// Sends all seven rows on every call, including rows never written, which still hold zeros
		// or earlier values. Row index i becomes the SubUni address, sent with Net 0, Ux 0 and
		// Broadcast 0.
		for(Byte i=0;i<7;i++)
		{
  			// A ref to element [i,0] passes the address of row i's first byte. A rectangular byte
  			// array is stored row by row, so that row's 512 bytes follow contiguously, and the
  			// array stays pinned for the duration of the call.
  			Send_FQ512Net_DmxPacket(0,i,0,Out_Mode,0,ref g_RGBBuf[i,0]);
		}

		// The packets above were sent with deferred refresh. Set_OpUpdateAllDmxOut makes every
		// output switch at once.
		if(Out_Mode==OUT_Temp)
		{
			// The command takes its data buffer by ref even with Param 0, so a one-element array
			// gives it a valid byte to point at.
			Byte[] Temp1 = new Byte[1];
			UInt16 Ret = Set_FQ512Net_HardCommand(Set_OpUpdateAllDmxOut,0,ref Temp1[0]);
		}
	}

    // 定义FQ512Net接受数据回调函数
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FQ512NetRecProcess(UInt16 Cmd, IntPtr pDataBuf, UInt16 Len);

    // 定义ArtNet接受数据回调函数
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ArtNetRecProcess(byte Net, byte SubUni, IntPtr pDataBuf);
}
