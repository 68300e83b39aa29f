using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the items added to it.
/// </summary>
public class SpriteGrid : MonoBehaviour
{
    private List<GameObject> m_items = new List<GameObject>();

    public void AddItem(GameObject item)
    {
        m_items.Add(item);
    }
}
