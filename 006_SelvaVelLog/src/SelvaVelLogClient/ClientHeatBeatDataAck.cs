/*
 * Carries one byte, laid out sequentially with Pack = 1 so no padding is added.
 */
using DotNetty.Buffers;

namespace SelvaVelLogClient
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class ClientHeatBeatDataAck
    {
        /// <summary>
        /// Only field, so the marshalled form is exactly this byte.
        /// </summary>
        public byte clientid;
    }
}
