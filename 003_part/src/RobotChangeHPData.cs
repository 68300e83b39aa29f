/*
 * Builds a column of nine HP-change rows for one robot and colours them. Start creates the rows
 * from the prefab, adds each to the grid and labels it from itemNames in index order. A death
 * notice for this panel's robot highlights the row that matches the death reason. All rows return
 * to the normal colour at start and whenever the robot's current HP changes to a positive value.
 * The robot is read from the parent's Robot_Item, so this object must sit directly under a robot
 * panel.
 */
using UnityEngine;

public class RobotChangeHPData : MonoBehaviour
{
    public GameObject prefab_item;
    private GameObject[] items_obj;
    private RobotChangeHPDataItem[] items_script;
    public SpriteGrid grid;
    private Robot_Item robot;
    public Color normal;
    public Color highLight;
    private DataManager m_data;
    /// <summary>
    /// The order of these labels sets the row index that each death reason highlights in
    /// OnRobotDeathAck, for example index 7 is "COLL" and index 0 is "ATK".
    /// </summary>
    private string[] itemNames = new string[] { "ATK", "OVP", "OVHT", "OVSP", "OFF", "WARN", "KILL", "COLL", "WIFI" };
    /// <summary>
    /// Starts at -1, so the first Update picks up the stored HP unless that HP is also -1.
    /// </summary>
    private int m_hp = -1;
    // Use this for initialization
    void Start ()
    {
        m_data = DataManager.Instance;
        robot = transform.parent.GetComponent<Robot_Item>();
        CreateItems();
        ResetColor();

        // Only death notices are registered here, and the handler ignores notices for other
        // robots.
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.RobotDeathNotify, OnRobotDeathAck);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A highlight set on death stays while HP is 0 or below, because the reset runs only for a
        // positive HP. For example, HP going from 0 to 200 after a revive clears the highlight.
        if (m_hp != m_data.robots[robot.m_robotID].curhp)
        {
            m_hp = m_data.robots[robot.m_robotID].curhp;
            if (m_hp > 0)
            {
                ResetColor();
            }
        }
	}

    private void CreateItems()
    {
        // Nine rows, one per itemNames entry, so items_script and itemNames share indexes.
        items_obj = new GameObject[9];
        items_script = new RobotChangeHPDataItem[items_obj.Length];
        for (int i = 0; i < 9; ++i)
        {
            // Passing false keeps the prefab's local transform under this object instead of its
            // world position.
            items_obj[i] = Instantiate(prefab_item, transform, false);
            items_script[i] = items_obj[i].GetComponent<RobotChangeHPDataItem>();
            grid.AddItem(items_obj[i]);
            items_script[i].Init(itemNames[i]);
        }
    }

    private void OnRobotDeathAck(RecvProtoEvent ev)
    {
        RobotDeathNotify proto = ((RobotDeathNotify)ev.proto);
        if (proto.robotid_death != robot.m_robotID) { return; } //此信息并非发给我所在的机器人

        // Reasons 1, 2 and 4 all mark the "ATK" row. Reason 7 and any unlisted reason mark
        // nothing. A highlight lasts until ResetColor runs.
        switch (proto.deathReason)
        {
            case 2:
                items_script[0].SetColor(highLight);
                break;
            case 4:
                items_script[0].SetColor(highLight);
                break;
            case 1:
                items_script[0].SetColor(highLight);
                break;
            case 3:
                items_script[7].SetColor(highLight);
                break;
            case 5:
                items_script[5].SetColor(highLight);
                break;
            case 6:
                items_script[1].SetColor(highLight);
                break;
            case 7:
                break;
            case 9:
                items_script[2].SetColor(highLight);
                break;
            case 8:
                items_script[3].SetColor(highLight);
                break;
            case 10:
                items_script[4].SetColor(highLight);
                break;
            case 11:
                items_script[8].SetColor(highLight);
                break;
            case 12:
                items_script[6].SetColor(highLight);
                break;
        }
    }

    private void OnRobotResurgence(RecvProtoEvent ev)
    {
        RobotResurgenceNotify proto = ((RobotResurgenceNotify)ev.proto);
        if (proto.robotId != robot.m_robotID) { return; } //此信息并非发给我所在的机器人

        ResetColor(); //复活后重置颜色
    }

    private void OnGameProgressNotify(GameProgressNotify ev)
    {
        ResetColor();
    }

    /// <summary>
    /// Skips empty slots, so a row whose prefab lacks the item component does not stop the others
    /// from resetting.
    /// </summary>
    private void ResetColor()
    {
        for (int i = 0; i < items_script.Length; i++)
        {
            if (items_script[i] == null) { continue; }
            items_script[i].SetColor(normal);
        }
    }
}
