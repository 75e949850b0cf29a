/*
 * Lists server log files and their archives, reads a log's text and asks the server to clear a
 * log, each by sending one TzQuery command through the shared client manager. Requests about one
 * log carry a one-row "Logs" table holding its file name. Replies are read from a "Logs" table,
 * using the first column of each row. When the reply's Result is not NoError, the list methods
 * return empty arrays and GetLogContent returns an empty string. Both the request and the reply
 * are disposed by using blocks.
 */
using System.Collections.Generic;
using PelvaTor;
using System.Data;

namespace IxtaVik
{
    public class ServerLogRetreiver : ILogRetreiver
    {
        /// <summary>
        /// Client manager that processes every query; set only by the constructor.
        /// </summary>
        private TzBaseClientManager _manager;

        public ServerLogRetreiver(TzBaseClientManager manager)
        {
            _manager = manager;
        }

        #region ILogRetreiver Members

        public LogInfo[] GetExistingLogs()
        {
            List<LogInfo> retValue = new List<LogInfo>();
            using (TzQuery query = new TzQuery(TzCommand.GET_LOGS))
            {
                using (TzQuery result = _manager.ProcessQuery(query))
                {
                    // On any error the list stays empty, so callers get a zero-length array.
                    if (result.Result == TzCommandError.NoError)
                    {
                        foreach (DataRow row in result.DS.Tables["Logs"].Rows)
                        {
                            retValue.Add(new LogInfo(row[0].ToString()));
                        }
                    }
                }
            }
            return retValue.ToArray();
        }

        public LogInfo[] GetLogArchives(LogInfo log)
        {
            List<LogInfo> retValue = new List<LogInfo>();
            using (TzQuery query = new TzQuery(TzCommand.GET_LOG_ARCHIVES))
            {
                // The server finds the target log through this table: one "fileName" column and
                // one row, laid out the same way in every per-log request.
                DataTable logTable = query.DS.Tables.Add("Logs");
                logTable.Columns.Add("fileName");
                logTable.Rows.Add(log.FileName);
                using (TzQuery result = _manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.NoError)
                    {
                        foreach (DataRow row in result.DS.Tables["Logs"].Rows)
                        {
                            // Each reply row becomes one archive entry, named by its first column.
                            retValue.Add(new LogInfo(row[0].ToString()));
                        }
                    }
                }
            }
            return retValue.ToArray();
        }

        public string GetLogContent(LogInfo log)
        {
            using (TzQuery query = new TzQuery(TzCommand.GET_LOG_TEXT))
            {
                DataTable logTable = query.DS.Tables.Add("Logs");
                logTable.Columns.Add("fileName");
                logTable.Rows.Add(log.FileName);
                using (TzQuery result = _manager.ProcessQuery(query))
                {
                    if (result.Result == TzCommandError.NoError)
                    {
                        // The log text is read from the first cell of the first reply row.
                        return result.DS.Tables["Logs"].Rows[0][0].ToString();
                    }
                }
            }

            // Reached on error, so a log that cannot be read and an empty log look the same to the
            // caller.
            return string.Empty;
        }

        public void ClearLog(LogInfo log)
        {
            using (TzQuery query = new TzQuery(TzCommand.CLEAR_LOG))
            {
                DataTable logTable = query.DS.Tables.Add("Logs");
                logTable.Columns.Add("fileName");
                logTable.Rows.Add(log.FileName);
                // The reply is disposed without being read, so a failed clear is not reported
                // back.
                using (TzQuery result = _manager.ProcessQuery(query))
                {
                }
            }
        }

        #endregion
    }
}
