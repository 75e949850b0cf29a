/*
 * Holds one shared settings provider: Init installs the given one or an XML provider, loads its
 * settings, and ignores any later calls.
 */
using JalraRex.Configurations;

namespace JalraRex
{
    public static class ServiceLocator
    {
        public static bool _isInited = false;
        public static ISettingsProvider SettingsProvider { get; private set; }

        public static void Init(ISettingsProvider settingsProvider = null)
        {
            if (_isInited) return;

            SettingsProvider = settingsProvider ?? new XmlSettingsProvider();

            SettingsProvider.LoadSettings();

            // Set only after LoadSettings returns, so if loading throws, a later Init call tries
            // again.
            _isInited = true;
        }
    }
}
