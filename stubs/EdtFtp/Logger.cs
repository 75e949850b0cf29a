// Stand-in for edtFTPnet's logger (IxtaVik.Util.Debug.Logger/Level): only the members the 030 IxtaVik.Ftp
// files call; hands the messages on to NLog.
using System;

namespace IxtaVik.Util.Debug
{
	public enum Level
	{
		OFF,
		FATAL,
		ERROR,
		WARN,
		INFO,
		DEBUG,
		ALL
	}

	public class Logger
	{
		private readonly NLog.Logger log;

		private Logger(string name)
		{
			log = NLog.LogManager.GetLogger(name);
		}

		public static Logger GetLogger(string name)
		{
			return new Logger(name);
		}

		public static Logger GetLogger(Type type)
		{
			return new Logger(type.FullName);
		}

		public bool DebugEnabled
		{
			get { return log.IsDebugEnabled; }
		}

		public void Log(Level level, string message, params object[] args)
		{
			log.Log(ToNLog(level), message, args);
		}

		public void Debug(string message, params object[] args)
		{
			log.Debug(message, args);
		}

		public void Warn(string message)
		{
			log.Warn(message);
		}

		public void Warn(string message, Exception ex)
		{
			log.Warn(ex, message);
		}

		public void Error(string message, Exception ex)
		{
			log.Error(ex, message);
		}

		public void Error(Exception ex)
		{
			log.Error(ex);
		}

		private static NLog.LogLevel ToNLog(Level level)
		{
			switch (level)
			{
				case Level.FATAL: return NLog.LogLevel.Fatal;
				case Level.ERROR: return NLog.LogLevel.Error;
				case Level.WARN: return NLog.LogLevel.Warn;
				case Level.INFO: return NLog.LogLevel.Info;
				case Level.OFF: return NLog.LogLevel.Off;
				default: return NLog.LogLevel.Debug;
			}
		}
	}
}
