/*
 * Ensures a single running instance: when the type is first initialised, its static field creates
 * a named mutex and kills this process if another process already owns it.
 */
using System.Diagnostics;
using System.Threading;

//阻止多个程序实例的创建
public class SingleProcess
{
    private Mutex m_mutex;
    public SingleProcess()
    {
        bool ret = false;
        m_mutex = new Mutex(true, "Light2020", out ret);
        if(!ret)
        {
            Process.GetCurrentProcess().Kill();
        }
    }

    public static SingleProcess singleProcess = new SingleProcess();
}
