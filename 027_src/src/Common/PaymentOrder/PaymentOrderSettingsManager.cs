using System;
using Newtonsoft.Json;
using LanviRa;

namespace IxtaVik.PaymentOrder
{
    /// <summary>
    /// Class to manage the public payment order settings
    /// </summary>
    public class PaymentOrderSettingsManager
    {
        /// <summary>
        /// Convert a string to IPaymentOrderSettings
        /// </summary>
        /// <param name="settings">The settings as a string</param>
        public static IPaymentOrderSettings SettingsFromString(string settings)
        {
            // The as-cast returns null, rather than throwing, when the deserialized object does
            // not implement IPaymentOrderSettings.
            return CustomSerializer.Deserialize(settings) as IPaymentOrderSettings;
        }

        /// <summary>
        /// Convert an IPaymentOrderSettings object to a string
        /// </summary>
        /// <param name="settings">IPaymentOrderSettings object to convert</param>
        public static string SettingsToString(IPaymentOrderSettings settings)
        {
            // The result is meant to be read back with SettingsFromString.
            return CustomSerializer.Serialize(settings, true);
        }
    }
}
