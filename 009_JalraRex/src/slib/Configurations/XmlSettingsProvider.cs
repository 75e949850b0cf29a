using System.IO;
using IxtaVik;

namespace JalraRex.Configurations
{
    public class XmlSettingsProvider : BaseSettingsProvider<TzServerSettings>
    {
        private string _filePath;

        public XmlSettingsProvider(string fileName = null)
        {
            if (fileName == null)
            {
                fileName = "FenvaVikSettings.xml";
            }
            _filePath = Path.Combine(TzTypesSettings.GetCommonAppDirectory(""), fileName);
        }

        protected override void OnLoadSettings()
        {
            var isNew = _serverSettings == null;

            _serverSettings = TzSettings.LoadSettings<TzServerSettings>(true, _filePath, true);

            if(isNew && _serverSettings != null)
            {
                // If the XML if fresh new, the master password (certificate) 
                // was not set yet. We like to save settings to set a new GUID 
                // as master password. This should work for all Applications like
                // DESigner, ServerAdmin, ServerService, ServerResolver etc.,
                // where this class is used to read and write Obbenix ServerSettings.
                SaveSettings();
            }
        }

        protected override void OnSaveSettings()
        {
            if (_serverSettings == null)
            {
                return;
            }

            if (_serverSettings.MasterRSAP == null)
            {
                _serverSettings.MasterPassword = System.Guid.NewGuid().ToString();
            }
            _serverSettings.Save(false, _filePath);
        }
    }
}//ns
