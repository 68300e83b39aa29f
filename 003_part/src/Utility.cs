using System.Diagnostics;

public class Utility
{
    /// <summary>
    /// Logged in to the server.
    /// </summary>
    public static bool IsConnectServer()
    {
        return DataManager.Instance.LoginStatus == 1;
    }

    /// <summary>
    /// Ends every process of that name on this machine.
    /// </summary>
    public static void KillProcess(string name)
    {
        foreach (Process process in Process.GetProcessesByName(name))
            process.Kill();
    }
}
