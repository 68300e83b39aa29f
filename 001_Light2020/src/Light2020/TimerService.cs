/*
 * Declares the Loop or Once timer mode and a parameterless TimerCallback delegate.
 */
namespace Light2020 {
    using System.Threading;

    public enum TimerStyle {
        Loop,   // 循环计时器
        Once    // 一次性计时器
    }

    public delegate void TimerCallback();
}
