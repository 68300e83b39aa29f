/*
 * Fieldless packet class registered in ProtoDef as protocol id 132.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class GameFinish
{
}
