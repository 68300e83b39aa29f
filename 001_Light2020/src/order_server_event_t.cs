using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class order_server_event_t
{
    // 订阅成功事件
    /*	type values:
	 	0: unsubscribe
		1: subscribe
		*/
    public byte orderServerType;
    // prefecture index bitmask
    /*	bit n stands for buffId n
		bit 0: red health buff
		bit 1: blue health buff
		*/
    public byte buffid;
}
