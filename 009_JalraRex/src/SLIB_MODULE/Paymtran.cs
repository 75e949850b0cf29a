/*
 * Prepares a payment run from statement lines and returns to the client the lookup tables and the
 * lines themselves, with invoice matches filled in. PreparePaymentRunData first checks three input
 * tables. It then adds currency rates and currencies to the output and reads the bank account and
 * the client's discount rounding flag to set up one PreferredInvoiceFinder. Each line with a
 * payslip, party name or party ID then gets a query for open invoices, and the finder picks the
 * best one. After the lines come number ranges, accounts and default discount and write-off
 * accounts. GetInvoiceForPaymetnRun separately returns the open invoices among a given set of IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;
using IxtaVik.ESR;
using Obbenix.Core.Common.Helpers;
using Obbenix.Core.Common.DTO.Invoices;
using Obbenix.Core.Application.Services.Invoices;

namespace JalraRex
{
    // Zahlung aus dem Auszug vorbereiten (CMD_PAYMENT_RUN_PREPARE_DATA, 015 TzFormReconcilationPaymentRun FillPaymentRun_Detail):
    // die Rechnungen der Zeilen (Referenz, Partei) in diesem Schema über die offenen Beträge der Rechnung
    // (notConfirmedBalance, Skonto am Belegdatum, Währung des Zahlungswegs) wie OnInvoice.bllGetInvoicesForPaymentRun
    internal partial class OnPayment : SQLTransaction
    {
        /// <summary>
        /// Returns the first error met and stops there, so tables added to the output before that
        /// point stay in TZ_CI. On success the output holds, in order, currency rates, currencies,
        /// number ranges, accounts, the default accounts and the PaymentDetail rows updated in
        /// place.
        /// </summary>
        internal static TzCommandError PreparePaymentRunData(TzNetClient TZ_CI)
        {
            // Only the first row of Settings and of ESRDetail is read below, while every row of
            // PaymentDetail is processed.
            TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "Settings", 1,
                new object[]
                {
                    "personRole", "System.Int32",
                    "bankAccountID", "System.Int32",
                    "docDate", "System.DateTime"
                });
            if (err != TzCommandError.NoError)
                return err;
            
            err = CheckOnInputValues(TZ_CI.ds_in, "ESRDetail", 1,
                new object[]
                {
                    "partyNumIndex", "System.Int32",
                    "partyNumLength", "System.Int32",
                    "invoiceNumIndex", "System.Int32",
                    "invoiceNumLength", "System.Int32",
                    "useReferenceNumber", "System.Boolean",
                    "useInvoiceFreeNumber", "System.Boolean",
                    "usePartyFreeNumber", "System.Boolean",
                    "discountToleranceAmount", "System.Decimal",
                    "writeOffToleranceAmount", "System.Decimal",
                    "trimPartyFreeNumber", "System.Boolean",
                    "trimInvoiceFreeNumber", "System.Boolean",
                    "toleranceDays", "System.Int32"
                });
            if (err != TzCommandError.NoError)
                return err;
            
            err = CheckOnInputValues(TZ_CI.ds_in, "PaymentDetail", -1,
                new object[]
                {
                    "payslip", "System.String", -1,
                    "partyName", "System.String", -1,
                    "toPay", "System.Decimal"
                });
            if (err != TzCommandError.NoError)
                return err;
            
            /* Input values */
            DataTable settings = TZ_CI.ds_in.Tables["Settings"];

            // Wrapping the input tables gives typed access to columns through the filter enums,
            // such as DecimalValue or StringTrimValue.
            TzDataTable setting = new TzDataTable(TZ_CI.ds_in.Tables["ESRDetail"]);
            // These rows are changed in place by the matching loop and are sent back as the last
            // output table, so the client gets its own lines with invoice, party, discount,
            // write-off and amount to pay filled in.
            TzDataTable paymentDetails = new TzDataTable(TZ_CI.ds_in.Tables["PaymentDetail"]);

            // The role goes through int so it can later be used both as an enum for the party role
            // check and as the numeric personRoleFID criterion.
            TzPersonRole personRole = (TzPersonRole)(int)settings.Rows[0]["personRole"];
            DateTime docDate = (DateTime)settings.Rows[0]["docDate"];
            int bankAccountID = (int)settings.Rows[0]["bankAccountID"];

            /* Feed necessary data tables */
            // Currency Rate
            TzDataTable currencyRatesTable;
            // Added to the output before any lookup that can fail, so an early return below still
            // leaves these rates in TZ_CI.
            err = OnAT.GetCurrencyRate(TZ_CI, out currencyRatesTable, true, null);
            if (err != TzCommandError.NoError)
                return err;
            TZ_CI.AddOutTable(currencyRatesTable);

            // Currency
            DataTable currencysTable;
            err = OnAT.GetCurrency(TZ_CI, out currencysTable);
            if (err != TzCommandError.NoError)
                return err;
            TZ_CI.AddOutTable(currencysTable, null, true);

            // Bank account
            TzDBManager dbm = new TzDBManager(TZ_CI);

            // The bank account is selected by client and ID, with only its currency and
            // isKCAccount foreign fields, because those two values are all the finder needs from
            // it.
            dbm.Table = TzTable.BankAccountTable;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzBankAccountFrnFilter.CurrencyID | TzBankAccountFrnFilter.isKCAccount;
            dbm.Criteria.Add(TzBankAccountFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbm.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.Equal, bankAccountID);

            TzDataTable bankAccount;
            err = dbm.dbSelect(out bankAccount);
            if (err != TzCommandError.NoError)
                return err;

            // If bank account is not found
            if (bankAccount.Rows.Count == 0)
                return TzCommandError.BankAccountNotFound;

            // Skonto-Rundung des Mandanten
            dbm.Table = TzTable.Client;
            // The same manager is pointed at the client table to read one flag that controls how
            // the finder rounds discounts.
            dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.isDiscountSwissRounded;
            dbm.Criteria.Add(TzClientFilter.clientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            TzDataTable clientTable;
            err = dbm.dbSelect(out clientTable);
            if (err != TzCommandError.NoError)
                return err;
            // When the client row is missing, the flag falls back to false rather than failing the
            // command.
            bool isDiscountSwissRounded = clientTable.Rows.Count > 0 && clientTable.Rows[0][TzClientFilter.isDiscountSwissRounded].BooleanValue;

            // One finder serves every line, built from the ESR discount and write-off tolerances,
            // the tolerance days, the rounding flag and the bank account currency and isKCAccount
            // flag.
            var finder = new PreferredInvoiceFinder(
                setting.Rows[0][TzESRDetailFilter.DiscountToleranceAmount].DecimalValue,
                setting.Rows[0][TzESRDetailFilter.WriteOffToleranceAmount].DecimalValue,
                setting.Rows[0][TzESRDetailFilter.ToleranceDays].IntValue,
                isDiscountSwissRounded,
                bankAccount.Rows[0][TzBankAccountFrnFilter.CurrencyID].StringTrimValue,
                bankAccount.Rows[0][TzBankAccountFrnFilter.isKCAccount].BooleanValue);

            // Party names are cached case-insensitively, so "abc" and "ABC" share one entry. The
            // cache is filled only for lines where no invoice was found.
            var partyIdCache = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            foreach (TzDataRow dr in paymentDetails.Rows)
            {
                string payslip = dr[TzPaymentDetailFilter.Payslip].StringTrimValue;
                string partyName = dr[TzPaymentDetailFilter.PartyName].StringTrimValue;
                // -1 marks an unknown party. Any other value lets the line be matched below, but
                // only values above zero become a party criterion.
                int partyID = dr[TzPaymentDetailFilter.PartyID].IntValue;

                // Match or Select
                if (!string.IsNullOrEmpty(payslip) || !string.IsNullOrEmpty(partyName) || partyID != -1)
                {
                    /* Get preferred invoice */
                    dbm.Table = TzTable.InvoiceTable;
                    // All invoice columns are read, plus the foreign fields needed to build the
                    // invoice DTOs: party name, currency, both open balances, discount percent and
                    // discount days.
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.FrnFlt = dbm.FrnFlt.Empty |
                                    TzInvoiceFrnFilter.partyName |
                                    TzInvoiceFrnFilter.currencyCode |
                                    TzInvoiceFrnFilter.notConfirmedBalance |
                                    TzInvoiceFrnFilter.notConfirmedBalanceFC |
                                    TzInvoiceFrnFilter.discountPercent |
                                    TzInvoiceFrnFilter.maxWithinDays;

                    dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                    dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole);
                    dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
                    // Only invoices with a non-zero not-confirmed balance are candidates, so fully
                    // settled ones never reach the finder.
                    dbm.Criteria.Add(TzInvoiceFrnFilter.notConfirmedBalance, TzSQLOperator.NotEqual, 0);

                    // Party or invoice freenumber
                    bool idLookupSucceeded = false;

                    // The criteria follow a fixed priority: a payslip wins over a party ID, which
                    // wins over the party name.
                    if (!string.IsNullOrEmpty(payslip))
                    {
                        // Try to add ReferenceNo to lookup
                        if (setting.Rows[0][TzESRDetailFilter.UseReferenceNumber].BooleanValue)
                        {
                            // This number contains ALL the numbers - party num + invoice num
                            dbm.Criteria.Add(TzInvoiceFilter.ReferenceNumber, TzSQLOperator.Equal, ESRNumber.PadPayslip(payslip));

                            idLookupSucceeded = true;
                        }
                        else
                        {
                            // The payslip is cut into a party part and an invoice part using the
                            // configured index and length of each, with optional trimming.
                            try
                            {
                                // Get ESR fields from multi-part reference number
                                var esrRecord = new ESRRecord(
                                    payslip,
                                    setting.Rows[0][TzESRDetailFilter.PartyNumIndex].IntValue,
                                    setting.Rows[0][TzESRDetailFilter.PartyNumLength].IntValue,
                                    setting.Rows[0][TzESRDetailFilter.InvoiceNumIndex].IntValue,
                                    setting.Rows[0][TzESRDetailFilter.InvoiceNumLength].IntValue,
                                    setting.Rows[0][TzESRDetailFilter.TrimPartyFreeNumber].BooleanValue,
                                    setting.Rows[0][TzESRDetailFilter.TrimInvoiceFreeNumber].BooleanValue);

                                // Match on the party only if the reference number contains a party number
                                if (setting.Rows[0][TzESRDetailFilter.PartyNumLength].IntValue > 0)
                                {
                                    // The free number is compared as text, while the plain party
                                    // number is compared as the parsed numeric value. The invoice
                                    // part below follows the same rule.
                                    if (setting.Rows[0][TzESRDetailFilter.UsePartyFreeNumber].BooleanValue)
                                        dbm.Criteria.Add(TzInvoiceFrnFilter.PartyFreeNumber, TzSQLOperator.Equal, esrRecord.PartyNum.ToString());
                                    else
                                        dbm.Criteria.Add(TzInvoiceFrnFilter.PartyNumber, TzSQLOperator.Equal, esrRecord.PartyNum);
                                }

                                if (setting.Rows[0][TzESRDetailFilter.UseInvoiceFreeNumber].BooleanValue)
                                    dbm.Criteria.Add(TzInvoiceFilter.FreeNumber, TzSQLOperator.Equal, esrRecord.InvoiceNum.ToString());
                                else
                                    dbm.Criteria.Add(TzInvoiceFilter.Number, TzSQLOperator.Equal, esrRecord.InvoiceNum);

                                idLookupSucceeded = true;
                            }
                            catch (ESRException e)
                            {
                                // A payslip that cannot be parsed aborts the whole command,
                                // including lines already updated and tables already added.
                                return e.CommandError;
                            }
                        }
                    }

                    // Party ID
                    else if (dr[TzPaymentDetailFilter.PartyID].IntValue > 0)
                    {
                        // A known party narrows the query to that party's open invoices, and the
                        // finder then chooses among them.
                        dbm.Criteria.Add(TzInvoiceFilter.PartyID, TzSQLOperator.Equal, dr[TzPaymentDetailFilter.PartyID].IntValue);
                    }
                    // Party name
                    else
                    {
                        // The name is normalized the same way as the stored NormalizedPartyName,
                        // so case differences do not stop a match.
                        dbm.Criteria.Add(TzInvoiceFrnFilter.NormalizedPartyName, TzSQLOperator.Equal, InvoiceHelper.GetNormalizedString(dr[TzPaymentDetailFilter.PartyName].StringTrimValue));
                    }

                    // Newest due date first; the finder receives the candidates in this order.
                    dbm.Order.Add(TzInvoiceFilter.DueDate, SortOrder.Descending);

                    dbm.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
                    // The discount is evaluated as of the document date minus the tolerance days.
                    // For example, 5 tolerance days with a document date on day 20 gives day 15.
                    dbm.SetParam(TzFieldParam.discountDate, docDate.AddDays(-setting.Rows[0][TzESRDetailFilter.ToleranceDays].IntValue));

                    TzDataTable invoices;
                    err = dbm.dbSelect(out invoices);
                    if (err != TzCommandError.NoError)
                        return err;

                    // die Beträge liest die Datenbank nicht immer als decimal (wie OnInvoice.bllGetInvoicesForPaymentRun)
                    var invoicesForPayment = invoices.Rows.Select(row => new Obbenix.Core.Common.DTO.Invoices.Invoice(
                            row[TzInvoiceFilter.ID].GuidValue,
                            TZ_CI.FiscalYearID,
                            row[TzInvoiceFilter.PartyID].IntValue,
                            row[TzInvoiceFilter.invoiceDate].DateValue,
                            row[TzInvoiceFilter.Number].IntValue,
                            Convert.ToDecimal(row[TzInvoiceFilter.totalAmount].Value is DBNull ? 0m : row[TzInvoiceFilter.totalAmount].Value),
                            Convert.ToDecimal(row[TzInvoiceFrnFilter.notConfirmedBalance].Value is DBNull ? 0m : row[TzInvoiceFrnFilter.notConfirmedBalance].Value),
                            row[TzInvoiceFrnFilter.partyName].StringTrimValue,
                            row[TzInvoiceFilter.ReferenceNumber].StringTrimValue,
                            Convert.ToDecimal(row[TzInvoiceFrnFilter.discountPercent].Value is DBNull ? 0m : row[TzInvoiceFrnFilter.discountPercent].Value) != 0,
                            Convert.ToDecimal(row[TzInvoiceFrnFilter.discountPercent].Value is DBNull ? 0m : row[TzInvoiceFrnFilter.discountPercent].Value),
                            Convert.ToDecimal(row[TzInvoiceFrnFilter.notConfirmedBalanceFC].Value is DBNull ? 0m : row[TzInvoiceFrnFilter.notConfirmedBalanceFC].Value),
                            Convert.ToDecimal(row[TzInvoiceFrnFilter.discountPercent].Value is DBNull ? 0m : row[TzInvoiceFrnFilter.discountPercent].Value) != 0 ? row[TzInvoiceFilter.invoiceDate].DateValue.AddDays(row[TzInvoiceFrnFilter.maxWithinDays].IntValue) : (DateTime?)null,
                            Convert.ToDecimal(row[TzInvoiceFilter.exchangeRate].Value is DBNull ? 0m : row[TzInvoiceFilter.exchangeRate].Value),
                            row[TzInvoiceFrnFilter.currencyCode].StringTrimValue)).ToList();

                    // The finder weighs the candidates against the line's padded payslip, party
                    // name, amount to pay and amount, and returns null when none fits.
                    var bestInvoice = finder.GetPreferredPaymentDetail(invoicesForPayment, 
                                                                            ESRNumber.PadPayslip(payslip),
                                                                            dr[TzPaymentDetailFilter.PartyName].StringTrimValue, 
                                                                            dr[TzPaymentDetailFilter.ToPay].DecimalValue, 
                                                                            dr[TzPaymentDetailFilter.Amount].DecimalValue, idLookupSucceeded);

                    /* Update modified input value */
                    if (bestInvoice != null)
                    {
                        // The matched invoice overwrites the line's invoice ID, party, discount,
                        // write-off and amount to pay with the finder's values.
                        dr[TzPaymentDetailFilter.InvoiceID].Value = bestInvoice.InvoiceId;
                        dr[TzPaymentDetailFilter.PartyID].Value = partyID = bestInvoice.PartyId;
                        dr[TzPaymentDetailFilter.Discount].Value = bestInvoice.Discount;
                        dr[TzPaymentDetailFilter.WriteOff].Value = bestInvoice.WriteOff;
                        dr[TzPaymentDetailFilter.ToPay].Value = bestInvoice.ToPay;
                    }
                    else
                    {
                        // Guid.Empty marks a line that is still unmatched.
                        dr[TzPaymentDetailFilter.InvoiceID].Value = Guid.Empty;

                        // Party is unknown, lookup by party name
                        if (!string.IsNullOrEmpty(partyName) && partyID == -1)
                        {
                            // Retrieve party ID
                            int cachedPartyId;
                            // A cached entry can be -1 from an earlier failed lookup, so repeated
                            // names never query the party table again.
                            if (partyIdCache.TryGetValue(partyName, out cachedPartyId))
                            {
                                partyID = cachedPartyId;
                            }
                            else
                            {
                                // Uppercase matching
                                string pName = InvoiceHelper.GetNormalizedString(partyName);

                                dbm.Table = TzTable.PartyTable;
                                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.ID;
                                dbm.Criteria.Add(TzPartyFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                                dbm.Criteria.Add(TzPartyFilter.NormalizedFullName, TzSQLOperator.Equal, pName);

                                // The party must carry the flag for the current role, debitor or
                                // creditor, so a party that is only a creditor is not found in a
                                // debitor run.
                                if (personRole == TzPersonRole.Debitor)
                                {
                                    dbm.Criteria.Add(TzPartyFrnFilter.Debitor, TzSQLOperator.Equal, true);
                                }
                                else
                                {
                                    dbm.Criteria.Add(TzPartyFrnFilter.Creditor, TzSQLOperator.Equal, true);
                                }

                                TzDataTable partyTable;
                                err = dbm.dbSelect(out partyTable);
                                if (err != TzCommandError.NoError)
                                    return err;

                                if (partyTable.Rows.Count > 0)
                                {
                                    // When several parties share the normalized name, the first
                                    // row returned is used.
                                    partyID = partyTable.Rows[0].ID;
                                }

                                // The result is stored even when no party was found, which caches
                                // the -1.
                                partyIdCache[partyName] = partyID;
                            }

                            // Reset party ID
                            dr[TzPaymentDetailFilter.PartyID].Value = partyID;
                        }
                    }
                }
            }

            // Lookup NumRange
            dbm.Table = TzTable.NumRangeTable;
            // All number ranges of the fiscal year are read, ordered by name, together with their
            // Current flag.
            dbm.SelFlt = dbm.SelFlt.All;

            dbm.FrnFlt = dbm.FrnFlt.Empty | TzNumRangeFrnFilter.Current;

            dbm.Criteria.Add(TzNumRangeFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            dbm.Order.Add(TzNumRangeFilter.Name);

            TzDataTable nRange = null;
            err = dbm.dbSelect(out nRange);
            if (err != TzCommandError.NoError)
                return err;

            // The role decides which field of the user's fiscal-year settings holds the preferred
            // cash receipt number range.
            var UFYField = (personRole == TzPersonRole.Debitor) ? TzUserFiscalYearFilter.NumRangeCashReceiptDebitorID : TzUserFiscalYearFilter.NumRangeCashReceiptCreditorID;

            // A fresh manager is used for the user's fiscal-year row, keyed by fiscal year and
            // user.
            dbm = new TzDBManager(TZ_CI, TzTable.UserFiscalYearTable);
            dbm.SelFlt = dbm.SelFlt.Empty | UFYField;
            dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            dbm.Criteria.Add(TzUserFiscalYearFilter.UserID, TzSQLOperator.Equal, TZ_CI.UserID);

            TzDataTable UFYTable = null;
            err = dbm.dbSelect(out UFYTable);
            if (err != TzCommandError.NoError)
                return err;

            TzDataRow currentRange = null;
            TzDataRow selectedRange = null;
            // Without a settings row for this user, the number ranges are returned as read.
            if (UFYTable.Rows.Count > 0)
            {
                // If several rows are flagged Current, currentRange ends up as the last of them.
                foreach (TzDataRow dr in nRange.Rows)
                {
                    if (dr[TzNumRangeFrnFilter.Current].BooleanValue == true)
                    {
                        currentRange = dr;
                    }

                    if (dr.ID == UFYTable.Rows[0][UFYField].IntValue)
                    {
                        selectedRange = dr;
                    }
                }

                // The Current flag moves to the user's chosen range only when that range exists in
                // the list. The change is made in nRange before it is added to the output.
                if (selectedRange != null)
                {
                    if (currentRange != null)
                        currentRange[TzNumRangeFrnFilter.Current].Value = false;

                    selectedRange[TzNumRangeFrnFilter.Current].Value = true;
                }
            }
            TZ_CI.AddOutTable(nRange);

            // Account
            DataTable account = null;
            // The account table goes to the output, like the currency tables at the start.
            err = OnAT.GetAccountTable(TZ_CI, ref account);
            if (err != TzCommandError.NoError)
                return err;
            TZ_CI.AddOutTable(account, null, true);

            // Vorgabekonten für Skonto und Abschreibung (die MWST-Vorgaben des anderen Schemas gibt es hier nicht)
            DataTable vatCodes = null;
            // Reads the client's default discount and write-off accounts for both debitors and
            // creditors. Despite the variable name, these four fields are what the table holds.
            dbm.Table = TzTable.IsDefaultTable;
            dbm.SelFlt = dbm.SelFlt.Empty |
                            TzIsDefaultFilter.defaultDiscDebitor | TzIsDefaultFilter.defaultDiscCreditor |
                            TzIsDefaultFilter.defaultWriteOffDebitor | TzIsDefaultFilter.defaultWriteOffCreditor;
            dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

            err = dbm.dbSelect(out vatCodes);
            if (err != TzCommandError.NoError)
                return err;
            TZ_CI.AddOutTable(vatCodes, null, true);
            // Set paymentDetails
            TZ_CI.AddOutTable(paymentDetails);

            // err is NoError here, because every earlier failure has already returned.
            return err;
        }

        /// <summary>
        /// Takes a set of invoice IDs in the input invoice table. It returns those that belong to
        /// the client and still have a non-zero not-confirmed balance, newest due date first.
        /// </summary>
        public static TzCommandError GetInvoiceForPaymetnRun(TzNetClient TZ_CI)
        {
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, TzTable.InvoiceTable, -1,
                new TzFilter(typeof(TzInvoiceFilter)).Empty | TzInvoiceFilter.ID);

            if (err != TzCommandError.NoError)
                return err;

            DataTable invIDs = TZ_CI.GetDataTableIn(TzTable.InvoiceTable);
            TzDBManager dbm = new TzDBManager(TZ_CI) { Table = TzTable.InvoiceTable };

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                            TzInvoiceFrnFilter.currencyCode |
                            TzInvoiceFrnFilter.notConfirmedBalance;

            dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbm.Criteria.Add(TzInvoiceFrnFilter.notConfirmedBalance, TzSQLOperator.NotEqual, 0);
            // EqualOr against the array of IDs matches an invoice whose ID equals any of the given
            // values.
            dbm.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.EqualOr, SQLTransaction.TableColumnToArray(invIDs, TzInvoiceFilter.ID));
            dbm.Order.Add(TzInvoiceFilter.DueDate, SortOrder.Descending);

            // The fiscal year is passed as a query parameter, as in the payment run lookup.
            dbm.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);

            TzDataTable invoices = null;

            err = dbm.dbSelect(out invoices);
            if (err != TzCommandError.NoError)
                return err;

            // If none of the IDs is open, the command fails with PreferedInvoiceNotFound and adds
            // no output table.
            if(invoices.Rows.Count == 0)
            return TzCommandError.PreferedInvoiceNotFound;

            // Populate invoices
            TZ_CI.AddOutTable(invoices);

            return TzCommandError.NoError;
        }

    }
}
