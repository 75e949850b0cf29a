/*
 * Wraps NLog for named loggers. The static constructor runs before any instance is used: it stores
 * the log directory as a global NLog value and registers the "tab" and "pid" layout renderers.
 * Each logging method retries a failed write with short pauses and then drops the message quietly,
 * letting only thread aborts through.
 */
using System.Diagnostics;
using System.Text;
using NLog;
using NLog.LayoutRenderers;
using NLog.Conditions;
using IxtaVik;

namespace TelbeNix
{
	public class NLogger
	{
		static NLogger()
		{
			// Stored as "logDir" in NLog's global context so configuration layouts can refer to
			// it.
			GlobalDiagnosticsContext.Set("logDir", TzTypesSettings.LogDirectory);
			LayoutRenderer.Register<TabLayoutRenderer>("tab");
			LayoutRenderer.Register<PIDLayoutRenderer>("pid");
		}

		public static ILogger GetLogger(string name)
		{
			return LogManager.GetLogger(name);
		}

		protected Logger m_logger;
		public Logger Logger
		{
			get
			{
				return m_logger;
			}
		}

		public NLogger(string LogerName)
		{
			m_logger = LogManager.GetLogger(LogerName);
		}

		public void LogInfo(string message, params object[] args)
		{
			// i runs from 1 to 9, so there are at most nine attempts with pauses of 1 to 9 ms; if
			// all fail, the message is lost without an error.
			for(int i = 1; i < 10; i++)
			{
				try
				{
					m_logger.Info(message, args);
					break;
				}
				catch(System.Threading.ThreadAbortException) { throw; }
				catch {}
				System.Threading.Thread.Sleep(i);
			}
		}

		public void LogDebugInfo(string message, params object[] args)
		{
			for(int i = 1; i < 10; i++)
			{
				try
				{
					m_logger.Debug(message, args);
					break;
				}
				catch(System.Threading.ThreadAbortException) { throw; }
				catch {}
				System.Threading.Thread.Sleep(i);
			}
		}

		public void LogError(string message, params object[] args)
		{
			for(int i = 1; i < 10; i++)
			{
				try
				{
					m_logger.Error(message, args);
					break;
				}
				catch(System.Threading.ThreadAbortException) { throw; }
				catch{}
				System.Threading.Thread.Sleep(i);
			}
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

	[LayoutRenderer("pid")]
	public class PIDLayoutRenderer : LayoutRenderer
	{
		protected override void Append(StringBuilder builder, LogEventInfo logEvent)
		{
			// The process id is looked up again each time an event is rendered.
			builder.Append(Process.GetCurrentProcess().Id);
		}
	}
}
