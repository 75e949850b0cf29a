// Stand-in für das Paket ZendeskApi_v2 (wird nicht angeboten): der Zendesk-Client, mit dem die Support-Formulare
// (015 SelteVo.TzForm_ZendeskRequestList, TzForm_ZendeskRequest) Anfragen ("Requests") anlegen, auflisten und
// kommentieren. Statt des Zendesk-Servers liegen die Anfragen als JSON-Dateien in einem lokalen Ordner
// (siehe TicketStore). Nur die Mitglieder, die diese Formulare aufrufen.
using ZendeskApi_v2.Requests;

namespace ZendeskApi_v2
{
	public class ZendeskApi
	{
		public ZendeskApi(string yourZendeskUrl, string user, string password)
		{
			Requests = new Requests.Requests(yourZendeskUrl, user, password);
		}

		public IRequests Requests { get; }
	}
}
