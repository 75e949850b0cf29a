using System;
using IxtaVik;

namespace JalraRex.Configurations
{
    /// <summary>
    /// In-Memory settings provider.
    /// </summary>
    /// <typeparam name="T">The settings type.</typeparam>
    public class InMemorySettingsProvider<T> : BaseSettingsProvider<T>
                                               where T : IServerSettings, new()
    {
        protected override void OnLoadSettings()
        {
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
            // In-Memory settings are not persistent
        }
    }
}//ns
