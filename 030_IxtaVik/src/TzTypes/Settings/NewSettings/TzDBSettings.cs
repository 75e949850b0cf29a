/*
 * Holds database connection settings grouped by SQL server: Servers holds ObbenixSQLServer
 * objects, each with its own Databases list. The Databases property flattens those lists and links
 * each entry to its server by instance name. All lookups compare IDs and server names with
 * EqualNoCase, and the indexers hand out new DradeRen objects built from the stored entries. Init
 * seeds a single database from registry values, falling back to TzTypesSettings defaults, then
 * replaces the list with it and saves. XML output uses XmlSerializer with attribute overrides from
 * the base class and the first server.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using IxtaVik;

namespace IxtaVik
{
    public class TzDBSettings : TzSettings
    {
        public bool UseZip;
        [XmlIgnore]
        public String Instance;
        [XmlIgnore]
        public Object Tag;
        public bool AllowOverwrite = true;
        /// <summary>
        /// Read by GetBackupPath to decide whether backups go into a per-day subfolder named by
        /// SubDir.
        /// </summary>
        public bool UseDateSubdir = true;

        #region XML Settings Section - Public Static

        /// <summary>
        /// Returns an empty string when no server has any database, even if Servers is not empty.
        /// The keys select which overrides are applied before serializing.
        /// </summary>
        public static String SettingsToXML(TzDBSettings dbSettings, params TzSettingsKey[] keys)
        {
            if (dbSettings.Count == 0) return String.Empty;
            var overrides = new XmlAttributeOverrides();
            dbSettings.SetXMLOverrides(overrides, keys);
            var xs = GetSerializer(typeof(TzDBSettings), overrides);
            using (var sw = new Utf8StringWriter())
            {
                xs.Serialize(sw, dbSettings);
                return sw.ToString();
            }
        }

        /// <summary>
        /// A null or empty string yields a new default instance. This path uses a plain serializer
        /// without overrides.
        /// </summary>
        public static TzDBSettings SettingsFromXML(String xml)
        {
            if (String.IsNullOrEmpty(xml)) return new TzDBSettings();
            var xs = new XmlSerializer(typeof(TzDBSettings));
            using (StringReader sr = new StringReader(xml))
            {
                return (TzDBSettings)xs.Deserialize(sr);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Primary storage; every database lookup in this class goes through these servers'
        /// Databases lists.
        /// </summary>
        public List<ObbenixSQLServer> Servers = new List<ObbenixSQLServer>();

        /// <summary>
        /// Datenbanken im alten Format der Einstellungen; ObbenixInstance übernimmt sie beim Laden in Servers.
        /// </summary>
        public List<DradeRen> DBList = new List<DradeRen>();

        /// <summary>
        /// Rebuilt on every access, with servers in list order and each server's databases in
        /// order. Entries are the stored objects, so filling a missing Server here changes them
        /// permanently. An entry whose Instance matches no server keeps a null Server.
        /// </summary>
        [XmlIgnore]
        public IReadOnlyList<DradeRen> Databases
        {
            get
            {
                var dbList = Servers.SelectMany(s => s.Databases).ToList();
                foreach (var db in dbList)
                {
                    if (db.Server == null)
                    {
                        var server = GetServer(db.Instance);
                        if (server != null)
                            db.Server = server;
                    }
                }
                return dbList.AsReadOnly();
            }
        }
        protected override String REG_KEY
        {
            get { return "Software\\Obbenix Software\\Obbenix\\Obbenix Database"; }
        }

        protected override bool HKCU
        {
            get { return false; }
        }

        protected override String SettingsPath
        {
            get { return TzTypesSettings.DradeRenSettingsXML; }
        }

        protected override Guid ID
        {
            get { return new Guid("C733C007-84B7-40AA-94E9-90B0156D88CA"); }
        }

        /// <summary>
        /// Recomputes the flattened list on each read, so looping over Count and the indexer
        /// rebuilds it every time.
        /// </summary>
        public int Count
        {
            get
            {
                return this.Databases.Count;
            }
        }

        /// <summary>
        /// An index outside the flattened list throws ArgumentOutOfRangeException from the
        /// read-only list. The result is a new DradeRen built from the stored entry, not the entry
        /// itself.
        /// </summary>
        public DradeRen this[Int32 index]
        {
            get
            {
                var db = GetDB(index);
                return db == null ? null : new DradeRen(db);
            }
        }

        /// <summary>
        /// Returns null when no database ID matches, ignoring case.
        /// </summary>
        public DradeRen this[String dbID]
        {
            get
            {
                var db = GetDB(dbID);
                return db == null ? null : new DradeRen(db);
            }
        }

        [XmlIgnore]
        public String SubDir
        {
            get
            {
                // Six digits: two-digit year, month and day of the local current date.
                return DateTime.Today.ToString("yyMMdd");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// An empty DradeRen is added first, so the settings still hold one entry when the registry
        /// cannot be read.
        /// </summary>
        protected override void Init()
        {
            DradeRen db = new DradeRen();
            AddDB(db);

            RegistryKey key = null;

            try
            {
                key = OpenKey(true);
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("TzDBSettings.Init.1", e);
            }
            // key ends up as the result of OpenKey(false) when that call succeeds; only when it
            // throws does the earlier OpenKey(true) result remain.
            try
            {
                key = OpenKey(false);
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("TzDBSettings.Init.2", e);
            }

            if (key == null) 
                return;
            
            try
            {
                // Each value falls back to its TzTypesSettings default when the registry has no
                // entry. SSPI is stored as text and parsed with Convert.ToBoolean.
                db.Instance = (String) key.GetValue("Instance", TzTypesSettings.SqlInstance);
                db.Database = (String)key.GetValue("DataBase", TzTypesSettings.DBName);
                db.SSPI = Convert.ToBoolean(key.GetValue("SSPI", TzTypesSettings.useSSPI.ToString()));
                db.Login = (String)key.GetValue("Login", TzTypesSettings.saUser);

                String rsaParams = (String)key.GetValue("RSA", TzTypesSettings.RSA);
                // The password is kept RSA-encrypted as bytes. The default is the default password
                // encrypted with the default RSA parameters, and if decryption fails the plain
                // default password is used instead.
                Byte[] passBuf = (Byte[])key.GetValue("RSAP", TzUtils.RSAEncryptString(TzTypesSettings.saPassword, TzTypesSettings.RSA));
                try
                {
                    db.Password = TzUtils.RSADecryptString(passBuf, rsaParams);
                }
                catch
                {
                    db.Password = TzTypesSettings.saPassword;
                }
                // The AddDB call above created a server from the db before its Instance and
                // credentials were read, so the list is rebuilt here to create the server from the
                // filled values. The result is then persisted.
                Clear();
                AddDB(db);
                Save(true, null);
            }
            catch (Exception e)
            {
                TzTypesSettings.LogException("TzDBSettings.Init.3", e);
            }
        }

        /// <summary>
        /// With checkIsExists set, a duplicate ID throws. Without it, a duplicate is silently not
        /// added, but a missing server for its instance is still created. When a server with that
        /// name already exists, its login, password and SSPI are left unchanged.
        /// </summary>
        public void AddDB(DradeRen db, bool checkIsExists = true)
        {
            bool exists = IsDBExists(db);

            if (checkIsExists && exists)
                throw new Exception("Database '" + db.ID + "' allready exists");

            var server = Servers.Find(s => s.Name.EqualNoCase(db.Instance));
            if (server == null)
            {
                server = (db.Server == null) ? new ObbenixSQLServer() : db.Server;
                server.Name = db.Instance;
                server.Checked = db.Checked;
                server.Login = db.Login;
                server.Password = db.Password;
                server.SSPI = db.SSPI;
                Servers.Add(server);
            }

            if (!exists)
                server.Databases.Add(db);
        }

        /// <summary>
        /// The entry is found by ID, but it is removed from the server whose name matches the
        /// Instance of the passed db.
        /// </summary>
        public void RemoveDB(DradeRen db)
        {
            var dbInstance = GetDB(db.ID);
            if (dbInstance != null)
                Servers.Find(s => s.Name.EqualNoCase(db.Instance)).Databases.Remove(dbInstance);

        }

        /// <summary>
        /// When IDs repeat, the first entry in flattened order is kept.
        /// </summary>
        public Dictionary<String, DradeRen> GetDictionary()
        {
            var dic = new Dictionary<String, DradeRen>();
            foreach (var db in this.Databases)
            {
                if (dic.ContainsKey(db.ID) == false)
                    dic.Add(db.ID, db);
            }
            return dic;
        }

        public Boolean IsDBExists(DradeRen db)
        {
            return IsDBExists(db.ID);
        }

        public Boolean IsDBExists(String dbID)
        {
            return this.Databases.Any(x => x.ID.EqualNoCase(dbID));
        }

        public String ToXML(params TzSettingsKey[] keys)
        {
            return TzDBSettings.SettingsToXML(this, keys);
        }

        /// <summary>
        /// Existing servers are dropped and replaced by new ObbenixSQLServer objects built from the
        /// parsed ones; DBList is not touched.
        /// </summary>
        public void FromXML(String xml)
        {
            Servers.Clear();
            TzDBSettings dbSettings = SettingsFromXML(xml);
            foreach (var s in dbSettings.Servers)
            {
                Servers.Add(new ObbenixSQLServer(s, false, true));
            }
        }

        /// <summary>
        /// The index runs over the flattened order: all databases of the first server, then those
        /// of the next, and so on.
        /// </summary>
        public DradeRen GetDB(Int32 index)
        {
            return Databases[index];
        }

        public DradeRen GetDB(String dbID)
        {
            var dbList = Databases.ToList();
            return dbList.Find(x => x.ID.EqualNoCase(dbID));
        }

        public ObbenixSQLServer  GetServer(String name)
        {
            return Servers.Find(x => x.Name.EqualNoCase(name));
        }

        /// <summary>
        /// True only when the ID is found, the database is not inactive and its Error is
        /// TzCommandError.OK.
        /// </summary>
        public Boolean IsOK(String dbID)
        {
            DradeRen db = GetDB(dbID);
           return db != null && db.IsInactive == false &&  db.Error == TzCommandError.OK;
        }
        
        public void Clear()
        {
            foreach (var server in Servers)
                server.Databases.Clear();
            Servers.Clear();
        }
        
        public void AddServer(ObbenixSQLServer server)
        {
            Servers.Add(server);
        }

        /// <summary>
        /// Always serializes with the backup info, backup list and backup path keys. Any existing
        /// file is overwritten, and StreamWriter with Encoding.UTF8 writes a byte-order mark.
        /// </summary>
        public void Save(String filePath)
        {
            var overrides = new XmlAttributeOverrides();
            SetXMLOverrides(overrides, TzSettingsKey.withBackupInfo, TzSettingsKey.withBackups, TzSettingsKey.withBackupPath);
            XmlSerializer serializer = GetSerializer(this.GetType(), overrides);
            using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                serializer.Serialize(sw, this);
            }
        }

        /// <summary>
        /// Only Servers[0] adds overrides; with no servers, only the base class overrides are set.
        /// </summary>
        public override void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
        {
            base.SetXMLOverrides(overrides, keys);
            if (Servers.Count > 0)
            {
                IXmlAttributeOverrides ia = Servers[0] as IXmlAttributeOverrides;
                ia.SetXMLOverrides(overrides, keys);
            }
        }

        /// <summary>
        /// Uses the server's BackupPath, or BackupDirectory when that is empty, optionally adds the
        /// date subfolder, and names the file PathID plus ".backup". For example, BackupPath D:\Bak
        /// and PathID main give D:\Bak\yyMMdd\main.backup.
        /// </summary>
        public string GetBackupPath(DradeRen db)
        {
            var server = GetServer(db.Instance);
            String backupPath = server.BackupPath;
            if (String.IsNullOrEmpty(backupPath))
                backupPath = server.BackupDirectory;

            if (UseDateSubdir)
                backupPath = Path.Combine(backupPath, SubDir);

            return Path.Combine(backupPath, db.PathID + ".backup");

        }

        #endregion
    }
}
