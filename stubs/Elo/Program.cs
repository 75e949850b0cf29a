// Stand-in für den ELO-Server: die REST-Schnittstelle (api/system/masks, api/files, api/search), die 009 RenvaVex.EloClient aufruft.
// Aufruf: EloServer.exe --port N --data ORDNER. Im Ordner beschreibt "elo.json" die Benutzer, die Masken mit ihren Feldern und die
// Ordner des Archivs; die Einträge liegen unter "objects/<Id>.json" (Name, Ordner, Maske, Verschlagwortung), der Inhalt daneben
// als "<Id>.bin". Anmeldung: Basic-Auth eines Benutzers aus elo.json. ELO_FNAME der Verschlagwortung ist der Dateiname des Inhalts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EloServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5091;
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
			Console.WriteLine($"ELO stand-in listening on http://127.0.0.1:{port}/");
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

	internal class HttpError : Exception
	{
		public HttpError(int status, string message) : base(message)
		{
			Status = status;
		}

		public int Status { get; }
	}

	/// <summary>Ein Eintrag des Archivs: Ordner oder Dokument</summary>
	internal class EloObject
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsDir { get; set; }
		public int ParentId { get; set; }
		public int MaskId { get; set; }
		public DateTime DateModified { get; set; }
		public Dictionary<string, string> Fields { get; set; } = new Dictionary<string, string>();
	}

	internal class Server
	{
		private const int RootId = 1;
		private readonly string _root;
		private readonly object _sync = new object();

		public Server(string root)
		{
			_root = root;
			Directory.CreateDirectory(ObjectsFolder);
			// Wurzel und die Ordner aus elo.json anlegen
			if (Load(RootId) == null)
				Save(new EloObject { Id = RootId, Name = "/", IsDir = true, DateModified = DateTime.UtcNow });
			foreach (string path in Config()["Folders"]?.Select(f => (string)f) ?? Enumerable.Empty<string>())
			{
				int parent = RootId;
				foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				{
					var child = Children(parent).FirstOrDefault(c => c.IsDir && c.Name == part);
					if (child == null)
					{
						child = new EloObject { Id = NextId(), Name = part, IsDir = true, ParentId = parent, DateModified = DateTime.UtcNow };
						Save(child);
					}
					parent = child.Id;
				}
			}
		}

		private string ObjectsFolder => Path.Combine(_root, "objects");

		private JObject Config() => JObject.Parse(File.ReadAllText(Path.Combine(_root, "elo.json")));

		private IEnumerable<EloObject> All()
		{
			return Directory.GetFiles(ObjectsFolder, "*.json").Select(f => JsonConvert.DeserializeObject<EloObject>(File.ReadAllText(f)));
		}

		private IEnumerable<EloObject> Children(int parentId) => All().Where(o => o.ParentId == parentId && o.Id != RootId);

		private EloObject Load(int id)
		{
			var file = Path.Combine(ObjectsFolder, id + ".json");
			return File.Exists(file) ? JsonConvert.DeserializeObject<EloObject>(File.ReadAllText(file)) : null;
		}

		private EloObject Get(int id)
		{
			return Load(id) ?? throw new HttpError(404, $"[ELOIX:2000] Entry {id} not found");
		}

		private void Save(EloObject obj)
		{
			File.WriteAllText(Path.Combine(ObjectsFolder, obj.Id + ".json"), JsonConvert.SerializeObject(obj, Formatting.Indented));
		}

		private int NextId() => All().Select(o => o.Id).DefaultIfEmpty(RootId).Max() + 1;

		public void Handle(HttpListenerContext context)
		{
			int status = 200;
			byte[] answer;
			string contentType = "application/json";
			try
			{
				CheckLogin(context.Request);
				lock (_sync)
					answer = Dispatch(context.Request, ref contentType);
			}
			catch (HttpError ex)
			{
				status = ex.Status;
				answer = Encoding.UTF8.GetBytes(ex.Message);
				contentType = "text/plain";
			}
			catch (Exception ex)
			{
				status = 500;
				answer = Encoding.UTF8.GetBytes(ex.Message);
				contentType = "text/plain";
			}
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = answer.Length;
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}

		private void CheckLogin(HttpListenerRequest request)
		{
			string header = request.Headers["Authorization"];
			if (header == null || !header.StartsWith("Basic "))
				throw new HttpError(401, "[ELOIX:5023] Authentication required");
			string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
			bool known = Config()["Users"]?.Any(u => string.Equals((string)u["Name"], parts[0], StringComparison.OrdinalIgnoreCase)
				&& (string)u["Password"] == (parts.Length > 1 ? parts[1] : "")) == true;
			if (!known)
				throw new HttpError(401, "[ELOIX:5023] Invalid user name or password");
		}

		private static byte[] Json(object value) => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));

		private static JObject FileInfo(EloObject o) => new JObject
		{
			["id"] = o.Id, ["name"] = o.Name, ["isDir"] = o.IsDir, ["dateModified"] = o.DateModified,
		};

		private byte[] Dispatch(HttpListenerRequest request, ref string contentType)
		{
			string method = request.HttpMethod;
			string[] path = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (path.Length < 2 || path[0] != "api")
				throw new HttpError(404, "Not found");

			if (method == "GET" && path.Length == 4 && path[1] == "system" && path[2] == "masks" && path[3] == "_all")
				return Json(Config()["Masks"] ?? new JArray());

			if (method == "POST" && path.Length == 3 && path[1] == "search" && path[2] == "keywording")
				return Json(Search(JsonConvert.DeserializeObject<Dictionary<string, string>>(ReadBody(request)) ?? new Dictionary<string, string>()));

			if (path[1] != "files")
				throw new HttpError(404, "Not found");

			if (method == "GET" && path.Length == 2)
				return Json(Structure(request.QueryString["path"] ?? "/"));

			int id = path.Length > 2 ? int.Parse(path[2]) : 0;
			string part = path.Length > 3 ? path[3] : null;
			switch (method + " " + part)
			{
				case "POST ":
					return Json(FileInfo(Create(id, ReadForm(request))));
				case "POST content":
					SetContent(Get(id), ReadForm(request));
					return Json(new JObject());
				case "GET content":
					var entry = Get(id);
					var content = Path.Combine(ObjectsFolder, entry.Id + ".bin");
					if (entry.IsDir || !File.Exists(content))
						throw new HttpError(404, $"[ELOIX:2000] Entry {id} has no content");
					contentType = "application/octet-stream";
					return File.ReadAllBytes(content);
				case "GET keywording":
					var obj = Get(id);
					return Json(new JObject { ["maskId"] = obj.MaskId, ["fields"] = JObject.FromObject(obj.Fields), ["map"] = new JObject() });
				case "PATCH keywording":
					SetKeywording(Get(id), JObject.Parse(ReadBody(request)));
					return Json(new JObject());
				case "PATCH info":
					var moved = Get(id);
					var target = Get((int)JObject.Parse(ReadBody(request))["parentId"]);
					if (!target.IsDir)
						throw new HttpError(400, $"[ELOIX:2000] Entry {target.Id} is no folder");
					moved.ParentId = target.Id;
					Save(moved);
					return Json(new JObject());
				case "DELETE ":
					var deleted = Get(id);
					if (deleted.IsDir && Children(deleted.Id).Any())
						throw new HttpError(400, $"[ELOIX:2000] Folder {id} is not empty");
					File.Delete(Path.Combine(ObjectsFolder, id + ".json"));
					File.Delete(Path.Combine(ObjectsFolder, id + ".bin"));
					return Json(new JObject());
				default:
					throw new HttpError(404, "Not found");
			}
		}

		private static string ReadBody(HttpListenerRequest request)
		{
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				return reader.ReadToEnd();
		}

		/// <summary>Teile eines multipart/form-data-Körpers: Name -> (Dateiname, Inhalt)</summary>
		private static Dictionary<string, Tuple<string, byte[]>> ReadForm(HttpListenerRequest request)
		{
			string boundary = request.ContentType?.Split(';').Select(p => p.Trim())
				.FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?.Substring(9).Trim('"');
			if (string.IsNullOrEmpty(boundary))
				throw new HttpError(400, "multipart/form-data expected");
			byte[] body;
			using (var memory = new MemoryStream())
			{
				request.InputStream.CopyTo(memory);
				body = memory.ToArray();
			}
			var result = new Dictionary<string, Tuple<string, byte[]>>();
			byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
			int start = IndexOf(body, delimiter, 0);
			while (start >= 0)
			{
				int partStart = start + delimiter.Length;
				if (partStart + 1 < body.Length && body[partStart] == '-' && body[partStart + 1] == '-')
					break;
				partStart += 2; // CRLF
				int next = IndexOf(body, delimiter, partStart);
				if (next < 0)
					break;
				int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
				string headers = Encoding.UTF8.GetString(body, partStart, headerEnd - partStart);
				int dataStart = headerEnd + 4;
				int dataLength = next - 2 - dataStart; // CRLF vor dem Trenner
				var data = new byte[Math.Max(0, dataLength)];
				Array.Copy(body, dataStart, data, 0, data.Length);
				string name = HeaderValue(headers, "name");
				if (name != null)
					result[name] = Tuple.Create(HeaderValue(headers, "filename"), data);
				start = next;
			}
			return result;
		}

		private static string HeaderValue(string headers, string key)
		{
			foreach (string item in headers.Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = item.Trim().Split(new[] { '=' }, 2);
				if (pair.Length == 2 && string.Equals(pair[0], key, StringComparison.OrdinalIgnoreCase))
					return pair[1].Trim('"');
			}
			return null;
		}

		private static int IndexOf(byte[] data, byte[] pattern, int from)
		{
			for (int i = from; i <= data.Length - pattern.Length; i++)
			{
				int j = 0;
				while (j < pattern.Length && data[i + j] == pattern[j])
					j++;
				if (j == pattern.Length)
					return i;
			}
			return -1;
		}

		private static string Text(Dictionary<string, Tuple<string, byte[]>> form, string name)
		{
			return form.TryGetValue(name, out var value) ? Encoding.UTF8.GetString(value.Item2) : null;
		}

		private EloObject Create(int parentId, Dictionary<string, Tuple<string, byte[]>> form)
		{
			var parent = Get(parentId);
			if (!parent.IsDir)
				throw new HttpError(400, $"[ELOIX:2000] Entry {parentId} is no folder");
			int maskId = int.Parse(Text(form, "maskId") ?? "0");
			if (!(Config()["Masks"] ?? new JArray()).Any(m => (int)m["id"] == maskId))
				throw new HttpError(400, $"[ELOIX:2000] Mask {maskId} not found");
			var obj = new EloObject { Id = NextId(), Name = Text(form, "name"), ParentId = parentId, MaskId = maskId, DateModified = DateTime.UtcNow };
			Save(obj);
			return obj;
		}

		private void SetContent(EloObject obj, Dictionary<string, Tuple<string, byte[]>> form)
		{
			if (obj.IsDir || !form.TryGetValue("file", out var file))
				throw new HttpError(400, $"[ELOIX:2000] No file for entry {obj.Id}");
			File.WriteAllBytes(Path.Combine(ObjectsFolder, obj.Id + ".bin"), file.Item2);
			obj.Fields["ELO_FNAME"] = file.Item1;
			obj.DateModified = DateTime.UtcNow;
			Save(obj);
		}

		/// <summary>Verschlagwortung setzen; nur Felder der Maske (und ELO_FNAME) sind erlaubt</summary>
		private void SetKeywording(EloObject obj, JObject metadata)
		{
			int maskId = (int?)metadata["maskId"] ?? obj.MaskId;
			var mask = (Config()["Masks"] ?? new JArray()).FirstOrDefault(m => (int)m["id"] == maskId)
				?? throw new HttpError(400, $"[ELOIX:2000] Mask {maskId} not found");
			foreach (var field in (metadata["fields"] as JObject ?? new JObject()).Properties())
			{
				string key = field.Name == "ELO_FNAME" ? field.Name : FieldKey(mask, field.Name)
					?? throw new HttpError(400, $"[ELOIX:2000] Field '{field.Name}' is not in mask {maskId}");
				obj.Fields[key] = (string)field.Value;
			}
			obj.MaskId = maskId;
			obj.DateModified = DateTime.UtcNow;
			Save(obj);
		}

		/// <summary>Schlüssel eines Maskenfelds nach Schlüssel oder Beschriftung</summary>
		private static string FieldKey(JToken mask, string name)
		{
			var field = mask["fields"]?.FirstOrDefault(f => string.Equals((string)f["key"], name, StringComparison.OrdinalIgnoreCase)
				|| string.Equals((string)f["label"], name, StringComparison.OrdinalIgnoreCase));
			return (string)field?["key"];
		}

		/// <summary>Dokumente, deren Verschlagwortung jedem Filter gleicht (ohne Gross/Klein, '*' am Ende als Platzhalter)</summary>
		private JArray Search(Dictionary<string, string> filters)
		{
			var result = new JArray();
			foreach (var obj in All().Where(o => !o.IsDir))
			{
				var mask = (Config()["Masks"] ?? new JArray()).FirstOrDefault(m => (int)m["id"] == obj.MaskId);
				bool match = filters.All(f => obj.Fields.TryGetValue(FieldKey(mask, f.Key) ?? f.Key, out var value) && (f.Value.EndsWith("*")
					? (value ?? "").StartsWith(f.Value.TrimEnd('*'), StringComparison.OrdinalIgnoreCase)
					: string.Equals(value ?? "", f.Value, StringComparison.OrdinalIgnoreCase)));
				if (match)
					result.Add(FileInfo(obj));
			}
			return result;
		}

		private JObject Structure(string path)
		{
			var folder = Get(RootId);
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				folder = Children(folder.Id).FirstOrDefault(c => c.IsDir && c.Name == part)
					?? throw new HttpError(404, $"[ELOIX:2000] Path '{path}' not found");
			}
			return new JObject { ["info"] = FileInfo(folder), ["children"] = new JArray(Children(folder.Id).Select(FileInfo)) };
		}
	}
}
