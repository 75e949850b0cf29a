/*
 * Keeps server settings of type T in a ServerSettings.json file in the application data directory,
 * read and written as UTF-8 through ObbenixObjectSerializer. When there is no file, or the file
 * yields null, a new T is made with auto-create and remote connections on, and shrink, backup and
 * system-info sending off.
 */
using System.IO;
using System.Text;
using IxtaVik;

namespace JalraRex.Configurations
{
    public class JsonSettingsProvider<T> : BaseSettingsProvider<T>
                                                                   where T : IServerSettings, new()
    {
        /// <summary>
        /// As a static field of a generic class, the path is computed once for each closed type T,
        /// before that type is first used, so later changes to AppDataDirectory are not seen.
        /// </summary>
        private static string _settingsPath = Path.Combine(TzTypesSettings.AppDataDirectory, "ServerSettings.json");

        protected override void OnLoadSettings()
        {
            // Load settings
            if (File.Exists(_settingsPath))
            {
                string json = File.ReadAllText(_settingsPath, Encoding.UTF8);
                _serverSettings = new ObbenixObjectSerializer().Deserialize<T>(json);
            }

            // With no file on a reload, an object loaded earlier is kept rather than replaced by
            // defaults.
            if (_serverSettings == null)
            {
                // Settings for In-Memory apps
                // The installation Localization and Log paths must be valid
                // and the SQL connection settings in the server object must be valid
                _serverSettings      = new T();
                _serverSettings.Current.AutoShrinkDB = false;
                _serverSettings.Current.AutoBackupDB = false;
                _serverSettings.Current.AutoCreateDB = true;
                _serverSettings.Current.SendSystemInfo = false;
                _serverSettings.Current.AllowRemoteConnections = true;
            }
        }

        protected override void OnSaveSettings()
        {
            string json = new ObbenixObjectSerializer().Serialize(_serverSettings);

            File.WriteAllText(_settingsPath, json, Encoding.UTF8);
        }
    }
}//ns
