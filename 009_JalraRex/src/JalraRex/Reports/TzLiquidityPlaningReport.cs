/*
 * Builds the liquidity planning report: one row per active account, then invoice sums per account
 * and one row per standing order, each spread over six cumulative day horizons. CreateFilter must
 * run first. It adds valueDate, inclNotAuthorized and the horizon columns DueWithnDays0 to
 * DueWithnDays5 with 10 to 60 days. GetDataMember creates m_dataMember and fills it in a fixed
 * order: accounts, debtor invoices, debit standing orders, creditor invoices, credit standing
 * orders. AddInvoice and AddStandingOrder append to that table and read the filter row, and
 * GetPeriodCount counts a standing order's postings between two dates.
 */
using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
    internal class TzLiquidityPlaningReport : TzOtherBaseReport
    {
        /// <summary>
        /// These are the values stored in itemType: 0 for account rows, 1 for receivables and 2 for
        /// payables.
        /// </summary>
        private enum TzLiquidityItemType
        {
            account,
            receivables,
            payables
        }

        /// <summary>
        /// Sets the number of horizon columns; the filter and data tables both name them
        /// DueWithnDays followed by 0 to 5.
        /// </summary>
        private const int DayColumnsCount = 6;
        private const string DayColumnsName = "DueWithnDays";

        #region Internal Properties

        internal override TzReportType Type => TzReportType.LiquidityPlaning;

        #endregion Internal Properties

        #region Internal Methods

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError result = base.CreateFilter(TZ_CI);
            if (result != TzCommandError.None)
                return result;

            m_reportFilter.Columns.Add("valueDate", typeof(DateTime));
            m_reportFilter.Columns.Add("inclNotAuthorized", typeof(bool));

            // The default horizons are i*10+10 days, giving 10, 20, 30, 40, 50 and 60 for i = 0 to
            // 5.
            for (int i = 0; i < DayColumnsCount; i++)
            {
                m_reportFilter.Columns.Add(DayColumnsName + i, typeof(int));
                FilterRow[DayColumnsName + i] = i * 10 + 10;
            }

            FilterRow["valueDate"] = DateTime.Today;
            FilterRow["inclNotAuthorized"] = true;
            return TzCommandError.None;
        }

        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError result = base.GetDataMember(TZ_CI);
            if (result != TzCommandError.None)
                return result;

            DateTime today = DateTime.Today;
            DateTime yesterday = DateTime.Today;

            // Only the first date is used, as the start of the account balance range that ends at
            // valueDate.
            result = SQLTransaction.GetDates(TZ_CI, ref today, ref yesterday);
            if (result != TzCommandError.None)
                return result;

            DateTime valueDate = (DateTime)FilterRow["valueDate"];

            m_dataMember = new DataTable("LiquidityStructure");

            // The horizon, balance and overdue columns default to 0 because AddInvoice adds to
            // them through a decimal cast, which would fail on DBNull. Standing order rows also
            // keep 0 in the horizons they do not reach.
            for (int i = 0; i < DayColumnsCount; i++)
            {
                m_dataMember.Columns.Add(DayColumnsName + i, typeof(decimal));
                m_dataMember.Columns[DayColumnsName + i].DefaultValue = 0;
            }

            m_dataMember.Columns.Add("code", typeof(string));
            m_dataMember.Columns.Add("name", typeof(string));
            m_dataMember.Columns.Add("balance", typeof(decimal));
            m_dataMember.Columns.Add("overdue", typeof(decimal));
            m_dataMember.Columns.Add("itemType", typeof(int));
            m_dataMember.Columns.Add("accountFID", typeof(int));
            m_dataMember.Columns["balance"].DefaultValue = 0;
            m_dataMember.Columns["overdue"].DefaultValue = 0;

            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            DataTable dtAccount;

            dbm.Table = TzTable.Account;

            // Code und Name des Kontos stehen in diesem Schema am Knoten des Kontenplans (die Salden unten tragen keinen Namen);
            // aktiv ist ein Konto, das nicht inaktiv ist
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
            // Code and name come from the account's foreign fields; only active accounts of the
            // client are read, ordered by code.
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.code | TzAccountFrnFilter.name;
            dbm.Criteria.Add(TzAccountFrnFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbm.Criteria.Add(TzAccountFilter.isInactiv, TzSQLOperator.EqualTo, false);
            dbm.Order.Add(TzAccountFrnFilter.code);

            result = dbm.dbSelect(out dtAccount);
            if (result != TzCommandError.None)
                return result;

            DataTable dtBalance = null;
            result = TzReportCalculator.GetAccountsBalancesWithDataView(TZ_CI,
                     SQLTransaction.TableColumnToArray(dtAccount, TzAccountFilter.accountID),
                     today, valueDate, ref dtBalance);

            if (result != TzCommandError.None)
                return result;

            foreach (DataRow account in dtAccount.Rows)
            {
                // Takes the first balance row of the account, so every account read above must
                // have a balance row.
                DataRow row = dtBalance.Select("accountID = " + account["accountID"])[0];
                DataRow newRow = m_dataMember.NewRow();
                m_dataMember.Rows.Add(newRow);
                newRow["code"] = account["code"];
                newRow["accountFID"] = row["accountID"];
                newRow["name"] = account["name"];
                // Account rows use itemType 0, and the same balance is copied into overdue and
                // into all six horizons.
                newRow["itemType"] = 0;
                newRow["balance"] = row["balance"];
                newRow["overdue"] = row["balance"];
                for (int i = 0; i < DayColumnsCount; i++)
                {
                    newRow[DayColumnsName + i] = row["balance"];
                }
            }

            // Once the first call fails, its error is returned, the remaining calls are skipped,
            // and the rows already added stay in m_dataMember.
            result = AddInvoice(TZ_CI, TzPersonRole.Debtor);
            if (result != TzCommandError.None)
                return result;

            result = AddStandingOrder(TZ_CI, true);
            if (result != TzCommandError.None)
                return result;

            result = AddInvoice(TZ_CI, TzPersonRole.Creditor);
            if (result != TzCommandError.None)
                return result;

            result = AddStandingOrder(TZ_CI, false);
            if (result != TzCommandError.None)
                return result;

            return TzCommandError.None;
        }

        /// <summary>
        /// Appends one row per account for the invoices of the given role, summing the open amount
        /// customBalance into balance, overdue and the cumulative horizons.
        /// </summary>
        private TzCommandError AddInvoice(TzNetClient TZ_CI, TzPersonRole personRole)
        {
            TzCommandError result = TzCommandError.None;
            DateTime valueDate = (DateTime)FilterRow["valueDate"];
            // Debtor invoices are always included; for creditors, unauthorized invoices are added
            // only when inclNotAuthorized is set.
            bool includeNotAuthorized = personRole == TzPersonRole.Debtor ||
                                           (bool)FilterRow["inclNotAuthorized"];

            DataTable dtInvoice = null;
            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.Table = TzTable.Invoice;

            dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.dueDate;

            // der offene Betrag (customBalance, unten gelesen) ist ein berechnetes Fremdfeld; die Art des Kontos hat die Rechnung
            // hier nicht: ihr Konto ist das ihrer Zahlungsart
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.accountCode
                                          | TzInvoiceFrnFilter.accountFID
                                          | TzInvoiceFrnFilter.accountName
                                          | TzInvoiceFrnFilter.customBalance;

            dbm.Criteria.Add(TzInvoiceFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.EqualTo, (int)personRole);
            dbm.Criteria.Add(TzInvoiceFrnFilter.accountFID, TzSQLOperator.OtherThan, -1);
            if (!includeNotAuthorized)
                dbm.Criteria.Add(TzInvoiceFilter.isAuthorized, TzSQLOperator.EqualTo, true);
            // Teilzahlungsrechnungen (isInstallment) kennt dieses Schema nicht
            dbm.SetParam(TzFieldParam.OverdueDate, valueDate);
            dbm.Order.Add(TzInvoiceFrnFilter.accountCode);

            result = dbm.dbSelect(out dtInvoice);
            if (result != TzCommandError.None)
                return result;

            DataRow accountRow = null;
            foreach (DataRow row in dtInvoice.Rows)
            {
                // A new row starts whenever accountFID differs from the previous invoice's, so
                // consecutive invoices of the same account are summed into one row.
                if (accountRow == null || (int)accountRow["accountFID"] != (int)row["accountFID"])
                {
                    accountRow = m_dataMember.NewRow();
                    m_dataMember.Rows.Add(accountRow);
                    accountRow["accountFID"] = row["accountFID"];
                    accountRow["code"] = row["accountCode"];
                    accountRow["name"] = row["accountName"];
                    accountRow["itemType"] = personRole == TzPersonRole.Debtor ?
                                             (int)TzLiquidityItemType.receivables :
                                             (int)TzLiquidityItemType.payables;
                }

                accountRow["balance"] = (decimal)accountRow["balance"] + (decimal)row["customBalance"];
                // Only a due date strictly before valueDate counts as overdue; an invoice due on
                // valueDate itself does not.
                if ((DateTime)row["dueDate"] < valueDate)
                    accountRow["overdue"] = (decimal)accountRow["overdue"] + (decimal)row["customBalance"];

                for (int i = 0; i < DayColumnsCount; i++)
                {
                    int days = (int)FilterRow[DayColumnsName + i];
                    TimeSpan dateDif = ((DateTime)row["dueDate"]).Subtract(valueDate);
                    // The horizons are cumulative, and overdue invoices enter every column. For
                    // example, an invoice due 14 days after valueDate gives a difference of 14, so
                    // it misses the 10-day column and enters the 20- to 60-day columns.
                    if (dateDif.Days <= days)
                    {
                        accountRow[DayColumnsName + i] = (decimal)accountRow[DayColumnsName + i] + (decimal)row["customBalance"];
                    }
                }
            }

            return TzCommandError.None;
        }

        /// <summary>
        /// Appends one row per standing order of the client with the given isDebit value, in start
        /// date order. Debit orders are marked as receivables and the others as payables, and code
        /// and accountFID stay empty.
        /// </summary>
        private TzCommandError AddStandingOrder(TzNetClient TZ_CI, bool isDebit)
        {
            DateTime valueDate = (DateTime)FilterRow["valueDate"];

            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            dbm.Table = TzTable.StandingOrder;

            dbm.SelFlt = dbm.SelFlt.All;

            dbm.Criteria.Add(TzStandingOrderFilter.agencyFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            dbm.Criteria.Add(TzStandingOrderFilter.isDebit, TzSQLOperator.EqualTo, isDebit);
            // ein Löschkennzeichen und ein Konto hat der Dauerauftrag in diesem Schema nicht
            dbm.Order.Add(TzStandingOrderFilter.startDate);

            TzCommandError result;
            DataTable dtStandingOrder;
            result = dbm.dbSelect(out dtStandingOrder);
            if (result != TzCommandError.None)
                return result;

            foreach (DataRow row in dtStandingOrder.Rows)
            {
                DataRow soRow = m_dataMember.NewRow();
                m_dataMember.Rows.Add(soRow);
                soRow["name"] = row["name"];
                soRow["itemType"] = isDebit ?
                                    (int)TzLiquidityItemType.receivables :
                                    (int)TzLiquidityItemType.payables;

                DateTime startDate = (DateTime)row["startDate"];
                for (int i = 0; i < DayColumnsCount; i++)
                {
                    int days = (int)FilterRow[DayColumnsName + i];
                    DateTime dateUntil = valueDate.AddDays(days);
                    int postingCnt = GetPeriodCount(startDate, dateUntil, (TzStandingOrderPeriod)(int)row["periodicity"]);

                    // If the total count from startDate to the horizon end is negative or exceeds
                    // recurrence, the horizon keeps its default of 0.
                    if (postingCnt >= 0 && postingCnt <= (int)row["recurrence"])
                    {
                        // This gives the postings after valueDate up to the horizon end: the count
                        // to dateUntil minus the count to valueDate.
                        postingCnt = GetPeriodCount(startDate, dateUntil, (TzStandingOrderPeriod)(int)row["periodicity"]) -
                                     GetPeriodCount(startDate, valueDate, (TzStandingOrderPeriod)(int)row["periodicity"]);
                        // Adds one more when a posting falls on valueDate itself. For example, a
                        // monthly order starting on the 15th, with valueDate on the 15th three
                        // months later, gives counts of 4 and 3 against the previous day, so that
                        // posting is included.
                        int postingCntToday = GetPeriodCount(startDate, valueDate, (TzStandingOrderPeriod)(int)row["periodicity"]) -
                                              GetPeriodCount(startDate, valueDate.AddDays(-1), (TzStandingOrderPeriod)(int)row["periodicity"]);
                        postingCnt += postingCntToday;
                        if (postingCnt >= 0)
                        {
                            soRow[DayColumnsName + i] = postingCnt * (decimal)row["amount"];
                        }
                    }
                }
            }

            return TzCommandError.None;
        }

        /// <summary>
        /// Counts postings from dateFrom through dateUntil as the periods elapsed plus one for the
        /// start itself; a dateUntil whole days before dateFrom gives 0.
        /// </summary>
        private int GetPeriodCount(DateTime dateFrom, DateTime dateUntil, TzStandingOrderPeriod periodicity)
        {
            TimeSpan dateDif = dateUntil.Subtract(dateFrom);
            int days = dateDif.Days;
            // The calendar month difference is reduced by one when the end day of the month is
            // below the start day. For example, from the 15th to the 30th three months later gives
            // 3, while to the 10th it gives 2.
            int months = (dateUntil.Year - dateFrom.Year) * 12;
            months += dateUntil.Month - dateFrom.Month;
            if (months > 0 && dateUntil.Day < dateFrom.Day)
                months -= 1;

            int result = 0;
            if (days + 1 > 0)
            {
                switch (periodicity)
                {
                    // Weeks are counted from whole days, so 20 days give 2; the longer periods
                    // divide the month count, so 7 months give 2 quarters.
                    case TzStandingOrderPeriod.Week:
                        result = days / 7;
                        break;
                    case TzStandingOrderPeriod.Month:
                        result = months;
                        break;
                    case TzStandingOrderPeriod.Quarter:
                        result = months / 3;
                        break;
                    case TzStandingOrderPeriod.HalfYear:
                        result = months / 6;
                        break;
                    case TzStandingOrderPeriod.Year:
                        result = months / 12;
                        break;
                }
                // Adds one for the posting on the start date, so a periodicity not covered by the
                // switch counts only that posting.
                result += 1;
            }
            else
                return 0;

            return result;
        }

        #endregion Internal Methods
    }
}
