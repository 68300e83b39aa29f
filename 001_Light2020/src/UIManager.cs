/*
 * A lazily created UI-side singleton whose only work is creating an event notifier bound to the UI
 * service id.
 */
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;

public class UIManager
{
    private static UIManager m_instance;
    public static UIManager Instance
    {
        get
        {
            if(m_instance == null) m_instance = new UIManager();
            return m_instance;
        }
    }

    INotifier m_notifier;

    private UIManager()
    {
        m_notifier = new EventNotifier(ServiceID.UI);
    }
}
