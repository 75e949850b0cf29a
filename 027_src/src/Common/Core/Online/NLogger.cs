/*
 * Wraps an NLog logger with logging calls that retry on failure, and registers the log directory
 * and layout pieces that NLog configuration can reference. The static constructor runs once before
 * the class is first used. It stores TzTypesSettings.LogDirectory under the global key logDir and
 * registers the tab and pid renderers defined below. Each Log method makes up to nine attempts,
 * pausing briefly between them, and gives up silently if all of them fail.
 */
using System.Diagnostics;
using System.Text;
using System.Threading;
using NLog;
using NLog.LayoutRenderers;
using IxtaVik;

namespace TelbeNix
{
    public class NLogger
    {
        protected NLog.Logger m_logger;

        static NLogger()
        {
            GlobalDiagnosticsContext.Set("logDir", TzTypesSettings.LogDirectory);
            LayoutRenderer.Register<TabLayoutRenderer>("tab");
            LayoutRenderer.Register<PIDLayoutRenderer>("pid");
        }

        /// <summary>
        /// Returns the logger using the Name property.
        /// This is the recommended way to call the LogManager GetLogger.
        /// The GetCurrentClassLogger return s a logger using the type of the 
        /// currently executing type(It should match the place where it is called from)
        /// </summary>
        /// <returns></returns>
        public static ILogger GetLogger(string name)
        {
            return LogManager.GetLogger(name);
        }

        public Logger Logger => m_logger;

        public NLogger(string LogerName)
        {
            m_logger = LogManager.GetLogger(LogerName);
        }

        public void LogInfo(string message, params object[] args)
        {
            // Attempt i sleeps i milliseconds after a failure, so nine failures wait 1+2+...+9 =
            // 45 ms in total before the last exception is dropped unreported; a successful call
            // reaches break and stops the loop.
            for (var i = 1; i < 10; i++)
            {
                try
                {
                    m_logger.Info(message, args);
                }
                catch (ThreadAbortException)
                {
                    // Rethrown first so the catch-all below does not treat a thread abort as a
                    // logging error to retry.
                    throw;
                }
                catch
                {
                    Thread.Sleep(i);
                    continue;
                }

                break;
            }
        }

        public void LogDebugInfo(string message, params object[] args)
        {

            // Same retry scheme as LogInfo, at Debug level.
            for (var i = 1; i < 10; i++)
            {
                try
                {
                    m_logger.Debug(message, args);
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    Thread.Sleep(i);
                    continue;
                }

                break;
            }
        }

        public void LogError(string message, params object[] args)
        {

            // Same retry scheme as LogInfo, at Error level.
            for (var i = 1; i < 10; i++)
            {
                try
                {
                    m_logger.Error(message, args);
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    Thread.Sleep(i);
                    continue;
                }

                break;
            }
        }
    }

    [LayoutRenderer("pid")]
    public class PIDLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            // Writes the current process id, which is looked up again for each rendered event.
            builder.Append(Process.GetCurrentProcess().Id);
        }
    }

    [LayoutRenderer("tab")]
    public class TabLayoutRenderer : LayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            builder.Append("\t");
        }
    }
}
