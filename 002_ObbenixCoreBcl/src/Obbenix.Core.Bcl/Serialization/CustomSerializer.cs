using System;
using LanviRa.EBICS.Keys;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Obbenix.Core.Bcl.EBICS.Keys;

namespace LanviRa
{
    /// <summary>
    /// Speichert Einstellungsobjekte (Bankverbindung, Zahlungsauftrag) als JSON mit Typnamen,
    /// sodass Deserialize wieder das Objekt des gespeicherten Typs liefert; Schlüssel als RSA-XML
    /// </summary>
    public static class CustomSerializer
    {
        private static JsonSerializerSettings CreateSettings(bool indented)
        {
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new SettingsBinder(),
                Formatting = indented ? Formatting.Indented : Formatting.None,
                NullValueHandling = NullValueHandling.Ignore,
            };
            settings.Converters.Add(new KeyConverter());
            return settings;
        }

        /// <summary>
        /// indented: lesbar eingerückt
        /// </summary>
        public static string Serialize(object value, bool indented)
        {
            // Typname auch beim Wurzelobjekt, damit Deserialize ohne Zieltyp auskommt
            return JsonConvert.SerializeObject(value, typeof(object), CreateSettings(indented));
        }

        public static object Deserialize(string value)
        {
            return JsonConvert.DeserializeObject(value, typeof(object), CreateSettings(false));
        }

        // Lässt beim Einlesen nur Typen der Anwendung, einfache Werte und generische Auflistungen davon zu
        private class SettingsBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException("Typ nicht zulässig: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                {
                    foreach (var argument in type.GetGenericArguments())
                        if (!IsAllowed(argument))
                            return false;
                    type = type.GetGenericTypeDefinition();
                    return type.Namespace == "System.Collections.Generic" || type == typeof(Nullable<>) || IsOwn(type);
                }
                return type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || IsOwn(type);
            }

            private static bool IsOwn(Type type)
            {
                return type.Assembly == typeof(CustomSerializer).Assembly;
            }
        }

        // Private RSA-Schlüssel als XML-Text (IKey.ToXmlString)
        private class KeyConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(IKey).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((IKey)value).ToXmlString());
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                var key = new RsaKey(new System.Security.Cryptography.RSACryptoServiceProvider { PersistKeyInCsp = false });
                key.FromXmlString((string)reader.Value);
                return key;
            }
        }
    }
}
