using System;
using Newtonsoft.Json;
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public class ObjectSerializer : IObjectSerializer
    {
        public string Serialize(object value) => JsonConvert.SerializeObject(value);

        public object Deserialize(string value, Type type) => JsonConvert.DeserializeObject(value, type);
    }
}
