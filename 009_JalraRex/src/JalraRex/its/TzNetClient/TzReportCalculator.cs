/*
 * Builds three recap tables from a table of postings: debit and credit totals per account, totals
 * per currency, and net, VAT and gross sums per VAT code. Carryover postings are skipped. Each
 * other posting adds its amount to its account and its VAT amount to its VAT account, through rows
 * that GetAccountRow creates on first use and indexes by ID in a Hashtable. After summing, one
 * database select fills in each account's code, name, type and currency and rolls the account
 * totals up per currency. The working tables are then copied into the out tables, sorted by code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenveRaTypes;
using IxtaVik;

namespace JalraRex
{
    internal static partial class TzReportCalculator
    {
        #region Recapitulation *********************************************************************
        /// <summary>
        /// The column type of relID follows the runtime type of the relID argument, and the value
        /// is stored in every row. If the account select fails, its error is returned and the out
        /// tables stay as empty clones.
        /// </summary>
        internal static TzCommandError CalculateRecapitualtion(TzNetClient TZ_CI, object relID, DataTable dtPositng, out DataTable dtAccountRecap, out DataTable dtCurrencyRecap, out DataTable dtVATRecap)
        {
            var res = TzCommandError.None;
            DataTable tbRecap = new DataTable("AccountRecap");
            tbRecap.Columns.Add("accountID", typeof(int));
            tbRecap.Columns.Add("relID", relID.GetType());
            tbRecap.Columns.Add("accountCode", typeof(string));
            tbRecap.Columns.Add("accountName", typeof(string));
            tbRecap.Columns.Add("currencyCode", typeof(string));
            tbRecap.Columns.Add("accountType", typeof(int));
            tbRecap.Columns.Add("debitAmount", typeof(decimal));
            tbRecap.Columns.Add("debitAmountFC", typeof(decimal));
            tbRecap.Columns.Add("debitCount", typeof(int));
            tbRecap.Columns.Add("creditAmount", typeof(decimal));
            tbRecap.Columns.Add("creditAmountFC", typeof(decimal));
            tbRecap.Columns.Add("creditCount", typeof(int));
            // Clone copies only the schema, so the out table stays empty until the sorted copy at
            // the end of the method.
            dtAccountRecap = tbRecap.Clone();
            DataTable tbVATRecap = new DataTable("VATRecap");
            tbVATRecap.Columns.Add("vatID", typeof(int));
            tbVATRecap.Columns.Add("relID", relID.GetType());
            tbVATRecap.Columns.Add("vatCode", typeof(string));
            tbVATRecap.Columns.Add("netAmount", typeof(decimal));
            tbVATRecap.Columns.Add("vatAmount", typeof(decimal));
            tbVATRecap.Columns.Add("grossAmount", typeof(decimal));
            dtVATRecap = tbVATRecap.Clone();
            DataTable tbCurrencRecap = new DataTable("CurrencyRecap");
            tbCurrencRecap.Columns.Add("currencyID", typeof(int));
            tbCurrencRecap.Columns.Add("relID", relID.GetType());
            tbCurrencRecap.Columns.Add("currencyCode", typeof(string));
            tbCurrencRecap.Columns.Add("debitAmount", typeof(decimal));
            tbCurrencRecap.Columns.Add("debitAmountFC", typeof(decimal));
            tbCurrencRecap.Columns.Add("creditAmount", typeof(decimal));
            tbCurrencRecap.Columns.Add("creditAmountFC", typeof(decimal));
            dtCurrencyRecap = tbCurrencRecap.Clone();
            // htAccount maps an account ID to its row in tbRecap and is used again to find that
            // row for each database result; htVATRecap maps a VAT ID to its row.
            Hashtable htAccount = new Hashtable();
            Hashtable htVATRecap = new Hashtable();
            foreach (DataRow drPosting in dtPositng.Rows)
            {
                // Carryover postings are left out of all three recaps.
                if ((int)drPosting["postingTypeFID"] != (int)TzPostingTypeEnum.Carryover)
                {
                    // GetAccountRow returns null for an ID of -1, so a posting without an account
                    // adds nothing to the account recap.
                    DataRow drAccount = GetAccountRow(relID, htAccount, tbRecap, (int)drPosting["accountFID"]);
                    if (drAccount != null)
                    {
                        if ((bool)drPosting["isDebit"])
                        {
                            // For example, a debit posting of 100 with a foreign amount of 90 adds
                            // 100 and 90 to the debit totals and 1 to debitCount.
                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)drPosting["amount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)drPosting["fcAmount"];
                            drAccount["debitCount"] = (int)drAccount["debitCount"] + 1;
                        }
                        else
                        {
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)drPosting["amount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)drPosting["fcAmount"];
                            drAccount["creditCount"] = (int)drAccount["creditCount"] + 1;
                        }
                    }
                    // The VAT part goes to the VAT account. When that is the same account as the
                    // posting's own, it is not added, so the account counts the posting once, with
                    // the amount only.
                    drAccount = GetAccountRow(relID, htAccount, tbRecap, (int)drPosting["vatAccountFID"]);
                    if (drAccount != null && (int)drPosting["accountFID"] != (int)drPosting["vatAccountFID"])
                    {
                        if ((bool)drPosting["isDebit"])
                        {
                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)drPosting["vatAmount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)drPosting["vatFcAmount"];
                            drAccount["debitCount"] = (int)drAccount["debitCount"] + 1;
                        }
                        else
                        {
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)drPosting["vatAmount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)drPosting["vatFcAmount"];
                            drAccount["creditCount"] = (int)drAccount["creditCount"] + 1;
                        }
                    }
                    //Recap vat
                    if ((int)drPosting["vatFID"] != -1)
                    {
                        DataRow drVat = null;
                        if (htVATRecap.Contains((int)drPosting["vatFID"]))
                        {
                            drVat = htVATRecap[(int)drPosting["vatFID"]] as DataRow;
                        }
                        else
                        {
                            drVat = tbVATRecap.NewRow();
                            tbVATRecap.Rows.Add(drVat);
                            htVATRecap.Add((int)drPosting["vatFID"], drVat);
                            // The code and ID come from the first posting seen with this VAT ID.
                            drVat["vatCode"] = drPosting["vatCode"];
                            drVat["vatID"] = drPosting["vatFID"];
                            drVat["relID"] = relID;
                            drVat["netAmount"] = 0;
                            drVat["vatAmount"] = 0;
                            drVat["grossAmount"] = 0;
                        }
                        decimal amount = (decimal)drPosting["amount"];
                        decimal vatAmount = (decimal)drPosting["vatAmount"];
                        // For example, an amount of 100 with VAT of 20 gives a gross of 120.
                        decimal grossAmount = amount + vatAmount;
                        // When the posting's account is also its VAT account, gross is only the
                        // VAT part, e.g. 20, while net still adds 100.
                        if ((int)drPosting["accountFID"] == (int)drPosting["vatAccountFID"])
                        {
                            grossAmount = vatAmount;
                        }
                        // A negative invoice amount flips all three signs, e.g. 100, 20 and 120
                        // become -100, -20 and -120. A DBNull invoice amount leaves the signs as
                        // they are.
                        if (!Convert.IsDBNull(drPosting["invoiceAmount"]) &&
                            (decimal)drPosting["invoiceAmount"] < 0)
                        {
                            amount = -amount;
                            vatAmount = -vatAmount;
                            grossAmount = -grossAmount;
                        }
                        drVat["netAmount"] = (decimal)drVat["netAmount"] + amount;
                        drVat["vatAmount"] = (decimal)drVat["vatAmount"] + vatAmount;
                        drVat["grossAmount"] = (decimal)drVat["grossAmount"] + grossAmount;
                    }

                }
            }
            // The database is queried only when at least one account row exists. Otherwise the
            // currency recap stays empty.
            if (tbRecap.Rows.Count > 0)
            {
                Hashtable htCurrency = new Hashtable();
                DataTable dtAccountResult = null;
                TzDBManager DB = new TzDBManager(TZ_CI, false)
                {
                    Table = TzTable.Account
                };
                DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID | TzAccountFilter.Code | TzAccountFilter.Name;
                DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.CurrCode | TzAccountFrnFilter.CurrencyFID;
                // All collected account IDs are fetched in one query with an IN-style criterion.
                DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, SQLTransaction.TableColumnToArray(tbRecap, "accountID"));
                res = DB.dbSelect(out dtAccountResult);
                // Returning here leaves all out tables as empty schemas.
                if (res != TzCommandError.None) return res;

                foreach (DataRow drAccount in dtAccountResult.Rows)
                {
                    // Each returned account was collected before, because the query filters on
                    // exactly those IDs, so the lookup finds its recap row.
                    DataRow drAccRecap = htAccount[(int)drAccount["accountID"]] as DataRow;

                    drAccRecap["accountCode"] = drAccount["code"];
                    drAccRecap["currencyCode"] = drAccount["currencyCode"];
                    drAccRecap["accountName"] = drAccount["name"];
                    drAccRecap["accountType"] = drAccount["accTypeFID"];

                    DataRow drCurrency = null;
                    // A currency row is created for the first account in that currency, with
                    // zeroed totals. Later accounts in the same currency add to it.
                    if (htCurrency.Contains((int)drAccount["currencyFID"]))
                        drCurrency = htCurrency[(int)drAccount["currencyFID"]] as DataRow;
                    else
                    {
                        drCurrency = tbCurrencRecap.NewRow();
                        tbCurrencRecap.Rows.Add(drCurrency);
                        drCurrency["currencyCode"] = drAccount["currencyCode"];
                        drCurrency["currencyID"] = drAccount["currencyFID"];
                        drCurrency["relID"] = relID;
                        drCurrency["debitAmount"] = 0;
                        drCurrency["debitAmountFC"] = 0;
                        drCurrency["creditAmount"] = 0;
                        drCurrency["creditAmountFC"] = 0;
                        htCurrency.Add((int)drAccount["currencyFID"], drCurrency);
                    }
                    // Currency totals are sums of the account totals, so they include the VAT
                    // parts booked to VAT accounts.
                    drCurrency["debitAmount"] = (decimal)drCurrency["debitAmount"] + (decimal)drAccRecap["debitAmount"];
                    drCurrency["debitAmountFC"] = (decimal)drCurrency["debitAmountFC"] + (decimal)drAccRecap["debitAmountFC"];
                    drCurrency["creditAmount"] = (decimal)drCurrency["creditAmount"] + (decimal)drAccRecap["creditAmount"];
                    drCurrency["creditAmountFC"] = (decimal)drCurrency["creditAmountFC"] + (decimal)drAccRecap["creditAmountFC"];
                }
            }
            // Select with an empty filter returns every row sorted by the named column. ImportRow
            // copies each row into the out table, so the out rows are separate from the working
            // rows.
            foreach (DataRow rowAccount in tbRecap.Select("", "accountCode"))
            {
                dtAccountRecap.ImportRow(rowAccount);
            }
            foreach (DataRow rowCurrency in tbCurrencRecap.Select("", "currencyCode"))
            {
                dtCurrencyRecap.ImportRow(rowCurrency);
            }
            foreach (DataRow drVat in tbVATRecap.Select("", "vatCode"))
            {
                dtVATRecap.ImportRow(drVat);
            }
            // Reaching this point means the select either succeeded or was not needed, so None is
            // returned.
            return TzCommandError.None;

        }

        /// <summary>
        /// Returns null for -1, or the row already registered for the ID. Otherwise it creates a
        /// row with zeroed amounts and counts. Code, name, currency and type stay null until the
        /// database results fill them.
        /// </summary>
        private static DataRow GetAccountRow(
                        object relID,
                        System.Collections.Hashtable htAccount,
                        System.Data.DataTable dtAccount,
            int accountID)
        {
            if (accountID == -1)
                return null;
            if (htAccount.Contains(accountID))
            {
                return htAccount[accountID] as DataRow;
            }
            DataRow drAccount = dtAccount.NewRow();
            drAccount["accountID"] = accountID;
            drAccount["relID"] = relID;
            drAccount["debitAmount"] = 0;
            drAccount["debitAmountFC"] = 0;
            drAccount["debitCount"] = 0;
            drAccount["creditAmount"] = 0;
            drAccount["creditAmountFC"] = 0;
            drAccount["creditCount"] = 0;
            // The row is registered in both the Hashtable and the table so that lookups and the
            // final sorted copy see the same set of accounts.
            htAccount.Add(accountID, drAccount);
            dtAccount.Rows.Add(drAccount);
            return drAccount;
        }

        #endregion ******************************************************************************** 

        // GetAccountBalance (Salden der Konten) steht im Build in TzReportCalculator.Balances.cs (dorthin verschoben)

        // die Kostenstellen (GetCostCenterAmount, GetCostCenterBudget) stehen in TzReportCalculator.CostCenter.cs

    }
}
