/// <summary>
/// Holds one field device's user ID, robot ID, current and total hit points, online flag, status
/// and error code; the constructor sets only the user ID.
/// </summary>
public class FirePointEnv : GameServiceObject
{
    private DataManager m_data = DataManager.Instance;
    public int userID;//功能机关ID
    public int currentHP; //模块当前血量
    public int totalHP; //模块总血量
    public byte online;//是否在线
    public int status; //模块状态
    public ushort errorCode;//错误码
    public byte robotid;
    public FirePointEnv(int _userID)
    {
        userID = _userID;
    }
}
