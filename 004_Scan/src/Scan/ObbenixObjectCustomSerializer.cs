using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelviTor
{
    /// <summary>
    /// Each instance owns its own Settings, so changes made through one instance leave the others
    /// unaffected.
    /// </summary>
    public class ObbenixObjectCustomSerializer
    {
        /// <summary>
        /// This is a public mutable field, so replacing or editing it changes every later call on
        /// this instance. Auto writes a type name only where the runtime type differs from the
        /// declared type.
        /// </summary>
        public JsonSerializerSettings Settings = new JsonSerializerSettings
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
            return JsonConvert.DeserializeObject(input, type, Settings);
        }

        /// <summary>
        /// Serializes an object into json object.
        /// </summary>
        /// <param name="object">The object.</param>
        /// <returns></returns>
        public string Serialize(object @object)
        {
            return JsonConvert.SerializeObject(@object, Formatting.Indented, Settings);
        }
    }
}
