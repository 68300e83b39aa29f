using UnityEngine;
using TMPro;

/// <summary>
/// The confirmation panel of UIWidgetFactory.ConfirmOrder: OK sends the order, either button closes it.
/// </summary>
public class ConfirmWidget : MonoBehaviour
{
    public TextMeshPro text;
    public ComplexBtn btn_ok;
    public ComplexBtn btn_cancel;

    private string m_order;

    void Start()
    {
        btn_ok.AddListener(OnOk);
        btn_cancel.AddListener(OnCancel);
    }

    public void Init(string message, string order)
    {
        text.text = message;
        m_order = order;
    }

    void OnOk()
    {
        GMWidget.SendGMComment(m_order);
        Destroy(gameObject);
    }

    void OnCancel()
    {
        Destroy(gameObject);
    }
}
