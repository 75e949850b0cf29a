/*
 * Init overwrites TzTypesSettings' static debug flag and localization ID with the given values on
 * every call.
 */
using IxtaVik;

namespace Obbenix.Core.Migration
{
    public static class CoreTypesSettings
    {
        public static void Init( bool IsDebugMode, int LocalizationID)
        {
            TzTypesSettings.isDebugMode = IsDebugMode;
            TzTypesSettings.LocalizationID = LocalizationID;
        }
    }
}
