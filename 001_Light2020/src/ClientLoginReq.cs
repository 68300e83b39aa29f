/*
 * Login request body, id 101: a 16-byte name, version and user id, 21 bytes packed.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientLoginReq
{
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public byte[] client_name;
    public uint client_version;
    public byte user_id;
}
