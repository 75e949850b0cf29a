using System;
using System.Collections;
using System.Data;
using IxtaVik;
using IxtaVik.ESR;
using ZALVILIX;
using ZALVILIX.camt;
using ZALVILIX.camt_054_001;

namespace JalraRex
{
    /// <summary>
    /// ESR-Datei der ESR-Zahlung (CMD_PARSE_ESR = ESRLoadPaymentFile, 015 TzPaymentESREditor.SendESRQuery: Tabelle PaymentOrder mit
    /// orderString und bankAccountFID): ParseESR, ParseBankPayment und GetDetailByInvoice aus JalraRex.Common/OnPayment.cs,
    /// CreatePaymentDetailSchema aus Elmerix/JalraRex/OnPayment.cs, an dieses Schema angepasst: die Rechnungen des Kunden in der
    /// Währung des Bankkontos (über sein Konto), nicht gelöscht; offener Betrag, Partei und Währung über die Fremdfelder der
    /// Rechnung. Die Felder eines anderen Schemas (Vorauszahlungsart, Buchungsdatum, eigene Spalten, storniert) sind weg.
    /// </summary>
    internal partial class OnPayment
    {
        #region ESR Parser
        internal static TzCommandError ParseESR(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
        {
            TzCommandError err = CheckInputValues(ds_in, "PaymentOrder", 1, new TzParameter[]
            {
                new TzParameter("orderString",  typeof(string)),
                new TzParameter("bankAccountFID",  typeof(int))
            });
            if (err != TzCommandError.eAllOk) return err;

            DataTable dt = ds_in.Tables["PaymentOrder"];
            string orderString = dt.Rows[0]["orderString"].ToString();
            if (orderString.StartsWith("<?xml"))
            {
                return ParseBankPayment(TZ_CI);
            }
            else
            {
                #region Get data
                int bankAccountFID = (int)dt.Rows[0]["bankAccountFID"];
                int currencyID = -1;

                TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

                //Get full party number index and length
                int partyNumIndex = ESRRecord.DefPartyNumIndex;
                int partyNumLength = ESRRecord.DefPartyNumLength;
                //Get invoice number index and length;
                int invoiceNumIndex = ESRRecord.DefInvoiceNumIndex;
                int invoiceNumLength = ESRRecord.DefInvoiceNumLength;
                //Type of ESR account
                bool useReferenceNum = ESRRecord.DefUseReferenceNum;
                bool useInvoiceFreeNum = ESRRecord.DefUseInvoiceFreeNum;
                bool usePartyFreeNum = ESRRecord.DefUsePartyFreeNum;
                bool trimPartyFreeNum = ESRRecord.DefTrimPartyFreeNum;
                bool trimInvoiceFreeNum = ESRRecord.DefTrimInvoiceFreeNum;

                DataTable dtTmp = null;

                dbm.Table = TzTable.ESRDetail;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzESRDetailFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                err = dbm.dbSelect(out dtTmp);
                if (err != TzCommandError.eAllOk) return err;
                if ((dtTmp != null) && (dtTmp.Rows.Count > 0))
                {
                    partyNumIndex = (int)dtTmp.Rows[0]["partyNumIndex"];
                    partyNumLength = (int)dtTmp.Rows[0]["partyNumLength"];
                    invoiceNumIndex = (int)dtTmp.Rows[0]["invoiceNumIndex"];
                    invoiceNumLength = (int)dtTmp.Rows[0]["invoiceNumLength"];
                    useReferenceNum = (bool)dtTmp.Rows[0]["useReferenceNumber"];
                    useInvoiceFreeNum = (bool)dtTmp.Rows[0]["useInvoiceFreeNumber"];
                    usePartyFreeNum = (bool)dtTmp.Rows[0]["usePartyFreeNumber"];
                    trimPartyFreeNum = (bool)dtTmp.Rows[0]["trimPartyFreeNumber"];
                    trimInvoiceFreeNum = (bool)dtTmp.Rows[0]["trimInvoiceFreeNumber"];
                }

                dbm.Table = TzTable.BankAccount;
                dbm.SelFlt = dbm.SelFlt.Empty;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzBankAccountFrnFilter.currencyFID;
                dbm.Criteria.Add(TzBankAccountFilter.bankAccountID, TzSQLOperator.opSQLEqual, bankAccountFID, true);
                dbm.Criteria.Add(TzBankAccountFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                err = dbm.dbSelect(out dtTmp);
                if (err != TzCommandError.eAllOk) return err;
                if ((dtTmp.Rows.Count == 0) || Convert.IsDBNull(dtTmp.Rows[0]["currencyFID"]) || ((int)dtTmp.Rows[0]["currencyFID"] == -1)) return TzCommandError.eESRCouldNotGetBankCurrency;
                currencyID = (int)dtTmp.Rows[0]["currencyFID"];
                #endregion

                #region Create Out Structure Payment
                DataTable dtMainHeader = new DataTable("Transaction");
                dtMainHeader.Columns.Add("docDate", typeof(DateTime));
                dtMainHeader.Rows.Add(dtMainHeader.NewRow());

                DataTable dtPayment = new DataTable("Payment");
                dtPayment.Columns.Add("paymentID", typeof(Guid));
                dtPayment.Columns.Add("accountFID", typeof(int));
                dtPayment.Columns.Add("personRoleFID", typeof(int));
                dtPayment.Columns.Add("partyFID", typeof(int));
                dtPayment.Columns.Add("paymentTransactionTypeFID", typeof(int));
                DataRow drPayment = dtPayment.NewRow();
                dtPayment.Rows.Add(drPayment);
                drPayment["partyFID"] = -1;
                drPayment["paymentTransactionTypeFID"] = TzPaymentTransactionType.eESR;
                drPayment["personRoleFID"] = (int)TzPersonRole.eRoleCustomer;

                DataTable dtPaymentDetail = CreatePaymentDetailSchema();
                dtPaymentDetail.Columns.Add("invoiceStatus", typeof(int));
                dtPaymentDetail.Columns.Add("invoiceNum", typeof(int));
                dtPaymentDetail.Columns.Add("partyNum", typeof(int));
                dtPaymentDetail.Columns.Add("freeInvoiceNum", typeof(string));
                dtPaymentDetail.Columns.Add("freePartyNum", typeof(string));
                dtPaymentDetail.Columns.Add("postingNumber", typeof(int));
                dtPaymentDetail.Columns.Add("paymentDate", typeof(DateTime));
                dtPaymentDetail.Columns.Add("payslipCode", typeof(string));
                #endregion

                #region Get text
                DataTable dtDefaultText = null;
                err = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.eJokerESR, ref dtDefaultText, -1);
                if (err != TzCommandError.eAllOk) return err;

                string suspenseText1 = string.Empty;
                string suspenseText2 = string.Empty;
                foreach (DataRow drDefaultText in dtDefaultText.Rows)
                {
                    if ((int)drDefaultText["textIndex"] == 1)
                    {
                        suspenseText1 = drDefaultText["text"].ToString();
                    }
                    if ((int)drDefaultText["textIndex"] == 2)
                    {
                        suspenseText2 = drDefaultText["text"].ToString();
                    }
                }
                #endregion

                #region Create Out Structure Invoice
                DataTable invoiceStructure = null;
                Hashtable htInvoiceIDs = new Hashtable();
                try
                {
                    //Initialize ESRRecordColl
                    ESRRecordsCollection esrRecords = new ESRRecordsCollection(ds_in.Tables["PaymentOrder"].Rows[0]["orderString"].ToString(), partyNumIndex, partyNumLength, invoiceNumIndex, invoiceNumLength, trimPartyFreeNum, trimInvoiceFreeNum);

                    DataTable invoiceSource = null;
                    dbm.Reset();
                    dbm.Table = TzTable.Invoice;
                    dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceID
                                                  | TzInvoiceFilter.invoiceNum
                                                  | TzInvoiceFilter.invoiceFreeNum
                                                  | TzInvoiceFilter.partyFID
                                                  | TzInvoiceFilter.dueDate
                                                  | TzInvoiceFilter.postingDate
                                                  | TzInvoiceFilter.payslipCode;

                    dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.balance
                                                  | TzInvoiceFrnFilter.partyNum
                                                  | TzInvoiceFrnFilter.freePartyNum
                                                  | TzInvoiceFrnFilter.currencyFID;

                    dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.opSQLEqual, 2, true);
                    dbm.Criteria.Add(TzInvoiceFrnFilter.currencyFID, TzSQLOperator.opSQLEqual, currencyID, true);
                    dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                    dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.opSQLEqual, false, true);
                    if (useReferenceNum)
                    {
                        dbm.Criteria.Add(TzInvoiceFilter.payslipCode, TzSQLOperator.opSQLIn, esrRecords.GetReferenceNumList(), true);
                    }
                    else if (invoiceNumLength > 0)
                    {
                        if (useInvoiceFreeNum)
                        {
                            dbm.Criteria.Add(TzInvoiceFilter.invoiceFreeNum, TzSQLOperator.opSQLIn, esrRecords.GetInvoceFreeNumList(), true);
                        }
                        else
                        {
                            dbm.Criteria.Add(TzInvoiceFilter.invoiceNum, TzSQLOperator.opSQLIn, esrRecords.GetInvoceNumList(), true);
                        }
                    }
                    else
                    {
                        if (usePartyFreeNum)
                        {
                            dbm.Criteria.Add(TzInvoiceFrnFilter.freePartyNum, TzSQLOperator.opSQLIn, esrRecords.GetFreePartyNumList(), true);
                        }
                        else
                        {
                            dbm.Criteria.Add(TzInvoiceFrnFilter.partyNum, TzSQLOperator.opSQLIn, esrRecords.GetPartyNumList(), true);
                        }
                        dbm.Criteria.Add(TzInvoiceFrnFilter.balance, TzSQLOperator.opSQLNotEqual, 0, true);
                    }
                    dbm.SetParam(TzFieldParam.fiscalYearID, TZ_CI.FiscalYearID);
                    err = dbm.dbSelect(out invoiceSource);
                    if (err != TzCommandError.eAllOk) return err;

                    DataTable partySource = null;
                    if ((!useReferenceNum) && (partyNumLength > 0))
                    {
                        dbm.Reset();
                        dbm.Table = TzTable.Party;
                        dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.partyFreeNum
                                                      | TzPartyFilter.partyNum;
                        dbm.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                        dbm.Criteria.Add(TzPartyFrnFilter.isCustomer, TzSQLOperator.opSQLEqual, true, true);
                        if (usePartyFreeNum)
                        {
                            dbm.Criteria.Add(TzPartyFilter.partyFreeNum, TzSQLOperator.opSQLIn, esrRecords.GetFreePartyNumList(), true);
                        }
                        else
                        {
                            dbm.Criteria.Add(TzPartyFilter.partyNum, TzSQLOperator.opSQLIn, esrRecords.GetPartyNumList(), true);
                        }

                        err = dbm.dbSelect(out partySource);
                        if (err != TzCommandError.eAllOk) return err;
                    }

                    int postingNumber = 1;
                    invoiceSource.Columns.Add("discountPercent", typeof(decimal));
                    if (invoiceStructure == null)
                    {
                        invoiceStructure = invoiceSource.Clone();
                        invoiceStructure.TableName = "Invoice";
                    }
                    foreach (ESRRecord record in esrRecords)
                    {
                        TzInvoiceStatus invStatus = TzInvoiceStatus.eOK;
                        if (!record.IsTotal)
                        {
                            //Get the right invoice row
                            DataRow[] drsInvoices = null;
                            if (useReferenceNum)
                            {
                                drsInvoices = invoiceSource.Select("payslipCode = '" + record.ReferenceNum + "'", "dueDate, balance");
                            }
                            else if (invoiceNumLength > 0)
                            {
                                if (useInvoiceFreeNum)
                                {
                                    drsInvoices = invoiceSource.Select("freeInvoiceNum = '" + record.FreeInvoiceNum + "'");
                                }
                                else
                                {
                                    drsInvoices = invoiceSource.Select("invoiceNum = " + record.InvoiceNum.ToString());
                                }
                            }
                            else
                            {
                                if (usePartyFreeNum)
                                {
                                    drsInvoices = invoiceSource.Select("freePartyNum = '" + record.FreePartyNum + "'", "dueDate, balance");
                                }
                                else
                                {
                                    drsInvoices = invoiceSource.Select("partyNum = '" + record.PartyNum.ToString() + "'", "dueDate, balance");
                                }
                            }

                            DataRow drPaymentDetail = null;
                            //No invoices found.
                            if (drsInvoices.Length == 0)
                            {
                                drPaymentDetail = dtPaymentDetail.NewRow();
                                err = GetDetailByInvoice(dbm, null, drPaymentDetail, partySource, record, useReferenceNum, useInvoiceFreeNum, usePartyFreeNum, partyNumLength, invoiceNumLength, ref postingNumber, ref invStatus);
                                if (err != TzCommandError.eAllOk) return err;

                                dtPaymentDetail.Rows.Add(drPaymentDetail);
                            }
                            else
                            {
                                decimal amountRest = record.Amount;
                                for (int i = 0; i < drsInvoices.Length; i++)
                                {
                                    DataRow drInvoice = drsInvoices[i];

                                    if ((!useReferenceNum && (invoiceNumLength != 0)) || ((((decimal)drInvoice["balance"] != 0) || (i >= (drsInvoices.Length - 1)))))
                                    {
                                        drPaymentDetail = dtPaymentDetail.NewRow();
                                        err = GetDetailByInvoice(dbm, drInvoice, drPaymentDetail, partySource, record, useReferenceNum, useInvoiceFreeNum, usePartyFreeNum, partyNumLength, invoiceNumLength, ref postingNumber, ref invStatus);
                                        if (err != TzCommandError.eAllOk) return err;

                                        if (invStatus == TzInvoiceStatus.eOK)
                                        {
                                            invoiceStructure.ImportRow(drInvoice);
                                            drPaymentDetail["invoiceFID"] = drInvoice["invoiceID"];

                                            drPaymentDetail["text"] = TzJokerManager.GetString(suspenseText2, typeof(TzESRJokers), drInvoice);

                                            if (!htInvoiceIDs.ContainsKey((Guid)drPaymentDetail["invoiceFID"]))
                                            {
                                                htInvoiceIDs.Add((Guid)drPaymentDetail["invoiceFID"], drPaymentDetail["invoiceFID"]);
                                            }

                                            //Calulate dividing invoice in mulitple pieces if a reference is not always unique
                                            if (useReferenceNum || (invoiceNumLength == 0))
                                            {
                                                if (amountRest == 0)
                                                    break;

                                                if (i < (drsInvoices.Length - 1))
                                                {
                                                    decimal balance = (decimal)drInvoice["balance"];
                                                    //amountRest is the amount which was not added to the payment record yet
                                                    if (balance <= amountRest)
                                                    {
                                                        //If the invoice amount is less than amountRest only the invoice balance will be paid and the rest will by divided between the others
                                                        drPaymentDetail["toPay"] = balance;
                                                        amountRest = amountRest - balance;
                                                    }
                                                    else
                                                    {
                                                        //It there is still invoices to which we can spread the amountReset the invoiceBalance will be paid and...
                                                        drPaymentDetail["toPay"] = amountRest;
                                                        amountRest = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    //The last invoice in the DataRow array gets the amountRest without taking care of balance
                                                    drPaymentDetail["toPay"] = amountRest;
                                                    amountRest = 0;
                                                }
                                            }
                                        }

                                        dtPaymentDetail.Rows.Add(drPaymentDetail);
                                    }
                                }
                            }

                            dtMainHeader.Rows[0]["docDate"] = record.Date;
                        }
                        else
                        {
                            //This is the total record
                            drPayment["amount"] = record.Amount;
                        }
                    }
                }
                catch (ESRException exc)
                {
                    return exc.CommandError;
                }
                #endregion

                #region Create Tables
                ds_out.Tables.Add(dtPayment);
                ds_out.Tables.Add(dtPaymentDetail);
                ds_out.Tables.Add(invoiceStructure);
                ds_out.Tables.Add(dtMainHeader);

                return TzCommandError.eAllOk;
                #endregion
            }
        }

        #endregion

        #region ISO20022 Parser
        internal static TzCommandError ParseBankPayment(TzNetClient TZ_CI)
        {
            TzCommandError err = CheckInputValues(TZ_CI.ds_in, "PaymentOrder", 1, new TzParameter[]
            {
                new TzParameter("orderString",  typeof(string)),
                new TzParameter("bankAccountFID",  typeof(int))
            });
            if (err != TzCommandError.eAllOk) return err;

            #region Get data
            DataTable dtIn = TZ_CI.ds_in.Tables["PaymentOrder"];
            string orderString = dtIn.Rows[0]["orderString"].ToString();

            int bankAccountFID = (int)dtIn.Rows[0]["bankAccountFID"];

            camt_054_001Manager xmlbankpayment = XmlDocumentManager.CreateXmlDocumentManager(orderString) as camt_054_001Manager;
            #endregion

            if (xmlbankpayment == null)
            {
                return TzCommandError.eESRCouldNotGetBankCurrency;
            }

            #region Create Out Structure Payment
            TzDataTable transactionSchema = new TzDataTable(TzTable.Transaction);
            TzDataTable paymentSchema = new TzDataTable(TzTable.Payment);

            DataTable paymentdetailSchema = CreatePaymentDetailSchema();
            paymentdetailSchema.Columns.Add("invoiceStatus", typeof(int));
            paymentdetailSchema.Columns.Add("invoiceNum", typeof(int));
            paymentdetailSchema.Columns.Add("partyNum", typeof(int));
            paymentdetailSchema.Columns.Add("freeInvoiceNum", typeof(string));
            paymentdetailSchema.Columns.Add("freePartyNum", typeof(string));
            paymentdetailSchema.Columns.Add("postingNumber", typeof(int));
            paymentdetailSchema.Columns.Add("paymentDate", typeof(DateTime));
            paymentdetailSchema.Columns.Add("payslipCode", typeof(string));

            TzDataTable invoicestructureSchema = new TzDataTable(TzTable.Invoice);
            #endregion

            #region Get Data
            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            foreach (Notification notification in xmlbankpayment.Notifications)
            {
                foreach (Entry bankentry in notification.Entries)
                {
                    TzDataRow _transactionrow = transactionSchema.NewRow();
                    _transactionrow[TzTransactionFilter.docDate].Value = bankentry.BookingDate;
                    transactionSchema.Rows.Add(_transactionrow);

                    TzPersonRole _personrole = bankentry.CreditDebitCode == CreditDebitCode.CRDT ? TzPersonRole.eRoleCustomer : TzPersonRole.eRoleSupplier;

                    TzDataRow drpayment = paymentSchema.NewRow();
                    drpayment[TzPaymentFilter.personRoleFID].Value = (int)_personrole;
                    drpayment[TzPaymentFilter.partyFID].Value = -1;
                    paymentSchema.Rows.Add(drpayment);

                    foreach (EntryDetails detail in bankentry.EntryDetails)
                    {
                        foreach (TransactionDetails transaction in detail.TransactionDetails)
                        {
                            DataRow drpaymentdetail = paymentdetailSchema.NewRow();

                            drpaymentdetail["paymentDate"] = bankentry.BookingDate;
                            drpaymentdetail["invoiceNum"] = 0;
                            drpaymentdetail["partyNum"] = 0;
                            drpaymentdetail["discount"] = 0;
                            drpaymentdetail["writeOff"] = 0;
                            drpaymentdetail["toPay"] = transaction.Amount;
                            drpaymentdetail["payslipCode"] = transaction.Ref;

                            if (!string.IsNullOrEmpty(transaction.Ref))
                            {
                                dbm.Table = TzTable.Invoice;
                                dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceID
                                                              | TzInvoiceFilter.invoiceNum
                                                              | TzInvoiceFilter.invoiceFreeNum
                                                              | TzInvoiceFilter.partyFID
                                                              | TzInvoiceFilter.dueDate
                                                              | TzInvoiceFilter.postingDate
                                                              | TzInvoiceFilter.payslipCode;

                                dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.balance
                                                              | TzInvoiceFrnFilter.partyNum
                                                              | TzInvoiceFrnFilter.freePartyNum
                                                              | TzInvoiceFrnFilter.currencyFID;

                                dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.opSQLEqual, (int)_personrole, true);
                                dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.opSQLEqual, TZ_CI.ClientID, true);
                                dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.opSQLEqual, false, true);
                                dbm.Criteria.Add(TzInvoiceFilter.payslipCode, TzSQLOperator.opSQLEqual, transaction.Ref, true);
                                dbm.SetParam(TzFieldParam.fiscalYearID, TZ_CI.FiscalYearID);

                                TzDataTable dtTmp;
                                err = dbm.dbSelect(out dtTmp);
                                if (err != TzCommandError.eAllOk) return err;

                                if (dtTmp.Rows.Count > 0)
                                {
                                    drpaymentdetail["invoiceFID"] = dtTmp.Rows[0][TzInvoiceFilter.invoiceID].GuidValue;
                                    invoicestructureSchema.Rows.Add(dtTmp.Rows[0]);
                                }
                            }

                            paymentdetailSchema.Rows.Add(drpaymentdetail);
                        }
                    }
                }
            }
            #endregion

            #region Create Tables
            TZ_CI.AddOutTable(paymentSchema);
            TZ_CI.AddOutTable(paymentdetailSchema, null, true);
            TZ_CI.AddOutTable(invoicestructureSchema);
            TZ_CI.AddOutTable(transactionSchema);

            return TzCommandError.eAllOk;
            #endregion
        }
        #endregion

        #region Helper
        /// <summary>
        /// Helper function
        /// </summary>
        private static TzCommandError GetDetailByInvoice(TzDBManager dbm,
            DataRow drInvoice, DataRow drDetail, DataTable dtParty, ESRRecord record,
            bool useReferenceNum, bool useInvoiceFreeNum, bool usePartyFreeNum,
            int intPartyNumLength, int intInvoiceNumLength,
            ref int intPostingNumber,
            ref TzInvoiceStatus invStatus)
        {
            TzCommandError err = TzCommandError.eAllOk;
            //Set default values.
            drDetail["partyNum"] = -1;
            drDetail["invoiceNum"] = -1;
            drDetail["freePartyNum"] = string.Empty;
            drDetail["freeInvoiceNum"] = string.Empty;
            drDetail["payslipCode"] = string.Empty;

            #region Check invoice for customer
            if (drInvoice == null)
            {
                //No invoice found with the key number from ESR
                if (useReferenceNum)
                {
                    invStatus = invStatus | TzInvoiceStatus.eRefNumNotFound;
                }
                else
                {
                    //Type of reference number
                    if (useInvoiceFreeNum)
                    {
                        invStatus = invStatus | TzInvoiceStatus.eInvFreeNumNotFound;
                    }
                    else
                    {
                        invStatus = invStatus | TzInvoiceStatus.eInvNumNotFound;
                    }

                    if (intPartyNumLength > 0)
                    {
                        //Type of reference number
                        if (!usePartyFreeNum)
                        {
                            if (dtParty.Select("partyNum = " + record.PartyNum.ToString()).Length == 0)
                            {
                                invStatus = invStatus | TzInvoiceStatus.ePartyNumNotFound;
                            }
                        }

                        if (usePartyFreeNum)
                        {
                            if (dtParty.Select("freePartyNum = '" + record.FreePartyNum + "'").Length == 0)
                            {
                                invStatus = invStatus | TzInvoiceStatus.ePartyFreeNumNotFound;
                            }
                        }
                    }
                }
            }
            else
            {
                //Check validity of partyNumber
                if (!useReferenceNum && (intPartyNumLength > 0))
                {
                    if (!usePartyFreeNum && (int)drInvoice["partyNum"] != record.PartyNum)
                    {
                        invStatus = invStatus | TzInvoiceStatus.ePartyNumNotFound;
                    }

                    if (usePartyFreeNum && drInvoice["freePartyNum"].ToString().Trim() != record.FreePartyNum.ToString().Trim())
                    {
                        invStatus = invStatus | TzInvoiceStatus.ePartyFreeNumNotFound;
                    }
                }
            }

            if (useReferenceNum && record.InvalidReferenceNum == true)
            {
                invStatus = invStatus | TzInvoiceStatus.eRefNumNotFound;
            }
            #endregion

            if (invStatus == TzInvoiceStatus.eOK)
            {
                TzDataTable dtTmp = null;
                dbm.Table = TzTable.Invoice;
                dbm.SelFlt = dbm.SelFlt.Empty;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.discountPercentage;
                dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.opSQLEqual, drInvoice["invoiceID"], true);
                dbm.SetParam(TzFieldParam.baseDate, record.Date);
                err = dbm.dbSelect(out dtTmp);
                if (err != TzCommandError.eAllOk) return err;

                drInvoice["discountPercent"] = dtTmp.Rows[0][TzInvoiceFrnFilter.discountPercentage].DecimalValue;

                drDetail["partyNum"] = drInvoice["partyNum"];
                drDetail["invoiceNum"] = drInvoice["invoiceNum"];
                drDetail["freePartyNum"] = drInvoice["freePartyNum"];
                drDetail["freeInvoiceNum"] = drInvoice["freeInvoiceNum"];
                drDetail["payslipCode"] = drInvoice["payslipCode"];
            }
            else
            {
                if (useReferenceNum)
                {
                    drDetail["payslipCode"] = record.ReferenceNum;
                }
                else
                {
                    if (intPartyNumLength > 0)
                    {
                        if (usePartyFreeNum)
                        {
                            drDetail["freePartyNum"] = record.FreePartyNum;
                        }
                        else
                        {
                            drDetail["partyNum"] = record.PartyNum;
                        }
                    }

                    if (intInvoiceNumLength > 0)
                    {
                        if (useInvoiceFreeNum)
                        {
                            drDetail["freeInvoiceNum"] = record.FreeInvoiceNum;
                        }
                        else
                        {
                            drDetail["invoiceNum"] = record.InvoiceNum;
                        }
                    }
                }
            }

            decimal amountPayed = record.Amount;
            //record the values
            drDetail["paymentDate"] = record.Date;
            drDetail["toPay"] = amountPayed;
            drDetail["invoiceStatus"] = (int)invStatus;
            drDetail["postingNumber"] = intPostingNumber++;

            return TzCommandError.eAllOk;
        }
        #endregion

        //    Erstellt ein strukturgleiches Schema zu der tblPaymentDetail-Tabelle in der DB
        private static DataTable CreatePaymentDetailSchema()
        {
            DataTable tblPaymentDetail = new DataTable("PaymentDetail")
            {
                Columns =
                {
                    { "paymentDetilID", Type.GetType("System.Guid" ) },
                    { "paymentFID", Type.GetType("System.Guid") },
                    { "invoiceFID", Type.GetType("System.Guid") },
                    { "text", Type.GetType("System.String") },
                    { "toPay", Type.GetType("System.Decimal") },
                    { "toPayKC", Type.GetType("System.Decimal") },
                    { "writeOff", Type.GetType("System.Decimal") },
                    { "discount", Type.GetType("System.Decimal") },
                    { "paymentRate", Type.GetType("System.Decimal") }
                }
            };

            tblPaymentDetail.Columns[0].DefaultValue = Guid.Empty;
            tblPaymentDetail.Columns[1].DefaultValue = Guid.Empty;
            tblPaymentDetail.Columns[2].DefaultValue = Guid.Empty;
            tblPaymentDetail.Columns[4].DefaultValue = 0.0M;
            tblPaymentDetail.Columns[5].DefaultValue = 0.0M;
            tblPaymentDetail.Columns[6].DefaultValue = 0.0M;
            tblPaymentDetail.Columns[7].DefaultValue = 0.0M;
            tblPaymentDetail.Columns[8].DefaultValue = 1.0M;
            tblPaymentDetail.Columns[3].DefaultValue = string.Empty;

            return tblPaymentDetail;
        }
    }
}
