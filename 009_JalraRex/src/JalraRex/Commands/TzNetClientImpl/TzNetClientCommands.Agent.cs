using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IxtaVik;
using defaults = IxtaVik.TzTypesSettings;

namespace JalraRex
{
    /// <summary>
    /// SQL-Konsole, Protokoll und Fehlerprotokoll des Servers (ansehen, leeren) für den Server-Agenten (013), aus
    /// TzNetClientCommands.cs hierher geteilt: der Rest jener Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllExecuteSqlQuery()
        {
            TzCommandError error = TzCommandError.NONE;
            string sqlQuery = (string)ds_in.Tables["Settings"].Rows[0]["sqlQuery"];
            DataTable datatable = null;
            // Der Systembenutzer hat keine Sitzung auf einer Firmendatenbank: die Konsole arbeitet auf der ersten Datenbank der Instanz
            // (die Sitzung endet mit dem Befehl, TzNetClient.Execute)
            if (sqlHelper.GetObbenixConnections().Length == 0)
            {
                DradeRen db = InstanceSettings.GetDatabases(true).FirstOrDefault();
                if (db == null)
                    return TzCommandError.ecATLAS_DB_DOES_NOT_EXIST;
                if ((error = sqlHelper.InitSQL(db)) != TzCommandError.NONE)
                    return error;
            }
            TzDBManager dbManager = new TzDBManager(this);
            dbManager.catchExceptions = false;

            try
            {
                error = dbManager.dbExecToDataTable(sqlQuery, out datatable, "ResultTable");
                if (error != TzCommandError.NONE)
                    return error;
            }
            catch (Exception exc) { return AddErrorMessage(exc.Message); }


            AddOutTable(datatable);
            
            return error;
        }

        internal TzCommandError bllViewServerLog()
        {
            string ObbenixSettings_LogFile = defaults.ServerLogPath;
            if (!File.Exists(ObbenixSettings_LogFile))
                return TzCommandError.ERR_FILE_NOT_FOUND;
            TzQueryAttachment attach = new TzQueryAttachment("log", ObbenixSettings_LogFile, true);
            sendQuery.Attachments.Add(attach);
            return TzCommandError.NONE;
        }

        internal TzCommandError bllViewServerErrorLog()
        {
            string ObbenixSettings_LogFile = defaults.ServerErrorsLogPath;
            if (!File.Exists(ObbenixSettings_LogFile))
                return TzCommandError.ERR_FILE_NOT_FOUND;
            TzQueryAttachment attach = new TzQueryAttachment("log", ObbenixSettings_LogFile, true);
            sendQuery.Attachments.Add(attach);
            return TzCommandError.NONE;
        }

        internal TzCommandError bllClearServerErrorLog()
        {
            string ObbenixSettings_LogFile = defaults.ServerErrorsLogPath;
            if (File.Exists(ObbenixSettings_LogFile))
                TzUtils.DeleteFile(ObbenixSettings_LogFile);
            string directoryPath = Path.GetDirectoryName(ObbenixSettings_LogFile);
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);
            File.Create(ObbenixSettings_LogFile).Close();
            return TzCommandError.NONE;
        }

        internal TzCommandError bllClearServerLog()
        {
            string ObbenixSettings_LogFile = defaults.ServerLogPath;
            if (File.Exists(ObbenixSettings_LogFile))
                TzUtils.DeleteFile(ObbenixSettings_LogFile);
            string directoryPath = Path.GetDirectoryName(ObbenixSettings_LogFile);
            if (!Directory.Exists(directoryPath))
                Directory.CreateDirectory(directoryPath);
            File.Create(ObbenixSettings_LogFile).Close();
            return TzCommandError.NONE;
        }

        internal TzCommandError ViewServerLogDir()
        {
            DataTable dt = new DataTable("Info");
            dt.Columns.Add("logDir", typeof(string));
            DataRow dr = dt.NewRow();
            dr["logDir"] = defaults.LogDirectory;
            dt.Rows.Add(dr);
            AddOutTable(dt);
            return TzCommandError.NONE;
        }

    }
}
