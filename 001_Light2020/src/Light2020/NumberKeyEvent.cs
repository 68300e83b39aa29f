/*
 * Event carrying a number key's value and whether it is pressed.
 */
namespace Light2020
{
    public class NumberKeyEvent : BaseEvent
    {
        public bool isPressed;
        public int number;
        public NumberKeyEvent() : base(EventDef.NumberKey)
        {

        }
    }
}
