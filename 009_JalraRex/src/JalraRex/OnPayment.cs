/*
 * Builds the bank file text for one payment order: a direct-debit (DD) order, an LSV order, or a
 * pain.001 credit transfer or pain.008 direct debit XML message. It first loads the order, its
 * details, transactions and invoice links, then the client, its profile and the message-line
 * templates. For each detail it loads the payment, payment run, bank account and bank. It turns
 * each matching posting into a record through CreateOrderRecord, then groups those records per
 * detail for the order type. Errors from record creation or from address checks go into one
 * protocol; if that protocol has any entry, no order string is produced. Otherwise the records are
 * serialized into orderString and the bank accounts used are added to the client's out tables.
 */
using System;
using IxtaVik;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using IxtaVik.ESR;

namespace JalraRex
{
    internal partial class OnPayment : SQLTransaction
    {
        #region Paymenrun
        /// <summary>
        /// Returns NoError with orderString filled, or the first error met; orderString stays empty
        /// on every early return and when the protocol has entries. A successful run also adds the
        /// bank-account table to TZ_CI as an out table, and a protocol-error run adds the error
        /// table instead.
        /// </summary>
        internal static TzCommandError GeneratePaymentOrderString(TzNetClient TZ_CI, Guid paymentOrderID, out string orderString)
        {
            // Each query below overwrites returnValue and is checked at once, so the value at any
            // point is the result of the most recent call.
            TzCommandError returnValue = TzCommandError.NoError;
            orderString = String.Empty; 

            // One dbManager is reused for every query; each query sets Table, SelFlt and the
            // criteria again before calling dbSelect.
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            TzDataTable paymentorder = null, paymentorderDetail = null, paymentorderTransaction = null, paymentorderInvoice = null;

            #region Query data
            // The order header is selected by its primary key, so a successful query gives at most
            // one row; later code reads only row 0.
            dbManager.Table = TzTable.PaymentOrder;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzPaymentOrderFilter.PaymentOrderID, TzSQLOperator.Equal, paymentOrderID, true);
            returnValue = dbManager.dbSelect(out paymentorder);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }
            
            // Details are ordered by IncrementalNo. This order decides the order of the payment
            // blocks, and which detail's value date and bank account are seen first.
            dbManager.Table = TzTable.PaymentOrderDetail;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.Equal, paymentOrderID, true);
            dbManager.Order.Add(TzPaymentOrderDetailFilter.IncrementalNo);
            returnValue = dbManager.dbSelect(out paymentorderDetail);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }

            // Transactions are ordered by their position ID, so records inside a detail are
            // created in that order.
            dbManager.Table = TzTable.PaymentOrderTransaction;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzPaymentOrderTransactionFrnFilter.PaymentOrderFID, TzSQLOperator.Equal, paymentOrderID, true);
            dbManager.Order.Add(TzPaymentOrderTransactionFilter.PaymentOrderTransactionPosID);
            returnValue = dbManager.dbSelect(out paymentorderTransaction);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }

            // These rows link each transaction (through PostingFID) to its invoices. They are
            // matched in memory against the transactions further down instead of being queried per
            // transaction.
            dbManager.Table = TzTable.PaymentOrderInvoice;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderFID, TzSQLOperator.Equal, paymentOrderID, true);
            returnValue = dbManager.dbSelect(out paymentorderInvoice);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }
            #endregion

            #region Determine Generator
            // The code relies on the order existing. An empty result would fail here with an
            // exception instead of returning an error code.
            TzDataRow paymentOrderRow = paymentorder.Rows[0];


            // The order's settings string is turned into a settings object. Its concrete type is
            // later cast to the pain.001, pain.008, DD or LSV settings interface, depending on the
            // order type.
            IxtaVik.PaymentOrder.IPaymentOrderSettings generalSettings = IxtaVik.PaymentOrder.PaymentOrderSettingsManager.SettingsFromString(paymentOrderRow[TzPaymentOrderFilter.Settings].StringTrimValue);

            // Collects one bank-account row per processed detail. The table is returned to the
            // caller at the end, and for pain.008 its first row supplies the sender ID.
            TzDataTable bankAccountIDs = new TzDataTable(TzTable.BankAccount);
            //Check if instant payment is supported by every single company. Otherwise it is not supported at all.
            bool instantpaymentSupported = true;

            //Does every company support batch booking
            bool batchBookingSupported = true;

            //Whether ITP booking is used
            bool useItpBooking = false;

            //Controll that all payments orders have the same value for IsInstant
            bool? isInstant = null;

            // Reads the client's currency row with ISO code CHF. The result, tmp, is only passed
            // on to CreateOrderRecord.
            dbManager.Table = TzTable.Currency;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzCurrencyFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbManager.Criteria.Add(TzCurrencyFilter.isoCode, TzSQLOperator.Equal, "CHF", true);
            DataTable tmp = null;
            returnValue = dbManager.dbSelect(out tmp);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }
            // keine Art (0): Aufträge ohne Vorgabetexte
            TzJokerType type = default(TzJokerType);
            // Stays null for order types that the switch below does not handle; it is the type the
            // joker manager uses to resolve placeholders in the message lines.
            Type jokerSupport = null; //Joker subtype

            //Ermittlung, welche Buchungsdaten der Mpp verwenden soll
            switch ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue)
            {
                // Each case picks the default-text category and placeholder type for its format.
                // Each case also requires control rights on the matching area (payrun for creditor
                // payments, direct debit for the debit formats) and stops with NoPermission
                // without them. LSVPlus and any other type match no case and skip both.
                case TzPaymentOrderType.Pain001:
                    type = TzJokerType.MPP_MessagLines_CH02;
                    jokerSupport = typeof(TzPAIN001Jokers);
                    if (!TZ_CI.Access(TzAccessArea.Payrun, TzAccessMethod.Control))
                    {
                        return TzCommandError.NoPermission;
                    }

                    break;
                // LSV and DD share the same text category and placeholder type and differ only in
                // how their records are assembled later.
                case TzPaymentOrderType.LSV:
                    type = TzJokerType.MPP_MessagLines_LSV;
                    jokerSupport = typeof(TzLSVJokers);
                    if (!TZ_CI.Access(TzAccessArea.Debtor_Direct, TzAccessMethod.Control))
                    {
                        return TzCommandError.NoPermission;
                    }
                    break;
                case TzPaymentOrderType.DD:
                    type = TzJokerType.MPP_MessagLines_LSV;
                    jokerSupport = typeof(TzLSVJokers);
                    if (!TZ_CI.Access(TzAccessArea.Debtor_Direct, TzAccessMethod.Control))
                    {
                        return TzCommandError.NoPermission;
                    }
                    break;
                case TzPaymentOrderType.Pain008:
                    type = TzJokerType.MPP_MessagLines_CH03;
                    jokerSupport = typeof(TzPAIN008Jokers);
                    if (!TZ_CI.Access(TzAccessArea.Debtor_Direct, TzAccessMethod.Control))
                    {
                        return TzCommandError.NoPermission;
                    }
                    break;
            }

            DataTable messageLines = null;

            // Loads the default texts of the chosen category; passing -1 is part of this call's
            // contract and is not interpreted here.
            returnValue = OnDefaultText.GetTextByType(TZ_CI, type, ref messageLines, -1);

            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }

            // A single row with four empty message lines. Any line that has no default text
            // therefore expands to an empty string instead of a missing value.
            DataTable messageLineTable = new DataTable();
            messageLineTable.Columns.Add("messageLine1", typeof(string));
            messageLineTable.Columns.Add("messageLine2", typeof(string));
            messageLineTable.Columns.Add("messageLine3", typeof(string));
            messageLineTable.Columns.Add("messageLine4", typeof(string));
            messageLineTable.Rows.Add(messageLineTable.NewRow());
            messageLineTable.Rows[0]["messageLine1"] = string.Empty;
            messageLineTable.Rows[0]["messageLine2"] = string.Empty;
            messageLineTable.Rows[0]["messageLine3"] = string.Empty;
            messageLineTable.Rows[0]["messageLine4"] = string.Empty;

            foreach (DataRow dr in messageLines.Rows)
            {
                // textIndex selects the column. Values 1 to 4 fill messageLine1 to messageLine4;
                // any other index names a column that does not exist, and DataRow raises an
                // exception. When two rows share an index, the later row wins.
                messageLineTable.Rows[0]["messageLine" + dr["textIndex"].ToString()] = dr["text"];
            }


            #endregion
            #region Datenselektion Sender
            TzDataTable dbClient = null;
            dbManager.Table = TzTable.Client;
            dbManager.SelFlt = dbManager.SelFlt.All;
            // der Mandant hat in diesem Schema kein Land: sein Land ist das Vorgabeland (IsDefault.defCountryFID, unten)
            dbManager.FrnFlt = dbManager.FrnFlt.Empty;
            // FrnFlt is set empty so that only the client's own columns are read.
            dbManager.Criteria.Add(TzClientFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            returnValue = dbManager.dbSelect(out dbClient);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }

            DataTable dbProfile = null;
            // Only the free-invoice-number flag and the default country code are selected.
            // defCountryCode is the country used for every postal address built below.
            dbManager.Table = TzTable.IsDefault;
            // Vorgaben des Mandanten, wie CreateOrderRecord sie liest (freie Rechnungsnummer), und sein Land
            dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.useDebtorFreeInvoiceNum;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzIsDefaultFrnFilter.defCountryCode;
            dbManager.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            returnValue = dbManager.dbSelect(out dbProfile);
            if (returnValue != TzCommandError.NoError)
            {
                return returnValue;
            }
            #endregion
            #region Checks ESR          
            // Collects validation errors from every detail rather than stopping at the first one.
            // Any entry turns the whole run into a TableError at the end.
            TzErrorProtocol protocolEsr = new TzErrorProtocol(TzTable.Invoice);
            #endregion



            #region data query
            // Working list that is passed into CreateOrderRecord and read back afterwards. For DD,
            // pain.001 and pain.008 it is drained and cleared after each detail; for LSV it is
            // never cleared in the loop, so it holds the records of all details until the final
            // switch.
            var directDebitPostalRecords = new ArrayList();

            // Holds at most one TzDirectDebitPaymentOrder, created for the first detail of a DD
            // order and shared by all later details.
            ArrayList directDebitRecords = new ArrayList();

            // One creditor payment block per detail; all of them are added to the pain.001 message
            // at the end.
            List<ZALVILIX.ICreditorPayment> pain001CreditorPayments = new List<ZALVILIX.ICreditorPayment>();

            // One debtor payment block per detail, serialized as a single pain.008 message at the
            // end.
            List<ZALVILIX.DebtorPayment> pain008DebtorPayments = new List<ZALVILIX.DebtorPayment>();

            // Set from the bank clearing number of the latest bank found. If a detail's bank has
            // no row, the value from an earlier detail is kept.
            bool isPFCode = false;

            // Null until the first record is created. Because isRecurringCor1 is always false
            // below, it becomes false at the first record and stays false.
            bool? is008V2 = null;


            // Both versions are taken from the first detail's bank settings. Every later detail
            // must carry the same version, or the run stops.
            ZALVILIX.SpecificationVersion? pain001SpecificationVersion = null;
            ZALVILIX.Pain008SpecificationVersion? pain008Version = null;
            // Main pass, once per detail: it loads that detail's payment data, builds records from
            // its transactions, then packs them into the structure of the order type.
            foreach (TzDataRow paymentOrderDetailRow in paymentorderDetail.Rows)
            {
                // Both amounts are reset for every detail, so the instant-payment limit applies to
                // the sum of one detail and not to the whole order.
                decimal instantPaymentAmount = 0;
                decimal instantPaymentAmountMax = 0;

                #region Fill in payment transaction information
                // Reads the payment that this detail refers to; its paymentID later restricts the
                // posting query.
                dbManager.Table = TzTable.Payment;
                dbManager.SelFlt = dbManager.SelFlt.All;
                // Postfinance-Code, Zustand und Art der Zahlung eines anderen Schemas: hier liest der Auftrag Bank und Zahlungsweg der Rechnung
                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPaymentFrnFilter.IsInstant;
                dbManager.Criteria.Add(TzPaymentFilter.PaymentID, TzSQLOperator.Equal, paymentOrderDetailRow[TzPaymentOrderDetailFilter.PaymentFID].GuidValue, true);
                DataTable payments = null;
                returnValue = dbManager.dbSelect(out payments);
                if (returnValue != TzCommandError.NoError)
                {
                    return returnValue;
                }

                //Ermittlung is instant
                DataTable dbPaymentRun = null;
                // The payment run row supplies the bank account, the value and document dates, and
                // the isInstant flag for this detail.
                dbManager.Table = TzTable.PaymentRun;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.All;
                dbManager.Criteria.Add(TzPaymentRunFilter.PaymentRunID, TzSQLOperator.Equal, paymentOrderDetailRow[TzPaymentOrderDetailFilter.PaymentFID].GuidValue, true);
                returnValue = dbManager.dbSelect(out dbPaymentRun);
                if (returnValue != TzCommandError.NoError)
                {
                    return returnValue;
                }

                #region GET AND CHECK FREE BANK ACCOUNTS
                // The account key comes from the payment run's bankAccountFID column, cast to int.
                dbManager.Table = TzTable.BankAccount;
                dbManager.SelFlt = dbManager.SelFlt.All;
                // die Einstellungen der Bank (MppDataGen = publicSettings) sind eine Spalte des Bankkontos
                dbManager.FrnFlt = dbManager.FrnFlt.Empty;
                dbManager.Criteria.Add(TzBankAccountFilter.BankAccountID, TzSQLOperator.Equal, (int)dbPaymentRun.Rows[0]["bankAccountFID"], true);
                TzDataTable bankAccount = null;
                returnValue = dbManager.dbSelect(out bankAccount);
                if (returnValue != TzCommandError.NoError)
                {
                    return returnValue;
                }

                if (bankAccount.Rows.Count == 0)
                {
                    //It seems that the payment order contains data, that are not referenced properly. 
                    //These cases should be catched before we reach this point, so should be never reached. 
                    return TzCommandError.CanNotDoThis;
                }

                TzDataRow bankAccountRow = new TzDataRow(bankAccount.Rows[0], false);
                // Bank-specific generator settings (specification versions and instant-payment
                // options) are deserialized from the account's MppDataGen column.
                SelviRel.PublicSettings dataGenDetails = DradeRia.PaymentOrder.PublicSettingsSerializer.Deserialize(bankAccountRow[TzBankAccountFilter.MppDataGen].StringTrimValue);





                // Only pain.001 orders collect instant-payment data. Support flags are ANDed, so a
                // single account without support makes the flag false for all later details.
                if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue == TzPaymentOrderType.Pain001)
                {
                    // The first detail's version is taken as the reference. For example, if detail
                    // 1 uses one version and detail 2 another, the run stops at detail 2 with
                    // NotAllCompaniesUsingSamePain001Version.
                    if (pain001SpecificationVersion == null)
                    {
                        //First time we process the settings
                        pain001SpecificationVersion = dataGenDetails.Pain001Settings.SpecificationVersion;
                    }
                    else
                    {
                        if (pain001SpecificationVersion != dataGenDetails.Pain001Settings.SpecificationVersion)
                        {
                            //Versions not consistant within one payment run, abort.
                            return TzCommandError.NotAllCompaniesUsingSamePain001Version;
                        }
                    }

                    //Addd information for each companie. If one has no value, we never will support 
                    instantPaymentAmountMax = dataGenDetails.InstantPaymentSettings.AmountLimit;
                    // A running AND over the details processed so far. The check in the pain.001
                    // block sees only those details, not the details still to come.
                    instantpaymentSupported &= dataGenDetails.InstantPaymentSettings.Supported;
                    // Batch booking support is combined the same way; it is checked only for
                    // instant orders that ask for batch booking.
                    batchBookingSupported &= dataGenDetails.InstantPaymentSettings.BatchBookingSupported;

                    //Use ITP is normaly not used in the IPO lodgement, so it does not need to be checked if companies differ in use of ITP.
                    useItpBooking = dataGenDetails.InstantPaymentSettings.UseItp;

                    //Lodgement are splitted into instant and non instant
                    if (isInstant == null)
                    {
                        // The first detail fixes whether the order is instant. Any later payment
                        // run with a different flag ends the run with
                        // PaymentRunChangedInstantPayment.
                        isInstant = (bool)dbPaymentRun.Rows[0]["isInstant"];
                    }
                    else
                    {
                        if (isInstant != (bool)dbPaymentRun.Rows[0]["isInstant"])
                        {
                            return TzCommandError.PaymentRunChangedInstantPayment;
                        }
                    }
                }

                // Added for every detail, so an account shared by several details appears once per
                // detail in the returned table.
                bankAccountIDs.Rows.Add(bankAccountRow);

                TzDataTable bank = null;
                // LSVPlus orders never load the bank, so bank stays null for them.
                if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue != TzPaymentOrderType.LSVPlus)
                {
                    dbManager.Table = TzTable.Bank;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzBankFilter.BC | TzBankFilter.BICFI;
                    dbManager.Criteria.Add(TzBankFilter.BankID, TzSQLOperator.Equal, bankAccount.Rows[0][TzBankAccountFilter.BankFID].IntValue, true);

                    returnValue = dbManager.dbSelect(out bank);
                    if (returnValue != TzCommandError.NoError)
                    {
                        return returnValue;
                    }

                    // Only the clearing number (BC) and BIC are selected. Later blocks read the
                    // BIC and need a bank row, or they return ObjectNotFound.
                    if (bank.Rows.Count > 0)
                    {
                        isPFCode = IsPFCode(bank.Rows[0][TzBankFilter.BC].StringTrimValue);
                    }
                }
                #endregion
                #region MSI records for direct debit
                // Payment types produced for this detail, without duplicates. The pain.001 block
                // uses the list to reject cheques mixed with other types.
                var paymentTypes = new List<TzPaymentType>();
                foreach (TzDataRow dr in paymentorderTransaction.Rows)
                {
                    // Keeps only the transactions that belong to the current detail.
                    if (!(dr[TzPaymentOrderTransactionFilter.PaymentOrderDetailFID].GuidValue != paymentOrderDetailRow.Guid))
                    {
                        List<Guid> invoiceIDNumbers = new List<Guid>();
                        // Collects the invoices that the payment-order invoice rows link to this
                        // transaction through PostingFID.
                        foreach (TzDataRow dr2 in paymentorderInvoice.Rows)
                        {
                            if (dr2[TzPaymentOrderInvoiceFilter.PostingFID].GuidValue == dr.Guid)
                            {
                                invoiceIDNumbers.Add(dr2[TzPaymentOrderInvoiceFilter.InvoiceFID].GuidValue);
                            }
                        }

                        // The posting table is reused by PreparePostings and must then hold
                        // exactly the one row this transaction is built from.
                        DataTable postingTable = null;
                        //Build posting table
                        dbManager.Table = TzTable.Posting;
                        // die Buchung des Laufs auf die Rechnung mit Partei, Zahlungsweg und Währung, wie PreparePostings sie
                        // gruppiert (ESR-Art, Referenz und Gegenpartei der Buchung sind Spalten eines anderen Schemas: der Auftrag
                        // liest sie aus Rechnung und Zahlungsweg, CreateOrderRecord)
                        dbManager.SelFlt = dbManager.SelFlt.All;
                        dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.partyFID | TzPostingFrnFilter.payMethodFID | TzPostingFrnFilter.payTypeFID | TzPostingFrnFilter.currencyUnit | TzPostingFrnFilter.currencyCode;
                        // Restricts postings to this detail's payment; the IN criterion on
                        // invoiceIDNumbers below narrows them to this transaction's invoices.
                        dbManager.Criteria.Add(TzPostingFilter.PaymentFID, TzSQLOperator.Equal, (Guid)payments.Rows[0]["paymentID"], true);
                        dbManager.Criteria.Add(TzPostingFilter.InvoiceFID, TzSQLOperator.In, invoiceIDNumbers, true);
                        returnValue = dbManager.dbSelect(out postingTable);
                        if (returnValue != TzCommandError.NoError)
                        {
                            return returnValue;
                        }


                        // Filled by reference in PreparePostings; it is not read again in this
                        // method.
                        Dictionary<Guid, Guid> guidToIntPostingMap = null;

                        // The two combine flags exist only on pain.001 settings. For any other
                        // settings type the cast yields null and both flags default to false.
                        var combineFremdwahrung = (generalSettings as IxtaVik.PaymentOrder.IPain001Settings)?.CombineFremdwahrung ?? false;//Default value if not set is false
                        var combineIBAN = (generalSettings as IxtaVik.PaymentOrder.IPain001Settings)?.CombineIBAN ?? false;//Default value if not set is false

                        // The person role comes from an attribute on the order type.
                        // PreparePostings may group postings according to the two combine flags.
                        returnValue = PreparePostings(TZ_CI, postingTable, TzAttributProvider.GetAttribute<TzPersonRoleAttribute>((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue).PersonRole, combineFremdwahrung, combineIBAN, ref guidToIntPostingMap);

                        if (returnValue != TzCommandError.NoError)
                        {
                            return returnValue;
                        }

                        #region MSI records for direct debit
                        // A transaction whose postings reduce to zero rows produces no record and
                        // no error.
                        if (postingTable.Rows.Count != 0)
                        {
                            //Alle Postings zu einer Zahlungen müssen zusammengehöre, daher auch in einem File sein.
                            if (postingTable.Rows.Count > 1)
                            {
                                // More than one row after grouping stops the whole run with
                                // Others. When a debugger is attached it breaks here first, so the
                                // data can be inspected.
                                if (System.Diagnostics.Debugger.IsAttached)
                                {
                                    System.Diagnostics.Debugger.Break();
                                }
                                return TzCommandError.Others;
                            }
                            else
                            {
                                // The invoice supplies the currency, party name, short name,
                                // number and document number that CreateOrderRecord and the
                                // message placeholders read.
                                DataTable dtInvoice = null;

                                dbManager.Table = TzTable.Invoice;
                                // die Rechnung mit Zahlungsweg, Referenz (payslipCode) und Währung, wie CreateOrderRecord und die
                                // Vorgabetexte (TzPAIN001Jokers) sie lesen
                                dbManager.SelFlt = dbManager.SelFlt.All;
                                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzInvoiceFrnFilter.currencyCode | TzInvoiceFrnFilter.partyName | TzInvoiceFrnFilter.partyShortName | TzInvoiceFrnFilter.partyNum | TzInvoiceFrnFilter.docNum;
                                dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, postingTable.Rows[0]["invoiceFID"], true);
                                dbManager.dbSelect(out dtInvoice);
                                if (returnValue != TzCommandError.NoError)
                                {
                                    return returnValue;
                                }

                                // A posting whose invoice cannot be found stops the run with
                                // CanNotDoThis.
                                if (dtInvoice == null || dtInvoice.Rows.Count == 0)
                                {
                                    return TzCommandError.CanNotDoThis;
                                }

                                // Each of the four templates is trimmed and its placeholders are
                                // filled from the invoice row with the placeholder type chosen
                                // earlier. When jokerSupport is null (types outside the switch),
                                // that null is passed on.
                                MessageLine message = new MessageLine(
                                        TzJokerManager.GetString(messageLineTable.Rows[0]["messageLine1"].ToString().Trim(), jokerSupport, dtInvoice),
                                        TzJokerManager.GetString(messageLineTable.Rows[0]["messageLine2"].ToString().Trim(), jokerSupport, dtInvoice),
                                        TzJokerManager.GetString(messageLineTable.Rows[0]["messageLine3"].ToString().Trim(), jokerSupport, dtInvoice),
                                        TzJokerManager.GetString(messageLineTable.Rows[0]["messageLine4"].ToString().Trim(), jokerSupport, dtInvoice));

                                // Starts as a one-item NoError list, the shape that
                                // CreateOrderRecord also returns on success.
                                var protokollListe = new List<TzCommandError>() { TzCommandError.NoError };

                                try
                                {
                                    //Zahlungskonditionen werden nirgends gecheckt.
                                    decimal x = decimal.Round((decimal)postingTable.Rows[0]["fcAmount"], 2);
                                    // decimal.Round rounds half to even: fcAmount 12.345 gives
                                    // 12.34 and 12.355 gives 12.36. This rounded value is both
                                    // added to the detail's instant total and passed to the
                                    // record.
                                    instantPaymentAmount = instantPaymentAmount + x;
                                    // The currency code is read as a string cast, so the posting
                                    // query must return currencyCode as a non-null string.
                                    string currencyCode = (string)postingTable.Rows[0]["currencyCode"];

                                    TzPaymentType generation;
                                    // The position number is passed by reference to
                                    // CreateOrderRecord; the changed value is not read back in
                                    // this method.
                                    int pTPosID = dr[TzPaymentOrderTransactionFilter.PaymentOrderTransactionPosID].IntValue;
                                    // Returns the record errors and, through generation, the
                                    // payment type chosen. For non-pain.001 orders isInstant is
                                    // still null, so false is passed.
                                    protokollListe = CreateOrderRecord(TZ_CI, x, currencyCode, generalSettings, dtInvoice.Rows[0], message, (TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue, ref pTPosID, paymentOrderRow, paymentOrderDetailRow, dr, directDebitPostalRecords, dbPaymentRun, dbProfile, dbClient, bank, bankAccount, tmp, out generation, isPFCode, isInstant ?? false);

                                    // die Zahlungsarten dieses Schemas (TzPaymentType) kennen keinen wiederkehrenden COR1-Einzug (pain.008 V2)
                                    bool isRecurringCor1 = false;
                                    // The first record fixes is008V2. For pain.008 a later record
                                    // with a different value would stop the run, but with
                                    // isRecurringCor1 fixed to false every record has the same
                                    // value.
                                    if (is008V2 == null)
                                    {
                                        is008V2 = isRecurringCor1;
                                    }
                                    else if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue == TzPaymentOrderType.Pain008 && is008V2.Value != isRecurringCor1)
                                    {
                                        return TzCommandError.MixtureOfV1andV2RecurrencesDetected;
                                    }

                                    // Each payment type is recorded only once.
                                    if (!paymentTypes.Contains(generation))
                                    {
                                        paymentTypes.Add(generation);
                                    }
                                    
                                    // A lone NoError means success and is cleared, so only real
                                    // errors reach the protocol.
                                    if (protokollListe.Count == 1 && protokollListe[0] == TzCommandError.NoError)
                                    {
                                        protokollListe.Clear();
                                    }
                                }
                                catch (ESRException err)
                                {
                                    // A thrown ESRException becomes a single protocol entry with
                                    // its own error code, and the loop continues with the next
                                    // transaction.
                                    protokollListe = new List<TzCommandError>() { err.CommandError };
                                }
                                // Every error is logged against the invoice row, so the returned
                                // table shows which invoice failed.
                                if (protokollListe.Count > 0)
                                {
                                    foreach (TzCommandError item in protokollListe)
                                    {
                                        protocolEsr.Add(new TzErrorItem(item, new TzDataRow(dtInvoice.Rows[0])));
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                #endregion
                #region List with more than one record for direct debit and SCT, all records have to be present till here
                #region DD
                // All DD records go into the one order created for the first detail, with that
                // detail's value date, incremental number and the SenderID from the DD settings.
                if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue == TzPaymentOrderType.DD)
                {
                    TzDirectDebitPaymentOrder debit = null;
                    // The settings are cast to the DD type here without a null check; a settings
                    // string of another kind would fail at this point.
                    if (directDebitRecords.Count == 0)
                    {
                        debit = new TzDirectDebitPaymentOrder(((DateTime)dbPaymentRun.Rows[0]["valueDate"]).Date, paymentOrderDetailRow[TzPaymentOrderDetailFilter.IncrementalNo].IntValue, (generalSettings as IxtaVik.PaymentOrder.ReceivablesOrderSettings_DebitDirect).SenderID);
                        directDebitRecords.Add(debit);
                    }
                    else
                    {
                        debit = directDebitRecords[0] as TzDirectDebitPaymentOrder;
                    }

                    foreach (TzDirectDebitPostalRecord debitPostalRecord in directDebitPostalRecords)
                    {
                        // The check runs once per record. A detail with no records skips it, while
                        // a detail whose run has another value date returns
                        // DDLMDueDateDoesNotMatch.
                        if (((DateTime)dbPaymentRun.Rows[0]["valueDate"]).Date != debit.DueDate)
                        {
                            return TzCommandError.DDLMDueDateDoesNotMatch;
                        }

                        debit.AddRecord(debitPostalRecord);
                    }
                    // Cleared so that the next detail starts with an empty working list.
                    directDebitPostalRecords.Clear();
                }
                #endregion
                #region Pain001
                // Builds one pain.001 payment block from this detail's bank account, run dates and
                // the records just created.
                if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue == TzPaymentOrderType.Pain001)
                {
                    IxtaVik.PaymentOrder.IPain001Settings pain001Settings = generalSettings as IxtaVik.PaymentOrder.IPain001Settings;
                    // A cheque may only stand alone. With types Cheque and another type in one
                    // detail, the run stops with ChequeCanNotBeCombined.
                    if (paymentTypes.Contains(TzPaymentType.Cheque) && paymentTypes.Count > 1)
                    {
                        return TzCommandError.ChequeCanNotBeCombined;
                    }
                    #region CreditorPayment
                    // The payment information ID is derived from the order and detail rows by
                    // TzPaymentOrderHelper.
                    ZALVILIX.ICreditorPayment iCreditor = new ZALVILIX.CreditorPayment();
                    iCreditor.PmtInfId = TzPaymentOrderHelper.GetOrderDetailID(paymentOrderRow, paymentOrderDetailRow);
                    // The method is CHK only when the detail's records are cheques; every other
                    // detail becomes a transfer (TRF).
                    iCreditor.PmtMtd = !paymentTypes.Contains(TzPaymentType.Cheque) ? ZALVILIX.PaymentMethodCode.TRF : ZALVILIX.PaymentMethodCode.CHK;
                    iCreditor.BtchBookg = pain001Settings.IsBatchBooking;
                    iCreditor.ReqdExctnDt = ((DateTime)dbPaymentRun.Rows[0]["docDate"]).Date;


                    // Express payments get priority HIGH; otherwise the priority is left as the
                    // class sets it.
                    if (pain001Settings.IsExpressPayment)
                    {
                        iCreditor.InstrPrty = ZALVILIX.PriorityCode.HIGH;
                    }

                    // isInstant was set for this detail above, so Value does not throw here.
                    iCreditor.IsInstant = isInstant.Value;

                    iCreditor.UseItp = useItpBooking;

                    // Instant orders need all three checks: support, amount limit and batch
                    // booking. Non-instant orders skip them.
                    if (isInstant.Value == true)
                    {
                        if (!instantpaymentSupported)
                        {
                            return TzCommandError.BankAccountIPOnotSupported;
                        }

                        // For example, with a limit of 5000 and this detail's postings of 3000 and
                        // 2500, the total of 5500 exceeds it. A localized message with the
                        // formatted limit is added to TZ_CI, and the run returns
                        // UnformattedMessage.
                        if (instantPaymentAmount > instantPaymentAmountMax)
                        {
                            ObbenixLocalizer lz = new ObbenixLocalizer();
                            string meldung = String.Format(
                            lz.LocalizeBy(TZ_CI.LocLanguageID, "ID_PAYMENT_RUN_TOTAL_AMOUNT_IS_HIGHER_THAT_ALLOWED", TzLocalization.Localize("ID_PAYMENT_RUN_TOTAL_AMOUNT_IS_HIGHER_THAT_ALLOWED")).text,TzFormat.Convert0CurrencyToString(instantPaymentAmountMax, false));
                            TZ_CI.AddErrorMessage(meldung);
                            return TzCommandError.UnformattedMessage;
                        }

                        // Batch booking that the accounts do not support is rejected only for
                        // instant payments.
                        if (iCreditor.BtchBookg == true && !batchBookingSupported)
                        {
                            return TzCommandError.BankAccountBatchBookingNotSupported;
                        }
                    }
                    // The paying party is the client itself: its name and address, with the
                    // country taken from the profile.
                    iCreditor.Dbtr.Nm = dbClient.Rows[0][TzClientFilter.Name1].StringTrimValue;

                    // FillPostalAddress writes into the block's address and returns problems with
                    // the client's data. These problems are logged against the client row instead
                    // of stopping the run.
                    List<TzCommandError> esrProtocolEsrList = FillPostalAddress(iCreditor.Dbtr.PstlAdr, dbClient.Rows[0][TzClientFilter.HouseNr].StringTrimValue, dbClient.Rows[0][TzClientFilter.PostalCode].StringTrimValue, dbClient.Rows[0][TzClientFilter.City].StringTrimValue, Convert.ToString(dbProfile.Rows[0]["defCountryCode"]).Trim());
                    if (esrProtocolEsrList.Count > 0)
                    {
                        foreach (TzCommandError item in esrProtocolEsrList)
                        {
                            protocolEsr.Add(new TzErrorItem(item, new TzDataRow(dbClient.Rows[0], false)));
                        }
                    }



                    // Spaces are removed, so "CH00 1234 5678" becomes "CH0012345678".
                    iCreditor.DbtrAcct.IBAN = bankAccount.Rows[0][TzBankAccountFilter.IBANCode].StringTrimValue.Replace(" ", String.Empty);
                    // 006 schreibt die Kontoart als ISO-Code und kennt keine Art für Sammel- oder Einzelbuchung
                    // (PoolingAccount/DepositTransferAccount): die Sammelbuchung steht in BtchBookg, die Kontoart bleibt leer
                    iCreditor.Tp = ZALVILIX.CashAccountType.NONE;

                    // A bank row is required; this also covers the case where the bank was never
                    // queried or was not found.
                    if (bank == null || bank.Rows.Count == 0)
                    {
                        return TzCommandError.ObjectNotFound;
                    }
                    iCreditor.Bank.BICFI = bank.Rows[0][TzBankFilter.BICFI].StringTrimValue;

                    // Each record of a pain.001 order must be an ICreditorPaymentDetail; foreach
                    // casts each item and throws if one is of another type.
                    foreach (ZALVILIX.ICreditorPaymentDetail creditorItem in directDebitPostalRecords)
                    {
                        iCreditor.CdtTrfTxInf.Add(creditorItem);
                    }
                    // The block is added even when it holds no transactions, for example when
                    // every posting was skipped.
                    pain001CreditorPayments.Add(iCreditor);
                    // Clears the records so they are not moved into the next detail's block.
                    directDebitPostalRecords.Clear();
                    #endregion
                }
                #endregion
                #region Pain008
                // Builds one pain.008 block per detail, requiring a single pain.008 version across
                // the whole order in the same way as pain.001.
                if ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue == TzPaymentOrderType.Pain008)
                {
                    // The version comes from the first detail's bank settings; a mismatch later
                    // returns the same error code used for pain.001.
                    if(!pain008Version.HasValue)
                    {
                        pain008Version = dataGenDetails.Pain008Settings.SpecificationVersion;
                    }
                    else
                    {
                        if(pain008Version != dataGenDetails.Pain008Settings.SpecificationVersion)
                        {
                            //Versions not consistant within one payment run, abort.
                            return TzCommandError.NotAllCompaniesUsingSamePain001Version;
                        }
                    }
                    // The settings are cast without a check; a null result would throw at
                    // IsBatchBooking below.
                    IxtaVik.PaymentOrder.IPain008Settings pain008Settings = generalSettings as IxtaVik.PaymentOrder.IPain008Settings;

                    ZALVILIX.DebtorPayment iDebitor = new ZALVILIX.DebtorPayment();
                    iDebitor.PmtInfId = TzPaymentOrderHelper.GetOrderDetailID(paymentOrderRow, paymentOrderDetailRow);
                    iDebitor.ReqdColltnDt = ((DateTime)dbPaymentRun.Rows[0]["docDate"]).Date;

                    iDebitor.Cdtr.Nm = dbClient.Rows[0][TzClientFilter.Name1].StringTrimValue;

                    //Check validity
                    List<TzCommandError> esrProtocolEsrList = FillPostalAddress(iDebitor.Cdtr.PstlAdr, dbClient.Rows[0][TzClientFilter.HouseNr].StringTrimValue, dbClient.Rows[0][TzClientFilter.PostalCode].StringTrimValue, dbClient.Rows[0][TzClientFilter.City].StringTrimValue, Convert.ToString(dbProfile.Rows[0]["defCountryCode"]).Trim());
                    if (esrProtocolEsrList.Count > 0)
                    {
                        foreach (TzCommandError item in esrProtocolEsrList)
                        {
                            protocolEsr.Add(new TzErrorItem(item, new TzDataRow(dbClient.Rows[0], false)));
                        }
                    }

                    if (bank == null || bank.Rows.Count == 0)
                    {
                        return TzCommandError.ObjectNotFound;
                    }
                    // Batch booking for pain.008 comes from the order settings, with no check
                    // against the bank account.
                    iDebitor.BtchBookg = pain008Settings.IsBatchBooking;
                    iDebitor.CdtrAgt.BICFI = bank.Rows[0][TzBankFilter.BICFI].StringTrimValue;
                    iDebitor.CdtrAgt.BC = bank.Rows[0][TzBankFilter.BC].StringTrimValue;

                    // With is008V2 false or null, the creditor agent also gets the account's
                    // Org_ID.
                    if (!(is008V2 ?? false))
                    { 
                        iDebitor.CdtrAgt.Id = bankAccount.Rows[0][TzBankAccountFilter.Org_ID].StringTrimValue;
                    }

                    // The sender ID always comes from the first bank account collected, that is,
                    // the first detail's account, even when later details use other accounts.
                    iDebitor.SenderId = bankAccountIDs.Rows[0][TzBankAccountFilter.Group_Id].StringTrimValue;

                    // The service level follows isPFCode, which holds the state of the latest bank
                    // found.
                    if (isPFCode)
                    {
                        iDebitor.PmtTpInf.SvcLvl = ZALVILIX.DebtorServiceLevel.SDVA;
                    }
                    else
                    {
                        iDebitor.PmtTpInf.SvcLvl = ZALVILIX.DebtorServiceLevel.SEPA;
                    }





                    //Not IBAN capable

                    if (String.IsNullOrWhiteSpace(bankAccount.Rows[0][TzBankAccountFilter.IBANCode].StringTrimValue))
                    {
                        // An account without an IBAN is identified by its account number;
                        // otherwise the IBAN is used with spaces removed.
                        iDebitor.CdtrAcct.Id = bankAccount.Rows[0][TzBankAccountFilter.BankAccountNo].StringTrimValue;
                    }
                    else
                    {
                        iDebitor.CdtrAcct.IBAN = bankAccount.Rows[0][TzBankAccountFilter.IBANCode].StringTrimValue.Replace(" ", String.Empty);
                    }


                    // The local instrument is taken from the order's pain.008 settings.
                    iDebitor.PmtTpInf.LclInstrm = pain008Settings.DebtorInstrument;





                    // Each record must be a DebtorPaymentDetail, or the cast in foreach throws.
                    foreach (ZALVILIX.DebtorPaymentDetail debitorItem in directDebitPostalRecords)
                    {
                        iDebitor.DrctDbtTxInf.Add(debitorItem);
                    }
                    pain008DebtorPayments.Add(iDebitor);
                    // Clears the working list before the next detail.
                    directDebitPostalRecords.Clear();
                }
                #endregion
                #endregion
                #endregion
            }

            #endregion
            #region Rückgabeprotokoll erstellen
            // A single error from any detail blocks the whole file. The caller gets the error
            // table and TableError, and orderString stays empty.
            if (protocolEsr.Count > 0)
            {
                TZ_CI.AddOutTable(protocolEsr.ToDataTable());
                returnValue = TzCommandError.TableError;
                return returnValue;
            }
            #endregion

            #region generate final order strings
            // Serializes the collected data by order type. Types with no case here, such as
            // LSVPlus, return NoError with an empty string.
            switch ((TzPaymentOrderType)paymentOrderRow[TzPaymentOrderFilter.PaymentOrderType].IntValue)
            {
                // DD orders convert each collected order to text and concatenate them. Since only
                // one order is ever created, this is that order's text.
                case TzPaymentOrderType.DD:


                    #region dgb

                    // if there are more than one direct debit postal records,
                    // then the are only different plaintext => add them to order string
                    foreach (TzDirectDebitPaymentOrder item in directDebitRecords)
                    {
                        // Formatting errors surface as ESRException while the text is built and
                        // are returned as their command error.
                        try
                        {
                            orderString = orderString + item.ToString();
                        }
                        catch (ESRException ex)
                        {
                            return ex.CommandError;
                        }
                    }

                    #endregion


                    break;
                // LSV records are all collected here, since the detail loop never cleared them for
                // this type.
                case TzPaymentOrderType.LSV:

                    #region rgb
                    // The cast to LSV settings is not checked; settings of another kind would
                    // throw at SenderID.
                    IxtaVik.PaymentOrder.ReceivablesOrderSettings_LSV lsvSettings = generalSettings as IxtaVik.PaymentOrder.ReceivablesOrderSettings_LSV;

                    // The header uses the current time as its creation time, so two runs of the
                    // same order give different text.
                    TzLSVPlusOrder LsvPlusYellowBill = new TzLSVPlusOrder(lsvSettings.SenderID, lsvSettings.CreatorID
                        , DateTime.Now, lsvSettings.IsTest );

                    #region 875 records
                    // Every item must be a TzLSVPlus875Record, or the cast in foreach throws.
                    foreach (TzLSVPlus875Record post in directDebitPostalRecords)
                    {   
                        LsvPlusYellowBill.AddRecord(post);
                    }

                    // An LSV file may hold only one currency; mixed records return
                    // DifferentCurrenciesNotAllowed.
                    if(!LsvPlusYellowBill.IsSameCurrecny())
                    {
                        return TzCommandError.DifferentCurrenciesNotAllowed;
                    }

                    // orderString is still empty at this point, so it becomes exactly the LSV
                    // text.
                    orderString = orderString + LsvPlusYellowBill.ToString();

                    #endregion

                    #endregion

                    break;

                // The initiating party is the client again. The address check result is not used
                // here, since the same data was already checked per detail.
                case TzPaymentOrderType.Pain001:

                    #region new with enum
                    ZALVILIX.IParty body = new ZALVILIX.Party();
                    body.Nm = dbClient.Rows[0][TzClientFilter.Name1].StringTrimValue;
                    FillPostalAddress(body.PstlAdr, dbClient.Rows[0][TzClientFilter.HouseNr].StringTrimValue, dbClient.Rows[0][TzClientFilter.PostalCode].StringTrimValue, dbClient.Rows[0][TzClientFilter.City].StringTrimValue, Convert.ToString(dbProfile.Rows[0]["defCountryCode"]).Trim());
                    ZALVILIX.pain_001_001Manager pain001ISOSEpaManager;

                    // Enum comparison uses the underlying values. A null version (no details)
                    // makes the lifted comparison false and selects the older manager.
                    if (pain001SpecificationVersion >= ZALVILIX.SpecificationVersion.ISO_PAIN001_CH_2019_STAGING)
                    {
                        pain001ISOSEpaManager = new ZALVILIX.pain_001_001_09Manager(body);
                    }
                    else
                    {
                        pain001ISOSEpaManager = new ZALVILIX.pain_001_001_03_ch_02Manager(body);
                    }


                    // Software name, file version and message ID are set before any payment is
                    // added.
                    pain001ISOSEpaManager.SoftwareName = "Obbenix Financial Accounting";
                    pain001ISOSEpaManager.SoftwareVersion = TzUtils.GetFileVersion();
                    pain001ISOSEpaManager.MessageID = TzPaymentOrderHelper.GetOrderID(paymentOrderRow);


                    // Blocks are added in detail order.
                    foreach (var newXpain001_001_03Record in pain001CreditorPayments)
                    {
                        pain001ISOSEpaManager.AddPayment(newXpain001_001_03Record);
                    }

                    // Serialize replaces orderString with the full XML message.
                    orderString = pain001ISOSEpaManager.Serialize();

                    #endregion
                    break;
                // Builds the pain.008 message with the client as party; its address check result
                // is not used here either.
                case TzPaymentOrderType.Pain008:

                    ZALVILIX.IParty body008 = new ZALVILIX.Party();

                    body008.Nm = dbClient.Rows[0][TzClientFilter.Name1].StringTrimValue;
                    FillPostalAddress(body008.PstlAdr, dbClient.Rows[0][TzClientFilter.HouseNr].StringTrimValue, dbClient.Rows[0][TzClientFilter.PostalCode].StringTrimValue, dbClient.Rows[0][TzClientFilter.City].StringTrimValue, Convert.ToString(dbProfile.Rows[0]["defCountryCode"]).Trim());
                    ZALVILIX.pain_008_001Manager pain008_001ISOSEpaManager = null;

                    // is008V2 is null or false in every path shown, so the ch_03 manager is
                    // chosen; the version-specific factory would need is008V2 true.
                    if (!(is008V2 ?? false))
                    {
                        pain008_001ISOSEpaManager = new ZALVILIX.pain_008_001_02_ch_03Manager(body008);
                    }
                    else
                    {
                        // This path reads pain008Version.Value, which throws if no detail set a
                        // version.
                        pain008_001ISOSEpaManager = ZALVILIX.SpecificationHelper.GetSpecification(pain008Version.Value).CreateSepaManager(body008);
                    }

                    pain008_001ISOSEpaManager.SoftwareName = "Obbenix Financial Accounting";
                    pain008_001ISOSEpaManager.SoftwareVersion = TzUtils.GetFileVersion();
                    pain008_001ISOSEpaManager.MessageID = TzPaymentOrderHelper.GetOrderID(paymentOrderRow);


                    // Adds every debtor block in detail order before serializing.
                    foreach (var ipain008_001 in pain008DebtorPayments)
                    {
                        pain008_001ISOSEpaManager.AddPayment(ipain008_001);
                    }

                    // orderString is replaced by the serialized pain.008 XML.
                    orderString = pain008_001ISOSEpaManager.Serialize();
                    break;
            }


            #endregion
            #region Return bank accounts
            // Returns the bank account rows in detail order, one per detail, including duplicates.
            TZ_CI.AddOutTable(bankAccountIDs);
            #endregion
            // Reached only when no error occurred and the protocol is empty.
            return TzCommandError.NoError;
        }
        #endregion

        /// <summary>
        /// Bankenclearing-Nummer der Postfinance (IID 9000): ihre Lastschriften laufen über Debit Direct (SDVA)
        /// </summary>
        private static bool IsPFCode(string bankCode)
        {
            // Null becomes empty, then blanks and leading zeros are removed. For example, "
            // 009000" becomes "9000" and matches, while "90000" does not.
            string code = (bankCode ?? String.Empty).Trim().TrimStart('0');
            // Exact string comparison, so a code with letters or inner spaces never matches.
            return code == "9000";
        }
    }
}
