using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    /// <summary>
    /// Verwaltung der Obbenix-Instanzen über den Server (TzNetClient); genutzt von den Instanz-Dialogen
    /// (TzFormObbenixInstances, ObbenixInstancesControl, TzFormServerSettings). Die Datenbanken der Instanz verwaltet
    /// derselbe Client (TzFormServerSettings gibt ihn dem DBManagementControl als IDBQueryManager).
    /// </summary>
    public interface IObbenixInstanceQueryManager : IDBQueryManager
    {
        string SqlInstance { get; }
        string SqlLogin { get; }
        string SqlPassword { get; }
        bool SqlSSPI { get; }

        List<ObbenixInstance> GetInstances();
        string CheckInstanceName(string name, out string errorMessage);
        void NewInstance(ObbenixInstance instance, out string errorMessage);
        bool EditInstance(string name, ref string aliasName, bool autoStart, bool portable, string setupPath, out string errorMessage);
        bool RemoveInstance(string name, bool deleteDB, bool deleteFiles, out string errorMessage);
        bool StartInstance(string name, out string errorMessage);
        bool StopInstance(string name, out string errorMessage);
    }


    /// <summary>
    /// Angaben zu einer Befehlsausführung eines Clients für die Serveranzeige (IServer.ShowCommandInfo/ShowCommandResult)
    /// </summary>
    public class CmdInfo
    {
        public CmdState state;
        public Guid clientID;
        public Guid cmdID;
        public TzCommand cmd;
        public TzCommandError cmdResult;
        public Exception exception;
        public TzAccessArea area;
        public TzAccessMethod method;
        public bool accessed;
        public bool isModify;
        public DateTime startTime = DateTime.Now;

        public TzCommand Cmd { get { return cmd; } }
        public bool IsModify { get { return isModify; } }

        /// <summary>
        /// Hängt die Angaben als Zeile an die Tabelle "Commands" (neu, wenn t null ist)
        /// </summary>
        public DataTable ToDataTable(DataTable t)
        {
            if (t == null)
            {
                t = new DataTable("Commands");
                t.Columns.Add("clientID", typeof(Guid));
                t.Columns.Add("cmdID", typeof(Guid));
                t.Columns.Add("cmd", typeof(int));
                t.Columns.Add("state", typeof(int));
                t.Columns.Add("result", typeof(int));
                t.Columns.Add("startTime", typeof(DateTime));
            }
            t.Rows.Add(clientID, cmdID, (int)cmd, (int)state, (int)cmdResult, startTime);
            return t;
        }
    }
}
