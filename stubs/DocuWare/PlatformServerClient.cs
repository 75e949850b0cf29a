// Stand-in für das DocuWare-SDK DocuWare.Platform.ServerClient (NuGet nicht verfügbar) und den DocuWare-Server dahinter.
// Nur die Mitglieder, die 009 RenvaVex.DocuwareFilesProxy und DWConnectionCash aufrufen. Statt eines DocuWare-Servers liegt
// das Archiv in einem Ordner: die URL ist der Ordnerpfad (oder file://...). Darin beschreibt "organizations.json" die
// Organisationen mit ihren Benutzern und Archiven (FileCabinets: Id, Name, IsBasket, Indexfelder mit DBFieldName,
// DisplayName, DWFieldType, Scope); jedes Dokument liegt unter "<Archiv-Id>/<Dokument-Id>/" mit "document.json" (Titel,
// Dateiname, Indexwerte, Änderungszeit) und seiner Datei. Gesucht wird über die Indexwerte der Dokumente (Dialog-Ausdruck:
// gleich, mit * als Platzhalter, oder von/bis); geladen wird die gespeicherte Datei (der Server wandelt sie nicht in PDF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DocuWare.Services.Http;
using Newtonsoft.Json;

namespace DocuWare.Services.Http
{
	/// <summary>Antwort eines Aufrufs mit ihren Kopfzeilen und dem gelesenen Inhalt</summary>
	public class DeserializedHttpResponse<T>
	{
		public DeserializedHttpResponse(T content, HttpContentHeaders contentHeaders)
		{
			Content = content;
			ContentHeaders = contentHeaders;
		}

		public T Content { get; }
		public HttpContentHeaders ContentHeaders { get; }
	}
}

namespace DocuWare.Platform.ServerClient
{
	#region Verbindung

	public class ServiceConnection
	{
		internal readonly string Root;
		private readonly string _organization;
		private bool _connected = true;

		private ServiceConnection(string root, string organization)
		{
			Root = root;
			_organization = organization;
		}

		public static ServiceConnection Create(Uri serviceUri, string userName, string password, string organization = null, string hostID = null, HttpMessageHandler httpClientHandler = null)
		{
			return Logon(serviceUri, userName, password, organization);
		}

		public static ServiceConnection CreateWithWindowsAuthentication(Uri serviceUri, string userName, string password, string domain = null, string organization = null, string hostID = null, HttpMessageHandler httpClientHandler = null)
		{
			return Logon(serviceUri, userName, password, organization);
		}

		private static ServiceConnection Logon(Uri serviceUri, string userName, string password, string organization)
		{
			string root = serviceUri.IsFile ? serviceUri.LocalPath : serviceUri.OriginalString;
			var organizations = Store.ReadOrganizations(root);
			var allowed = organizations.Where(o => o.Users.Any(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase) && u.Password == password)).ToList();
			if (allowed.Count == 0)
				throw new HttpClientRequestException(401, $"Logon failed for user '{userName}'");
			if (!string.IsNullOrEmpty(organization) && !allowed.Any(o => o.Name == organization))
				throw new HttpClientRequestException(404, $"Organization '{organization}' not found");
			return new ServiceConnection(root, organization);
		}

		/// <summary>Organisationen, die der angemeldete Benutzer sieht (mit Organisation beim Anmelden nur diese)</summary>
		public Organization[] Organizations
		{
			get
			{
				CheckConnected();
				return Store.ReadOrganizations(Root)
					.Where(o => string.IsNullOrEmpty(_organization) || o.Name == _organization)
					.Select(o => new Organization(this, o)).ToArray();
			}
		}

		public Task<Document> GetFromDocumentForDocumentAsync(int documentId, string fileCabinetId)
		{
			CheckConnected();
			return Task.Run(() => Store.ReadDocument(this, fileCabinetId, documentId));
		}

		public void Disconnect()
		{
			_connected = false;
		}

		internal void CheckConnected()
		{
			if (!_connected)
				throw new HttpClientRequestException(401, "Connection closed");
		}

		internal Store.CabinetData FindCabinet(string fileCabinetId)
		{
			var cabinet = Store.ReadOrganizations(Root).SelectMany(o => o.FileCabinets).FirstOrDefault(c => c.Id == fileCabinetId);
			if (cabinet == null)
				throw new HttpClientRequestException(404, $"File cabinet '{fileCabinetId}' not found");
			return cabinet;
		}
	}

	/// <summary>Fehlerantwort des Servers (Status und Meldung)</summary>
	public class HttpClientRequestException : Exception
	{
		public HttpClientRequestException(int statusCode, string message) : base(message)
		{
			StatusCode = statusCode;
		}

		public int StatusCode { get; }
	}

	public class Organization
	{
		private readonly ServiceConnection _connection;
		private readonly Store.OrganizationData _data;

		internal Organization(ServiceConnection connection, Store.OrganizationData data)
		{
			_connection = connection;
			_data = data;
		}

		public string Name => _data.Name;

		public FileCabinets GetFileCabinetsFromFilecabinetsRelation()
		{
			_connection.CheckConnected();
			return new FileCabinets { FileCabinet = _data.FileCabinets.Select(c => new FileCabinet(_connection, c)).ToList() };
		}
	}

	#endregion

	#region Archive und Felder

	public class FileCabinets
	{
		public List<FileCabinet> FileCabinet { get; set; }
	}

	public enum FileCabinetFieldScope
	{
		System,
		User
	}

	public enum DWFieldType
	{
		Text,
		Numeric,
		Date,
		DateTime,
		Memo
	}

	public class FileCabinetField
	{
		public string DBFieldName { get; set; }
		public string DisplayName { get; set; }
		public DWFieldType DWFieldType { get; set; }
		public FileCabinetFieldScope Scope { get; set; }
	}

	public class FileCabinet
	{
		private readonly ServiceConnection _connection;
		private readonly Store.CabinetData _data;

		internal FileCabinet(ServiceConnection connection, Store.CabinetData data)
		{
			_connection = connection;
			_data = data;
		}

		public string Id => _data.Id;
		public string Name => _data.Name;
		public bool IsBasket => _data.IsBasket;

		/// <summary>Indexfelder: die des Archivs und die Systemfelder (DWDOCID, DWMODDATETIME)</summary>
		public List<FileCabinetField> Fields => _data.Fields.Concat(Store.SystemFields).ToList();

		public FileCabinet GetFileCabinetFromSelfRelation()
		{
			_connection.CheckConnected();
			return new FileCabinet(_connection, _connection.FindCabinet(Id));
		}

		public DialogInfos GetDialogInfosFromSearchesRelation()
		{
			_connection.CheckConnected();
			return new DialogInfos { Dialog = new List<DialogInfo> { new DialogInfo(_connection, Id) } };
		}

		public Document UploadDocument(IFileUploadInfo[] files)
		{
			return UploadDocument(new Document(), files);
		}

		/// <summary>Legt ein Dokument mit den Indexwerten und der (ersten) Datei an; unbekannte Felder weist der Server ab</summary>
		public Document UploadDocument(Document document, IFileUploadInfo[] files)
		{
			_connection.CheckConnected();
			if (files == null || files.Length == 0)
				throw new HttpClientRequestException(400, "No file to upload");
			var fields = Fields;
			var values = new Dictionary<string, string>();
			foreach (var field in document.Fields ?? new List<DocumentIndexField>())
			{
				var definition = fields.FirstOrDefault(f => string.Equals(f.DBFieldName, field.FieldName, StringComparison.OrdinalIgnoreCase));
				if (definition == null)
					throw new HttpClientRequestException(400, $"Field '{field.FieldName}' does not exist in file cabinet '{Name}'");
				if (definition.Scope == FileCabinetFieldScope.System)
					throw new HttpClientRequestException(400, $"Field '{field.FieldName}' is a system field");
				if (!field.IsNull)
					values[definition.DBFieldName] = Store.ToText(field.Item);
			}
			return Store.CreateDocument(_connection, _data, document.Title, values, files[0]);
		}
	}

	#endregion

	#region Dokumente

	public class DocumentIndexField
	{
		public string FieldName { get; set; }
		public object Item { get; set; }
		public bool IsNull => Item == null || (Item is string text && text.Length == 0);

		public static DocumentIndexField Create(string fieldName, string value)
		{
			return new DocumentIndexField { FieldName = fieldName, Item = value };
		}

		public static DocumentIndexField Create(string fieldName, decimal value)
		{
			return new DocumentIndexField { FieldName = fieldName, Item = value };
		}

		public static DocumentIndexField CreateDate(string fieldName, DateTime value)
		{
			return new DocumentIndexField { FieldName = fieldName, Item = value.Date };
		}
	}

	public class DocumentIndexFields
	{
		public List<DocumentIndexField> Field { get; set; }
	}

	public enum FileDownloadType
	{
		PDF
	}

	public class FileDownload
	{
		public FileDownloadType TargetFileType { get; set; }
		public bool KeepAnnotations { get; set; }
		public bool DirectDownload { get; set; }
	}

	public interface IFileUploadInfo
	{
		string Name { get; }
		Stream CreateReadStream();
	}

	public static class FileInfoWrapper
	{
		public static IFileUploadInfo Create(FileInfo file)
		{
			return new FileUpload(file);
		}

		private sealed class FileUpload : IFileUploadInfo
		{
			private readonly FileInfo _file;

			public FileUpload(FileInfo file)
			{
				_file = file;
			}

			public string Name => _file.Name;

			public Stream CreateReadStream() => _file.OpenRead();
		}
	}

	public class Document
	{
		private readonly ServiceConnection _connection;
		private readonly string _cabinetId;

		public Document()
		{
		}

		internal Document(ServiceConnection connection, string cabinetId)
		{
			_connection = connection;
			_cabinetId = cabinetId;
		}

		public int Id { get; set; }
		public string Title { get; set; }
		public List<DocumentIndexField> Fields { get; set; }
		public DateTime LastModified { get; set; }
		/// <summary>nur bei vollständig gelesenen Dokumenten gesetzt, nicht bei Suchtreffern</summary>
		public string FileDownloadRelationLink { get; internal set; }

		public Document GetDocumentFromSelfRelation()
		{
			return Store.ReadDocument(Connection, _cabinetId, Id);
		}

		public Task<DeserializedHttpResponse<Stream>> PostToFileDownloadRelationForStreamAsync(FileDownload fileDownload)
		{
			return Task.Run(() => Store.Download(Connection, _cabinetId, Id));
		}

		public string DeleteSelfRelation()
		{
			Store.Delete(Connection, _cabinetId, Id);
			return "OK";
		}

		/// <summary>Ersetzt die übergebenen Indexwerte (leere löschen den Wert); Ergebnis: alle Indexwerte danach</summary>
		public DocumentIndexFields PutToFieldsRelationForDocumentIndexFields(DocumentIndexFields fields)
		{
			return new DocumentIndexFields { Field = Store.UpdateFields(Connection, _cabinetId, Id, fields.Field ?? new List<DocumentIndexField>()) };
		}

		private ServiceConnection Connection
		{
			get
			{
				if (_connection == null)
					throw new InvalidOperationException("Document is not bound to a server");
				_connection.CheckConnected();
				return _connection;
			}
		}
	}

	#endregion

	#region Suche

	public class DialogInfos
	{
		public List<DialogInfo> Dialog { get; set; }
	}

	public class DialogInfo
	{
		private readonly ServiceConnection _connection;
		private readonly string _cabinetId;

		internal DialogInfo(ServiceConnection connection, string cabinetId)
		{
			_connection = connection;
			_cabinetId = cabinetId;
		}

		public Dialog GetDialogFromSelfRelation()
		{
			_connection.CheckConnected();
			return new Dialog { Query = new DialogQuery(_connection, _cabinetId) };
		}
	}

	public class Dialog
	{
		public DialogQuery Query { get; set; }
	}

	public enum DialogExpressionOperation
	{
		And
	}

	public class DialogExpressionCondition
	{
		public string DBName { get; set; }
		/// <summary>ein Wert: gleich (* als Platzhalter); zwei Werte: von/bis (null: offen)</summary>
		public List<string> Value { get; set; }
	}

	public class DialogExpression
	{
		public List<DialogExpressionCondition> Condition { get; set; }
		public DialogExpressionOperation Operation { get; set; }
		public List<string> AdditionalResultFields { get; set; }
	}

	public class DialogQuery
	{
		private readonly ServiceConnection _connection;
		private readonly string _cabinetId;

		internal DialogQuery(ServiceConnection connection, string cabinetId)
		{
			_connection = connection;
			_cabinetId = cabinetId;
		}

		public DocumentsQueryResult PostToDialogExpressionRelationForDocumentsQueryResult(DialogExpression expression)
		{
			_connection.CheckConnected();
			return new DocumentsQueryResult { Items = Store.Search(_connection, _cabinetId, expression) };
		}
	}

	public class DocumentsQueryResult
	{
		public List<Document> Items { get; set; }
		/// <summary>der Stand-in liefert alle Treffer auf einer Seite</summary>
		public string NextRelationLink { get; set; }

		public DocumentsQueryResult GetDocumentsQueryResultFromNextRelation()
		{
			return new DocumentsQueryResult { Items = new List<Document>() };
		}
	}

	#endregion

	#region Ablage im Ordner

	internal static class Store
	{
		private static readonly object Sync = new object();

		internal static readonly FileCabinetField[] SystemFields =
		{
			new FileCabinetField { DBFieldName = "DWDOCID", DisplayName = "Document ID", DWFieldType = DWFieldType.Numeric, Scope = FileCabinetFieldScope.System },
			new FileCabinetField { DBFieldName = "DWMODDATETIME", DisplayName = "Modified", DWFieldType = DWFieldType.DateTime, Scope = FileCabinetFieldScope.System },
		};

		internal class UserData
		{
			public string Name { get; set; }
			public string Password { get; set; }
		}

		internal class CabinetData
		{
			public string Id { get; set; }
			public string Name { get; set; }
			public bool IsBasket { get; set; }
			public List<FileCabinetField> Fields { get; set; } = new List<FileCabinetField>();
		}

		internal class OrganizationData
		{
			public string Name { get; set; }
			public List<UserData> Users { get; set; } = new List<UserData>();
			public List<CabinetData> FileCabinets { get; set; } = new List<CabinetData>();
		}

		internal class DocumentData
		{
			public int Id { get; set; }
			public string Title { get; set; }
			public string FileName { get; set; }
			public DateTime LastModified { get; set; }
			public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		}

		internal static List<OrganizationData> ReadOrganizations(string root)
		{
			string file = Path.Combine(root, "organizations.json");
			if (!File.Exists(file))
				throw new HttpRequestException($"DocuWare server not reachable: '{root}'");
			return JsonConvert.DeserializeObject<List<OrganizationData>>(File.ReadAllText(file));
		}

		internal static string ToText(object value)
		{
			switch (value)
			{
				case DateTime date: return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				case decimal number: return number.ToString(CultureInfo.InvariantCulture);
				default: return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		private static object FromText(FileCabinetField field, string text)
		{
			switch (field?.DWFieldType)
			{
				case DWFieldType.Date:
				case DWFieldType.DateTime:
					return DateTime.Parse(text, CultureInfo.InvariantCulture);
				case DWFieldType.Numeric:
					return decimal.Parse(text, CultureInfo.InvariantCulture);
				default:
					return text;
			}
		}

		private static string Folder(ServiceConnection connection, string cabinetId) => Path.Combine(connection.Root, cabinetId);

		private static string DocumentFolder(ServiceConnection connection, string cabinetId, int id) => Path.Combine(Folder(connection, cabinetId), id.ToString(CultureInfo.InvariantCulture));

		private static DocumentData ReadData(ServiceConnection connection, string cabinetId, int id)
		{
			connection.FindCabinet(cabinetId);
			string file = Path.Combine(DocumentFolder(connection, cabinetId, id), "document.json");
			if (!File.Exists(file))
				throw new HttpClientRequestException(404, $"Document {id} not found in file cabinet '{cabinetId}'");
			return JsonConvert.DeserializeObject<DocumentData>(File.ReadAllText(file));
		}

		private static void WriteData(ServiceConnection connection, string cabinetId, DocumentData data)
		{
			string folder = DocumentFolder(connection, cabinetId, data.Id);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "document.json"), JsonConvert.SerializeObject(data, Formatting.Indented));
		}

		private static Document ToDocument(ServiceConnection connection, CabinetData cabinet, DocumentData data, bool full)
		{
			var fields = cabinet.Fields.Concat(SystemFields).ToList();
			var values = data.Fields.Select(f => new DocumentIndexField { FieldName = f.Key, Item = FromText(fields.FirstOrDefault(d => string.Equals(d.DBFieldName, f.Key, StringComparison.OrdinalIgnoreCase)), f.Value) }).ToList();
			values.Add(new DocumentIndexField { FieldName = "DWDOCID", Item = (decimal)data.Id });
			values.Add(new DocumentIndexField { FieldName = "DWMODDATETIME", Item = data.LastModified });
			return new Document(connection, cabinet.Id)
			{
				Id = data.Id,
				Title = data.Title,
				LastModified = data.LastModified,
				Fields = values,
				FileDownloadRelationLink = full ? $"{cabinet.Id}/{data.Id}/FileDownload" : null,
			};
		}

		internal static Document CreateDocument(ServiceConnection connection, CabinetData cabinet, string title, Dictionary<string, string> values, IFileUploadInfo file)
		{
			lock (Sync)
			{
				string folder = Folder(connection, cabinet.Id);
				Directory.CreateDirectory(folder);
				int id = Directory.GetDirectories(folder).Select(d => int.TryParse(Path.GetFileName(d), out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
				var data = new DocumentData { Id = id, Title = string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(file.Name) : title, FileName = file.Name, LastModified = DateTime.Now };
				foreach (var value in values)
					data.Fields[value.Key] = value.Value;
				WriteData(connection, cabinet.Id, data);
				using (Stream source = file.CreateReadStream())
				using (Stream target = File.Create(Path.Combine(DocumentFolder(connection, cabinet.Id, id), data.FileName)))
					source.CopyTo(target);
				return ToDocument(connection, cabinet, data, true);
			}
		}

		internal static Document ReadDocument(ServiceConnection connection, string cabinetId, int id)
		{
			lock (Sync)
				return ToDocument(connection, connection.FindCabinet(cabinetId), ReadData(connection, cabinetId, id), true);
		}

		internal static DeserializedHttpResponse<Stream> Download(ServiceConnection connection, string cabinetId, int id)
		{
			lock (Sync)
			{
				var data = ReadData(connection, cabinetId, id);
				var content = new StreamContent(new MemoryStream(File.ReadAllBytes(Path.Combine(DocumentFolder(connection, cabinetId, id), data.FileName))));
				content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = data.FileName };
				return new DeserializedHttpResponse<Stream>(content.ReadAsStreamAsync().Result, content.Headers);
			}
		}

		internal static void Delete(ServiceConnection connection, string cabinetId, int id)
		{
			lock (Sync)
			{
				ReadData(connection, cabinetId, id);
				Directory.Delete(DocumentFolder(connection, cabinetId, id), true);
			}
		}

		internal static List<DocumentIndexField> UpdateFields(ServiceConnection connection, string cabinetId, int id, List<DocumentIndexField> fields)
		{
			lock (Sync)
			{
				var cabinet = connection.FindCabinet(cabinetId);
				var data = ReadData(connection, cabinetId, id);
				foreach (var field in fields)
				{
					var definition = cabinet.Fields.FirstOrDefault(f => string.Equals(f.DBFieldName, field.FieldName, StringComparison.OrdinalIgnoreCase));
					if (definition == null)
						throw new HttpClientRequestException(400, $"Field '{field.FieldName}' does not exist in file cabinet '{cabinet.Name}'");
					if (field.IsNull)
						data.Fields.Remove(definition.DBFieldName);
					else
						data.Fields[definition.DBFieldName] = ToText(field.Item);
				}
				data.LastModified = DateTime.Now;
				WriteData(connection, cabinetId, data);
				return ToDocument(connection, cabinet, data, true).Fields;
			}
		}

		internal static List<Document> Search(ServiceConnection connection, string cabinetId, DialogExpression expression)
		{
			lock (Sync)
			{
				var cabinet = connection.FindCabinet(cabinetId);
				var fields = cabinet.Fields.Concat(SystemFields).ToList();
				var conditions = expression.Condition ?? new List<DialogExpressionCondition>();
				foreach (var condition in conditions)
				{
					if (!fields.Any(f => string.Equals(f.DBFieldName, condition.DBName, StringComparison.OrdinalIgnoreCase)))
						throw new HttpClientRequestException(400, $"Field '{condition.DBName}' does not exist in file cabinet '{cabinet.Name}'");
				}
				string folder = Folder(connection, cabinetId);
				var documents = new List<Document>();
				if (!Directory.Exists(folder))
					return documents;
				foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d))
				{
					if (!int.TryParse(Path.GetFileName(dir), out int id))
						continue;
					var document = ToDocument(connection, cabinet, ReadData(connection, cabinetId, id), false);
					var results = conditions.Select(c => Matches(document, fields.First(f => string.Equals(f.DBFieldName, c.DBName, StringComparison.OrdinalIgnoreCase)), c)).ToList();
					if (results.All(r => r))
						documents.Add(document);
				}
				return documents;
			}
		}

		private static bool Matches(Document document, FileCabinetField field, DialogExpressionCondition condition)
		{
			var value = document.Fields.FirstOrDefault(f => string.Equals(f.FieldName, field.DBFieldName, StringComparison.OrdinalIgnoreCase));
			var wanted = condition.Value ?? new List<string>();
			if (value == null || value.IsNull)
				return wanted.All(w => w == null);
			if (wanted.Count == 1)
			{
				if (field.DWFieldType == DWFieldType.Text || field.DWFieldType == DWFieldType.Memo)
				{
					string pattern = "^" + Regex.Escape(wanted[0] ?? string.Empty).Replace("\\*", ".*").Replace("\\?", ".") + "$";
					return Regex.IsMatch(ToText(value.Item), pattern, RegexOptions.IgnoreCase);
				}
				return Compare(field, value.Item, wanted[0]) == 0;
			}
			bool from = wanted.Count < 1 || wanted[0] == null || Compare(field, value.Item, wanted[0]) >= 0;
			bool to = wanted.Count < 2 || wanted[1] == null || Compare(field, value.Item, wanted[1]) <= 0;
			return from && to;
		}

		private static int Compare(FileCabinetField field, object value, string wanted)
		{
			switch (value)
			{
				case DateTime date: return date.Date.CompareTo(DateTime.Parse(wanted, CultureInfo.InvariantCulture).Date);
				case decimal number: return number.CompareTo(decimal.Parse(wanted, CultureInfo.InvariantCulture));
				default: return string.Compare(ToText(value), wanted, StringComparison.OrdinalIgnoreCase);
			}
		}
	}

	#endregion
}
