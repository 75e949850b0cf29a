using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient
	{
		/// <summary>
		/// Ein Knoten des Kontenplan-Baums mit seinen Beträgen (BalanceItems je Betragsfeld), die Kinder einer Gruppe in
		/// Items. COAItem und COAItemManager stehen in keinem Teil; geschrieben aus ihren Aufrufern (HRM2-Export).
		/// </summary>
		internal class COAItem
		{
			internal int ID;
			internal int COAFID;
			internal int AccountAreaFID;
			internal TzTreeItemType Type;
			internal string Code;
			internal string Name;
			internal TzAccountTypeEnum AccountType;
			internal readonly List<COAItem> Items = new List<COAItem>();
			internal readonly Hashtable BalanceItems = new Hashtable();
		}

		/// <summary>
		/// Baut die Bäume der Kontenpläne (Knoten je Kontenplan und Kontenbereich in der Reihenfolge von SortCOATree, die Kinder
		/// einer Gruppe über groupID): ein Konto trägt die Betragsfelder seiner Zeile der Kontentabelle, eine Gruppe ihre Summe
		/// (ohne Spiegelkonten, wie die Bilanz-Seite).
		/// </summary>
		internal class COAItemManager
		{
			readonly TzNetClient TZ_CI;
			readonly string[] amountFields;

			internal readonly List<COAItem> TopLevelItems = new List<COAItem>();

			internal COAItemManager(TzNetClient TZ_CI, string[] amountFields)
			{
				this.TZ_CI = TZ_CI;
				this.amountFields = amountFields;
			}

			internal TzCommandError BuildCOA(int[] coaIDs, DataTable accounts, DataTable prevAccounts)
			{
				TzDBManager dbm = new TzDBManager(TZ_CI, false) { Table = TzTable.COATreeView };
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.In, coaIDs.ToList());
				dbm.Order.Add(TzCOATreeViewFilter.coaTreeViewID);
				DataTable nodes;
				TzCommandError err = dbm.dbSelect(out nodes);
				if (err != TzCommandError.OK)
					return err;

				var accountRows = accounts.Rows.Cast<DataRow>().ToDictionary(r => (int)r["accountID"]);
				var items = new Dictionary<int, COAItem>();
				Func<DataRow, string, int> id = (r, c) => r[c] == DBNull.Value ? 0 : Convert.ToInt32(r[c]);
				foreach (DataRow node in SortCOATree(nodes).Rows)
				{
					var item = new COAItem
					{
						ID = id(node, "coaTreeViewID"),
						COAFID = id(node, "coaFID"),
						AccountAreaFID = id(node, "accAreaFID"),
						Type = (TzTreeItemType)id(node, "type"),
						Code = node["code"].ToString().Trim(),
						Name = node["name"].ToString().Trim(),
					};
					DataRow account;
					accountRows.TryGetValue(id(node, "accountFID"), out account);
					if (account != null)
						item.AccountType = (TzAccountTypeEnum)id(account, "accTypeFID");
					foreach (string field in amountFields)
						item.BalanceItems[field] = account != null && accounts.Columns.Contains(field) && account[field] != DBNull.Value ? Convert.ToDecimal(account[field]) : 0m;
					items[item.ID] = item;

					COAItem group;
					if (items.TryGetValue(id(node, "groupID"), out group) && group.COAFID == item.COAFID && group.AccountAreaFID == item.AccountAreaFID)
						group.Items.Add(item);
					else
						TopLevelItems.Add(item);
				}
				foreach (COAItem item in TopLevelItems)
					SumGroup(item);
				return err;
			}

			void SumGroup(COAItem item)
			{
				foreach (COAItem child in item.Items)
				{
					SumGroup(child);
					if (child.Type == TzTreeItemType.AccountMirror)
						continue;
					foreach (string field in amountFields)
						item.BalanceItems[field] = (decimal)item.BalanceItems[field] + (decimal)child.BalanceItems[field];
				}
			}
		}
	}
}
