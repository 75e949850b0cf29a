/*
 * Gathers everything an invoice editor needs for one invoice and adds it to the client connection
 * as output tables: the invoice row, its pay methods, optional postings, parties, pay terms, user
 * accounts and default texts. GetInvoice first works out where the request came from (e-invoice,
 * QR bill, payslip or plain), then either loads the stored invoice or builds one from the request
 * row. For e-invoices it finds the supplier and turns the incoming Posting table into balanced
 * postings with VAT. For DMS, payslip and QR input it resolves pay methods, currency, default
 * postings and due dates. One TzDBManager is set up again for every query, and any error code is
 * returned at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LanviRa.ISO11649;
using IxtaVik;
using static JalraRex.SQLTransaction;
namespace JalraRex
{
    internal partial class OnInvoice : SQLTransaction
    {

        /// <summary>
        /// Returns cmde_NoError after adding its output tables to TZ_CI, or else the first error
        /// code it meets; tables added before an early return stay on TZ_CI. dr_Invoice is both
        /// input and working row: partyFID, payMethodFID, Authorized, personID and invoiceText can
        /// be written back into it. withAdditionalData turns parties, pay terms and user accounts
        /// on together. withPaymentPostings adds the payment postings of a stored invoice.
        /// analyzeInput false leaves the source unknown. docDate defaults to the request row's
        /// invoice date.
        /// </summary>
        internal static TzCommandError GetInvoice(TzNetClient TZ_CI, TzDataRow dr_Invoice, bool withAdditionalData, bool withPaymentPostings, bool analyzeInput = true, DateTime? docDate = null)
        {
            TzCommandError er = TzCommandError.cmde_NoError;
            // This one manager serves every query in the method. Each query reassigns at least the
            // table and adds its own criteria before calling dbSelect, dbCount or
            // dbSelectDistinct, so a new query must set everything it depends on and not rely on
            // an earlier setup.
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            // Parties are loaded only when additional data is requested and the ppID cell is not
            // negative. For example, ppID -1 turns them off even when withAdditionalData is true;
            // pay terms and user accounts do not have this extra condition.
            bool withParties = dr_Invoice[TzInvoiceFilter.ppID].IntValue >= 0 ? withAdditionalData : false;
            bool withPaymentTerm = withAdditionalData;
            bool withUserAccounts = withAdditionalData;

            Guid invoiceID = dr_Invoice.Guid;
            TzPersonRole personRole = (TzPersonRole)dr_Invoice[TzInvoiceFilter.personRoleFID].IntValue;
            // The payment type chooses the QR-bill source below and, in the e-invoice branch,
            // picks between pay methods of the same party.
            TzPaymentType frn_payType = (TzPaymentType)dr_Invoice[TzInvoiceFrnFilter.paymentType].IntValue;
            decimal totalAmount = dr_Invoice[TzInvoiceFilter.totalAmount].DecimalValue;
            decimal frn_forgivenAmount = dr_Invoice[TzInvoiceFilter.forgivenAmount].DecimalValue;
            // An unassigned exchangeRate cell becomes null rather than zero. Later code can then
            // tell "no rate given" from a real rate, and only the null case falls back to the
            // stored currency rate.
            decimal? exchangeRate = dr_Invoice[TzInvoiceFilter.exchangeRate].Assigned ? dr_Invoice[TzInvoiceFilter.exchangeRate].DecimalValue : default(decimal?);
            string frn_currencyCode = dr_Invoice[TzInvoiceFrnFilter.currencyCode].StringTrimValue;
            string frn_costCenterCode = dr_Invoice[TzInvoiceFrnFilter.costCenterCode].StringTrimValue;
            string frn_paymethodAccount = dr_Invoice[TzInvoiceFrnFilter.paymethodAccount].StringTrimValue;
            DateTime invoiceDate = dr_Invoice[TzInvoiceFilter.invoiceDate].DateValue;

            // A zero total with a forgiven amount uses the forgiven amount as the total: total 0
            // and forgiven 120 gives totalAmount 120. Only this local copy changes; dr_Invoice
            // keeps its zero total, and code that reads the row directly still sees 0.
            if (totalAmount == decimal.Zero && frn_forgivenAmount != decimal.Zero)
            {
                totalAmount = frn_forgivenAmount;
            }

            // Values read from the request row for the source-specific branches: the reference for
            // QR lookups, the payslip code for RF or ESR parsing, the XML for e-invoice detection,
            // and the currency ID and pay method ID that narrow pay method searches.
            string frn_reference = dr_Invoice[TzInvoiceFrnFilter.invoice_reference].StringTrimValue;
            string frn_payslipCode = dr_Invoice[TzInvoiceFilter.payslipCode].StringTrimValue;
            string frn_eINVOICE_XML = dr_Invoice[TzInvoiceFrnFilter.eInvoiceXML].StringTrimValue;
            int intCurrencyFID = dr_Invoice[TzInvoiceFrnFilter.currencyFID].IntValue;
            int partyFID = dr_Invoice[TzInvoiceFilter.partyFID].IntValue;
            int intPayMethodFID = dr_Invoice[TzInvoiceFilter.payMethodFID].IntValue;
            bool isCreateFromDMS = dr_Invoice[TzInvoiceFrnFilter.isCreateFromDMS].BooleanValue;
            string frn_additionalText = dr_Invoice[TzInvoiceFrnFilter.additionalText].StringTrimValue;
            // Authorized and byAuthorizer start from the request row. New creditor invoices
            // replace them below, and the final values are reported on generated invoices.
            bool Authorized = dr_Invoice[TzInvoiceFilter.Authorized].BooleanValue;
            string byAuthorizer = dr_Invoice[TzInvoiceFrnFilter.byAuthorizer].StringTrimValue;
            // Set when an e-invoice Total posting has no matching account; it is reported later as
            // the askAccounts column on the invoice row.
            bool askAccounts = false;

            // Source priority: a non-empty e-invoice XML comes first, then the QRcode payment
            // type, then a non-empty payslip code. Anything else, or analyzeInput false, stays
            // unknown and skips the source-specific branches. isCreateFromDMS still enters the
            // payslip/QR branch with an unknown source.
            InvoiceSource inputType = InvoiceSource.unknown;
            if (analyzeInput)
            {
                if (!string.IsNullOrEmpty(frn_eINVOICE_XML))
                {
                    inputType = InvoiceSource.eInvoice;
                }
                else
                {
                    if (frn_payType == TzPaymentType.QRcode)
                    {
                        inputType = InvoiceSource.qrBill;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(frn_payslipCode))
                        {
                            inputType = InvoiceSource.payslip;
                        }
                    }
                }
            }

            #region *** TIGIT IN ***
            // originalInvoiceDataT keeps a copy of the stored invoice so the payslip/QR/DMS branch
            // can rebuild dt_invoice from it. dt_invoice is the invoice table that is finally
            // output. dt_payMethod collects the candidate pay methods from the several lookups
            // below.
            DataTable originalInvoiceDataT = null;
            DataTable dt_invoice = null;
            DataTable dt_payMethod = null;

            // An empty Guid means a new invoice with no stored row to load, so dt_invoice is
            // exported straight from the request row.
            if (invoiceID == Guid.Empty)
            {
                // New creditor invoices not created from DMS take their authorization from the
                // current client's cache entry, which overrides the request's Authorized value.
                // When authorized, the current user becomes personID and their login becomes the
                // authorizer name reported later. Otherwise the authorizer name is emptied.
                if (personRole == TzPersonRole.PrsRoleCreditor && !isCreateFromDMS)
                {

                    Authorized = TZ_CI.sqlHelper.ClientCache[TZ_CI.ClientGUID][TzClientFilter.UserAuthorizeToManage].BooleanValue;
                    dr_Invoice[TzInvoiceFilter.Authorized].Value = Authorized;
                    if (Authorized)
                    {
                        dr_Invoice[TzInvoiceFilter.personID].Value = TZ_CI.UserID;
                        byAuthorizer = TZ_CI.Login;
                    }
                    else
                    {
                        byAuthorizer = string.Empty;
                    }
                }

                // Exports the primary fields plus cost center code and authorizer. Other foreign
                // fields of the request row do not reach this table unless a later branch rebuilds
                // it.
                dt_invoice = dr_Invoice.ExportToDataTable(TzFilter.EmptyFilter | dr_Invoice.TableInfo.FilterPrimary |
                                                                                 TzInvoiceFrnFilter.costCenterCode |
                                                                                 TzInvoiceFrnFilter.byAuthorizer);
            }
            else
            {
                // Stored invoice: reads every field of the row with this ID for the current client
                // and fiscal year. A query error returns at once. No matching row leaves
                // dt_invoice empty and skips the follow-up lookups.
                dbManager.Table = (TzTable)TzProductDB.InvoiceTable;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = dbManager.FrnFlt.Empty | invoiceFrnFilter;

                dbManager.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.equal, invoiceID);
                dbManager.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                dbManager.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                er = dbManager.dbSelect(out dt_invoice);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }

                if (dt_invoice.Rows.Count > 0)
                {
                    // The stored invoice date and party replace the request's values. As a result,
                    // the VAT period and the pay method lookups follow the saved invoice, not what
                    // the caller sent.
                    TzDataRow dr_original = new TzDataRow(dt_invoice.Rows[0]);
                    invoiceDate = dr_original[TzInvoiceFilter.invoiceDate].DateValue;
                    partyFID = dr_original[TzInvoiceFilter.partyFID].IntValue;
                    // The copy is taken before any column is added to dt_invoice, so a later
                    // rebuild starts from the stored values alone.
                    originalInvoiceDataT = dt_invoice.Copy();

                    // Checks whether the invoice belongs to a recurrent posting. Only the first
                    // linked posting and its first transaction are considered, and that
                    // transaction's isGenerated value goes into a new column on the invoice row.
                    dbManager.Table = (TzTable)TzProductDB.RecurrentPostingTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzRecurrentPostingFilter.RecurrentPostingID;
                    dbManager.Criteria.Add(TzRecurrentPostingFilter.invoiceFID, TzSQLOperator.equal, invoiceID);
                    TzDataTable recurrentPostingDT;
                    er = dbManager.dbSelect(out recurrentPostingDT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }

                    if (recurrentPostingDT.Rows.Count > 0)
                    {
                        Guid recurrentPostingID = recurrentPostingDT.Rows[0][TzRecurrentPostingFilter.RecurrentPostingID].GuidValue;
                        dbManager.Table = (TzTable)TzProductDB.RecurrentTransactionTable;
                        dbManager.SelFlt = dbManager.SelFlt.Empty;
                        dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzRecurrentTransactionFrnFilter.isGenerated;
                        dbManager.Criteria.Add(TzRecurrentTransactionFilter.recurrentPostingFID, TzSQLOperator.equal, recurrentPostingID);

                        TzDataTable recurrentTransactionDT;
                        er = dbManager.dbSelect(out recurrentTransactionDT);
                        if (er != TzCommandError.cmde_NoError)
                        {
                            return er;
                        }

                        if (recurrentTransactionDT.Rows.Count > 0)
                        {
                            // The column is created from the filter's name but filled through the
                            // literal "isRecurrentGenerated", so the two must match.
                            dt_invoice.Columns.Add(TzInvoiceFrnFilter.isRecurrentGenerated.ToString(), typeof(bool));
                            dt_invoice.Rows[0]["isRecurrentGenerated"] = recurrentTransactionDT.Rows[0][TzRecurrentTransactionFrnFilter.isGenerated].BooleanValue;
                        }
                    }

                    // Payment postings are added as their own output table. They are only fetched
                    // when the stored row was found, because this check sits inside that branch.
                    if (withPaymentPostings)
                    {
                        DataTable DocumentDelivery;
                        er = GetInvoicePaymentPostings(TZ_CI, new[] { invoiceID }, out DocumentDelivery);
                        if (er != TzCommandError.cmde_NoError)
                        {
                            return er;
                        }
                        TZ_CI.AddOutTable(DocumentDelivery);
                    }
                }
            }
            #endregion


            // The VAT period of the invoice date is needed by the e-invoice VAT lookup and by the
            // final transaction query. For a stored invoice, this is the stored date.
            TzCommandError err = OnAT.GetVatPeriodByDate(TZ_CI, invoiceDate, out int vatPeriodID);
            if (err != TzCommandError.cmde_NoError)
            {
                return err;
            }


            // E-invoice branch: finds the supplier and its pay method, turns the incoming Posting
            // table into postings with accounts and VAT, builds the invoice text, and finally
            // re-exports dt_invoice from the updated request row.
            if (inputType == InvoiceSource.eInvoice)
            {

                #region *** Find SUPPLIER for commande OBBENIX ***
                // Finds the creditor that supplies the default pay method and default invoice
                // account. With partyFID -1 the creditor is matched by comparing its eInvoiceID
                // with the eInvoiceXML value; otherwise it is matched on the given party.
                dbManager.Table = (TzTable)TzProductDB.CreditorTable;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzCreditorFilter.partyFID |
                                                          TzCreditorFilter.defPayMethodFID |
                                                          TzCreditorFilter.defInvoiceAccount;

                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzCreditorFrnFilter.commandeSupplier;

                dbManager.Criteria.Add(TzCreditorFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                if (dr_Invoice[TzInvoiceFilter.partyFID].IntValue == -1)
                {
                    dbManager.Criteria.Add(TzCreditorFilter.eInvoiceID, TzSQLOperator.equal, frn_eINVOICE_XML);
                }
                else
                {
                    dbManager.Criteria.Add(TzCreditorFilter.partyFID, TzSQLOperator.equal, dr_Invoice[TzInvoiceFilter.partyFID].IntValue);
                }

                TzDataTable supplierCommandeT;
                er = dbManager.dbSelect(out supplierCommandeT);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }


                // Without a matching creditor, all supplier-based work is skipped; dt_invoice is
                // still re-exported at the end of the branch.
                if (supplierCommandeT.Rows.Count > 0)
                {
                    partyFID = supplierCommandeT.Rows[0][TzCreditorFilter.partyFID].IntValue;
                    dr_Invoice[TzInvoiceFilter.partyFID].Value = partyFID;
                    // The creditor's default pay method is the fallback. A non-zero payment type
                    // on the request narrows the choice to this party's pay methods of that type.
                    var defPayMethodFID = supplierCommandeT.Rows[0][TzCreditorFilter.defPayMethodFID].IntValue;

                    if (dr_Invoice[TzInvoiceFrnFilter.paymentType].IntValue != 0)
                    {
                        dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                        dbManager.SelFlt = dbManager.SelFlt.Empty | TzPayMethodFilter.payMethodID
                                                                  | TzPayMethodFilter.iban
                                                                  | TzPayMethodFilter.reference;

                        dbManager.Criteria.Add(TzPayMethodFilter.partyFID, TzSQLOperator.equal, partyFID);
                        dbManager.Criteria.Add(TzPayMethodFilter.paymentType, TzSQLOperator.equal, dr_Invoice[TzInvoiceFrnFilter.paymentType].IntValue);

                        TzDataTable paymethodT;
                        er = dbManager.dbSelect(out paymethodT);
                        if (er != TzCommandError.cmde_NoError)
                        {
                            return er;
                        }

                        if (paymethodT.Rows.Count > 0)
                        {
                            // The first pay method of that type wins unless there are several.
                            // Then Transfer matches by IBAN and DirectDebit by reference, and any
                            // other type keeps the first row.
                            defPayMethodFID = paymethodT.Rows[0][TzPayMethodFilter.payMethodID].IntValue;

                            if (paymethodT.Rows.Count > 1)
                            {
                                TzPaymentType payType = (TzPaymentType)dr_Invoice[TzInvoiceFrnFilter.paymentType].IntValue;
                                switch (payType)
                                {
                                    case TzPaymentType.Transfer:
                                        foreach (TzDataRow dr in paymethodT.Rows)
                                        {
                                            // IBANs match as they are, or after padding either
                                            // side on the right with zeros to 15 characters.
                                            // Stored "CH12" pads to "CH1200000000000" and matches
                                            // a QR IBAN with that value; strings of 15 or more
                                            // characters are compared unchanged. The inner break
                                            // stops at the first match, and with no match the
                                            // first row's ID stays.
                                            if (dr[TzPayMethodFilter.iban].StringTrimValue == dr_Invoice[TzInvoiceFrnFilter.QRIBAN].StringTrimValue ||
                                                dr[TzPayMethodFilter.iban].StringTrimValue.PadRight(15, '0') == dr_Invoice[TzInvoiceFrnFilter.QRIBAN].StringTrimValue ||
                                                dr[TzPayMethodFilter.iban].StringTrimValue == dr_Invoice[TzInvoiceFrnFilter.QRIBAN].StringTrimValue.PadRight(15, '0'))
                                            {
                                                defPayMethodFID = dr[TzPayMethodFilter.payMethodID].IntValue;
                                                break;
                                            }
                                        }
                                        break;
                                    case TzPaymentType.DirectDebit:
                                        foreach (TzDataRow dr in paymethodT.Rows)
                                        {
                                            // A direct debit method matches when its stored
                                            // reference equals the invoice reference after
                                            // trimming; with no match the first method of the type
                                            // stays.
                                            if (dr[TzPayMethodFilter.reference].StringTrimValue == dr_Invoice[TzInvoiceFrnFilter.invoice_reference].StringTrimValue)
                                            {
                                                defPayMethodFID = dr[TzPayMethodFilter.payMethodID].IntValue;
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    // The chosen pay method is stored on the request row, so the re-export at the
                    // end of the branch carries it.
                    dr_Invoice[TzInvoiceFilter.payMethodFID].Value = defPayMethodFID;

                    #region *** GET DEFAULT PARTY PRODUCT ***
                    // The pay method's ledger account becomes the account of the balancing
                    // posting. If the chosen ID is not a pay method of this client, the method
                    // stops with cmde_NoPaymentMethodForThisParty.
                    dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzPayMethodFilter.accountFID;

                    dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPayMethodFrnFilter.account_code;

                    dbManager.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.equal, defPayMethodFID);
                    dbManager.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                    er = dbManager.dbSelect(out TzDataTable paymTableT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }

                    if (paymTableT.Rows.Count == 0)
                    {
                        return TzCommandError.cmde_NoPaymentMethodForThisParty;
                    }
                    #endregion

                    #region *** GET CLIENT DEFAULT ACCOUNTS ***
                    // The party number and names fill the invoice text further down. Row 0 is read
                    // there without a count check, so the party record must exist.
                    dbManager.Table = (TzTable)TzProductDB.PartyTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzPartyFilter.partyNum |
                                                              TzPartyFilter.firstName |
                                                              TzPartyFilter.name |
                                                              TzPartyFilter.shortName;

                    dbManager.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.equal, partyFID);

                    er = dbManager.dbSelect(out TzDataTable partyTableT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }

                    // Client-wide defaults are read into defInvoiceAccount (with its code),
                    // defPurchaseAccount, defPrePaymentAccount, defPrePaymentRequestNum and the
                    // invoice number used in the text. Row 0 is read directly, so the client must
                    // have a defaults row.
                    dbManager.Table = (TzTable)TzProductDB.IsDefaultTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.iDApXInvTrnClt |
                                                              TzIsDefaultFilter.iDApXPurchTrnClt |
                                                              TzIsDefaultFilter.iDApXCopPrePayTrnClt |
                                                              TzIsDefaultFilter.iDApXInvoiceNum |
                                                              TzIsDefaultFilter.iDApXCopPrePayReqClt;

                    dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzIsDefaultFrnFilter.apXInvTrnD |
                                                                TzIsDefaultFrnFilter.apXPurchTrnD |
                                                                TzIsDefaultFrnFilter.apXCopPrePayTrnD |
                                                                TzIsDefaultFrnFilter.apXCopPrePayReqD;

                    dbManager.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                    err = dbManager.dbSelect(out TzDataTable defaultClientT);
                    if (err != TzCommandError.cmde_NoError)
                    {
                        return err;
                    }

                    var defInvoiceAccount = defaultClientT.Rows[0][TzIsDefaultFilter.iDApXInvTrnClt].IntValue;
                    var defInvoiceAccount_d = defaultClientT.Rows[0][TzIsDefaultFrnFilter.apXInvTrnD].StringTrimValue;
                    var defPurchaseAccount = defaultClientT.Rows[0][TzIsDefaultFilter.iDApXPurchTrnClt].IntValue;
                    var defPrePaymentAccount = defaultClientT.Rows[0][TzIsDefaultFilter.iDApXCopPrePayTrnClt].IntValue;
                    var defPrePaymentRequestNum = defaultClientT.Rows[0][TzIsDefaultFilter.iDApXCopPrePayReqClt].IntValue;

                    #endregion

                    var payMethodAccountFID = paymTableT.Rows[0][TzPayMethodFilter.accountFID].IntValue;
                    var payMethodAccount_code = paymTableT.Rows[0][TzPayMethodFrnFilter.account_code].StringTrimValue;
                    // The balancing amount comes from the request row's total, not from the local
                    // totalAmount, so the forgiven-amount fallback does not apply to it.
                    var ppHTonSite = dr_Invoice[TzInvoiceFilter.totalAmount].DecimalValue;

                    #region *** DELIVERY NOTE ***

                    // Runs only when the input dataset has a usable Posting table. That table is
                    // reworked as delivTable and added to the output even when it has no rows.
                    if (TzDataManager.CheckOptionalInputValues(TZ_CI, (TzTable)TzProductDB.PostingTable, -1, TzFilter.EmptyFilter) == TzCommandError.cmde_NoError)
                    {
                        TzDataTable delivTable = new TzDataTable(TZ_CI.ds_in.Tables["Posting"]);
                        int count = 1;

                        if (delivTable.Rows.Count > 0)
                        {
                            // A new row inserted at index 0 becomes the balancing posting. Its
                            // credit and debit both hold the absolute total, isCreditor is true
                            // only for a negative total, the account is the pay method's, and it
                            // takes internal position 1.
                            var firstDN = delivTable.NewRow();

                            delivTable.Rows.Insert(0, firstDN);

                            firstDN[TzPostingFilter.credit].Value = Math.Abs(ppHTonSite);
                            firstDN[TzPostingFilter.debit].Value = Math.Abs(ppHTonSite);
                            firstDN[TzPostingFilter.isCreditor].Value = ppHTonSite < decimal.Zero;
                            firstDN[TzPostingFilter.accountFID].Value = payMethodAccountFID;
                            firstDN[TzPostingFrnFilter.account_code].Value = payMethodAccount_code;
                            firstDN[TzPostingFilter.internalPosition].Value = count++;


                            // All accounts of the client and all VAT rates of the invoice's VAT
                            // period are fetched once. They are then filtered in memory for each
                            // posting with DataTable.Select.
                            dbManager.Table = (TzTable)TzProductDB.AccountTable;
                            dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.accountID
                                                                      | TzAccountFilter.vatFID;

                            dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzAccountFrnFilter.account_code;

                            dbManager.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                            er = dbManager.dbSelect(out DataTable accountT);
                            if (er != TzCommandError.cmde_NoError)
                            {
                                return er;
                            }



                            dbManager.Table = (TzTable)TzProductDB.VATTable;
                            dbManager.SelFlt = dbManager.SelFlt.All;
                            dbManager.FrnFlt = dbManager.FrnFlt | TzVATFrnFilter.rate |
                                                                  TzVATFrnFilter.quote |
                                                                  TzVATFrnFilter.accountFID;

                            dbManager.Criteria.Add(TzVATFrnFilter.vatPeriodFID, TzSQLOperator.equal, vatPeriodID);
                            dbManager.Criteria.Add(TzVATFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                            er = dbManager.dbSelect(out DataTable vatT);
                            if (er != TzCommandError.cmde_NoError)
                            {
                                return er;
                            }

                            //****** GET number of product of supplier ******  
                            dbManager.Table = (TzTable)TzProductDB.PartyProductTable;
                            dbManager.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.equal, supplierCommandeT.Rows[0][TzCreditorFilter.partyFID].Value);
                            int nbrProductSupplier;
                            er = dbManager.dbCount(out nbrProductSupplier);
                            if (er != TzCommandError.cmde_NoError)
                            {
                                return er;
                            }



                           
                            // sumAmountDN adds up the amount of the postings that are kept and is
                            // compared with the invoice total afterwards to size a rounding
                            // posting. drVatRounding holds that rounding posting once it exists.
                            // _dr ends as the last row the loop visited.
                            decimal sumAmountDN = 0;

                            TzDataRow drVatRounding = null;
                            TzDataRow _dr = firstDN;

                            // Starts at 1 to skip the inserted balancing row. Removing a row moves
                            // the following rows down by one, so the index steps back to visit the
                            // same position again.
                            for (int i = 1; i < delivTable.Rows.Count; i++)
                            {
                                _dr = delivTable.Rows[i];

                                // The posting's e-invoice type decides whether it is dropped and
                                // which default account it gets.
                                var eInType = (EInvoicePostingType)_dr[TzPostingFrnFilter.eInPostingType].IntValue;

                                // VATMerge postings and zero-amount postings are dropped. The
                                // surviving postings are numbered 2, 3, and so on after the
                                // balancing row.
                                if (eInType == EInvoicePostingType.VATMerge)
                                {
                                    delivTable.Rows.RemoveAt(i);
                                    --i;
                                    continue;
                                }
                                else
                                {
                                    if (_dr["amount"].DecimalValue == decimal.Zero)
                                    {
                                        delivTable.Rows.RemoveAt(i);
                                        --i;
                                        continue;
                                    }
                                }
                                //Redefine internal position for each posting except for first one
                                _dr[TzPostingFilter.internalPosition].Value = count++;
                                // Example: kept amounts of 60.00 and 39.95 give sumAmountDN 99.95.
                                sumAmountDN += _dr["amount"].DecimalValue;

                                //***** GET default account for supplier product ******  
                                dbManager.Table = (TzTable)TzProductDB.PartyProductTable;
                                // Looks up the supplier product whose code equals the posting's
                                // account code. When one is found, its default account takes
                                // precedence for ordinary lines.
                                dbManager.SelFlt = dbManager.SelFlt.Empty | TzPartyProductFilter.defaultAccountFID;

                                dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPartyProductFrnFilter.productCode;

                                dbManager.Criteria.Add(TzPartyProductFilter.partyFID, TzSQLOperator.equal, supplierCommandeT.Rows[0][TzCreditorFilter.partyFID].Value);
                                dbManager.Criteria.Add(TzPartyProductFilter.code, TzSQLOperator.equal, _dr[TzPostingFrnFilter.account_code].Value);
                                er = dbManager.dbSelect(out TzDataTable partyProduct);
                                if (er != TzCommandError.cmde_NoError)
                                {
                                    return er;
                                }

                                // Every posting starts with the creditor's default invoice
                                // account, and the switch below changes it only for certain types.
                                int accountID = supplierCommandeT.Rows[0][TzCreditorFilter.defInvoiceAccount].IntValue;

                                // Global discounts with a positive credit go to
                                // defPrePaymentAccount, and other global discounts go to
                                // defPrePaymentRequestNum. Line discounts go to
                                // defPurchaseAccount. Other lines take the matched product's
                                // default account; otherwise they keep the creditor default, and
                                // wantTVA is true only when that default is not -1 and the
                                // supplier has any products.
                                switch (eInType)
                                {
                                    case EInvoicePostingType.VATMerge:
                                        drVatRounding = _dr;
                                        accountID = defInvoiceAccount;
                                        break;
                                    case EInvoicePostingType.Discount_Global:
                                        if (_dr[TzPostingFilter.credit].DecimalValue > decimal.Zero)
                                        {
                                            accountID = defPrePaymentAccount;
                                        }
                                        else
                                        {
                                            accountID = defPrePaymentRequestNum;
                                        }

                                        break;
                                    case EInvoicePostingType.Discount_Line:
                                        accountID = defPurchaseAccount;
                                        break;
                                    default:
                                       
                                        if (partyProduct.Rows.Count > 0)
                                        {
                                            accountID = partyProduct.Rows[0][TzPartyProductFilter.defaultAccountFID].IntValue;

                                        }
                                        else
                                        {
                                            _dr[TzPostingFrnFilter.wantTVA].Value = accountID != -1 && nbrProductSupplier > 0;
                                        }
                                        break;
                                }

                                // The side is set relative to the invoice's sign: for a positive
                                // total, a positive credit marks a creditor posting; for a
                                // negative total, a negative credit does. Credit and debit then
                                // become absolute values, so total 100 with credit -20 gives
                                // isCreditor false and credit 20.
                                if (ppHTonSite > decimal.Zero)
                                {
                                    _dr[TzPostingFilter.isCreditor].Value = _dr[TzPostingFilter.credit].DecimalValue > decimal.Zero;
                                }
                                else
                                {
                                    _dr[TzPostingFilter.isCreditor].Value = _dr[TzPostingFilter.credit].DecimalValue < decimal.Zero;
                                }

                                _dr[TzPostingFilter.credit].Value = Math.Abs(_dr[TzPostingFilter.credit].DecimalValue);
                                _dr[TzPostingFilter.debit].Value = Math.Abs(_dr[TzPostingFilter.debit].DecimalValue);

                                // Finds the chosen account among the client's accounts. An ID of
                                // -1, or one not in this client's list, finds nothing.
                                DataRow[] rows = accountT.Select("accountID = " + accountID);

                                // When the account is found, the posting gets its ID and code. If
                                // the account has a VAT code (vatFID not -1) that exists in the
                                // period's VAT table, the posting also gets its VAT fields.
                                if (rows.Length != 0)
                                {
                                    string code = rows[0]["code"].ToString();
                                    int vatFID = (int)rows[0]["vatFID"];

                                    _dr[TzPostingFilter.accountFID].Value = accountID;
                                    _dr[TzPostingFrnFilter.account_code].Value = code;

                                    //Calcul TVA
                                    if (vatFID != -1)
                                    {
                                        DataRow[] rows2 = vatT.Select("vatID = " + vatFID);
                                        if (rows2.Length != 0)
                                        {
                                            var vatAccountFID = (int)rows2[0]["accountFID"];
                                            var vatRate_d = (string)rows2[0]["code"];
                                            var vatRate = (decimal)rows2[0]["rate"];
                                            var quote = (decimal)rows2[0]["quote"];

                                            //Taux Vat défini en dur sur DN
                                            if (_dr[TzPostingFilter.vatRate].DecimalValue != -1)
                                            {
                                                // A posting that already has a rate other than -1
                                                // keeps it instead of the VAT table's rate. The
                                                // table still supplies the VAT code, account and
                                                // quote.
                                                vatRate = _dr[TzPostingFilter.vatRate].DecimalValue;
                                            }

                                            // The posting's credit is passed in as the amount.
                                            // CalcVATAmount returns the adjusted amount through
                                            // iamount and the VAT through vat, using the client's
                                            // Swiss rounding setting.
                                            decimal iamount = _dr[TzPostingFilter.credit].DecimalValue;
                                            decimal vat = decimal.Zero;

                                            TzFormat.CalcVATAmount(iamount, vatRate, quote, true, TZ_CI.isVATSwissRounded, ref iamount, ref vat);


                                            // Credit, debit and VAT base amount all take the
                                            // amount CalcVATAmount returned, and vatAmount takes
                                            // its VAT, so credit and debit stay equal.
                                            _dr[TzPostingFilter.vatFID].Value = vatFID;
                                            _dr[TzPostingFilter.vatAccountFID].Value = vatAccountFID;
                                            _dr[TzPostingFrnFilter.vatRate_code].Value = vatRate_d;
                                            _dr[TzPostingFilter.vatRate].Value = vatRate;
                                            _dr[TzPostingFilter.quote].Value = quote;
                                            _dr[TzPostingFilter.vatBaseAmount].Value = iamount;
                                            _dr[TzPostingFilter.credit].Value = iamount;
                                            _dr[TzPostingFilter.vatAmount].Value = vat;
                                            _dr[TzPostingFilter.debit].Value = iamount;
                                        }
                                    }
                                }
                                else
                                {
                                    // No account found: a Total posting marks the invoice for
                                    // manual account entry. Any other posting has its account code
                                    // cleared and keeps whatever account ID it arrived with.
                                    if (eInType == EInvoicePostingType.Total)
                                    {
                                        askAccounts = true;
                                    }
                                    else
                                    {

                                        _dr[TzPostingFrnFilter.account_code].Value = string.Empty;
                                    }
                                }
                            }
                            //Calcul rounding vat
                            if (Math.Abs(ppHTonSite) != Math.Abs(sumAmountDN) && defInvoiceAccount != -1)
                            {
                                // Rounding posting: when the absolute total and the absolute sum
                                // differ and a default invoice account exists, the difference goes
                                // to a posting on that account. Total 100.00 against a sum of
                                // 99.95 gives amountDiff 0.05.
                                decimal amountDiff = Math.Abs(ppHTonSite) - Math.Abs(sumAmountDN);
                                // Without an existing rounding posting, a new one is appended with
                                // the localized rounding text. With one, its signed credit
                                // (negative unless it is a creditor posting) is first taken out of
                                // the difference.
                                if (drVatRounding == null)
                                {
                                    drVatRounding = delivTable.NewRow();
                                    delivTable.Rows.Add(drVatRounding);
                                    drVatRounding[TzPostingFilter.text].Value = TzLocalization.CreateText(510169, "VAT rounding difference");
                                }
                                else
                                {
                                    decimal vatAmount = drVatRounding[TzPostingFilter.credit].DecimalValue;
                                    vatAmount = drVatRounding[TzPostingFilter.isCreditor].BooleanValue ? vatAmount : -vatAmount;
                                    amountDiff = amountDiff - vatAmount;
                                }

                                // The rounding posting goes after all others: with four rows,
                                // including this one, it gets position 5.
                                drVatRounding[TzPostingFilter.internalPosition].Value = delivTable.Rows.Count + 1;
                                drVatRounding[TzPostingFilter.credit].Value = Math.Abs(amountDiff);
                                drVatRounding[TzPostingFilter.debit].Value = Math.Abs(amountDiff);
                                drVatRounding[TzPostingFrnFilter.account_code].Value = defInvoiceAccount_d;
                                drVatRounding[TzPostingFilter.accountFID].Value = defInvoiceAccount;

                                // The rounding side follows the invoice's sign: for a positive
                                // total, a positive difference is a creditor posting; for a
                                // negative total, a negative difference is.
                                bool creditOrDebitVatRounding;
                                if (ppHTonSite > decimal.Zero)
                                {
                                    creditOrDebitVatRounding = amountDiff > decimal.Zero;
                                }
                                else
                                {
                                    creditOrDebitVatRounding = amountDiff < decimal.Zero;
                                }

                                drVatRounding[TzPostingFilter.isCreditor].Value = creditOrDebitVatRounding;

                                // _dr still points to the last posting the loop visited, or to the
                                // balancing row if the loop never ran. It is removed here when its
                                // amount is zero.
                                if (_dr["amount"].DecimalValue == decimal.Zero)
                                {
                                    delivTable.Rows.Remove(_dr);
                                }

                            }

                            // The invoice text comes from the client's invoiceOut default text
                            // (index 1), with its jokers filled from a one-row table. That table
                            // holds the party number and names, the default invoice number, the
                            // free invoice number and the total, plus fixed literal values for
                            // currency, role and document number.
                            int totalTransactionNum = defaultClientT.Rows[0][TzIsDefaultFilter.iDApXInvoiceNum].IntValue;
                            DataTable dtDefaultParty = new DataTable
                            {
                                Columns =
                                    {
                                        {
                                            "partyNum",
                                            typeof(string)
                                        },
                                        {
                                            "partyShortName",
                                            typeof(string)
                                        },
                                        {
                                            "partyName",
                                            typeof(string)
                                        },
                                        {
                                            "invoiceNum",
                                            typeof(string)
                                        },
                                        {
                                            "freeInvoiceNum",
                                            typeof(string)
                                        },
                                        {
                                            "currencyCode",
                                            typeof(string)
                                        },
                                        {
                                            "totalAmount",
                                            typeof(string)
                                        },
                                        {
                                            "personRoleFID",
                                            typeof(int)
                                        },
                                        {
                                            "docNum",
                                            typeof(string)
                                        }
                                    }
                            };
                            DataRow dataRow = dtDefaultParty.NewRow();
                            dataRow["partyNum"] = partyTableT.Rows[0][TzPartyFilter.partyNum].IntValue;
                            dataRow["partyShortName"] = partyTableT.Rows[0][TzPartyFilter.shortName].StringTrimValue;
                            dataRow["partyName"] = partyTableT.Rows[0][TzPartyFilter.name].StringTrimValue;
                            dataRow["invoiceNum"] = totalTransactionNum;
                            dataRow["freeInvoiceNum"] = dr_Invoice[TzInvoiceFilter.freeInvoiceNum].StringTrimValue;
                            dataRow["currencyCode"] = "CHF";
                            dataRow["totalAmount"] = dr_Invoice[TzInvoiceFilter.totalAmount].DecimalValue;
                            dataRow["personRoleFID"] = 3;
                            dataRow["docNum"] = 0;
                            DataTable defaultTextT = null;
                            // The default texts are loaded again here, apart from the final text
                            // table that is output at the end of the method.
                            err = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.invoiceOut, ref defaultTextT);
                            if (err != TzCommandError.cmde_NoError)
                            {
                                return err;
                            }
                            string format = string.Empty;
                            // An empty format is passed when no index-1 text exists.
                            DataRow[] rows3 = defaultTextT.Select("textIndex = 1");
                            if (rows3.Length != 0)
                            {
                                format = rows3[0]["text"].ToString();
                            }
                            string _invoiceText = TzJokerManager.GetString(format, typeof(TzInvoiceJokers), dataRow);
                            // The filled text becomes both the invoice's invoiceText and the text
                            // of the balancing posting at index 0.
                            dr_Invoice[TzInvoiceFilter.invoiceText].Value = _invoiceText;
                            delivTable.Rows[0][TzPostingFilter.text].Value = _invoiceText;
                        }

                        TZ_CI.AddOutTable(delivTable);
                    }

                    #endregion
                }

                // Re-exported with all fields, so the partyFID, payMethodFID and invoiceText
                // written above reach the output. This replaces any stored row loaded earlier,
                // including the isRecurrentGenerated column.
                dt_invoice = dr_Invoice.ExportToDataTable();
                #endregion
            }


            #region *** PAYMETHOD ***
            // Pay method candidates: with an explicit pay method ID, only that method of the
            // client and role is fetched; otherwise all of the party's methods are. Nothing is
            // fetched when neither value is positive. partyFID may have been set by the e-invoice
            // supplier lookup above.
            DataRow paymethodDataRow = null;
            if (partyFID > 0 || intPayMethodFID > 0)
            {
                dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = TzFilter.EmptyFilter |
                    TzPayMethodFrnFilter.account_code |
                    TzPayMethodFrnFilter.qrIBAN |
                    TzPayMethodFrnFilter.treatmentCenter |
                    TzPayMethodFrnFilter.currencyCode |
                    TzPayMethodFrnFilter.expirationDate |
                    TzPayMethodFrnFilter.expirationDateRef |
                    TzPayMethodFrnFilter.sepaCreditorID |
                    TzPayMethodFrnFilter.postalFinancingAccountNumber |
                    TzPayMethodFrnFilter.monetaComp |
                    TzPayMethodFrnFilter.isDefault;

                dbManager.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                dbManager.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.equal, (int)personRole);

                if (partyFID > 0 && intPayMethodFID <= 0)
                {
                    dbManager.Criteria.Add(TzPayMethodFilter.partyFID, TzSQLOperator.equal, partyFID);
                }
                if (intPayMethodFID > 0)
                {
                    dbManager.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.equal, intPayMethodFID);
                }

                dbManager.Order.Add(TzPayMethodFilter.isDefault);
                dbManager.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                er = dbManager.dbSelect(out dt_payMethod);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }

                if (intPayMethodFID > 0 && dt_payMethod.Rows.Count > 0)
                {
                    // The explicit method's row is kept as paymethodDataRow. It later takes
                    // precedence over dt_payMethod when the invoice's pay method is chosen.
                    paymethodDataRow = dt_payMethod.AsEnumerable().FirstOrDefault(p => p.GetSafeValue<int>(TzPayMethodFilter.payMethodID, 0) == intPayMethodFID);
                }
            }
            #endregion

            // Payslip, QR and DMS input: resolves currency and pay methods from the payment data.
            // It then either merges them into the stored invoice or builds a new invoice row with
            // default postings and a pay term.
            if (isCreateFromDMS || inputType==InvoiceSource.payslip || inputType == InvoiceSource.qrBill)
            {
                // currenyFID stays -1 unless the currency code is found in the rate table, and -1
                // later skips the foreign-currency conversion. exchangeRateT is kept for choosing
                // a dated rate.
                int currenyFID = -1;
                string payslipCode = frn_payslipCode;

                #region *** SEARCH CLIENT ***
                TzDataTable exchangeRateT = null;
                if (!string.IsNullOrEmpty(frn_currencyCode))
                {
                    err = OnAT.GetCurrencyRate(TZ_CI, out exchangeRateT, false, new[] { frn_currencyCode });
                    if (err != TzCommandError.cmde_NoError)
                    {
                        return err;
                    }
                    if (exchangeRateT.Rows.Count > 0)
                    {
                        currenyFID = exchangeRateT.Rows[0]["currencyFID"].IntValue;
                    }
                }

                if (personRole == TzPersonRole.PrsRoleCreditor)
                {
                    if (inputType == InvoiceSource.payslip)
                    {
                        payslipCode = frn_payslipCode;
                        // Codes starting with RF, in any case, are checked as ISO 11649 creditor
                        // references and kept unchanged. A failed check returns
                        // cmde_CreditorReferenceISO11649_isInvalid.
                        if (frn_payslipCode.StartsWith("RF", StringComparison.OrdinalIgnoreCase))
                        {
                            if (!CreditorReference.ValidateRfReference(frn_payslipCode))
                            {
                                return TzCommandError.cmde_CreditorReferenceISO11649_isInvalid;
                            }
                        }
                        else
                        {
                            // Other codes are parsed as ESR numbers, and a parse failure returns
                            // the command error carried by the ESRException. The parsed amount
                            // fills in a zero total, and the stored payslip code becomes the
                            // parsed reference number.
                            payslipCode = string.Empty;

                            ESR.ESRNumber esrNumb;
                            try
                            {
                                esrNumb = new ESR.ESRNumber(frn_payslipCode, false);
                            }
                            catch (ESR.ESRException ex)
                            {
                                return ex.CommandError;
                            }
                            if (totalAmount == decimal.Zero)
                            {
                                totalAmount = esrNumb.DecimalAmount;
                            }

                            payslipCode = esrNumb.ReferenceNum;

                            // Without an explicit pay method, dt_payMethod is reset to an empty
                            // pay method table. It is then refilled by matching creditor pay
                            // method IBANs against UniquePartyNum first, and against PartyNum only
                            // if the first search found nothing. The currency code and currency ID
                            // narrow both searches when given.
                            if (paymethodDataRow == null)
                            {
                                //Create client structure header on dt_payMethod
                                dt_payMethod = new TzDataTable(TzProductDB.PayMethodTable).Export();

                                bool foundPayMeth = false;
                                if (esrNumb.UniquePartyNum != string.Empty)
                                {
                                    dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                                    dbManager.SelFlt = dbManager.SelFlt.All;
                                    dbManager.FrnFlt = TzFilter.EmptyFilter |
                                                                            TzPayMethodFrnFilter.account_code |
                                                                            TzPayMethodFrnFilter.qrIBAN |
                                                                            TzPayMethodFrnFilter.treatmentCenter |
                                                                            TzPayMethodFrnFilter.currencyCode |
                                                                            TzPayMethodFrnFilter.expirationDate |
                                                                            TzPayMethodFrnFilter.expirationDateRef |
                                                                            TzPayMethodFrnFilter.sepaCreditorID |
                                                                            TzPayMethodFrnFilter.postalFinancingAccountNumber |
                                                                            TzPayMethodFrnFilter.monetaComp |
                                                                            TzPayMethodFrnFilter.isDefault;

                                    if (!string.IsNullOrEmpty(frn_currencyCode))
                                    {
                                        dbManager.Criteria.Add(TzPayMethodFrnFilter.currencyCode, TzSQLOperator.equal, frn_currencyCode);
                                    }
                                    dbManager.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.equal, (int)TzPersonRole.PrsRoleCreditor);
                                    dbManager.Criteria.Add(TzPayMethodFilter.iban, TzSQLOperator.equal, esrNumb.UniquePartyNum);
                                    if (intCurrencyFID != -1)
                                    {
                                        dbManager.Criteria.Add(TzPayMethodFrnFilter.currencyFID, TzSQLOperator.equal, intCurrencyFID);
                                    }

                                    dbManager.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                                    // Sorted by party, with default methods first within each
                                    // party. Both searches keep this order so the later single-row
                                    // and party checks see the same order.
                                    dbManager.Order.Add(TzPayMethodFilter.partyFID);
                                    dbManager.Order.Add(TzPayMethodFrnFilter.isDefault, SortOrder.Descending);
                                    dbManager.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                                    DataTable paymethodT;
                                    er = dbManager.dbSelect(out paymethodT);



                                    if (er != TzCommandError.cmde_NoError)
                                    {
                                        return er;
                                    }
                                    if (paymethodT.Rows.Count > 0)
                                    {

                                        dt_payMethod = paymethodT;
                                        foundPayMeth = true;

                                    }
                                }

                                if (esrNumb.PartyNum != string.Empty && !foundPayMeth)
                                {

                                    dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                                    dbManager.SelFlt = dbManager.SelFlt.All;
                                    dbManager.FrnFlt = TzFilter.EmptyFilter |
                                                                            TzPayMethodFrnFilter.account_code |
                                                                            TzPayMethodFrnFilter.qrIBAN |
                                                                            TzPayMethodFrnFilter.treatmentCenter |
                                                                            TzPayMethodFrnFilter.currencyCode |
                                                                            TzPayMethodFrnFilter.expirationDate |
                                                                            TzPayMethodFrnFilter.expirationDateRef |
                                                                            TzPayMethodFrnFilter.sepaCreditorID |
                                                                            TzPayMethodFrnFilter.postalFinancingAccountNumber |
                                                                            TzPayMethodFrnFilter.monetaComp |
                                                                            TzPayMethodFrnFilter.isDefault;
                                    dbManager.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                                    dbManager.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.equal, (int)TzPersonRole.PrsRoleCreditor);
                                    dbManager.Criteria.Add(TzPayMethodFilter.iban, TzSQLOperator.equal, esrNumb.PartyNum);
                                    if (!string.IsNullOrEmpty(frn_currencyCode))
                                    {
                                        dbManager.Criteria.Add(TzPayMethodFrnFilter.currencyCode, TzSQLOperator.equal, frn_currencyCode);
                                    }

                                    if (intCurrencyFID != -1)
                                    {
                                        dbManager.Criteria.Add(TzPayMethodFrnFilter.currencyFID, TzSQLOperator.equal, intCurrencyFID);
                                    }

                                    dbManager.Order.Add(TzPayMethodFilter.partyFID);
                                    dbManager.Order.Add(TzPayMethodFrnFilter.isDefault, SortOrder.Descending);
                                    dbManager.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                                    DataTable paymethodT;
                                    er = dbManager.dbSelect(out paymethodT);


                                    if (er != TzCommandError.cmde_NoError)
                                    {
                                        return er;
                                    }

                                    // If neither search matches, dt_payMethod stays as the empty
                                    // table, so no pay method is applied below.
                                    if (paymethodT.Rows.Count > 0)
                                    {
                                        dt_payMethod = paymethodT;
                                    }
                                }

                            }
                        }
                    }
                    else if (inputType == InvoiceSource.qrBill)
                    {
                        if (paymethodDataRow == null)
                        {
                            // QR bills get their pay methods from the reference, currency code and
                            // currency ID through GetQrCodePaymethods, replacing earlier
                            // candidates, unless an explicit pay method row exists.
                            err = GetQrCodePaymethods(TZ_CI, frn_reference, frn_currencyCode, intCurrencyFID, out DataTable dtQr);
                            if (err != TzCommandError.cmde_NoError)
                            {
                                return err;
                            }

                            dt_payMethod = dtQr;
                        }
                    }
                }
                #endregion

                #region *** PREPARE INVOICE DATAROW ***
                // Stored invoice: dt_invoice is reset to the saved row. Only the newly derived
                // payslip code, a changed total and the matched pay method are applied on top of
                // it.
                if (originalInvoiceDataT != null)
                {
                    dt_invoice.Rows.Clear();
                    dt_invoice.ImportRow(originalInvoiceDataT.Rows[0]);
                    dt_invoice.Rows[0]["payslipCode"] = payslipCode;

                    // The total is replaced only when it is non-zero and differs from the amount
                    // that counts. That amount is totalAmount when the stored invoice is in one
                    // currency (totalAmount equals totalAmountFC), and totalAmountFC otherwise.
                    // Because && binds tighter than ||, the condition gives exactly these two
                    // cases.
                    if (totalAmount != decimal.Zero && (totalAmount != (decimal)originalInvoiceDataT.Rows[0]["totalAmount"] &&
                                (decimal)originalInvoiceDataT.Rows[0]["totalAmount"] == (decimal)originalInvoiceDataT.Rows[0]["totalAmountFC"] ||
                                totalAmount != (decimal)originalInvoiceDataT.Rows[0]["totalAmountFC"] &&
                                (decimal)originalInvoiceDataT.Rows[0]["totalAmount"] != (decimal)originalInvoiceDataT.Rows[0]["totalAmountFC"]))
                    {


                        // The part already paid is kept: a stored total of 200 with balance 50
                        // means 150 paid, so a new total of 180 gives balance 30. The FC balance
                        // is shifted the same way, and both totals take the new value.
                        dt_invoice.Rows[0]["balance"] = totalAmount - ((decimal)dt_invoice.Rows[0]["totalAmount"] - (decimal)dt_invoice.Rows[0]["balance"]);
                        dt_invoice.Rows[0]["balanceFC"] = totalAmount - ((decimal)dt_invoice.Rows[0]["totalAmountFC"] - (decimal)dt_invoice.Rows[0]["balanceFC"]);
                        dt_invoice.Rows[0]["totalAmount"] = totalAmount;
                        dt_invoice.Rows[0]["totalAmountFC"] = totalAmount;
                    }

                    // The first candidate whose party equals the stored invoice's party becomes
                    // its pay method. If there are candidates but none fits, the method returns
                    // cmde_NoPayMethodWithGivenPartyNum. With no candidates, the stored pay method
                    // stays.
                    if (dt_payMethod != null && dt_payMethod.Rows.Count > 0)
                    {
                        var finded = false;
                        foreach (DataRow dr in dt_payMethod.Rows)
                        {
                            if ((int)originalInvoiceDataT.Rows[0]["partyFID"] == (int)dr["partyFID"])
                            {
                                dt_invoice.Rows[0]["payMethodFID"] = (int)dr["payMethodID"];
                                finded = true;
                                break;
                            }
                        }

                        if (!finded)
                        {
                            return TzCommandError.cmde_NoPayMethodWithGivenPartyNum;
                        }
                    }
                }
                else
                {
                    // New invoice: a one-row table named Invoice is built from every request cell
                    // that differs from its default value. The columns used below are then added
                    // if missing; columns added after the row exists hold DBNull until they are
                    // set.
                    dt_invoice = new DataTable("Invoice");
                    dt_invoice.Rows.Add(dt_invoice.NewRow());

                    foreach (TzDataCell dc in dr_Invoice.Cells)
                    {
                        if (!dc.IsDefValue)
                        {
                            if (!dt_invoice.Columns.Contains(dc.Name))
                            {
                                dt_invoice.Columns.Add(dc.Name, dc.Type);
                            }
                            dt_invoice.Rows[0][dc.Name] = dc.Value;
                        }
                    }


                    if (!dt_invoice.Columns.Contains("invoiceID"))
                    {
                        dt_invoice.Columns.Add("invoiceID", typeof(Guid));
                    }
                    if (!dt_invoice.Columns.Contains("totalAmount"))
                    {
                        dt_invoice.Columns.Add("totalAmount", typeof(decimal));
                    }
                    if (!dt_invoice.Columns.Contains("totalAmountFC"))
                    {
                        dt_invoice.Columns.Add("totalAmountFC", typeof(decimal));
                    }
                    if (!dt_invoice.Columns.Contains("originalPayslipCode"))
                    {
                        dt_invoice.Columns.Add("originalPayslipCode", typeof(string));
                    }
                    if (!dt_invoice.Columns.Contains("payslipCode"))
                    {
                        dt_invoice.Columns.Add("payslipCode", typeof(string));
                    }
                    if (!dt_invoice.Columns.Contains("personRoleFID"))
                    {
                        dt_invoice.Columns.Add("personRoleFID", typeof(int));
                    }
                    if (!dt_invoice.Columns.Contains("balance"))
                    {
                        dt_invoice.Columns.Add("balance", typeof(decimal));
                    }
                    if (!dt_invoice.Columns.Contains("balanceFC"))
                    {
                        dt_invoice.Columns.Add("balanceFC", typeof(decimal));
                    }
                    if (!dt_invoice.Columns.Contains("currencyFID"))
                    {
                        dt_invoice.Columns.Add("currencyFID", typeof(int));
                    }
                    if (!dt_invoice.Columns.Contains("partyFID"))
                    {
                        dt_invoice.Columns.Add("partyFID", typeof(int));
                    }
                    if (!dt_invoice.Columns.Contains("exchangeRate"))
                    {
                        dt_invoice.Columns.Add("exchangeRate", typeof(decimal));
                    }

                    if (!dt_invoice.Columns.Contains("partyNum"))
                    {
                        dt_invoice.Columns.Add("partyNum", typeof(int));
                    }
                    if (!dt_invoice.Columns.Contains("partyShortName"))
                    {
                        dt_invoice.Columns.Add("partyShortName", typeof(string));
                    }
                    if (!dt_invoice.Columns.Contains("partyName"))
                    {
                        dt_invoice.Columns.Add("partyName", typeof(string));
                    }

                    if (!dt_invoice.Columns.Contains("invoiceNum"))
                    {
                        dt_invoice.Columns.Add("invoiceNum", typeof(int));
                    }
                    if (!dt_invoice.Columns.Contains("freeInvoiceNum"))
                    {
                        dt_invoice.Columns.Add("freeInvoiceNum", typeof(string));
                    }
                    if (!dt_invoice.Columns.Contains("currencyCode"))
                    {
                        dt_invoice.Columns.Add("currencyCode", typeof(string));
                    }

                    if (!dt_invoice.Columns.Contains("costCenterCode"))
                    {
                        dt_invoice.Columns.Add("costCenterCode", typeof(string));
                    }
                    if (!dt_invoice.Columns.Contains("text"))
                    {
                        dt_invoice.Columns.Add("text", typeof(string));
                    }

                    // All four amounts start at the entered total. exchangeRate 1 and the resolved
                    // currency ID stay unless the foreign-currency step below changes them.
                    dt_invoice.Rows[0]["totalAmount"] = totalAmount;
                    dt_invoice.Rows[0]["totalAmountFC"] = totalAmount;
                    dt_invoice.Rows[0]["balance"] = totalAmount;
                    dt_invoice.Rows[0]["balanceFC"] = totalAmount;

                    dt_invoice.Rows[0]["originalPayslipCode"] = frn_payslipCode;
                    dt_invoice.Rows[0]["payslipCode"] = payslipCode;
                    dt_invoice.Rows[0]["personRoleFID"] = (int)personRole;

                    dt_invoice.Rows[0]["invoiceID"] = invoiceID;
                    dt_invoice.Rows[0]["currencyFID"] = currenyFID;
                    dt_invoice.Rows[0]["partyFID"] = partyFID;
                    dt_invoice.Rows[0]["exchangeRate"] = 1;
                    dt_invoice.Rows[0]["costCenterCode"] = frn_costCenterCode;

                    // For a currency other than the client's default, a stored mid rate is used
                    // only when the request gave no exchange rate. The stored rate comes from the
                    // first row, in the order GetCurrencyRate returned them, dated on or before
                    // the invoice date.
                    if (currenyFID != -1)
                    {
                        DataTable defaultClientT = null;
                        dbManager.Table = (TzTable)TzProductDB.IsDefaultTable;
                        dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.defCurrencyFID;

                        dbManager.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                        er = dbManager.dbSelect(out defaultClientT);
                        if (er != TzCommandError.cmde_NoError)
                        {
                            return er;
                        }

                        if (currenyFID != (int)defaultClientT.Rows[0]["defCurrencyFID"])
                        {
                            TzDataRow dataRow = exchangeRateT.Rows.Where(c => c[TzCurrencyRateFilter.requestDate].DateValue <= invoiceDate).AsEnumerable().FirstOrDefault();

                            if (!exchangeRate.HasValue && dataRow != null)
                            {
                                exchangeRate = dataRow[TzCurrencyRateFilter.midRate].DecimalValue;
                            }

                            if (exchangeRate.HasValue)
                            {
                                DataRow drInfo = dt_invoice.Rows[0];

                                // totalAmount and balance are converted with CalcAmount, while
                                // totalAmountFC and balanceFC keep the entered amount. With no
                                // rate at all, nothing is converted and exchangeRate stays 1.
                                drInfo["balance"] = drInfo["totalAmount"] = TzFormat.CalcAmount(totalAmount, exchangeRate.Value, decimal.One, TZ_CI.isVATSwissRounded);
                                drInfo["exchangeRate"] = exchangeRate;
                            }
                        }
                    }

                    // A pay method is applied only when the choice is clear: the explicit row, or
                    // otherwise a candidate table with exactly one row. Several candidates leave
                    // the pay method and default postings unset.
                    if (dt_payMethod != null && dt_payMethod.Rows.Count == 1 ||
                            paymethodDataRow != null)
                    {
                        DataRow payMDR = paymethodDataRow != null ? paymethodDataRow : dt_payMethod.Rows[0];

                        if (!dt_invoice.Columns.Contains("payMethodFID"))
                        {
                            dt_invoice.Columns.Add("payMethodFID", typeof(int));
                        }

                        // The pay method's party replaces partyFID on the invoice row, so the
                        // invoice follows the matched pay method.
                        dt_invoice.Rows[0]["payMethodFID"] = payMDR["payMethodID"];
                        dt_invoice.Rows[0]["partyFID"] = payMDR["partyFID"];

                        #region *** CREATE DEFAULT POSTINGS TABLE ***
                        // Default postings are generated only when the request has a VatRates
                        // table with decimal rate and amount columns. A zero amount is passed on
                        // as null.
                        if (CheckOnOptionalInputValues(TZ_CI.ds_in, "VatRates", -1,
                                    "rate", "System.Decimal",
                                    "amount", "System.Decimal") == TzCommandError.cmde_NoError)
                        {
                            List<(decimal rate, decimal? amount)> vatPostings = new List<(decimal rate, decimal? amount)>();
                            foreach (DataRow drInp in TZ_CI.ds_in.Tables["VatRates"].Rows)
                            {
                                vatPostings.Add(((decimal)drInp["rate"], (decimal)drInp["amount"] == decimal.Zero ?  default(decimal?) : (decimal)drInp["amount"]));
                            }

                            // Counter account: the account whose code the request named; failing
                            // that, the default invoice account of the pay method's party, taken
                            // from its creditor or debtor record by role. Row 0 of that record is
                            // read without a count check.
                            int accountID = -1;
                            if (!string.IsNullOrWhiteSpace(frn_paymethodAccount))
                            {
                                dbManager.Table = (TzTable)TzProductDB.AccountTable;
                                dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.accountID;

                                dbManager.Criteria.Add(TzAccountFrnFilter.account_code, TzSQLOperator.equal, frn_paymethodAccount);
                                dbManager.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                                er = dbManager.dbSelect(out TzDataTable drAccount);
                                if (er != TzCommandError.cmde_NoError)
                                {
                                    return er;
                                }

                                if (drAccount.Rows.Count > 0)
                                {
                                    accountID = drAccount.Rows[0].ID;
                                }
                            }

                            if (accountID == -1)
                            {
                                if (personRole == TzPersonRole.PrsRoleCreditor)
                                {
                                    dbManager.Table = (TzTable)TzProductDB.CreditorTable;
                                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzCreditorFilter.defInvoiceAccount;

                                    dbManager.Criteria.Add(TzCreditorFilter.partyFID, TzSQLOperator.equal, (int)payMDR["partyFID"]);

                                    er = dbManager.dbSelect(out TzDataTable drCosumer);
                                    if (er != TzCommandError.cmde_NoError)
                                    {
                                        return er;
                                    }
                                    accountID = drCosumer.Rows[0][TzCreditorFilter.defInvoiceAccount].IntValue;
                                }
                                else
                                {
                                    dbManager.Table = (TzTable)TzProductDB.DebtorTable;
                                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzDebtorFilter.defInvoiceAccount;

                                    dbManager.Criteria.Add(TzDebtorFilter.partyFID, TzSQLOperator.equal, (int)payMDR["partyFID"]);

                                    er = dbManager.dbSelect(out TzDataTable drDebtor);
                                    if (er != TzCommandError.cmde_NoError)
                                    {
                                        return er;
                                    }
                                    accountID = drDebtor.Rows[0][TzDebtorFilter.defInvoiceAccount].IntValue;
                                }
                            }

                            #region *** GET CLIENT DEFAULT ***
                            // The party number and names and the client's default invoice number
                            // are written to the invoice row, since the posting generator receives
                            // dt_invoice.
                            dbManager.Table = (TzTable)TzProductDB.PartyTable;
                            dbManager.SelFlt = dbManager.SelFlt.Empty | TzPartyFilter.partyNum
                                                                      | TzPartyFilter.name
                                                                      | TzPartyFilter.shortName;
                            dbManager.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.equal, (int)payMDR["partyFID"]);

                            er = dbManager.dbSelect(out DataTable partyDT);
                            if (er != TzCommandError.cmde_NoError)
                            {
                                return er;
                            }

                            TzDataTable _clientDefautlDT = null;
                            dbManager.Table = (TzTable)TzProductDB.IsDefaultTable;
                            dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.iDApXInvoiceNum
                                                                      | TzIsDefaultFilter.Dft_Cur;
                            dbManager.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                            er = dbManager.dbSelect(out _clientDefautlDT);
                            if (er != TzCommandError.cmde_NoError)
                            {
                                return er;
                            }

                            if (_clientDefautlDT != null && _clientDefautlDT.Rows.Count > 0)
                            {
                                TzDataRow dtDefr = _clientDefautlDT.Rows[0];
                                dt_invoice.Rows[0]["invoiceNum"] = dtDefr[TzIsDefaultFilter.iDApXInvoiceNum].IntValue;
                            }

                            dt_invoice.Rows[0]["partyNum"] = partyDT.Rows[0]["partyNum"];
                            dt_invoice.Rows[0]["partyShortName"] = partyDT.Rows[0]["shortName"];
                            dt_invoice.Rows[0]["partyName"] = partyDT.Rows[0]["name"];
                            dt_invoice.Rows[0]["currencyCode"] = frn_currencyCode;

                            DataTable defaultTextT = null;
                            err = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.invoiceOut, ref defaultTextT);
                            if (err != TzCommandError.cmde_NoError)
                            {
                                return err;
                            }
                            (string invoice, string posting) _defaultText = (string.Empty, string.Empty);

                            // Default texts are split into invoice text (index 1) and posting text
                            // (index 2); other indexes are ignored, and missing ones stay empty.
                            foreach (DataRow dr in defaultTextT.Rows)
                            {
                                int textIndex = Convert.ToInt32(dr["textIndex"]);
                                string text = Convert.ToString(dr["text"]).Trim();

                                if (textIndex == 1)
                                {
                                    _defaultText.invoice = text;
                                }
                                else if (textIndex == 2)
                                {
                                    _defaultText.posting = text;
                                }
                            }
                            #endregion

                            #region *** GENERATE POSTINGS ***
                            // GenerateInvoicePostings receives the pay method's ledger account,
                            // the counter account, the VAT rates and both texts. partyFID here is
                            // the local value, which may differ from the pay method's party copied
                            // onto the row above.
                            err = GenerateInvoicePostings(TZ_CI, invoiceDate, partyFID, vatPostings.ToArray(), dt_invoice,
                                                           (int)payMDR["accountFID"],
                                                           accountID, frn_costCenterCode,
                                                           _defaultText, false, personRole, out TzDataTable defaultPostingsT);
                            if (err != TzCommandError.cmde_NoError)
                            {
                                return err;
                            }

                            // When postings come back, the first posting's text becomes the
                            // invoice text. The postings are then output with their primary fields
                            // plus the listed foreign codes.
                            if (defaultPostingsT.Rows.Count > 0)
                            {
                                dt_invoice.Rows[0]["text"] = defaultPostingsT.Rows[0]["text"].StringTrimValue;
                                var filter = TzFilter.EmptyFilter | TzPostingFrnFilter.account_code
                                                                  | TzPostingFrnFilter.vatRate_code
                                                                  | TzPostingFrnFilter.vatAccount_code
                                                                  | TzPostingFrnFilter.reconciliation_reference
                                                                  | TzPostingFrnFilter.costCenter_code
                                                                  | TzPostingFrnFilter.eInPostingType_code;

                                var _dt = defaultPostingsT.ExportPrimary(null, filter);
                                TZ_CI.AddOutTable(_dt);
                            }
                            #endregion
                        }
                        #endregion
                    }

                    #region *** RECALC DUE AMOUNT IF NECESSARY ***
                    // A PaytermDetails input with int days and decimal discount asks GetPayterm
                    // for a matching pay term. A returned ID other than -1 is set on the invoice,
                    // and the due date becomes the invoice date plus the first entry's days, for
                    // example 30 days after the invoice date.
                    if (CheckOnOptionalInputValues(TZ_CI.ds_in, "PaytermDetails", -1,
                                                                  "days",
                                                                  "System.Int32",
                                                                  "discount",
                                                                  "System.Decimal") == TzCommandError.cmde_NoError)
                    {
                        List<(int days, decimal discount)> paytermDetails = new List<(int days, decimal discount)>();
                        foreach (DataRow drInp in TZ_CI.ds_in.Tables["PaytermDetails"].Rows)
                        {
                            var days = (int)drInp["days"];
                            var discount = (decimal)drInp["discount"];
                            paytermDetails.Add((days, discount));
                        }

                        if (paytermDetails.Count != 0)
                        {
                            err = GetPayterm(TZ_CI, paytermDetails.ToArray(), out int supPaytermID, out bool defaultUsed);
                            if (err != TzCommandError.cmde_NoError)
                            {
                                return err;
                            }

                            if (supPaytermID != -1 && dt_invoice.Rows.Count > 0)
                            {
                                if (!dt_invoice.Columns.Contains("payTermFID"))
                                {
                                    dt_invoice.Columns.Add("payTermFID", typeof(int));
                                }
                                dt_invoice.Rows[0]["payTermFID"] = supPaytermID;

                                if (dt_invoice.Columns.Contains("invoiceDate") && paytermDetails.Any())
                                {
                                    if (!dt_invoice.Columns.Contains("dueDate"))
                                    {
                                        dt_invoice.Columns.Add("dueDate", typeof(DateTime));
                                    }
                                    dt_invoice.Rows[0]["dueDate"] = ((DateTime)dt_invoice.Rows[0]["invoiceDate"]).AddDays(paytermDetails[0].days);
                                }

                                // When GetPayterm reports defaultUsed, the pay term list is output
                                // even if withAdditionalData was false.
                                if (defaultUsed)
                                {
                                    withPaymentTerm = true;
                                }
                            }
                        }
                    }
                    #endregion
                }
                #endregion
            }

            #region *** PAYMETHOD ***
            if (dt_payMethod != null && dt_payMethod.Rows.Count > 0)
            {
                // Widens the candidates to every pay method of their parties for this role and
                // client. The contain criterion takes the distinct party IDs; a row without a
                // partyFID counts as party 0.
                var idFilter = dt_payMethod.AsEnumerable().Select(i => { return i.GetSafeValue<int>(TzPayMethodFilter.partyFID, 0); }).ToArray().Distinct().ToArray();
                var ids = dt_payMethod.AsEnumerable().Select(i => { return i.GetSafeValue<int>(TzPayMethodFilter.payMethodID, 0); }).ToHashSet();

                dbManager.Table = (TzTable)TzProductDB.PayMethodTable;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.FrnFlt = TzFilter.EmptyFilter |
                                                        TzPayMethodFrnFilter.account_code |
                                                        TzPayMethodFrnFilter.qrIBAN |
                                                        TzPayMethodFrnFilter.treatmentCenter |
                                                        TzPayMethodFrnFilter.currencyCode |
                                                        TzPayMethodFrnFilter.expirationDate |
                                                        TzPayMethodFrnFilter.expirationDateRef |
                                                        TzPayMethodFrnFilter.sepaCreditorID |
                                                        TzPayMethodFrnFilter.postalFinancingAccountNumber |
                                                        TzPayMethodFrnFilter.monetaComp |
                                                        TzPayMethodFrnFilter.isDefault;

                dbManager.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.equal, (int)personRole);
                dbManager.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                dbManager.Criteria.Add(TzPayMethodFilter.partyFID, TzSQLOperator.contain, idFilter);


                dbManager.Order.Add(TzPayMethodFilter.partyFID);
                dbManager.Order.Add(TzPayMethodFrnFilter.isDefault, SortOrder.Descending);
                dbManager.Order.Add(TzPayMethodFilter.isDefault);
                dbManager.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

                er = dbManager.dbSelect(out dt_payMethod);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }

                // isGenerated marks the rows that were candidates before widening, plus every pay
                // method of the invoice's partyFID. For example, candidate 7 of party 12 is true,
                // and its sibling method 8 is true only if partyFID is 12.
                dt_payMethod.Columns.Add("isGenerated", typeof(bool));
                foreach (DataRow dr in dt_payMethod.Rows)
                {
                    int payMId = (int)dr["payMethodID"];
                    dr["isGenerated"] = ids.Contains(payMId) || dr.GetSafeValue<int>(TzPayMethodFilter.partyFID, 0) == partyFID;
                }
            }
            #endregion

            #region *** GET PARTIES OF THE SELECTEC PAYMETHOD PERSON ***
            // Parties for the role are fetched through GetPartiesForInvoice only under the ppID
            // condition set at the start.
            if (withParties == true)
            {
                err = OnPartyCommon.GetPartiesForInvoice(TZ_CI, personRole);
                if (err != TzCommandError.cmde_NoError)
                {
                    return err;
                }
            }
            #endregion

            #region *** GET PAYTERM ***
            // All pay terms of the client, sorted by payTermField, are output.
            if (withPaymentTerm)
            {
                dbManager.Table = (TzTable)TzProductDB.PayTermTable;
                dbManager.SelFlt = dbManager.SelFlt.All;
                dbManager.Criteria.Add(TzPayTermFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                dbManager.Order.Add(TzPayTermFilter.payTermField);


                DataTable payTermT = null;
                er = dbManager.dbSelect(out payTermT);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }
                TZ_CI.AddOutTable(payTermT);
            }
            #endregion

            #region **** OTHER TABLES ****
            // User accounts offered for the invoice: non-deleted accounts among the distinct users
            // linked to the client. When the invoice has a personID other than -1, that user is
            // added through an or group.
            if (withUserAccounts == true)
            {
                //get account
                DataTable clientUserTable = null;
                dbManager.Table = (TzTable)TzProductDB.UserClientTable;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzUserClientFilter.userFID;
                dbManager.Criteria.Add(TzUserClientFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID);

                er = dbManager.dbSelectDistinct(out clientUserTable);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }


                dbManager.Table = (TzTable)TzProductDB.UserAccountTable;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzUserAccountFilter.userFID |
                                    TzUserAccountFilter.login |
                                    TzUserAccountFilter.userName;

                dbManager.Criteria.Add(TzUserAccountFilter.markedAsDeleted, TzSQLOperator.equal, false);
                dbManager.Criteria.Add(TzUserAccountFilter.userID, TzSQLOperator.contain, TableColumnToArray(clientUserTable, TzUserClientFilter.userFID));
                if (dr_Invoice[TzInvoiceFilter.personID].IntValue != -1)
                {
                    dbManager.Criteria.GroupOperator(TzSQLGroupOperator.or);
                    dbManager.Criteria.Add(TzUserAccountFilter.userID, TzSQLOperator.equal, dr_Invoice[TzInvoiceFilter.personID].IntValue);
                }
                DataTable userAccountT = null;

                er = dbManager.dbSelect(out userAccountT);
                if (er != TzCommandError.cmde_NoError)
                {
                    return er;
                }

                TZ_CI.AddOutTable(userAccountT);
            }

            // The default text type is invoiceOut unless the input Transaction table names a
            // credit slip or debit slip editor, which switches it to creditNoteOut.
            TzJokerType jokerType = TzJokerType.invoiceOut;
            if (TzDataManager.CheckOptionalInputValues(TZ_CI, (TzTable)TzProductDB.TransactionTable, 1, TzFilter.EmptyFilter | TzTransactionFrnFilter.transactionEditorTypeFID) == TzCommandError.cmde_NoError)
            {
                TzTransactionEditorType editorType = (TzTransactionEditorType)(int)TZ_CI.GetDataTableIn(TzProductDB.TransactionTable).Rows[0]["transactionEditorTypeFID"];
                jokerType = (editorType == TzTransactionEditorType.OnCreditSlip || editorType == TzTransactionEditorType.OnDebitSlip) ? TzJokerType.creditNoteOut : TzJokerType.invoiceOut;
            }


            DataTable defaultTextTT = null;
            err = OnDefaultText.GetTextByType(TZ_CI, jokerType, ref defaultTextTT);
            if (err != TzCommandError.cmde_NoError)
            {
                return err;
            }
            #endregion
            #region *** current document's invoice number ***
            // Queries the invoice's transaction with transaction number 0 and the invoice type, in
            // the invoice's VAT period. docDate falls back to the request row's invoice date,
            // which can differ from the stored date used for the VAT period.
            TzDataRow drQuery = new TzDataRow(TzProductDB.TransactionTable);

            if (!docDate.HasValue)
            {
                docDate = dr_Invoice[TzInvoiceFilter.invoiceDate].DateValue;
            }

            drQuery.Guid = dr_Invoice.Guid;
            drQuery[TzTransactionFilter.transactionNum].Value = 0;
            drQuery[TzTransactionFilter.transactionTypeFID].Value = TzTransactionType.TrsTypeInvoice;
            err = OnAT.GetTransaction(TZ_CI, drQuery, vatPeriodID, docDate);
            if (err != TzCommandError.cmde_NoError)
            {
                return err;
            }

            #endregion

            // A missing payTermFID column is added with -1 so the checks below can cast it to int.
            // An existing column must hold an int there.
            if (dt_invoice.Rows.Count > 0 && !dt_invoice.Columns.Contains("payTermFID"))
            {
                dt_invoice.Columns.Add("payTermFID", typeof(int));
                dt_invoice.Rows[0]["payTermFID"] = -1;
            }


            // With still no pay term and a known party, that party's default pay term from its
            // creditor or debtor record is used, when the record exists.
            if (dt_invoice.Rows.Count > 0 && (int)dt_invoice.Rows[0]["payTermFID"] == -1 && (int)dt_invoice.Rows[0]["partyFID"] != -1)
            {
                int partyId = (int)dt_invoice.Rows[0]["partyFID"];
                TzDataTable partyT = null;
                if (personRole == TzPersonRole.PrsRoleCreditor)
                {
                    dbManager.Table = (TzTable)TzProductDB.CreditorTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzCreditorFilter.defPayTermFID;
                    dbManager.Criteria.Add(TzCreditorFilter.partyFID, TzSQLOperator.equal, partyId);

                    er = dbManager.dbSelect(out partyT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }
                }
                else
                {
                    dbManager.Table = (TzTable)TzProductDB.DebtorTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzDebtorFilter.defPayTermFID;
                    dbManager.Criteria.Add(TzDebtorFilter.partyFID, TzSQLOperator.equal, partyId);

                    er = dbManager.dbSelect(out partyT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }
                }
                if (partyT.Rows.Count > 0)
                {
                    dt_invoice.Rows[0]["payTermFID"] = partyT.Rows[0]["payTermFID"].IntValue;
                }
            }

            // For generated input with a pay term, the due date becomes the invoice date plus the
            // pay term's days. This overwrites a due date set from PaytermDetails earlier.
            if (isCreateFromDMS || inputType == InvoiceSource.payslip || inputType == InvoiceSource.qrBill)
            {
                if ((int)dt_invoice.Rows[0]["payTermFID"] != -1)
                {
                    dbManager.Table = (TzTable)TzProductDB.PayTermTable;
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzPayTermFilter.paytermDays;

                    dbManager.Criteria.Add(TzPayTermFilter.payTermID, TzSQLOperator.equal, (int)dt_invoice.Rows[0]["payTermFID"]);

                    er = dbManager.dbSelect(out TzDataTable PT);
                    if (er != TzCommandError.cmde_NoError)
                    {
                        return er;
                    }

                    if (PT.Rows.Count > 0 && dt_invoice.Columns.Contains("invoiceDate"))
                    {
                        if (!dt_invoice.Columns.Contains("dueDate"))
                        {
                            dt_invoice.Columns.Add("dueDate", typeof(DateTime));
                        }
                        dt_invoice.Rows[0]["dueDate"] = ((DateTime)dt_invoice.Rows[0]["invoiceDate"]).AddDays(PT.Rows[0][TzPayTermFilter.paytermDays].IntValue);
                    }
                }
            }

            // Generated invoices (any recognized source, or DMS) are marked isGenerated and carry
            // the authorization state and authorizer name worked out at the start.
            if ((inputType == InvoiceSource.payslip || inputType == InvoiceSource.qrBill || inputType == InvoiceSource.eInvoice) | isCreateFromDMS)
            {
                if (!dt_invoice.Columns.Contains("isGenerated"))
                {
                    dt_invoice.Columns.Add("isGenerated", typeof(bool));
                }
                dt_invoice.Rows[0]["isGenerated"] = true;

                if (!dt_invoice.Columns.Contains("isAuthorized"))
                {
                    dt_invoice.Columns.Add("isAuthorized", typeof(bool));
                }
                dt_invoice.Rows[0]["isAuthorized"] = Authorized;

                if (!dt_invoice.Columns.Contains("authorizerName"))
                {
                    dt_invoice.Columns.Add("authorizerName", typeof(string));
                }
                dt_invoice.Rows[0]["authorizerName"] = byAuthorizer;
            }

            #region ***DEFINE COMMANDE INNVOICE ***
            // The askAccounts, isEInvoice, isCreatedFromDMS and additionalText columns are added
            // only when true or non-empty, so readers must treat a missing column as false or
            // empty.
            if (askAccounts)
            {
                if (!dt_invoice.Columns.Contains("askAccounts"))
                {
                    dt_invoice.Columns.Add("askAccounts", typeof(bool));
                }
                dt_invoice.Rows[0]["askAccounts"] = true;
            }
            #endregion

            #region *** CHECK IF EINVOICE ***
            if (inputType == InvoiceSource.eInvoice)
            {
                if (!dt_invoice.Columns.Contains("isEInvoice"))
                {
                    dt_invoice.Columns.Add("isEInvoice", typeof(bool));
                }
                dt_invoice.Rows[0]["isEInvoice"] = true;
            }
            #endregion

            #region *** CREATE FLAG IF CREATE FROM DYNAMIC MANAGEMENT SYSTEM ***
            if (isCreateFromDMS)
            {
                if (!dt_invoice.Columns.Contains("isCreatedFromDMS"))
                {
                    dt_invoice.Columns.Add("isCreatedFromDMS", typeof(bool));
                }
                dt_invoice.Rows[0]["isCreatedFromDMS"] = true;
            }

            if (!string.IsNullOrWhiteSpace(frn_additionalText))
            {
                if (!dt_invoice.Columns.Contains("additionalText"))
                {
                    dt_invoice.Columns.Add("additionalText", typeof(string));
                }
                dt_invoice.Rows[0]["additionalText"] = frn_additionalText;
            }
            #endregion

            // Output order: the invoice, then pay methods when present, then the default texts.
            // Tables added earlier in the method come before them.
            TZ_CI.AddOutTable(dt_invoice);

            if (dt_payMethod != null)
            {
                TZ_CI.AddOutTable(dt_payMethod);
            }

            TZ_CI.AddOutTable(defaultTextTT);

            return TzCommandError.cmde_NoError;
        }
    }
}
