/*
 * Times database-manager operations and writes a replayable SQL script of the parameters and
 * command text to a per-day log folder when an operation takes at least the threshold. StartLog
 * starts or resumes a stopwatch keyed by the manager in a shared dictionary. StopLog stops it,
 * saves a log if the elapsed milliseconds reach ms, and removes the entry. Both methods lock the
 * dictionary, and each manager's calls must pair as start then stop. Each script declares and sets
 * every parameter, then appends the command text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;

namespace IxtaVik
{
	public static class TzDBMLogger
	{
		/// <summary>
		/// The day folder name is computed once, when the class is first initialized, and stays
		/// fixed after that.
		/// </summary>
		public static string LocalLogFolderPath = Path.Combine(@"D:\ObbenixLogs", DateTime.Now.ToString("yyyyMMdd"));
		/// <summary>
		/// Threshold in milliseconds compared against the stopwatch; with 1000, a query taking 999
		/// ms is not logged but one taking 1000 ms is.
		/// </summary>
		public static double ms = 1000;
		private static Dictionary<TzDBManager, Stopwatch> htManagers;
		private static Dictionary<TzDBManager, Stopwatch> Managers
		{
			get
			{
				if (htManagers == null)
					htManagers = new Dictionary<TzDBManager, Stopwatch>();
				return htManagers;
			}
		}

		public static void StartLog(TzDBManager dbm)
		{
			lock (Managers)
			{
				// A repeated StartLog without a StopLog resumes the same stopwatch, so the elapsed
				// time accumulates across both runs.
				if (!Managers.ContainsKey(dbm))
				{
					Stopwatch sw = new Stopwatch();
					sw.Start();
					Managers.Add(dbm, sw);
				}
				else
					Managers[dbm].Start();
			}
		}

		public static void StopLog(TzDBManager dbm)
		{
			lock (Managers)
			{
				// Throws KeyNotFoundException if StartLog was not called first for this manager.
				Stopwatch sw = Managers[dbm];

				sw.Stop();

				if (sw.ElapsedMilliseconds >= ms)
				{
					SaveLog(dbm, sw.ElapsedMilliseconds);
				}

				Managers.Remove(dbm);
			}
		}

		public static String CreateCMDLog(SqlCommand cmd)
		{
			StringBuilder sbLog = new StringBuilder();

			foreach (SqlParameter p in cmd.Parameters)
			{
				sbLog.AppendLine("DECLARE " + p.ParameterName + " AS " + p.SqlDbType.ToString());
			}

			foreach (SqlParameter p in cmd.Parameters)
			{
				sbLog.AppendLine("SET " + p.ParameterName + " = " + GetSqlValue(p.Value));
			}

			sbLog.AppendLine(cmd.CommandText);

			return sbLog.ToString();
		}

		private static void SaveLog(TzDBManager dbm, double timeSpanSeconds)
		{
			String queryLog = CreateLog(dbm, timeSpanSeconds);

			WriteLogFile(dbm.TableName, timeSpanSeconds, queryLog);
		}

		public static void SaveLog(TzDBManager dbm)
		{
			// Writes a log unconditionally, recording an elapsed value of 0.
			SaveLog(dbm, 0);
		}
		private static void WriteLogFile(string tableName, double timeSpan, string queryLog, int tryCounter = 3)
		{
			// With the default of 3, this makes three attempts in total, sleeping 2 ms and then 1
			// ms between them; a failure on the last attempt is swallowed.
			tryCounter--;
			try
			{
				File.WriteAllText(GetLogFilePath(tableName, timeSpan), queryLog);
			}
			catch (Exception)
			{
				if (tryCounter > 0)
				{
					Thread.Sleep(tryCounter);
					WriteLogFile(tableName, timeSpan, queryLog, tryCounter);
				}
			}
		}

		private static string GetLogDirectoryPath()
		{
			if (!Directory.Exists(LocalLogFolderPath))
			{
				Directory.CreateDirectory(LocalLogFolderPath);
			}

			return LocalLogFolderPath;
		}

		private static string GetLogFilePath(string tableName, double timeSpan)
		{
			return Path.Combine(GetLogDirectoryPath(), GetFileName(tableName, timeSpan));
		}

		private static string GetFileName(string tableName, double timeSpan)
		{
			// For table " Orders " and a time of 1500, the name ends with "(1500)Orders.sql"; a
			// blank table name becomes "Unknown".
			return (DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss") + "(" + timeSpan.ToString() + ")")
				+ (tableName.Trim() == string.Empty ? "Unknown" : tableName.Trim()) + ".sql";
		}

		private static String CreateLog(TzDBManager dbm, double timeSpanSeconds)
		{
			String sLog = "-- Time Span of the Query - " + timeSpanSeconds.ToString() + "\n";

			sLog += "-- Log Created at - " + DateTime.Now.ToString() + "\n";

			foreach (SqlParameter p in dbm.CommandParameters)
			{
				sLog += "DECLARE " + p.ParameterName + " AS " + p.SqlDbType.ToString() + "\n";
			}

			foreach (SqlParameter p in dbm.CommandParameters)
			{
				sLog += "SET " + p.ParameterName + " = " + GetSqlValue(p.Value) + "\n";
			}

			sLog += "\n" + dbm.CommandText;

			return sLog;
		}

		public static String GetSqlValue(Object sqlValue)
		{
			if (sqlValue == null)
			{
				return "NULL";
			}
			else if (sqlValue.GetType().Equals(typeof(DateTime)))
			{
				// Only the date part is kept, and the time of day is dropped.
				return "'" + ((DateTime)sqlValue).ToString("yyyyMMdd") + "'";
			}
			else if (sqlValue.GetType().Equals(typeof(bool)))
			{
				if ((bool)sqlValue == false)
					return "0";
				else
					return "1";
			}
			else if (sqlValue.GetType().Equals(typeof(string)))
			{
				return "'" + sqlValue + "'";
			}
			else
			{
				return (sqlValue.ToString());
			}
		}
	}
}
