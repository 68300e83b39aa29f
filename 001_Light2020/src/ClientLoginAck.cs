/*
 * Login reply, id 102, whose result GameManager compares with ClientLoginResult values.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class ClientLoginAck
{
    public uint result;
}
