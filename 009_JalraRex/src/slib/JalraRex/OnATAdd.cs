/*
 * Saves one booked transaction from the caller's input data set and returns the stored result.
 * bllSaveTransaction first checks the input, then optionally pre-validates it. It builds a data
 * set of the transaction, its postings and rows that depend on the transaction type, imports that
 * data set, then reads the stored transaction, postings and number ranges back into the output.
 * For payment transactions, ExtractPaymetFromTransaction derives the payment row and payment-run
 * row from the posting rows. Each query runs on a TzDBManager that is reconfigured by setting
 * Table, SelFlt, FrnFlt and Criteria before every dbSelect or dbDelete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    partial class OnAT
    {
        /// <summary>
        /// Runs its steps in a fixed order: input check, optional validation, type-specific rows,
        /// import, then read-back. It returns the first result that is not Success, and leaves
        /// ds_out untouched if it stops early. On success it adds the stored transaction, its
        /// postings, a one-row UserSettings table, the number ranges and, when one exists, the last
        /// currency rate to the output.
        /// </summary>
        internal static TzCommandError bllSaveTransaction(TzNetClient TZ_CI, bool withValidation = false)
        {
            // Rows[0] of the Transaction table is read below without a count check, so it relies
            // on this check accepting that table.
            TzCommandError sqlExc = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, 1, TzFilter.EmptyFilter | TzTransactionFilter.TransactionID | TzTransactionFilter.TransactionType | TzTransactionFilter.TransactionDate);

            if (sqlExc != TzCommandError.Success)
                return sqlExc;

            DataSet dsIn = TZ_CI.ds_in;
            bool withDocAndValLogic = true;
            bool resetCriteriaSet = true;
            TzFilter importTables = TzFilter.EmptyFilter | TzTable.Transaction;

            // The _INIT_ value is read only when the caller passed false. An optional
            // withValidation column can switch validation on, but it cannot switch off a true
            // passed by the caller.
            if (!withValidation && TzDataManager.CheckOptionalInputValues(TZ_CI, "_INIT_", 1, new string[] { "withValidation" }) == TzCommandError.Success)
                withValidation = (bool)dsIn.Tables["_INIT_"].Rows[0]["withValidation"];

            // When validation runs, three later steps change. The validator's wider table set
            // joins the import. Document collection is skipped, because resetCriteriaSet false
            // selects SkipCollection. TransactionRowProcessing is replaced by setting IsDeleting,
            // and every input table is also copied into the import.
            if (withValidation && TzPreValidator.IsValidatable(dsIn))
            {
                TzFilter nextFilter = TzFilter.EmptyFilter | TzTable.Transaction | TzTable.Posting | TzTable.FiscalYear | TzTable.MoneyAccountCurrency | TzTable.Account | TzTable.CurrancyRate;
                TzPreValidator val = new TzPreValidator(TZ_CI, TZ_CI.ClientGUID, -1, -1, nextFilter);
                sqlExc = val.Validate(dsIn);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                // These three flags are read after the switch, so their values decide how the
                // import at the end behaves.
                resetCriteriaSet = false;
                importTables |= nextFilter;
                withDocAndValLogic = false;
            }

            TzDBManager dbm = new TzDBManager(TZ_CI);
            TzDataTable dt_tTransaction = new TzDataTable(dsIn.Tables["Transaction"]);
            TzDataTable dt_tPosting = new TzDataTable(dsIn.Tables["Posting"]);
            TzDataRow dr_tTransaction = dt_tTransaction.Rows[0];
            // The stored type picks the switch branch below; a type that no case names adds no
            // extra rows and leaves linkSearchMode null.
            TzTransactionType tranType = (TzTransactionType)dr_tTransaction[TzTransactionFilter.TransactionType].IntValue;
            // Stays null for Payment, for types without a case, and for an invoice whose person
            // role is neither Customer nor Vendor; it is passed to TransactionRowProcessing as it
            // stands.
            Enum linkSearchMode = null;

            // Taken before the import so that the incoming key can be reported as
            // previousTransactionFID next to the key the import assigns.
            Guid tranFID = dr_tTransaction.Guid;
            using (DataSet ds_Datos = new DataSet())
            {
                switch (tranType)
                {
                    case TzTransactionType.Traffic:
                        linkSearchMode = TzUserFiscalYearFilter.TAWithCashDiscountAccount;
                        break;

                    case TzTransactionType.CollectiveTraffic:
                        linkSearchMode = TzUserFiscalYearFilter.IAWithCashDiscountAccount;
                        break;

                    case TzTransactionType.Invoice:
                        // A booked invoice must already be stored against this transaction's
                        // primary key; when none is found the save stops with
                        // ZVW_BookedInvoiceExpected.
                        dbm.Table = TzTable.Invoice;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzInvoiceFilter.TransactionFID, TzSQLOperator.EqualTo, dr_tTransaction.PKey.GuidValue);

                        DataTable dt_tInvoice = null;
                        sqlExc = dbm.dbSelect(out dt_tInvoice);

                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;

                        if (dt_tInvoice.Rows.Count == 0)
                            return TzCommandError.ZVW_BookedInvoiceExpected;

                        TzDataRow dr_tInvoice = new TzDataRow(dt_tInvoice.Rows[0]);
                        switch ((TzPersonRole)dr_tInvoice[TzInvoiceFilter.PersonRoleFID].IntValue)
                        {
                            case TzPersonRole.Customer:
                                linkSearchMode = TzUserFiscalYearFilter.DAWithCashDiscountAccount;
                                break;

                            case TzPersonRole.Vendor:
                                linkSearchMode = TzUserFiscalYearFilter.KAWithCashDiscountAccount;
                                break;
                        }

                        DataTable dt_Post = dsIn.Tables["Posting"];
                        // Rows.Count is above zero at this point, so in effect the invoice totals
                        // are overwritten only when the input carries posting rows.
                        if (dt_tInvoice.Rows.Count > 0 && dt_Post != null && dt_Post.Rows.Count != 0)
                        {
                            // The posting with the lowest postingIndex carries the invoice total.
                            // For example, amount 100 and vatAmount 19 give invAmount 119, and its
                            // exchange rate becomes the invoice's rate.
                            DataRow[] invPostRows = dt_Post.Select("", "postingIndex ASC");
                            decimal invAmount = (decimal)invPostRows[0]["amount"] + (decimal)invPostRows[0]["vatAmount"];
                            decimal invFCAmount = (decimal)invPostRows[0]["fcAmount"] + (decimal)invPostRows[0]["vatFcAmount"];
                            decimal invExRate = (decimal)invPostRows[0]["exchangeRate"];

                            // The sign turns negative for a vendor invoice whose first posting is
                            // a debit, or a customer invoice whose first posting is a credit. For
                            // example, a vendor with a debit of 119 is stored as totalAmount -119.
                            if (((bool)invPostRows[0]["isDebit"] == true && (int)dt_tInvoice.Rows[0]["personRoleFID"] == (int)TzPersonRole.Vendor) ||
                                ((bool)invPostRows[0]["isDebit"] == false && (int)dt_tInvoice.Rows[0]["personRoleFID"] == (int)TzPersonRole.Customer))
                            {
                                invAmount = -(invAmount);
                                invFCAmount = -(invFCAmount);
                            }

                            dt_tInvoice.Rows[0]["totalAmount"] = invAmount;
                            dt_tInvoice.Rows[0]["totalAmountFC"] = invFCAmount;
                            dt_tInvoice.Rows[0]["exchangeRate"] = invExRate;

                        }

                        ds_Datos.Tables.Add(dt_tInvoice);
                        break;

                    case TzTransactionType.Payment:
                        {
                            TzDataRow drPayment;
                            TzDataRow drPaymentRun;

                            // Only for a transaction that already has a key. If the stored,
                            // unlocked copy in the current fiscal year has a different
                            // PaymentRunFileAccess value, that copy is deleted first. The delete
                            // needs the delete right on payment transactions, and the transaction
                            // is then imported anew.
                            if (dr_tTransaction.Guid != Guid.Empty)
                            {
                                // A new manager is used here, and this instance stays in use for
                                // every later query in this method, including the read-back after
                                // the import.
                                dbm = new TzDBManager(TZ_CI);
                                dbm.Table = TzTable.Transaction;
                                dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.PaymentRunFileAccess;
                                dbm.Criteria.Add(TzTransactionFilter.FiscalYearFID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
                                dbm.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.EqualTo, dr_tTransaction.Guid);
                                dbm.Criteria.Add(TzTransactionFilter.IsLocked, TzSQLOperator.EqualTo, (int)0);
                                TzDataTable dt = null;
                                sqlExc = dbm.dbSelect(out dt);
                                if (sqlExc != TzCommandError.Success)
                                    return sqlExc;

                                if (dt.Rows.Count > 0 && dt.Rows[0][TzTransactionFilter.PaymentRunFileAccess].IntValue !=
                                    dr_tTransaction[TzTransactionFilter.PaymentRunFileAccess].IntValue)
                                {
                                    if (!TZ_CI.Access(TzAccessArea.Paymenttransactions_Edit, TzAccessMethod.Delete))
                                        return TzCommandError.NotAuthorized;

                                    sqlExc = DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, dr_tTransaction.Guid, false);
                                    if (sqlExc != TzCommandError.Success)
                                        return sqlExc;
                                }
                            }

                            // DataTableCollection returns null for a missing name, so this line
                            // requires the input to contain a Posting table. Sorting by
                            // postingIndex fixes the order in which postings are scanned.
                            DataRow[] drPaymentPostings = dsIn.Tables["Posting"].Select("", "postingIndex ASC");

                            // Both out rows may come back null; each null is handled separately
                            // below.
                            sqlExc = ExtractPaymetFromTransaction(dbm, dr_tTransaction, drPaymentPostings, out drPayment, out drPaymentRun);
                            if (sqlExc != TzCommandError.Success)
                                return sqlExc;

                            if (drPayment != null)
                            {
                                ds_Datos.Tables.Add(drPayment.ExportToDataTable());
                            }
                            else
                            {
                                // With no invoice postings, no payment is derived. The transaction
                                // is saved as CollectiveTraffic and any payment row stored for it
                                // is deleted, so no stale payment stays linked to it.
                                // linkSearchMode was already fixed as null for Payment.
                                dr_tTransaction[TzTransactionFilter.TransactionType].Value = TzTransactionType.CollectiveTraffic;
                                dbm.Table = TzTable.Payment;
                                dbm.Criteria.Add(TzPaymentFilter.TransactionFID, TzSQLOperator.EqualTo, dr_tTransaction.PKey.GuidValue);
                                sqlExc = dbm.dbDelete();
                                if (sqlExc != TzCommandError.Success)
                                    return sqlExc;
                            }

                            if (drPaymentRun != null)
                            {
                                ds_Datos.Tables.Add(drPaymentRun.ExportToDataTable());
                            }
                            else
                            {
                                // Without a derived payment run, any stored run for this
                                // transaction is removed so that the database matches the new
                                // postings.
                                dbm.Table = TzTable.PaymentRun;
                                dbm.Criteria.Add(TzPaymentRunFilter.TransactionFID, TzSQLOperator.EqualTo, dr_tTransaction.PKey.GuidValue);
                                sqlExc = dbm.dbDelete();
                                if (sqlExc != TzCommandError.Success)
                                    return sqlExc;
                            }

                            break;
                        }
                }

                // TransactionRowProcessing uses linkSearchMode and runs only on the path without
                // pre-validation; the validated path instead marks the row with IsDeleting.
                if (withDocAndValLogic)
                {
                    sqlExc = TransactionRowProcessing(TZ_CI, dr_tTransaction, linkSearchMode, null);
                    if (sqlExc != TzCommandError.Success)
                        return sqlExc;
                }
                else
                {
                    dr_tTransaction[TzTransactionFrnFilter.IsDeleting].Value = true;
                }

                // Read before the import, because the number-range query after it filters on this
                // fiscal year.
                int preannouncementYearFID = dr_tTransaction[TzTransactionFrnFilter.PreannouncementFiscalYearFID].IntValue;

                // The transaction and posting tables are added after any invoice, payment or
                // payment-run table that the switch placed in ds_Datos.
                ds_Datos.Tables.Add(dt_tTransaction.Export());
                ds_Datos.Tables.Add(dt_tPosting.Export());

                if (!withDocAndValLogic)
                {
                    // Transaction and Posting are already present and are not copied again. Every
                    // input table whose name TzTableProvider knows still widens importTables, so
                    // the importer processes the validator's and caller's extra tables as well.
                    foreach (DataTable extraTable in dsIn.Tables)
                    {
                        if (!ds_Datos.Tables.Contains(extraTable.TableName))
                            ds_Datos.Tables.Add(extraTable.Copy());

                        string tblName = extraTable.TableName;

                        TzTableInfo tblInfo = TzTableProvider.Instance[tblName];
                        if (tblInfo != null)
                            importTables |= tblInfo.Table;
                    }
                }

                TzDataManager im = new TzDataManager(TZ_CI, withDocAndValLogic);
                // Validation is off on the importer because any requested pre-validation already
                // ran before the switch.
                im.withValidation = false;
                im.docHandlingKind = resetCriteriaSet ? TzDocHandlingKind.None : TzDocHandlingKind.SkipCollection;
                // Copy import of the assembled data set, limited to the tables flagged in
                // importTables.
                sqlExc = im.Import(TzImportKind.Copy, importTables, ds_Datos);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                TzTransactionManager tranMan = im.GetManager(TzTable.Transaction) as TzTransactionManager;
                // The import may assign a new key, so the read-back below filters on this ID and
                // not on the incoming tranFID.
                Guid newTransactionID = tranMan.lastTransactionID;

                // retrieving
                dbm.Table = TzTable.Transaction;
                dbm.SelFlt = dbm.SelFlt.All;
                // ImportStatus is requested as the only foreign column, so the caller sees how the
                // import ended for this transaction.
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzTransactionFrnFilter.ImportStatus;
                dbm.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.EqualTo, newTransactionID);

                sqlExc = dbm.dbSelect(out dt_tTransaction);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                dbm.Table = TzTable.Posting;
                // Only these posting columns plus the foreign columns below are returned, sorted
                // by EnterpriseDefinedFID and not by postingIndex.
                dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.PostingID |
                                                TzPostingFilter.TransactionType |
                                                TzPostingFilter.DateOfPosting |
                                                TzPostingFilter.AccountBalanceDate |
                                                TzPostingFilter.IsDebit |
                                                TzPostingFilter.Amount |
                                                TzPostingFilter.FcAmount |
                                                TzPostingFilter.VatAmount |
                                                TzPostingFilter.VatFcAmount |
                                                TzPostingFilter.AccountFID |
                                                TzPostingFilter.InvoiceFID |
                                                TzPostingFilter.PaymentFID |
                                                TzPostingFilter.BaseAmount |
                                                TzPostingFilter.TransactionFID |
                                                TzPostingFilter.TaxJurisdictionItemID |
                                                TzPostingFilter.PostingIndex |
                                                TzPostingFilter.Text |
                                                TzPostingFilter.CostCenterFID |
                                                TzPostingFilter.CostCenterUnitFID |
                                                TzPostingFilter.EnterpriseDefinedFID;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.IsOriginAmountVAT |
                                                TzPostingFrnFilter.IsEurVatCountry |
                                                TzPostingFrnFilter.UnitOfMeasureFID |
                                                TzPostingFrnFilter.CurrencyID |
                                                TzPostingFrnFilter.ExchangeRate |
                                                TzPostingFrnFilter.VatRate |
                                                TzPostingFrnFilter.VatCode |
                                                TzPostingFrnFilter.AccountNumber;
                dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.EqualTo, newTransactionID);
                dbm.Order.Add(TzPostingFilter.EnterpriseDefinedFID);

                sqlExc = dbm.dbSelect(out dt_tPosting);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                dbm.Table = TzTable.NorRange;
                dbm.SelFlt = dbm.SelFlt.All;
                // Number ranges are read for the preannouncement fiscal year taken before the
                // import and for the current client.
                dbm.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.EqualTo, preannouncementYearFID);
                dbm.Criteria.Add(TzNumRangeFrnFilter.CompanyNumber, TzSQLOperator.EqualTo, TZ_CI.ClientID);

                DataTable dt_tNumRange;
                sqlExc = dbm.dbSelect(out dt_tNumRange);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                // Writes fiscal-year defaults straight into ds_out, ahead of the tables added
                // below.
                sqlExc = GetFiscalYearDefaults(TZ_CI, TZ_CI.ds_out);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                DataTable dt_UserSettings = new DataTable("UserSettings");
                // The row is added before the columns exist; DataTable gives the existing row
                // DBNull for each new column until it is set below.
                dt_UserSettings.Rows.Add(dt_UserSettings.NewRow());
                dt_UserSettings.Columns.Add("previousTransactionFID", typeof(Guid));
                dt_UserSettings.Columns.Add("lastTransactionFID", typeof(Guid));
                dt_UserSettings.Columns.Add("isLastInsert", typeof(bool));
                dt_UserSettings.Rows[0]["lastTransactionFID"] = newTransactionID;
                dt_UserSettings.Rows[0]["previousTransactionFID"] = tranFID;
                // isLastInsert comes from the transaction manager, so it reflects what the import
                // just did.
                dt_UserSettings.Rows[0]["isLastInsert"] = tranMan.isLastInsert;

                if (tranMan.lastCurrencyRate != null)
                    TZ_CI.AddOutTable(tranMan.lastCurrencyRate);

                TZ_CI.AddOutTable(dt_tTransaction);
                TZ_CI.AddOutTable(dt_tPosting);
                TZ_CI.AddOutTable(dt_UserSettings, null, true);
                TZ_CI.AddOutTable(dt_tNumRange, null, true);
            }

            // Every failure returned earlier, so this is Success.
            return sqlExc;
        }

        /// <summary>
        /// Derives a payment row, and possibly a payment-run row, from the postings of a payment
        /// transaction. Invoice postings give signed totals and invoice keys. Other postings give
        /// the money account and payment text. The booked invoices supply party, role and bank
        /// account, and stored payment data fill gaps. Both outputs stay null when no posting names
        /// an invoice, or when no matching invoice is found.
        /// </summary>
        internal static TzCommandError ExtractPaymetFromTransaction(TzDBManager dbm, TzDataRow dr_Transaction, DataRow[] drPaymentPostings, out TzDataRow drPayment, out TzDataRow drPaymentRun)
        {
            drPayment = null;
            drPaymentRun = null;
            decimal totalAmount = 0m;
            decimal totalFcAmount = 0m;
            decimal currencyRate = 1m;
            int moneyAccountID = -1;
            TzCommandError sqlExc;
            string paymentText = string.Empty;
            // Caches the Account row for each account ID loaded; moneyAccountID is only set to a
            // key already stored here, so the lookups of accounts[moneyAccountID] always find a
            // row.
            Hashtable accounts = new Hashtable();
            ArrayList invoiceIDs = new ArrayList();
            TzPersonRole personRole = TzPersonRole.None;
            TzPaymentTransactionType paymentType = TzPaymentTransactionType.Standard;
            int partyID = -1;
            int bankAccountID = -1;

            foreach (DataRow drPosting in drPaymentPostings)
            {
                // Debits add and credits subtract gross amounts. For example, a debit of 100 + 19
                // VAT and a credit of 50 give totalAmount 69, with the foreign currency summed the
                // same way.
                if ((Guid)drPosting["invoiceFID"] != Guid.Empty)
                {
                    if ((bool)drPosting["isDebit"])
                    {
                        totalAmount += (decimal)drPosting["amount"] + (decimal)drPosting["vatAmount"];
                        totalFcAmount += (decimal)drPosting["fcAmount"] + (decimal)drPosting["vatFcAmount"];
                    }
                    else
                    {
                        totalAmount -= (decimal)drPosting["amount"] + (decimal)drPosting["vatAmount"];
                        totalFcAmount -= (decimal)drPosting["fcAmount"] + (decimal)drPosting["vatFcAmount"];
                    }

                    invoiceIDs.Add((Guid)drPosting["invoiceFID"]);
                }
                else if (moneyAccountID == -1 || !(bool)((DataRow)accounts[moneyAccountID])["isMoneyAcc"])
                {
                    int accountID = (int)drPosting["accountFID"];
                    if (!accounts.Contains(accountID))
                    {
                        DataTable dt_Account = null;
                        dbm.Table = TzTable.Account;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.CurrencyRate | TzAccountFrnFilter.CurrencyUnit;
                        dbm.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.EqualTo, accountID);
                        sqlExc = dbm.dbSelect(out dt_Account);
                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;

                        // An account ID with no stored row is neither cached nor chosen.
                        if (dt_Account.Rows.Count > 0)
                        {
                            accounts.Add(accountID, dt_Account.Rows[0]);
                            moneyAccountID = accountID;
                            paymentText = (string)drPosting["text"];
                        }
                    }
                }
            }

            if (invoiceIDs.Count != 0)
            {
                // When the invoice amounts cancel out to zero in both currencies, the payment is
                // stored without a money account.
                if (totalAmount == 0m && totalFcAmount == 0m)
                    moneyAccountID = -1;

                DataTable dt_Invoice = null;
                dbm.Table = TzTable.Invoice;
                dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.PersonRoleFID | TzInvoiceFilter.PartyFID;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.BankAccountFID;
                // Each posting's invoiceFID is matched against the invoices' TransactionFID, so
                // one query fetches every referenced invoice.
                dbm.Criteria.Add(TzInvoiceFilter.TransactionFID, TzSQLOperator.In, invoiceIDs);
                sqlExc = dbm.dbSelect(out dt_Invoice);
                if (sqlExc != TzCommandError.Success)
                    return sqlExc;

                foreach (DataRow drInvoice in dt_Invoice.Rows)
                {
                    // The first invoice sets the party and the role. Any later invoice with a
                    // different party sets partyID to -1 and makes the type PaymentRun, and
                    // partyID then stays -1 for the rest. The first invoice with a bank account
                    // supplies bankAccountID.
                    if (partyID == -1 && personRole == TzPersonRole.None)
                    {
                        partyID = (int)drInvoice["partyFID"];
                        personRole = (TzPersonRole)(int)drInvoice["personRoleFID"];
                    }
                    else if (partyID != (int)drInvoice["partyFID"])
                    {
                        partyID = -1;
                        paymentType = TzPaymentTransactionType.PaymentRun;
                    }

                    if (bankAccountID == -1 && !drInvoice.IsNull("bankAccountFID"))
                        bankAccountID = (int)drInvoice["bankAccountFID"];
                }

                // Role stays None when the query found no invoice, and then no payment row is
                // produced.
                if (personRole != TzPersonRole.None)
                {
                    if (moneyAccountID != -1)
                    {
                        DataRow drMoneyAccount = (DataRow)accounts[moneyAccountID];
                        // The money account's stored rate is the default. When a foreign amount
                        // exists, CalcRate recomputes the rate from the two totals and the
                        // account's currency unit.
                        currencyRate = (decimal)drMoneyAccount["currencyRate"];
                        if (totalFcAmount != 0m)
                            TzFormat.CalcRate(totalAmount, totalFcAmount, (decimal)drMoneyAccount["currencyUnit"], ref currencyRate);

                        // Customer payments take the opposite sign, but only when a money account
                        // was chosen; otherwise the invoice sums are kept as they are.
                        if (personRole == TzPersonRole.Customer)
                        {
                            totalAmount *= -1m;
                            totalFcAmount *= -1m;
                        }
                    }

                    DataTable dt_Payment = null;
                    // A stored payment is read only for an existing transaction. Its text fills in
                    // an empty posting text, and its type is used only while the derived type is
                    // still Standard.
                    if (dr_Transaction.PKey.GuidValue != Guid.Empty)
                    {
                        dbm.Table = TzTable.Payment;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzPaymentFilter.TransactionFID, TzSQLOperator.EqualTo, dr_Transaction.PKey.GuidValue);
                        sqlExc = dbm.dbSelect(out dt_Payment);
                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;
                    }

                    if (dt_Payment != null && dt_Payment.Rows.Count > 0)
                    {
                        if (paymentText.Trim() == string.Empty)
                            paymentText = (string)dt_Payment.Rows[0]["text"];

                        if (paymentType == TzPaymentTransactionType.Standard)
                            paymentType = (TzPaymentTransactionType)(int)dt_Payment.Rows[0]["paymentTransactionTypeFID"];
                    }

                    drPayment = new TzDataRow(TzTable.Payment);
                    drPayment[TzPaymentFilter.TransactionFID].Value = dr_Transaction.Guid;
                    drPayment[TzPaymentFilter.AccountFID].Value = moneyAccountID;
                    drPayment[TzPaymentFilter.Amount].Value = totalAmount;
                    drPayment[TzPaymentFilter.FcAmount].Value = totalFcAmount;
                    drPayment[TzPaymentFilter.PartyFID].Value = partyID;
                    drPayment[TzPaymentFilter.ExchangeRate].Value = currencyRate;
                    drPayment[TzPaymentFilter.PaymentTransactionTypeFID].Value = (int)paymentType;
                    drPayment[TzPaymentFilter.PersonRoleFID].Value = personRole;
                    drPayment[TzPaymentFilter.Text].Value = paymentText;

                    // Several parties, or a non-standard type taken from the stored payment, need
                    // a payment run. A stored run is reused as it stands; otherwise a new one uses
                    // the first invoice bank account and the transaction date as execution date.
                    if (paymentType != TzPaymentTransactionType.Standard)
                    {
                        DataTable dt_PaymentRun = null;
                        if (dr_Transaction.PKey.GuidValue != Guid.Empty)
                        {
                            dbm.Table = TzTable.PaymentRun;
                            dbm.SelFlt = dbm.SelFlt.All;
                            dbm.Criteria.Add(TzPaymentRunFilter.TransactionFID, TzSQLOperator.EqualTo, dr_Transaction.PKey.GuidValue);
                            sqlExc = dbm.dbSelect(out dt_PaymentRun);
                            if (sqlExc != TzCommandError.Success)
                                return sqlExc;
                        }

                        drPaymentRun = new TzDataRow(TzTable.PaymentRun);
                        if (dt_PaymentRun != null && dt_PaymentRun.Rows.Count > 0)
                        {
                            drPaymentRun.Import(dt_PaymentRun.Rows[0], false);
                        }
                        else
                        {
                            drPaymentRun[TzPaymentRunFilter.TransactionFID].Value = dr_Transaction.Guid;
                            drPaymentRun[TzPaymentRunFilter.BankAccountFID].Value = bankAccountID;
                            drPaymentRun[TzPaymentRunFilter.IsTransmitted].Value = false;
                            drPaymentRun[TzPaymentRunFilter.IsPrinted].Value = false;
                            drPaymentRun[TzPaymentRunFilter.IsTransmitted].Value = false;
                            drPaymentRun[TzPaymentRunFilter.ExecutionDate].Value = dr_Transaction[TzTransactionFilter.TransactionDate].Value;
                        }

                        // With no bank account from the stored run or from any invoice, no payment
                        // run is returned, and the caller deletes any stored run.
                        if (drPaymentRun[TzPaymentRunFilter.BankAccountFID].IntValue == -1)
                            drPaymentRun = null;
                    }
                    else
                    {
                        // For a Standard payment, a run already stored for this transaction is
                        // kept, and the payment type is raised to PaymentRun to match.
                        DataTable dt_PaymentRun = null;
                        dbm.Table = TzTable.PaymentRun;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.Criteria.Add(TzPaymentRunFilter.TransactionFID, TzSQLOperator.EqualTo, dr_Transaction.PKey.GuidValue);
                        sqlExc = dbm.dbSelect(out dt_PaymentRun);
                        if (sqlExc != TzCommandError.Success)
                            return sqlExc;

                        if (dt_PaymentRun.Rows.Count > 0)
                        {
                            drPaymentRun = new TzDataRow(TzTable.PaymentRun);
                            drPaymentRun.Import(dt_PaymentRun.Rows[0], false);
                            drPayment[TzPaymentFilter.PaymentTransactionTypeFID].Value = TzPaymentTransactionType.PaymentRun;
                        }
                    }
                }
            }

            // Reached also when no invoice posting exists; both out rows are then null and the
            // caller treats the transaction as collective traffic.
            return TzCommandError.Success;
        }

        // bllDeleteTransaction steht im Build in OnATAdd.DeleteTransaction.cs (dorthin verschoben)
    }
}
