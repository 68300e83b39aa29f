/// <summary>
/// 机器人预警
/// </summary>
public class RobotWarningNotify : GameServiceObject
{
    public float deletaTime;
    public float warningLast;
    public int warningLevel;
    public int robotID;
    public int teamID;

    public RobotWarningNotify(int robot_id, float lastTime, int level)
    {
        robotID = robot_id;
        warningLast = lastTime;
        warningLevel = level;

        //兵线预警
        if (1 <= warningLevel && warningLevel <= 3)
        {
            // Only levels 1 to 3 turn on the warning light; other levels just time out.
            PostEvent(ServiceID.Game, new LightEffectEvent(robotID,LightEffetEnum.Warning,true));
        }
    }
    public override void Start()
    {}
    public override void Update()
    {
        // Counts down by frame time. For example, a lastTime of 3 expires after about 3 seconds of
        // updates, then posts the matching removal and destroys itself. The warning light uses a
        // counter, so overlapping warnings keep it lit until each one expires.
        warningLast -= GameService.deltaTime;

        if (warningLast < 0f)
        {
            if (1 <= warningLevel && warningLevel <= 3)
            {
                PostEvent(ServiceID.Game, new LightEffectEvent(robotID,LightEffetEnum.Warning,false));
            }
            Destroy(this);
        }
    }
}
