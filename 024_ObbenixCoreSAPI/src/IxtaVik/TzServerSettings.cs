/*
 * Holds the server settings that are stored as XML: global server tuning values plus a list of
 * named instances, each with its own database settings. Loading copies the SQL values into the
 * static TzTypesSettings defaults and checks each instance's database settings. NewInstance,
 * SaveInstance and RemoveInstance each load a fresh copy from the settings file, change that copy
 * and save it, so what they edit is the file; NewInstance and RemoveInstance also update this
 * object's own list. Because they load with init set, each of those calls also replaces the shared
 * object that GetInstance returns. Current resolves the instance named by
 * TzTypesSettings.ServerInstance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IxtaVik;

namespace IxtaVik
{
    public partial class TzServerSettings : TzSettings
    {
        public const string ServiceName = "OBBENIX Server";
        public const string InitTableName = "_INIT_";

        /// <summary>
        /// Marked XmlIgnore, like the other runtime-only members below, so it is never read from or
        /// written to the settings file.
        /// </summary>
        [XmlIgnore]
        public bool IsService;

        #region Variables

        public int LogInterval = 200;
        public int MaxLogSize = 10485760;
        public int SysCmdWaitDelay = 1000;
        public int DropDelay = 1000;
        public int RestoreDelay = 3000;
        public int AbortDelay;
        public int MaxUsers = 1000;
        public int MaxRecentClients = 10;
        public bool UseHiddenTasks;
        public int MaxVisibleCommands = 1000;
        public int MinVisibleCommands = 500;
        public int ReverseSelectionCount = 200;
        public int NetInitTimeout = 15;
        public int StartingPeriod = 300;
        public int StartingInterval = 5;

        [XmlIgnore]
        public string ServerName = ServiceName;

        /// <summary>
        /// XmlSerializer writes byte arrays as base64 text in the settings file.
        /// </summary>
        public byte[] Salt;
        public byte[] MasterRSAP;

        /// <summary>
        /// Private, so XmlSerializer, which handles only public members, never writes it to the
        /// file.
        /// </summary>
        private string _password;
        /// <summary>
        /// Defaults like this one are taken from TzTypesSettings when the object is built; values
        /// present in the file replace them when it is loaded.
        /// </summary>
        public int WorkingSetSize = TzTypesSettings.workingSetSize;
        public bool UseDMSPendingDocuments = false;

        /// <summary>
        /// OnLoad copies these SQL values back into TzTypesSettings, so loading a file changes the
        /// process-wide defaults that the next new settings object starts from.
        /// </summary>
        public int SqlConnectTimeout = TzTypesSettings.SqlConnectTimeout;
        public int SqlLockTimeout = TzTypesSettings.SqlLockTimeout;
        public int SqlStatementTimeout = TzTypesSettings.SqlStatementTimeout;
        public int SqlMaxPoolSize = TzTypesSettings.SqlMaxPoolSize;

        public int SqlConnectRetryCount = TzTypesSettings.SqlConnectRetryCount;
        public int SqlConnectRetryInterval = TzTypesSettings.SqlConnectRetryInterval;
        public bool SqlPooling = TzTypesSettings.SqlPooling;

        [XmlIgnore]
        public byte QueryCompression = TzTypesSettings.CompressionLevel;

        public int SqlFreeSpaceFactor = 2;

        #region Instances

        /// <summary>
        /// Serialized list of stored instances; names are matched with NameIs, and NewInstance
        /// refuses a name that is already present in the file.
        /// </summary>
        public List<ObbenixInstance> Instances = new List<ObbenixInstance>();

        /// <summary>
        /// Fallback instance with an empty name; Init adds it when a missing file leaves the list
        /// empty, and Current returns it when its name matches the server instance.
        /// </summary>
        [XmlIgnore]
        public ObbenixInstance Default = new ObbenixInstance(string.Empty, true);

        [XmlIgnore]
        public ObbenixInstance Current
        {
            get
            {
                // Instances is searched first. If no entry is found, Default is used when its name
                // matches; otherwise a new instance is built. That new instance is not added to
                // Instances, so Save does not store any change made to it.
                var current = this[TzTypesSettings.ServerInstance];
                if (current == null)
                    current = Default.NameIs(TzTypesSettings.ServerInstance) ? Default : new ObbenixInstance(TzTypesSettings.ServerInstance, true, null);
                return current;
            }
        }

        [XmlIgnore]
        public ObbenixInstance this[string instanceName]
        {
            get
            {
                // Returns the first instance that matches by NameIs, or null when none does.
                return Instances.Find(x => x.NameIs(instanceName));
            }
        }

        public static List<ObbenixInstance> GetInstances()
        {
            return GetInstances(true);
        }

        /// <summary>
        /// Die Instanzen aus den Servereinstellungen; init: fehlende Einstellungen mit den Vorgaben anlegen
        /// </summary>
        public static List<ObbenixInstance> GetInstances(bool init)
        {
            // Because init is true, this fresh copy also becomes the shared settings object, and a
            // missing file yields Default through Init.
            var settings = LoadSettings<TzServerSettings>(init, null, false);
            var list = new List<ObbenixInstance>();
            // In portable mode only the first stored instance is returned, so the list must hold
            // at least one; a missing file meets this through Init.
            if (TzTypesSettings.IsPortable)
                list.Add(new ObbenixInstance(settings.Instances[0]));
            else
                foreach (var instance in settings.Instances)
                    list.Add(new ObbenixInstance(instance));
            return list;
        }

        #endregion

        [XmlIgnore]
        public bool IsInstallMode;

        protected override string SettingsPath { get { return TzTypesSettings.FenvaVikSettingsXML; } }
        protected override string REG_KEY { get { return @"Software\Obbenix Software\Obbenix\Obbenix Server"; } }
        protected override Guid ID { get { return new Guid(@"5461E9C5-207D-4F9E-A5FA-36AC7A9B9376"); } }
        /// <summary>
        /// False makes OpenKey use the local machine hive instead of the current user's.
        /// </summary>
        protected override bool HKCU { get { return false; } }
        #endregion Variables

        #region Constructors

        /// <summary>
        /// Builds the server instance with one database from the TzTypesSettings defaults and
        /// passes it to SaveInstance. SaveInstance only updates a stored instance of the same name
        /// and throws if the file has none.
        /// </summary>
        public override void Create()
        {
            var instance = new ObbenixInstance(TzTypesSettings.ServerInstance, true);

            instance.AutoStart = true;
            instance.ServerPort = TzTypesSettings.ServerPort;

            var db = new DradeRen();
            instance.DBSettings.AddDB(db);

            db.Instance = TzTypesSettings.SqlInstance;
            db.Database = TzTypesSettings.DBName;
            db.Login = TzTypesSettings.saUser;
            db.SSPI = TzTypesSettings.useSSPI;

            SaveInstance(instance);
        }

        /// <summary>
        /// Public parameterless constructor needed by XmlSerializer and by Activator.CreateInstance
        /// in LoadSettings.
        /// </summary>
        public TzServerSettings()
        {

        }

        public override void OnLoad()
        {
            // The base runs first so the general values are set before the SQL ones; all of this
            // runs only after deserialization, never for a new object built because the file is
            // missing.
            base.OnLoad();
            TzTypesSettings.SqlConnectTimeout = SqlConnectTimeout;
            TzTypesSettings.SqlLockTimeout = SqlLockTimeout;
            TzTypesSettings.SqlStatementTimeout = SqlStatementTimeout;
            TzTypesSettings.SqlMaxPoolSize = SqlMaxPoolSize;

            TzTypesSettings.SqlConnectRetryCount = SqlConnectRetryCount;
            TzTypesSettings.SqlConnectRetryInterval = SqlConnectRetryInterval;
            TzTypesSettings.SqlPooling = SqlPooling;

            foreach (var instance in Instances)
                instance.CheckDBSettings();
        }

        /// <summary>
        /// LoadSettings calls this only when the file does not exist and init is true; an empty
        /// list then receives Default with its database list cleared.
        /// </summary>
        protected override void Init()
        {
            try
            {
                bool fromReg = false;

                if (Instances.Count == 0)
                {
                    if (!fromReg)
                        Default.DBSettings.Clear();
                    Instances.Add(Default);
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.Init", ex);
                throw;
            }
        }

        #endregion Constructors

        public override bool Save(bool throwException = false, string settingsPath = null)
        {
            return base.Save(throwException, settingsPath);
        }

        #region AddInstance
        public void NewInstance(ObbenixInstance instance)
        {
            try
            {
                // The duplicate check runs against the file copy, not against this object's
                // Instances.
                var settings = LoadSettings<TzServerSettings>(true, null, false);

                for (int index = 0; index < settings.Instances.Count; index++)
                {
                    var item = settings.Instances[index];
                    if (item.NameIs(instance.Name))
                        throw new Exception("Instance allready exists");
                }

                // The stored entry is a separate object filled by CopyFieldsTo. The caller's own
                // object goes into this object's Instances, and only after the save has returned.
                var newInstance = new ObbenixInstance(instance.Name, instance.IsInstance);

                TzIxtaVikHelper.CopyFieldsTo(instance, newInstance);

                settings.Instances.Add(newInstance);
                settings.Save();

                Instances.Add(instance);
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.NewInstance", ex);
                throw;
            }
        }

        /// <summary>
        /// Legt die Standardinstanz (TzTypesSettings.ServerInstance) mit der Datenbank db an und speichert die
        /// Einstellungen (FenvaVik -install nach dem Anlegen der Datenbank)
        /// </summary>
        public ObbenixInstance CreateInstance(DradeRen db)
        {
            try
            {
                var instance = new ObbenixInstance(TzTypesSettings.ServerInstance, true, db);
                instance.AutoStart = true;
                instance.ServerPort = TzTypesSettings.ServerPort;

                // Unlike NewInstance, this adds to this object and saves this object directly;
                // Save(true) makes a write failure throw, which is logged and rethrown here.
                Instances.Add(instance);
                Save(true);
                return instance;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.CreateInstance", ex);
                throw;
            }
        }

        public void SaveInstance(ObbenixInstance instance, Action<ObbenixInstance> dbSettingsHandler = null)
        {
            try
            {
                // The handler runs only for a found instance, after its copied fields have been
                // saved; if no name matches, "Instance not found" is thrown.
                var settings = LoadSettings<TzServerSettings>(true, null, false);

                foreach (var item in settings.Instances)
                {
                    if (item.NameIs(instance.Name))
                    {
                        TzIxtaVikHelper.CopyFieldsTo(instance, item);
                        settings.Save();

                        if (dbSettingsHandler != null)
                            dbSettingsHandler(instance);

                        return;
                    }
                }

                throw new Exception("Instance not found");
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.SaveInstance", ex);
                throw;
            }
        }

        public void RemoveInstance(string instanceName)
        {
            try
            {
                // The file copy drops the instance if it holds it, but the exception below depends
                // only on this object's list. A name that exists only in the file is still removed
                // from the file and then reported as not found.
                var settings = LoadSettings<TzServerSettings>(true, null, false);

                foreach (var item in settings.Instances)
                {
                    if (item.NameIs(instanceName))
                    {
                        // Removing inside the foreach is acceptable here only because the loop is
                        // left right afterwards.
                        settings.Instances.Remove(item);
                        settings.Save();
                        break;
                    }
                }

                foreach (var instance in Instances)
                {
                    if (instance.NameIs(instanceName))
                    {
                        Instances.Remove(instance);
                        return;
                    }
                }

                throw new Exception(String.Format("Obbenix Instance '{0}' not found", instanceName));
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerSettings.RemoveInstance", ex);
                throw;
            }
        }
        #endregion AddInstance

        public bool Contains(string instance)
        {
            return this[instance] != null;
        }

        public override void SetXMLOverrides(XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
        {
            base.SetXMLOverrides(overrides, keys);
            // Only the first instance contributes overrides, and GetSerializer builds its cache
            // key from them.
            if (Instances.Count > 0)
                ((IXmlAttributeOverrides)Instances[0]).SetXMLOverrides(overrides, keys);
        }
    }
}
