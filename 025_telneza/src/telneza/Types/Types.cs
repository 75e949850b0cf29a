/*
 * Process-wide static defaults for connection, query framing, logging, localization, networking
 * and buffer sizes; most are mutable fields, a few const or readonly. Also keeps a thread-safe
 * per-server cache of localization versions.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlTypes;

namespace TelneZa
{
    public class Types
    {
        public static string Server = "127.0.0.1";
        // Port
        public static int ServerPort = 5001;
        public static string ServerInstance = "";
        public static string ServerAddress
        {
            get
            {
                return Server + ":" + ServerPort.ToString();
            }
        }
        public static string UserName = "TopUser";
        public const int LARGE_SIZE = 10485760;
        /// <summary>
        /// Evaluated once, when the Types class is initialized.
        /// </summary>
        public static string LOGDIR = Utils.GetTempDirectory(true, "QueryLogs");
        public static byte QUERY_VERSION = 2;
        public static bool WithCompression = false;
        public static readonly int QUERY_HEADER_SIZE = 32;
        public static readonly int QUERY_FILE_HEADER_SIZE_260 = 260;
        public static readonly int QUERY_FILE_HEADER_SIZE_32 = 32;

        // DateTime
        public static DateTime SqlMinDateTime = SqlDateTime.MinValue.Value;
        /// <summary>
        /// Limits of SqlDateTime, the range the SQL Server datetime type accepts.
        /// </summary>
        public static DateTime SqlMaxDateTime = SqlDateTime.MaxValue.Value;
        public const string TempRootFolder = "TelneZa";

        // Localization
        public static string LocLanguage = "English";
        public static string LocVersion = "0.0.0.0";

        // Network
        public static int NetWaitEndReceive = 1000;
        public static int NetWaitEndTasks = 5000;
        public static int NetReconnectTimeout = 5000;
        public static int NetReloginTimeout = 5000;
        public static int NetReconnectTime = 60000;
        public static int NetReloginTime = 60000;
        public static int NetWaitSendTimeout = 60000;

        // Debug
        public static bool isTraceEnabled = false;
        public static bool isLogEnabled = false;
        public static bool LogQuery = false;
        public static int LogLevel = 0;

        // File Buffers
        public static int BufferSize = 65536;
        /// <summary>
        /// 10 * 1024 * 1024 equals LARGE_SIZE, 10485760.
        /// </summary>
        public static int BufferFileSize = 10 * 1024 * 1024;
        public static bool QuerySendAll = true;

        private static ConcurrentDictionary<string, string> dictLocVersions = new ConcurrentDictionary<string, string>();

        internal static string GetLocVersion(string serverAddress)
        {
            if (dictLocVersions.ContainsKey(serverAddress))
            {
                return dictLocVersions[serverAddress];
            }
            dictLocVersions.TryAdd(serverAddress, LocVersion);
            return LocVersion;
        }

        internal static void SetLocVersion(string serverAddress, string locVersion)
        {
            dictLocVersions[serverAddress] = locVersion;
        }
    }
}
