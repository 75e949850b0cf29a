/*
 * Builds a party turnover report for one party role, which a subclass supplies through PersonRole.
 * CreateFilter adds three date-range pairs to the filter and fills them with the current fiscal
 * year and the two before it. GetFilter adds any missing flag columns, derives which periods are
 * complete, and publishes the overall fiscal-year range. GetDataMember reads
 * m_reportFilter.Rows[0], so one of those two must have filled it first. It then loads parties,
 * invoices, postings and accounts, and produces one output row per party (plus optional
 * per-account rows) and an account recap table. Throughout, a date whose Date equals
 * DateTime.MinValue.Date means that bound is unset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Subclasses choose which parties and invoices are read by overriding PersonRole; everything
    /// else is shared.
    /// </summary>
    internal abstract class TzPartyTurnoverReport : TzPartyBaseReport
    {
        /// <summary>
        /// Debit limits the party query to IsDebit parties, and any other value limits it to
        /// IsCredit. The role's int value is also the invoice type and the person type filter, and
        /// None skips those two filters. Credit negates non-debit postings; every other role
        /// negates debit postings.
        /// </summary>
        protected abstract TzPersonRole PersonRole { get; }

        /// <summary>
        /// Extends the base filter with the three comparison periods and the report flags, then
        /// pre-fills the periods from the client's fiscal years.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            // The base filter must exist first, because the columns below are added to its table
            // and FilterRow.
            TzCommandError errCode = base.CreateFilter(TZ_CI);
            if (errCode != TzCommandError.NoError) return errCode;

            // Each numbered pair is one comparison period. Period 1 is meant for the current
            // fiscal year, 2 for the one before and 3 for the one before that.
            m_reportFilter.Columns.Add("dateFrom1", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil1", typeof(DateTime));
            m_reportFilter.Columns.Add("dateFrom2", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil2", typeof(DateTime));
            m_reportFilter.Columns.Add("dateFrom3", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil3", typeof(DateTime));
            m_reportFilter.Columns.Add("withDetails", typeof(bool));

            m_reportFilter.Columns.Add("turnoverIncludeVAT", typeof(bool));
            m_reportFilter.Columns.Add("includeZeroTurnoverParties", typeof(bool));
            m_reportFilter.Columns.Add("orderByRevenue", typeof(bool));
            // All period bounds start as MinValue, meaning unset, so the fiscal-year loop below
            // fills every bound it can reach.
            FilterRow["dateFrom1"] = DateTime.MinValue;
            FilterRow["dateUntil1"] = DateTime.MinValue;
            FilterRow["dateFrom2"] = DateTime.MinValue;
            FilterRow["dateUntil2"] = DateTime.MinValue;
            FilterRow["dateFrom3"] = DateTime.MinValue;
            FilterRow["dateUntil3"] = DateTime.MinValue;
            FilterRow["withDetails"] = false;

            FilterRow["turnoverIncludeVAT"] = false;
            FilterRow["includeZeroTurnoverParties"] = false;
            FilterRow["orderByRevenue"] = false;

            // Reads all fiscal years of the client sorted by DateFrom ascending, so a year's
            // predecessor is the row just above it.
            TzDataTable fiscalYears = null;
            TzDBManager dbManager = new TzDBManager(TZ_CI) 
            { 
                Table = TzTable.Kernel_FiscalYear 
            };
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID | TzFiscalYearFilter.DateFrom |
                                    TzFiscalYearFilter.DateUntil;
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom);
            errCode = dbManager.dbSelect(out fiscalYears);
            // A failed select returns its error before any period is filled, leaving all bounds at
            // MinValue.
            if (errCode != TzCommandError.NoError) return errCode; // Error cannot select

            // Searches for the current fiscal year. If it is absent, all three periods stay unset.
            foreach (TzDataRow d in fiscalYears.Rows)
            {
                if (d[TzFiscalYearFilter.FiscalYearID].IntValue == TZ_CI.FiscalYearID)
                {
                    // Example: with four years in rows 0 to 3 and the current one at row 3, period
                    // 1 takes row 3, period 2 row 2 and period 3 row 1. If the current year is row
                    // 0, only period 1 gets dates.
                    int pos = fiscalYears.Rows.IndexOf(d);
                    if ((DateTime)FilterRow["dateFrom1"] == DateTime.MinValue) FilterRow["dateFrom1"]   = d[TzFiscalYearFilter.DateFrom].DateValue;
                    if ((DateTime)FilterRow["dateUntil1"] == DateTime.MinValue) FilterRow["dateUntil1"] = d[TzFiscalYearFilter.DateUntil].DateValue;
                    if (pos > 0)
                    {
                        if ((DateTime)FilterRow["dateFrom2"] == DateTime.MinValue) FilterRow["dateFrom2"]   = fiscalYears.Rows[pos - 1][TzFiscalYearFilter.DateFrom].DateValue;
                        if ((DateTime)FilterRow["dateUntil2"] == DateTime.MinValue) FilterRow["dateUntil2"] = fiscalYears.Rows[pos - 1][TzFiscalYearFilter.DateUntil].DateValue;
                    }
                    if (pos > 1)
                    {
                        if ((DateTime)FilterRow["dateFrom3"] == DateTime.MinValue) FilterRow["dateFrom3"]   = fiscalYears.Rows[pos - 2][TzFiscalYearFilter.DateFrom].DateValue;
                        if ((DateTime)FilterRow["dateUntil3"] == DateTime.MinValue) FilterRow["dateUntil3"] = fiscalYears.Rows[pos - 2][TzFiscalYearFilter.DateUntil].DateValue;
                    }
                    // Only the first matching row matters, so the loop ends once the periods are
                    // filled.
                    break;
                }
            }

            // errCode still holds NoError from the fiscal-year select at this point.
            return errCode;
        }

        /// <summary>
        /// Produces m_dataMember as the party rows with computed turnover and account amounts, and
        /// registers the AccountRecap table. One dbManager is reused for every later query by
        /// changing its table, filters, criteria and order.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
            TzCommandError errCode = TzCommandError.NoError;

            // Read selection criteria to create SLIB dataMember
            TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.Kernel_Party);
            // Parties are limited to those whose default company is the current client.
            dbManager.Criteria.Add(TzPartyFilter.DefCompanyFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
            TzDBDataViewManager dbDataViewManager = null;
            // If no data view manager can be obtained without arguments, one is requested for the
            // current view when that view is a party debit, credit or credit-debit view. Otherwise
            // one is requested for the report's DataViewType. An error from either fallback ends
            // the method.
            errCode = TzDBDataViewManager.GetInstance(TZ_CI, ref dbDataViewManager);
            if (errCode != TzCommandError.NoError)
            {
                if (TZ_CI.CurrentView != null && ((TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Kernel_PartyDebit)
                        || (TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Kernel_PartyCredit)
                        || (TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.Kernel_PartyCreditDebit)))
                {
                    errCode = TzDBDataViewManager.GetInstance(TZ_CI, TZ_CI.CurrentView.DataViewEnum, false, ref dbDataViewManager);
                    if (errCode != TzCommandError.NoError) return errCode;
                }
                else
                {
                    errCode = TzDBDataViewManager.GetInstance(TZ_CI, DataViewType, ref dbDataViewManager);
                    if (errCode != TzCommandError.NoError) return errCode;
                }
            }
            // Applies the selection of the chosen data view to the party query, so the report
            // covers the parties the user selected there.
            dbDataViewManager.FillDBManager(dbManager, false);

            // A role other than Debit, including None, selects credit parties.
            if (PersonRole == TzPersonRole.Debit)
              dbManager.Criteria.Add(TzPartyFrnFilter.IsDebit, TzSQLOperator.EQ, true, true);
            else
              dbManager.Criteria.Add(TzPartyFrnFilter.IsCredit, TzSQLOperator.EQ, true, true);

            // Any order the view added is dropped. Parties are listed by party code, and that
            // order stays in the output unless orderByRevenue is set.
            dbManager.Order.Reset();
            dbManager.Order.Add(TzPartyFilter.PartyCode);
            // m_dataMember first holds the plain party rows. The columns added next receive the
            // computed values, and Clone later carries them into the output table.
            errCode = dbManager.dbSelect(out m_dataMember);
            if (errCode != TzCommandError.NoError) return errCode;
            m_dataMember.Columns.Add("turnoverFirstPeriod", typeof(decimal));
            m_dataMember.Columns.Add("turnoverSecondPeriod", typeof(decimal));
            m_dataMember.Columns.Add("turnoverThirdPeriod", typeof(decimal));
            m_dataMember.Columns.Add("invoiceCountFirstPeriod", typeof(int));
            m_dataMember.Columns.Add("invoiceCountSecondPeriod", typeof(int));
            m_dataMember.Columns.Add("invoiceCountThirdPeriod", typeof(int));
            m_dataMember.Columns.Add("turnoverCY", typeof(decimal));
            m_dataMember.Columns.Add("turnoverPY", typeof(decimal));
            m_dataMember.Columns.Add("turnoverPPY", typeof(decimal));
            m_dataMember.Columns.Add("turnoverAY", typeof(decimal));
            m_dataMember.Columns.Add("invoiceCountCY", typeof(int));
            m_dataMember.Columns.Add("invoiceCountPY", typeof(int));
            m_dataMember.Columns.Add("invoiceCountPPY", typeof(int));
            m_dataMember.Columns.Add("invoiceCountAY", typeof(int));
            m_dataMember.Columns.Add("currentBalance", typeof(decimal));
            m_dataMember.Columns.Add("isFirstPartyRow", typeof(bool));
            m_dataMember.Columns.Add("accountCode", typeof(string));
            m_dataMember.Columns.Add("accountName", typeof(string));
            m_dataMember.Columns.Add("currencyCode", typeof(string));
            m_dataMember.Columns.Add("amountCY", typeof(decimal));
            m_dataMember.Columns.Add("amountPY", typeof(decimal));
            m_dataMember.Columns.Add("amountPPY", typeof(decimal));
            m_dataMember.Columns.Add("amountAY", typeof(decimal));
            m_dataMember.Columns.Add("amountFCCY", typeof(decimal));
            m_dataMember.Columns.Add("amountFCPY", typeof(decimal));
            m_dataMember.Columns.Add("amountFCPPY", typeof(decimal));
            m_dataMember.Columns.Add("amountFCAY", typeof(decimal));
            m_dataMember.Columns.Add("amountFirstPeriod", typeof(decimal));
            m_dataMember.Columns.Add("amountSecondPeriod", typeof(decimal));
            m_dataMember.Columns.Add("amountThirdPeriod", typeof(decimal));
            m_dataMember.Columns.Add("amountFCFirstPeriod", typeof(decimal));
            m_dataMember.Columns.Add("amountFCSecondPeriod", typeof(decimal));
            m_dataMember.Columns.Add("amountFCThirdPeriod", typeof(decimal));

            // Calculate CY, PY and PPY dates.
            DateTime cyDateFrom = DateTime.Now, cyDateUntil = DateTime.Now;
            // cyDateFrom and cyDateUntil become the bounds of the current fiscal year, which
            // define the CY columns and the upper date limit of every later query.
            errCode = SQLTransaction.GetDates(TZ_CI, ref cyDateFrom, ref cyDateUntil, TZ_CI.FiscalYearID);
            if (errCode != TzCommandError.NoError) return errCode;

            DataTable fyDates = null;
            dbManager.Table = TzTable.Kernel_FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
            // Years starting on or before the current year's start, newest first. Row 0 is the
            // current year, row 1 the previous one (PY) and row 2 the one before (PPY).
            dbManager.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.LE, cyDateFrom.Date, true);
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom, SortOrder.Desc);
            errCode = dbManager.dbSelect(out fyDates);
            if (errCode != TzCommandError.NoError) return errCode;

            // Reads the three comparison periods. This needs the filter row created by
            // CreateFilter or GetFilter.
            DateTime fyDateFrom1 = (DateTime)(m_reportFilter.Rows[0]["dateFrom1"]);
            DateTime fyDateUntil1 = (DateTime)(m_reportFilter.Rows[0]["dateUntil1"]);
            DateTime fyDateFrom2 = (DateTime)(m_reportFilter.Rows[0]["dateFrom2"]);
            DateTime fyDateUntil2 = (DateTime)(m_reportFilter.Rows[0]["dateUntil2"]);
            DateTime fyDateFrom3 = (DateTime)(m_reportFilter.Rows[0]["dateFrom3"]);
            DateTime fyDateUntil3 = (DateTime)(m_reportFilter.Rows[0]["dateUntil3"]);
            DateTime pyDateFrom = DateTime.MinValue, pyDateUntil = DateTime.MinValue;
            DateTime ppyDateFrom = DateTime.MinValue, ppyDateUntil = DateTime.MinValue;
            // With at least three years, PY and PPY are full years. With two, PPY has no start and
            // ends at PY's start, so it covers everything up to PY. With one, PY has no start and
            // ends at the CY start, and PPY stays fully unset, so it never matches.
            if (fyDates.Rows.Count > 1)
            {
                pyDateFrom = (DateTime)fyDates.Rows[1]["dateFrom"];
                pyDateUntil = (DateTime)fyDates.Rows[1]["dateUntil"];
                if (fyDates.Rows.Count > 2)
                {
                    ppyDateFrom = (DateTime)fyDates.Rows[2]["dateFrom"];
                    ppyDateUntil = (DateTime)fyDates.Rows[2]["dateUntil"];
                }
                else
                {
                    ppyDateUntil = (DateTime)fyDates.Rows[1]["dateFrom"];
                }
            }
            else
            {
                pyDateUntil = cyDateFrom;
            }

            // Get turnover
            List<int> partyFIDs = new List<int>();
            // The party IDs are passed through GetInteravls and GetCriteria to build a single
            // criterion on the invoice party.
            foreach (int i in SQLTransaction.TableColumnToArray(m_dataMember, "partyID")) partyFIDs.Add(i);
            List<int[]> parties = GetInteravls(partyFIDs);

            DataTable dvInvoice = null;
            dbManager.Table = TzTable.Invoice_Invoice;
            // Datum, Partei und Betrag stehen in diesem Schema an der Rechnung, ihr Saldo (customBalance) bis zum Stichtag
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzInvoiceFilter.Date | TzInvoiceFilter.PartyFID | TzInvoiceFilter.TotalAmount;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzInvoiceFrnFilter.customBalance;

            // Without any party the criterion is PartyFID = -1 instead of a list built from an
            // empty set.
            if (m_dataMember.Rows.Count > 0)
                dbManager.Criteria.Add(new TzCriteriaItem(GetCriteria(TzAttributProvider.GetFullName(TzInvoiceFilter.PartyFID), parties)));
            else
                dbManager.Criteria.Add(TzInvoiceFilter.PartyFID, TzSQLOperator.EQ, -1, true);
            if (PersonRole != TzPersonRole.None) dbManager.Criteria.Add(TzInvoiceFilter.InvoiceType, TzSQLOperator.EQ, (int)PersonRole, true);
            // Invoices have no lower date bound, so the AY ("all years") totals include every
            // invoice up to the end of the current year.
            dbManager.Criteria.Add(TzInvoiceFilter.Date, TzSQLOperator.LE, cyDateUntil.Date, true);
            // Belege (Quittungen) neben den Rechnungen kennt dieses Schema nicht
            dbManager.SetParam(TzFieldParam.DateParam, cyDateUntil.Date);
            errCode = dbManager.dbSelect(out dvInvoice);
            if (errCode != TzCommandError.NoError) return errCode;

            DataTable dtPosting = null;
            DataTable dtAccount = null;
            DataTable currency = null;

            bool withDetails = false;
            // withDetails is read only when at least one period bound is set; with all periods
            // unset it stays false.
            if (fyDateFrom1.Date != DateTime.MinValue.Date ||
                fyDateUntil1.Date != DateTime.MinValue.Date ||
                fyDateFrom2.Date != DateTime.MinValue.Date ||
                fyDateUntil2.Date != DateTime.MinValue.Date ||
                fyDateFrom3.Date != DateTime.MinValue.Date ||
                fyDateUntil3.Date != DateTime.MinValue.Date)
            {
                withDetails = (bool)m_reportFilter.Rows[0]["withDetails"];
            }

            // Get account recap
            dbManager.Table = (TzTable.Invoice_Voucher);
            dbManager.SelFlt = dbManager.SelFlt.All;
            // Konto und MWST-Konto sind Spalten der Buchung (SelFlt.All); Datum und Partei der Rechnung
            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.DatePost | TzPostingFrnFilter.InvoiceDate | TzPostingFrnFilter.PartyFID;

            // die Gegenbuchungen der Rechnung (Ertrag bzw. Aufwand mit ihrer MWST): beim Debitor im Haben, beim Kreditor im Soll
            dbManager.Criteria.Add(TzPostingFilter.IsDebit, TzSQLOperator.EQ, PersonRole == TzPersonRole.Credit, true);

            // Restricts postings to the same parties as the invoice query, with the same -1
            // fallback.
            if (m_dataMember.Rows.Count > 0)
                dbManager.Criteria.Add(new TzCriteriaItem(GetCriteria(TzAttributProvider.GetFullName(TzPostingFrnFilter.PartyFID), parties)));
            else
                dbManager.Criteria.Add(TzPostingFrnFilter.PartyFID, TzSQLOperator.EQ, -1, true);
            if (PersonRole != TzPersonRole.None)
            {
                // die Rolle der Partei an der Rechnung
                dbManager.Criteria.Add(TzPostingFrnFilter.PersonTypeFID, TzSQLOperator.EQ, (int)PersonRole, true);
            }
            // Postings are limited by posting date to the end of the current year. The period
            // groups below narrow this further.
            dbManager.Criteria.Add(TzPostingFrnFilter.DatePost, TzSQLOperator.LE, cyDateUntil.Date, true);
            dbManager.Criteria.Add(TzPostingFrnFilter.TransactionType, TzSQLOperator.EQ, 3, true);
            // ohne Kostenstellenzeilen (Typ 8)
            dbManager.Criteria.Add(TzPostingFilter.PostingTypeFID, TzSQLOperator.NE, 8, true);
            // Runs when any period bound is set. The posting dates are then limited to the union
            // of the set periods, wrapped in a group so the ORs don't escape the outer criteria.
            if (!(fyDateFrom1.Date == DateTime.MinValue.Date &&
            fyDateUntil1.Date == DateTime.MinValue.Date &&
            fyDateFrom2.Date == DateTime.MinValue.Date &&
            fyDateUntil2.Date == DateTime.MinValue.Date &&
            fyDateFrom3.Date == DateTime.MinValue.Date &&
            fyDateUntil3.Date == DateTime.MinValue.Date))
            {
                dbManager.Criteria.BeginGroup();
                TzSQLGroupOperator gop = TzSQLGroupOperator.AND;
                // Each call returns OR after it adds a range and AND when it adds nothing, and
                // that value becomes the operator in front of the next range. Example: with
                // periods 1 and 2 set, the group is (range 1) OR (range 2).
                gop = AddDatesCriteria(dbManager, gop, fyDateFrom1, fyDateUntil1);
                gop = AddDatesCriteria(dbManager, gop, fyDateFrom2, fyDateUntil2);
                gop = AddDatesCriteria(dbManager, gop, fyDateFrom3, fyDateUntil3);
                dbManager.Criteria.EndGroup();
            }
            // reine MWST-Buchungen gibt es in diesem Schema nicht: die MWST steht an der Zeile (vatAmount, vatAccountFID)
            dbManager.AddOrder(TzPostingFrnFilter.PartyFID);
            dbManager.AddOrder(TzPostingFilter.TransactionFID);
            dbManager.AddOrder(TzPostingFilter.PostingFID);
            errCode = dbManager.dbSelect(out dtPosting);
            if (errCode != TzCommandError.NoError) return errCode;

            // All accounts sorted by code. This order sets both the sequence of a party's detail
            // rows and the order of the recap rows.
            dbManager.Table = (TzTable.Account_Account);
            // der Mandant ist in diesem Schema keine Spalte des Kontos
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.AccountID;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.Name | TzAccountFrnFilter.CurrencyCode;
            dbManager.Order.Add(TzAccountFrnFilter.Code);
            errCode = dbManager.dbSelect(out dtAccount);
            if (errCode != TzCommandError.NoError) return errCode;

            dbManager.Table = TzTable.Kernel_Client;
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.DefCurrencyFID;
            dbManager.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
            errCode = dbManager.dbSelect(out currency);
            if (errCode != TzCommandError.NoError) return errCode;

            bool turnoverIncludeVAT = (bool)m_reportFilter.Rows[0]["turnoverIncludeVAT"];
            // When includeZeroTurnoverParties is true, every selected party is processed and kept,
            // even one with no invoices.
            bool skipVoidParties = (bool)m_reportFilter.Rows[0]["includeZeroTurnoverParties"];
            // Clone copies only the schema, so newDataMember starts empty but with all computed
            // columns.
            DataTable newDataMember = m_dataMember.Clone();
            // dic maps party ID to account ID to that party's posting rows. invoicesByAccountFID
            // maps account ID to posting rows across all parties and feeds the recap.
            Dictionary<int, Dictionary<int, List<DataRow>>> dic = new Dictionary<int, Dictionary<int, List<DataRow>>>();
            Dictionary<int, List<DataRow>> invoicesByAccountFID = new Dictionary<int, List<DataRow>>();

            #region fill accountID list of each party
            // Each posting is filed under its account. With turnoverIncludeVAT it is also filed
            // under its VAT account. Later loops take the VAT amount when the posting's
            // vatAccountFID equals the account being processed.
            foreach (DataRow d in dtPosting.Rows)
            {
                int partyFID = (int)d["partyFID"];
                int accountFID = (int)d["accountFID"];
                if (!dic.ContainsKey(partyFID)) dic.Add(partyFID, new Dictionary<int, List<DataRow>>());
                if (!dic[partyFID].ContainsKey(accountFID)) dic[partyFID].Add(accountFID, new List<DataRow>());
                dic[partyFID][accountFID].Add(d);

                // Add invoice to account's list
                if (!invoicesByAccountFID.ContainsKey(accountFID)) invoicesByAccountFID.Add(accountFID, new List<DataRow>());
                invoicesByAccountFID[accountFID].Add(d);

                if (turnoverIncludeVAT)
                {
                    int vatAccountFID = (int)d["vatAccountFID"];
                    if (!dic[partyFID].ContainsKey(vatAccountFID)) dic[partyFID].Add(vatAccountFID, new List<DataRow>());
                    dic[partyFID][vatAccountFID].Add(d);

                    // Add invoice to account's list
                    if (!invoicesByAccountFID.ContainsKey(vatAccountFID)) invoicesByAccountFID.Add(vatAccountFID, new List<DataRow>());
                    invoicesByAccountFID[vatAccountFID].Add(d);
                }
            }
            #endregion

            foreach (DataRow dr in m_dataMember.Rows)
            {
                // Collects this party's invoices with a DataTable.Select filter on the party ID.
                DataRow[] invoices = dvInvoice.Select("partyFID = " + dr["partyID"].ToString());
                if (skipVoidParties || invoices.Length > 0)
                {
                    // Stays true unless at least one invoice falls in period 1, 2, 3 or the
                    // current year. Invoices only in PY, PPY or older years leave it true.
                    bool allInvoiceReportedOutSideOfParametricPriod = true;
                    // Every computed column is set to zero before the sums, because the casts in
                    // the additions would fail on DBNull.
                    dr["turnoverFirstPeriod"] = 0;
                    dr["turnoverSecondPeriod"] = 0;
                    dr["turnoverThirdPeriod"] = 0;
                    dr["invoiceCountFirstPeriod"] = 0;
                    dr["invoiceCountSecondPeriod"] = 0;
                    dr["invoiceCountThirdPeriod"] = 0;
                    dr["turnoverCY"] = 0;
                    dr["turnoverPY"] = 0;
                    dr["turnoverPPY"] = 0;
                    dr["turnoverAY"] = 0;
                    dr["invoiceCountCY"] = 0;
                    dr["invoiceCountPY"] = 0;
                    dr["invoiceCountPPY"] = 0;
                    dr["invoiceCountAY"] = 0;
                    dr["currentBalance"] = 0;

                    dr["accountCode"] = string.Empty;
                    dr["accountName"] = string.Empty;
                    dr["currencyCode"] = string.Empty;
                    dr["amountCY"] = 0;
                    dr["amountPY"] = 0;
                    dr["amountPPY"] = 0;
                    dr["amountAY"] = 0;
                    dr["amountFCCY"] = 0;
                    dr["amountFCPY"] = 0;
                    dr["amountFCPPY"] = 0;
                    dr["amountFCAY"] = 0;
                    dr["amountFirstPeriod"] = 0;
                    dr["amountSecondPeriod"] = 0;
                    dr["amountThirdPeriod"] = 0;
                    dr["amountFCFirstPeriod"] = 0;
                    dr["amountFCSecondPeriod"] = 0;
                    dr["amountFCThirdPeriod"] = 0;
                    foreach (DataRow d in invoices)
                    {
                        // The three periods are checked independently, so an invoice in
                        // overlapping periods counts in each. A negative total lowers the count.
                        // Example: invoices of 100 and -30 in period 1 give turnover 70 and count
                        // 0 (+1 then -1).
                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom1, fyDateUntil1))
                        {
                            allInvoiceReportedOutSideOfParametricPriod = false;
                            dr["turnoverFirstPeriod"] = (decimal)dr["turnoverFirstPeriod"] + (decimal)d["totalAmount"];
                            if ((decimal)d["totalAmount"] >= 0) dr["invoiceCountFirstPeriod"] = (int)dr["invoiceCountFirstPeriod"] + 1;
                            else dr["invoiceCountFirstPeriod"] = (int)dr["invoiceCountFirstPeriod"] - 1;
                        }
                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom2, fyDateUntil2))
                        {
                            allInvoiceReportedOutSideOfParametricPriod = false;
                            dr["turnoverSecondPeriod"] = (decimal)dr["turnoverSecondPeriod"] + (decimal)d["totalAmount"];
                            if ((decimal)d["totalAmount"] >= 0) dr["invoiceCountSecondPeriod"] = (int)dr["invoiceCountSecondPeriod"] + 1;
                            else dr["invoiceCountSecondPeriod"] = (int)dr["invoiceCountSecondPeriod"] - 1;
                        }
                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom3, fyDateUntil3))
                        {
                            allInvoiceReportedOutSideOfParametricPriod = false;
                            dr["turnoverThirdPeriod"] = (decimal)dr["turnoverThirdPeriod"] + (decimal)d["totalAmount"];
                            if ((decimal)d["totalAmount"] >= 0) dr["invoiceCountThirdPeriod"] = (int)dr["invoiceCountThirdPeriod"] + 1;
                            else dr["invoiceCountThirdPeriod"] = (int)dr["invoiceCountThirdPeriod"] - 1;
                        }
                        // CY, PY and PPY form an else-if chain, so each invoice counts in at most
                        // one of them, and CY wins on a shared boundary date. These counts rise by
                        // one whatever the sign.
                        if (EvaluateDate((DateTime)d["invoiceDate"], cyDateFrom, cyDateUntil))
                        {
                            allInvoiceReportedOutSideOfParametricPriod = false;
                            dr["turnoverCY"] = (decimal)dr["turnoverCY"] + (decimal)d["totalAmount"];
                            dr["invoiceCountCY"] = (int)dr["invoiceCountCY"] + 1;
                        }
                        else if (EvaluateDate((DateTime)d["invoiceDate"], pyDateFrom, pyDateUntil))
                        {
                            dr["turnoverPY"] = (decimal)dr["turnoverPY"] + (decimal)d["totalAmount"];
                            dr["invoiceCountPY"] = (int)dr["invoiceCountPY"] + 1;
                        }
                        else if (EvaluateDate((DateTime)d["invoiceDate"], ppyDateFrom, ppyDateUntil))
                        {
                            dr["turnoverPPY"] = (decimal)dr["turnoverPPY"] + (decimal)d["totalAmount"];
                            dr["invoiceCountPPY"] = (int)dr["invoiceCountPPY"] + 1;
                        }
                        // Every selected invoice goes into the AY totals. The balance is the sum
                        // of the invoices' customBalance values.
                        dr["turnoverAY"] = (decimal)dr["turnoverAY"] + (decimal)d["totalAmount"];
                        dr["invoiceCountAY"] = (int)dr["invoiceCountAY"] + 1;
                        dr["currentBalance"] = (decimal)dr["currentBalance"] + (decimal)d["customBalance"];
                    }

                    // Check if 0 remove on not
                    if (!skipVoidParties && allInvoiceReportedOutSideOfParametricPriod) continue;

                    // ImportRow copies the party row with its turnover values. That copy is the
                    // party's first output row, and later account amounts are written to it, not
                    // to dr.
                    newDataMember.ImportRow(dr);
                    DataRow refInvoicingRow = newDataMember.Rows[newDataMember.Rows.Count - 1];
                    refInvoicingRow["isFirstPartyRow"] = true;

                    // Accounts are visited in code order. The first account with postings for this
                    // party uses the first row. With withDetails each further account gets its own
                    // copied row; without it, all accounts add into the first row.
                    bool isFirstRow = true;
                    int currentPartyFID = (int)dr["partyID"];
                    if (dic.ContainsKey(currentPartyFID))
                    {
                        foreach (DataRow item in dtAccount.Rows)
                        {
                            int accountFID = (int)item["accountID"];
                            if (dic[currentPartyFID].ContainsKey(accountFID))
                            {
                                DataRow currentInvoicingRow = null;
                                if (dic.ContainsKey((int)dr["partyID"]))
                                {
                                    foreach (DataRow d in dic[currentPartyFID][accountFID])
                                    {
                                        // A row is chosen only at the first posting of each
                                        // account, and the account's remaining postings add into
                                        // the same row.
                                        if (currentInvoicingRow == null)
                                        {
                                            if (isFirstRow)
                                            {
                                                isFirstRow = false;
                                                currentInvoicingRow = refInvoicingRow;

                                                currentInvoicingRow["amountFirstPeriod"] = 0;
                                                currentInvoicingRow["amountSecondPeriod"] = 0;
                                                currentInvoicingRow["amountThirdPeriod"] = 0;
                                                currentInvoicingRow["amountFCFirstPeriod"] = 0;
                                                currentInvoicingRow["amountFCSecondPeriod"] = 0;
                                                currentInvoicingRow["amountFCThirdPeriod"] = 0;
                                                currentInvoicingRow["amountCY"] = 0;
                                                currentInvoicingRow["amountPY"] = 0;
                                                currentInvoicingRow["amountPPY"] = 0;
                                                currentInvoicingRow["amountAY"] = 0;
                                                currentInvoicingRow["amountFCCY"] = 0;
                                                currentInvoicingRow["amountFCPY"] = 0;
                                                currentInvoicingRow["amountFCPPY"] = 0;
                                                currentInvoicingRow["amountFCAY"] = 0;
                                            }
                                            else if (withDetails)
                                            {
                                                // Detail rows repeat the party's turnover and counts
                                                // from dr. Only isFirstPartyRow = false and their
                                                // own account amounts set them apart.
                                                newDataMember.ImportRow(dr);
                                                currentInvoicingRow = newDataMember.Rows[newDataMember.Rows.Count - 1];
                                                currentInvoicingRow["isFirstPartyRow"] = false;
                                                currentInvoicingRow["amountFirstPeriod"] = 0;
                                                currentInvoicingRow["amountSecondPeriod"] = 0;
                                                currentInvoicingRow["amountThirdPeriod"] = 0;
                                                currentInvoicingRow["amountFCFirstPeriod"] = 0;
                                                currentInvoicingRow["amountFCSecondPeriod"] = 0;
                                                currentInvoicingRow["amountFCThirdPeriod"] = 0;
                                                currentInvoicingRow["amountCY"] = 0;
                                                currentInvoicingRow["amountPY"] = 0;
                                                currentInvoicingRow["amountPPY"] = 0;
                                                currentInvoicingRow["amountAY"] = 0;
                                                currentInvoicingRow["amountFCCY"] = 0;
                                                currentInvoicingRow["amountFCPY"] = 0;
                                                currentInvoicingRow["amountFCPPY"] = 0;
                                                currentInvoicingRow["amountFCAY"] = 0;
                                            }
                                            else
                                            {
                                                // Without details the first row keeps collecting, so
                                                // its amounts are totals over all of the party's
                                                // accounts.
                                                currentInvoicingRow = refInvoicingRow;
                                            }

                                            // Account code, name and currency are filled only in
                                            // detail mode. Otherwise they keep the empty strings
                                            // from dr.
                                            if (withDetails)
                                            {
                                                currentInvoicingRow["accountCode"] = item["code"];
                                                currentInvoicingRow["accountName"] = item["name"];
                                                currentInvoicingRow["currencyCode"] = item["currencyCode"];
                                            }
                                        }

                                        // The posting's net amount is used unless this account is
                                        // the posting's VAT account. In that case only its VAT
                                        // share is added.
                                        decimal totalAmount = (decimal)d["amount"];
                                        decimal fctotalAmount = (decimal)d["fcAmount"];
                                        if ((int)d["vatAccountFID"] == (int)item["accountID"])
                                        {
                                            totalAmount = (decimal)d["vatAmount"];
                                            fctotalAmount = (decimal)d["vatFcAmount"];
                                        }
                                        // Example: for a Credit role, a debit posting of 50 adds
                                        // +50, while a credit posting of 50 would add -50. For
                                        // other roles the signs are the other way round.
                                        if (PersonRole == TzPersonRole.Credit)
                                        {
                                            if (!(bool)d["isDebit"])
                                            {
                                                totalAmount = -totalAmount;
                                                fctotalAmount = -fctotalAmount;
                                            }
                                        }
                                        else if ((bool)d["isDebit"])
                                        {
                                            totalAmount = -totalAmount;
                                            fctotalAmount = -fctotalAmount;
                                        }

                                        // Unlike the invoice turnover above, the CY, PY and PPY
                                        // checks here are separate ifs rather than an else-if
                                        // chain.
                                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom1, fyDateUntil1))
                                        {
                                            currentInvoicingRow["amountFirstPeriod"] = (decimal)currentInvoicingRow["amountFirstPeriod"] + totalAmount;
                                            currentInvoicingRow["amountFCFirstPeriod"] = (decimal)currentInvoicingRow["amountFCFirstPeriod"] + fctotalAmount;
                                        }
                                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom2, fyDateUntil2))
                                        {
                                            currentInvoicingRow["amountSecondPeriod"] = (decimal)currentInvoicingRow["amountSecondPeriod"] + totalAmount;
                                            currentInvoicingRow["amountFCSecondPeriod"] = (decimal)currentInvoicingRow["amountFCSecondPeriod"] + fctotalAmount;
                                        }
                                        if (EvaluateDate((DateTime)d["invoiceDate"], fyDateFrom3, fyDateUntil3))
                                        {
                                            currentInvoicingRow["amountThirdPeriod"] = (decimal)currentInvoicingRow["amountThirdPeriod"] + totalAmount;
                                            currentInvoicingRow["amountFCThirdPeriod"] = (decimal)currentInvoicingRow["amountFCThirdPeriod"] + fctotalAmount;
                                        }
                                        if (EvaluateDate((DateTime)d["invoiceDate"], cyDateFrom, cyDateUntil))
                                        {
                                            currentInvoicingRow["amountCY"] = (decimal)currentInvoicingRow["amountCY"] + totalAmount;
                                            currentInvoicingRow["amountFCCY"] = (decimal)currentInvoicingRow["amountFCCY"] + fctotalAmount;
                                        }
                                        if (EvaluateDate((DateTime)d["invoiceDate"], pyDateFrom, pyDateUntil))
                                        {
                                            currentInvoicingRow["amountPY"] = (decimal)currentInvoicingRow["amountPY"] + totalAmount;
                                            currentInvoicingRow["amountFCPY"] = (decimal)currentInvoicingRow["amountFCPY"] + fctotalAmount;
                                        }
                                        if (EvaluateDate((DateTime)d["invoiceDate"], ppyDateFrom, ppyDateUntil))
                                        {
                                            currentInvoicingRow["amountPPY"] = (decimal)currentInvoicingRow["amountPPY"] + totalAmount;
                                            currentInvoicingRow["amountFCPPY"] = (decimal)currentInvoicingRow["amountFCPPY"] + fctotalAmount;
                                        }
                                        currentInvoicingRow["amountAY"] = (decimal)currentInvoicingRow["amountAY"] + totalAmount;
                                        currentInvoicingRow["amountFCAY"] = (decimal)currentInvoicingRow["amountFCAY"] + fctotalAmount;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With orderByRevenue, all output rows, detail rows included, are copied in descending
            // turnoverCY order into a fresh clone.
            if ((bool)FilterRow["orderByRevenue"])
            {
                m_dataMember = newDataMember.Clone();
                foreach (DataRow dr in newDataMember.Select("", "turnoverCY DESC")) m_dataMember.ImportRow(dr);
            }
            else m_dataMember = newDataMember;

            // From here on the party key column is named partyRel, and partyID no longer exists in
            // m_dataMember.
            m_dataMember.Columns["partyID"].ColumnName = "partyRel";

            // The recap holds one row per account that has postings, summed over all parties for
            // the three comparison periods only.
            DataTable accountRecapTable = new DataTable("AccountRecap");
            accountRecapTable.Columns.Add("code", typeof(string));
            accountRecapTable.Columns.Add("name", typeof(string));
            accountRecapTable.Columns.Add("currencyCode", typeof(string));
            accountRecapTable.Columns.Add("amountFirstPeriod", typeof(decimal));
            accountRecapTable.Columns.Add("amountSecondPeriod", typeof(decimal));
            accountRecapTable.Columns.Add("amountThirdPeriod", typeof(decimal));
            accountRecapTable.Columns.Add("recapRel", typeof(int));

            // Output rows are numbered 1, 2, 3 and so on in their final order. Every recap row
            // gets recapRel 1, so the relation attaches the whole recap to the first output row.
            m_dataMember.Columns.Add("recapRel", typeof(int));
            int recapPartNumber = 0;
            foreach (DataRow dr in m_dataMember.Rows)
            {
                dr["recapRel"] = ++recapPartNumber;
            }

            foreach (DataRow d in dtAccount.Rows)
            {
                // A recap row is created for every account, but it is added to the table only when
                // the account has postings.
                DataRow accountRecapRow = accountRecapTable.NewRow();
                accountRecapRow["amountFirstPeriod"] = 0;
                accountRecapRow["amountSecondPeriod"] = 0;
                accountRecapRow["amountThirdPeriod"] = 0;

                accountRecapRow["code"] = d["code"];
                accountRecapRow["name"] = d["name"];
                accountRecapRow["currencyCode"] = d["currencyCode"];
                accountRecapRow["recapRel"] = 1;
                int codAcc = (int)d["accountID"];
                bool added = false;
                if (invoicesByAccountFID.ContainsKey(codAcc))
                {
                    foreach (DataRow dtRow in invoicesByAccountFID[codAcc])
                    {
                        if (!added)
                        {
                            accountRecapTable.Rows.Add(accountRecapRow);
                            added = true;
                        }

                        // Uses the same VAT-amount choice and sign rules as the per-party loop, so
                        // the recap and the party amounts agree in sign.
                        decimal tmpAmount = (decimal)dtRow["amount"];
                        decimal tmpFCAmount = (decimal)dtRow["fcAmount"];
                        if ((int)dtRow["vatAccountFID"] == (int)d["accountID"])
                        {
                            tmpAmount = (decimal)dtRow["vatAmount"];
                            tmpFCAmount = (decimal)dtRow["vatFcAmount"];
                        }
                        if (PersonRole == TzPersonRole.Credit)
                        {
                            if (!(bool)dtRow["isDebit"])
                            {
                                tmpAmount = -tmpAmount;
                                tmpFCAmount = -tmpFCAmount;
                            }
                        }
                        else if ((bool)dtRow["isDebit"])
                        {
                            tmpAmount = -tmpAmount;
                            tmpFCAmount = -tmpFCAmount;
                        }

                        if (EvaluateDate((DateTime)dtRow["invoiceDate"], fyDateFrom1, fyDateUntil1))
                            accountRecapRow["amountFirstPeriod"] = (decimal)accountRecapRow["amountFirstPeriod"] + tmpAmount;
                        
                        if (EvaluateDate((DateTime)dtRow["invoiceDate"], fyDateFrom2, fyDateUntil2))
                            accountRecapRow["amountSecondPeriod"] = (decimal)accountRecapRow["amountSecondPeriod"] + tmpAmount;
                        
                        if (EvaluateDate((DateTime)dtRow["invoiceDate"], fyDateFrom3, fyDateUntil3))
                            accountRecapRow["amountThirdPeriod"] = (decimal)accountRecapRow["amountThirdPeriod"] + tmpAmount;
                    }
                }
            }
            // Links the output rows to the recap rows through recapRel and publishes the recap as
            // an additional report table.
            AddRelation(m_dataMember.Columns["recapRel"], accountRecapTable.Columns["recapRel"]);
            TzReportBase.AddOutReportTable(TZ_CI, accountRecapTable);

            return errCode;
        }

        /// <summary>
        /// Adds one posting-date range as its own bracketed group, preceded by gop. A bound that is
        /// unset leaves that side open. Returns OR when a group was added and AND when both bounds
        /// are unset and nothing was added.
        /// </summary>
        private TzSQLGroupOperator AddDatesCriteria(TzDBManager dbm, TzSQLGroupOperator gop, DateTime dateFrom, DateTime dateUntil)
        {
            if ((dateFrom.Date != DateTime.MinValue.Date) || (dateUntil.Date != DateTime.MinValue.Date))
            {
                // The operator is set before the group opens, so it joins this range to whatever
                // came before inside the enclosing group.
                dbm.Criteria.GroupOperator(gop);
                dbm.Criteria.BeginGroup();
                if (dateFrom.Date != DateTime.MinValue.Date)
                {
                    dbm.Criteria.Add(TzPostingFrnFilter.DatePost, TzSQLOperator.GE,
                                        dateFrom.Date, true);
                    if (dateUntil != DateTime.MinValue.Date)
                        dbm.Criteria.Add(TzPostingFrnFilter.DatePost, TzSQLOperator.LE,
                                            dateUntil.Date, true);
                }
                else
                {
                    if (dateUntil.Date != DateTime.MinValue.Date)
                        dbm.Criteria.Add(TzPostingFrnFilter.DatePost, TzSQLOperator.LE,
                                            dateUntil.Date, true);
                }
                dbm.Criteria.EndGroup();
                return TzSQLGroupOperator.OR;
            }
            return TzSQLGroupOperator.AND;
        }

        /// <summary>
        /// Checks whether date lies in a period, comparing dates only with both ends inclusive.
        /// With both bounds unset nothing matches, and with one bound unset that side is open.
        /// Example: from unset, until set to the 10th: the 10th matches and the 11th does not.
        /// </summary>
        private bool EvaluateDate(DateTime date, DateTime dateFrom, DateTime dateUntil)
        {
            if (dateFrom.Date == DateTime.MinValue.Date && dateUntil.Date == DateTime.MinValue.Date) return false;
            if (dateFrom.Date == DateTime.MinValue.Date && dateUntil.Date != DateTime.MinValue.Date
                && date.Date <= dateUntil.Date) return true;
            if (dateFrom.Date != DateTime.MinValue.Date && dateUntil.Date != DateTime.MinValue.Date
                    && date.Date >= dateFrom.Date && date.Date <= dateUntil.Date) return true;
            if (dateUntil.Date == DateTime.MinValue.Date && dateFrom.Date != DateTime.MinValue.Date
                    && date.Date >= dateFrom.Date) return true;
            return false;
        }

        /// <summary>
        /// Completes a filter loaded by the base class. It adds flag columns that are missing,
        /// derives whether each period is fully set, and publishes the fiscal-year range as an
        /// extra filter table.
        /// </summary>
        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError errCode = base.GetFilter(TZ_CI, dtFilter);

            if (errCode != TzCommandError.NoError) return errCode;

            // GetDataMember reads these two flags directly, so a filter table without them gets
            // them here, with false.
            if (!m_reportFilter.Columns.Contains("turnoverIncludeVAT"))
            {
                m_reportFilter.Columns.Add("turnoverIncludeVAT", typeof(bool));
                m_reportFilter.Rows[0]["turnoverIncludeVAT"] = false;
            }
            if (!m_reportFilter.Columns.Contains("includeZeroTurnoverParties"))
            {
                m_reportFilter.Columns.Add("includeZeroTurnoverParties", typeof(bool));
                m_reportFilter.Rows[0]["includeZeroTurnoverParties"] = false;
            }

            TzDataTable fiscalYears = null;
            TzDBManager dbManager = new TzDBManager(TZ_CI)
            {
                Table = (TzTable.Kernel_FiscalYear)
            };
            // Reads the client's fiscal years in ascending start order, as CreateFilter does.
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom);
            errCode = dbManager.dbSelect(out fiscalYears);
            if (errCode != TzCommandError.NoError) return errCode; // Error cannot select

            // The range runs from the first fiscal year's start to the current year's end. With no
            // years it stays MinValue to MaxValue, and if the current year is not found the end
            // stays MaxValue.
            DateTime minFiscalYearDate = DateTime.MinValue;
            DateTime maxFiscalYearDate = DateTime.MaxValue;
            foreach (TzDataRow d in fiscalYears.Rows)
            {
                // Only the first row sets the start, because minFiscalYearDate is no longer
                // MinValue after that.
                if (minFiscalYearDate == DateTime.MinValue) minFiscalYearDate = d[TzFiscalYearFilter.DateFrom].DateValue;
                if (d[TzFiscalYearFilter.FiscalYearID].IntValue == TZ_CI.FiscalYearID)
                {
                    maxFiscalYearDate = d[TzFiscalYearFilter.DateUntil].DateValue;
                    break;
                }
            }

            // A single-row table carrying the date range, published with the filter tables.
            DataTable fiscalYear = new DataTable("FiscalYearRange");
            fiscalYear.Columns.Add("dateFrom", typeof(DateTime));
            fiscalYear.Columns.Add("dateUntil", typeof(DateTime));
            fiscalYear.Rows.Add(fiscalYear.NewRow());
            fiscalYear.Rows[0]["dateFrom"] = minFiscalYearDate;
            fiscalYear.Rows[0]["dateUntil"] = maxFiscalYearDate;

            if (!m_reportFilter.Columns.Contains("isFirstPeriodSelected"))
                m_reportFilter.Columns.Add("isFirstPeriodSelected", typeof(bool));
            if (!m_reportFilter.Columns.Contains("isSecondPeriodSelected"))
                m_reportFilter.Columns.Add("isSecondPeriodSelected", typeof(bool));
            if (!m_reportFilter.Columns.Contains("isThirdPeriodSelected"))
                m_reportFilter.Columns.Add("isThirdPeriodSelected", typeof(bool));
            // A period counts as selected only when both bounds are set, although EvaluateDate and
            // AddDatesCriteria also accept a period with only one bound.
            m_reportFilter.Rows[0]["isFirstPeriodSelected"] = ((DateTime)m_reportFilter.Rows[0]["dateFrom1"]).Date != DateTime.MinValue.Date &&
                                                                ((DateTime)m_reportFilter.Rows[0]["dateUntil1"]).Date != DateTime.MinValue.Date;
            m_reportFilter.Rows[0]["isSecondPeriodSelected"] = ((DateTime)m_reportFilter.Rows[0]["dateFrom2"]).Date != DateTime.MinValue.Date &&
                                                                ((DateTime)m_reportFilter.Rows[0]["dateUntil2"]).Date != DateTime.MinValue.Date;
            m_reportFilter.Rows[0]["isThirdPeriodSelected"] = ((DateTime)m_reportFilter.Rows[0]["dateFrom3"]).Date != DateTime.MinValue.Date &&
                                                                ((DateTime)m_reportFilter.Rows[0]["dateUntil3"]).Date != DateTime.MinValue.Date;
            
            TzReportBase.AddOutReportFilterTable(TZ_CI, fiscalYear);

            return errCode;
        }
    }
}
