/*
 * Serialises a byte array as a JSON array of integers rather than Newtonsoft's default base64
 * string. It only writes, so reading throws.
 */
using Newtonsoft.Json;
using System;

namespace Therefore {
    public class ByteArrayConverter: JsonConverter {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            // A null value makes this method write nothing, not even a JSON null.
            if (value != null) {
                writer.WriteStartArray();
                // Each byte is cast to int, so {1, 255} becomes [1,255].
                Array.ForEach(value as byte[], (i) => writer.WriteValue((int)i));
                writer.WriteEndArray();
            }
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            throw new NotSupportedException();
        }
        public override bool CanConvert(Type objectType) {
            return objectType == typeof(byte[]);
        }
    }
}
