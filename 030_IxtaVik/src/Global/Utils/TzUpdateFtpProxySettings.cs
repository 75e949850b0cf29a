/*
 * Keeps the update proxy settings in three static fields and loads them from, or saves them to, a
 * fixed subkey under the current user's 32-bit registry view. Both methods report failure as false
 * and swallow every exception. Load leaves the fields untouched when the key is missing.
 */
using Microsoft.Win32;

namespace IxtaVik
{
    public static class TzUpdateFtpProxySettings
    {
        public static bool UseProxy = false;
        public static string ProxyAddress = string.Empty;
        public static int Port = 0;

        public static bool LoadProxyPoperties()
        {
            try
            {
                RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32)
                    .OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Update Manager", false);
                if (registryKey == null)
                {
                    return false;
                }
                // Each value falls back to the field's current value when it is absent. Convert
                // throws on a value it cannot parse, which returns false with the earlier fields
                // already updated.
                UseProxy = System.Convert.ToBoolean(registryKey.GetValue("UseProxy", UseProxy));
                ProxyAddress = (string)registryKey.GetValue("ProxyAddress", ProxyAddress);
                Port = System.Convert.ToInt32(registryKey.GetValue("Port", Port));
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool SaveProxyPoperties()
        {
            try
            {
                RegistryKey registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32)
                    .OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Update Manager", true);
                // The key is opened writable and is created when it does not exist yet.
                if (registryKey == null)
                    registryKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32)
                        .CreateSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Update Manager");

                if (registryKey == null)
                    return false;

                // The fields are written as they stand, with no checks on the address or port.
                registryKey.SetValue("UseProxy", UseProxy);
                registryKey.SetValue("ProxyAddress", ProxyAddress);
                registryKey.SetValue("Port", Port);
                registryKey.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
