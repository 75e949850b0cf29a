/*
 * Builds accounting queries through TzDBManager: a table is picked, then column flags for its own
 * fields (SelFlt) and for fields joined from related tables (FrnFlt), then criteria, parameters
 * and sort order, before dbSelect runs. PrepareDBM sets up a caller's manager in place for posting
 * rows. GetBankSyncData runs a bank account query for the connected client and returns the rows
 * through the client's output tables.
 */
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

        // GetAccountCustomBalance steht im Build in OnAccountingTransaction.CustomBalance.cs (dorthin verschoben)

        private static void PrepareDBM(ref TzDBManager dbm, int topValue)
        {
            // The manager is passed by ref and changed in place, and criteria and order are left
            // as the caller set them.
            dbm.Table = TzTable.Posting;
            dbm.TopValue = topValue;
            // Starting from Empty drops any flags set earlier, so the posting columns are exactly
            // this list.
            dbm.SelFlt = dbm.SelFlt.Empty |
                TzPostingFilter.PostingDate | TzPostingFilter.ExchangeRate | TzPostingFilter.DocDate |
                TzPostingFilter.ValueDate | TzPostingFilter.DueDate | TzPostingFilter.ID |
                TzPostingFilter.TransactionFID | TzPostingFilter.AccountFID | TzPostingFilter.AmountFC |
                TzPostingFilter.Text | TzPostingFilter.Text2 | TzPostingFilter.Amount |
                TzPostingFilter.CostCenterFID | TzPostingFilter.VATPercent | TzPostingFilter.VATFID |
                TzPostingFilter.VATQuote | TzPostingFilter.VATAccountFID | TzPostingFilter.CurrencyFID;
            // The same holds for the joined fields, such as account, person, batch, invoice and
            // VAT code data.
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

            // Every own column of the bank account table is selected, while the joined fields
            // below are picked one by one.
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
            // Both criteria apply, so a row must belong to the current client and have
            // LinkBookings equal to false.
            dbm.Criteria.Add(TzBankAccountFilter.Client, TzSQLOperator.eq, TZ_CI.ClientID);
            dbm.Criteria.Add(TzBankAccountFilter.LinkBookings, TzSQLOperator.eq, false);
            // The fiscal year goes in as a parameter, not as a row criterion.
            dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);

            // Rows with the same name are then ordered by bank code.
            dbm.Order.Add(TzBankAccountFilter.Name);
            dbm.Order.Add(TzBankAccountFrnFilter.BankCode);

            TzCommandError Error = dbm.dbSelect(out TzDataTable resultTable);

            // On failure the error is returned and nothing is added to the client's output.
            if (Error != TzCommandError.NoError)
                return Error;

            // The rows reach the caller only through this output table, since the return value
            // reports only success.
            TZ_CI.AddOutTable(resultTable);

            return TzCommandError.NoError;
        }

        // SetBankLink steht im Build in OnAccountingTransaction.BankLink.cs (dorthin verschoben)

    }
}
