/*
 * Match phase codes compared against DataManager.progress. Airport boards follow energy and robot
 * state only in FREEZE (4) and BATTLE (5); in every other phase their lit count is set to the
 * whole board.
 */
namespace Light2020
{
    /**
     * 比赛进程类型
     */
    public class GameProgressType
    {
        public const int FREE = 1;                      // 自由模式
        public const int PREPARE = 2;                   // 比赛准备 
        public const int SELFCHECK = 3;                 // 自检
        public const int FREEZE = 4;                    // 比赛冻结
        public const int BATTLE = 5;                    // 比赛过程中
        public const int BATTLE_VALIDATE = 6;           // 比赛验证：等待裁判确认，如果裁判确认不了，自动切换
        public const int BATTLE_CONFIRM = 7;            // 比赛验证结果，可以选择保存还是放弃
        public const int PAUSE = 8;
    }
}
