using System;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;

namespace RenvaVex
{
	/// <summary>
	/// Ein Dokument oder Ordner der ELO-REST-Schnittstelle (api/files, api/search/keywording)
	/// </summary>
	public class EloFile
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsDir { get; set; }
		public DateTime? DateModified { get; set; }
		/// <summary>Verschlagwortung, aus api/files/{id}/keywording nachgeladen</summary>
		public EloMetadata Metadata { get; set; }
	}

	/// <summary>
	/// Ein Feld einer ELO-Maske
	/// </summary>
	public class EloField
	{
		public string Key { get; set; }
		public string Label { get; set; }
		public string Type { get; set; }
	}

	/// <summary>
	/// Ein Ordner mit seinen Einträgen (api/files?path=...)
	/// </summary>
	public class EloFilesStructure
	{
		public EloFile Info { get; set; }
		public List<EloFile> Children { get; set; } = new List<EloFile>();
	}

	/// <summary>
	/// camelCase für die Eigenschaften, die Schlüssel der Wörterbücher (Feldnamen der Maske) bleiben wie sie sind
	/// </summary>
	public class CamelCaseExceptDictionaryKeysResolver : CamelCasePropertyNamesContractResolver
	{
		protected override JsonDictionaryContract CreateDictionaryContract(Type objectType)
		{
			JsonDictionaryContract contract = base.CreateDictionaryContract(objectType);
			contract.DictionaryKeyResolver = propertyName => propertyName;
			return contract;
		}
	}
}
