/*
 * Writes colored, time-stamped log lines to the console. Each Log method formats its text; Write
 * then sets the color, prints and resets it under one lock, so lines from different threads don't
 * pick up each other's colors. CreateConsole calls the Win32 AllocConsole. SetConsole switches
 * output to UTF-8 and ignores the IOException raised when no console is attached.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// 日志: 带时间写到控制台; 窗口程序没有控制台, 启动时用CreateConsole开一个
/// </summary>
public static class Shell
{
    private static object m_lock = new object();

    [DllImport("kernel32.dll")]
    private static extern bool AllocConsole();

    /// <summary>
    /// 给窗口程序开一个控制台窗口(已有控制台时不变)
    /// </summary>
    public static void CreateConsole()
    {
        AllocConsole();
    }

    /// <summary>
    /// 控制台用UTF-8输出中文; 没有控制台时日志不显示
    /// </summary>
    public static void SetConsole()
    {
        try
        {
            Console.OutputEncoding = Encoding.UTF8;
        }
        catch (IOException)
        {
        }
    }

    public static void LogInfo(string format, params object[] args)
    {
        Write(ConsoleColor.Gray, Format(format, args));
    }

    public static void LogSuc(string format, params object[] args)
    {
        Write(ConsoleColor.Green, Format(format, args));
    }

    public static void LogError(string format, params object[] args)
    {
        Write(ConsoleColor.Red, Format(format, args));
    }

    /// <summary>
    /// 没有参数时原样输出(异常信息等文本里可能有花括号)
    /// </summary>
    static string Format(string format, object[] args)
    {
        if (args == null || args.Length == 0)
            return format;
        // When arguments are given, a literal brace in format must be doubled, or string.Format
        // throws FormatException.
        return string.Format(format, args);
    }

    static void Write(ConsoleColor color, string text)
    {
        lock (m_lock)
        {
            Console.ForegroundColor = color;
            // Uses local time to the millisecond, for example "14:03:07.125 text".
            Console.WriteLine("{0:HH:mm:ss.fff} {1}", DateTime.Now, text);
            Console.ResetColor();
        }
    }
}
