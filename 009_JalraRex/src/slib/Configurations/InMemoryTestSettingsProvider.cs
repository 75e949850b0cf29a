using System;
using IxtaVik;

namespace JalraRex.Configurations
{
    /// <summary>
    /// In-Memory settings provider.
    /// </summary>
    public class InMemoryTestSettingsProvider : BaseSettingsProvider<TzServerSettings>
    {
        protected override void OnLoadSettings()
        {
            if (_serverSettings == null)
            {
                // Settings for In-Memory apps
                // The installation Localization and Log paths must be valid
                // and the SQL connection settings in the server object must be valid
                // for now we use a file type settings
                _serverSettings      = TzSettings.LoadSettings<TzServerSettings>(true, null, true);
                foreach (ObbenixInstance inst in _serverSettings.Instances)
                {
                    inst.AutoShrinkDB        = false;
                    inst.AutoBackupDB        = false;
                    inst.AutoCreateDB        = true;
                    inst.SendSystemInfo      = false;
                }
            }
        }
        
        protected override void OnSaveSettings()
        {
        }
    }
}//ns
