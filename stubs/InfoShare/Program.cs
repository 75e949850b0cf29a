// Stand-in für den InfoShare-Server (Kendox) mit seiner JSON-Schnittstelle (POST <Url>/<Dienst>/<Methode>, Antwort
// {"<Methode>Result":...}), die 023 Com.Priterel.InfoShareService.Json und damit 009 RenvaVex.PriterelJsonClient aufrufen:
// Authentication (Logon, Logoff), Common (GetUserStore, GetSecurityStore, GetSchemaStore, GetInfoStores), File
// (UploadFileBytes, DownloadFileBytes, DownloadFileConvertedBytes), Document (CreateDocument, GetDocument, UpdateDocument,
// DeleteDocument) und Search (Search). Nur diese Methoden.
// Aufruf: InfoShareServer.exe --port N --data ORDNER. Im Ordner beschreibt "infoshare.json" die Benutzer (Passwort im Klartext,
// der Client schickt es als SHA-512/Base64), die Schutzbereiche, die Ablagen (InfoStores), die Kategorien und die
// Eigenschaften (Id als GUID wie beim Server, Name, Typ String/Date/DateTime/Number, Kategorie). Die Dokumente liegen unter "documents/<Id>/"
// (document.json mit Name, Ablage, Schutzbereich und Eigenschaftswerten, daneben content.bin), Teile eines Uploads unter
// "uploads/<FileId>.bin". Die Systemeigenschaften Erstellt, Geändert und Schutzbereich führt der Server selbst.
// Fehler antworten wie der Server mit Status 500 und {"Message","ErrorNumber"}. PDF wird nicht umgewandelt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InfoShareServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5095;
			string data = ".";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--data") data = args[++i];
			}
			var server = new Server(Path.GetFullPath(data));
			var listener = new HttpListener();
			listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			listener.Start();
			Console.WriteLine($"InfoShare stand-in listening on http://127.0.0.1:{port}/");
			Console.Out.Flush();
			while (true)
			{
				var context = listener.GetContext();
				try
				{
					server.Handle(context);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine(ex);
				}
			}
		}
	}

	internal class ServiceError : Exception
	{
		public ServiceError(int number, string message) : base(message)
		{
			Number = number;
		}

		public int Number { get; }
	}

	internal class Server
	{
		// Systemeigenschaften (wie 009 PriterelBaseClient sie kennt)
		private const string ModifiedId = "01000009-38a7-11d8-a902-0050bf427e8f";
		private const string CreatedId = "01000001-d596-485b-ace6-d64647a94277";
		private const string ProtectionDomainPropertyId = "01000000-d596-485b-ace6-d64647a94277";

		private readonly string _root;
		private readonly object _sync = new object();
		private readonly HashSet<string> _connections = new HashSet<string>();

		public Server(string root)
		{
			_root = root;
		}

		private string DocumentsFolder => Path.Combine(_root, "documents");
		private string UploadsFolder => Path.Combine(_root, "uploads");

		public void Handle(HttpListenerContext context)
		{
			int status = 200;
			string method = context.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
			string answer;
			try
			{
				if (context.Request.HttpMethod != "POST")
					throw new ServiceError(405, "Only POST is supported");
				string body;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				var request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
				var config = JObject.Parse(File.ReadAllText(Path.Combine(_root, "infoshare.json")));
				JToken result;
				lock (_sync)
					result = Dispatch(method, request, config);
				// wie der Server: {"<Methode>Result":...} ohne Leerraum (023 liest ab fester Stelle)
				answer = result == null ? "{}" : "{\"" + method + "Result\":" + result.ToString(Formatting.None) + "}";
			}
			catch (ServiceError ex)
			{
				status = 500;
				answer = new JObject { ["Message"] = ex.Message, ["ErrorNumber"] = ex.Number }.ToString(Formatting.None);
			}
			catch (Exception ex)
			{
				status = 500;
				answer = new JObject { ["Message"] = ex.Message, ["ErrorNumber"] = 99 }.ToString(Formatting.None);
			}
			var bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private JToken Dispatch(string method, JObject request, JObject config)
		{
			if (method == "Logon")
				return Logon(request, config);
			string connection = (string)request["connectionId"];
			if (connection == null || !_connections.Contains(connection))
				throw new ServiceError(2, $"Connection '{connection}' is not valid");
			switch (method)
			{
				case "Logoff":
					_connections.Remove(connection);
					return null;
				case "GetUserStore":
					return new JObject();
				case "GetSecurityStore":
					return new JObject { ["ProtectionDomains"] = new JArray(config["ProtectionDomains"].Select(Named)) };
				case "GetInfoStores":
					return new JArray(config["InfoStores"].Select(Named));
				case "GetSchemaStore":
					return new JObject
					{
						["PropertyTypes"] = new JArray(config["PropertyTypes"].Select(p => new JObject
						{
							["Id"] = p["Id"],
							["Name"] = Global((string)p["Name"]),
							["PropertyTypePluginTypeEnum"] = p["Type"],
							["PropertyTypeCategoryId"] = p["CategoryId"],
							["Active"] = true,
							["Searchable"] = true,
							["Obsolete"] = false,
							["SystemProperty"] = false,
						})),
						["PropertyTypeCategories"] = new JArray(config["Categories"].Select(Named)),
					};
				case "UploadFileBytes":
					return UploadFileBytes(request);
				case "DownloadFileBytes":
				case "DownloadFileConvertedBytes":
					return new JArray(File.ReadAllBytes(Path.Combine(DocumentFolder(ReadDocument((string)request["documentId"])), "content.bin")).Select(b => (int)b));
				case "CreateDocument":
					return CreateDocument(request, config);
				case "GetDocument":
					return ReadDocument((string)request["documentId"]);
				case "UpdateDocument":
					return UpdateDocument(request, config);
				case "DeleteDocument":
					Directory.Delete(DocumentFolder(ReadDocument((string)request["documentId"])), true);
					return null;
				case "Search":
					return Search(request);
				default:
					throw new ServiceError(404, $"Method '{method}' is not supported");
			}
		}

		private static JObject Global(string text)
		{
			return new JObject { ["Values"] = new JArray(new JObject { ["Culture"] = "de", ["Text"] = text }) };
		}

		private static JObject Named(JToken item)
		{
			return new JObject { ["Id"] = item["Id"], ["Name"] = Global((string)item["Name"]) };
		}

		private JToken Logon(JObject request, JObject config)
		{
			string user = (string)request["userName"];
			string hash = (string)request["passwordHashed"];
			bool known = config["Users"].Any(u => string.Equals((string)u["Name"], user, StringComparison.OrdinalIgnoreCase) && Hash((string)u["Password"]) == hash);
			if (!known)
				throw new ServiceError(1, $"Logon failed for user '{user}'");
			string connection = Guid.NewGuid().ToString();
			_connections.Add(connection);
			return new JObject { ["ConnectionId"] = connection, ["ConnectionTimeoutSeconds"] = 600 };
		}

		// wie der Client: SHA-512 über UTF-8, Base64; ein leeres Passwort bleibt leer
		private static string Hash(string password)
		{
			if (string.IsNullOrEmpty(password))
				return password;
			using (var sha = SHA512.Create())
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
		}

		private JToken UploadFileBytes(JObject request)
		{
			string fileId = (string)request["fileId"] ?? Guid.NewGuid().ToString("N");
			if (!Regex.IsMatch(fileId, "^[0-9a-f]{32}$"))
				throw new ServiceError(3, $"File '{fileId}' is not valid");
			byte[] bytes = request["bytes"].Select(b => (byte)(int)b).ToArray();
			long from = (long)request["from"];
			Directory.CreateDirectory(UploadsFolder);
			string path = Path.Combine(UploadsFolder, fileId + ".bin");
			if (request["fileId"] != null && !File.Exists(path))
				throw new ServiceError(3, $"File '{fileId}' not found");
			using (var stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
			{
				if (from > stream.Length)
					throw new ServiceError(3, $"Offset {from} behind the end of file '{fileId}'");
				stream.Position = from;
				stream.Write(bytes, 0, bytes.Length);
			}
			return fileId;
		}

		private string DocumentFolder(JObject document) => Path.Combine(DocumentsFolder, (string)document["Id"]);

		private JObject ReadDocument(string id)
		{
			string file = id == null || id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || id.Contains("..") ? null : Path.Combine(DocumentsFolder, id, "document.json");
			if (file == null || !File.Exists(file))
				throw new ServiceError(10, $"Document '{id}' not found");
			return JObject.Parse(File.ReadAllText(file));
		}

		private void WriteDocument(JObject document)
		{
			string folder = DocumentFolder(document);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "document.json"), document.ToString(Formatting.Indented));
		}

		/// <summary>Eigenschaften des Dokuments: nur bekannte, im Format ihres Typs; dazu die Systemeigenschaften</summary>
		private static JArray CheckProperties(JToken properties, JObject config, string protectionDomainId, string created)
		{
			var types = config["PropertyTypes"].ToDictionary(p => (string)p["Id"], p => (string)p["Type"]);
			var result = new JArray();
			foreach (var property in properties ?? new JArray())
			{
				string id = (string)property["PropertyTypeId"];
				if (id == CreatedId || id == ModifiedId || id == ProtectionDomainPropertyId)
					continue;
				if (id == null || !types.TryGetValue(id, out string type))
					throw new ServiceError(20, $"Property type '{id}' not found");
				var values = (property["Values"] as JArray ?? new JArray()).Select(v => (string)v).Where(v => !string.IsNullOrEmpty(v)).ToList();
				foreach (string value in values)
				{
					if ((type == "Date" || type == "DateTime") && !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
						throw new ServiceError(21, $"Value '{value}' is not a date");
					if (type == "Number" && !decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
						throw new ServiceError(21, $"Value '{value}' is not a number");
				}
				if (values.Count > 0)
					result.Add(new JObject { ["PropertyTypeId"] = id, ["Values"] = new JArray(values) });
			}
			string now = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
			result.Add(new JObject { ["PropertyTypeId"] = CreatedId, ["Values"] = new JArray(created ?? now) });
			result.Add(new JObject { ["PropertyTypeId"] = ModifiedId, ["Values"] = new JArray(now) });
			result.Add(new JObject { ["PropertyTypeId"] = ProtectionDomainPropertyId, ["Values"] = new JArray(protectionDomainId) });
			return result;
		}

		private static void CheckPlace(JObject document, JObject config)
		{
			string infoStore = (string)document["InfoStoreId"];
			if (!config["InfoStores"].Any(s => (string)s["Id"] == infoStore))
				throw new ServiceError(30, $"Info store '{infoStore}' not found");
			string domain = (string)document["ProtectionDomainId"];
			if (!config["ProtectionDomains"].Any(d => (string)d["Id"] == domain))
				throw new ServiceError(31, $"Protection domain '{domain}' not found");
			if (string.IsNullOrEmpty((string)document["Name"]))
				throw new ServiceError(32, "Document without name");
		}

		private JToken CreateDocument(JObject request, JObject config)
		{
			var input = request["document"] as JObject ?? throw new ServiceError(32, "Document missing");
			CheckPlace(input, config);
			string fileId = (string)request["fileId"];
			string upload = fileId == null ? null : Path.Combine(UploadsFolder, fileId + ".bin");
			if (upload == null || !File.Exists(upload))
				throw new ServiceError(3, $"File '{fileId}' not found");
			var document = new JObject
			{
				["Id"] = Guid.NewGuid().ToString(),
				["Name"] = input["Name"],
				["InfoStoreId"] = input["InfoStoreId"],
				["ProtectionDomainId"] = input["ProtectionDomainId"],
				["Properties"] = CheckProperties(input["Properties"], config, (string)input["ProtectionDomainId"], null),
			};
			WriteDocument(document);
			File.Move(upload, Path.Combine(DocumentFolder(document), "content.bin"));
			return document;
		}

		private JToken UpdateDocument(JObject request, JObject config)
		{
			var input = request["document"] as JObject ?? throw new ServiceError(32, "Document missing");
			var document = ReadDocument((string)input["Id"]);
			string created = document["Properties"].Where(p => (string)p["PropertyTypeId"] == CreatedId).Select(p => (string)p["Values"][0]).FirstOrDefault();
			document["Name"] = input["Name"] ?? document["Name"];
			document["InfoStoreId"] = input["InfoStoreId"] ?? document["InfoStoreId"];
			document["ProtectionDomainId"] = input["ProtectionDomainId"] ?? document["ProtectionDomainId"];
			CheckPlace(document, config);
			document["Properties"] = CheckProperties(input["Properties"], config, (string)document["ProtectionDomainId"], created);
			WriteDocument(document);
			return document;
		}

		private JToken Search(JObject request)
		{
			var conditions = request["searchDefinition"]?["Conditions"] as JArray ?? new JArray();
			var wanted = new HashSet<string>((request["resultProperties"] as JArray ?? new JArray()).Select(p => (string)p));
			var documents = new JArray();
			if (Directory.Exists(DocumentsFolder))
			{
				foreach (string folder in Directory.GetDirectories(DocumentsFolder).OrderBy(f => f))
				{
					var document = ReadDocument(Path.GetFileName(folder));
					bool hit = true;
					foreach (var condition in conditions)
					{
						bool match = Matches(document, condition);
						hit = (string)condition["RelationEnum"] == "Or" ? hit || match : hit && match;
					}
					if (!hit)
						continue;
					documents.Add(new JObject
					{
						["Id"] = document["Id"],
						["Name"] = document["Name"],
						["Properties"] = new JArray(document["Properties"].Where(p => wanted.Contains((string)p["PropertyTypeId"]))),
					});
				}
			}
			return new JObject { ["Documents"] = documents, ["ResumePoint"] = null, ["HasMore"] = false };
		}

		private static bool Matches(JObject document, JToken condition)
		{
			string id = (string)condition["PropertyTypeId"];
			var values = document["Properties"].Where(p => (string)p["PropertyTypeId"] == id).SelectMany(p => p["Values"].Select(v => (string)v)).ToList();
			var wanted = (condition["Values"] as JArray ?? new JArray()).Select(v => (string)v).ToList();
			string comparison = (string)condition["ComparisonEnum"];
			switch (comparison)
			{
				case "EqualsUndefined":
					return values.Count == 0;
				case "Equals":
					return wanted.Any(w => values.Any(v => Like(v, w)));
				case "NotEquals":
					return !wanted.Any(w => values.Any(v => Like(v, w)));
				case "GreaterEquals":
					return wanted.All(w => values.Any(v => Compare(v, w) >= 0));
				case "LessEquals":
					return wanted.All(w => values.Any(v => Compare(v, w) <= 0));
				default:
					throw new ServiceError(40, $"Comparison '{comparison}' is not supported");
			}
		}

		private static bool Like(string value, string pattern)
		{
			return Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
		}

		private static int Compare(string value, string wanted)
		{
			if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime a) && DateTime.TryParse(wanted, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime b))
				return a.CompareTo(b);
			if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal x) && decimal.TryParse(wanted, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal y))
				return x.CompareTo(y);
			return string.Compare(value, wanted, StringComparison.OrdinalIgnoreCase);
		}
	}
}
