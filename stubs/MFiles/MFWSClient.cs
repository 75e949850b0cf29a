// Stand-in für den M-Files-REST-Client MFaaP.MFWSClient (NuGet nicht verfügbar).
// Nur die Mitglieder, die 009 RenvaVex.MFilesProxy/MFWSClientEx aufrufen. Statt eines M-Files-Servers liegt der
// Tresor in einem Ordner: die URL ist der Ordnerpfad (oder file://...). Darin beschreibt "vaults.json" die Tresore
// (Name, GUID, Benutzer, Objekttypen, Klassen, Eigenschaften, Wertelisten); jedes Objekt liegt unter
// "<Tresor-GUID>/objects/<Objekt-GUID>/" mit "object.json" (Version, Dateien, Eigenschaftswerte) und seinen Dateien.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace MFaaP.MFWSClient
{
	#region Client

	public class MFWSClient
	{
		private readonly string _root;
		private string _user;

		public MFWSClient(string vaultBasicUrl)
		{
			if (string.IsNullOrEmpty(vaultBasicUrl))
				throw new ArgumentNullException(nameof(vaultBasicUrl));
			_root = vaultBasicUrl.StartsWith("file:", StringComparison.OrdinalIgnoreCase)
				? new Uri(vaultBasicUrl).LocalPath
				: vaultBasicUrl;
			if (!File.Exists(VaultsFile))
				throw new InvalidOperationException($"M-Files server not reachable: '{vaultBasicUrl}'");
			this.ObjectTypeOperations = new MFWSVaultObjectTypeOperations(this);
			this.ClassOperations = new MFWSVaultClassOperations(this);
			this.PropertyDefOperations = new MFWSVaultPropertyDefOperations(this);
			this.ObjectPropertyOperations = new MFWSVaultObjectPropertyOperations(this);
			this.ObjectOperations = new MFWSVaultObjectOperations(this);
			this.ObjectFileOperations = new MFWSVaultObjectFileOperations(this);
			this.ObjectSearchOperations = new MFWSVaultObjectSearchOperations(this);
			this.ValueListItemOperations = new MFWSVaultValueListItemOperations(this);
		}

		internal string VaultsFile => Path.Combine(_root, "vaults.json");

		public string AuthenticationToken { get; set; }

		public MFWSVaultObjectTypeOperations ObjectTypeOperations { get; }
		public MFWSVaultClassOperations ClassOperations { get; }
		public MFWSVaultPropertyDefOperations PropertyDefOperations { get; }
		public MFWSVaultObjectPropertyOperations ObjectPropertyOperations { get; }
		public MFWSVaultObjectOperations ObjectOperations { get; }
		public MFWSVaultObjectFileOperations ObjectFileOperations { get; }
		public MFWSVaultObjectSearchOperations ObjectSearchOperations { get; }
		public MFWSVaultValueListItemOperations ValueListItemOperations { get; }

		/// <summary>Meldet den Benutzer an; falsches Passwort oder unbekannter Benutzer: Ausnahme wie beim Server (403).</summary>
		public void AuthenticateUsingCredentials(Guid? vaultGuid, string username, string password, string sessionID = null)
		{
			var vaults = LoadVaults().Where(v => vaultGuid == null || new Guid(v.GUID) == vaultGuid.Value).ToList();
			if (!vaults.Any(v => v.Users.Any(u => string.Equals(u.Name, username, StringComparison.OrdinalIgnoreCase) && u.Password == password)))
				throw new UnauthorizedAccessException("Login to application failed (403): wrong user name or password");
			_user = username;
			this.AuthenticationToken = vaults.Count == 1 ? Token(vaults[0]) : null;
		}

		public List<Vault> GetOnlineVaults()
		{
			CheckLogin();
			return LoadVaults()
				.Where(v => v.Users.Any(u => string.Equals(u.Name, _user, StringComparison.OrdinalIgnoreCase)))
				.Select(v => new Vault { Name = v.Name, GUID = v.GUID, Authentication = Token(v) })
				.ToList();
		}

		private string Token(VaultDefinition v) => v.GUID + "|" + _user;

		private void CheckLogin()
		{
			if (_user == null)
				throw new UnauthorizedAccessException("Not logged in (401)");
		}

		internal List<VaultDefinition> LoadVaults()
		{
			return JsonConvert.DeserializeObject<List<VaultDefinition>>(File.ReadAllText(VaultsFile)) ?? new List<VaultDefinition>();
		}

		/// <summary>Tresor zum aktuellen Token; ohne gültiges Token keine Tresor-Operation.</summary>
		internal VaultDefinition CurrentVault()
		{
			CheckLogin();
			var guid = this.AuthenticationToken?.Split('|')[0];
			var vault = LoadVaults().FirstOrDefault(v => v.GUID == guid);
			if (vault == null)
				throw new UnauthorizedAccessException("No vault selected (401)");
			return vault;
		}

		internal string VaultFolder(VaultDefinition vault) => Path.Combine(_root, vault.GUID);

		internal string ObjectsFolder(VaultDefinition vault) => Path.Combine(VaultFolder(vault), "objects");

		internal string UploadsFolder(VaultDefinition vault) => Path.Combine(VaultFolder(vault), "uploads");

		internal IEnumerable<StoredObject> LoadObjects(VaultDefinition vault)
		{
			var folder = ObjectsFolder(vault);
			if (!Directory.Exists(folder))
				yield break;
			foreach (var dir in Directory.GetDirectories(folder))
			{
				var file = Path.Combine(dir, "object.json");
				if (File.Exists(file))
					yield return JsonConvert.DeserializeObject<StoredObject>(File.ReadAllText(file));
			}
		}

		internal StoredObject LoadObject(VaultDefinition vault, ObjVer objVer)
		{
			var obj = LoadObjects(vault).FirstOrDefault(o => o.Version.ObjVer.ID == objVer.ID && o.Version.ObjVer.Type == objVer.Type);
			if (obj == null)
				throw new InvalidOperationException($"Object {objVer.Type}-{objVer.ID} not found (404)");
			return obj;
		}

		internal void SaveObject(VaultDefinition vault, StoredObject obj)
		{
			var dir = Path.Combine(ObjectsFolder(vault), obj.Version.ObjectGUID);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "object.json"), JsonConvert.SerializeObject(obj, Formatting.Indented));
		}
	}

	#endregion

	#region Operations

	public class MFWSVaultOperationsBase
	{
		internal readonly MFWSClient Client;

		internal MFWSVaultOperationsBase(MFWSClient client)
		{
			this.Client = client;
		}
	}

	public class MFWSVaultObjectTypeOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultObjectTypeOperations(MFWSClient client) : base(client) { }

		public List<ObjType> GetObjectTypes() => Client.CurrentVault().ObjectTypes;
	}

	public class MFWSVaultClassOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultClassOperations(MFWSClient client) : base(client) { }

		public List<ExtendedObjectClass> GetAllObjectClasses() => Client.CurrentVault().Classes;

		public List<ExtendedObjectClass> GetObjectClasses(int objectTypeId) =>
			Client.CurrentVault().Classes.Where(c => c.ObjType == objectTypeId).ToList();
	}

	public class MFWSVaultPropertyDefOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultPropertyDefOperations(MFWSClient client) : base(client) { }

		public List<PropertyDef> GetPropertyDefs() => Client.CurrentVault().PropertyDefs;
	}

	public class MFWSVaultValueListItemOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultValueListItemOperations(MFWSClient client) : base(client) { }

		public Results<ValueListItem> GetValueListItems(int valueListId)
		{
			var list = Client.CurrentVault().ValueLists.FirstOrDefault(l => l.ID == valueListId);
			if (list == null)
				throw new InvalidOperationException($"Value list {valueListId} not found (404)");
			return new Results<ValueListItem> { Items = list.Items };
		}
	}

	public class MFWSVaultObjectPropertyOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultObjectPropertyOperations(MFWSClient client) : base(client) { }

		public ExtendedObjectVersion SetProperties(ObjVer objVer, PropertyValue[] propertyValues)
		{
			var vault = Client.CurrentVault();
			var obj = Client.LoadObject(vault, objVer);
			foreach (var value in propertyValues)
			{
				obj.Properties.RemoveAll(p => p.PropertyDef == value.PropertyDef);
				obj.Properties.Add(value);
			}
			StoredObject.SetBuiltIn(obj.Properties, MFBuiltInPropertyDef.MFBuiltInPropertyDefLastModified, MFDataType.MFDatatypeTimestamp, DateTime.UtcNow);
			obj.Version.ObjVer.Version++;
			Client.SaveObject(vault, obj);
			return new ExtendedObjectVersion { ObjVer = obj.Version.ObjVer, ObjectGUID = obj.Version.ObjectGUID, Title = obj.Version.Title, Files = obj.Version.Files };
		}

		public List<PropertyValue>[] GetPropertiesOfMultipleObjects(ObjVer[] objVers)
		{
			var vault = Client.CurrentVault();
			return objVers.Select(v => Client.LoadObject(vault, v).Properties).ToArray();
		}
	}

	public class MFWSVaultObjectOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultObjectOperations(MFWSClient client) : base(client) { }

		public ObjectVersion CreateNewObject(int objectType, ObjectCreationInfo creationInfo)
		{
			var vault = Client.CurrentVault();
			var type = vault.ObjectTypes.FirstOrDefault(t => t.ID == objectType);
			if (type == null)
				throw new InvalidOperationException($"Object type {objectType} not found (404)");
			var classValue = creationInfo.PropertyValues?.FirstOrDefault(p => p.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass);
			if (classValue?.TypedValue?.Lookup == null || !vault.Classes.Any(c => c.ID == classValue.TypedValue.Lookup.Item))
				throw new InvalidOperationException("The object has no valid class (400)");
			foreach (var value in creationInfo.PropertyValues)
			{
				if (value.PropertyDef < 100 && value.PropertyDef != 0) continue;
				if (value.PropertyDef != 0 && value.PropertyDef != (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefClass
					&& !vault.PropertyDefs.Any(d => d.ID == value.PropertyDef))
					throw new InvalidOperationException($"Property definition {value.PropertyDef} not found (404)");
			}
			if (!type.CanHaveFiles && creationInfo.Files != null && creationInfo.Files.Length > 0)
				throw new InvalidOperationException($"Objects of type '{type.Name}' cannot have files (400)");

			var guid = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
			var id = Client.LoadObjects(vault).Where(o => o.Version.ObjVer.Type == objectType).Select(o => o.Version.ObjVer.ID).DefaultIfEmpty(0).Max() + 1;
			var obj = new StoredObject
			{
				Version = new ObjectVersion
				{
					ObjVer = new ObjVer { ID = id, Type = objectType, Version = 1 },
					ObjectGUID = guid,
					Files = new List<ObjectVersionFile>(),
				},
				Properties = creationInfo.PropertyValues.ToList(),
			};
			var title = obj.Properties.FirstOrDefault(p => p.PropertyDef == (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefNameOrTitle);
			obj.Version.Title = title?.TypedValue?.Value?.ToString();
			StoredObject.SetBuiltIn(obj.Properties, MFBuiltInPropertyDef.MFBuiltInPropertyDefLastModified, MFDataType.MFDatatypeTimestamp, DateTime.UtcNow);

			var dir = Path.Combine(Client.ObjectsFolder(vault), guid);
			Directory.CreateDirectory(dir);
			var fileId = 0;
			foreach (var upload in creationInfo.Files ?? new UploadInfo[0])
			{
				var source = Path.Combine(Client.UploadsFolder(vault), upload.UploadID.ToString());
				if (!File.Exists(source))
					throw new InvalidOperationException($"Upload {upload.UploadID} not found (404)");
				fileId++;
				File.Move(source, Path.Combine(dir, fileId.ToString()));
				obj.Version.Files.Add(new ObjectVersionFile { ID = fileId, Version = 1, Name = upload.Title, Extension = upload.Extension, Size = upload.Size });
			}
			Client.SaveObject(vault, obj);
			return obj.Version;
		}

		public void DestroyObject(ObjVer objVer, bool allVersions)
		{
			var vault = Client.CurrentVault();
			var obj = Client.LoadObject(vault, objVer);
			Directory.Delete(Path.Combine(Client.ObjectsFolder(vault), obj.Version.ObjectGUID), true);
		}
	}

	public class MFWSVaultObjectFileOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultObjectFileOperations(MFWSClient client) : base(client) { }

		public UploadInfo[] UploadFiles(FileInfo[] files)
		{
			var vault = Client.CurrentVault();
			var folder = Client.UploadsFolder(vault);
			Directory.CreateDirectory(folder);
			var result = new List<UploadInfo>();
			foreach (var file in files)
			{
				var id = Directory.GetFiles(folder).Length + 1;
				while (File.Exists(Path.Combine(folder, id.ToString()))) id++;
				file.CopyTo(Path.Combine(folder, id.ToString()));
				result.Add(new UploadInfo
				{
					UploadID = id,
					Title = Path.GetFileNameWithoutExtension(file.Name),
					Extension = file.Extension.TrimStart('.'),
					Size = file.Length,
				});
			}
			return result.ToArray();
		}

		public void DownloadFile(ObjVer objVer, FileVer fileVer, string outputFileName)
		{
			var vault = Client.CurrentVault();
			var obj = Client.LoadObject(vault, objVer);
			if (!obj.Version.Files.Any(f => f.ID == fileVer.ID))
				throw new InvalidOperationException($"File {fileVer.ID} not found (404)");
			File.Copy(Path.Combine(Client.ObjectsFolder(vault), obj.Version.ObjectGUID, fileVer.ID.ToString()), outputFileName, true);
		}
	}

	public class MFWSVaultObjectSearchOperations : MFWSVaultOperationsBase
	{
		internal MFWSVaultObjectSearchOperations(MFWSClient client) : base(client) { }

		/// <summary>Alle Objekte, die jede Bedingung erfüllen (UND).</summary>
		public ObjectVersion[] SearchForObjectsByConditions(params ISearchCondition[] searchConditions)
		{
			var vault = Client.CurrentVault();
			return Client.LoadObjects(vault)
				.Where(o => searchConditions.All(c => c.Matches(o.Properties)))
				.Select(o => o.Version)
				.ToArray();
		}
	}

	#endregion

	#region Search conditions

	public enum SearchConditionOperators
	{
		ConditionTypeEqual,
		ConditionTypeContains,
		ConditionTypeStartsWith,
	}

	public interface ISearchCondition
	{
		bool Matches(List<PropertyValue> properties);
	}

	public abstract class PropertyValueSearchConditionBase : ISearchCondition
	{
		protected PropertyValueSearchConditionBase(int propertyDef, SearchConditionOperators conditionOperator, bool invertOperator)
		{
			this.PropertyDef = propertyDef;
			this.ConditionOperator = conditionOperator;
			this.InvertOperator = invertOperator;
		}

		public int PropertyDef { get; }
		public SearchConditionOperators ConditionOperator { get; }
		public bool InvertOperator { get; }

		public bool Matches(List<PropertyValue> properties)
		{
			var value = properties.FirstOrDefault(p => p.PropertyDef == this.PropertyDef)?.TypedValue;
			return value != null && Test(value) != this.InvertOperator;
		}

		protected abstract bool Test(TypedValue value);

		protected bool Compare(string actual, string expected)
		{
			actual = actual ?? string.Empty;
			expected = expected ?? string.Empty;
			switch (this.ConditionOperator)
			{
				case SearchConditionOperators.ConditionTypeContains:
					return actual.IndexOf(expected, StringComparison.OrdinalIgnoreCase) >= 0;
				case SearchConditionOperators.ConditionTypeStartsWith:
					return actual.StartsWith(expected, StringComparison.OrdinalIgnoreCase);
				default:
					return string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
			}
		}
	}

	public class TextPropertyValueSearchCondition : PropertyValueSearchConditionBase
	{
		private readonly string _value;

		public TextPropertyValueSearchCondition(int propertyDef, string value, SearchConditionOperators conditionOperator, bool invertOperator)
			: base(propertyDef, conditionOperator, invertOperator)
		{
			_value = value;
		}

		protected override bool Test(TypedValue value) => Compare(value.Value?.ToString(), _value);
	}

	public class DatePropertyValueSearchCondition : PropertyValueSearchConditionBase
	{
		private readonly DateTime _value;

		public DatePropertyValueSearchCondition(int propertyDef, DateTime value, SearchConditionOperators conditionOperator, bool invertOperator)
			: base(propertyDef, conditionOperator, invertOperator)
		{
			_value = value;
		}

		protected override bool Test(TypedValue value) =>
			DateTime.TryParse(value.Value?.ToString(), out var date) && date.Date == _value.Date;
	}

	public class BooleanPropertyValueSearchCondition : PropertyValueSearchConditionBase
	{
		private readonly bool _value;

		public BooleanPropertyValueSearchCondition(int propertyDef, bool value, SearchConditionOperators conditionOperator, bool invertOperator)
			: base(propertyDef, conditionOperator, invertOperator)
		{
			_value = value;
		}

		protected override bool Test(TypedValue value) =>
			bool.TryParse(value.Value?.ToString(), out var b) && b == _value;
	}

	public class LookupPropertyValueSearchCondition : PropertyValueSearchConditionBase
	{
		private readonly int[] _ids;

		public LookupPropertyValueSearchCondition(int propertyDef, SearchConditionOperators conditionOperator, bool invertOperator, int[] lookupIds)
			: base(propertyDef, conditionOperator, invertOperator)
		{
			_ids = lookupIds ?? new int[0];
		}

		protected override bool Test(TypedValue value) =>
			value.Lookup != null && _ids.Contains(value.Lookup.Item);
	}

	public class MultiSelectLookupPropertyValueSearchCondition : PropertyValueSearchConditionBase
	{
		private readonly int[] _ids;

		public MultiSelectLookupPropertyValueSearchCondition(int propertyDef, SearchConditionOperators conditionOperator, bool invertOperator, int[] lookupIds)
			: base(propertyDef, conditionOperator, invertOperator)
		{
			_ids = lookupIds ?? new int[0];
		}

		protected override bool Test(TypedValue value) =>
			value.Lookups != null && value.Lookups.Any(l => _ids.Contains(l.Item));
	}

	#endregion

	#region Data types

	public enum MFDataType
	{
		MFDatatypeUninitialized = 0,
		MFDatatypeText = 1,
		MFDatatypeInteger = 2,
		MFDatatypeFloating = 3,
		MFDatatypeDate = 5,
		MFDatatypeTime = 6,
		MFDatatypeTimestamp = 7,
		MFDatatypeBoolean = 8,
		MFDatatypeLookup = 9,
		MFDatatypeMultiSelectLookup = 10,
		MFDatatypeInteger64 = 11,
		MFDatatypeMultiLineText = 13,
	}

	public enum MFBuiltInPropertyDef
	{
		MFBuiltInPropertyDefNameOrTitle = 0,
		MFBuiltInPropertyDefCreated = 20,
		MFBuiltInPropertyDefLastModified = 21,
		MFBuiltInPropertyDefSingleFileObject = 22,
		MFBuiltInPropertyDefClass = 100,
	}

	public enum MFBuiltInObjectType
	{
		MFBuiltInObjectTypeDocument = 0,
	}

	public class Vault
	{
		public string Name { get; set; }
		public string GUID { get; set; }
		public string Authentication { get; set; }
	}

	public class ObjType
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public bool CanHaveFiles { get; set; }
	}

	public class AssociatedPropertyDef
	{
		public int PropertyDef { get; set; }
		public bool Required { get; set; }
	}

	public class ExtendedObjectClass
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public int ObjType { get; set; }
		public int NamePropertyDef { get; set; }
		public List<AssociatedPropertyDef> AssociatedPropertyDefs { get; set; } = new List<AssociatedPropertyDef>();
	}

	public class PropertyDefPermissions
	{
		public bool CanEdit { get; set; } = true;
	}

	public class PropertyDef
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public MFDataType DataType { get; set; }
		public int ValueList { get; set; }
		public PropertyDefPermissions Permissions { get; set; } = new PropertyDefPermissions();
	}

	public class ValueListItem
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}

	public class Results<T>
	{
		public List<T> Items { get; set; } = new List<T>();
	}

	public class Lookup
	{
		public int Item { get; set; }
		public string DisplayValue { get; set; }
	}

	public class TypedValue
	{
		public MFDataType DataType { get; set; }
		public bool HasValue { get; set; }
		public object Value { get; set; }
		public string DisplayValue { get; set; }
		public Lookup Lookup { get; set; }
		public List<Lookup> Lookups { get; set; }
	}

	public class PropertyValue
	{
		public int PropertyDef { get; set; }
		public TypedValue TypedValue { get; set; }
	}

	public class ObjVer
	{
		public int ID { get; set; }
		public int Type { get; set; }
		public int Version { get; set; }
	}

	public class FileVer
	{
		public int ID { get; set; }
		public int Version { get; set; }
	}

	public class ObjectVersionFile
	{
		public int ID { get; set; }
		public int Version { get; set; }
		public string Name { get; set; }
		public string Extension { get; set; }
		public long Size { get; set; }

		public FileVer AsFileVer() => new FileVer { ID = this.ID, Version = this.Version };
	}

	public class ObjectVersion
	{
		public ObjVer ObjVer { get; set; }
		public string ObjectGUID { get; set; }
		public string Title { get; set; }
		public List<ObjectVersionFile> Files { get; set; } = new List<ObjectVersionFile>();
	}

	public class ExtendedObjectVersion : ObjectVersion
	{
	}

	public class UploadInfo
	{
		public int UploadID { get; set; }
		public string Title { get; set; }
		public string Extension { get; set; }
		public long Size { get; set; }
	}

	public class ObjectCreationInfo
	{
		public PropertyValue[] PropertyValues { get; set; }
		public UploadInfo[] Files { get; set; }
	}

	#endregion

	#region Storage

	/// <summary>Ein Tresor in "vaults.json".</summary>
	internal class VaultDefinition
	{
		public string Name { get; set; }
		public string GUID { get; set; }
		public List<VaultUser> Users { get; set; } = new List<VaultUser>();
		public List<ObjType> ObjectTypes { get; set; } = new List<ObjType>();
		public List<ExtendedObjectClass> Classes { get; set; } = new List<ExtendedObjectClass>();
		public List<PropertyDef> PropertyDefs { get; set; } = new List<PropertyDef>();
		public List<ValueListDefinition> ValueLists { get; set; } = new List<ValueListDefinition>();
	}

	internal class VaultUser
	{
		public string Name { get; set; }
		public string Password { get; set; }
	}

	internal class ValueListDefinition
	{
		public int ID { get; set; }
		public List<ValueListItem> Items { get; set; } = new List<ValueListItem>();
	}

	/// <summary>Ein Objekt mit seinen Eigenschaftswerten, gespeichert als "object.json".</summary>
	internal class StoredObject
	{
		public ObjectVersion Version { get; set; }
		public List<PropertyValue> Properties { get; set; } = new List<PropertyValue>();

		internal static void SetBuiltIn(List<PropertyValue> properties, MFBuiltInPropertyDef def, MFDataType type, object value)
		{
			properties.RemoveAll(p => p.PropertyDef == (int)def);
			properties.Add(new PropertyValue { PropertyDef = (int)def, TypedValue = new TypedValue { DataType = type, HasValue = true, Value = value } });
		}
	}

	#endregion
}
