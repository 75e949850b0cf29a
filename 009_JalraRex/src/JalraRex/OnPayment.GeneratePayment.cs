/*
 * Builds an unsaved payment draft from one or more selected invoices and fills the client's output
 * dataset with everything a caller needs to show and edit it. GeneratePayment checks the input and
 * access rights, clamps the payment date, loads the invoices and derives one person role, creditor
 * and debtor from them. It then builds a one-row payment table whose transaction type decides what
 * SelectPayment adds. SelectPayment adds the lookup tables for that type (currency, money
 * accounts, parties, payment run, bank accounts, payment orders or ESR details) and the default
 * text. GeneratePayment appends the invoices, the payment row and a print-option row last, then
 * returns the number-range check result. Both methods write into TZ_CI.ds_out, and tables added
 * before a failure stay there when an error code is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnPayment : SQLTransaction
    {
        /// <summary>
        /// Fills ds_out with the lookup data for one payment row; dtPayment must hold at least one
        /// row whose paymentTransactionTypeFID and personRoleFID are not null, because the int
        /// casts below throw on DBNull. Returns the first non-NoError code from any lookup, else
        /// NoError.
        /// </summary>
        private static TzCommandError SelectPayment(TzNetClient TZ_CI, DataTable dtPayment, Guid guidPaymentID, bool withAdditionalData)
        {
            TzCommandError tzError;

            TzPaymentTransactionType eTransType = (TzPaymentTransactionType)(int)dtPayment.Rows[0]["paymentTransactionTypeFID"];
            TzPersonRole ePersonRole = (TzPersonRole)(int)dtPayment.Rows[0]["personRoleFID"];

            TzDBManager dbm = new TzDBManager(TZ_CI);
            DataTable dtDefaultText = null;
            // Invoice2Customer is the fallback text type; a transaction type not matched by the
            // switch keeps it and adds no type-specific tables.
            TzJokerType eJokerType = TzJokerType.Invoice2Customer;

            // Currency is loaded only when ds_out does not already hold a table named Currency, so
            // repeated calls on the same client add it once.
            if (!TZ_CI.ds_out.Tables.Contains("Currency"))
            {
                DataTable dtCurrency;
                tzError = OnAT.GetCurrency(TZ_CI, out dtCurrency);
                if (tzError != TzCommandError.NoError)
                {
                    return tzError;
                }

                TZ_CI.AddOutTable(dtCurrency);
            }

            switch (eTransType)
            {
                case TzPaymentTransactionType.Direct:
                    eJokerType = TzJokerType.Invoice2Customer;

                    DataTable dtDummy = null;
                    DataTable dtPayMethod = null;
                    // Loads the postings of the payment, which then serve as the source rows for
                    // the cash-posting account lookup below.
                    dbm.Table = TzTable.Posting;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);

                    tzError = dbm.dbSelect(out dtPayMethod);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }

                    // dtDummy is filled by reference; when it comes back non-null it is renamed
                    // MoneyAccount before being added, so callers find the money accounts under
                    // that name.
                    tzError = OnAT.GetAccountTable(TZ_CI, TzTransactionType.CashPosting, null, false, false, dtPayMethod, ref dtDummy);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }

                    if (dtDummy != null)
                    {
                        dtDummy.TableName = "MoneyAccount";
                        // DataSet.Tables.Add throws if a table named MoneyAccount is already
                        // present in ds_out.
                        TZ_CI.ds_out.Tables.Add(dtDummy);
                    }

                    // Party data is added only when the caller asked for additional data, which
                    // GeneratePayment takes from the PostPaymentDrawUp print option.
                    if (withAdditionalData)
                    {
                        DataTable dtPerson = null;
                        // Clears the posting query setup before dbm is reused for the Party query.
                        dbm.Reset();
                        dbm.Table = TzTable.Party;

                        switch (ePersonRole)
                        {
                            // Debtor parties of the client that are not contacts, ordered by
                            // Name3, with their debtor account and pay method foreign fields.
                            case TzPersonRole.Debitor:

                                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.Salutation | TzPartyFilter.Name1 | TzPartyFilter.Name2 | TzPartyFilter.Name3
                                           | TzPartyFilter.DebitorAccount | TzPartyFilter.Address1 | TzPartyFilter.Address2 | TzPartyFilter.Address3;
                                dbm.FrnFlt = dbm.FrnFlt.Empty | TzPartyFrnFilter.DebtorAccountFID | TzPartyFrnFilter.DebtorPayMethodFID;
                                dbm.Criteria.Add(TzPartyFilter.OwnerClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                                dbm.Criteria.Add(TzPartyFrnFilter.IsContact, TzSQLOperator.Equal, false);
                                dbm.Order.Add(TzPartyFilter.Name3);

                                tzError = dbm.dbSelect(out dtPerson);
                                if (tzError != TzCommandError.NoError)
                                {
                                    return tzError;
                                }

                                // The role-specific foreign columns are renamed to the shared
                                // names accountFID and payMethodFID, so consumers read the same
                                // columns whatever the role.
                                dtPerson.Columns["debtorAccountFID"].ColumnName = "accountFID";
                                dtPerson.Columns["debtorPaymethodFID"].ColumnName = "payMethodFID";

                                break;
                            // Creditor branch mirrors the debtor one but pulls the creditor
                            // account and pay method and filters on IsContact2.
                            case TzPersonRole.Creditor:

                                dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.Salutation | TzPartyFilter.Name1 | TzPartyFilter.Name2 | TzPartyFilter.Name3
                                    | TzPartyFilter.DebitorAccount | TzPartyFilter.Address1 | TzPartyFilter.Address2 | TzPartyFilter.Address3;
                                dbm.FrnFlt = dbm.FrnFlt.Empty | TzPartyFrnFilter.CreditorAccountFID | TzPartyFrnFilter.CreditorPayMethodFID;
                                dbm.Criteria.Add(TzPartyFilter.OwnerClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                                dbm.Criteria.Add(TzPartyFrnFilter.IsContact2, TzSQLOperator.Equal, false);
                                dbm.Order.Add(TzPartyFilter.Name3);

                                tzError = dbm.dbSelect(out dtPerson);
                                if (tzError != TzCommandError.NoError)
                                {
                                    return tzError;
                                }

                                dtPerson.Columns["creditorAccountFID"].ColumnName = "accountFID";
                                dtPerson.Columns["creditorPaymethodFID"].ColumnName = "payMethodFID";

                                break;
                            // Any role other than Debitor or Creditor ends here with DataError;
                            // the Currency and MoneyAccount tables added above remain in ds_out.
                            default:
                                return TzCommandError.DataError;
                        }

                        TZ_CI.ds_out.Tables.Add(dtPerson);
                    }

                    break;
                // Payment run: loads the run rows of the payment with all own and foreign fields.
                case TzPaymentTransactionType.PaymentRun:
                    eJokerType = TzJokerType.PaymentOrderComment;
                    // entry
                    DataTable dtPaymentRun = null;
                    dbm.Table = TzTable.PaymentRun;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.FrnFlt = dbm.FrnFlt.All;
                    dbm.Criteria.Add(TzPaymentRunFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);
                    tzError = dbm.dbSelect(out dtPaymentRun);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    List<int> lBankAccounts = null;
                    // Only when a run row exists is it published, with a fee column set to 0 on
                    // its first row, and its first row's bank account collected; otherwise
                    // lBankAccounts stays null for the bank account lookup.
                    if (dtPaymentRun != null && dtPaymentRun.Rows.Count > 0)
                    {
                        dtPaymentRun.Columns.Add("fee", typeof(decimal));
                        dtPaymentRun.Rows[0]["fee"] = 0;
                        TZ_CI.ds_out.Tables.Add(dtPaymentRun);
                        lBankAccounts = new List<int>();
                        lBankAccounts.Add((int)dtPaymentRun.Rows[0]["bankAccountFID"]);
                    }
                    DataTable dtBankAccounts = null;
                    // The bank account table is requested and added whether or not a run row was
                    // found.
                    tzError = TZ_CI.bllGetBankAccountTable(true, lBankAccounts, ref dtBankAccounts);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    TZ_CI.AddOutTable(dtBankAccounts);
                    DataTable dtPayTermDetails = null;
                    // Pay term details are filtered only by owner client, not by the payment.
                    dbm.Table = TzTable.PayTermDetail;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzPayTermDetailFrnFilter.OwnerClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
                    tzError = dbm.dbSelect(out dtPayTermDetails);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    TZ_CI.AddOutTable(dtPayTermDetails);

                    Guid guidPaymentOrderID;
                    // A return of 0 means the input holds a PaymentOrder table with a
                    // paymentOrderID Guid, which then takes precedence over the lookup below.
                    if (CheckOnOptionalInputValues(TZ_CI.ds_in, "PaymentOrder", -1, "paymentOrderID", "System.Guid") == 0)
                    {
                        guidPaymentOrderID = (Guid)TZ_CI.ds_in.Tables["PaymentOrder"].Rows[0]["paymentOrderID"];
                    }
                    else
                    {
                        // Without an input order, the newest order of this payment by OrderDate is
                        // taken, limited to one row.
                        dbm.Table = TzTable.PaymentOrder;
                        dbm.TopValue = 1;
                        dbm.FrnFlt = dbm.FrnFlt.Empty | TzPaymentOrderTransactionFrnFilter.PaymentOrderID;
                        dbm.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);
                        dbm.Order.Add(TzPaymentOrderTransactionFrnFilter.OrderDate, SortOrder.Descending);
                        TzDataTable tzdtPaymentOrders;
                        tzError = dbm.dbSelect(out tzdtPaymentOrders);
                        if (tzError != TzCommandError.NoError)
                        {
                            return tzError;
                        }
                        // TopValue goes back to 0 so later selects on dbm are not cut to a single
                        // row.
                        dbm.TopValue = 0;
                        // No matching order yields Guid.Empty, which skips the order and invoice
                        // loading below.
                        guidPaymentOrderID = tzdtPaymentOrders.Rows.Count == 0 ? Guid.Empty : tzdtPaymentOrders.Rows[0][TzPaymentOrderTransactionFrnFilter.PaymentOrderID].GuidValue;
                    }

                    if (guidPaymentOrderID != Guid.Empty)
                    {
                        dbm.Table = TzTable.PaymentOrder;
                        dbm.SelFlt = dbm.SelFlt.All;
                        // Order and order invoices are both filtered by the chosen order and this
                        // payment; they are added to ds_out only after both selects succeed.
                        dbm.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderID, TzSQLOperator.Equal, guidPaymentOrderID);
                        dbm.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);
                        TzDataTable tzdtPaymentOrders;
                        tzError = dbm.dbSelect(out tzdtPaymentOrders);
                        if (tzError != TzCommandError.NoError)
                        {
                            return tzError;
                        }
                        dbm.Table = TzTable.PaymentOrderInvoice;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderFID, TzSQLOperator.Equal, guidPaymentOrderID);
                        dbm.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);
                        TzDataTable tzdtPaymentOrderInvoices;
                        tzError = dbm.dbSelect(out tzdtPaymentOrderInvoices);
                        if (tzError != TzCommandError.NoError)
                        {
                            return tzError;
                        }
                        TZ_CI.AddOutTable(tzdtPaymentOrders);
                        TZ_CI.AddOutTable(tzdtPaymentOrderInvoices);
                    }
                    break;
                // ESR follows the payment-run loading but adds no fee column and finishes with the
                // ESR detail tables.
                case TzPaymentTransactionType.Esr:
                    eJokerType = TzJokerType.Esr;
                    ePersonRole = TzPersonRole.Debitor;
                    // entry
                    DataTable dtEsrRun = null;
                    dbm.Table = TzTable.PaymentRun;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.FrnFlt = dbm.FrnFlt.All;
                    dbm.Criteria.Add(TzPaymentRunFilter.PaymentFID, TzSQLOperator.Equal, guidPaymentID);
                    tzError = dbm.dbSelect(out dtEsrRun);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    List<int> lBankAccounts2 = null;
                    if (dtEsrRun != null && dtEsrRun.Rows.Count > 0)
                    {
                        TZ_CI.ds_out.Tables.Add(dtEsrRun);
                        lBankAccounts2 = new List<int>();
                        lBankAccounts2.Add((int)dtEsrRun.Rows[0]["bankAccountFID"]);
                    }
                    DataTable dtBankAccounts2 = null;
                    tzError = TZ_CI.bllGetBankAccountTable(true, lBankAccounts2, ref dtBankAccounts2);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    TZ_CI.AddOutTable(dtBankAccounts2);
                    tzError = GetESRDetail(TZ_CI);
                    if (tzError != TzCommandError.NoError)
                    {
                        return tzError;
                    }
                    break;
            }

            // Loads the default text rows for the joker type chosen by the switch.
            tzError = OnDefaultText.GetTextByType(TZ_CI, eJokerType, ref dtDefaultText);
            if (tzError != TzCommandError.NoError)
                return tzError;
            if (dtDefaultText != null)
            {
                string strSubject = string.Empty;
                string strBody = string.Empty;
                // textIndex 1 holds the subject and 2 the body; when several rows share an index,
                // the last one wins, and the int cast throws on a null textIndex.
                foreach (DataRow dtRows in dtDefaultText.Rows)
                {
                    if ((int)dtRows["textIndex"] == 1)
                    {
                        strSubject = dtRows["text"].ToString();
                    }
                    if ((int)dtRows["textIndex"] == 2)
                    {
                        strBody = dtRows["text"].ToString();
                    }
                }
                // The text table is cut down to a single new row whose text column holds the body;
                // its other columns keep their defaults.
                dtDefaultText.Rows.Clear();
                dtDefaultText.Rows.Add(dtDefaultText.NewRow());
                dtDefaultText.Rows[0]["text"] = strBody;
                TZ_CI.AddOutTable(dtDefaultText);
            }
            return TzCommandError.NoError;
        }

        /// <summary>
        /// Entry point: needs an Invoice input table with an invoiceID Guid column, and returns the
        /// first error met or the result of the number-range analysis.
        /// </summary>
        internal static TzCommandError GeneratePayment(TzNetClient TZ_CI)
        {
            TzCommandError tzError = CheckOnInputValues(TZ_CI.ds_in, "Invoice", -1, "invoiceID", "System.Guid");

            if (tzError != TzCommandError.NoError)
            {
                return tzError;
            }

            // -1 marks "no type requested"; it is resolved against the creditor count when the
            // payment row is built.
            TzPaymentTransactionType trans = (TzPaymentTransactionType)(-1);
            bool withAdditionalData = true;

            DataTable dtInput = TZ_CI.ds_in.Tables["Invoice"];
            DataTable dtInOptions = TZ_CI.GetDataTableIn(TzTable.TransactionPrintOption);
            // Only the first print-option row is read; without one, additional data stays on and
            // the type stays unrequested.
            if (dtInOptions != null && dtInOptions.Rows.Count > 0)
            {
                TzDataRow rowInOptions = new TzDataRow(dtInOptions.Rows[0]);
                withAdditionalData = rowInOptions[TzTransactionFrnFilter.PostPaymentDrawUp].BooleanValue;
                if (rowInOptions[TzTransactionFrnFilter.PaymentTransactionType].Assigned)
                {
                    trans = (TzPaymentTransactionType)rowInOptions[TzTransactionFrnFilter.PaymentTransactionType].IntValue;
                }
            }

            // Edit rights on either accounts receivable or accounts payable suffice; only lacking
            // both is refused.
            bool hasAccessRight = TZ_CI.Access(TzAccessArea.EntryAccountsReceivable, TzAccessMethod.Edit);
            bool isDebtor = TZ_CI.Access(TzAccessArea.EntryAccountsPayable, TzAccessMethod.Edit);

            if (!hasAccessRight && !isDebtor)
            {
                return TzCommandError.NoAccessRight;
            }

            // Today is clamped into the bounds from GetDates: a lower bound after today replaces
            // today, and an upper bound before it replaces it. If the lower bound lies after the
            // upper one, the second check wins and the upper bound is used.
            DateTime paymentDate = DateTime.Today;
            DateTime dtFromServer = DateTime.Now;
            DateTime dtToPeriod = DateTime.Now;
            tzError = GetDates(TZ_CI, ref dtFromServer, ref dtToPeriod);
            if (tzError != TzCommandError.NoError)
                return tzError;
            if (paymentDate < dtFromServer) paymentDate = dtFromServer;
            if (paymentDate > dtToPeriod) paymentDate = dtToPeriod;

            TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Invoice);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty
                         | TzInvoiceFrnFilter.TransactionType
                         | TzInvoiceFrnFilter.LedgerEntryType
                         | TzInvoiceFrnFilter.InvoiceDirection
                         | TzInvoiceFrnFilter.DebitorFID
                         | TzInvoiceFrnFilter.DebitorContactName
                         | TzInvoiceFrnFilter.CreditorFID
                         | TzInvoiceFrnFilter.CreditorContactName
                         | TzInvoiceFrnFilter.CreditorPayMethodFID
                         | TzInvoiceFrnFilter.CreditorPayMethIsBatch
                         | TzInvoiceFrnFilter.Text
                         | TzInvoiceFrnFilter.InvoiceAddress1
                         | TzInvoiceFrnFilter.InvoiceAddress2
                         | TzInvoiceFrnFilter.InvoiceAddress3
                         | TzInvoiceFrnFilter.InvoiceAddress4
                         | TzInvoiceFrnFilter.InvoiceAddress5
                         | TzInvoiceFrnFilter.InvoiceAddress6
                         | TzInvoiceFrnFilter.InvoiceAddress7
                         | TzInvoiceFrnFilter.InvoiceCountry
                         | TzInvoiceFrnFilter.InvoiceCurrencyFID
                         | TzInvoiceFrnFilter.InvoiceExchangeRate
                         | TzInvoiceFrnFilter.InvoiceVatExchRate
                         | TzInvoiceFrnFilter.AmtInLedgerCurToCollect
                         | TzInvoiceFrnFilter.AmtInLedgerCur
                         | TzInvoiceFrnFilter.AmtInLedgerCurVatTotal
                         | TzInvoiceFrnFilter.AmtInClientCur
                         | TzInvoiceFrnFilter.AmtInClientCur3
                         | TzInvoiceFrnFilter.AmtInClientCurVatTotal
                         | TzInvoiceFrnFilter.DebitorNo
                         | TzInvoiceFrnFilter.CreditorNo
                         | TzInvoiceFrnFilter.DebitorBirthday
                         | TzInvoiceFrnFilter.DebitorLandLine
                         | TzInvoiceFrnFilter.DebitorFax
                         | TzInvoiceFrnFilter.DebitorMobile
                         | TzInvoiceFrnFilter.DebitorEMail
                         | TzInvoiceFrnFilter.DebitorWeb
                         | TzInvoiceFrnFilter.DebitorEbillAccountGLN
                         | TzInvoiceFrnFilter.CreditorLandLine
                         | TzInvoiceFrnFilter.CreditorFax
                         | TzInvoiceFrnFilter.CreditorMobile
                         | TzInvoiceFrnFilter.CreditorEMail
                         | TzInvoiceFrnFilter.CreditorWeb
                         | TzInvoiceFrnFilter.ApprovedAmount
                         | TzInvoiceFrnFilter.CurrentSteps
                         | TzInvoiceFrnFilter.CompleteSteps
                         | TzInvoiceFrnFilter.CalcDueDate
                         | TzInvoiceFrnFilter.NetPaymentTerm
                         | TzInvoiceFrnFilter.ReductionPaymentTerm
                         | TzInvoiceFrnFilter.InvoiceTotalAmount
                         | TzInvoiceFrnFilter.InvoiceVatTotal
                         | TzInvoiceFrnFilter.ProcessActual
                         | TzInvoiceFrnFilter.ProcessStatus
                         | TzInvoiceFrnFilter.ClearingPercent
                         | TzInvoiceFrnFilter.PaymentOrderExportType
                         | TzInvoiceFrnFilter.DebitorESR
                         | TzInvoiceFrnFilter.WriteOffTransactionFID
                         | TzInvoiceFrnFilter.WriteOffCompleted
                         | TzInvoiceFrnFilter.ChargingDay
                         | TzInvoiceFrnFilter.IsSummaryInvoice
                         | TzInvoiceFrnFilter.IsFinalStep
                         | TzInvoiceFrnFilter.ExportAccountFID
                         | TzInvoiceFrnFilter.InvoiceName1
                         | TzInvoiceFrnFilter.InvoiceName2
                         | TzInvoiceFrnFilter.InvoiceName3
                         | TzInvoiceFrnFilter.InvoiceName4
                         | TzInvoiceFrnFilter.InvoiceName5
                         | TzInvoiceFrnFilter.InvoiceNumberingID
                        ;

            // Selects every invoice whose ID appears in the input column, with the clamped date
            // and the current fiscal year as query parameters, ordered by invoice date.
            dbm.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.InTable, SQLTransaction.TableColumnToArray(dtInput, TzInvoiceFilter.InvoiceID));
            dbm.SetParam(TzFieldParam.TransDate, paymentDate);
            dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
            dbm.Order.Add(TzInvoiceFilter.InvoiceDate);
            DataTable dtInvoices = null;
            tzError = dbm.dbSelect(out dtInvoices);
            if (tzError != TzCommandError.NoError)
            {
                return tzError;
            }
            // An input list that matches no invoice yields ErrorNoPosition.
            if (dtInvoices.Rows.Count == 0)
            {
                return TzCommandError.ErrorNoPosition;
            }
            // When the input carries toPay, it must also carry totalWriteOff and totalDiscount,
            // since all three are copied. Each input row updates only the first invoice row
            // matching its ID, so a repeated input ID overwrites the earlier values.
            if (dtInput.Columns.Contains("toPay"))
            {
                dtInvoices.Columns.Add("toPay", typeof(decimal));
                dtInvoices.Columns.Add("totalWriteOff", typeof(decimal));
                dtInvoices.Columns.Add("totalDiscount", typeof(decimal));
                foreach (DataRow dr in dtInput.Rows)
                {
                    DataRow[] rows = dtInvoices.Select(string.Format("invoiceID = '{0}'", dr["invoiceID"]));
                    if (rows.Length > 0)
                    {
                        rows[0]["toPay"] = dr["toPay"];
                        rows[0]["totalWriteOff"] = dr["totalWriteOff"];
                        rows[0]["totalDiscount"] = dr["totalDiscount"];
                    }
                }
            }

            TzDataTable tzData = new TzDataTable(TzTable.Payment);
            List<int> creditors = new List<int>();
            List<int> debitors = new List<int>();
            TzPersonRole personRole = TzPersonRole.Undefined;
            int creditorFID = -1;
            int debitorFID = -1;
            TzDataTable dtMonPayMeth = null;
            // Collects distinct creditor and debtor IDs and takes the person role from the first
            // invoice's direction. Any later invoice with another direction aborts with
            // ErrorNoPosition, so one receivable and one payable invoice together cannot form a
            // payment.
            foreach (DataRow dr in dtInvoices.Rows)
            {
                TzDataRow row = new TzDataRow(dr);
                if (!creditors.Contains(row[TzInvoiceFilter.CreditorFID].IntValue))
                {
                    creditors.Add(row[TzInvoiceFilter.CreditorFID].IntValue);
                }
                if (!debitors.Contains(row[TzInvoiceFilter.DebitorFID].IntValue))
                {
                    debitors.Add(row[TzInvoiceFilter.DebitorFID].IntValue);
                }
                if (personRole == TzPersonRole.Undefined)
                {
                    personRole = (TzPersonRole)row[TzInvoiceFilter.InvoiceDirection].IntValue;
                }
                if ((int)personRole != row[TzInvoiceFilter.InvoiceDirection].IntValue)
                {
                    return TzCommandError.ErrorNoPosition;
                }
            }
            // A single creditor fixes creditorFID; with several creditors it stays -1 and no pay
            // method is looked up.
            if (creditors.Count == 1)
            {
                creditorFID = creditors[0];
                // With several debtors, debitorFID becomes the OwnerClientID of the Debtor or
                // Creditor record whose party is the creditor, picked by the person role; with one
                // debtor it is that debtor.
                if (debitors.Count > 1)
                {
                    if (personRole == TzPersonRole.Debitor)
                    {
                        TzDataTable dtDebitor = null;
                        dbm.Table = TzTable.Debtor;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzDebtorFilter.OwnerClientID;
                        dbm.Criteria.Add(TzDebtorFilter.PartyFID, TzSQLOperator.Equal, creditorFID);
                        tzError = dbm.dbSelect(out dtDebitor);
                        if (tzError != TzCommandError.NoError)
                        {
                            return tzError;
                        }
                        // Rows[0] is read directly, so the lookup must return a row here.
                        debitorFID = dtDebitor.Rows[0][TzDebtorFilter.OwnerClientID].IntValue;
                    }
                    else
                    {
                        TzDataTable dtCreditor = null;
                        dbm.Table = TzTable.Creditor;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzCreditorFilter.OwnerClientID;
                        dbm.Criteria.Add(TzCreditorFilter.PartyFID, TzSQLOperator.Equal, creditorFID);
                        tzError = dbm.dbSelect(out dtCreditor);
                        if (tzError != TzCommandError.NoError)
                        {
                            return tzError;
                        }
                        debitorFID = dtCreditor.Rows[0][TzCreditorFilter.OwnerClientID].IntValue;
                    }
                }
                else
                {
                    debitorFID = debitors[0];
                }

                // The pay methods of the party in debitorFID supply the money account for a
                // single-creditor payment.
                dbm.Table = TzTable.PayMethod;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzPayMethodFrnFilter.OwnerClientID;
                dbm.Criteria.Add(TzPayMethodFilter.PartyFID, TzSQLOperator.Equal, debitorFID);
                tzError = dbm.dbSelect(out dtMonPayMeth);
                if (tzError != TzCommandError.NoError)
                {
                    return tzError;
                }
            }
            // The payment row is built in a typed table and exported later, because SelectPayment
            // reads it as a plain DataTable.
            TzDataRow empty = tzData.NewRow();
            tzData.Rows.Add(empty);
            empty[TzPaymentFilter.CreditorFID].Value = creditorFID;
            empty[TzPaymentFilter.PersonRole].Value = (int)personRole;
            // A requested type is kept; otherwise several creditors give PaymentRun and one gives
            // Direct. Example: two invoices with creditors 7 and 9 leave creditorFID at -1, so the
            // type becomes PaymentRun.
            empty[TzPaymentFilter.PaymentTransactionType].Value = (int)trans != -1 ? trans : (creditorFID == -1 ? TzPaymentTransactionType.PaymentRun : TzPaymentTransactionType.Direct);
            // A single creditor needs at least one pay method row, else DataError; the first row's
            // OwnerClientID foreign field becomes the money account.
            if (creditorFID != -1)
            {
                if (dtMonPayMeth == null || dtMonPayMeth.Rows.Count == 0)
                {
                    return TzCommandError.DataError;
                }
                empty[TzPaymentFilter.MoneyAccountFID].Value = dtMonPayMeth.Rows[0][TzPayMethodFrnFilter.OwnerClientID].IntValue;
            }
            // Multi-creditor debtor payments reject invoices already in Posted status. One error
            // item is added per posted invoice, and the protocol table is published before
            // AlreadyPosted is returned.
            if ((creditorFID == -1) && (personRole == TzPersonRole.Debitor))
            {
                TzErrorProtocol tzErrorReport = new TzErrorProtocol(TzTable.Invoice);
                foreach (DataRow dr in dtInvoices.Rows)
                {
                    TzDataRow rowDetail = new TzDataRow(dr);
                    if (rowDetail[TzInvoiceFrnFilter.ProcessStatus].IntValue == (int)TzProcessStatus.Posted)
                    {
                        tzErrorReport.Add(new TzErrorItem(TzCommandError.AlreadyPosted, rowDetail));
                    }
                }
                if (tzErrorReport.Count > 0)
                {
                    TZ_CI.AddOutTable(tzErrorReport.ToDataTable());
                    return TzCommandError.AlreadyPosted;
                }
            }
            DataTable dtPayment = tzData.Export();
            // SelectPayment reads the transaction type and role from this exported row, so the row
            // must be complete before the call.
            tzError = OnPayment.SelectPayment(TZ_CI, dtPayment, Guid.Empty, withAdditionalData);
            if (tzError != TzCommandError.NoError)
            {
                return tzError;
            }

            // The isGenerated flag is added only after SelectPayment has run, so SelectPayment
            // never sees it.
            dtPayment.Columns.Add("isGenerated", typeof(bool));
            dtPayment.Rows[0]["isGenerated"] = true;

            // Print-option row for the client: the clamped payment date, a fixed type value of 4,
            // and PostPaymentDrawUp set only when there is a single creditor.
            TzDataTable dtTable = new TzDataTable(TzTable.TransactionPrintOption);
            TzDataRow rowPrintOption = dtTable.NewRow();
            rowPrintOption[TzTransactionFilter.TransactionDate].Value = paymentDate;
            rowPrintOption[TzTransactionFilter.PaymentTransactionType].Value = 4;
            rowPrintOption[TzTransactionFilter.PostPaymentDrawUp].Value = creditorFID != -1;
            dtTable.Rows.Add(rowPrintOption);

            // When the input carries toPay, the first input row's paymentDate replaces the clamped
            // date, so that column must exist in the input.
            if (dtInput.Columns.Contains("toPay") && dtInput.Rows.Count > 0)
            {
                rowPrintOption[TzTransactionFilter.TransactionDate].Value = dtInput.Rows[0]["paymentDate"];
            }

            // An empty posting table with the posting schema is passed so the payment transaction
            // tables are produced without any existing postings.
            DataTable dtDummy = new TzDataTable(TzTable.Posting).Export();
            tzError = OnAT.GetTransactionTables(TZ_CI, dtDummy, TzTransactionType.Payment);
            if (tzError != TzCommandError.NoError)
            {
                return tzError;
            }
            // Invoices, payment and print option are added only after every lookup has succeeded;
            // the number-range analysis result becomes the method's result.
            TZ_CI.AddOutTable(dtInvoices);
            TZ_CI.AddOutTable(dtPayment);
            TZ_CI.AddOutTable(dtTable);
            return OnAT.AnalizeDefNumRange(TZ_CI);
        }
    }
}
