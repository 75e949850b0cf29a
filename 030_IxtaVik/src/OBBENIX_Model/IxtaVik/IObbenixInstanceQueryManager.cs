using System;
using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Verwaltung der Obbenix-Instanzen über den Server (TzNetClient); genutzt von den Instanz-Dialogen
    /// (TzFormObbenixInstances, ObbenixInstancesControl, TzFormServerSettings).
    /// </summary>
    public interface IObbenixInstanceQueryManager : IQueryManager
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
    /// Rechte (Security Access Rights) des angemeldeten Benutzers, INetClient.SAR
    /// </summary>
    public class SaR
    {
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
    }
}
