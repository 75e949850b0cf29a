/*
 * Saves a payment, payment run or ESR payment, and provides the two flag setters for payment runs.
 * SavePayment validates the input and reads the payment header and detail rows. It then turns the
 * details into postings using the client's default or explicit accounts. The Payment, Posting and
 * Transaction tables, plus any BankLink and PaymentRun tables, are gathered into one DataSet and
 * imported together. The new Transaction, Posting and Payment rows are read back into ds_out. One
 * TzDBManager serves every query by resetting Table, SelFlt and FrnFlt before each call, and any
 * result other than OK ends the method at once.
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
        /// Returns OK only after the import, the invoice update, the payment-order-invoice cleanup
        /// and every read-back have succeeded; on any failure it returns that step's error code at
        /// once and does not write to ds_out.
        /// </summary>
        internal static TzCommandError SavePayment(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
        {
            Guid paymentFID;
            int paymentRunFID;
            DateTime paymentRunDate;

            // PreparePayment supplies the payment-run values. Later code treats a paymentRunFID of
            // -1 as "not a payment run"; paymentRunAmount is used only by the instant-payment
            // limit check, and trueCopy is used only for payment runs.
            TzCommandError result = PreparePayment(ds_in, ds_out, TZ_CI, out paymentRunFID, out paymentRunDate, out bool trueCopy, out decimal paymentRunAmount);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Only row 0 of each input table is read; a DBNull in any of the cast columns makes
            // the explicit cast throw InvalidCastException instead of returning an error code.
            DataTable tb_Transaction = ds_in.Tables["Transaction"];
            DataTable tb_Payment = ds_in.Tables["Payment"];
            int accountFID = (int)tb_Payment.Rows[0]["accountFID"];
            TzPersonRole personRoleFID = (TzPersonRole)(int)tb_Payment.Rows[0]["personRoleFID"];
            int partyFID = (int)tb_Payment.Rows[0]["partyFID"];
            bool vatAutoDefault = (bool)tb_Transaction.Rows[0]["vatAutoDefault"];
            TzPaymentTransactionType transactionType = (TzPaymentTransactionType)(int)tb_Payment.Rows[0]["paymentTransactionTypeFID"];
            DataTable tb_PaymentDetail = ds_in.Tables["PaymentDetail"];
            // The fee stays 0 unless the Payment table carries a "fee" column; paymentPaidAmount
            // and paymentIsClearedFID are passed unchanged to ParseInvoiceToPosting.
            decimal paymentFee = 0;
            decimal? paymentPaidAmount = null;
            decimal paymentIsClearedFID = -1;
            if (tb_Payment.Columns.Contains("fee"))
            {
                paymentFee = (decimal)tb_Payment.Rows[0]["fee"];
            }

            // Checks the Transaction table against the count argument 1 and requires a
            // transactionID column of type Guid before the transaction row is wrapped below.
            result = CheckOnInputValues(ds_in, "Transaction", 1, new object[] { "transactionID", "System.Guid" });
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // This single manager is reused for every later select and delete; each block sets
            // Table, SelFlt and FrnFlt again before querying.
            TzDBManager DBMngr_AT = new TzDBManager((IDBInfo)TZ_CI, false);

            DataTable tb_TransactionIn = ds_in.Tables["Transaction"];
            TzDataRow drTransaction = new TzDataRow(tb_TransactionIn.Rows[0]);

            // Both values start as the incoming transaction id. paymentFID becomes the PaymentID
            // of the new Payment row, and oldID is returned as previousTransactionFID in
            // UserSettings.
            paymentFID = drTransaction.Guid;
            Guid oldID = drTransaction.Guid;

            // These defaults stay as set when transactionType matches none of the three cases, so
            // enumRights can still be null when it reaches TransactionRowProcessing.
            Enum enumRights = null;
            TzJokerType defJoker = TzJokerType.Payment;
            Type enumJokers = null;
            switch (transactionType)
            {
                case TzPaymentTransactionType.PaymentRun_PayableLeave:
                    defJoker = TzJokerType.PaymentRun;
                    enumJokers = typeof(TzPaymentRunJokers);
                    // Person roles other than Debtor and Creditor leave enumRights null.
                    switch (personRoleFID)
                    {
                        case TzPersonRole.PPRole_Debtor:
                            enumRights = TzUserFiscalYearFilter.tPaymentRunRecBill;
                            break;
                        case TzPersonRole.PPRole_Creditor:
                            enumRights = TzUserFiscalYearFilter.tPaymentRunPayableLeave;
                            break;
                    }

                    // The run-type comparison is made only for an existing transaction (non-empty
                    // id) whose incoming PaymentRunType is not -1.
                    if (drTransaction.Guid != Guid.Empty && drTransaction[TzTransactionFilter.PaymentRunType].IntValue != -1)
                    {
                        // Reads the stored PaymentRunType of the same transaction in the client's
                        // current fiscal year.
                        DBMngr_AT.Table = TzTable.fyTransaction;
                        DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
                            | TzTransactionFilter.PaymentRunType;
                        DBMngr_AT.Criteria.Add(TzTransactionFilter.FiscalYearFID, TzSQLOperator.EqualTo, TZ_CI.FiscalYearID);
                        DBMngr_AT.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.EqualTo, drTransaction.Guid);

                        TzDataTable tb_AmountTransaction = null;
                        result = DBMngr_AT.dbSelect(out tb_AmountTransaction);
                        if (result != TzCommandError.OK)
                        {
                            return result;
                        }

                        // If the stored run type differs from the incoming one, the old
                        // transaction is deleted before the new one is imported. For example,
                        // stored 1 and incoming 2 leads to deletion; an unknown id (no row) skips
                        // this.
                        if (tb_AmountTransaction.Rows.Count > 0 && tb_AmountTransaction.Rows[0][TzTransactionFilter.PaymentRunType].IntValue !=
                            drTransaction[TzTransactionFilter.PaymentRunType].IntValue)
                        {
                            // The delete right is checked per role: Debtor needs delete on
                            // aTransactionRecBill, and every other role needs delete on
                            // aTransactionPayableLeave.
                            if (personRoleFID == TzPersonRole.PPRole_Debtor)
                            {
                                if (!TZ_CI.Access(TzAccessArea.aTransactionRecBill, TzAccessMethod.aDelete))
                                {
                                    return TzCommandError.AccessDenied;
                                }
                            }
                            else
                            {
                                if (!TZ_CI.Access(TzAccessArea.aTransactionPayableLeave, TzAccessMethod.aDelete))
                                {
                                    return TzCommandError.AccessDenied;
                                }
                            }

                            result = OnAT.DeleteTransactionByID(TZ_CI, TZ_CI.ClientID, drTransaction.Guid, false);
                            if (result != TzCommandError.OK)
                            {
                                return result;
                            }
                        }
                    }
                    break;

                case TzPaymentTransactionType.Payment:
                    defJoker = TzJokerType.Payment;
                    enumJokers = typeof(TzPaymentJokers);
                    switch (personRoleFID)
                    {
                        case TzPersonRole.PPRole_Debtor:
                            enumRights = TzUserFiscalYearFilter.tPaymentRecBill;
                            break;
                        case TzPersonRole.PPRole_Creditor:
                            enumRights = TzUserFiscalYearFilter.tPaymentPayableLeave;
                            break;
                    }
                    break;

                // For ESR the rights filter does not depend on the person role.
                case TzPaymentTransactionType.ESR:
                    defJoker = TzJokerType.ESR;
                    enumJokers = typeof(TzESRJokers);
                    enumRights = TzUserFiscalYearFilter.tPaymentESR;
                    break;
            }

            // Create posting schema
            DataTable tb_Posting = CreatePostingSchema(paymentFID);
            // All three account ids start at -1 and are always filled below, either from the
            // Payment table or from the client defaults.
            int TableColumnDefAccountOrDiscountAccountOrFeeAccountOrWriteOffAccount = -1, TableColumnDefaultFeeAccount = -1, TableColumnDefaultWriteOffAccount = -1;

            #region Get default-data
            DataTable dtDefValues = null;
            // Loads the client's default discount, write-off and fee accounts for both roles; the
            // lookups below read row 0, so they assume the client has a defaults row.
            DBMngr_AT.Table = TzTable.IsDefault;
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
                | TzIsDefaultFilter.tDefDebtorWriteOffAccountFID
                | TzIsDefaultFilter.tDefCreditorWriteOffAccountFID
                | TzIsDefaultFilter.tDefDebtorDiscountAccountFID
                | TzIsDefaultFilter.tDefCreditorDiscountAccountFID
                | TzIsDefaultFilter.tDefFeeAccountFID
                | TzIsDefaultFilter.tAddress1FID;
            DBMngr_AT.Criteria.Add(TzIsDefaultFilter.tclientID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
            result = DBMngr_AT.dbSelect(out dtDefValues);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // An explicit discountAccountFID column in the Payment table takes precedence.
            // Otherwise Debtor uses the debtor default, and every other role falls back to the
            // creditor default.
            if (tb_Payment.Columns.Contains("discountAccountFID"))
            {
                TableColumnDefAccountOrDiscountAccountOrFeeAccountOrWriteOffAccount = (int)tb_Payment.Rows[0]["discountAccountFID"];
            }
            else if (personRoleFID == TzPersonRole.PPRole_Debtor)
            {
                TableColumnDefAccountOrDiscountAccountOrFeeAccountOrWriteOffAccount = (int)dtDefValues.Rows[0]["defDebtorDiscountAccountFID"];
            }
            else
            {
                TableColumnDefAccountOrDiscountAccountOrFeeAccountOrWriteOffAccount = (int)dtDefValues.Rows[0]["defCreditorDiscountAccountFID"];
            }

            // Write-off account follows the same precedence: explicit column first, then the
            // debtor or creditor default by role.
            if (tb_Payment.Columns.Contains("writeOffAccountFID"))
            {
                TableColumnDefaultWriteOffAccount = (int)tb_Payment.Rows[0]["writeOffAccountFID"];
            }
            else if (personRoleFID == TzPersonRole.PPRole_Debtor)
            {
                TableColumnDefaultWriteOffAccount = (int)dtDefValues.Rows[0]["defDebtorWriteOffAccountFID"];
            }
            else
            {
                TableColumnDefaultWriteOffAccount = (int)dtDefValues.Rows[0]["defCreditorWriteOffAccountFID"];
            }

            // The fee account has a single client default, independent of the person role.
            if (tb_Payment.Columns.Contains("feeAccountFID"))
            {
                TableColumnDefaultFeeAccount = (int)tb_Payment.Rows[0]["feeAccountFID"];
            }
            else
            {
                TableColumnDefaultFeeAccount = (int)dtDefValues.Rows[0]["defFeeAccountFID"];
            }

            // discount account
            DBMngr_AT.Table = TzTable.Account;
            // Looks up the discount account by key, with its name and VAT joker/VAT percent
            // foreign values; the fee and write-off blocks below repeat this query, each into its
            // own table.
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzAccountFilter.tPKey | TzAccountFilter.tName;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty
                               | TzAccountFrnFilter.GetValueVatJokers
                               | TzAccountFrnFilter.GetValueVat1Percent;

            DBMngr_AT.Criteria.Add(TzAccountFilter.tPKey, TzSQLOperator.EqualTo, TableColumnDefAccountOrDiscountAccountOrFeeAccountOrWriteOffAccount);
            DataTable tb_AccountDefaultAccountOrDiscountAccount = null;
            result = DBMngr_AT.dbSelect(out tb_AccountDefaultAccountOrDiscountAccount);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Fee account
            DBMngr_AT.Table = TzTable.Account;
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzAccountFilter.tPKey | TzAccountFilter.tName;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty
                               | TzAccountFrnFilter.GetValueVatJokers
                               | TzAccountFrnFilter.GetValueVat1Percent;
            DBMngr_AT.Criteria.Add(TzAccountFilter.tPKey, TzSQLOperator.EqualTo, TableColumnDefaultFeeAccount);
            DataTable tb_AccountDefaultFeeAccount = null;
            result = DBMngr_AT.dbSelect(out tb_AccountDefaultFeeAccount);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Default write-off-acoount
            DBMngr_AT.Table = TzTable.Account;
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzAccountFilter.tPKey | TzAccountFilter.tName;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty
                               | TzAccountFrnFilter.GetValueVatJokers
                               | TzAccountFrnFilter.GetValueVat1Percent;
            DBMngr_AT.Criteria.Add(TzAccountFilter.tPKey, TzSQLOperator.EqualTo, TableColumnDefaultWriteOffAccount);
            DataTable tb_AccountDefaultWriteOffAccount = null;
            result = DBMngr_AT.dbSelect(out tb_AccountDefaultWriteOffAccount);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            #endregion Get default-data

            // Builds the postings into tb_Posting from the payment details (both passed by ref).
            // It uses the transaction's document date, the fee and the three looked-up accounts,
            // and returns the text, credit and debit totals, currency rate and the four-eyes flag.
            result = ParseInvoiceToPosting(TZ_CI, ref tb_Posting, ref tb_PaymentDetail, dtDefValues, tb_AccountDefaultAccountOrDiscountAccount, tb_AccountDefaultWriteOffAccount, tb_AccountDefaultFeeAccount, personRoleFID, defJoker, enumJokers, vatAutoDefault, out string text
                , drTransaction[TzTransactionFilter.DocDate].DateValue, paymentFee, paymentPaidAmount, paymentIsClearedFID, accountFID
                , out decimal creditTotal, out decimal debitTotal, out decimal currencyRate
                , out int paymentLocalCurrency, out bool true4Eyes);

            if (result != TzCommandError.OK)
            {
                return result;
            }
            // For a payment run, a false true4Eyes rejects the whole save; ordinary payments and
            // ESR entries without a run skip this check.
            if (paymentRunFID != -1 && !true4Eyes)
            {
                return TzCommandError.FourEyes_AllInvoicesPaymentRun;
            }

            // Payment
            TzDataRow drNew = new TzDataRow(TzTable.Payment);
            drNew[TzPaymentFilter.PaymentID].Value = paymentFID;
            drNew[TzPaymentFilter.AccountFID].Value = accountFID;
            drNew[TzPaymentFilter.PersonRoleFID].Value = (int)personRoleFID;
            drNew[TzPaymentFilter.PartyFID].Value = partyFID;
            drNew[TzPaymentFilter.PaymentTransactionTypeFID].Value = (int)transactionType;
            drNew[TzPaymentFilter.CreditTotal].Value = creditTotal;
            drNew[TzPaymentFilter.DebitTotal].Value = debitTotal;
            // The rate is stored with 6 decimals, so 1.23456789 becomes 1.234568.
            drNew[TzPaymentFilter.CurrencyRate].Value = Math.Round(currencyRate, 6);
            drNew[TzPaymentFilter.Text].Value = text;

            // Open Item get a different text in table payment than in the header
            if (tb_Payment.Columns.Contains("text") && tb_Payment.Rows[0]["text"].ToString().Trim() != string.Empty)
            {
                drNew[TzPaymentFilter.Text].Value = tb_Payment.Rows[0]["text"].ToString().Trim();
            }

            // Everything in ds_2SQL is imported in one call. The Transaction table is copied
            // because a DataTable can belong to only one DataSet, and tb_TransactionIn already
            // belongs to ds_in.
            DataSet ds_2SQL = new DataSet();
            ds_2SQL.Tables.Add(drNew.ExportToDataTable());
            ds_2SQL.Tables.Add(tb_Posting);
            ds_2SQL.Tables.Add(tb_TransactionIn.Copy());
            // BankLink is taken from the client's own input DataSet (TZ_CI.ds_in), not from the
            // ds_in parameter, and is copied for the same ownership reason.
            if (TZ_CI.ds_in.Tables.Contains("BankLink"))
            {
                ds_2SQL.Tables.Add(TZ_CI.ds_in.Tables["BankLink"].Copy());
            }

            // A PaymentRun row is built only for payment runs, and it is added to ds_2SQL only
            // after the instant-payment checks below pass.
            if (paymentRunFID != -1)
            {
                TzDataRow drPaymentRun = new TzDataRow(TzTable.PaymentRun);
                drPaymentRun[TzPaymentRunFilter.PaymentID].Value = paymentFID;
                drPaymentRun[TzPaymentRunFilter.BankAccountFID].Value = paymentRunFID;
                drPaymentRun[TzPaymentRunFilter.Date].Value = paymentRunDate;
                drPaymentRun[TzPaymentRunFilter.TrueCopy].Value = trueCopy;

                if (transactionType == TzPaymentTransactionType.ESR)
                {
                    // Take over the date of the payment-file as document date
                    ds_2SQL.Tables["Transaction"].Rows[0]["docDate"] = paymentRunDate;
                    // Both the copied table and drTransaction must be updated. The copy was taken
                    // before this point, and drTransaction is what TransactionRowProcessing sees.
                    drTransaction[TzTransactionFilter.DocDate].Value = paymentRunDate;
                }

                // For a true copy, the run's bank account must allow instant payments and the run
                // total must not exceed that account's limit.
                if (trueCopy)
                {
                    DBMngr_AT.Table = TzTable.BankAccount;
                    DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
                        | TzBankAccountFilter.PaymentSettings;
                    DBMngr_AT.Criteria.Add(TzBankAccountFilter.BankAccountID, TzSQLOperator.EqualTo, paymentRunFID);
                    TzDataTable tb_PaymentRun = null;
                    result = DBMngr_AT.dbSelect(out tb_PaymentRun);
                    if (result != TzCommandError.OK)
                    {
                        return result;
                    }

                    // A missing bank account row is reported as a generic Fault.
                    if (tb_PaymentRun.Rows.Count == 0)
                    {
                        return TzCommandError.Fault;
                    }

                    TzDataRow dr = new TzDataRow(tb_PaymentRun.Rows[0], false);
                    SelviRel.PublicSettings settings = DradeRia.PaymentOrder.PublicSettingsSerializer.Deserialize(dr[TzBankAccountFilter.PaymentSettings].StringTrimValue);

                    if (!settings.InstantPaymentSettings.Supported)
                    {
                        return TzCommandError.Payment_Run_Instant_Payment_Not_Possible;
                    }

                    decimal instantPaymentLimit = settings.InstantPaymentSettings.AmountLimit;

                    // Only an amount strictly above the limit is rejected. With a limit of 100000,
                    // a total of 100000 passes and 100000.01 fails.
                    if (paymentRunAmount > instantPaymentLimit)
                    {
                        ObbenixLocalizer localizer = new ObbenixLocalizer();
                        // The localized message receives the formatted limit and is queued on the
                        // client before the specific error code is returned.
                        string ShortText = string.Format(localizer.LocalizeBy(TZ_CI.LocLanguageID, "ID_PAYMENT_RUN_TOTAL_AMOUNT_IS_HIGHER_THAT_ALLOWED", TzLocalization.Localize("ID_PAYMENT_RUN_TOTAL_AMOUNT_IS_HIGHER_THAT_ALLOWED")).text, TzFormat.Convert0CurrencyToString(instantPaymentLimit, false));
                        TZ_CI.AddErrorMessage(ShortText, null, null);
                        return TzCommandError.Payment_Run_Total_Amount_Is_Higher_Than_Allowed;
                    }
                }

                ds_2SQL.Tables.Add(drPaymentRun.ExportToDataTable());
            }

            // Transaction
            result = OnAT.TransactionRowProcessing(TZ_CI, drTransaction, enumRights, null);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Payment
            TzDataManager man = new TzDataManager(TZ_CI, true);
            man.addMissingCCPosting = true;
            result = man.Import(TzImportKind.Import, TzFilter.EmptyFilter | TzTable.fyTransaction, ds_2SQL, false);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // PaymentDetail is removed from ds_in after the import. The tb_PaymentDetail variable
            // still refers to the table and is read for the invoice ids below.
            ds_in.Tables.Remove("PaymentDetail");

            // Request UserSettings
            result = OnAT.GetFiscalYearDefaults(TZ_CI, TZ_CI.ds_out);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Update invoice-infos
            var invoiceIds = tb_PaymentDetail.AsEnumerable()
                .Select(dr => (Guid)dr["invoiceID"])
                .Where(id => id != Guid.Empty)
                .Distinct()
                .ToList();
            // Passing confirm: true makes UpdateInvoicesInfo also confirm the selected invoices.
            result = UpdateInvoicesInfo(TZ_CI, invoiceIds, confirm: true);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Remove payment-order-invoices if exist
            DBMngr_AT.Table = TzTable.PaymentOrderInvoice;
            DBMngr_AT.Criteria.Add(TzPaymentOrderInvoiceFrnFilter.PaymentOrderFID, TzSQLOperator.EqualTo, drTransaction.Guid);
            DBMngr_AT.Criteria.Add(TzPaymentOrderInvoiceFilter.InvoiceFID, TzSQLOperator.NotIN, invoiceIds);
            result = DBMngr_AT.dbDelete();
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Return new transaction
            TzTransactionManager transactionManager = man.GetManager(TzTable.fyTransaction) as TzTransactionManager;
            Guid transactionFID = transactionManager.lastTransactionID;

            // Request Transaction
            DBMngr_AT.Table = TzTable.fyTransaction;
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.All;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty;
            DBMngr_AT.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.EqualTo, transactionManager.lastTransactionID);

            DataTable TableTransactionOut = null;
            result = DBMngr_AT.dbSelect(out TableTransactionOut);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Request Posting
            DBMngr_AT.Table = TzTable.Posting;
            // Postings are read with their amounts, currency, VAT and origin flags, ordered by
            // Sorter.
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
                                | TzPostingFilter.PostingID
                                | TzPostingFilter.Account
                                | TzPostingFilter.InvoiceFID
                                | TzPostingFilter.AmountFC
                                | TzPostingFilter.AmountSC
                                | TzPostingFilter.DebitCredit
                                | TzPostingFilter.CurrencyFID
                                | TzPostingFilter.CurrencyRate
                                | TzPostingFilter.ValueDate
                                | TzPostingFilter.maturityDate
                                | TzPostingFilter.DateOriginal
                                | TzPostingFilter.Text
                                | TzPostingFilter.DocRef
                                | TzPostingFilter.TransactionFID
                                | TzPostingFilter.PostingFID
                                | TzPostingFilter.VatOptionFID
                                | TzPostingFilter.VatLongName
                                | TzPostingFilter.VatRate
                                | TzPostingFilter.PostingRuleFID
                                | TzPostingFilter.Sorter;

            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty
                                | TzPostingFrnFilter.DebitHaveValue
                                | TzPostingFrnFilter.CreditHaveValue
                                | TzPostingFrnFilter.CurrencyFIDIsNull
                                | TzPostingFrnFilter.ReworkedByCurrencyRateDifference
                                | TzPostingFrnFilter.AutomaticallyAdded
                                | TzPostingFrnFilter.IsSKRAccount
                                | TzPostingFrnFilter.IsOriginal
                                | TzPostingFrnFilter.HasDocument;

            DBMngr_AT.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.EqualTo, transactionManager.lastTransactionID);
            DBMngr_AT.Order.Add(TzPostingFilter.Sorter);
            DataTable tb_PostingOut = null;
            result = DBMngr_AT.dbSelect(out tb_PostingOut);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Request Payment
            DBMngr_AT.Table = TzTable.Payment;
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.All;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.All;
            // The Payment row is looked up by the transaction id, since the payment is saved under
            // the same id as its transaction.
            DBMngr_AT.Criteria.Add(TzPaymentFilter.PaymentID, TzSQLOperator.EqualTo, transactionManager.lastTransactionID);

            DataTable PaymentOut = null;
            result = DBMngr_AT.dbSelect(out PaymentOut);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            // Add Transaction, Posting & Payment in ds_out
            // The table "Transaction" can already exist in ds_out, because the missing currency-rate can be returned
            if (!ds_out.Tables.Contains("Transaction"))
            {
                TZ_CI.AddOutTable(TableTransactionOut);
            }
            else
            {
                // ImportRow appends copies of the new rows to the existing output table, matching
                // columns by name.
                TableTransactionOut.AsEnumerable().ToList().ForEach(dr => ds_out.Tables["Transaction"].ImportRow(dr));
            }
            if (!ds_out.Tables.Contains("Posting"))
            {
                TZ_CI.AddOutTable(tb_PostingOut);
            }
            else
            {
                tb_PostingOut.AsEnumerable().ToList().ForEach(dr => ds_out.Tables["Posting"].ImportRow(dr));
            }
            if (!ds_out.Tables.Contains("Payment"))
            {
                TZ_CI.AddOutTable(PaymentOut);
            }
            else
            {
                PaymentOut.AsEnumerable().ToList().ForEach(dr => ds_out.Tables["Payment"].ImportRow(dr));
            }

            // UserInformation
            DataTable tb_Users;
            // An existing UserSettings table is reused; otherwise it is created with the two Guid
            // columns. Each call appends one row.
            if (ds_out.Tables.Contains("UserSettings"))
            {
                tb_Users = ds_out.Tables["UserSettings"];
            }
            else
            {
                tb_Users = new DataTable("UserSettings");
                tb_Users.Columns.Add("lastTransactionFID", typeof(System.Guid));
                tb_Users.Columns.Add("previousTransactionFID", typeof(System.Guid));
                ds_out.Tables.Add(tb_Users);
            }

            // The last currency-rate table is added only when the import produced one and no table
            // of that name is in the client's output yet.
            if (transactionManager.lastCurrencyRate != null && !TZ_CI.ds_out.Tables.Contains(transactionManager.lastCurrencyRate.TableName))
            {
                TZ_CI.AddOutTable(transactionManager.lastCurrencyRate);
            }

            DataRow lastRow = tb_Users.NewRow();
            lastRow["lastTransactionFID"] = transactionFID;
            lastRow["previousTransactionFID"] = oldID;
            tb_Users.Rows.Add(lastRow);

            return TzCommandError.OK;
        }

        /// <summary>
        /// Loads the given invoices with their payment info, transaction and confirmed flag, and
        /// lets the file manager update their documents. It confirms them only when confirm is
        /// true; in both branches it returns the last call's result.
        /// </summary>
        private static TzCommandError UpdateInvoicesInfo(TzNetClient TZ_CI, IEnumerable<Guid> invoiceIds, bool confirm)
        {
            TzDBManager DBMngr_AT = new TzDBManager((IDBInfo)TZ_CI, false)
            {
                Table = TzTable.Invoice,
            };
            DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
                        | TzInvoiceFilter.InvoicePaymentInfo
                        | TzInvoiceFilter.InvoiceFID
                        | TzInvoiceFilter.TransactionFID;
            DBMngr_AT.FrnFlt = DBMngr_AT.FrnFlt.Empty
                        | TzInvoiceFrnFilter.IsConfirmed;

            DBMngr_AT.Criteria.Add(TzInvoiceFilter.InvoiceFID, TzSQLOperator.IN, invoiceIds);
            TzCommandError result = DBMngr_AT.dbSelect(out TzDataTable tb_Invoice);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            result = OnTransactionFileManager.UpdateInvoiceDocumentIfNeeded(TZ_CI, tb_Invoice);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            if (confirm)
            {
                result = ConfirmInvoices(TZ_CI, tb_Invoice);
                return result;
            }
            else
            {
                return result;
            }
        }

        // Delete: nach JalraRex/OnPayment.Delete.cs verschoben (im Build)

        internal static TzCommandError SetIsPrinted(TzNetClient TZ_CI)
        {
            // Requires a PaymentRun input table with a Guid paymentID column, checked with the
            // count argument -1. Then sets IsPrinted to true for every listed payment id in one
            // SetFlag call.
            TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "PaymentRun", -1, new object[] { "paymentID", "System.Guid" });
            if (result != TzCommandError.OK)
            {
                return result;
            }

            DataTable tb_PaymentRun = TZ_CI.ds_in.Tables["PaymentRun"];

            result = SetFlag(TZ_CI, new TzDBManager((IDBInfo)TZ_CI, false), TableColumnToArray(tb_PaymentRun, "paymentID"), TzPaymentRunFilter.IsPrinted, true);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            return TzCommandError.OK;
        }

        internal static TzCommandError SetIsFileCreated(TzNetClient TZ_CI)
        {
            // Same input check as SetIsPrinted; sets FileDone to true for every paymentID in the
            // PaymentRun table.
            TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "PaymentRun", -1, new object[] { "paymentID", "System.Guid" });
            if (result != TzCommandError.OK)
            {
                return result;
            }

            DataTable tb_PaymentRun = TZ_CI.ds_in.Tables["PaymentRun"];

            result = SetFlag(TZ_CI, new TzDBManager((IDBInfo)TZ_CI, false), TableColumnToArray(tb_PaymentRun, "paymentID"), TzPaymentRunFilter.FileDone, true);
            if (result != TzCommandError.OK)
            {
                return result;
            }

            return TzCommandError.OK;
        }
    }
}
