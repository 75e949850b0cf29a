// Stand-in für den Zendesk-Server (siehe ZendeskApi.cs): die Anfragen liegen als JSON-Dateien in einem lokalen Ordner.
// Ordner: ist die Zendesk-Url ein lokaler Pfad oder eine file://-Adresse, dieser Ordner; sonst
// %LOCALAPPDATA%/ZendeskStandIn/<Host der Url>. Darin requests/<Id>.json (Anfrage mit Anfragendem und Kommentaren),
// uploads/<Token>/ (hochgeladene Dateien, bis sie einer Anfrage angehängt werden) und requests/<Id>/ (ihre Anhänge).
// Der Anfragende ist der Benutzer der Anmeldung ("mail/token" oder "mail"); jeder sieht nur seine eigenen Anfragen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ZendeskApi_v2.Models.Requests;
using ZendeskApi_v2.Models.Tickets;

namespace ZendeskApi_v2.Requests
{
	internal class TicketStore
	{
		private static readonly object sync = new object();
		private readonly string root;
		private readonly string requester;

		public TicketStore(string url, string user)
		{
			requester = (user ?? string.Empty).Trim();
			if (requester.EndsWith("/token"))
				requester = requester.Substring(0, requester.Length - "/token".Length);
			if (requester.Length == 0)
				throw new UnauthorizedAccessException("Zendesk: no user");

			root = FolderOf(url);
		}

		private static string FolderOf(string url)
		{
			if (string.IsNullOrEmpty(url))
				throw new ArgumentException("Zendesk: no url");
			Uri uri;
			if (Path.IsPathRooted(url) && !url.Contains("://"))
				return url;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				throw new ArgumentException("Zendesk: invalid url " + url);
			if (uri.IsFile)
				return uri.LocalPath;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZendeskStandIn", uri.Host);
		}

		private string RequestsFolder { get { return Path.Combine(root, "requests"); } }

		public string UploadFolder(string token)
		{
			return Path.Combine(root, "uploads", token);
		}

		public List<Ticket> LoadAll()
		{
			lock (sync)
			{
				if (!Directory.Exists(RequestsFolder))
					return new List<Ticket>();
				return Directory.GetFiles(RequestsFolder, "*.json")
					.Select(f => JsonConvert.DeserializeObject<Ticket>(File.ReadAllText(f)))
					.Where(t => string.Equals(t.Requester, requester, StringComparison.OrdinalIgnoreCase))
					.OrderBy(t => t.Id)
					.ToList();
			}
		}

		public Ticket Load(long id)
		{
			lock (sync)
			{
				string file = Path.Combine(RequestsFolder, id + ".json");
				Ticket ticket = File.Exists(file) ? JsonConvert.DeserializeObject<Ticket>(File.ReadAllText(file)) : null;
				if (ticket == null || !string.Equals(ticket.Requester, requester, StringComparison.OrdinalIgnoreCase))
					throw new InvalidOperationException("RecordNotFound: request " + id);
				return ticket;
			}
		}

		public Ticket Create(Request request)
		{
			lock (sync)
			{
				Directory.CreateDirectory(RequestsFolder);
				long id = Directory.GetFiles(RequestsFolder, "*.json")
					.Select(f => long.Parse(Path.GetFileNameWithoutExtension(f), CultureInfo.InvariantCulture))
					.DefaultIfEmpty(0).Max() + 1;

				var ticket = new Ticket
				{
					Id = id,
					Requester = requester,
					Subject = request.Subject,
					Status = "new",
					CreatedAt = Now(),
					CustomFields = request.CustomFields != null ? request.CustomFields.ToList() : new List<CustomField>(),
					Comments = new List<Comment>()
				};
				ticket.Comments.Add(NewComment(ticket, request.Comment));
				Save(ticket);
				return ticket;
			}
		}

		/// <summary>Der gespeicherte Kommentar: neue Id, Zeit, und die Dateien seiner Upload-Token als Anhänge der Anfrage.</summary>
		public Comment NewComment(Ticket ticket, Comment comment)
		{
			var stored = new Comment
			{
				Id = ticket.Comments.Count + 1,
				Body = comment.Body,
				CreatedAt = Now(),
				Uploads = new List<string>()
			};
			foreach (string token in comment.Uploads ?? new List<string>())
			{
				string dir = UploadFolder(token);
				if (!Directory.Exists(dir))
					throw new InvalidOperationException("Upload token " + token + " is unknown");
				string target = Path.Combine(RequestsFolder, ticket.Id.ToString(CultureInfo.InvariantCulture));
				Directory.CreateDirectory(target);
				foreach (string f in Directory.GetFiles(dir))
				{
					string name = Path.GetFileName(f);
					File.Copy(f, Path.Combine(target, name), true);
					stored.Uploads.Add(name);
				}
				Directory.Delete(dir, true);
			}
			return stored;
		}

		public void Save(Ticket ticket)
		{
			lock (sync)
			{
				Directory.CreateDirectory(RequestsFolder);
				File.WriteAllText(Path.Combine(RequestsFolder, ticket.Id + ".json"), JsonConvert.SerializeObject(ticket, Formatting.Indented));
			}
		}

		private static string Now()
		{
			return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Eine gespeicherte Anfrage.</summary>
	internal class Ticket
	{
		public long Id { get; set; }
		public string Requester { get; set; }
		public string Subject { get; set; }
		public string Status { get; set; }
		public string CreatedAt { get; set; }
		public List<CustomField> CustomFields { get; set; }
		public List<Comment> Comments { get; set; }

		public Request ToRequest()
		{
			return new Request
			{
				Id = Id,
				Subject = Subject,
				// Die Beschreibung einer Anfrage ist ihr erster Kommentar
				Description = Comments.Count > 0 ? Comments[0].Body : string.Empty,
				Status = Status,
				CreatedAt = CreatedAt,
				CustomFields = CustomFields
			};
		}
	}
}
