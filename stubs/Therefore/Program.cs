// Stand-in für den Therefore-Server: die JSON-Web-API (POST <Url>/<Methode>), die 009 RenvaVex.ThereforeClient aufruft.
// Aufruf: ThereforeServer.exe --port N --data ORDNER. Im Ordner beschreibt "therefore.json" die Benutzer und die Kategorien
// mit ihren Feldern; die Dokumente liegen unter "documents/<DocNo>/" (document.json mit den Indexwerten, dazu die Dateien).
// Anmeldung: Basic-Auth eines Benutzers aus therefore.json. Fehler antworten wie der Server mit {"WSError":{...}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ThereforeServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5090;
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
			Console.WriteLine($"Therefore stand-in listening on http://127.0.0.1:{port}/");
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
		public ServiceError(int status, int code, string codeString, string message) : base(message)
		{
			Status = status;
			Code = code;
			CodeString = codeString;
		}

		public int Status { get; }
		public int Code { get; }
		public string CodeString { get; }
	}

	internal class Server
	{
		private readonly string _root;
		private readonly object _sync = new object();

		public Server(string root)
		{
			_root = root;
		}

		private string DocumentsFolder => Path.Combine(_root, "documents");

		public void Handle(HttpListenerContext context)
		{
			int status = 200;
			JToken answer;
			try
			{
				if (context.Request.HttpMethod != "POST")
					throw new ServiceError(405, 1, "WS_ERR_METHOD", "Only POST is supported");
				var config = JObject.Parse(File.ReadAllText(Path.Combine(_root, "therefore.json")));
				CheckLogin(context.Request, config);
				string body;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				var request = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
				string method = context.Request.Url.AbsolutePath.TrimEnd('/').Split('/').Last();
				lock (_sync)
					answer = Dispatch(method, request, config);
			}
			catch (ServiceError ex)
			{
				status = ex.Status;
				answer = Error(ex.Code, ex.CodeString, ex.Message);
			}
			catch (Exception ex)
			{
				status = 500;
				answer = Error(99, "WS_ERR_INTERNAL", ex.Message);
			}
			var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private static JObject Error(int code, string codeString, string message)
		{
			return new JObject { ["WSError"] = new JObject { ["ErrorCode"] = code, ["ErrorCodeString"] = codeString, ["ErrorMessage"] = message } };
		}

		private static void CheckLogin(HttpListenerRequest request, JObject config)
		{
			string header = request.Headers["Authorization"];
			if (header == null || !header.StartsWith("Basic "))
				throw new ServiceError(401, 3, "WS_ERR_AUTH", "Authentication required");
			string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
			bool known = config["Users"]?.Any(u => string.Equals((string)u["Name"], parts[0], StringComparison.OrdinalIgnoreCase)
				&& (string)u["Password"] == (parts.Length > 1 ? parts[1] : "")) == true;
			if (!known)
				throw new ServiceError(401, 3, "WS_ERR_AUTH", "Invalid user name or password");
		}

		private JToken Dispatch(string method, JObject request, JObject config)
		{
			switch (method)
			{
				case "GetConnectionToken":
					return new JObject { ["Token"] = Guid.NewGuid().ToString("N") };
				case "GetObjects":
					return new JObject
					{
						["ItemList"] = new JArray(Categories(config).Select(c => new JObject
						{
							["ID"] = c["ID"], ["Name"] = c["Name"], ["FolderNo"] = c["FolderNo"] ?? 0, ["Guid"] = c["Guid"],
						}))
					};
				case "GetCategoryInfo":
					return new JObject { ["CategoryFields"] = Category(config, (int)request["CategoryNo"])["Fields"].DeepClone() };
				case "ExecuteSingleQuery":
					return ExecuteSingleQuery((JObject)request["Query"], config);
				case "GetDocument":
					return GetDocument(LoadDocument((int)request["DocNo"]));
				case "GetDocumentStream":
					return GetDocumentStream(LoadDocument((int)request["DocNo"]), (int?)request["StreamNo"] ?? 0);
				case "CreateDocument":
					return CreateDocument(request, config);
				case "UpdateDocument":
					return UpdateDocument(request, config);
				case "DeleteDocument":
					var doc = LoadDocument((int)request["DocNo"]);
					Directory.Delete(Path.Combine(DocumentsFolder, (string)doc["DocNo"]), true);
					return new JObject();
				default:
					throw new ServiceError(404, 2, "WS_ERR_METHOD", $"Unknown method '{method}'");
			}
		}

		private static IEnumerable<JObject> Categories(JObject config)
		{
			return (config["Categories"] as JArray ?? new JArray()).OfType<JObject>();
		}

		private static JObject Category(JObject config, int categoryNo)
		{
			var category = Categories(config).FirstOrDefault(c => (int)c["ID"] == categoryNo);
			if (category == null)
				throw new ServiceError(400, 10, "WS_ERR_CATEGORY", $"Category {categoryNo} does not exist");
			return category;
		}

		/// <summary>Feld einer Kategorie nach Nummer, FieldID oder Beschriftung</summary>
		private static JObject Field(JObject category, string fieldNoOrName)
		{
			var field = category["Fields"].OfType<JObject>().FirstOrDefault(f =>
				(string)f["FieldNo"] == fieldNoOrName
				|| string.Equals((string)f["FieldID"], fieldNoOrName, StringComparison.OrdinalIgnoreCase)
				|| string.Equals((string)f["Caption"], fieldNoOrName, StringComparison.OrdinalIgnoreCase));
			if (field == null)
				throw new ServiceError(400, 11, "WS_ERR_FIELD", $"Field '{fieldNoOrName}' does not exist in category '{category["Name"]}'");
			return field;
		}

		private IEnumerable<JObject> Documents()
		{
			if (!Directory.Exists(DocumentsFolder))
				yield break;
			foreach (var dir in Directory.GetDirectories(DocumentsFolder))
			{
				var file = Path.Combine(dir, "document.json");
				if (File.Exists(file))
					yield return JObject.Parse(File.ReadAllText(file));
			}
		}

		private JObject LoadDocument(int docNo)
		{
			var file = Path.Combine(DocumentsFolder, docNo.ToString(), "document.json");
			if (!File.Exists(file))
				throw new ServiceError(404, 20, "WS_ERR_DOC_NOT_FOUND", $"Document {docNo} does not exist");
			return JObject.Parse(File.ReadAllText(file));
		}

		private void SaveDocument(JObject doc)
		{
			var dir = Path.Combine(DocumentsFolder, (string)doc["DocNo"]);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "document.json"), doc.ToString(Formatting.Indented));
		}

		/// <summary>Therefore-Suchausdruck: '*' und '?' als Platzhalter, "EMPTY" für ein leeres Feld, sonst gleich (ohne Gross/Klein)</summary>
		private static bool Matches(string value, string condition)
		{
			value = value ?? string.Empty;
			if (condition == "EMPTY")
				return value.Length == 0;
			if (condition.IndexOfAny(new[] { '*', '?' }) >= 0)
			{
				var pattern = "^" + Regex.Escape(condition).Replace("\\*", ".*").Replace("\\?", ".") + "$";
				return Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase);
			}
			return string.Equals(value, condition, StringComparison.OrdinalIgnoreCase);
		}

		private JObject ExecuteSingleQuery(JObject query, JObject config)
		{
			int categoryNo = (int)query["CategoryNo"];
			var category = Category(config, categoryNo);
			var fields = category["Fields"].OfType<JObject>().ToList();
			var conditions = (query["Conditions"] as JArray ?? new JArray()).OfType<JObject>()
				.Select(c => new { FieldID = (string)Field(category, (string)c["FieldNoOrName"])["FieldID"], Condition = (string)c["ConditionString"] })
				.ToList();
			var rows = new JArray();
			foreach (var doc in Documents().Where(d => (int)d["CategoryNo"] == categoryNo))
			{
				var index = (JObject)doc["Index"];
				if (conditions.All(c => Matches((string)index[c.FieldID], c.Condition)))
					rows.Add(new JObject
					{
						["DocNo"] = doc["DocNo"],
						["IndexValues"] = new JArray(fields.Select(f => (string)index[(string)f["FieldID"]] ?? string.Empty)),
					});
			}
			return new JObject
			{
				["QueryResult"] = new JObject
				{
					["CategoryNo"] = categoryNo,
					["Columns"] = new JArray(fields.Select(f => new JObject
					{
						["ColName"] = f["FieldID"], ["Caption"] = f["Caption"], ["FieldID"] = f["FieldID"], ["FieldNo"] = f["FieldNo"], ["FieldType"] = f["FieldType"],
					})),
					["ResultRows"] = rows,
				}
			};
		}

		private static JObject GetDocument(JObject doc)
		{
			var index = (JObject)doc["Index"];
			return new JObject
			{
				["DocNo"] = doc["DocNo"],
				["CategoryNo"] = doc["CategoryNo"],
				["IndexData"] = new JObject
				{
					["IndexDataItems"] = new JArray(index.Properties().Select(p => new JObject
					{
						["StringIndexData"] = new JObject { ["FieldName"] = p.Name, ["DataValue"] = p.Value },
					})),
					["LastChangeTime"] = doc["LastChangeTime"],
				},
				["StreamsInfo"] = new JArray(doc["Streams"].Select((s, i) => new JObject
				{
					["StreamNo"] = i, ["FileName"] = s["FileName"], ["FileSize"] = s["FileSize"],
				})),
			};
		}

		private JObject GetDocumentStream(JObject doc, int streamNo)
		{
			var streams = (JArray)doc["Streams"];
			if (streamNo < 0 || streamNo >= streams.Count)
				throw new ServiceError(404, 21, "WS_ERR_STREAM", $"Document {doc["DocNo"]} has no stream {streamNo}");
			var data = File.ReadAllBytes(Path.Combine(DocumentsFolder, (string)doc["DocNo"], streamNo.ToString()));
			return new JObject { ["FileName"] = streams[streamNo]["FileName"], ["FileData"] = Convert.ToBase64String(data) };
		}

		/// <summary>Indexwerte aus IndexDataItems (StringIndexData), geprüft gegen die Felder der Kategorie</summary>
		private static void ApplyIndex(JObject category, JObject index, JArray items)
		{
			foreach (var item in (items ?? new JArray()).OfType<JObject>())
			{
				var data = item.Properties().Select(p => p.Value).OfType<JObject>().FirstOrDefault();
				if (data == null)
					continue;
				string name = (string)data["FieldName"] ?? (string)data["FieldNo"];
				index[(string)Field(category, name)["FieldID"]] = (string)data["DataValue"] ?? string.Empty;
			}
		}

		private JObject CreateDocument(JObject request, JObject config)
		{
			int categoryNo = (int)request["CategoryNo"];
			var category = Category(config, categoryNo);
			var streams = request["Streams"] as JArray;
			if (streams == null || streams.Count == 0)
				throw new ServiceError(400, 30, "WS_ERR_NO_STREAM", "A document needs at least one file");
			int docNo = Documents().Select(d => (int)d["DocNo"]).DefaultIfEmpty(0).Max() + 1;
			var index = new JObject();
			ApplyIndex(category, index, request["IndexDataItems"] as JArray);
			var doc = new JObject
			{
				["DocNo"] = docNo, ["CategoryNo"] = categoryNo, ["Index"] = index,
				["LastChangeTime"] = DateTime.UtcNow, ["Streams"] = new JArray(),
			};
			SaveDocument(doc);
			var dir = Path.Combine(DocumentsFolder, docNo.ToString());
			int streamNo = 0;
			foreach (var stream in streams.OfType<JObject>())
			{
				// FileData kommt als Zahlenfeld (Therefore.ByteArrayConverter) oder Base64
				var token = stream["FileData"];
				byte[] bytes = token is JArray array ? array.Select(b => (byte)(int)b).ToArray() : Convert.FromBase64String((string)token);
				File.WriteAllBytes(Path.Combine(dir, streamNo.ToString()), bytes);
				((JArray)doc["Streams"]).Add(new JObject { ["FileName"] = stream["FileName"], ["FileSize"] = bytes.Length });
				streamNo++;
			}
			SaveDocument(doc);
			return new JObject { ["DocNo"] = docNo };
		}

		private JObject UpdateDocument(JObject request, JObject config)
		{
			var doc = LoadDocument((int)request["DocNo"]);
			var indexData = (JObject)request["IndexData"];
			if (indexData?["LastChangeTime"] != null && Math.Abs(((DateTime)indexData["LastChangeTime"]).ToUniversalTime().Subtract(((DateTime)doc["LastChangeTime"]).ToUniversalTime()).TotalMilliseconds) >= 1)
				throw new ServiceError(409, 40, "WS_ERR_CHANGED", $"Document {doc["DocNo"]} was changed by somebody else");
			ApplyIndex(Category(config, (int)doc["CategoryNo"]), (JObject)doc["Index"], indexData?["IndexDataItems"] as JArray);
			doc["LastChangeTime"] = DateTime.UtcNow;
			SaveDocument(doc);
			return new JObject();
		}
	}
}
