namespace JalraRex
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using IxtaVik;
    using System;

    internal partial class OnAT : SQLTransaction
    {
        // AnalizeDefNumRange steht im Build in OnAccountingTransaction.NumRange.cs (dorthin verschoben)

        // GetFiscalYearDefaults steht im Build in OnAccountingTransaction.NumRange.cs (dorthin verschoben)

        // GetAccountBalanceCF steht im Build in OnAccountingTransaction.BalanceCF.cs (dorthin verschoben)

        /// <summary>
        /// Custom balance of a single account up to a date
        /// </summary>
        public static TzCommandError GetAccountCustomBalance(TzNetClient TZ_CI)
        {
            TzCommandError Error = CheckOnInputValues(TZ_CI.ds_in, "Account", 1, new object[] { "accountID", typeof(int).ToString(), "date", typeof(DateTime).ToString() });
            if (Error != TzCommandError.NoError)
                return Error;

            DataTable dt_Result = null;

            DateTime DateFrom = DateTime.Now;
            DateTime DateUntil = DateTime.Now;

            Error = GetDates(TZ_CI, ref DateFrom, ref DateUntil);
            if (Error != TzCommandError.NoError)
                return Error;

            DateUntil = (DateTime)TZ_CI.ds_in.Tables["Account"].Rows[0]["date"];
            int refID = (int)TZ_CI.ds_in.Tables["Account"].Rows[0]["accountID"];
            IList ids = new List<int>() { refID };
            Error = TzReportCalculator.GetAccountsBalancesNoDataView(TZ_CI, TZ_CI.ClientID, false, ids, DateFrom, DateUntil, ref dt_Result);

            if (Error != TzCommandError.NoError)
                return Error;

            if (dt_Result.Rows.Count == 0)
                return TzCommandError.DB_OBJECT_NOT_FOUND;

            if ((int)dt_Result.Rows[0]["accTypeFID"] == 2 ||
                (int)dt_Result.Rows[0]["accTypeFID"] == 3)
            {
                dt_Result.Rows[0]["balance"] = -(decimal)dt_Result.Rows[0]["balance"];
                dt_Result.Rows[0]["balanceFC"] = -(decimal)dt_Result.Rows[0]["balanceFC"];
            }

            TZ_CI.AddOutTable(dt_Result);

            return Error;
        }

        private static void PrepareDBM(ref TzDBManager dbm, int topValue)
        {
            dbm.Table = TzTable.Posting;
            dbm.TopValue = topValue;
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzPostingFilter.PostingDate | TzPostingFilter.ExchangeRate | TzPostingFilter.DocDate |
                TzPostingFilter.ValueDate | TzPostingFilter.DueDate | TzPostingFilter.ID |
                TzPostingFilter.TransactionFID | TzPostingFilter.AccountFID | TzPostingFilter.AmountFC |
                TzPostingFilter.Text | TzPostingFilter.Text2 | TzPostingFilter.Amount |
                TzPostingFilter.CostCenterFID | TzPostingFilter.VATPercent | TzPostingFilter.VATFID |
                TzPostingFilter.VATQuote | TzPostingFilter.VATAccountFID | TzPostingFilter.CurrencyFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                TzPostingFrnFilter.AccountType | TzPostingFrnFilter.AccountCurrency | TzPostingFrnFilter.AccountName |
                TzPostingFrnFilter.PersonNr | TzPostingFrnFilter.PersonName | TzPostingFrnFilter.PersonFID |
                TzPostingFrnFilter.BatchNr | TzPostingFrnFilter.DocumentCount | TzPostingFrnFilter.PaymentNr |
                TzPostingFrnFilter.InvoiceNr | TzPostingFrnFilter.InvoiceDate | TzPostingFrnFilter.AcceptedDate |
                TzPostingFrnFilter.DocNr | TzPostingFrnFilter.CostCenterNr | TzPostingFrnFilter.TransactionType |
                TzPostingFrnFilter.TransactionGuid | TzPostingFrnFilter.VATAccountNr | TzPostingFrnFilter.VATCode |
                TzPostingFrnFilter.UserName | TzPostingFrnFilter.AccountNr | TzPostingFrnFilter.BatchYear |
                TzPostingFrnFilter.BatchHead;
        }

        // GetVATTable steht im Build in OnAccountingTransaction.NumRange.cs (dorthin verschoben)

        internal static TzCommandError GetBankSyncData(TzNetClient TZ_CI)
        {
            TzDBManager dbm = new TzDBManager(TZ_CI, false)
            {
                Table = TzTable.BankAccount
            };

            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                TzBankAccountFrnFilter.AccountIdentifier |
                TzBankAccountFrnFilter.PersonalIdentifier |
                TzBankAccountFrnFilter.BIC |
                TzBankAccountFrnFilter.BankCountry |
                TzBankAccountFrnFilter.BankCode |
                TzBankAccountFrnFilter.AccountID |
                TzBankAccountFrnFilter.AccCountry |
                TzBankAccountFrnFilter.IBAN |
                TzBankAccountFrnFilter.BankName;
            dbm.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);
            dbm.Criteria.Add(TzBankAccountFilter.LinkBookings, TzSQLOperator.eq, false);
            dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

            dbm.Order.Add(TzBankAccountFilter.Name);
            dbm.Order.Add(TzBankAccountFrnFilter.BankCode);

            TzCommandError Error = dbm.dbSelect(out TzDataTable resultTable);

            if (Error != TzCommandError.NoError)
                return Error;

            TZ_CI.AddOutTable(resultTable);

            return TzCommandError.NoError;
        }

        internal static TzCommandError SetBankLink(TzNetClient TZ_CI)
        {
            var Error = CheckInputValues(TZ_CI.ds_in, "BankLink", 1, new TzParameter("transactionFID", typeof(Guid)), new TzParameter("entryID", typeof(string)));
            if (Error != TzCommandError.NoError)
                return Error;

            TzDBManager dbm = new TzDBManager(TZ_CI, false);
            var dt = TZ_CI.ds_in.Tables["BankLink"];
            Guid transactionFID = (Guid)dt.Rows[0]["transactionFID"];
            string entryID = (string)dt.Rows[0]["entryID"];
            dbm.Table = TzTable.BankLink;
            dbm.Criteria.Add(TzBankLinkFilter.EntryID, TzSQLOperator.eq, entryID);
            dbm.Criteria.Add(TzBankLinkFrnFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);
            Error = dbm.dbDelete();
            if (Error != TzCommandError.NoError)
                return Error;

            if (string.IsNullOrEmpty(entryID))
                return TzCommandError.DB_OBJECT_NOT_FOUND;

            if (!string.IsNullOrWhiteSpace(entryID) && transactionFID != Guid.Empty)
            {
                dbm.Table = TzTable.BankLink;
                dbm.DataRow[TzBankLinkFilter.EntryID].Value = entryID;
                dbm.DataRow[TzBankLinkFilter.Transaction].Value = transactionFID;

                Error = dbm.dbInsert();

                if (Error != TzCommandError.NoError)
                    return Error;
            }

            return Error;
        }

    }
}
