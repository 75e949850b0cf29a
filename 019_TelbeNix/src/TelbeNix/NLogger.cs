/*
 * Wraps an NLog logger so that writing a log entry never throws. Its static constructor runs
 * before the first instance or GetLogger call: it publishes the log directory to NLog's global
 * diagnostics context and registers the "tab" and "pid" layout renderers. Each Log method retries
 * a failed write, rethrows only a thread abort, and after the last failed try drops the message
 * without reporting it.
 */
using System.Threading;
using NLog;
using NLog.LayoutRenderers;

namespace TelbeNix
{
	public class NLogger
	{
		static NLogger()
		{
			// Layouts can read this value as ${gdc:logDir}, so it has to be set before any logger
			// writes.
			GlobalDiagnosticsContext.Set("logDir", IxtaVik.TzTypesSettings.LogDirectory);
			LayoutRenderer.Register<TabLayoutRenderer>("tab");
			LayoutRenderer.Register<PIDLayoutRenderer>("pid");
		}

		static public NLog.ILogger GetLogger(string name)
		{
			return NLog.LogManager.GetLogger(name);
		}


		public NLog.Logger Logger
		{
			get
			{
				return m_logger;
			}
		}

		public NLogger(string LogerName)
		{
			m_logger = NLog.LogManager.GetLogger(LogerName);
		}

		public void LogInfo(string message, params object[] args)
		{
			// Up to nine tries, with a sleep of i ms after each failure (1, 2, … 9), so a write
			// that keeps failing costs about 45 ms in all.
			for (int i = 1; i < 10; i++)
			{
				try
				{
					m_logger.Info(message, args);
				}
				catch (ThreadAbortException)
				{
					// Rethrown so that aborting the thread ends it instead of counting as a failed
					// write to retry.
					throw;
				}
				catch
				{
					Thread.Sleep(i);
					continue;
				}
				// Reached only after a write succeeds, so the loop stops retrying.
				break;
			}
		}

		public void LogDebugInfo(string message, params object[] args)
		{
			for (int i = 1; i < 10; i++)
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
			for (int i = 1; i < 10; i++)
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

		protected NLog.Logger m_logger;
	}

	#region Layout renderers

	[LayoutRenderer("pid")]
	public class PIDLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, LogEventInfo logEvent)
		{
			// Writes the current process id into each log line that uses ${pid}.
			builder.Append(System.Diagnostics.Process.GetCurrentProcess().Id);
		}
	}

	[LayoutRenderer("tab")]
	public class TabLayoutRenderer : LayoutRenderer
	{
		protected override void Append(System.Text.StringBuilder builder, LogEventInfo logEvent)
		{
			builder.Append("\t");
		}
	}

	#endregion

}
