/*
 * Writes one error line to standard error, prefixed with the local time to the millisecond
 * (HH:mm:ss.fff).
 */
using System;

namespace SelvaVelLog
{
    /// <summary>
    /// 写控制台
    /// </summary>
    public static class Shell
    {
        public static void LogError(string text)
        {
            Console.Error.WriteLine("{0:HH:mm:ss.fff} {1}", DateTime.Now, text);
        }
    }
}
