/*
 * Builds the data for a VAT control report by comparing booked VAT against VAT recalculated from
 * net amounts. The filter holds a date range and a details flag. GetDataMemberNewApproach reads
 * the client's payment setting and VAT codes, runs a VatControlReportCalculator over that range,
 * and writes one summary row per VAT code and account/rate group into m_dataMember. When details
 * are on, single postings fill a second table that is linked to the summary rows through two
 * relations. The dates are read from the first row of m_reportFilter, so CreateFilter or GetFilter
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Action.Reports.VAT;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex
{
    internal partial class TzVATControlReport : TzGLReport
    {
        internal override TzReportType Type => TzReportType.VATControlReport;

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            // Base filter setup runs first, and its error is returned unchanged so no report
            // columns are added on failure.
            TzCommandError Error = base.CreateFilter(TZ_CI);
            if (Error != TzCommandError.cmdError_None) return Error;

            //-setfilter dates by default with current date
            DateTime dateFrom = DateTime.Now;
            // Both dates start as the current time and are passed by ref, so GetDates can replace
            // them before they are stored below.
            DateTime dateUntil = DateTime.Now;
            Error = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (Error != TzCommandError.cmdError_None) return Error;
            m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
            m_reportFilter.Columns.Add("withDetails", typeof(bool));

            //-set dates
            System.Data.DataRow dr = m_reportFilter.Rows[0];
            dr["dateFrom"] = dateFrom;
            dr["dateUntil"] = dateUntil;
            // Details are off by default, so only summary rows are produced unless the caller sets
            // this flag.
            dr["withDetails"] = false;

            return TzCommandError.cmdError_None;
        }

        internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
        {
            TzCommandError Error = base.GetFilter(TZ_CI, dtFilter);
            if (Error != TzCommandError.cmdError_None) return Error;
            // A filter loaded through the base may lack this column; adding it keeps the read by
            // name from throwing, and the new DBNull value is later treated as false.
            if(!m_reportFilter.Columns.Contains("withDetails")) m_reportFilter.Columns.Add("withDetails", typeof(bool));
            return Error;
        }
        /// <summary>
        /// Builds the data member only through the calculator-based path below.
        /// </summary>
        internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {

            // der ältere Weg (im Debug-Modus des Clients) liest Buchungsspalten eines anderen Schemas; er steht in
            // TzVATControlReport.OldApproach.cs und ist nicht im Build
            //if (TZ_CI.IsDebug)
            //    return GetDataMemberOldApproach(TZ_CI);

            return GetDataMemberNewApproach(TZ_CI);
        }
        internal TzCommandError GetDataMemberNewApproach(TzNetClient TZ_CI)
        {
            // Starts as invalid but is overwritten by each dbSelect result before it is checked.
            TzCommandError Error = TzCommandError.cmdError_Invalid;
            // One manager serves the client query, the VAT query and the period finder; each query
            // sets Table and the filters again before dbSelect.
            TzDBManager db = new TzDBManager(TZ_CI, false);
            TzDataTable data = null;

            //read client's settings
            db.Table = TzTable.Client;
            db.SelFlt = db.SelFlt.Empty | TzClientFilter.vatNonStopPayment;
            db.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            Error = db.dbSelect(out data);
            if (Error != TzCommandError.cmdError_None) return Error;
            // Assumes the client row exists. The flag decides both the extra invoice columns and
            // which posting source feeds the calculator.
            Boolean vatNonStopPayment = data.Rows[0][TzClientFilter.vatNonStopPayment].BooleanValue;

            //read vats
            TzDataTable dataVats = null;
            db.Table = TzTable.Vat;
            db.SelFlt = db.SelFlt.Empty | TzVATFilter.ID | TzVATFilter.code;
            // clientFID ist eine Spalte der Tabelle VAT selbst (Kriterium unten), kein verknüpfter Wert
            db.FrnFlt = db.FrnFlt.Empty | TzVATFrnFilter.isInputTax | TzVATFrnFilter.rate | TzVATFrnFilter.quote;
            db.Criteria.Add(TzVATFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            // Only VAT codes of this client in its current VAT period are read, ordered by code,
            // so the vats list follows code order.
            db.Criteria.Add(TzVATFrnFilter.periodFID, TzSQLOperator.EqualTo, TZ_CI.VatPeriodID);
            db.Order.Add(TzVATFilter.code);
            Error = db.dbSelect(out dataVats);
            if (Error != TzCommandError.cmdError_None) return Error;
            // Each Vat is built from the returned id column and the trimmed code.
            var vats = dataVats.Rows.Select(dr => new Vat(dr["vatID"].IntValue, dr["code"].StringTrimValue)).ToList();
            
            DateTime dateFrom = (DateTime)m_reportFilter.Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)m_reportFilter.Rows[0]["dateUntil"];
            // A DBNull flag counts as false, so details appear only when the flag is explicitly
            // true.
            Boolean withDetails = !Convert.IsDBNull(m_reportFilter.Rows[0]["withDetails"]) && (Boolean)m_reportFilter.Rows[0]["withDetails"];

            //I) create VatControl report datamember
            m_dataMember = new DataTable("VATControl");
            m_dataMember.Columns.Add("accountCode", typeof(string));
            m_dataMember.Columns.Add("accountName", typeof(string));
            m_dataMember.Columns.Add("vatRel", typeof(int));
            m_dataMember.Columns.Add("accountRel", typeof(int));
            m_dataMember.Columns.Add("vatCode", typeof(string));
            m_dataMember.Columns.Add("vatPercent", typeof(decimal));
            m_dataMember.Columns.Add("vatQuote", typeof(decimal));
            m_dataMember.Columns.Add("amount", typeof(decimal));
            m_dataMember.Columns.Add("vatAmount", typeof(decimal));
            m_dataMember.Columns.Add("currencyCode", typeof(string));
            m_dataMember.Columns.Add("exchangeRate", typeof(decimal));
            m_dataMember.Columns.Add("vatCalculatedAmount", typeof(decimal));
            m_dataMember.Columns.Add("difference", typeof(decimal));
            m_dataMember.Columns.Add("fcAmount", typeof(decimal));
            m_dataMember.Columns.Add("vatFcAmount", typeof(decimal));
            m_dataMember.Columns.Add("vatCalculatedFcAmount", typeof(decimal));
            m_dataMember.Columns.Add("fcDifference", typeof(decimal));
            m_dataMember.Columns.Add("isInputTax", typeof(Boolean));

            //II) finder
            //--------------------------------------------------
            // die Spalten der Detailtabelle (unten gefüllt) in diesem Schema: die Buchung führt einen MWST-Code mit Satz, Anteil,
            // Netto- und Steuerbetrag (im anderen Schema MWST vor und nach der Buchung, preVat*/postVat*)
            TzFilter postingSelFilter = TzFilter.EmptyFilter |
                TzPostingFilter.accountFID |
                TzPostingFilter.vatFID |
                TzPostingFilter.text |
                TzPostingFilter.amount | TzPostingFilter.vatAmount |
                TzPostingFilter.fcAmount | TzPostingFilter.vatFcAmount |
                TzPostingFilter.vatPercent | TzPostingFilter.vatQuote |
                TzPostingFilter.invoiceFID |
                TzPostingFilter.isDebit |
                TzPostingFilter.exchangeRate;
            // Foreign columns add account, VAT, document, currency, invoice and party data to each
            // detail row.
            TzFilter postingFrnFilter = TzFilter.EmptyFilter |
                TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName |
                TzPostingFrnFilter.vatCode |
                TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate |
                TzPostingFrnFilter.currencyCode |
                TzPostingFrnFilter.invoiceNum | TzPostingFrnFilter.freeInvoiceNum |
                TzPostingFrnFilter.partyNum | TzPostingFrnFilter.freePartyNum |
                TzPostingFrnFilter.personRoleFID |
                TzPostingFrnFilter.currencyFID;
            // Invoice balance and amount columns are added only for clients with non-stop VAT
            // payment.
            if (vatNonStopPayment)
            {
                // Zahldaten der Buchung und der Rechnung (postingPayDate, invoicePayed, invoicePayDate) hat dieses Schema nicht
                postingFrnFilter |= TzPostingFrnFilter.invoicePeriodBalance | TzPostingFrnFilter.invoiceAmount;
            }

            TzDataRow drPosting = new TzDataRow(TzTable.Posting);
            // The detail table takes its schema from the chosen posting columns; the two extra
            // columns hold recalculated VAT in local and foreign currency.
            DataTable dtPosting = drPosting.CreateTableSchema(TzFilter.EmptyFilter | postingSelFilter | postingFrnFilter);
            dtPosting.Columns.Add("vatAmountCalculated", typeof(decimal));
            dtPosting.Columns.Add("postVatFcCalculated", typeof(decimal));

            var postingFinder = new PostingFinder(TZ_CI);
            // The period collection is shared by the calculator and, for non-stop payment, by the
            // payment-based posting source.
            var vatPeriods = new VatPeriodsCollection(new VatPeriodsFinder(db, TZ_CI.ClientID));
            // Without non-stop payment, postings come straight from the finder. With it, the
            // payment-based source also receives the VAT periods.
            IVatPostingSource postingSource = !vatNonStopPayment
                ? (IVatPostingSource)new VatPostingSource(postingFinder)
                : new VatPaymentBasedPostingSource(postingFinder, vatPeriods);

            var vatControl = new VatControlReportCalculator(vatPeriods, postingSource);
            VatControlReport report = vatControl.Calculate(vats, new DateRange(dateFrom, dateUntil));

            int currentVirtualId = 1;
            Dictionary<string, int> virtualIdDictionary = new Dictionary<string, int>();
            // Gives each distinct account, VAT, rate and quote combination a number starting at 1.
            // For example, account 12, VAT 3, rate 7.7 and quote 100 give key "12_3_7.7_100" and
            // id 1. A later posting with the same four values gets 1 again, while a different rate
            // gets 2. Summary and detail loops share the dictionary, so matching rows get equal
            // ids.
            int getVirtualId(Account account, Vat vat, Rate rate)
            {
                string virtualId = $"{account.Id}_{vat.Id}_{rate.Value}_{rate.Quote}";
                if (!virtualIdDictionary.TryGetValue(virtualId, out int vid))
                {
                    vid = currentVirtualId++;
                    virtualIdDictionary.Add(virtualId, vid);
                }

                return vid;
            }

            foreach (var vatAmountDetails in report.VatAmountDetails)
            {
                foreach (var accountAmount in vatAmountDetails.AccountAmounts)
                {
                    // The row is added first and filled afterwards; this order has no effect on
                    // the values.
                    DataRow dmRow = m_dataMember.NewRow();
                    m_dataMember.Rows.Add(dmRow);
                    dmRow["accountCode"] = accountAmount.Account.Code;
                    dmRow["accountName"] = accountAmount.Account.Name;
                    dmRow["vatRel"] = vatAmountDetails.Vat.Id;
                    dmRow["accountRel"] = getVirtualId(accountAmount.Account, vatAmountDetails.Vat, accountAmount.Amount.Rate);
                    dmRow["vatCode"] = vatAmountDetails.Vat.Code;
                    dmRow["vatPercent"] = accountAmount.Amount.Rate.Value;
                    dmRow["vatQuote"] = accountAmount.Amount.Rate.Quote;
                    dmRow["currencyCode"] = accountAmount.Currency.Code;
                    dmRow["exchangeRate"] = accountAmount.ExchangeRate.Rate;
                    dmRow["amount"] = accountAmount.Amount.NetAmount;
                    dmRow["vatAmount"] = accountAmount.Amount.VatAmount;
                    dmRow["fcAmount"] = accountAmount.ForeignAmount.NetAmount;
                    dmRow["vatFcAmount"] = accountAmount.ForeignAmount.VatAmount;
                    // Calculate recomputes VAT from net amount and rate. The difference is
                    // calculated minus booked, so a calculated 7.70 against a booked 7.72 gives
                    // -0.02.
                    Amount amount = accountAmount.Amount.Calculate();
                    Amount fcAmount = accountAmount.ForeignAmount.Calculate();
                    dmRow["vatCalculatedAmount"] = amount.VatAmount;
                    dmRow["difference"] = amount.VatAmount - accountAmount.Amount.VatAmount;
                    dmRow["vatCalculatedFcAmount"] = fcAmount.VatAmount;
                    dmRow["fcDifference"] = fcAmount.VatAmount - accountAmount.ForeignAmount.VatAmount;
                    dmRow["isInputTax"] = accountAmount.IsInputTax;
                }
            }

            // The detail table is created and attached even when this block is skipped, so it then
            // has no rows.
            if (withDetails)
            {
                foreach (var vatPosting in report.VatPostings)
                {
                    DataRow ndr = dtPosting.NewRow();
                    dtPosting.Rows.Add(ndr);
                    ndr["accountCode"] = vatPosting.Account.Code;
                    ndr["accountName"] = vatPosting.Account.Name;
                    ndr["vatCode"] = vatPosting.Vat.Code;
                    ndr["vatPercent"] = vatPosting.Amount.Rate.Value;
                    ndr["vatQuote"] = vatPosting.Amount.Rate.Quote;
                    ndr["currencyCode"] = vatPosting.Currency.Code;
                    ndr["exchangeRate"] = vatPosting.ExchangeRate.Rate;
                    ndr["amount"] = vatPosting.Amount.NetAmount;
                    ndr["vatAmount"] = vatPosting.Amount.VatAmount;
                    ndr["fcAmount"] = vatPosting.ForeignAmount.NetAmount;
                    ndr["vatFcAmount"] = vatPosting.ForeignAmount.VatAmount;
                    ndr["isDebit"] = vatPosting.IsDebit;
                    Amount amount = vatPosting.Amount.Calculate();
                    Amount fcAmount = vatPosting.ForeignAmount.Calculate();
                    ndr["vatAmountCalculated"] = amount.VatAmount;
                    ndr["postVatFcCalculated"] = fcAmount.VatAmount;
                    // Postings without an invoice leave the party, invoice and person role fields
                    // without a value through the null-conditional.
                    ndr["partyNum"] = vatPosting.Invoice?.Party.Num;
                    ndr["invoiceNum"] = vatPosting.Invoice?.Num;
                    ndr["freePartyNum"] = vatPosting.Invoice?.Party.FreeNum;
                    ndr["freeInvoiceNum"] = vatPosting.Invoice?.FreeNum;
                    ndr["personRoleFID"] = (int?)vatPosting.Invoice?.PersonRole;


                    // A value of -1 means there is no document number, so the column keeps no
                    // value.
                    if (vatPosting.DocNum != -1)
                        ndr["docNum"] = vatPosting.DocNum;

                    ndr["docDate"] = vatPosting.Date;
                    ndr["text"] = vatPosting.Text;
                    ndr["vatFID"] = vatPosting.Vat.Id;
                    // Holds the group id, not the account id, so each detail row points at the
                    // summary row with the same account, VAT and rate.
                    ndr["accountFID"] = getVirtualId(vatPosting.Account, vatPosting.Vat, vatPosting.Amount.Rate);
                }
            }

            // The columns are renamed so the detail table uses the same names as the summary keys
            // vatRel and accountRel.
            dtPosting.Columns["personRoleFID"].ColumnName = "personRole";
            dtPosting.Columns["vatFID"].ColumnName = "vatRel";
            dtPosting.Columns["accountFID"].ColumnName = "accountRel";

            // Links summary rows to their postings, once by VAT id and once by the group id from
            // getVirtualId.
            AddRelation(m_dataMember.Columns["vatRel"], dtPosting.Columns["vatRel"]);
            AddRelation(m_dataMember.Columns["accountRel"], dtPosting.Columns["accountRel"]);
            // The detail table is passed on as an extra output table next to m_dataMember.
            AddOutReportTable(TZ_CI, dtPosting);
            return TzCommandError.cmdError_None;
        }
    }
}
