/*
 * Wraps Newtonsoft.Json with one configuration. Type names are written only where the runtime type
 * differs from the declared one, null members are omitted, property names are camelCased and
 * output is indented. Instance shares one static settings object, while
 * ObbenixObjectCustomSerializer starts from the same options but gives each instance its own
 * Settings that callers may change.
 */
using System;

namespace IxtaVik
{
	public class ObbenixObjectSerializer
	{
		public static readonly ObbenixObjectSerializer Instance = new ObbenixObjectSerializer();

		/// <summary>
		/// Reading honours $type names in the input, so the object created can be a subtype of the
		/// requested type.
		/// </summary>
		static readonly Newtonsoft.Json.JsonSerializerSettings _settings = new Newtonsoft.Json.JsonSerializerSettings
		{
			TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto,
			NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
			ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
		};

		public object Deserialize(string input, Type type)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject(input, type, _settings);
		}

		public T Deserialize<T>(string input)
		{
			return (T)Newtonsoft.Json.JsonConvert.DeserializeObject(input, typeof(T), _settings);
		}

		public string Serialize(Object @object)
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(@object, Newtonsoft.Json.Formatting.Indented, _settings);
		}
	}

	public class ObbenixObjectCustomSerializer
	{
		public Newtonsoft.Json.JsonSerializerSettings Settings = new Newtonsoft.Json.JsonSerializerSettings
		{
			TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto,
			NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
			ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
		};

		public object Deserialize(string input, Type type)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject(input, type, Settings);
		}

		public string Serialize(Object @object)
		{
			return Newtonsoft.Json.JsonConvert.SerializeObject(@object, Newtonsoft.Json.Formatting.Indented, Settings);
		}
	}
}
