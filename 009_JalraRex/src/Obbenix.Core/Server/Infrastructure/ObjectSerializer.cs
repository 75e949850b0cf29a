using System;
using Newtonsoft.Json;
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public class ObjectSerializer : IObjectSerializer
    {
        // Antworten mit den Typen abgeleiteter Werte (die Fehler der Abgleichsliste sind CompareError[]), wie die Serializer der Clients
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public string Serialize(object value) => JsonConvert.SerializeObject(value, settings);

        // Nachrichten der Clients ohne Typangaben (der Client schreibt keine): in ihren deklarierten Typen
        public object Deserialize(string value, Type type) => JsonConvert.DeserializeObject(value, type);
    }
}
