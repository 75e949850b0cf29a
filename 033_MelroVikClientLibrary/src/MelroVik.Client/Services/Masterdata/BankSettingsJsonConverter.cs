/*
 * Turns JSON into the concrete bank settings subtype and back, choosing the subtype from the
 * "bankSettingsType" property. Reading buffers the whole object into a JToken so the type can be
 * checked before the matching subtype is deserialized from that text; writing serializes the
 * runtime subtype so its own properties are written.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text.RegularExpressions;
using MelroVik.Client.Services.Masterdata.DTO;

namespace MelroVik.Client.Services.Masterdata
{
    public class BankSettingsJsonConverter : JsonConverter<BankSettings>
    {
        public override BankSettings ReadJson(JsonReader reader, Type objectType, BankSettings existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            JToken jsonObject = JToken.ReadFrom(reader);
            // Reading the whole token first lets the type property appear anywhere in the object,
            // but it must be present.
            BankSettingsType bankSettingsType = jsonObject["bankSettingsType"].ToObject<BankSettingsType>();

            switch (bankSettingsType)
            {
                case BankSettingsType.Ebics:
                    EbicsSettings ebicsSettings = JsonConvert.DeserializeObject<EbicsSettings>(jsonObject.ToString());
                    // Strips all whitespace from the key text, so "AB CD\n" becomes "ABCD";
                    // Regex.Replace throws if a key is null.
                    ebicsSettings.AuthorizationPublicKey = Regex.Replace(input: ebicsSettings.AuthorizationPublicKey, pattern: "\\s+", replacement: "");
                    ebicsSettings.EncryptionPulbicKey = Regex.Replace(input: ebicsSettings.EncryptionPulbicKey, pattern: "\\s+", replacement: "");
                    return ebicsSettings;

                case BankSettingsType.SFTP:
                    return JsonConvert.DeserializeObject<SFTPSettings>(jsonObject.ToString());

                default:
                    throw new ArgumentException($"Unknow settings type {bankSettingsType}");
            }
        }

        public override void WriteJson(JsonWriter writer, BankSettings value, JsonSerializer serializer)
        {
            switch (value.BankSettingsType)
            {
                case BankSettingsType.Ebics:
                    // A new serializer has no converters, so this call does not re-enter
                    // WriteJson, and copying the caller's contract resolver keeps its property
                    // naming.
                    JToken.FromObject(value as EbicsSettings, new JsonSerializer { ContractResolver = serializer.ContractResolver }).WriteTo(writer);
                    break;

                case BankSettingsType.SFTP:
                    JToken.FromObject(value as SFTPSettings, new JsonSerializer { ContractResolver = serializer.ContractResolver }).WriteTo(writer);
                    break;

                default:
                    throw new ArgumentException($"Unknow settings type {value.BankSettingsType}");
            }
        }
    }
}
