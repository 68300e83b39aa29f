/*
 * Sets up the FQ512NET native library that drives DMX lighting and logs the information devices
 * send back. The constructor does the whole setup in order: it initialises the network, logs each
 * network card name, sets the target and card, registers two receive callbacks, and only then
 * sends a poll. FQ512Net_RecProcessCallBack copies the native buffer into managed memory. For a
 * device whose firmware byte is at least 0x0f, it logs the IP, DMX widths, work mode, bound
 * universes, model and serial number.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public class DMXController
{
    /// <summary>
    /// The delegates passed to native code are held in fields so the garbage collector keeps them
    /// reachable for as long as the controller lives.
    /// </summary>
    private FQ512NET.FQ512NetRecProcess CallbackFQ512NetRecProcess;
    private FQ512NET.ArtNetRecProcess CallbackArtNetRecProcess;
    private uint SPI_CTRL_NUM = 70;
    private byte m_SumNetCardNum = 0;
    private byte m_CurNetCardIndex = 0;

    public DMXController()
    {
        InitDmxController();
    }

    private void InitDmxController()
    {
        int result = 0;

        result = FQ512NET.Init_Net(); //初始化网络后，自动发出一次探测，探测完成后，返回正确的探测到的设备数量值
        // Setup continues after an Init_Net failure.
        if (result == 0xff)
        {
            Shell.LogError("初始化网络失败，请右击以管理员模式运行！否则不能查询设备，但可以控制设备！");
        }

        m_SumNetCardNum = FQ512NET.Get_Sum_NetCardNum();
        m_CurNetCardIndex = FQ512NET.Get_CurSel_NetCardIndex();

        string name;
        uint resualt;
        byte[] cardName = new byte[100];
        for (byte j = 0; j < m_SumNetCardNum; j++)
        {
            // One 100-byte buffer is reused for every card and passed to native code by a
            // reference to its first element. The whole buffer is then decoded.
            resualt = FQ512NET.Get_NetCard_IpName(j, ref cardName[0]);
            name = Encoding.Default.GetString(cardName, 0, cardName.Length);
            Shell.LogInfo(name);
        }

        FQ512NET.Set_RemoteIp(192, 168, 1, 255); //FQ512NET目的IP 4字节 有新的探测设备后，FQ510-NET会自动更新此IP
        FQ512NET.Set_Change_NetCard(1); //如果电脑有多个网卡，此句为多个网卡之间切换，主电脑只有一个网卡，可以不用写这句代码

        CallbackFQ512NetRecProcess = new FQ512NET.FQ512NetRecProcess(FQ512Net_RecProcessCallBack);
        FQ512NET.SetFQ512NetReceiveCallBack(CallbackFQ512NetRecProcess);

        CallbackArtNetRecProcess = new FQ512NET.ArtNetRecProcess(ArtNet_RecProcessCallBack);
        FQ512NET.SetArtNetReceiveCallBack(CallbackArtNetRecProcess);
        FQ512NET.Send_FQ512Net_Poll(); //执行此函数，如果周围有 兼容Net协议的设备，设备会返回设备信息，执行此函数。再执行[Iap_Check_Resualt]检查
    }

    private void FQ512Net_RecProcessCallBack(UInt16 Cmd, IntPtr pDataBuf, UInt16 Len)
    {
        // The fixed copies below read up to byte 69, so null buffers and buffers shorter than 71
        // bytes are dropped.
        if (pDataBuf == IntPtr.Zero || Len < 71)
        {
            return;
        }

        byte[] result = new byte[Len];
        Marshal.Copy(pDataBuf, result, 0, Len);

        // SN gets 24 bytes in a 30-byte array and the model gets 18 bytes in a 20-byte array, so
        // both decoded strings end in zero bytes.
        byte[] SN = new byte[30];
        byte[] Modle = new byte[20];

        Array.Copy(result, 0, SN, 0, 24);
        Array.Copy(result, 52, Modle, 0, 18);
        string str = Encoding.Default.GetString(Modle);
        // The last two bytes of Modle are never written, so IndexOf finds a zero at position 18 at
        // the latest and the cut is always in range.
        str = str.Substring(0, str.IndexOf('\0'));
        if (result[FQ512NetDevice_CONSTVALUE.FireWareVer] >= 0x0f)
        {
            // The low nibble is the Net-to-DMX width and the high nibble is the DMX-to-Net width.
            // For example, 0x24 gives dmx_width 4 and net_width 2.
            int dmx_width = result[FQ512NetDevice_CONSTVALUE.NumDmxPorts] & 0x0f;
            int net_width = (result[FQ512NetDevice_CONSTVALUE.NumDmxPorts] >> 4) & 0x0f;
            string model;
            // Any work mode other than WorkMode_Net_DMX is reported as DMX-to-Net server mode.
            if (result[FQ512NetDevice_CONSTVALUE.WorkMode] == FQ512NetCurState_CONSTVALUE.WorkMode_Net_DMX)
            {
                model = "NET-->DMX节点模式";
            }
            else
            {
                model = "DMX-->NET服务器模式";
            }

            Shell.LogInfo(
                "当前设备IP：" + result[FQ512NetDevice_CONSTVALUE.IP].ToString() + "." + result[FQ512NetDevice_CONSTVALUE.IP + 1].ToString() + "." + result[FQ512NetDevice_CONSTVALUE.IP + 2].ToString() + "." + result[FQ512NetDevice_CONSTVALUE.IP + 3]
                + System.Environment.NewLine + "当前设备可Net转DMX或SPI的 总DMX域数：" + dmx_width.ToString()
                + System.Environment.NewLine + "当前设备可DMX转Net的 总DMX域数：" + net_width.ToString()
                + System.Environment.NewLine + "工作模式：" + model
                + System.Environment.NewLine + "主DMX输出口绑定的域为：DMX1=" + result[FQ512NetDevice_CONSTVALUE.OutUx] + ",DMX2=" + result[FQ512NetDevice_CONSTVALUE.OutUx + 1] + ",DMX3=" + result[FQ512NetDevice_CONSTVALUE.OutUx + 2] + ",DMX4=" + result[FQ512NetDevice_CONSTVALUE.OutUx + 3]
                + System.Environment.NewLine + "主DMX输入口绑定的域为：DMX1=" + result[FQ512NetDevice_CONSTVALUE.InUx] + ",DMX2=" + result[FQ512NetDevice_CONSTVALUE.InUx + 1] + ",DMX3=" + result[FQ512NetDevice_CONSTVALUE.InUx + 2] + ",DMX4=" + result[FQ512NetDevice_CONSTVALUE.InUx + 3]
                + System.Environment.NewLine + "当前设备型号：" + str
                + System.Environment.NewLine + "当前设备序列号SN：" + Encoding.Default.GetString(SN).TrimEnd('\0')
                + System.Environment.NewLine + "固件版本：" + result[FQ512NetDevice_CONSTVALUE.FireWareVer].ToString(), "设备返回的信息显示范例");
        }
    }

    /// <summary>
    /// This callback is registered with the library but its body is empty, so ArtNet packets it
    /// receives are ignored.
    /// </summary>
    private static void ArtNet_RecProcessCallBack(byte Net, byte SubUni, IntPtr pDataBuf)
    {
    }
}
