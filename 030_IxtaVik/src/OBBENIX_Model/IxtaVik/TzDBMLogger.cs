/*
 * Times database manager operations and, when one takes at least the threshold, writes a SQL
 * script of its parameters and command text to a dated log folder. StartLog starts a stopwatch
 * keyed by manager instance in a shared dictionary, and StopLog must then be called for that same
 * instance. StopLog hands slow runs to SaveLog, which builds the script with CreateLog and writes
 * it with WriteLogFile. GetSqlValue renders parameter values as literals for both script builders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.IO;
using System.Threading;

namespace IxtaVik
{
    public static class TzDBMLogger
    {
        /// <summary>
        /// Threshold in milliseconds, compared against Stopwatch.ElapsedMilliseconds in StopLog.
        /// </summary>
        public static double ms = 1000; //if query time longer than this then we write it to the log
        /// <summary>
        /// Evaluated once when the class is first used, so the dated subfolder stays fixed for the
        /// life of the process.
        /// </summary>
        public static string LocalLogFolderPath = Path.Combine("D:\\ObbenixLogs", DateTime.Now.ToString("yyyyMMdd"));
        private static Dictionary<TzDBManager, Stopwatch> htManagers;
        private static Dictionary<TzDBManager, Stopwatch> Managers
        {
            get
            {
                if (htManagers == null)
                {
                    htManagers = new Dictionary<TzDBManager, Stopwatch>();
                }
                return htManagers;
            }
        }

        public static void StartLog(TzDBManager dbm)
        {
            lock (Managers)
            {
                if (!Managers.ContainsKey(dbm))
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    Managers.Add(dbm, sw);
                }
                else
                {
                    // An existing stopwatch is resumed rather than reset, so its earlier elapsed
                    // time is kept.
                    Managers[dbm].Start();
                }
            }
        }

        public static void StopLog(TzDBManager dbm)
        {
            lock (Managers)
            {
                // The indexer throws KeyNotFoundException if StartLog was not called first for
                // this instance.
                Stopwatch sw = Managers[dbm];
                sw.Stop();
                if (sw.ElapsedMilliseconds >= ms)
                {
                    SaveLog(dbm, sw.ElapsedMilliseconds);
                }
                // Removing the entry means the next StartLog for the same manager begins a fresh
                // stopwatch.
                Managers.Remove(dbm);
            }
        }

        public static string CreateCMDLog(SqlCommand cmd)
        {
            StringBuilder sb = new StringBuilder();
            foreach (SqlParameter sp in cmd.Parameters)
            {
                sb.AppendLine("DECLARE " + sp.ParameterName + " AS " + sp.SqlDbType.ToString());
            }
            foreach (SqlParameter sp in cmd.Parameters)
            {
                sb.AppendLine("SET " + sp.ParameterName + " = " + GetSqlValue(sp.Value));
            }
            sb.AppendLine(cmd.CommandText);
            return sb.ToString();
        }
        /// <summary>
        /// Receives milliseconds from StopLog, or 0 from the public overload.
        /// </summary>
        private static void SaveLog(TzDBManager dbm, double timeSpanSeconds)
        {
            string queryLog = CreateLog(dbm, timeSpanSeconds);
            WriteLogFile(dbm.TableName, timeSpanSeconds, queryLog);
        }

        /// <summary>
        /// Writes the log unconditionally, bypassing the threshold, with a recorded time of 0.
        /// </summary>
        public static void SaveLog(TzDBManager dbm)
        {
            SaveLog(dbm, 0);
        }

        private static void WriteLogFile(string tableName, double timeSpan, string queryLog, int tryCounter = 3)
        {
            // Decremented before the attempt, so the default of 3 allows at most three writes,
            // sleeping 2 ms then 1 ms between them; after the last failure the exception is
            // dropped.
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
                Directory.CreateDirectory(LocalLogFolderPath);
            return LocalLogFolderPath;
        }

        private static string GetLogFilePath(string tableName, double timeSpan)
        {
            return Path.Combine(GetLogDirectoryPath(), GetFileName(tableName, timeSpan));
        }

        private static string GetFileName(string tableName, double timeSpan)
        {
            // For example, a 1500 ms query on table "Orders" gives "<timestamp>(1500)Orders.sql";
            // a blank or whitespace name becomes "Unknown".
            return (DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss") + "(" + timeSpan.ToString() + ")") +
                (tableName.Trim() == string.Empty ? "Unknown" : tableName.Trim()) + ".sql";
        }

        private static string CreateLog(TzDBManager dbm, double timeSpanSeconds)
        {
            string log = "-- Time Span of the Query - " + timeSpanSeconds.ToString() + "\n";
            log += "-- Log Created at - " + DateTime.Now.ToString() + "\n";

            // All DECLAREs come before any SET so every variable exists before it is assigned.
            // Each is declared with the bare SqlDbType name only.
            foreach (SqlParameter sp in dbm.CommandParameters)
            {
                log += "DECLARE " + sp.ParameterName + " AS " + sp.SqlDbType.ToString() + "\n";
            }
            foreach (SqlParameter sp in dbm.CommandParameters)
            {
                log += "SET " + sp.ParameterName + " = " + GetSqlValue(sp.Value) + "\n";
            }
            log += "\n" + dbm.CommandText;
            return log;
        }

        public static string GetSqlValue(object sqlValue)
        {
            if (sqlValue == null)
                return "NULL";
            // Only the date part is kept; any time of day is dropped.
            if (sqlValue.GetType().Equals(typeof(DateTime)))
                return "'" + ((DateTime)sqlValue).ToString("yyyyMMdd") + "'";
            if (sqlValue.GetType().Equals(typeof(bool)))
            {
                if (!((bool)sqlValue))
                {
                    return "0";
                }
                else
                {
                    return "1";
                }
            }
            if (sqlValue.GetType().Equals(typeof(string)))
                return "'" + sqlValue + "'";

            // Numbers and other types, including DBNull.Value, fall through to their own ToString
            // output.
            return sqlValue.ToString();
        }
    }
}
