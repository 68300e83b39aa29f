/*
 * Event carrying a progress code and a pause flag, tagged GameProgressNotify.
 */
namespace Light2020
{
    public class GameProgressNotify : BaseEvent
    {
        public int curProgress;
        public bool isPause;
        public GameProgressNotify() : base(EventDef.GameProgressNotify)
        {

        }
    }
}
