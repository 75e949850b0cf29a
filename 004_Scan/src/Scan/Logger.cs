using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.Targets;

namespace BelviTor
{
    #region running start
    /// <summary>
    /// This is the external most interface that aggregates all kinds of
    /// logging information and output. Logging is being handled by NLog.
    /// The configuration is read from NLog.TordaVo.config in the base directory,
    /// or else from NLog.config in the base directory.
    /// </summary>
    public static class Logger
    {
        static Logger()
        {
            string nlogPath = AppDomain.CurrentDomain.BaseDirectory;
            string dataPath = Environment.UserInteractive
                ? Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                : Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            NLog.GlobalDiagnosticsContext.Set("logDir", System.IO.Path.Combine(dataPath, "Obbenix Solutions AG\\OBBENIX\\Log"));
            LayoutRenderer.Register("tab", typeof(TabLayoutRenderer));
            LayoutRenderer.Register("pid", typeof(PIDLayoutRenderer));

            LogLevel level = LogLevel.Info;

            LoggingConfiguration config;
            const string loggerName = "TordaVo";
            string nlogPathCfg = Path.Combine(nlogPath, $"NLog.{loggerName}.config");
            if (File.Exists(nlogPathCfg))
            {
                config = new XmlLoggingConfiguration(nlogPathCfg, true);
            }
            else
            {
                config = new XmlLoggingConfiguration(Path.Combine(nlogPath, $"NLog.config"), true);
                config.LoggingRules.Clear();
                Target target = config.FindTargetByName(loggerName);
                config.LoggingRules.Add(new LoggingRule("*", level, target));
            }

            string consoleTargetName = "console";
            var consoleTarget = config.FindTargetByName(consoleTargetName);
            if (consoleTarget == null)
            {
                consoleTarget = new ColoredConsoleTarget(consoleTargetName);
                config.AddTarget("console", consoleTarget);
                config.LoggingRules.Add(new LoggingRule("*", level, consoleTarget));
            }

            LogManager.Configuration = config;
            _logger = LogManager.GetLogger(loggerName);
        }

        /// <summary>
        /// Logs exception stack trace and exception message plus adds a message with the
        /// given parameters if given.
        /// </summary>
        /// <param name="message">Message to be logged that gives further information on why the exception might have occured</param>
        /// <param name="exception">Exception that is to be logged</param>
        /// <param name="args">Parameters used for the message construction, i.e. string formatting</param>
        public static void LogException(Exception exception, string message = null, params object[] args)
        {
            try
            {
                exception = exception.GetBaseException();
                string outputMessage = exception.Message;
                Console.ForegroundColor = ConsoleColor.Red;
                StringBuilder outputStack = new StringBuilder(outputMessage);
                if (!String.IsNullOrEmpty(exception.StackTrace))
                {
                    outputStack.Append(String.Format("{0}STACKTRACE:{0}{1}", Environment.NewLine, exception.StackTrace));
                }

                string logLocation = "[NULL]";

                try
                {
                    MethodBase method = new StackFrame(1).GetMethod();
                    logLocation = String.Format("[{0}.{1}]", method.DeclaringType.FullName, method.Name);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Stack trace exception: {0}", e.Message);
                    logLocation = "[NULL]";
                }

                outputMessage = String.Format("{0}\t{1}{3}MESSAGE: {2}{3}", logLocation, exception.GetType().Name, outputStack, Environment.NewLine);
                if (!String.IsNullOrEmpty(message))
                { 
                    outputMessage += message;
                }
                LogError(outputMessage, args);
            }
            catch (Exception e)
            {
                Console.WriteLine("LogException exception: {0}", e.Message);
            }
        }

        /// <summary>
        /// Log message at info level in the logger logfile under NLog.config
        /// </summary>
        /// <param name="message">Message to be logged</param>
        /// /// <param name="args">Parameters used for the message construction, i.e. string formatting</param>
        public static void LogInfo(string message = null, params object[] args)
        {
            if (message == null) {
                message = String.Empty;
            }
            for (int tryCount = 1; tryCount < 10; tryCount++)
            {
                try
                {
                    _logger.Info(message, args);
                    break;
                }
                catch (System.Threading.ThreadAbortException) { throw; }
                catch
                {
                    System.Threading.Thread.Sleep(tryCount);
                }
            }
        }

        /// <summary>
        /// Log message at debug level in the logger logfile under NLog.config
        /// </summary>
        /// <param name="message">Message to be logged</param>
        /// /// <param name="args">Parameters used for the message construction, i.e. string formatting</param>
        public static void LogDebugInfo(string message, params object[] args)
        {
            for (var tryCount = 1; tryCount < 10; tryCount++)
            {
                try
                {
                    _logger.Debug(message, args);
                    break;
                }
                catch (System.Threading.ThreadAbortException) { throw; }
                catch
                {
                    System.Threading.Thread.Sleep(tryCount);
                }
            }
        }

        /// <summary>
        /// Log a message at error level in the logger logfile under NLog.config
        /// </summary>
        /// <param name="message">Message that explains possible root causes for the error</param>
        /// <param name="args">Parameters used for the message construction, i.e. string formatting</param>
        public static void LogError(string message, params object[] args)
        { 
            for (var tryCount = 1; tryCount < 10; tryCount++)
            {
                try
                {
                    _logger.Error(message, args);
                    break;
                }
                catch (System.Threading.ThreadAbortException) { throw; }
                catch
                {
                    System.Threading.Thread.Sleep(tryCount);
                }
            }
        }

        private static NLog.Logger _logger;
    }

    /// <summary>
    /// Provides a tab character for output
    /// </summary>
    [LayoutRenderer("tab")]
    public class TabLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append("\t");
        }
    }

    /// <summary>
    /// Provides the PID for output
    /// </summary>
    [LayoutRenderer("pid")]
    public class PIDLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append(Process.GetCurrentProcess().Id);
        }
    }
    #endregion
}
