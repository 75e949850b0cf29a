/*
 * Builds capital statement data for a client's partners. For each partner it adds one line per
 * account assigned to that partner as capital, private or both in the master chart of accounts,
 * with current and previous fiscal year balances, and then one equity summary line. CreateFilter
 * seeds the filter row with both years' date ranges, partner -1 and inclAccountCode. GetFilter
 * supplies the partner list and previous-year dates as extra filter tables. GetDataMember reads
 * those filter values back by column name, so it depends on a filter row shaped by CreateFilter,
 * and writes its lines into m_dataMember, classified by ParticipationGroupType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzCapitalStatementReport : TzOtherBaseReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return IxtaVik.TzReportType.CapitalStatement; }
        }

        // Filter
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            // Base setup runs first and its error is returned as is; the columns below extend
            // m_reportFilter, which the base prepares.
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.AllOk)
                return err;

            // GetDataMember reads these four dates back by name, so renaming a column here breaks
            // it; dateFrom/dateUntil hold the current fiscal year, the prev pair the previous one.
            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));

            m_reportFilter.Columns.Add("prevDateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("prevDateUntil", typeof(DateTime));

            // -1 means all partners; GetDataMember adds a partner criterion only for other values.
            m_reportFilter.Columns.Add("partnerFID", typeof(int));

            m_reportFilter.Columns.Add("inclAccountCode", typeof(bool));

            // Now only initialises the ref arguments; GetDates replaces them, and on failure the
            // method returns before anything is written to FilterRow.
            DateTime dateFrom = DateTime.Now;
            DateTime dateUntil = DateTime.Now;

            DateTime prevDateFrom = DateTime.Now;
            DateTime prevDateUntil = DateTime.Now;

            // Current year from FiscalYearID, then previous year from PreviousFiscalYearID; either
            // error aborts with the row values unset.
            err = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil, TZ_CI.FiscalYearID);
            if (err != TzCommandError.AllOk)
                return err;

            err = SQLTransaction.GetDates(TZ_CI, ref prevDateFrom, ref prevDateUntil, TZ_CI.PreviousFiscalYearID);
            if (err != TzCommandError.AllOk)
                return err;

            FilterRow["dateFrom"] = dateFrom;
            FilterRow["dateUntil"] = dateUntil;

            FilterRow["prevDateFrom"] = prevDateFrom;
            FilterRow["prevDateUntil"] = prevDateUntil;

            // Default selection: all partners, with account codes included.
            FilterRow["partnerFID"] = -1;

            FilterRow["inclAccountCode"] = true;

            return TzCommandError.AllOk;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);

            TzDBManager dbManPartner = new TzDBManager(TZ_CI, false);

            DataTable dtPartners = null;

            dbManPartner.Table = TzTable.Partner;
            // All partner columns, restricted to partners of the current client.
            dbManPartner.SelFlt = dbManPartner.SelFlt.All;
            dbManPartner.Criteria.Add(TzPartnerFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            err = dbManPartner.dbSelect(out dtPartners);
            if (err != TzCommandError.AllOk)
                return err;

            DataTable dtPreviousFY = null;

            // The same manager is reused, now selecting only start and end date of the previous
            // fiscal year.
            dbManPartner.Table = TzTable.FiscalYear;
            dbManPartner.SelFlt = dbManPartner.SelFlt.Empty | TzFiscalYearFilter.StartDate | TzFiscalYearFilter.EndDate;
            dbManPartner.Criteria.Add(TzFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID, true);

            err = dbManPartner.dbSelect(out dtPreviousFY);
            if (err != TzCommandError.AllOk)
                return err;

            // The name PreviousFY distinguishes this table among the output filter tables; the
            // partner table keeps the name dbSelect gave it.
            dtPreviousFY.TableName = "PreviousFY";
            AddOutReportFilterTable(TZ_CI, dtPartners);
            AddOutReportFilterTable(TZ_CI, dtPreviousFY);

            return err;
        }

        /*
		 * Data-Table
		 */

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            // Everything below reads FilterRow, so the filter must already hold the columns
            // CreateFilter adds.
            TzCommandError err = base.GetDataMember(TZ_CI);

            if (err != TzCommandError.AllOk)
                return err;

            // Unboxing casts: a DBNull or missing value here throws instead of defaulting.
            DateTime dateFrom = (DateTime)FilterRow["dateFrom"];
            DateTime dateUntil = (DateTime)FilterRow["dateUntil"];

            DateTime prevDateFrom = (DateTime)FilterRow["prevDateFrom"];
            DateTime prevDateUntil = (DateTime)FilterRow["prevDateUntil"];

            int partnerFID = (int)FilterRow["partnerFID"];

            TzDBManager dbManPartner = new TzDBManager(TZ_CI, false);

            DataTable dtPartners = null;

            dbManPartner.Table = TzTable.Partner;
            dbManPartner.SelFlt = dbManPartner.SelFlt.All;
            dbManPartner.Criteria.Add(TzPartnerFilter.CompanyFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            // -1 keeps all of the client's partners; any other value narrows the statement to that
            // single partner.
            if (partnerFID != -1)
                dbManPartner.Criteria.Add(TzPartnerFilter.PartnerID, TzSQLOperator.Equal, partnerFID, true);

            err = dbManPartner.dbSelect(out dtPartners);
            if (err != TzCommandError.AllOk)
                return err;

            // Clone copies the partner schema without rows, so name, description and participation
            // exist for the lines below; the report columns are appended to it.
            m_dataMember = dtPartners.Clone();

            m_dataMember.Columns.Add("isAccountLine", typeof(Boolean));
            m_dataMember.Columns.Add("isFirstLine", typeof(Boolean));

            m_dataMember.Columns.Add("group", typeof(Int32));

            m_dataMember.Columns.Add("accountCode", typeof(String));
            m_dataMember.Columns.Add("accountName", typeof(String));
            m_dataMember.Columns.Add("accountName2", typeof(String));

            m_dataMember.Columns.Add("balance", typeof(decimal));
            m_dataMember.Columns.Add("prevBalance", typeof(decimal));

            // Only isFirstLine gets a default; the other added columns stay DBNull on rows that
            // don't set them.
            m_dataMember.Columns["isFirstLine"].DefaultValue = false;

            // die Zuordnungen (Kapital, Privat) des Hauptkontenplans
            DataTable dtPartnerCOACapital = null;

            // Master chart(s) of accounts of the client, coaID only; this one ID list is used for
            // both capital and private assignments, which is why dtPartnerCOAPrivate just refers
            // to the same table.
            dbManPartner.Table = TzTable.COA;
            dbManPartner.SelFlt = dbManPartner.SelFlt.Empty | TzCOAFilter.coaID;
            dbManPartner.FrnFlt = dbManPartner.FrnFlt.Empty;
            dbManPartner.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.Equal, true, true);
            dbManPartner.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

            err = dbManPartner.dbSelect(out dtPartnerCOACapital);
            if (err != TzCommandError.AllOk)
                return err;

            DataTable dtPartnerCOAPrivate = dtPartnerCOACapital;

            // Both lists are filled in the same order, one entry per partner, so index i in each
            // belongs to the same partner; the final loop relies on this through IndexOf.
            List<TzNetClient.COAAssignmentGroup> capitalGroups = new List<TzNetClient.COAAssignmentGroup>();
            List<TzNetClient.COAAssignmentGroup> privateGroups = new List<TzNetClient.COAAssignmentGroup>();
            
            foreach (DataRow row in dtPartners.Rows)
            {
                capitalGroups.Add(new TzNetClient.CapitalPartnerCOAGroup((int)row["partnerID"]));
                privateGroups.Add(new TzNetClient.PrivatePartnerCOAGroup((int)row["partnerID"]));
            }

            ArrayList capitalAccountIDs = new ArrayList();

            TzNetClient.COAItemManager itemMan = new TzNetClient.COAItemManager(TZ_CI);

            // Resolves the account IDs assigned through the capital groups; the private groups are
            // resolved the same way next.
            err = itemMan.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtPartnerCOACapital, TzCOAFilter.coaID), capitalGroups, out capitalAccountIDs);
            if (err != TzCommandError.AllOk)
                return err;

            ArrayList privateAccIDs = new ArrayList();

            err = itemMan.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtPartnerCOAPrivate, TzCOAFilter.coaID), privateGroups, out privateAccIDs);
            if (err != TzCommandError.AllOk)
                return err;

            // Union without duplicates in first-seen order: capital {5, 7} and private {7, 9} give
            // {5, 7, 9}, so each balance is fetched once.
            ArrayList accountIDs = new ArrayList();

            foreach (int ID in capitalAccountIDs)
                if (!accountIDs.Contains(ID))
                    accountIDs.Add(ID);

            foreach (int ID in privateAccIDs)
                if (!accountIDs.Contains(ID))
                    accountIDs.Add(ID);

            DataTable dtAccountBalances = null;
            // Current-period balances for every collected account; in this schema a balance is
            // debit minus credit.
            err = TzReportCalculator.GetAccountsBalancesWithDataView(TZ_CI, accountIDs, dateFrom, dateUntil, ref dtAccountBalances);
            if (err != TzCommandError.AllOk)
                return err;

            // die Namen der Konten (die Salden tragen ihren Code)
            DataTable dtAccountNames = null;
            dbManPartner.Table = TzTable.Account;
            dbManPartner.SelFlt = dbManPartner.SelFlt.Empty | TzAccountFilter.accountID;
            dbManPartner.FrnFlt = dbManPartner.FrnFlt.Empty | TzAccountFrnFilter.name | TzAccountFrnFilter.name2 | TzAccountFrnFilter.name2usage;
            dbManPartner.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.MultipleValuesIn, accountIDs);
            err = dbManPartner.dbSelect(out dtAccountNames);
            if (err != TzCommandError.AllOk)
                return err;
            // With accountID as primary key on both tables, Merge matches rows by key and adds the
            // name, name2 and name2usage columns to the existing balance rows instead of appending
            // new ones.
            dtAccountBalances.PrimaryKey = new[] { dtAccountBalances.Columns["accountID"] };
            dtAccountNames.PrimaryKey = new[] { dtAccountNames.Columns["accountID"] };
            dtAccountBalances.Merge(dtAccountNames);

            DataTable dtPrevAccountBalances = null;
            // Previous-period balances for the same accounts; only their balance column is read
            // later, looked up by accountID.
            err = TzReportCalculator.GetAccountsBalancesWithDataView(TZ_CI, accountIDs, prevDateFrom, prevDateUntil, ref dtPrevAccountBalances);
            if (err != TzCommandError.AllOk)
                return err;

            // das Eigenkapital: die Gruppe über dem Kapital der Teilhaber (ohne sie der zugeordnete Knoten selbst)
            TzNetClient.COAItem equityItem = null;
            // Takes the first capital group that has inner items; the equity node is the parent of
            // its first item, or the item itself without a parent. Without such a group,
            // equityItem stays null and ID -1 is queried.
            foreach (var group in capitalGroups)
                if (equityItem == null && group.InnerCOAItems.Count > 0)
                    equityItem = group.InnerCOAItems[0].Parent ?? group.InnerCOAItems[0];

            TzDataTable dtEquityCOALevel = null;

            dbManPartner.Table = TzTable.COATreeView;
            dbManPartner.SelFlt = dbManPartner.SelFlt.Empty |
                TzCOATreeViewFilter.COA_TreeViewCode |
                TzCOATreeViewFilter.COA_TreeViewName |
                TzCOATreeViewFilter.COA_TreeViewName2 |
                TzCOATreeViewFilter.COA_TreeViewID;
            dbManPartner.Criteria.Add(TzCOATreeViewFilter.COA_TreeViewID, TzSQLOperator.Equal, equityItem == null ? -1 : equityItem.ID, true);

            err = dbManPartner.dbSelect(out dtEquityCOALevel);
            if (err != TzCommandError.AllOk)
                return err;

            // Starts as an empty tree-view row and is replaced only when the equity node query
            // returns a row, so the summary line always has a row to read from.
            TzDataRow dtEquityRow = new TzDataRow(TzTable.COATreeView);

            decimal equityBalance = 0;
            decimal equityBalancePrevious = 0;
            if (dtEquityCOALevel.Rows.Count > 0)
            {
                dtEquityRow = dtEquityCOALevel.Rows[0];

                // die Konten unter ihm
                IList coaAccountTreeIDs = equityItem.GetAssignmentAccounts();

                DataTable dtCOABalance = null;
                // Balances of all accounts under the equity node, once for each period, using the
                // same date ranges as the account lines.
                err = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, coaAccountTreeIDs, dateFrom, dateUntil, true,false, ref dtCOABalance);
                if (err != TzCommandError.AllOk)
                    return err;

                DataTable dtCOABalancePrevious = null;
                err = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, coaAccountTreeIDs, prevDateFrom, prevDateUntil, true, false, ref dtCOABalancePrevious);
                if (err != TzCommandError.AllOk)
                    return err;

                // calculate balances (die Salden dieses Schemas sind Soll minus Haben: das Eigenkapital im Haben positiv, wie
                // die Zeilen der Teilhaber und name2 für ein negatives)
                for (int iBalance = 0; iBalance < dtCOABalance.Rows.Count; iBalance++)
                {
                    // Rows of the two tables are paired by index, so both calls must return the
                    // same accounts in the same order. Subtracting makes equity credit-positive:
                    // balances -1000 and 200 give 800.
                    DataRow balanceRow = dtCOABalance.Rows[iBalance];
                    DataRow balanceRowPrevious = dtCOABalancePrevious.Rows[iBalance];

                    equityBalance -= (decimal)balanceRow["balance"];
                    equityBalancePrevious -= (decimal)balanceRowPrevious["balance"];
                }
            }

            foreach (var groups in capitalGroups)
            {
                // find group
                TzDataRow partnerRow = new TzDataRow(dtPartners.Select("partnerID = " + groups.GroupType)[0]);

                // The private group at the same index belongs to this partner.
                TzNetClient.COAAssignmentGroup privateAssGroup = privateGroups[capitalGroups.IndexOf(groups)];

                ArrayList capitalAccountAssignments = groups.GetAssignmentAccounts();
                ArrayList privateAccountAssignments = privateAssGroup.GetAssignmentAccounts();

                // Per-partner table with the report schema, so this partner's lines can be grouped
                // and sorted before being copied into m_dataMember.
                DataTable partnerAssTable = m_dataMember.Clone();
                // Follows creation order across both loops, which is set before the lines are
                // reordered by group and code on import.
                bool isFirstLine = true;
                foreach (int accountAss in capitalAccountAssignments)
                {
                    var accountRow = partnerAssTable.NewRow();
                    partnerAssTable.Rows.Add(accountRow);

                    accountRow["isAccountLine"] = true;
                    accountRow["isFirstLine"] = isFirstLine;
                    isFirstLine = false;

                    // An account assigned as both capital and private becomes one Both line; the
                    // private loop skips it.
                    if (privateAccountAssignments.Contains(accountAss))
                        accountRow["group"] = ParticipationGroupType.Both;
                    else
                        accountRow["group"] = ParticipationGroupType.Capital;

                    // The account must be in the merged balance table; an empty Select result
                    // throws on [0].
                    DataRow coaRow = dtAccountBalances.Select("accountID = " + accountAss)[0];

                    accountRow["name"] = partnerRow[TzPartnerFilter.VATName].Value;
                    accountRow["description"] = partnerRow[TzPartnerFilter.Description].Value;
                    accountRow["participation"] = partnerRow[TzPartnerFilter.Participation].Value;

                    accountRow["accountCode"] = coaRow["code"];
                    accountRow["accountName"] = coaRow["name"];
                    accountRow["accountName2"] = coaRow["name2"];

                    // Soll-Konten (Aktiven, Aufwand) mit ihrem Saldo, die übrigen im Haben positiv
                    if (((int)coaRow["accTypeFID"] == (int)TzAccountTypeEnum.Assets) |
                        ((int)coaRow["accTypeFID"] == (int)TzAccountTypeEnum.Cost))
                    {
                        // Assets and Cost accounts keep the debit-minus-credit sign for both
                        // periods.
                        accountRow["balance"] = coaRow["balance"];
                        accountRow["prevBalance"] = dtPrevAccountBalances.Select("accountID = " + accountAss)[0]["balance"];
                    }
                    else
                    {
                        // Other account types are negated so credit balances show positive: -500
                        // becomes 500, with the same rule for the previous period.
                        accountRow["balance"] = -(decimal)coaRow["balance"];
                        accountRow["prevBalance"] = -(decimal)dtPrevAccountBalances.Select("accountID = " + accountAss)[0]["balance"];
                    }
                    // A negative shown balance on an account with name2usage switches the label to
                    // name2 and clears the second name column.
                    if (((decimal)accountRow["balance"] < decimal.Zero) &&
                        ((bool)coaRow["name2usage"]))
                    {
                        accountRow["accountName"] = coaRow["name2"];
                        accountRow["accountName2"] = string.Empty;
                    }
                }
                foreach (int accountAss in privateAccountAssignments)
                {
                    // Skips accounts already written as Both, so each account yields exactly one
                    // line per partner.
                    if (!capitalAccountAssignments.Contains(accountAss))
                    {
                        var accountRow = partnerAssTable.NewRow();
                        partnerAssTable.Rows.Add(accountRow);

                        accountRow["isAccountLine"] = true;
                        accountRow["isFirstLine"] = isFirstLine;
                        isFirstLine = false;

                        accountRow["group"] = ParticipationGroupType.Private;

                        DataRow coaRow = dtAccountBalances.Select("accountID = " + accountAss)[0];

                        accountRow["name"] = partnerRow[TzPartnerFilter.VATName].Value;
                        accountRow["description"] = partnerRow[TzPartnerFilter.Description].Value;
                        accountRow["participation"] = partnerRow[TzPartnerFilter.Participation].Value;

                        accountRow["accountCode"] = coaRow["code"];
                        accountRow["accountName"] = coaRow["name"];
                        accountRow["accountName2"] = coaRow["name2"];

                        if (((int)coaRow["accTypeFID"] == (int)TzAccountTypeEnum.Assets) |
                            ((int)coaRow["accTypeFID"] == (int)TzAccountTypeEnum.Cost))
                        {
                            accountRow["balance"] = coaRow["balance"];
                            accountRow["prevBalance"] = dtPrevAccountBalances.Select("accountID = " + accountAss)[0]["balance"];
                        }
                        else
                        {
                            accountRow["balance"] = -(decimal)coaRow["balance"];
                            accountRow["prevBalance"] = -(decimal)dtPrevAccountBalances.Select("accountID = " + accountAss)[0]["balance"];
                        }
                        if (((decimal)accountRow["balance"] < decimal.Zero) &&
                            ((bool)coaRow["name2usage"]))
                        {
                            accountRow["accountName"] = coaRow["name2"];
                            accountRow["accountName2"] = string.Empty;
                        }
                    }
                }
                bool hasRows = false;

                // Imports in block order Capital, Private, Both, each block sorted by accountCode;
                // the filters compare the group column with the enum's int values.
                DataRow[] rowsCAP = partnerAssTable.Select("group = " + (int)ParticipationGroupType.Capital, "accountCode");
                foreach (DataRow row in rowsCAP)
                    m_dataMember.ImportRow(row);
                hasRows = hasRows || (rowsCAP.Length != 0);

                DataRow[] rowsPrivate = partnerAssTable.Select("group = " + (int)ParticipationGroupType.Private, "accountCode");
                foreach (DataRow row in rowsPrivate)
                    m_dataMember.ImportRow(row);
                hasRows = hasRows || (rowsPrivate.Length != 0);

                DataRow[] rowsBoth = partnerAssTable.Select("group = " + (int)ParticipationGroupType.Both, "accountCode");
                foreach (DataRow row in rowsBoth)
                    m_dataMember.ImportRow(row);
                hasRows = hasRows || (rowsBoth.Length != 0);

                // Only partners with at least one account line get an equity summary line;
                // partners without assignments add nothing.
                if (hasRows)
                {
                    DataRow row = m_dataMember.NewRow();
                    m_dataMember.Rows.Add(row);

                    // Group -1 lies outside the enum values and marks this as the summary line.
                    row["isAccountLine"] = false;
                    row["isFirstLine"] = false;
                    row["group"] = -1;

                    row["name"] = partnerRow[TzPartnerFilter.VATName].Value;
                    row["description"] = partnerRow[TzPartnerFilter.Description].Value;
                    row["participation"] = partnerRow[TzPartnerFilter.Participation].Value;

                    row["accountCode"] = dtEquityRow[TzCOATreeViewFilter.COA_TreeViewCode].Value;
                    row["accountName"] = dtEquityRow[TzCOATreeViewFilter.COA_TreeViewName].Value;
                    row["accountName2"] = dtEquityRow[TzCOATreeViewFilter.COA_TreeViewName2].Value;

                    // The equity totals are computed once above, so every partner's summary line
                    // shows the same figures.
                    row["balance"] = equityBalance;
                    row["prevBalance"] = equityBalancePrevious;

                    // Negative equity switches the label to the node's second name; accountName2
                    // keeps its value here.
                    if (equityBalance < decimal.Zero)
                    {
                        row["accountName"] = dtEquityRow[TzCOATreeViewFilter.COA_TreeViewName2].Value;
                    }
                }
            }

            return TzCommandError.AllOk;
        }

        /// <summary>
        /// Values stored as int in the group column and compared in the Select filters; summary
        /// lines use -1, outside this range.
        /// </summary>
        private enum ParticipationGroupType
        {
            Both = 0,
            Capital = 1,
            Private = 2
        }
    }
}
