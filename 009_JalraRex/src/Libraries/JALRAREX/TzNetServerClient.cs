/*
 * Builds and walks a chart-of-accounts tree held as data rows. The three COAItem subclasses each
 * pick their inner tree rows, either by adding criteria to the caller's TzDBManager and selecting,
 * or by filtering an already loaded table with the same conditions. The result-group and counter
 * subclasses also fold the balances of those inner items into their own. TzBalanceAccountItem
 * keeps one account's current and previous-year balances. COABuilder loads COA, account-area and
 * tree rows into lookup tables, wires each tree item to its group, its predecessor and successor,
 * and its COA, then keeps those links in step when items are moved, deleted or inserted.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;
using ObbenixCOMServices;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        #region Balance Hierarchy

        public partial class COAAccountGroupItem : COAItem
        {
            #region Public Overrides

            internal override TzTreeItemType Type
            {
                get { return TzTreeItemType.ACCOUNTGROUP; }
            }

            #endregion

            #region Protected Overrides

            /// <summary>
            /// Works in two modes with the same rule: rows whose GroupID equals this item's ID and
            /// whose tree type is not COUNTER. With no preselected table the criteria go onto the
            /// caller's dbm and one select runs; otherwise matching rows are copied from
            /// dtSelectedCOAItems. Both modes fill dtCOAItems.
            /// </summary>
            protected override TzCommandError OnGetInnerItems(TzDBManager dbm, TzDataTable dtSelectedCOAItems, ref TzDataTable dtCOAItems)
            {
                TzCommandError err = TzCommandError.NoError;

                if (dtSelectedCOAItems == null)
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.GroupID, TzSQLOperator.Equal, ID, true);
                    dbm.Criteria.Add(TzCOATreeViewFilter.TreeType, TzSQLOperator.NotEqual, (int)TzTreeItemType.COUNTER, true);

                    err = dbm.dbSelect(out dtCOAItems);
                    // A failed select returns its error at once, and dtCOAItems holds whatever
                    // dbSelect left in it.
                    if (err != TzCommandError.NoError) return err;
                }
                else
                {
                    dtCOAItems = new TzDataTable(TzTable.CoaTreeView);

                    foreach (TzDataRow row in dtSelectedCOAItems.Rows)
                    {
                        // Example: a row with GroupID equal to ID but tree type COUNTER is
                        // skipped, just as the NotEqual criterion drops it in the database path.
                        if (row[TzCOATreeViewFilter.GroupID].IntValue == ID && row[TzCOATreeViewFilter.TreeType].IntValue != (int)TzTreeItemType.COUNTER)
                        {
                            TzDataRow newRow = dtCOAItems.NewRow();
                            // Each matching source row is copied into a row made by
                            // dtCOAItems.NewRow and that new row is added, so dtSelectedCOAItems
                            // is left unchanged.
                            row.CopyTo(newRow);
                            dtCOAItems.Rows.Add(newRow);
                        }
                    }
                }

                return TzCommandError.NoError;
            }

            #endregion
        }

        /// <summary>
        /// A result group does not gather its inner items by GroupID. It takes every
        /// profit-and-loss row (ACCOUNT_PL, GROUP_PL, TEXT_PL) in its own account area and COA.
        /// </summary>
        public class COAResultItem : COAItem
        {
            public COAResultItem(COAItemManager manager, TzDataRow itemRow)
                : base(manager, itemRow) { }

            #region Public Overrides

            internal override TzTreeItemType Type
            {
                get { return TzTreeItemType.RESULTGROUP; }
            }

            /// <summary>
            /// Runs the base balance calculation, then flips the sign of the report figures only.
            /// Example: a base reportBalance of 150 becomes -150, while balance keeps its value.
            /// reportBalanceItems is rebuilt as a fresh table from GetBalanceItems, and the base
            /// items are added to it with the flag false. Counter items pass that same flag for
            /// entries whose counter is -1.
            /// </summary>
            public override void OnCalculateBalance(Hashtable accountHash, COAItem[] innerItems,
                ref decimal balance, ref decimal balancePY, ref decimal reportBalance, ref decimal reportBalancePY,
                ref Hashtable balanceItems, ref Hashtable reportBalanceItems, ref Hashtable plainBalanceItems,
                ref TzAccountTypeEnum accType)
            {
                base.OnCalculateBalance(accountHash, innerItems, ref balance, ref balancePY, ref reportBalance, ref reportBalancePY,
                    ref balanceItems, ref reportBalanceItems, ref plainBalanceItems, ref accType);

                reportBalance *= -1;
                reportBalancePY *= -1;

                Hashtable reportBalanceItemsNew = GetBalanceItems();
                AddBalanceItems(reportBalanceItemsNew, reportBalanceItems, false);
                reportBalanceItems = reportBalanceItemsNew;
            }

            #endregion

            #region Protected Overrides
            protected override TzCommandError OnGetInnerItems(TzDBManager dbm, TzDataTable dtSelectedCOAItems, ref TzDataTable dtCOAItems)
            {
                if (dtSelectedCOAItems == null)
                {
                    // The three tree types that make up a result group. They are passed as one In
                    // criterion in the database path and checked one by one in the in-memory path.
                    ArrayList exType = new ArrayList();
                    exType.Add((int)TzTreeItemType.ACCOUNT_PL);
                    exType.Add((int)TzTreeItemType.GROUP_PL);
                    exType.Add((int)TzTreeItemType.TEXT_PL);

                    TzCommandError err = TzCommandError.NoError;
                    dbm.Criteria.Add(TzCOATreeViewFilter.AccAreaFID, TzSQLOperator.Equal, AccountAreaFID, true);
                    dbm.Criteria.Add(TzCOATreeViewFilter.CoaFID, TzSQLOperator.Equal, COAFID, true);
                    dbm.Criteria.Add(TzCOATreeViewFilter.TreeType, TzSQLOperator.In, exType, true);

                    err = dbm.dbSelect(out dtCOAItems);
                    if (err != TzCommandError.NoError) return err;
                }
                else
                {
                    dtCOAItems = new TzDataTable(TzTable.CoaTreeView);

                    foreach (TzDataRow row in dtSelectedCOAItems.Rows)
                    {
                        // This in-memory filter mirrors the three criteria above: same account
                        // area, same COA, and one of the three profit-and-loss types.
                        if (row[TzCOATreeViewFilter.AccAreaFID].IntValue == AccountAreaFID && row[TzCOATreeViewFilter.CoaFID].IntValue == COAFID)
                        {
                            if (row[TzCOATreeViewFilter.TreeType].IntValue == (int)TzTreeItemType.ACCOUNT_PL ||
                                row[TzCOATreeViewFilter.TreeType].IntValue == (int)TzTreeItemType.GROUP_PL ||
                                row[TzCOATreeViewFilter.TreeType].IntValue == (int)TzTreeItemType.TEXT_PL)
                            {
                                TzDataRow newRow = dtCOAItems.NewRow();
                                row.CopyTo(newRow);
                                dtCOAItems.Rows.Add(newRow);
                            }
                        }
                    }
                }

                return TzCommandError.NoError;
            }

            #endregion
        }

        /// <summary>
        /// A counter's inner items come from CounterDetail rows that point at tree items. Each
        /// detail row's Active flag decides whether that item is added to the counter or subtracted
        /// from it.
        /// </summary>
        public class COACounterItem : COAItem
        {
            public COACounterItem(COAItemManager manager, TzDataRow itemRow)
                : base(manager, itemRow) { }

            #region Privare Members

            /// <summary>
            /// Detail rows for this counter, with only the CoaTreeFID and Active columns.
            /// OnGetInnerItems fills this table and GetState reads it, so OnGetInnerItems must run
            /// before OnCalculateBalance.
            /// </summary>
            private TzDataTable m_detailTable = null;

            #endregion

            #region Public Overrides

            internal override TzTreeItemType Type
            {
                get { return TzTreeItemType.COUNTER; }
            }



            /// <summary>
            /// Counters return the amount unchanged. OnCalculateBalance already signs each inner
            /// item itself.
            /// </summary>
            public override decimal GetSignedAmount(decimal amount)
            {
                return amount;
            }

            protected override TzCommandError OnGetInnerItems(TzDBManager dbm, TzDataTable dtSelectedCOAItems, ref TzDataTable dtCOAItems)
            {
                TzCommandError err = TzCommandError.NoError;
                // The detail table is cleared first so that no detail rows from an earlier call
                // stay behind.
                m_detailTable = null;

                // A separate manager on the same DBInfo reads the counter's detail rows, so the
                // criteria on the caller's dbm are used only for the tree query that follows.
                TzDBManager dbmDetail = new TzDBManager(dbm.DBInfo, false, null);
                dbmDetail.Table = TzTable.CounterDetail;
                dbmDetail.SelFlt = dbmDetail.SelFlt.Empty | TzCounterDetailFilter.CoaTreeFID | TzCounterDetailFilter.Active;
                dbmDetail.Criteria.Add(TzCounterDetailFilter.CounterFID, TzSQLOperator.Equal, ID, true);
                err = dbmDetail.dbSelect(out m_detailTable);
                if (err != TzCommandError.NoError) return err;

                if (dtSelectedCOAItems == null)
                {
                    // The counter's inner items are exactly the tree IDs listed in its detail
                    // rows. With no detail rows, the criterion becomes ID Equal -1 instead of an
                    // In over an empty list.
                    if (m_detailTable.Rows.Count > 0)
                        dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.In, m_detailTable.GetValuesList(TzCounterDetailFilter.CoaTreeFID), true);
                    else
                        dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.Equal, -1, true);

                    err = dbm.dbSelect(out dtCOAItems);
                    if (err != TzCommandError.NoError) return err;
                }
                else
                {
                    dtCOAItems = new TzDataTable(TzTable.CoaTreeView);

                    // In the in-memory path, a counter with no detail rows gets an empty
                    // dtCOAItems table.
                    if (m_detailTable.Rows.Count > 0)
                    {
                        IList idList = m_detailTable.GetValuesList(TzCounterDetailFilter.CoaTreeFID);
                        foreach (TzDataRow row in dtSelectedCOAItems.Rows)
                        {
                            if (idList.Contains(row[TzCOATreeViewFilter.ID].IntValue))
                            {
                                TzDataRow newRow = dtCOAItems.NewRow();
                                row.CopyTo(newRow);
                                dtCOAItems.Rows.Add(newRow);
                            }
                        }
                    }
                }

                return TzCommandError.NoError;
            }

            /// <summary>
            /// balanceItems and reportBalanceItems are replaced with fresh tables. balance,
            /// balancePY and plainBalanceItems are not reset, so the sums add onto whatever the
            /// caller passes in. After each inner item, reportBalance and reportBalancePY are set
            /// equal to the running balance.
            /// </summary>
            public override void OnCalculateBalance(Hashtable accountHash, COAItem[] innerItems,
                ref decimal balance, ref decimal balancePY, ref decimal reportBalance, ref decimal reportBalancePY,
                ref Hashtable balanceItems, ref Hashtable reportBalanceItems, ref Hashtable plainBalanceItems,
                ref TzAccountTypeEnum accType)
            {
                balanceItems = GetBalanceItems();
                reportBalanceItems = GetBalanceItems();

                // calculates all items and sum of them
                foreach (COAItem item in innerItems)
                {
                    // Each inner item's balance is calculated here, before its ReportBalance
                    // values are read below.
                    item.CalculateBlance(accountHash);

                    int counter = 1;
                    // Active items count +1 and inactive ones -1. GetState throws if the item has
                    // no detail row.
                    if (!GetState(item.ID))
                        counter = -1;

                    decimal itemBalance = item.ReportBalance;
                    decimal itemBalancePY = item.ReportBalancePY;
                    Hashtable itemBalanceItems = GetBalanceItems();
                    // The inner item's report items are copied into a fresh table, so the sign
                    // changes below leave the item's own table untouched.
                    AddBalanceItems(itemBalanceItems, item.ReportBalanceItems, true);

                    // Nested counters are already signed and skip this block. For every other
                    // item, credit items are negated and debit items are kept as they are.
                    // Example: a credit item of 200 becomes -200, a credit item of -200 becomes
                    // 200, and a debit item of -50 stays -50.
                    if (item.Type != TzTreeItemType.COUNTER)
                    {  // sign
                        if ((item.IsCredit && itemBalance > 0) || (!item.IsCredit && itemBalance < 0))
                            itemBalance = -Math.Abs(itemBalance);
                        else
                            itemBalance = Math.Abs(itemBalance);

                        // The loop walks the keys of balanceItems but reads and writes
                        // itemBalanceItems. This relies on both tables, which come from
                        // GetBalanceItems, having the same keys.
                        foreach (object key in balanceItems.Keys)
                        {
                            if ((item.IsCredit && (decimal)itemBalanceItems[key] > 0) || (!item.IsCredit && (decimal)itemBalanceItems[key] < 0))
                                itemBalanceItems[key] = -Math.Abs((decimal)itemBalanceItems[key]);
                            else
                                itemBalanceItems[key] = Math.Abs((decimal)itemBalanceItems[key]);
                        }

                        if ((item.IsCredit && itemBalancePY > 0) || (!item.IsCredit && itemBalancePY < 0))
                            itemBalancePY = -Math.Abs(itemBalancePY);
                        else
                            itemBalancePY = Math.Abs(itemBalancePY);
                    }

                    // Example: an active item of 100 followed by an inactive item of 30 gives a
                    // balance of 100 - 30 = 70.
                    balance += counter * itemBalance;
                    balancePY += counter * itemBalancePY;
                    reportBalance = balance;
                    reportBalancePY = balancePY;
                    AddBalanceItems(balanceItems, itemBalanceItems, counter > 0);
                    AddBalanceItems(reportBalanceItems, itemBalanceItems, counter > 0);
                    AddBalanceItems(plainBalanceItems, item.PlainBalanceItems, counter > 0);
                }
            }

            #endregion

            #region Private Methods
            /// <summary>
            /// Scans the detail rows in order and returns the Active flag of the first row whose
            /// CoaTreeFID matches. If no row matches, it throws.
            /// </summary>
            private bool GetState(int itemID)
            {
                foreach (TzDataRow row in m_detailTable.Rows)
                {
                    if (row[TzCounterDetailFilter.CoaTreeFID].IntValue == itemID)
                        return row[TzCounterDetailFilter.Active].BooleanValue;
                }
                throw new Exception("There is no such item in Detail");
            }
            #endregion
        }

        #endregion

        #region COAAccount
        /// <summary>
        /// Fixed snapshot of one account. The ID and account type come from the current-year row
        /// only. The balance column is unboxed straight to decimal from both rows, so each row must
        /// hold a decimal there.
        /// </summary>
        public class TzBalanceAccountItem
        {
            public readonly decimal balance;
            public readonly decimal balancePY;
            public readonly int accountID;
            public readonly TzAccountTypeEnum accountType;

            public readonly Hashtable BalanceItems;

            public TzBalanceAccountItem(DataRow drCurrentYear, DataRow drPrevYear, string[] balanceItemsName)
            {
                accountID = (int)drCurrentYear["accountID"];
                accountType = (TzAccountTypeEnum)(int)drCurrentYear["accTypeFID"];

                balance = (decimal)drCurrentYear["balance"];
                balancePY = (decimal)drPrevYear["balance"];

                // Each requested name starts at 0. It is then overwritten from the current-year
                // row if that table has the column, otherwise from the previous-year row.
                // Duplicate names make Hashtable.Add throw.
                BalanceItems = new Hashtable();
                foreach (string name in balanceItemsName)
                {
                    BalanceItems.Add(name, 0);
                    if (drCurrentYear.Table.Columns.Contains(name))
                        BalanceItems[name] = drCurrentYear[name];
                    else if (drPrevYear.Table.Columns.Contains(name))
                        BalanceItems[name] = drPrevYear[name];
                }
            }
        }
        #endregion

        #region COAManager

        /// <summary>
        /// In-memory index of the COA structure. It keeps each tree item by ID and by Key, and
        /// every tree item sits in exactly one node list: either its group's Nodes or the COA's
        /// top-level Nodes.
        /// </summary>
        public class COABuilder
        {
            private readonly List<COA> coaList = new List<COA>();
            private readonly List<AccountArea> accAreaList = new List<AccountArea>();

            private readonly Dictionary<Int32, COA> dictCOAs = new Dictionary<Int32, COA>();
            private readonly Dictionary<Int32, AccountArea> dictAccAreas = new Dictionary<Int32, AccountArea>();
            private readonly Dictionary<Int32, COATreeView> dictCOATreeViews = new Dictionary<Int32, COATreeView>();
            /// <summary>
            /// When keys repeat, LoadData keeps the first item for that key. InsertItem uses Add,
            /// which throws on a key that is already present.
            /// </summary>
            private readonly Dictionary<String, COATreeView> dictItemsByKey = new Dictionary<String, COATreeView>();

            public IEnumerable<COATreeView> COATreeView
            {
                get { return dictCOATreeViews.Values; }
            }

            /// <summary>
            /// Returns null both for a null key and for a key that is not found.
            /// </summary>
            public COATreeView FindItemByKey(String key)
            {
                if (key == null) return null;

                if (dictItemsByKey.ContainsKey(key))
                    return dictItemsByKey[key];
                return null;
            }

            /// <summary>
            /// COAs and account areas must be loaded before the tree rows, because each tree row is
            /// attached through dictCOAs[item.CoaFID], which throws when that COA is missing. A
            /// duplicate item ID makes dictCOATreeViews.Add throw.
            /// </summary>
            public void LoadData(TzDataTable dt_COA, TzDataTable dt_AccArea, TzDataTable dt_COATreeView)
            {
                coaList.Clear();
                dictCOAs.Clear();
                foreach (TzDataRow dr in dt_COA.Rows)
                {
                    var coa = new COA();
                    coa.Import(dr);
                    coaList.Add(coa);
                    dictCOAs.Add(coa.ID, coa);
                }

                accAreaList.Clear();
                dictAccAreas.Clear();
                foreach (TzDataRow dr in dt_AccArea.Rows)
                {
                    var item = new AccountArea();
                    item.Import(dr);
                    accAreaList.Add(item);
                    dictAccAreas.Add(item.ID, item);
                }

                dictCOATreeViews.Clear();
                dictItemsByKey.Clear();
                foreach (TzDataRow dr in dt_COATreeView.Rows)
                {
                    var item = new COATreeView();
                    item.Import(dr);
                    if (!dictItemsByKey.ContainsKey(item.Key))
                        dictItemsByKey.Add(item.Key, item);

                    var coa = dictCOAs[item.CoaFID];
                    var dictNodes = coa.DictNodes;
                    coa.TreeItems.Add(item);
                    dictCOATreeViews.Add(item.ID, item);

                    List<COATreeView> list = null;
                    // DictNodes caches, for each COA, the child list of each GroupID. GroupID 0
                    // maps to the COA's top-level Nodes. Any other GroupID maps to that group
                    // item's Nodes, so a group's row must come before its members in
                    // dt_COATreeView.
                    if (dictNodes.ContainsKey(item.GroupID))
                        list = dictNodes[item.GroupID];
                    else
                    {
                        if (item.GroupID == 0)
                            list = coa.Nodes;
                        else
                            list = dictCOATreeViews[item.GroupID].Nodes;

                        dictNodes.Add(item.GroupID, list);
                    }
                    list.Add(item);
                }

                // Links are resolved only after every item is indexed, so row order does not
                // matter here. A ParentID, GroupID or CompareFID above 0 must name a loaded item,
                // or the lookup throws. A missing COA or account area just leaves null.
                foreach (var coa in coaList)
                    foreach (var item in coa.TreeItems)
                    {
                        item.parent = item.ParentID > 0 ? dictCOATreeViews[item.ParentID] : null;
                        item.group = item.GroupID > 0 ? dictCOATreeViews[item.GroupID] : null;
                        item.compare = item.CompareFID > 0 ? dictCOATreeViews[item.CompareFID] : null;
                        item.coa = dictCOAs.ContainsKey(item.CoaFID) ? dictCOAs[item.CoaFID] : null;
                        item.accArea = dictAccAreas.ContainsKey(item.AccAreaFID) ? dictAccAreas[item.AccAreaFID] : null;
                    }

                // Parent is the preceding sibling, not the containing item; the containing item is
                // Group. This pass sets each predecessor's next, which makes the siblings a doubly
                // linked chain. If two items name the same parent, the one later in TreeItems
                // order wins.
                foreach (var coa in coaList)
                    foreach (var item in coa.TreeItems)
                        if (item.Parent != null) 
                            item.Parent.next = item;
            }

            /// <summary>
            /// Group and parent are keys, looked up after the item has been removed. A parent key
            /// equal to the item's own key is therefore not found.
            /// </summary>
            public void MoveItem(COATreeView item, String group, String parent)
            {
                DeleteItem(item);
                InsertItem(item, group, parent);
            }

            /// <summary>
            /// Unlinks the item from its sibling chain. Example: with A→B→C, deleting B sets
            /// C.Parent to A, C.ParentID to A's ID and A.Next to C. The item is also removed from
            /// its node list and from both indexes. COA.TreeItems, DictNodes, GroupID and the
            /// item's own Nodes are left unchanged.
            /// </summary>
            public void DeleteItem(COATreeView item)
            {

                if (item.Next != null)
                {
                    item.Next.ParentID = item.ParentID;
                    item.Next.Parent = item.Parent;
                }

                if (item.Parent != null)
                {
                    item.Parent.Next = item.Next;
                }

                if (item.Group != null)
                {
                    item.group.Nodes.Remove(item);
                }
                else
                {
                    (dictCOAs.ContainsKey(item.CoaFID) ? dictCOAs[item.CoaFID] : coaList[0]).Nodes.Remove(item);
                }

                item.Next = null;
                item.Parent = null;
                item.Group = null;
                item.ParentID = 0;
                dictItemsByKey.Remove(item.Key);
                dictCOATreeViews.Remove(item.ID);
            }

            public void InsertItem(COATreeView item, String group, String parent)
            {
                item.Next = null;
                item.Parent = null;
                item.ParentID = 0;

                // The target list starts as the COA's top-level nodes. A group key that is not
                // found keeps that list and leaves Group and GroupID as they were.
                var nodeList = (dictCOAs.ContainsKey(item.CoaFID) ? dictCOAs[item.CoaFID] : coaList[0]).Nodes;

                COATreeView newGroup = null;
                if (group == null)
                {
                    item.Group = null;
                    item.GroupID = 0;
                }
                else
                    newGroup = FindItemByKey(group);

                if (newGroup != null)
                {
                    var idNewGroup = newGroup.ID;
                    nodeList = newGroup.Nodes;
                    item.Group = newGroup;
                    item.GroupID = newGroup.ID;
                    item.AccAreaFID = newGroup.AccAreaFID;
                }

                // By default the item goes to the front of the list, ahead of the current first
                // node.
                COATreeView item2Insert = nodeList.Count > 0 ? nodeList[0] : null;

                COATreeView newParent = null;
                if (parent == null)
                {
                    item.Parent = null;
                    item.ParentID = 0;
                }
                else
                    newParent = FindItemByKey(parent);

                // A parent is used only if it has the same Group as the target (compared by
                // reference). The item is then spliced in right after it, taking over the parent's
                // old Next. Otherwise the parent key is ignored and the item goes to the front.
                if (newParent != null && newParent.Group == newGroup)
                {
                    var idNewParent = newParent.ID;
                    item2Insert = newParent.Next;
                    newParent.Next = item;
                    item.Parent = newParent;
                    item.ParentID = newParent.ID;
                    item.AccAreaFID = newParent.AccAreaFID;
                }

                // The item is placed just before item2Insert in the list, or appended if that node
                // is not found. The item becomes item2Insert's predecessor. AccAreaFID is set from
                // the group, then the parent, then this successor, and the last one set wins. An
                // empty list just receives the item and no links.
                if (item2Insert != null)
                {
                    var index = nodeList.IndexOf(item2Insert);
                    if (index != -1)
                        nodeList.Insert(index, item);
                    else
                        nodeList.Add(item);

                    item.AccAreaFID = item2Insert.AccAreaFID;
                    item.Next = item2Insert;
                    item2Insert.Parent = item;
                    item2Insert.ParentID = item.ID;
                }
                else
                    nodeList.Add(item);

                // Add throws if the key or ID is already indexed, so the item must have been
                // deleted first, as MoveItem does.
                dictItemsByKey.Add(item.Key, item);
                dictCOATreeViews.Add(item.ID, item);
            }

            /// <summary>
            /// The item's own account type wins if it is set. Otherwise the type is looked for
            /// under the group named by the key. An unknown group gives Nothing.
            /// </summary>
            public Int32 GetAccountType(COATreeView item, String group)
            {
                // COA child items
                if (item.AccTypeFID != (Int32)TzAccountTypeEnum.Nothing)
                    return item.AccTypeFID;

                // find Group
                var groupItem = FindItemByKey(group);

                if (groupItem == null)
                    return (Int32)TzAccountTypeEnum.Nothing;

                return GetAccountType(groupItem, new List<Int32>());
            }

            /// <summary>
            /// checkedItem stops items from being visited twice. The first child with a type set
            /// wins. Subgroups are searched recursively, and their result, even Nothing, is written
            /// into the subgroup's AccTypeFID. If no child has a type, the search moves up to the
            /// enclosing group. Example: a group holding untyped account X and subgroup S whose
            /// child has type 3 returns 3 and sets S.AccTypeFID to 3.
            /// </summary>
            public Int32 GetAccountType(COATreeView groupItem, List<Int32> checkedItem)
            {
                // Reaching an item that was already checked ends the search with that item's own
                // type, which may be Nothing.
                if (checkedItem.Contains(groupItem.ID))
                    return groupItem.AccTypeFID;
                checkedItem.Add(groupItem.ID);

                foreach (var item in groupItem.Nodes)
                {
                    if (!checkedItem.Contains(item.ID))
                    {
                        if (item.AccTypeFID != (Int32)TzAccountTypeEnum.Nothing)
                            return item.AccTypeFID;

                        if (item.Type == (Int32)TzTreeItemType.ACCOUNTGROUP)
                        {
                            var accType = GetAccountType(item, checkedItem);
                            item.AccTypeFID = accType;

                            if (accType != (Int32)TzAccountTypeEnum.Nothing)
                                return accType;
                            continue;
                        }

                        checkedItem.Add(item.ID);
                    }
                }

                if (groupItem.Group != null)
                    return GetAccountType(groupItem.Group, checkedItem);
                return (Int32)TzAccountTypeEnum.Nothing;
            }
        }

        /// <summary>
        /// COA row that also holds its tree. TreeItems lists all of the COA's items in load order,
        /// Nodes holds the items with GroupID 0, and DictNodes maps each GroupID to its child list.
        /// Reset empties all three.
        /// </summary>
        public class COA : TzDataRow
        {
            private readonly List<COATreeView> treeItemList = new List<COATreeView>();
            private readonly List<COATreeView> nodeList = new List<COATreeView>();
            private readonly Dictionary<Int32, List<COATreeView>> dictNodes = new Dictionary<Int32, List<COATreeView>>();

            public COA()
                : base(TzTable.COA)
            {
            }

            public override void Reset()
            {
                base.Reset();

                treeItemList.Clear();
                nodeList.Clear();
                dictNodes.Clear();
            }

            public override string ToString()
            {
                return Name;
            }

            public string Name
            {
                get { return this[TzCOAFilter.Name].StringTrimValue; }
                set { this[TzCOAFilter.Name].Value = value; }
            }

            public bool IsMaster
            {
                get { return this[TzCOAFilter.isMaster].BooleanValue; }
                set { this[TzCOAFilter.isMaster].Value = value; }
            }

            public List<COATreeView> TreeItems
            {
                get { return treeItemList; }
            }

            public List<COATreeView> Nodes
            {
                get { return nodeList; }
            }

            public Dictionary<Int32, List<COATreeView>> DictNodes
            {
                get { return dictNodes; }
            }
        }

        /// <summary>
        /// Account-area row exposing its name and its BalanceOrNominal flag.
        /// </summary>
        public class AccountArea : TzDataRow
        {
            public AccountArea()
                : base(TzTable.AccountArea)
            {
            }

            public override string ToString()
            {
                return Name;
            }

            public bool BalanceOrNominal
            {
                get { return this[TzAccountAreaFilter.BalanceOrNominal].BooleanValue; }
                set { this[TzAccountAreaFilter.BalanceOrNominal].Value = value; }
            }

            public string Name
            {
                get { return this[TzAccountAreaFilter.Name].StringTrimValue; }
                set { this[TzAccountAreaFilter.Name].Value = value; }
            }
        }

        public partial class COATreeView : TzDataRow
        {
            /// <summary>
            /// Link fields filled in by COABuilder. parent and next are the previous and following
            /// siblings in the same node list, group is the containing item, and nodeList holds the
            /// items this one contains.
            /// </summary>
            internal COATreeView parent;
            internal COATreeView next;
            internal COATreeView group;
            internal COATreeView compare;
            internal COA coa;
            internal AccountArea accArea;
            internal SqlQueries.Account account;
            internal List<COATreeView> nodeList = new List<COATreeView>();

            public COATreeView()
                : base(TzTable.CoaTreeView)
            {
            }

            /// <summary>
            /// Clears the links and the child list, but leaves coa, accArea and account as they
            /// are.
            /// </summary>
            public override void Reset()
            {
                base.Reset();

                parent = null;
                next = null;
                group = null;
                compare = null;
                nodeList.Clear();
            }

            public override string ToString()
            {
                return Code + " - " + Name;
            }

            public int CoaFID
            {
                get { return this[TzCOATreeViewFilter.CoaFID].IntValue; }
                set { this[TzCOATreeViewFilter.CoaFID].Value = value; }
            }

            public int AccAreaFID
            {
                get { return this[TzCOATreeViewFilter.AccAreaFID].IntValue; }
                set { this[TzCOATreeViewFilter.AccAreaFID].Value = value; }
            }

            public int AccountFID
            {
                get { return this[TzCOATreeViewFilter.AccountFID].IntValue; }
                set { this[TzCOATreeViewFilter.AccountFID].Value = value; }
            }

            /// <summary>
            /// Read through TzCOATreeViewFrnFilter rather than TzCOATreeViewFilter, unlike the
            /// row's other columns. GetAccountType treats the value of TzAccountTypeEnum.Nothing as
            /// unset.
            /// </summary>
            public int AccTypeFID
            {
                get { return this[TzCOATreeViewFrnFilter.AccTypeFID].IntValue; }
                set { this[TzCOATreeViewFrnFilter.AccTypeFID].Value = value; }
            }

            public bool BalanceOrNominal
            {
                get { return this[TzCOATreeViewFrnFilter.BalanceOrNominal].BooleanValue; }
                set { this[TzCOATreeViewFrnFilter.BalanceOrNominal].Value = value; }
            }

            public int ParentID
            {
                get { return this[TzCOATreeViewFilter.ParentID].IntValue; }
                set { this[TzCOATreeViewFilter.ParentID].Value = value; }
            }

            public int GroupID
            {
                get { return this[TzCOATreeViewFilter.GroupID].IntValue; }
                set { this[TzCOATreeViewFilter.GroupID].Value = value; }
            }

            public int CompareFID
            {
                get { return this[TzCOATreeViewFilter.CompareFID].IntValue; }
                set { this[TzCOATreeViewFilter.CompareFID].Value = value; }
            }

            public int Type
            {
                get { return this[TzCOATreeViewFilter.TreeType].IntValue; }
                set { this[TzCOATreeViewFilter.TreeType].Value = value; }
            }

            public string Code
            {
                get { return this[TzCOATreeViewFilter.Code].StringTrimValue; }
                set { this[TzCOATreeViewFilter.Code].Value = value; }
            }

            public string Name
            {
                get { return this[TzCOATreeViewFilter.Name].StringTrimValue; }
                set { this[TzCOATreeViewFilter.Name].Value = value; }
            }

            public string Name2
            {
                get { return this[TzCOATreeViewFilter.Name2].StringTrimValue; }
                set { this[TzCOATreeViewFilter.Name2].Value = value; }
            }

            public string Remarks
            {
                get { return this[TzCOATreeViewFilter.Remarks].StringTrimValue; }
                set { this[TzCOATreeViewFilter.Remarks].Value = value; }
            }

            public bool isCredit
            {
                get { return this[TzCOATreeViewFilter.isCredit].BooleanValue; }
                set { this[TzCOATreeViewFilter.isCredit].Value = value; }
            }

            /// <summary>
            /// Parent and Group set only the link field. ParentID and GroupID are separate columns,
            /// and COABuilder sets them alongside these links.
            /// </summary>
            public COATreeView Parent
            {
                get { return parent; }
                set { parent = value; }
            }

            public COATreeView Next
            {
                get { return next; }
                set { next = value; }
            }

            public COATreeView Group
            {
                get { return group; }
                set { group = value; }
            }
        }

        #endregion
    }
}
