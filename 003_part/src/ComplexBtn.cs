using System;
using UnityEngine;

/// <summary>
/// A clickable sprite button. The engine calls OnMouseUpAsButton when it is clicked; the listeners
/// run only while the button is able.
/// </summary>
public class ComplexBtn : MonoBehaviour
{
    public GameObject btn_obj;

    private Action m_listeners;
    private bool m_isAble = true;

    public void AddListener(Action listener)
    {
        m_listeners += listener;
    }

    public void SetIsAble(bool isAble)
    {
        m_isAble = isAble;
    }

    void OnMouseUpAsButton()
    {
        if (m_isAble && m_listeners != null)
            m_listeners();
    }
}
