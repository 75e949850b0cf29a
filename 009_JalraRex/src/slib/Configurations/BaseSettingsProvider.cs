/*
 * Base for settings providers that hold one server settings object of type T behind a single lock.
 * Subclasses fill or persist that object in OnLoadSettings and OnSaveSettings. LoadSettings then
 * copies the current instance's SQL connection values, along with the shared SQL timeouts and pool
 * options, into the static TzTypesSettings. After that it calls CheckDBSettings on every instance.
 * Reads, loads and saves all take the same lock.
 */
using IxtaVik;

namespace JalraRex.Configurations
{
    public abstract class BaseSettingsProvider<T> : ISettingsProvider<T>, ISettingsProvider
                                                                      where T : IServerSettings
    {
        protected T _serverSettings;

        public T Settings
        {
            get
            {
                lock (_syncSettings)
                {
                    return _serverSettings;
                }
            }
        }

        /// <summary>
        /// The non-generic interface view returns the same object as the typed property.
        /// </summary>
        IServerSettings ISettingsProvider.Settings => Settings;

        protected abstract void OnLoadSettings();

        public void LoadSettings()
        {
            lock (_syncSettings)
            {
                // OnLoadSettings must leave _serverSettings set, because the lines below read it
                // directly.
                OnLoadSettings();

                // Update the database paths to the Application class
                ObbenixInstance current = _serverSettings.Instances.Find(i => i.NameIs(Settings.Current.Name));
                // The Settings call above takes _syncSettings again on the same thread, which a C#
                // lock allows. Only the first database of the matching instance is copied; with no
                // match or no databases, the earlier TzTypesSettings connection values stay in
                // place.
                if (current != null && current.DBSettings.Databases.Count > 0)
                {
                    DradeRen sqlSettings = current.DBSettings.Databases[0];

                    TzTypesSettings.DBName          = sqlSettings.Database;
                    TzTypesSettings.SqlInstance     = sqlSettings.Instance;
                    TzTypesSettings.useSSPI         = sqlSettings.SSPI;
                    TzTypesSettings.saUser          = sqlSettings.Login;
                    TzTypesSettings.saPassword      = sqlSettings.Password;
                }
                TzTypesSettings.SqlConnectTimeout     = _serverSettings.SqlConnectTimeout;
                TzTypesSettings.SqlLockTimeout        = _serverSettings.SqlLockTimeout;
                TzTypesSettings.SqlStatementTimeout   = _serverSettings.SqlStatementTimeout;
                TzTypesSettings.SqlMaxPoolSize        = _serverSettings.SqlMaxPoolSize;
                TzTypesSettings.SqlConnectRetryCount  = _serverSettings.SqlConnectRetryCount;
                TzTypesSettings.SqlConnectRetryInterval = _serverSettings.SqlConnectRetryInterval;
                TzTypesSettings.SqlPooling              = _serverSettings.SqlPooling;

                // Initialize DB certificates etc...
                foreach (ObbenixInstance inst in _serverSettings.Instances)
                {
                    inst.CheckDBSettings();
                }
            }
        }

        protected readonly object _syncSettings = new object();

        protected abstract void OnSaveSettings();

        public void SaveSettings()
        {
            lock (_syncSettings)
            {
                OnSaveSettings();
            }
        }
    }
}//ns
