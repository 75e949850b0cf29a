#region Using directives

using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Newtonsoft.Json;
using Obbenix.Core.Common.Infrastructure;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Schickt Nachrichten von Obbenix.Core (MediatR-Anfragen und -Befehle) an den Server und liefert ihre Antwort.
	/// </summary>
	public interface IProxyClient
	{
		/// <summary>Anfrage bzw. Befehl mit Antwort; onError (true: behandelt) entscheidet über einen Fehler des Servers.</summary>
		Task<TResult> Send<TResult>(Guid clientGuid, IRequest<TResult> request, CancellationToken token = default(CancellationToken), Func<TzQuery, bool> onError = null);

		/// <summary>Befehl ohne Antwort; onError (true: behandelt) entscheidet über einen Fehler des Servers.</summary>
		Task Send(Guid clientGuid, IRequest request, CancellationToken token = default(CancellationToken), Func<TzQuery, bool> onError = null);
	}

	/// <summary>
	/// IProxyClient über die Verbindung des Clients: die Nachricht geht als Tabelle Message (messageType = voller
	/// Name des Typs, messageBody = JSON) mit CMD_SEND_MEDIATOR_QUERY (Anfragen) bzw. CMD_SEND_MEDIATOR_COMMAND
	/// (Befehle) an den Server; er antwortet in der Tabelle Result (resultBody = JSON). Die Nachricht gilt für den
	/// Mandanten, den der Client am Server gewählt hat.
	/// </summary>
	public class ObbenixProxyClient : IProxyClient
	{
		#region Fields

		private readonly IQueryManager manager;

		#endregion
		#region Construction

		public ObbenixProxyClient(IQueryManager manager)
		{
			this.manager = manager ?? throw new ArgumentNullException(nameof(manager));
		}

		#endregion
		#region IProxyClient

		public async Task<TResult> Send<TResult>(Guid clientGuid, IRequest<TResult> request, CancellationToken token = default(CancellationToken), Func<TzQuery, bool> onError = null)
		{
			string body = await SendMessage(clientGuid, request, token, onError).ConfigureAwait(false);
			if (body == null)
				return default(TResult);
			// die Antwort trägt die Typen abgeleiteter Werte (Server: ObjectSerializer, TypeNameHandling.Auto)
			return JsonConvert.DeserializeObject<TResult>(body, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
		}

		public Task Send(Guid clientGuid, IRequest request, CancellationToken token = default(CancellationToken), Func<TzQuery, bool> onError = null)
		{
			return SendMessage(clientGuid, request, token, onError);
		}

		#endregion
		#region Methods

		/// <summary>Schickt die Nachricht und gibt den Text der Antwort zurück (null: abgebrochen oder Fehler behandelt).</summary>
		private async Task<string> SendMessage(Guid clientGuid, object request, CancellationToken token, Func<TzQuery, bool> onError)
		{
			if (request == null)
				throw new ArgumentNullException(nameof(request));
			if (clientGuid == Guid.Empty)
				throw new ObbenixException("No client selected", TzCommandError.ERROR_MESSAGE);
			token.ThrowIfCancellationRequested();

			Type type = request.GetType();
			bool isQuery = type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequestQuery<>));
			using (TzQuery query = new TzQuery(this, isQuery ? TzCommand.CMD_SEND_MEDIATOR_QUERY : TzCommand.CMD_SEND_MEDIATOR_COMMAND))
			{
				DataTable message = query.DS.Tables.Add("Message");
				message.Columns.Add("messageType", typeof(string));
				message.Columns.Add("messageBody", typeof(string));
				message.Rows.Add(type.FullName, JsonConvert.SerializeObject(request));

				using (TzQuery result = await manager.TaskQuery(query).ConfigureAwait(false))
				{
					if (token.IsCancellationRequested)
						return null;
					if (result.Result != TzCommandError.NONE)
					{
						if (onError != null && onError(result))
							return null;
						throw new ObbenixException(result.GetErrorMessage(true), result.Result);
					}
					DataTable answer = result.DS == null ? null : result.DS.Tables["Result"];
					if (answer == null || answer.Rows.Count == 0 || answer.Rows[0]["resultBody"] == DBNull.Value)
						return null;
					return Convert.ToString(answer.Rows[0]["resultBody"]);
				}
			}
		}

		#endregion
	}
}
