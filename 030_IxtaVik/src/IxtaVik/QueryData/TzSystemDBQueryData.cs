using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Reorganisieren und Verkleinern einer Datenbank (CMD_SYSTEM_REINDEX_SHRINK_DB); die Antwort bringt Grösse,
    /// Anzahl Mandanten und Benutzer der Datenbank.
    /// </summary>
    public class ShrinkDBQueryData : TzQueryData
    {
        public string dbID = string.Empty;
        public string dbSize = string.Empty;
        public int countClients;
        public int countUsers;

        protected override TzCommand Command => TzCommand.CMD_SYSTEM_REINDEX_SHRINK_DB;

        public TzQuery ClientSend(string dbID)
        {
            this.dbID = dbID;
            return ClientSend();
        }
    }

    /// <summary>
    /// Zustand einer Datenbank, den der Server den Systemclients meldet (CMD_SYSTEM_DB_INFO).
    /// </summary>
    public class SystemDBInfoQueryData : TzQueryData
    {
        public string dbID = string.Empty;
        public string dbSize = string.Empty;
        public int countClients;
        public int countUsers;
        public bool isInactive;

        protected override TzCommand Command => TzCommand.CMD_SYSTEM_DB_INFO;

        public TzQuery ClientSend(string dbID)
        {
            this.dbID = dbID;
            return ClientSend();
        }
    }

    /// <summary>
    /// Löschen einer Datenbank (CMD_SYSTEM_DB_DELETE), auf Wunsch nur aus der Registrierung.
    /// </summary>
    public class DeleteDBQueryData : TzQueryData
    {
        public DradeRen db;
        public bool unregisterDB;

        protected override TzCommand Command => TzCommand.CMD_SYSTEM_DB_DELETE;

        public TzQuery ClientSend(DradeRen db)
        {
            this.db = db;
            return ClientSend();
        }
    }

    /// <summary>
    /// Die Mandanten einer Datenbank (CMD_SYSTEM_DB_CLIENTS).
    /// </summary>
    public class DBClientsQueryData : TzQueryData
    {
        public string dbID = string.Empty;
        public List<TzDataRow> clients = new List<TzDataRow>();

        protected override TzCommand Command => TzCommand.CMD_SYSTEM_DB_CLIENTS;

        public TzQuery ClientSend(string dbID)
        {
            this.dbID = dbID;
            return ClientSend();
        }
    }

    /// <summary>
    /// Die Benutzer einer Datenbank (CMD_SYSTEM_DB_USERS).
    /// </summary>
    public class DBUsersQueryData : TzQueryData
    {
        public string dbID = string.Empty;
        public List<TzDataRow> users = new List<TzDataRow>();

        protected override TzCommand Command => TzCommand.CMD_SYSTEM_DB_USERS;

        public TzQuery ClientSend(string dbID)
        {
            this.dbID = dbID;
            return ClientSend();
        }
    }
}
