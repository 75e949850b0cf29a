/*
 * Runs maintenance SQL against a database through client-supplied helpers. One routine drops every
 * table whose name starts with DV_. The other optionally defragments indexes, switches MS SQL
 * databases to the simple recovery model, shrinks the database and then refreshes its descriptor.
 * ReindexShrinkDB checks the descriptor first, uses one connection for the reindex batch, closes
 * it, and opens a fresh default connection for the recovery and shrink steps. Any step that yields
 * an error other than NoError returns it at once, so later steps do not run.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	class SQLServerQueries
	{
        /// <summary>
        /// delete all tables in DB prepared for import which names starts with DV_
        /// </summary>
        internal static TzCommandError dbRemoveTemporaryTables(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            // The brackets make LIKE match a literal underscore, because a bare _ matches any one
            // character: DV_Orders is dropped, DVOrders is not. The cursor builds one DROP per
            // matching name and runs each in turn, leaving the loop when a fetch fails.
            dbm.CommandText = @"declare @cmd varchar(4000)
                                declare cmds cursor for 
                                select 'drop table [' + Table_Name + ']'
                                from INFORMATION_SCHEMA.TABLES
                                where Table_Name like 'DV[_]%'

                                open cmds
                                while 1=1
                                begin
                                    fetch cmds into @cmd
                                    if @@fetch_status != 0 break
                                    exec(@cmd)
                                end
                                close cmds;
                                deallocate cmds";

            return dbm.dbExec();
        }
		
        /// <summary>
        /// reindex controls only the defragmentation batch, clearPool is passed to the final
        /// DoneSQL, and withResults is passed to GetDBInfo.
        /// </summary>
        internal static TzCommandError ReindexShrinkDB(TzNetClient TZ_CI, DradeRen db, bool reindex = true, bool clearPool = true, bool withResults = true)
        {
            TzCommandError err = TzCommandError.NoError;

            // A descriptor that already carries an error has its message added to the client and
            // its code returned before any connection is opened.
            if (db.Error != TzCommandError.NoError)
            {
                err = db.Error;
                TZ_CI.AddErrorMessage(db.Message);
                return err;
            }

            // An inactive database maps to DBInUse, and no message is added.
            if (db.IsInactive)
            {
                err = TzCommandError.DBInUse;
                return err;
            }

            TzSQLHelper sqlHelper = TZ_CI.sqlHelper;
            // The helper belongs to TZ_CI and is shared, so this flag is still set after the
            // method returns.
            sqlHelper.ignoreStrongLock = true;
            if (reindex)
            {
                // The last argument comes from the instance setting UseReindexTransaction, so that
                // setting governs how this connection is opened for the batch.
                err = sqlHelper.InitSQL(db, null, true, false, true, false, TZ_CI.InstanceSettings.UseReindexTransaction);
                if (err != TzCommandError.NoError)
                    return err;

                TzDBManager dbm = sqlHelper.DBM;

                // Only indexes (index_id > 0) fragmented above 5 percent are collected. Below 30
                // percent they are reorganized, and at 30 or more they are rebuilt: 12% gives
                // REORGANIZE, 45% gives REBUILD, and 3% is skipped. Indexes with more than one
                // partition get a PARTITION= clause for the partition that was fetched.
                dbm.CommandText = @"
-- ================================================================================================================================
-- Obbenix Solutions 
-- Description: Simple Rebuild and Reorganize Table indexes
-- Date:        13.09.2013
-- 
-- ================================================================================================================================ 
SET NOCOUNT ON;
DECLARE @objectid int;
DECLARE @indexid int;
DECLARE @partitioncount bigint;
DECLARE @schemaname nvarchar(130);
DECLARE @objectname nvarchar(130);
DECLARE @indexname nvarchar(130);
DECLARE @partitionnum bigint;
DECLARE @partitions bigint;
DECLARE @frag float;
DECLARE @command nvarchar(4000);
DECLARE @frag_lower_limit float;
DECLARE @frag_upper_limit float;

SET @frag_lower_limit =  5.0;
SET @frag_upper_limit = 30.0;

-- Conditionally select tables and indexes from the sys.dm_db_index_physical_stats function
-- and convert object and index IDs to names.
SELECT
    object_id AS objectid,
    index_id AS indexid,
    partition_number AS partitionnum,
    avg_fragmentation_in_percent AS frag
INTO #work_to_do
FROM sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL , NULL, 'LIMITED')
WHERE avg_fragmentation_in_percent > @frag_lower_limit AND index_id > 0;

-- Declare the cursor for the list of partitions to be processed.
DECLARE partitions CURSOR FOR SELECT * FROM #work_to_do;
OPEN partitions;  -- Open the cursor.


/* Loop through the partitions. */

WHILE (1=1)
    BEGIN;
        FETCH NEXT
           FROM partitions
           INTO @objectid, @indexid, @partitionnum, @frag;
        IF @@FETCH_STATUS < 0 BREAK;
           SELECT @objectname = QUOTENAME(o.name), @schemaname = QUOTENAME(s.name)
              FROM sys.objects AS o
              JOIN sys.schemas as s ON s.schema_id = o.schema_id
              WHERE o.object_id = @objectid;
              SELECT @indexname = QUOTENAME(name)
              FROM sys.indexes
              WHERE  object_id = @objectid AND index_id = @indexid;
              SELECT @partitioncount = count (*)
              FROM sys.partitions
              WHERE object_id = @objectid AND index_id = @indexid;

              -- 30 is an arbitrary decision point at which to switch between reorganizing and rebuilding.
              IF @frag < @frag_upper_limit
                 SET @command = N'ALTER INDEX ' + @indexname + N' ON ' + @schemaname + N'.' + @objectname + N' REORGANIZE';
              IF @frag >= @frag_upper_limit
                 SET @command = N'ALTER INDEX ' + @indexname + N' ON ' + @schemaname + N'.' + @objectname + N' REBUILD';
              IF @partitioncount > 1
                 SET @command = @command + N' PARTITION=' + CAST(@partitionnum AS nvarchar(10));
              EXEC (@command);
        PRINT N'Executed: ' + @command;
    END;
CLOSE partitions;
DEALLOCATE partitions;
DROP TABLE #work_to_do;";
                TzServer.LogMessage(null, "ReindexDB - DB: '" + db.ID + "'", (int)(TzLogFilter.GeneralInfo));
                err = dbm.dbExec();
                TzServer.LogMessage(null, String.Format("ReindexDB - DB: '{0}' Result: '{1}'", db.ID, err), (int)(TzLogFilter.GeneralInfo));
                if (err != TzCommandError.NoError)
                    return err;

            }

            // Closes the reindex connection so the steps below run on a connection opened with
            // default InitSQL arguments. Without reindex, this call runs with err still NoError.
            err = sqlHelper.DoneSQL(err, true);
            if (err != TzCommandError.NoError)
                return err;

            err = sqlHelper.InitSQL(db);
            if (err != TzCommandError.NoError)
            {
                // Text 260029 combines the database ID with the helper's SqlMessage.
                string mes = TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", new object[] { db.ID, sqlHelper.SqlMessage });
                TZ_CI.AddErrorMessage(mes);
                return err;
            }


            TzDBManager dbmm = sqlHelper.DBM;
            // The recovery change runs only for MS SQL. ALTER DATABASE needs the name written in
            // the statement, so the current DB_NAME() is quoted and executed as dynamic SQL.
            if (sqlHelper.GetSqlServer(db, true).IsMsSQL)
            {
                dbmm.CommandText = @"DECLARE @DBName nvarchar(256)
SET @DBName = QUOTENAME(DB_NAME())
DECLARE @SQLString nvarchar(300)
SET @SQLString = 'ALTER DATABASE ' + @DBName + ' SET RECOVERY SIMPLE'
EXECUTE( @SQLString )";
                TzServer.LogMessage(null, @"Set simple recovery model for database '" + db.ID + "'", (int)(TzLogFilter.GeneralInfo));
                err = dbmm.dbExec();
                TzServer.LogMessage(null, String.Format("Set simple recovery model for database '{0}' Result: '{1}'", db.ID, err), (int)(TzLogFilter.GeneralInfo));
                if (err != TzCommandError.NoError)
                    return err;
            }

            // Reset is called before the same manager is reused for a parameterized command.
            dbmm.Reset();
            dbmm.CommandText = @"DBCC SHRINKDATABASE(@dbname)";
            // The database name from db.Database is bound as an NVarChar parameter rather than
            // concatenated into the DBCC text.
            dbmm.CommandParameters.Add("@dbname", SqlDbType.NVarChar);
            dbmm.CommandParameters["@dbname"].Value = db.Database;
            TzServer.LogMessage(null, "Shrink database - DB: '" + db.ID + "'", (int)(TzLogFilter.GeneralInfo));
            err = dbmm.dbExec();
            TzServer.LogMessage(null, String.Format("Shrink database - DB: '{0}' Result: '{1}'", db.ID, err), (int)(TzLogFilter.GeneralInfo));
            if (err != TzCommandError.NoError)
                return err;

            // A forced refresh writes back into db by ref, so the caller's descriptor reflects the
            // database after shrinking. The value returned is DoneSQL's result, not GetDBInfo's.
            TZ_CI.GetDBInfo(ref db, force: true, withResults);
            err = sqlHelper.DoneSQL(err, clearPool);

            return err;
        }
	}
}
