/*
 * Produces the liquidity levels report: a filter row with a period, two inclusion flags and a
 * chart of accounts, and a two-level data set of liquidity groups with their accounts.
 * CreateFilter must run first so that GetFilter and GetDataMember find the dateFrom, dateUntil,
 * includeEmpty, includeZero and coaFID columns. GetFilter sets coaFID to the first chart by name
 * while it is still -1. GetDataMember resolves the accounts assigned to the receivable,
 * availability, payables and inventory groups, reads current and previous-year balances, adjusts
 * signs and mirror accounts, drops unwanted rows and relates items to groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;
using static JalraRex.SqlQueries.TransactionCommon;

namespace JalraRex
{
    /// <summary>
    /// Overrides only the filter, the data member and the report type of the general ledger report
    /// base.
    /// </summary>
    internal class TzLiquidityLevelsReport : TzGLReport
    {
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.None)
                return result;

            DateTime today = DateTime.Now;
            DateTime yesterday = DateTime.Now;

            // GetDates fills both refs, and these values become the default dateFrom and dateUntil
            // of a new filter.
            result = SQLTransaction.GetDates(TZ_CI, ref today, ref yesterday);
            if (result != TzCommandError.None)
                return result;

            // The columns are added to the filter row created by the base step and must exist
            // before GetDataMember or GetFilter read FilterRow.
            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
            m_reportFilter.Columns.Add("includeEmpty", typeof(bool));
            m_reportFilter.Columns.Add("includeZero", typeof(bool));
            m_reportFilter.Columns.Add("coaFID", typeof(int));
            DataRow newRow = m_reportFilter.Rows[0];
            newRow["dateFrom"] = today;
            newRow["dateUntil"] = yesterday;
            newRow["includeEmpty"] = false;
            newRow["includeZero"] = false;
            // -1 means that no chart is chosen yet; GetFilter replaces it with the first chart by
            // name when one exists.
            newRow["coaFID"] = -1;
            return TzCommandError.None;
        }

        /// <summary>
        /// Builds m_dataMember as the LiquidityGroup table with a related COAItem table. Each
        /// checked step returns its error at once, before the tables are built.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError result = TzCommandError.None;
            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            //dates
            DateTime today = DateTime.Now;
            DateTime yesterday = DateTime.Now;

            result = SQLTransaction.GetDates(TZ_CI, ref today, ref yesterday);
            if (result != TzCommandError.None)
                return result;

            // The filter period replaces the dates from GetDates, so the current balances cover
            // dateFrom to dateUntil as held in the filter row.
            today = (DateTime)FilterRow["dateFrom"];
            yesterday = (DateTime)FilterRow["dateUntil"];

            bool includeEmpty = (bool)FilterRow["includeEmpty"];
            bool includeZero = (bool)FilterRow["includeZero"];

            DateTime today2 = DateTime.Now;
            DateTime yesterday2 = DateTime.Now;

            // Calling GetDates with the previous fiscal year's id yields today2 and yesterday2,
            // the period used for the prevBalance column.
            result = SQLTransaction.GetDates(TZ_CI, ref today2, ref yesterday2,
                                             TZ_CI.PreviousFiscalYearID);
            if (result != TzCommandError.None)
                return result;

            //get coa reporting items: der gewählte Kontenplan des Mandanten
            DataTable dtCOA = null;
            dbm.Table = TzTable.COA;

            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID;

            dbm.FrnFlt = dbm.FrnFlt.Empty;

            // Selects only the id of the filter's chart, and only if that chart belongs to the
            // current client.
            dbm.Criteria.Add(TzCOAFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbm.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.EqualTo, (int)FilterRow["coaFID"]);

            result = dbm.dbSelect(out dtCOA);
            if (result != TzCommandError.None)
                return result;

            //get liquidity coa groups the report is base on
            TzLiquidityGroup[] lgList = new TzLiquidityGroup[] { TzLiquidityGroup.Receivable,
                                                             TzLiquidityGroup.Availability,
                                                             TzLiquidityGroup.Payables,
                                                             TzLiquidityGroup.Inventory };

            // One LiquidityCOAGroup is created per entry of lgList in the same order, and the
            // report's group rows follow this order.
            List<TzNetClient.COAAssignmentGroup> liquidityGroups = new List<TzNetClient.COAAssignmentGroup>();

            foreach (TzLiquidityGroup l in lgList)
            {
                liquidityGroups.Add(new TzNetClient.LiquidityCOAGroup(l));
            }

            //get corresponding coa for corresponding coa report items
            ArrayList coas = new ArrayList();
            TzNetClient.COAItemManager coaManager = new TzNetClient.COAItemManager(TZ_CI);

            // The chart ids and the groups are handed to the item manager, and coas receives the
            // items whose balances are read below.
            result = coaManager.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtCOA, TzCOAFilter.coaID), liquidityGroups, out coas);
            if (result != TzCommandError.None)
                return result;

            //get balance for selected broad coa
            DataTable dtCurrentAccountBalance = null;
            // The loop below takes the first balance row found for each item's accountID, so each
            // of those accounts must appear in this table.
            result = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI,
                                                                       coas,
                                                                       today,
                                                                       yesterday,
                                                                       false,
                                                                       false,
                                                                       ref dtCurrentAccountBalance);
            if (result != TzCommandError.None)
                return result;

            //get balance for selected broad coa
            DataTable dtPreviousAccountBalance = null;
            // When the current and previous fiscal year ids are equal, no previous balances are
            // read: dtPreviousAccountBalance stays null and every prevBalance is 0.
            if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
            {
                result = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI,
                                                                           coas,
                                                                           today2,
                                                                           yesterday2,
                                                                           true,
                                                                           false,
                                                                           ref dtPreviousAccountBalance);
                if (result != TzCommandError.None)
                    return result;
            }

            DataTable dtUsedAcc = null;
            bool hasDepreciation = false;

            // Fills dtUsedAcc with the isEmpty flag that the includeEmpty filter tests. Both
            // fiscal years are passed as one comma-joined string, such as "7,6".
            Posting.dbIsAccountsUsedInPostings(TZ_CI, ref dtUsedAcc, ref hasDepreciation,
                SQLTransaction.TableColumnToArray(dtCurrentAccountBalance, "accountID"),
                TZ_CI.FiscalYearID + "," + TZ_CI.PreviousFiscalYearID);

            m_dataMember = new DataTable("LiquidityGroup");

            m_dataMember.Columns.Add("liquidityGroupRel", typeof(int));
            m_dataMember.Columns.Add("name", typeof(string));

            DataTable dtItems = new DataTable("COAItem");

            dtItems.Columns.Add("liquidityGroupRel", typeof(int));
            dtItems.Columns.Add("code", typeof(string));
            dtItems.Columns.Add("name", typeof(string));
            dtItems.Columns.Add("balance", typeof(decimal));
            dtItems.Columns.Add("prevBalance", typeof(decimal));

            foreach (TzNetClient.LiquidityCOAGroup group in liquidityGroups)
            {
                DataRow groupRow = m_dataMember.NewRow();
                m_dataMember.Rows.Add(groupRow);
                groupRow["liquidityGroupRel"] = group.LiquidityGroupType;
                groupRow["name"] = TZ_CI.LocalizeString(group.StringID);
                ArrayList groupCOAs = group.GetAssignmentItems();
                groupCOAs.Sort();
                foreach (TzNetClient.COAItem coa in groupCOAs)
                {
                    DataRow coaRow = dtItems.NewRow();
                    dtItems.Rows.Add(coaRow);
                    coaRow["liquidityGroupRel"] = group.LiquidityGroupType;
                    coaRow["code"] = coa.Code;
                    coaRow["name"] = coa.Name;
                    DataRow[] currentBalanceRow = dtCurrentAccountBalance.Select("accountID = " + coa.AccountID);
                    // Asset balances keep their sign and all other types are negated, so a
                    // liabilities balance of -500 is shown as 500.
                    decimal currentBalance = coa.AccountType == TzAccountTypeEnum.Assets ? (decimal)currentBalanceRow[0]["balance"] : -(decimal)currentBalanceRow[0]["balance"];
                    decimal previousBalance = 0;
                    if (dtPreviousAccountBalance != null)
                    {
                        DataRow[] previousBalanceRow = dtPreviousAccountBalance.Select("accountID = " + coa.AccountID);
                        previousBalance = coa.AccountType == TzAccountTypeEnum.Assets ? (decimal)previousBalanceRow[0]["balance"] : -(decimal)previousBalanceRow[0]["balance"];
                    }

                    //accounts with mirror and depreciation accounts need their balance reverted or reset (Soll: Aktiven, Haben:
                    //Passiven; der Spiegel dieses Schemas)
                    if (coa.HasMirror || coa.Type == TzTreeItemType.AccountMirror)
                    {
                        // A liabilities value above 0 or an assets value below 0 is on the wrong
                        // side. In that case the account itself is set to 0 and its mirror shows
                        // the negated amount; otherwise the mirror shows 0. For example, an assets
                        // account at -200 becomes 0, while an assets-type mirror item at -200
                        // becomes 200.
                        if (coa.AccountType == TzAccountTypeEnum.Liabilities && currentBalance > 0 || coa.AccountType == TzAccountTypeEnum.Assets && currentBalance < 0)
                        {
                            if (coa.Type != TzTreeItemType.AccountMirror)
                                currentBalance = 0;
                            else
                                currentBalance = -currentBalance;
                        }
                        else
                            if (coa.Type == TzTreeItemType.AccountMirror)
                            currentBalance = 0;

                        // The same rule is applied to the previous-year value on its own, so the
                        // two columns can fall on different sides.
                        if (coa.AccountType == TzAccountTypeEnum.Liabilities && previousBalance > 0 || coa.AccountType == TzAccountTypeEnum.Assets && previousBalance < 0)
                        {
                            if (coa.Type != TzTreeItemType.AccountMirror)
                                previousBalance = 0;
                            else
                                previousBalance = -previousBalance;
                        }
                        else
                            if (coa.Type == TzTreeItemType.AccountMirror)
                            previousBalance = 0;
                    }
                    coaRow["balance"] = currentBalance;
                    coaRow["prevBalance"] = previousBalance;

                    // && binds tighter than ||, so the row is removed when both balances are 0 and
                    // zeros are excluded, or when the account is flagged isEmpty and empty
                    // accounts are excluded. The isEmpty lookup takes the first row found for the
                    // account.
                    if (!includeZero && currentBalance == 0 && previousBalance == 0 ||
                        !includeEmpty && (bool)dtUsedAcc.Select("accountID = " + coa.AccountID)[0]["isEmpty"])
                        dtItems.Rows.Remove(coaRow);
                }
            }

            // Links each group row to its item rows through liquidityGroupRel; because of the
            // removals above, a group can end up with no items.
            AddRelation(m_dataMember.Columns["liquidityGroupRel"], dtItems.Columns["liquidityGroupRel"]);

            TzReportBase.AddOutReportTable(TZ_CI, dtItems);
            return TzCommandError.None;
        }

        internal override TzReportType Type => TzReportType.Liquidity;

        /// <summary>
        /// Offers the client's chart groups, sorted by name, as filter choices and defaults coaFID
        /// to the first of them.
        /// </summary>
        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError result = base.GetFilter(TZ_CI, dtFilter);
            if (result != TzCommandError.None)
                return result;

            DataTable dtCOA = null;
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.Table = TzTable.COAGroup;
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add(TzCOAFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbm.Order.Add(TzCOAFilter.name, SortOrder.Ascending);

            result = dbm.dbSelect(out dtCOA);
            if (result != TzCommandError.None)
                return result;

            // Only a coaFID still at -1 is replaced, so a chart already chosen is kept; if there
            // are no charts it stays -1.
            if ((int)FilterRow["coaFID"] == -1 && dtCOA.Rows.Count > 0)
            {
                FilterRow["coaFID"] = dtCOA.Rows[0]["coaID"];
            }

            TzReportBase.AddOutReportFilterTable(TZ_CI, dtCOA);
            return TzCommandError.None;
        }
    }
}
