// Stand-in für ZendeskApi_v2.Requests (siehe ZendeskApi.cs): die Anfragen des angemeldeten Benutzers und die
// Datei-Uploads. Gearbeitet wird auf dem Ordner des TicketStore statt auf dem Zendesk-Server; Fehler (keine
// Anmeldung, unbekannte oder geschlossene Anfrage, leere Beschreibung) werfen wie der Client eine Ausnahme.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZendeskApi_v2.Models.Requests;
using ZendeskApi_v2.Models.Shared;
using ZendeskApi_v2.Models.Tickets;

namespace ZendeskApi_v2.Requests
{
	public interface IRequests
	{
		GroupRequestResponse GetAllRequests();
		GroupCommentResponse GetRequestCommentsById(long id);
		IndividualRequestResponse CreateRequest(Request request);
		IndividualRequestResponse UpdateRequest(long id, Comment comment);
	}

	public class Requests : IRequests
	{
		private readonly TicketStore store;

		public Requests(string yourZendeskUrl, string user, string password)
		{
			store = new TicketStore(yourZendeskUrl, user);
		}

		public GroupRequestResponse GetAllRequests()
		{
			var list = store.LoadAll().Select(t => t.ToRequest()).ToList();
			return new GroupRequestResponse { Requests = list };
		}

		public GroupCommentResponse GetRequestCommentsById(long id)
		{
			var comments = store.Load(id).Comments;
			return new GroupCommentResponse { Comments = comments };
		}

		public IndividualRequestResponse CreateRequest(Request request)
		{
			if (request == null || request.Comment == null || string.IsNullOrWhiteSpace(request.Comment.Body))
				throw new InvalidOperationException("Request: Description: cannot be blank");
			if (string.IsNullOrWhiteSpace(request.Subject))
				throw new InvalidOperationException("Request: Subject: cannot be blank");

			var ticket = store.Create(request);
			return new IndividualRequestResponse { Request = ticket.ToRequest() };
		}

		public IndividualRequestResponse UpdateRequest(long id, Comment comment)
		{
			if (comment == null || string.IsNullOrWhiteSpace(comment.Body))
				throw new InvalidOperationException("Request: Comment: cannot be blank");

			var ticket = store.Load(id);
			if (ticket.Status == "closed")
				throw new InvalidOperationException("Request " + id + " is closed and cannot be updated");

			ticket.Comments.Add(store.NewComment(ticket, comment));
			// Ein Kommentar des Anfragenden öffnet eine gelöste oder wartende Anfrage wieder (wie Zendesk)
			if (ticket.Status == "solved" || ticket.Status == "pending")
				ticket.Status = "open";
			store.Save(ticket);
			return new IndividualRequestResponse { Request = ticket.ToRequest() };
		}
	}

	public class Attachments
	{
		private readonly TicketStore store;

		public Attachments(string yourZendeskUrl, string user, string password)
		{
			store = new TicketStore(yourZendeskUrl, user);
		}

		/// <summary>Legt die Datei im Upload-Ordner ab; mit leerem token unter einem neuen Token.</summary>
		public Upload UploadAttachment(ZenFile file, string token)
		{
			if (file == null || string.IsNullOrEmpty(file.FileName) || file.FileData == null)
				throw new ArgumentException("file");

			if (string.IsNullOrEmpty(token))
				token = Guid.NewGuid().ToString("N");
			string dir = store.UploadFolder(token);
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(file.FileName)), file.FileData);
			return new Upload { Token = token };
		}
	}
}
