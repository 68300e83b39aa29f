// Stand-in for WSClientRM.exe, an outside program that the log viewer (006) starts hidden when its
// window loads and kills at its next start; it is not part of this project. This stand-in only
// runs until it is killed, so that the viewer starts as it does where the real program is installed.
using System.Threading;

public static class Program
{
    public static void Main()
    {
        Thread.Sleep(Timeout.Infinite);
    }
}
