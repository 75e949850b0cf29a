using SelviRel;
using LanviRa;

namespace DradeRia.PaymentOrder
{
    public static class PublicSettingsSerializer
    {
        /// <summary>
        /// Convert a string to PublicSettings
        /// </summary>
        /// <param name="input">The settings as a string</param>
        /// <returns>Returns a PublicSettings object</returns>
        public static PublicSettings Deserialize(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return new PublicSettings { TextFields = DefaultTextFields.TextFields };

            var settings = CustomSerializer.Deserialize(input) as PublicSettings;

            if (settings.Pain001Settings.Synchronize != null || settings.CamtSettings.Synchronize != null)
            {
                settings.Synchronize = settings.Pain001Settings.Synchronize == true || settings.CamtSettings.Synchronize == true;
                settings.Pain001Settings.Synchronize =  null;
                settings.CamtSettings.Synchronize = null;
            }

            return settings;
        }

        /// <summary>
        /// Convert a PublicSettings object to a string
        /// </summary>
        /// <param name="settings">PublicSettings object to convert</param>
        /// <returns>Returns a string</returns>
        public static string Serialize(PublicSettings settings)
        {
            return CustomSerializer.Serialize(settings, true);
        }
    }
}
