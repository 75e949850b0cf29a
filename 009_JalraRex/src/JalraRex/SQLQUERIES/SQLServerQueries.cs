/*
 * Reindexes a database, sets it to simple recovery and shrinks it, all through the one SQL helper
 * held by the client, and returns the first error code that stops the sequence. The optional
 * reindex pass opens a session, runs a T-SQL script that reorganizes or rebuilds fragmented
 * indexes, and then calls DoneSQL. A second session sets the recovery model (MS SQL only) and
 * shrinks the database. The database info is then refreshed, and the new size is logged and sent
 * to system clients before DoneSQL runs with the caller's clearPool choice.
 */
using IxtaVik;

namespace JalraRex.SqlQueries
{
    class SQLServerQueries
    {
        /// <summary>
        /// Returns NoError on success. Any code greater than NoError from an init, exec or DoneSQL
        /// step ends the sequence and is returned unchanged. withResults is only passed on to
        /// GetDBInfo.
        /// </summary>
        internal static TzCommandError ReindexShrinkDB(TzNetClient TZ_CI, DradeRen db, bool reindex = true, bool clearPool = true, bool withResults = true)
        {
            TzCommandError tzCommandError = TzCommandError.NoError;
            TzSQLHelper tzSQLHelper = TZ_CI.sqlHelper;
            // Set on the shared helper and never reset here, so it stays set for both sessions
            // below and after the method returns.
            tzSQLHelper.ignoreStrongLock = true;
            if (reindex)
            {
                // Only this InitSQL passes the instance's UseReindexTransaction flag as its
                // seventh argument. The later call passes false there and matches it in every
                // other argument.
                tzCommandError = tzSQLHelper.InitSQL(db, null, true, new bool?(false), new bool?(true), false, TZ_CI.InstanceSettings.UseReindexTransaction, null, false, false, null, false, null, true);
                if (tzCommandError > TzCommandError.NoError)
                {
                    return tzCommandError;
                }
                TzDBManager dBM = tzSQLHelper.DBM;
                // The script skips heaps (index_id 0) and any partition at or below 5%
                // fragmentation. Below 30% it reorganizes, and at 30% or more it rebuilds, adding
                // PARTITION=n when the index has more than one partition. For example, 12.5% gives
                // ALTER INDEX ... REORGANIZE, 45% gives REBUILD, and 4% is not touched.
                dBM.CommandText = "\r\n-- ================================================================================================================================\r\n-- Obbenix Solutions \r\n-- Description: Simple Rebuild and Reorganize Table indexes\r\n-- Date:        13.09.2013\r\n-- \r\n-- ================================================================================================================================ \r\nSET NOCOUNT ON;\r\nDECLARE @objectid int;\r\nDECLARE @indexid int;\r\nDECLARE @partitioncount bigint;\r\nDECLARE @schemaname nvarchar(130);\r\nDECLARE @objectname nvarchar(130);\r\nDECLARE @indexname nvarchar(130);\r\nDECLARE @partitionnum bigint;\r\nDECLARE @partitions bigint;\r\nDECLARE @frag float;\r\nDECLARE @command nvarchar(4000);\r\nDECLARE @frag_lower_limit float;\r\nDECLARE @frag_upper_limit float;\r\n\r\nSET @frag_lower_limit =  5.0;\r\nSET @frag_upper_limit = 30.0;\r\n\r\n-- Conditionally select tables and indexes from the sys.dm_db_index_physical_stats function\r\n-- and convert object and index IDs to names.\r\nSELECT\r\n    object_id AS objectid,\r\n    index_id AS indexid,\r\n    partition_number AS partitionnum,\r\n    avg_fragmentation_in_percent AS frag\r\nINTO #work_to_do\r\nFROM sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL , NULL, 'LIMITED')\r\nWHERE avg_fragmentation_in_percent > @frag_lower_limit AND index_id > 0;\r\n\r\n-- Declare the cursor for the list of partitions to be processed.\r\nDECLARE partitions CURSOR FOR SELECT * FROM #work_to_do;\r\nOPEN partitions;  -- Open the cursor.\r\n\r\n\r\n/* Loop through the partitions. */\r\n\r\nWHILE (1=1)\r\n    BEGIN;\r\n        FETCH NEXT\r\n           FROM partitions\r\n           INTO @objectid, @indexid, @partitionnum, @frag;\r\n        IF @@FETCH_STATUS < 0 BREAK;\r\n           SELECT @objectname = QUOTENAME(o.name), @schemaname = QUOTENAME(s.name)\r\n              FROM sys.objects AS o\r\n              JOIN sys.schemas as s ON s.schema_id = o.schema_id\r\n              WHERE o.object_id = @objectid;\r\n              SELECT @indexname = QUOTENAME(name)\r\n              FROM sys.indexes\r\n              WHERE  object_id = @objectid AND index_id = @indexid;\r\n              SELECT @partitioncount = count (*)\r\n              FROM sys.partitions\r\n              WHERE object_id = @objectid AND index_id = @indexid;\r\n\r\n              -- 30 is an arbitrary decision point at which to switch between reorganizing and rebuilding.\r\n              IF @frag < @frag_upper_limit\r\n                 SET @command = N'ALTER INDEX ' + @indexname + N' ON ' + @schemaname + N'.' + @objectname + N' REORGANIZE';\r\n              IF @frag >= @frag_upper_limit\r\n                 SET @command = N'ALTER INDEX ' + @indexname + N' ON ' + @schemaname + N'.' + @objectname + N' REBUILD';\r\n              IF @partitioncount > 1\r\n                 SET @command = @command + N' PARTITION=' + CAST(@partitionnum AS nvarchar(10));\r\n              EXEC (@command);\r\n        PRINT N'Executed: ' + @command;\r\n    END;\r\nCLOSE partitions;\r\nDEALLOCATE partitions;\r\nDROP TABLE #work_to_do;";
                TzServer.LogMessage(null, "ReindexDB - DB: '" + db.ID + "'", (byte)1);
                tzCommandError = dBM.dbExec();
                TzServer.LogMessage(null, string.Format("ReindexDB - DB: '{0}' Result: '{1}'", db.ID, tzCommandError), (byte)1);
                if (tzCommandError > TzCommandError.NoError)
                {
                    // DoneSQL gets the failing code, and its own result is dropped, so the caller
                    // sees the reindex error.
                    tzSQLHelper.DoneSQL(tzCommandError, true);
                    return tzCommandError;
                }
            }
            // Reached after a successful reindex, or directly when reindex is false. It ends the
            // first session before the second InitSQL opens a new one.
            tzCommandError = tzSQLHelper.DoneSQL(tzCommandError, true);
            if (tzCommandError > TzCommandError.NoError)
            {
                return tzCommandError;
            }
            tzCommandError = tzSQLHelper.InitSQL(db, null, true, new bool?(false), new bool?(true), false, false, null, false, false, null, false, null, true);
            if (tzCommandError > TzCommandError.NoError)
            {
                // This is the only failure path that adds a localized message, built from the
                // database ID and the helper's SqlMessage, to the client.
                string message = TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", new object[]
                {
                    db.ID,
                    tzSQLHelper.SqlMessage
                });
                TZ_CI.AddErrorMessage(message, null, null);
                return tzCommandError;
            }
            TzDBManager dBM2 = tzSQLHelper.DBM;
            bool iammsSQL;
            if (tzSQLHelper.GetSqlServer(db, out iammsSQL).IsMsSQL)
            {
                // SIMPLE recovery lets the log be truncated at checkpoints, so the shrink below
                // can also reclaim log space. QUOTENAME brackets the current database name inside
                // the dynamic ALTER DATABASE.
                dBM2.CommandText = "DECLARE @DBName nvarchar(256)\r\nSET @DBName = QUOTENAME(DB_NAME())\r\nDECLARE @SQLString nvarchar(300)\r\nSET @SQLString = 'ALTER DATABASE ' + @DBName + ' SET RECOVERY SIMPLE'\r\nEXECUTE( @SQLString )";
                TzServer.LogMessage(null, "Set simple recovery model for database '" + db.ID + "'", (byte)1);
                tzCommandError = dBM2.dbExec();
                TzServer.LogMessage(null, string.Format("Set simple recovery model for database '{0}' Result: '{1}'", db.ID, tzCommandError), (byte)1);
                if (tzCommandError > TzCommandError.NoError)
                {
                    return tzCommandError;
                }
            }
            dBM2.Reset();
            // The shrink goes to the same manager as the recovery command. The name comes from
            // db.Database through a parameter, while db.ID is only used in log text.
            dBM2.CommandText = "DBCC SHRINKDATABASE(@dbname)";
            dBM2.CommandParameters.Add("@dbname", System.Data.SqlDbType.NVarChar);
            dBM2.CommandParameters["@dbname"].Value = db.Database;
            TzServer.LogMessage(null, "Shrink database - DB: '" + db.ID + "'", (byte)1);
            tzCommandError = dBM2.dbExec();
            TzServer.LogMessage(null, string.Format("Shrink database - DB: '{0}' Result: '{1}'", db.ID, tzCommandError), (byte)1);
            if (tzCommandError > TzCommandError.NoError)
            {
                return tzCommandError;
            }
            // db is passed by reference and refreshed, so the DatabaseSize read next reflects the
            // shrink.
            TZ_CI.GetDBInfo(ref db, true, false, withResults);
            string text = "Database '" + db.ID + "' Size: " + db.DatabaseSize;
            TZ_CI.Server.SendToSysClients(text, (TzCommandError)100);
            TzServer.LogMessage(null, text, (byte)1);
            // Only this final DoneSQL uses clearPool. The earlier DoneSQL calls always pass true.
            tzCommandError = tzSQLHelper.DoneSQL(tzCommandError, clearPool);
            return tzCommandError;
        }
    }
}
