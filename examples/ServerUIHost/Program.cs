// The example host of the control-room UI: it does the engine's part. It builds a scene (the
// referee panel, the coin and console widgets and the first supply station under MainUI) by adding the scripts and filling their
// public fields with new child objects, as loading a scene does; it keeps the panels that the UI
// opens by path as assets; it connects the UI to the server (TCP, as the server UI, user 60); then it
// runs frames: Awake and Start for new scripts, Update for all, then the UI's message loop.
// Usage: ServerUIHost [server ip] [port] [button ...]; each button named (a field name such as
// btn_Middle or reloadBullets, or btn_ok of an open confirmation) is clicked once the UI has logged in, one a second.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

class Program
{
    const float FrameTime = 0.02f;
    static HashSet<GameObject> m_assets = new HashSet<GameObject>();
    static HashSet<MonoBehaviour> m_started = new HashSet<MonoBehaviour>();

    static int Main(string[] args)
    {
        string ip = args.Length > 0 ? args[0] : "127.0.0.1";
        int port = args.Length > 1 ? int.Parse(args[1]) : 15862;

        GameObject root = new GameObject("MainUI");
        root.AddComponent(typeof(MainUI));
        GameControlWidget control = (GameControlWidget)Add(root, "GameControlWidget", typeof(GameControlWidget));
        Add(root, "AddCoin", typeof(AddCoin));
        Add(root, "ServerConsole", typeof(ServerConsole));
        // the red team's first supply station, as its scene sets it
        ((SupplyWidget)Add(root, "SupplyWidget", typeof(SupplyWidget))).Init(1);
        Resources.assets["Prefabs/ConfirmPanel"] = Asset(typeof(ConfirmWidget));
        Resources.assets["Prefabs/WarningWidget"] = Asset(typeof(WarningWidget));

        DataManager data = DataManager.Instance;
        NettyClient.RunTCPClient(ip, port);
        if (!RunUntil(() => data.LoginStatus == 1 && data.progress != 0, 5))
        {
            Console.WriteLine("UI: no login to " + ip + ":" + port);
            NettyClient.Stop();
            return 1;
        }
        RunUntil(() => false, 0.1f);
        Show(data, control);
        for (int i = 2; i < args.Length; i++)
        {
            Console.WriteLine("UI: click " + args[i]);
            Click(args[i]);
            RunUntil(() => false, 1);
            Show(data, control);
        }
        NettyClient.Stop();
        return 0;
    }

    static void Show(DataManager data, GameControlWidget control)
    {
        Console.WriteLine("UI: progress " + data.progress + (data.isPaused ? " paused" : "") + ", middle button " + control.text_MiddlePro.text + ", pass time " + data.passTime);
    }

    /// <summary>
    /// Adds a script on a new child of parent, and fills each of its public object fields that is
    /// empty with a new child holding that component (a GameObject field gets a bare child).
    /// </summary>
    static Component Add(GameObject parent, string name, Type type)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        Component comp = go.AddComponent(type);
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.GetValue(comp) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = go.transform;
                field.SetValue(comp, child);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(comp, Add(go, field.Name, field.FieldType));
        }
        return comp;
    }

    /// <summary>
    /// A prefab: built like a scene object, but never run itself.
    /// </summary>
    static GameObject Asset(Type type)
    {
        GameObject go = Add(null, type.Name, type).gameObject;
        m_assets.Add(go);
        return go;
    }

    static bool IsAsset(Component comp)
    {
        Transform t = comp.transform;
        while (t.parent != null)
            t = t.parent;
        return m_assets.Contains(t.gameObject);
    }

    static MonoBehaviour[] Running()
    {
        List<MonoBehaviour> list = new List<MonoBehaviour>();
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            if (b.isActiveAndEnabled && !IsAsset(b))
                list.Add(b);
        return list.ToArray();
    }

    static void Frame()
    {
        Time.deltaTime = FrameTime;
        List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        foreach (MonoBehaviour b in Running())
            if (m_started.Add(b))
                fresh.Add(b);
        foreach (MonoBehaviour b in fresh)
            Call(b, "Awake");
        foreach (MonoBehaviour b in fresh)
            Call(b, "Start");
        foreach (MonoBehaviour b in Running())
            Call(b, "Update");
        ThreadPool.MainLoop.RunInMainThread();
    }

    static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Frame();
            if (done())
                return true;
            Thread.Sleep((int)(FrameTime * 1000));
        }
        return false;
    }

    /// <summary>
    /// The engine calls a script's message methods by name, public or not; an exception is logged.
    /// </summary>
    static void Call(MonoBehaviour b, string method)
    {
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null)
            return;
        try
        {
            m.Invoke(b, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log(e.InnerException);
        }
    }

    static void Click(string name)
    {
        foreach (MonoBehaviour b in Running())
        {
            if (b is ComplexBtn && b.gameObject.name == name)
            {
                Call(b, "OnMouseUpAsButton");
                return;
            }
        }
        Console.WriteLine("UI: no button " + name);
    }
}
