/*
 * Static logging hub. Init stores two optional callbacks and a debug flag shared by all callers.
 * LogMessage forwards only in debug mode, while LogException forwards to both callbacks. Before
 * Init, or with null handlers, calls do nothing.
 */
using LORRADEX;
namespace ATM;

using System;

public class Logger
{
    private static Action<string, string> LogHandler;

    private static Action<string, Exception> LogExceptionHandler;

    public static bool IsDebugMode { get; private set; }

    public static void Init(Action<string, string> logHandler = null, Action<string, Exception> logExceptionHandler = null, bool isDebugMode = false)
    {
        LogHandler = logHandler;
        LogExceptionHandler = logExceptionHandler;
        IsDebugMode = isDebugMode;
    }

    public static void LogMessage(string source, string message)
    {
        if (IsDebugMode)
        {
            LogHandler?.Invoke(source, message);
        }
    }

    public static void LogException(string source, Exception ex)
    {
        // Unlike LogMessage, this ignores IsDebugMode.
        LogHandler?.Invoke(source, "Exception: " + ex.Message);
        LogExceptionHandler?.Invoke(source, ex);
    }
}
