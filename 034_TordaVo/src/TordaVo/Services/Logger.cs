/*
 * Each message goes to an NLog logger named Scan and is also kept in an in-memory buffer that
 * callers read back through Log. LoggerFactory hands out one Logger per file path, with null
 * mapped to the empty string, so later calls with the same path share one buffer.
 */
using System;
using System.Text;
using System.Collections.Concurrent;

namespace TordaVo.Core.Services
{
	public interface ILogger
	{
		void Info(string info);
		void ErrorException(string info, Exception ex);
	}

	public class Logger : ILogger
	{
		private readonly NLog.ILogger _logger;
		private readonly StringBuilder _sb = new StringBuilder();
		private readonly int _logIndex;

		/// <summary>
		/// Goes through the factory, so it returns the buffer of the cached Logger for that path
		/// rather than a fresh empty one.
		/// </summary>
		public static string GetLog(string filePath = null)
		{
			return LoggerFactory.CreateLogger(filePath).Log;
		}
		
		internal Logger(NLog.ILogger logger, int logIndex)
		{
			_logger = logger;
			_logIndex = logIndex;
		}

		public string Log
		{
			get
			{
				lock (_logger)
				{
					return _sb.ToString();
				}
			}
		}

		public void Clear()
		{
			lock (_logger)
			{
				_sb.Clear();
			}
		}

		public void Info(string info)
		{
			lock (_logger)
			{
				_sb.AppendLine(info);
				_logger.Info($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {_logIndex} {info}");
			}
		}

		public void ErrorException(string info, Exception ex)
		{
			lock (_logger)
			{
				_sb.AppendLine(info);
				_sb.AppendLine("Exception: " + ex.Message);
				_sb.AppendLine("StackTrace: " + ex.StackTrace);
				// The NLog entry carries only the exception; the info text reaches the buffer
				// alone.
				_logger.Error(ex);
			}
		}
	}

	public class LoggerFactory
	{
		private static ConcurrentDictionary<string, Logger> _loggers = new ConcurrentDictionary<string, Logger>();

		private static int INDEX = 1000;

		public static Logger CreateLogger(string filePath = null)
		{
			return _loggers.GetOrAdd(filePath ?? string.Empty, new Logger(NLog.LogManager.GetLogger("Scan"), INDEX++)); 
		}
	}
}
