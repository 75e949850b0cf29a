using System.Data;
using System.IO;
using IxtaVik;
using defaults = IxtaVik.TzTypesSettings;

namespace JalraRex
{
    /// <summary>
    /// Instanzen des Servers anlegen, ändern, entfernen, starten und anhalten für den Server-Agenten (013 TzServerAgent über
    /// 026 ObbenixInstancesControl und TzFormObbenixInstances), aus TzNetClientCommands.cs hierher geteilt: der Rest jener
    /// Datei ist noch nicht im Build. Die Arbeit macht der Server-Client selbst (IObbenixInstanceQueryManager in
    /// Server/TzNetClient.Instances.cs, wie für den Einstellungsdialog von FenvaVik).
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>Die Verwaltung der Instanzen, die die Befehle des Agenten ausführt: dieser Client.</summary>
        internal IObbenixInstanceQueryManager ObbenixInstanceQueryManager => this;

        internal TzCommandError bllCheckObbenixInstanceName()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            iName = ObbenixInstanceQueryManager.CheckInstanceName(iName, out errorMessage);
            if (errorMessage != null)
            {
                var error = TZ_CI.AddErrorMessage(errorMessage);
                if (error != TzCommandError.NONE)
                    return error;
            }
            DataTable dt = TZ_CI.ds_out.Tables.Add("Instance");
            dt.Columns.Add("name", typeof(string));
            DataRow dr = dt.NewRow();
            dr["name"] = iName;
            dt.Rows.Add(dr);
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllNewObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            if (iEntry == null)
                return ErrorHelper.InvalidInputTableName("Instance", true);
            if (iEntry.Rows.Count != 1)
                return ErrorHelper.InvalidInputRowsCount(iEntry, 1, true);
            var dbInfo = new DradeRen();
            dbInfo.Instance = (string)iEntry.Rows[0]["sqlInstance"];
            dbInfo.Database = (string)iEntry.Rows[0]["database"];
            dbInfo.Login = (string)iEntry.Rows[0]["sqlLogin"];
            dbInfo.Password = (string)iEntry.Rows[0]["sqlPassword"];
            dbInfo.SSPI = (bool)iEntry.Rows[0]["sqlSSPI"];
            var inst = new ObbenixInstance((string)iEntry.Rows[0]["name"], true, dbInfo);
            inst.AliasName = (string)iEntry.Rows[0]["aliasName"];
            inst.AutoStart = (bool)iEntry.Rows[0]["autoStart"];
            inst.SysLogin = (string)iEntry.Rows[0]["sysLogin"];
            inst.SysPassword = (string)iEntry.Rows[0]["sysPassword"];
            inst.AllowRemoteConnections = (bool)iEntry.Rows[0]["allowRemoteConnections"];
            inst.Portable = (bool)iEntry.Rows[0]["portable"];

            TzQueryAttachment attach = null;
            if (inst.Portable)
            {
                attach = readQuery.Attachments["setup"];
                if (attach == null)
                    return TzCommandError.ERR_TOPALANYWHERE_NOT_FOUND;
                inst.SetupPath = defaults.GetTempFileFullPath("setup.exe", true);
                File.Move(attach.filePath, inst.SetupPath);
            }

            string message;
            ObbenixInstanceQueryManager.NewInstance(inst, out message);
            if (message != null)
            {
                var error = TZ_CI.AddErrorMessage(message);
                if (error != TzCommandError.NONE)
                    return error;
            }
            var instances = TZ_CI.ds_out.Tables.Add("Instances");
            instances.Columns.Add("name", typeof(string));
            instances.Columns.Add("aliasName", typeof(string));
            instances.Columns.Add("isInstance", typeof(bool));
            instances.Columns.Add("isRunning", typeof(bool));
            instances.Columns.Add("autoStart", typeof(bool));
            instances.Columns.Add("serverIP", typeof(string));
            instances.Columns.Add("port", typeof(ushort));
            DataRow dr = instances.NewRow();
            dr["name"] = inst.Name;
            dr["aliasName"] = inst.AliasName;
            dr["isInstance"] = inst.IsInstance;
            dr["isRunning"] = inst.IsRunning;
            dr["autoStart"] = inst.AutoStart;
            dr["serverIP"] = inst.ServerIP;
            dr["port"] = inst.ServerPort;
            instances.Rows.Add(dr);

            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllRemoveObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            var iName = (string)iEntry.Rows[0]["name"];

            bool removeDB = true;
            bool removeFiles = true;

            if (iEntry.Columns.Contains("removeDB"))
                removeDB = (bool)iEntry.Rows[0]["removeDB"];
            if (iEntry.Columns.Contains("removeFiles"))
                removeFiles = (bool)iEntry.Rows[0]["removeFiles"];

            string message;
            ObbenixInstanceQueryManager.RemoveInstance(iName, removeDB, removeFiles, out message);
            if (message != null)
            {
                var error = TZ_CI.AddErrorMessage(message);
                if (error != TzCommandError.NONE)
                    return error;
            }
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllStartObbenixInstance()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            bool isOk = ObbenixInstanceQueryManager.StartInstance(iName, out errorMessage);
            if (isOk)
            {
                if (errorMessage != null)
                    TZ_CI.AddErrorMessage(errorMessage);
            }
            else if (errorMessage != null)
                return TZ_CI.AddErrorMessage(errorMessage);

            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllStopObbenixInstance()
        {
            var iName = (string)TZ_CI.ds_in.Tables["Instance"].Rows[0]["name"];
            string errorMessage;
            bool isOk = ObbenixInstanceQueryManager.StopInstance(iName, out errorMessage);
            if (isOk)
            {
                if (errorMessage != null)
                    TZ_CI.AddErrorMessage(errorMessage);
            }
            else if (errorMessage != null)
                return TZ_CI.AddErrorMessage(errorMessage);
            return TzCommandError.NONE;
        }
        //------------------------------------------------------------------------------------------------------------------------------------------
        internal TzCommandError bllEditObbenixInstance()
        {
            var iEntry = TZ_CI.ds_in.Tables["Instance"];
            var iName = (string)iEntry.Rows[0]["name"];
            var iAlias = (string)iEntry.Rows[0]["aliasName"];
            var iAutoStart = (bool)iEntry.Rows[0]["autoStart"];

            var portable = (bool)iEntry.Rows[0]["portable"];
            string message;
            TzQueryAttachment attach = null;
            string setupPath = string.Empty;
            if (portable)
            {
                attach = readQuery.Attachments["setup"];
                if (attach != null)
                {
                    setupPath = defaults.GetTempFileFullPath("setup.exe", true);
                    File.Move(attach.filePath, setupPath);
                }
            }

            if (ObbenixInstanceQueryManager.EditInstance(iName, ref iAlias, iAutoStart, portable, setupPath, out message))
            {
                var instance = TZ_CI.ds_out.Tables.Add("Instance");
                instance.Columns.Add("aliasName", typeof(string));
                DataRow dr = instance.NewRow();
                dr["aliasName"] = iAlias;
                instance.Rows.Add(dr);
                if (message != null)
                    TZ_CI.AddErrorMessage(message);
            }
            else if (message != null)
                return TZ_CI.AddErrorMessage(message);
            return TzCommandError.NONE;
        }
    }
}
