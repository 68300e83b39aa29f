// The example host of the control-room UI: it does the engine's part. It builds the scene (MainUI
// with the server's address, a row per robot, the referee panel and every widget) by adding the
// scripts and filling their public fields with new child objects, as loading a scene does; it keeps
// the panels that the UI opens by path as assets; then it runs frames: Awake and Start for new
// scripts, Update for the started ones. It shows the scene by printing the texts that are visible.
// Usage: ServerUIHost [server ip] [port] [step ...]; once the UI has logged in, one step a second:
// a button to click, named by its object or by the end of its path (Robots/R3/btn_kill,
// ConfirmWidget/btn_ok), or "wait". After each step the texts that changed are printed.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

class Program
{
    const float FrameTime = 0.02f;
    static HashSet<GameObject> m_assets = new HashSet<GameObject>();
    static HashSet<MonoBehaviour> m_started = new HashSet<MonoBehaviour>();
    static Dictionary<TextMeshPro, string> m_shown = new Dictionary<TextMeshPro, string>();
    static Dictionary<Type, Dictionary<string, MethodInfo>> m_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

    static int Main(string[] args)
    {
        GameObject root = new GameObject("MainUI");
        MainUI main = (MainUI)root.AddComponent(typeof(MainUI));
        main.serverIP = args.Length > 0 ? args[0] : "127.0.0.1";
        main.serverPort = args.Length > 1 ? int.Parse(args[1]) : 15862;
        BuildScene(root);

        DataManager data = DataManager.Instance;
        if (!RunUntil(() => data.LoginStatus == 1 && data.progress != 0, 5))
        {
            Console.WriteLine("UI: no login to " + main.serverIP + ":" + main.serverPort);
            Quit();
            return 1;
        }
        RunUntil(() => false, 0.5f);
        Show(data);
        for (int i = 2; i < args.Length; i++)
        {
            if (args[i] != "wait")
            {
                Console.WriteLine("UI: click " + args[i]);
                Click(args[i]);
            }
            RunUntil(() => false, 1);
            Show(data);
        }
        Quit();
        return 0;
    }

    /// <summary>
    /// What the scene holds: the robot rows, the referee panel, the widgets, and the panels opened by path.
    /// </summary>
    static void BuildScene(GameObject root)
    {
        Color blue = new Color(0, 0, 1, 1);
        GameObject hpItem = Asset(typeof(RobotChangeHPDataItem));
        GameObject power = Asset(typeof(PowerSubPanel));
        Add(power, "PowerPlot", typeof(PowerPlot));
        Resources.assets["Prefabs/PowerSubPanel/PowerSubpanel"] = power;
        Resources.assets["Prefabs/ConfirmPanel"] = Asset(typeof(ConfirmWidget));
        Resources.assets["Prefabs/WarningWidget"] = Asset(typeof(WarningWidget), "btn_robots", 9);
        Resources.assets["Prefabs/RobotExceptionWidget/ExceptionPanel"] = Asset(typeof(ExceptionPanel));
        Resources.assets["Prefabs/EnvWidget/GripperPanel"] = Asset(typeof(GripperPanel), "stateArr", 5, "stateIro", 5);

        GameObject rows = Add(root, "Robots", null).gameObject;
        GameObject exceptions = Add(root, "RobotExceptions", null).gameObject;
        foreach (int id in new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111 })
        {
            string name = id < 100 ? "R" + id : "B" + (id - 100);
            Robot_Item row = (Robot_Item)Add(rows, name, typeof(Robot_Item), "color_red", Color.red, "color_blue", blue,
                "color_airplane", Color.gray, "prefPowerSubPanel", power);
            // the aerial rows' refill label and button, shown by SetRobotID on those rows only
            row.airplaneLabel.transform.parent = row.airplaneCommponent.transform;
            row.airplaneBtn.transform.parent = row.airplaneCommponent.transform;
            row.airplaneCommponent.SetActive(false);
            Add(row.gameObject, "RobotChangeHPData", typeof(RobotChangeHPData), "prefab_item", hpItem, "normal", Color.white, "highLight", Color.red);
            row.SetRobotID(id);
            RobotManager.Instance.robot_Items[id] = row;
            if (id % 100 <= 10)
                Add(exceptions, name, typeof(RobotExceptionWidget), "RobotID", id, "isRedTeam", id < 100);
        }

        GameControlWidget control = (GameControlWidget)Add(root, "GameControlWidget", typeof(GameControlWidget));
        // the middle button's own collider
        Object.Destroy(control.collider_btn.gameObject);
        control.collider_btn = control.btn_Middle.GetComponent<Collider2D>();
        SupplyPanel supply = (SupplyPanel)Add(root, "SupplyPanel", typeof(SupplyPanel), "graycolor", Color.gray, "redcolor", Color.red, "bluecolro", blue);
        for (int i = 1; i <= 4; i++)
        {
            Add(supply.gameObject, "SupplyPanelItem" + i, typeof(SupplyPanelItem), "userid", i, "parent", supply);
            Add(root, "SupplyWidget" + i, typeof(SupplyWidget), "userid", (byte)i);
        }
        Add(root, "ExchangeStation1", typeof(ExchangeStation), "userid", (byte)1);
        Add(root, "ExchangeStation2", typeof(ExchangeStation), "userid", (byte)2);
        Add(root, "GripperManager", typeof(GripperManager), "stateArr", 5);
        Add(root, "EnvWidget", typeof(EnvWidget));
        Add(root, "GainPoint", typeof(GainPoint));
        Add(root, "Performance", typeof(Performance));
        Add(root, "ExceptionWidget", typeof(ExceptionWidget));
        Add(root, "TeamExceptionWidget", typeof(TeamExceptionWidget));
        Add(root, "SentOffRobot", typeof(SentOffRobot));
        Add(root, "ErrorNotify", typeof(ErrorNotify));
        Add(root, "AddCoin", typeof(AddCoin));
        Add(root, "ServerConsole", typeof(ServerConsole));
    }

    /// <summary>
    /// Adds a script (none when type is null) on a new child of parent. Its fields named in sets
    /// (name, value pairs) get those values, an int for an array field being its length; every other
    /// public object field that is empty gets a new child holding that component (a GameObject
    /// field a bare child), each element of an array field one child. A button is clicked through
    /// the collider on its own object, which is its btn_obj, and shows a sprite.
    /// </summary>
    static Component Add(GameObject parent, string name, Type type, params object[] sets)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        if (type == null)
            return go.transform;
        Component comp = go.AddComponent(type);
        if (comp is ComplexBtn)
        {
            go.AddComponent(typeof(BoxCollider2D));
            Add(go, "sprite", typeof(SpriteRenderer));
            ((ComplexBtn)comp).btn_obj = go;
        }
        for (int i = 0; i < sets.Length; i += 2)
        {
            FieldInfo field = type.GetField((string)sets[i]);
            if (field.FieldType.IsArray && sets[i + 1] is int)
            {
                Array array = Array.CreateInstance(field.FieldType.GetElementType(), (int)sets[i + 1]);
                for (int k = 0; k < array.Length; k++)
                    array.SetValue(Add(go, field.Name + (k + 1), field.FieldType.GetElementType()), k);
                field.SetValue(comp, array);
            }
            else
                field.SetValue(comp, sets[i + 1]);
        }
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.GetValue(comp) != null)
                continue;
            if (field.FieldType == typeof(GameObject))
                field.SetValue(comp, Add(go, field.Name, null).gameObject);
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(comp, Add(go, field.Name, field.FieldType));
        }
        return comp;
    }

    /// <summary>
    /// A prefab: built like a scene object, but never run itself.
    /// </summary>
    static GameObject Asset(Type type, params object[] sets)
    {
        GameObject go = Add(null, type.Name, type, sets).gameObject;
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

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
    }

    static MonoBehaviour[] Running()
    {
        List<MonoBehaviour> list = new List<MonoBehaviour>();
        foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            if (b.isActiveAndEnabled && !IsAsset(b))
                list.Add(b);
        return list.ToArray();
    }

    /// <summary>
    /// Scripts created in a frame, also by the Start of others, get Awake and Start before their
    /// first Update; those created during Update get them at the next frame.
    /// </summary>
    static void Frame()
    {
        Time.deltaTime = FrameTime;
        MonoBehaviour[] fresh;
        while ((fresh = Array.FindAll(Running(), b => !m_started.Contains(b))).Length > 0)
        {
            foreach (MonoBehaviour b in fresh)
            {
                m_started.Add(b);
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in fresh)
                Call(b, "Start");
        }
        foreach (MonoBehaviour b in Running())
            if (m_started.Contains(b))
                Call(b, "Update");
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

    static void Quit()
    {
        foreach (MonoBehaviour b in Running())
            Call(b, "OnApplicationQuit");
    }

    /// <summary>
    /// The engine calls a script's message methods by name, public or not; an exception is logged.
    /// </summary>
    static void Call(MonoBehaviour b, string method)
    {
        Dictionary<string, MethodInfo> methods;
        if (!m_methods.TryGetValue(b.GetType(), out methods))
            m_methods[b.GetType()] = methods = new Dictionary<string, MethodInfo>();
        MethodInfo m;
        if (!methods.TryGetValue(method, out m))
            methods[method] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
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

    /// <summary>
    /// A click reaches the first button of that name or path end, and only while its collider is enabled.
    /// </summary>
    static void Click(string name)
    {
        foreach (MonoBehaviour b in Running())
        {
            if (b is ComplexBtn && ("/" + PathOf(b.transform)).EndsWith("/" + name))
            {
                Collider2D collider = b.GetComponent<Collider2D>();
                if (collider != null && collider.enabled)
                    Call(b, "OnMouseUpAsButton");
                else
                    Console.WriteLine("UI: " + name + " takes no click");
                return;
            }
        }
        Console.WriteLine("UI: no button " + name);
    }

    /// <summary>
    /// The progress, then each visible text that changed since the last time, by its path.
    /// </summary>
    static void Show(DataManager data)
    {
        GameControlWidget control = Object.FindObjectsOfType<GameControlWidget>()[0];
        Console.WriteLine("UI: progress " + data.progress + (data.isPaused ? " paused" : "") + ", middle button " + control.text_MiddlePro.text + ", pass time " + data.passTime);
        Dictionary<TextMeshPro, string> shown = new Dictionary<TextMeshPro, string>();
        foreach (MonoBehaviour b in Running())
        {
            TextMeshPro text = b as TextMeshPro;
            if (text == null)
                continue;
            shown[text] = text.text;
            string old;
            if (!m_shown.TryGetValue(text, out old) || old != text.text)
                Console.WriteLine("UI: " + PathOf(text.transform) + ": " + text.text);
        }
        m_shown = shown;
    }
}
