/*
 * Shows one row of the HP-change breakdown: a label, a bar and the size of that category's
 * contribution. Init sets the label, hides the number and collapses the bar. Each frame
 * UpdateValue reads the robot's RTSHpChangeVal. Only when the total "all" differs from the cached
 * one does it pick the field named by the label, scale the bar by that field's share of the total,
 * and show its absolute value. The robot is taken from the grandparent, which matches a row
 * instantiated under RobotChangeHPData, itself a child of Robot_Item.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class RobotChangeHPDataItem : MonoBehaviour
{
    public SpriteRenderer value_sprite;
    public TextMeshPro value_number;
    public TextMeshPro label;
    private Robot_Item robot;
    /// <summary>
    /// Signed contribution of this row's category. Only its magnitude is displayed or used for the
    /// bar.
    /// </summary>
    private int m_value;
    /// <summary>
    /// Last total seen. It starts at 0, so nothing is computed until the total becomes nonzero.
    /// </summary>
    private int all;
    private DataManager m_data;
    private static Dictionary<string,int> bw;
    // Use this for initialization
    void Start ()
    {
        m_data = DataManager.Instance;

    }
	
	// Update is called once per frame
	void Update ()
    {
        UpdateValue();
    }

    public void Init(string _label)
    {
        label.text = _label;
        value_number.enabled = false;
        Vector3 temp = value_sprite.transform.localScale;
        temp.x = 0;
        value_sprite.transform.localScale = temp;

        // Grandparent lookup: the row's parent is the RobotChangeHPData object, and that object's
        // parent holds the Robot_Item.
        robot = transform.parent.parent.GetComponent<Robot_Item>();

    }

    private void UpdateValue()
    {
        // Refresh is keyed on the total alone, so this row's value is re-read only when "all"
        // changes.
        if (this.all == m_data.robots[robot.m_robotID].RTSHpChangeVal.all) { return; }
        this.all = m_data.robots[robot.m_robotID].RTSHpChangeVal.all;

        // The label must equal one of these names exactly. Any other label leaves m_value as it
        // was.
        switch(label.text)
        {
            case "ATK":
                // The "ATK" row sums the bullet, golf and missile fields.
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bybullet + m_data.robots[robot.m_robotID].RTSHpChangeVal.bygolf + m_data.robots[robot.m_robotID].RTSHpChangeVal.bymissile;
                break;
            case "OVP":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.byoverpower;
                break;
            case "OVHT":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.byoverheat;
                break;
            case "OVSP":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.byoverspeed;
                break;
            case "OFF":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bymoduleoffline;
                break;
            case "WARN":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bypunish;
                break;
            case "KILL":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bykill;
                break;
            case "COLL":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bycrash;
                break;
            case "WIFI":
                m_value = m_data.robots[robot.m_robotID].RTSHpChangeVal.bywifioffline;
                break;
        }

        UpdateValue_Sprite();
        UpdateValue_NumberPos();
    }

    private void UpdateValue_Sprite()
    {
        Vector3 temp = value_sprite.transform.localScale;

        // The bar width is the share of the absolute total. For example, all = -300 and m_value =
        // -120 give 120 / 300 = 0.4, and a zero total gives width 0 with no division.
        int max = Mathf.Abs(m_data.robots[robot.m_robotID].RTSHpChangeVal.all);
        if (max == 0 || m_data.robots[robot.m_robotID].RTSHpChangeVal.all == 0)
        {
            temp.x = 0;
        }
        else
        {
            int number = Mathf.Abs(m_value);
            temp.x =  (float)number / (float)max;
        }

        value_sprite.transform.localScale = temp;
    }

    private void UpdateValue_NumberPos()
    {
        // The number is hidden when this category contributed nothing.
        if(m_value == 0)
        {
            value_number.enabled = false;
        }
        else
        {
            value_number.enabled = true;
        }

        Vector3 pos = value_number.transform.localPosition;
        // Places the number by the bar's rendered height less 0.3 units.
        pos.y = value_sprite.bounds.size.y - 0.3f;
        value_number.transform.localPosition = pos;

        int max = Mathf.Abs(m_data.robots[robot.m_robotID].RTSHpChangeVal.all);
        int number = Mathf.Abs(m_value);
        // Shows the magnitude only, so -120 is displayed as "120".
        value_number.text = string.Empty + number;
    }

    public void SetColor(Color color)
    {
        value_sprite.color = color;
    }
}
