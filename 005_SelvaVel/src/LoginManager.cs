/// <summary>
/// Lazily created singleton login-service object whose Start, Update and OnDestroy hooks do
/// nothing; the private constructor forces all access through Instance.
/// </summary>
public class LoginManager : LoginServiceObject
{
    private static LoginManager m_instance = null;
    public static LoginManager Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new LoginManager();
            }
            return m_instance;
        }
    }

    private LoginManager()
    { }

    public override void Start()
    { }

    public override void OnDestroy()
    { }

    public override void Update()
    { }
}
