/*
 * Lays out a list of child GameObjects in equal slots across MaxWidth, centred on the parent's
 * local origin. AddItem, RemoveItemByIndex and RemoveItemByName change m_objList and then call
 * SetChildPostion. SetChildPostion recomputes each child's local position and sets the x scale of
 * that child's first child SpriteRenderer. RemoveAllItem destroys and clears the list without
 * recomputing positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class FixLayout : MonoBehaviour
{
    public enum Direction
    {
        Horitontal,
    }


    public enum AlignType
    {
        Center,
    }
    
    public Direction direction;
    public AlignType alignType;      

    public float MaxWidth; //最大宽度
    public float MaxHeight;
    public float space; //间隔
    private Vector3 originalScale = new Vector3(1.8f, 1f, 1f) ;
    /// <summary>
    /// Items in layout order; the removal methods destroy the GameObject as well as dropping it
    /// from this list.
    /// </summary>
    private List<GameObject> m_objList = new List<GameObject>();
   

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }


    //根据当前列表，刷新其孩子节点位置
    public void SetChildPostion()
    {
       
        if(m_objList.Count==0)
        {
            return;
        }

        Vector3[] poslist = new Vector3[m_objList.Count];

        bool isEven;//偶数
        if(m_objList.Count%2==0)
        {
            isEven = true;
        }
        else
        {
            isEven=false;
        }

        // Gives each item one slot of MaxWidth and centres the item in it, e.g. MaxWidth 6 with 3
        // items gives slots of 2 and x positions -2, 0 and 2.
        float space = (float)MaxWidth / m_objList.Count;
        if (direction == Direction.Horitontal)
        {
            if (isEven)
            {
                for (int i = 0; i < m_objList.Count; i++)
                {
                    float posX = -MaxWidth / 2 + (space / 2) + i * space;
                    poslist[i] = new Vector3(posX, 0, 0);
                }
            }
            else
            {
                for (int i = 0; i < m_objList.Count; i++)
                {
                    float posX = -MaxWidth / 2 +(space / 2) + i * space;
                    poslist[i] = new Vector3(posX, 0, 0);
                }
            }


            //Juest for 红蓝防御机器人状态UI
            Vector3 newScale = new Vector3((float)(1.5 / m_objList.Count), 1, 1);
            for (int i = 0; i < m_objList.Count; ++i)
            {            
                m_objList[i].transform.localPosition = poslist[i];
                // The sprite's x scale shrinks with the item count, e.g. 3 items give 1.5 / 3 =
                // 0.5; GetComponentInChildren must find a SpriteRenderer under every item.
                m_objList[i].GetComponentInChildren<SpriteRenderer>().transform.localScale = newScale;
                
            }
        }
    }

    public void AddItem(GameObject gameobj)
    {
        m_objList.Add(gameobj);
        SetChildPostion();
    }


    public void RemoveItemByIndex(int index)
    {
        if(m_objList.Count==0)
        {
            return;
        }

        Destroy(m_objList[index]);
        m_objList.RemoveAt(index);     
        SetChildPostion();
    }

    public void RemoveItemByName(string name)
    {
        for(int i=0;i<m_objList.Count;i++)
        {
            if(m_objList[i].name==name)
            {
                Destroy(m_objList[i]);
                m_objList.RemoveAt(i);
                break;
            }
        }
        SetChildPostion();
    
    }

    public void RemoveAllItem()
    {
        // Walks backwards so that RemoveAt does not shift the indices still to be visited;
        // positions are not recomputed afterwards.
        for (int i = m_objList.Count - 1; i >= 0; --i)
        {
            Destroy(m_objList[i]);
            m_objList.RemoveAt(i);
           
        }
    }
}
