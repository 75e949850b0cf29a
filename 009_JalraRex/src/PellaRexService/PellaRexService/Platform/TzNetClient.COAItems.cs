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
		/// Items. COAItem und COAItemManager stehen in keinem Teil; geschrieben aus ihren Aufrufern (HRM2-Export, die Berichte
		/// über die Zuordnungen des Kontenplans: Zinsen, Liquiditätsstufen, Abschreibungen, Teilhaber).
		/// </summary>
		internal class COAItem : IComparable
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
			// das Konto eines Konto-, Kopie- oder Spiegelknotens (0: keines); ein Konto mit Spiegel im selben Kontenplan
			internal int AccountID;
			internal bool HasMirror;
			// die Gruppe des Knotens (null: oberste Ebene)
			internal COAItem Parent;

			internal bool ContainsItem(COAItem item)
			{
				return item.ID == ID || Items.Any(child => child.ContainsItem(item));
			}

			/// <summary>Die Knoten mit Konto: dieser und die darunter</summary>
			internal ArrayList GetAssignmentItems()
			{
				ArrayList list = new ArrayList();
				if (AccountID > 0)
					list.Add(this);
				foreach (COAItem child in Items)
					list.AddRange(child.GetAssignmentItems());
				return list;
			}

			internal ArrayList GetAssignmentAccounts()
			{
				return new ArrayList(GetAssignmentItems().Cast<COAItem>().Select(item => item.AccountID).ToArray());
			}

			internal COAItem GetCOAItemByAccount(int accountID)
			{
				return GetAssignmentItems().Cast<COAItem>().FirstOrDefault(item => item.AccountID == accountID);
			}

			// nach Code (Sort der Berichte)
			public int CompareTo(object obj)
			{
				return string.CompareOrdinal(Code, ((COAItem)obj).Code);
			}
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
			readonly Dictionary<int, COAItem> allItems = new Dictionary<int, COAItem>();

			internal COAItemManager(TzNetClient TZ_CI, string[] amountFields)
			{
				this.TZ_CI = TZ_CI;
				this.amountFields = amountFields;
			}

			internal COAItemManager(TzNetClient TZ_CI)
				: this(TZ_CI, new string[0]) { }

			/// <summary>
			/// Die Knoten der Kontenpläne coaIDs, die der Tabelle Assignment nach einer der Gruppen zugeordnet sind (Spalte
			/// AssignmentGroupFilter der Gruppe mit ihrem GroupType), in InnerCOAItems ihrer Gruppe; ein Knoten unter einem
			/// Knoten derselben Gruppe zählt mit diesem. accountIDs: die Konten unter den Knoten aller Gruppen.
			/// </summary>
			internal TzCommandError GetAssignmentItems(IList coaIDs, List<COAAssignmentGroup> groups, out ArrayList accountIDs)
			{
				accountIDs = new ArrayList();
				TzDBManager dbm = new TzDBManager(TZ_CI, false) { Table = TzTable.Account };
				dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.accTypeFID;
				dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				DataTable accounts;
				TzCommandError err = dbm.dbSelect(out accounts);
				if (err != TzCommandError.OK)
					return err;
				err = BuildCOA(coaIDs.Cast<int>().ToArray(), accounts, null);
				if (err != TzCommandError.OK)
					return err;

				dbm = new TzDBManager(TZ_CI, false) { Table = TzTable.Assignment };
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzAssignmentFrnFilter.coaFID, TzSQLOperator.In, coaIDs);
				TzDataTable assignments;
				err = dbm.dbSelect(out assignments);
				if (err != TzCommandError.OK)
					return err;

				foreach (COAAssignmentGroup group in groups)
				{
					foreach (TzDataRow row in assignments.Rows)
					{
						COAItem item;
						if (row[group.AssignmentGroupFilter].IntValue != group.GroupType || !allItems.TryGetValue(row[TzAssignmentFilter.coaTreeViewFID].IntValue, out item)
							|| group.ExistsInChild(item))
							continue;
						foreach (COAItem inner in group.InnerCOAItems.ToArray())
							if (item.ContainsItem(inner))
								group.RemoveFromRootLevel(inner);
						group.InnerCOAItems.Add(item);
					}
					foreach (int accountID in group.GetAssignmentAccounts())
						if (!accountIDs.Contains(accountID))
							accountIDs.Add(accountID);
				}
				return err;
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
				var items = allItems;
				items.Clear();
				TopLevelItems.Clear();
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
						AccountID = id(node, "accountFID"),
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
					{
						group.Items.Add(item);
						item.Parent = group;
					}
					else
						TopLevelItems.Add(item);
				}
				foreach (COAItem mirror in items.Values.Where(i => i.Type == TzTreeItemType.AccountMirror).ToArray())
					foreach (COAItem item in items.Values.Where(i => i.Type == TzTreeItemType.Account && i.AccountID == mirror.AccountID && i.COAFID == mirror.COAFID))
						item.HasMirror = true;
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

		#region Assignment COA

		internal abstract class COAAssignmentGroup
		{
			internal COAAssignmentGroup(int type)
			{
				m_groupType = type;
				m_innerCOAItems = new List<COAItem>();
			}

			#region Private Members
			private Int32 m_groupType;
			private List<COAItem> m_innerCOAItems = new List<COAItem>();
			#endregion

			#region Public Members

			internal abstract Enum AssignmentGroupFilter { get; }
			internal Int32 GroupType { get { return m_groupType; } }
			internal List<COAItem> InnerCOAItems { get { return m_innerCOAItems; } }

			internal bool ExistsInChild(COAItem item)
			{
				for (int i = 0; i < m_innerCOAItems.Count; i++)
				{
					if (m_innerCOAItems[i].ContainsItem(item))
						return true;
				}
				return false;
			}

			internal bool RemoveFromRootLevel(COAItem item)
			{
				for (int i = 0; i < m_innerCOAItems.Count; i++)
				{
					if (m_innerCOAItems[i].ID == item.ID)
					{
						m_innerCOAItems.RemoveAt(i);
						return true;
					}
				}
				return false;
			}

			internal ArrayList GetAssignmentAccounts()
			{
				ArrayList list = new ArrayList();
				foreach (var item in m_innerCOAItems)
					list.AddRange(item.GetAssignmentAccounts());
				return list;
			}

			internal COAItem GetCOAItemByAccount(Int32 accountID)
			{
				if (accountID == -1) return null;

				foreach (var item in m_innerCOAItems)
				{
					var innerItem = item.GetCOAItemByAccount(accountID);
					if (innerItem != null)
						return innerItem;
				}
				return null;
			}

			internal ArrayList GetAssignmentItems()
			{
				ArrayList list = new ArrayList();
				foreach (var item in m_innerCOAItems)
					list.AddRange(item.GetAssignmentItems());
				return list;
			}
			#endregion
		}

		internal class LiquidityCOAGroup : COAAssignmentGroup
		{
			internal LiquidityCOAGroup(TzLiquidityGroup group)
				: base((Int32)group) { }

			internal override Enum AssignmentGroupFilter { get { return TzAssignmentFilter.liquidityGroupFID; } }
			internal TzLiquidityGroup LiquidityGroupType { get { return (TzLiquidityGroup)GroupType; } }
			internal Int32 StringID { get { return TzAttributProvider.GetLocalizationAttribute(LiquidityGroupType).LocalizationID; } }
		}

		internal class DepreciationCOAGroup : COAAssignmentGroup
		{
			internal DepreciationCOAGroup(Int32 group)
				: base(group) { }

			internal override Enum AssignmentGroupFilter { get { return TzAssignmentFilter.depreciationFID; } }
		}

		internal class InterestCOAGroup : COAAssignmentGroup
		{
			internal InterestCOAGroup(Int32 group)
				: base(group) { }

			internal override Enum AssignmentGroupFilter { get { return TzAssignmentFilter.interestFID; } }
		}

		internal class CapitalPartnerCOAGroup : COAAssignmentGroup
		{
			internal CapitalPartnerCOAGroup(Int32 group)
				: base(group) { }

			internal override Enum AssignmentGroupFilter { get { return TzAssignmentFilter.capitalPartnerFID; } }
		}

		internal class PrivatePartnerCOAGroup : COAAssignmentGroup
		{
			internal PrivatePartnerCOAGroup(Int32 group)
				: base(group) { }

			internal override Enum AssignmentGroupFilter { get { return TzAssignmentFilter.privatePartnerFID; } }
		}

		#endregion
	}
}
