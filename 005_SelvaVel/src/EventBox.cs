/// <summary>
/// Plain data holders that pair a time with either a bullet count or a state string.
/// </summary>
public class BulletEventBox
{
    public int time;
    public int bulletNum;

    public BulletEventBox()
    {
    }
}

public class ElevatorEventBox
{
    public int time;
    public string state;

    public ElevatorEventBox()
    {
    }
}
