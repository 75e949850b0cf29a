using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvaTor.Controls.SearchBox.Model;
using IxtaVik;

namespace PelvaTor.Controls.SearchBox.Services
{
	/// <summary>
	/// Parteien des Mandanten für das Suchfeld PartySearchBox: liest die Liste einmal vom Server (CMD_PARTIES_GET,
	/// Tabelle Party) und sucht, sortiert und blättert darin; der Suchtext passt auf Nummer, freie Nummer, Name
	/// oder Kurzname. Die Rolle (Debitor/Kreditor) schränkt ein, wenn die Liste die Spalten isHaveDebtor/isHaveCreditor hat.
	/// </summary>
	public class PartyTableSearchService : ISearchService
	{
		private static readonly string[] SearchColumns = { "partyNum", "freePartyNum", "name", "shortName" };

		private readonly Func<TzPersonRole> _personRole;
		private DataTable _parties;
		private Guid _partiesClientGuid = Guid.Empty;

		public PartyTableSearchService(Func<TzPersonRole> personRole)
		{
			_personRole = personRole;
		}

		public async Task<ItemsResult> SelectPage(string filterText, string orderText, int pageSize, int pageNumber, CancellationToken cancellationToken)
		{
			var items = await Filter(filterText, orderText);
			return new ItemsResult(items.Count, items.Skip(pageNumber * pageSize).Take(pageSize).ToList());
		}

		public async Task<ItemsResult> SelectById(string filterText, int pageSize, int itemId, CancellationToken cancellationToken)
		{
			var items = await Filter(filterText, string.Empty);
			var item = items.FirstOrDefault(i => i.Id == itemId);
			if (item == null)
				return new ItemsResult(items.Count, new List<SearchItem>());
			return new ItemsResult(items.Count, items.Skip(item.Index / pageSize * pageSize).Take(pageSize).ToList());
		}

		private async Task<List<SearchItem>> Filter(string filterText, string orderText)
		{
			DataTable parties = await GetParties();

			DataView view = new DataView(parties);
			string sort = OrderOf(parties, orderText);
			if (sort.Length > 0)
				view.Sort = sort;
			IEnumerable<DataRow> rows = view.Cast<DataRowView>().Select(v => v.Row);

			TzPersonRole role = _personRole();
			string roleColumn = role == TzPersonRole.Debtor ? "isHaveDebtor" : role == TzPersonRole.Creditor ? "isHaveCreditor" : null;
			if (roleColumn != null && parties.Columns.Contains(roleColumn))
				rows = rows.Where(r => r[roleColumn] is bool && (bool)r[roleColumn]);

			string text = filterText?.Trim();
			if (!string.IsNullOrEmpty(text))
				rows = rows.Where(r => SearchColumns.Any(c => parties.Columns.Contains(c) && !r.IsNull(c)
					&& r[c].ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0));

			int index = 0;
			return rows.Select(r => new SearchItem(Convert.ToInt32(r["partyID"]), r, index++)).ToList();
		}

		/// <summary>Sortierung "Spalte ASC|DESC" der Liste, wenn es die Spalte gibt; sonst leer (Reihenfolge des Servers: Nummer).</summary>
		private static string OrderOf(DataTable parties, string orderText)
		{
			if (string.IsNullOrWhiteSpace(orderText))
				return string.Empty;
			string[] parts = orderText.Trim().Split(' ');
			if (!parties.Columns.Contains(parts[0]))
				return string.Empty;
			bool desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
			return "[" + parts[0] + "]" + (desc ? " DESC" : " ASC");
		}

		/// <summary>
		/// Die Parteien des geöffneten Mandanten (nach einem Wechsel des Mandanten neu gelesen); ohne Antwort eine leere
		/// Liste, die beim nächsten Suchen neu gelesen wird.
		/// </summary>
		private async Task<DataTable> GetParties()
		{
			TzClient manager = TzClient.Manager;
			Guid clientGuid = manager != null && manager.Client != null ? manager.Client.GUID : Guid.Empty;
			if (_parties != null && clientGuid == _partiesClientGuid)
				return _parties;

			DataTable empty = new DataTable("Party");
			empty.Columns.Add("partyID", typeof(int));
			if (manager == null)
				return empty;

			using (TzQuery query = new TzQuery(TzCommand.GetParties))
			using (TzQuery result = await manager.TaskQuery(query))
			{
				DataTable table = result == null ? null : result.DS.Tables["Party"];
				if (result == null || result.Result != TzCommandError.OK || table == null)
					return empty;
				result.DS.Tables.Remove(table);
				_parties = table;
				_partiesClientGuid = clientGuid;
				return table;
			}
		}
	}
}
