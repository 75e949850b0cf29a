using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelviTor
{
    public class ObbenixObjectSerializer
    {
        /// <summary>
        /// Static, so all instances share this one settings object and behave identically.
        /// </summary>
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            NullValueHandling = NullValueHandling.Ignore,
            //This is used to serialize all properties CamelCase. It is used instead of [JsonProperty].
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// Deserializes a json object into received object type.
        /// </summary>
        /// <param name="input">The json object.</param>
        /// <param name="type">The receiver type.</param>
        /// <returns></returns>
        public object Deserialize(string input, Type type)
        {
            return JsonConvert.DeserializeObject(input, type, _settings);
        }

        /// <summary>
        /// Deserializes a json object into received object type.
        /// </summary>
        /// <param name="input">The json object.</param>
        /// <returns></returns>
        public T Deserialize<T>(string input)
        {
            // The cast throws if the JSON produces another type than T, and JSON null with a
            // non-nullable value type T fails on unboxing.
            return (T)JsonConvert.DeserializeObject(input, typeof(T), _settings);
        }

        /// <summary>
        /// Serializes an object into json object.
        /// </summary>
        /// <param name="object">The object.</param>
        /// <returns></returns>
        public string Serialize(object @object)
        {
            // Null properties are omitted, so on reading they keep whatever value the receiving
            // type initializes them to.
            return JsonConvert.SerializeObject(@object, Formatting.Indented, _settings);
        }
    }
}
