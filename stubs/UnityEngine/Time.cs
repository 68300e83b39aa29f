// Stand-in for the game engine (UnityEngine.Time, Mathf, Debug, HideInInspector): only the members
// the control-room scripts call. deltaTime is set by the example host before each frame.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds since the last frame.
        /// </summary>
        public static float deltaTime { get; set; }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return System.Math.Abs(value);
        }

        /// <summary>
        /// Halves go to the even number, as the engine's does.
        /// </summary>
        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Hides a field in the editor; nothing here reads it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute
    {
    }
}
