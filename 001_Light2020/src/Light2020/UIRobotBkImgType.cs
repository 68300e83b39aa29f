/*
 * Robot background styles 1 to 3: not joined, joined and alive, or joined but dead.
 */
namespace Light2020
{
    /**
     * 机器人UI状态图样式
     */
    public class UIRobotBkImgType
    {
        public const int uiRbNoJoin = 1;    // 没有加入比赛
        public const int uiRbSurvivalJoin = 2;      // 加入比赛且存活状态
        public const int uiRbDeadJoin = 3;          // 加入比赛但处于死亡状态
    }

}
