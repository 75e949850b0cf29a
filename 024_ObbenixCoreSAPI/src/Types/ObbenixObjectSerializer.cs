using System;

namespace IxtaVik
{
	public class ObbenixObjectSerializer
	{
		public static readonly ObbenixObjectSerializer Instance = new ObbenixObjectSerializer();

		static readonly NewtonsoftJson.JsonSerializerSettings _settings = new NewtonsoftJson.JsonSerializerSettings
		{
			TypeNameHandling = NewtonsoftJson.TypeNameHandling.Auto,
			NullValueHandling = NewtonsoftJson.NullValueHandling.Ignore,
			ContractResolver = new NewtonsoftJson.Serialization.CamelCasePropertyNamesContractResolver(),
		};

		public object Deserialize(string input, Type type)
		{
			return NewtonsoftJson.JsonConvert.DeserializeObject(input, type, _settings);
		}

		public T Deserialize<T>(string input)
		{
			return (T)NewtonsoftJson.JsonConvert.DeserializeObject(input, typeof(T), _settings);
		}

		public string Serialize(Object @object)
		{
			return NewtonsoftJson.JsonConvert.SerializeObject(@object, NewtonsoftJson.Formatting.Indented, _settings);
		}
	}

	public class ObbenixObjectCustomSerializer
	{
		public NewtonsoftJson.JsonSerializerSettings Settings = new NewtonsoftJson.JsonSerializerSettings
		{
			TypeNameHandling = NewtonsoftJson.TypeNameHandling.Auto,
			NullValueHandling = NewtonsoftJson.NullValueHandling.Ignore,
			ContractResolver = new NewtonsoftJson.Serialization.CamelCasePropertyNamesContractResolver(),
		};

		public object Deserialize(string input, Type type)
		{
			return NewtonsoftJson.JsonConvert.DeserializeObject(input, type, Settings);
		}

		public string Serialize(Object @object)
		{
			return NewtonsoftJson.JsonConvert.SerializeObject(@object, NewtonsoftJson.Formatting.Indented, Settings);
		}
	}
}
