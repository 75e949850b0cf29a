using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Agent (013 TzServerAgent.GetInstances): die Instanzen des Servers als Tabelle "Instances"
    /// (aus dem ungebauten JalraRex/Commands/TzNetClientImpl/TzNetClientCommands.cs hierher verschoben)
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetObbenixInstances()
        {
            var instances = ObbenixInstanceHelper.GetInstances();
            var outTable = ds_out.Tables.Add("Instances");
            outTable.Columns.Add("name", typeof(string));
            outTable.Columns.Add("isInstance", typeof(bool));
            outTable.Columns.Add("aliasName", typeof(string));
            outTable.Columns.Add("isRunning", typeof(bool));
            outTable.Columns.Add("autoStart", typeof(bool));
            outTable.Columns.Add("serverIP", typeof(string));
            outTable.Columns.Add("serverPort", typeof(ushort));
            outTable.Columns.Add("sysLogin", typeof(string));
            outTable.Columns.Add("sysPassword", typeof(string));
            outTable.Columns.Add("sysCertThumbprint", typeof(string));
            outTable.Columns.Add("allowRemoteConnections", typeof(bool));
            outTable.Columns.Add("certThumbprint", typeof(string));
            outTable.Columns.Add("onlySSL", typeof(bool));
            outTable.Columns.Add("portable", typeof(bool));
            outTable.Columns.Add("version", typeof(string));
            foreach (var i in instances)
            {
                if (i.IsInstance)
                {
                    DataRow dr = outTable.NewRow();
                    dr["name"] = i.Name;
                    dr["isInstance"] = i.IsInstance;
                    dr["aliasName"] = i.AliasName;
                    dr["isRunning"] = i.FindProcess() != null;
                    dr["autoStart"] = i.AutoStart;
                    dr["serverIP"] = i.ServerIP;
                    dr["serverPort"] = i.ServerPort;
                    dr["sysLogin"] = i.SysLogin;
                    dr["sysPassword"] = i.SysPassword;
                    dr["sysCertThumbprint"] = i.SysCertThumbprint;
                    dr["allowRemoteConnections"] = i.AllowRemoteConnections;
                    dr["certThumbprint"] = i.CertThumbprint;
                    dr["onlySSL"] = i.OnlySSL;
                    dr["portable"] = i.Portable;
                    dr["version"] = i.Version;
                    outTable.Rows.Add(dr);
                }
            }
            return TzCommandError.NONE;
        }
    }
}
