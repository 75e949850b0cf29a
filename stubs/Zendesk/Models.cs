// Stand-in für die Datenklassen von ZendeskApi_v2 (siehe ZendeskApi.cs): Anfrage, Kommentar, Zusatzfeld, Anhang.
// Nur die Mitglieder, die die Support-Formulare (015 SelteVo) lesen oder setzen.
using System.Collections.Generic;

namespace ZendeskApi_v2.Models.Requests
{
	using ZendeskApi_v2.Models.Tickets;

	public class Request
	{
		public long? Id { get; set; }
		public string Subject { get; set; }
		public string Description { get; set; }
		public string Status { get; set; }
		public string CreatedAt { get; set; }
		public IList<CustomField> CustomFields { get; set; }
		public Comment Comment { get; set; }
	}

	public class GroupRequestResponse
	{
		public IList<Request> Requests { get; set; }
	}

	public class IndividualRequestResponse
	{
		public Request Request { get; set; }
	}
}

namespace ZendeskApi_v2.Models.Tickets
{
	public class Comment
	{
		public long? Id { get; set; }
		public string Body { get; set; }
		public IList<string> Uploads { get; set; }
		public string CreatedAt { get; set; }
	}

	public class CustomField
	{
		public long Id { get; set; }
		public string Value { get; set; }
	}

	public class GroupCommentResponse
	{
		public IList<Comment> Comments { get; set; }
	}
}

namespace ZendeskApi_v2.Models.Shared
{
	public class Upload
	{
		public string Token { get; set; }
	}

	public class ZenFile
	{
		public string FileName { get; set; }
		public byte[] FileData { get; set; }
	}
}
