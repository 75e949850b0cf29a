using System;
using System.Collections;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Salden der Konten über einen Zeitraum (Kontenliste CMD_COA_ACCOUNTS_GET), aus TzReportCalculator.cs hierher
    /// geteilt und auf das Schema der Installation gebracht; der Rest jener Datei (Rekapitulation, Kostenstellen) ist
    /// noch nicht im Build.
    /// Die Kontoarten dieses Schemas sind Aktiven (1), Passiven (2), Ertrag (3) und Aufwand (4): vorgetragen werden
    /// Aktiven und Passiven (im anderen Schema Balance und CostRevenue), einen Soll-Saldo führen Aktiven und Aufwand
    /// (dort Balance und CarryoverNominal), einen Haben-Saldo Passiven und Ertrag (dort CostRevenue und Nominal).
    /// </summary>
    internal static partial class TzReportCalculator
    {
        #region GetAccountBalance ******************************************************************

        internal static TzCommandError GetAccountsBalanceWithDataView(TzNetClient TZ_CI, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool isBalanceOrNominal, bool calculateNominalCF, ref DataTable dtAccount)
        {
            return GetAccountsBalance(TZ_CI, TZ_CI.ClientID, accIDList, dateFrom, dateUntil, isBalanceOrNominal, calculateNominalCF, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalance(TzNetClient TZ_CI, int clientFID, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool isBalanceOrNominal, bool calculateNominalCF, bool useDataViewDef, ref DataTable dtAccount)
        {
            TzCommandError res;

            TzDBManager DB = new TzDBManager(TZ_CI, false);
            TzDataRow drCurrentFiscalYear = null;
            TzDataRow drLastFiscalYear = null;
            dateFrom = dateFrom.Date;
            dateUntil = dateUntil.Date;
            DateTime cDateFrom = dateFrom;

            TzDataTable fiscalYearTable = null;
            DB.Table = TzTable.FiscalYear;
            DB.SelFlt = DB.SelFlt.Empty | TzFiscalYearFilter.ID | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
            DB.Criteria.Add(TzFiscalYearFilter.Client, TzSQLOperator.Equal, clientFID, true);
            DB.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.LessOrEqual, dateFrom, true);
            DB.Order.Add(TzFiscalYearFilter.DateFrom);
            res = DB.dbSelect(out fiscalYearTable);
            if (res != TzCommandError.None) return res;
            if (fiscalYearTable.Rows.Count > 0)
            {
                drCurrentFiscalYear = fiscalYearTable.Rows[fiscalYearTable.Rows.Count - 1];
                if (fiscalYearTable.Rows.Count > 1)
                {
                    drLastFiscalYear = fiscalYearTable.Rows[fiscalYearTable.Rows.Count - 2];
                }
            }


            dtAccount = null;
            DB.Table = TzTable.Account;
            DB.SelFlt = DB.SelFlt.All;
            // Währung und Konto selbst stehen in der Tabelle (SelFlt.All); einen Währungsnamen hat dieses Schema nicht
            DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code |
                        TzAccountFrnFilter.CurrCode |
                        TzAccountFrnFilter.TypeName;
            DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accIDList);
            DB.Order.Add(TzAccountFrnFilter.Code);
            res = DB.dbSelect(out dtAccount);
            if (res != TzCommandError.None) return res;

            dtAccount.Columns.Add("da", typeof(decimal));
            dtAccount.Columns.Add("ca", typeof(decimal));
            dtAccount.Columns.Add("dafc", typeof(decimal));
            dtAccount.Columns.Add("cafc", typeof(decimal));

            dtAccount.Columns.Add("balance", typeof(decimal));
            dtAccount.Columns.Add("debitAmount", typeof(decimal));
            dtAccount.Columns.Add("creditAmount", typeof(decimal));
            dtAccount.Columns.Add("currDebitAmount", typeof(decimal));
            dtAccount.Columns.Add("currCreditAmount", typeof(decimal));
            dtAccount.Columns.Add("balanceFC", typeof(decimal));
            dtAccount.Columns.Add("debitAmountFC", typeof(decimal));
            dtAccount.Columns.Add("creditAmountFC", typeof(decimal));
            dtAccount.Columns.Add("balanceCF", typeof(decimal));
            dtAccount.Columns.Add("balanceCFFC", typeof(decimal));
            dtAccount.Columns.Add("postingsCount", typeof(int));
            dtAccount.Columns.Add("debitPostingsCount", typeof(int));
            dtAccount.Columns.Add("creditPostingsCount", typeof(int));

            dtAccount.Columns["balance"].DefaultValue = decimal.Zero;
            dtAccount.Columns["debitAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["creditAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["currDebitAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["currCreditAmount"].DefaultValue = decimal.Zero;

            dtAccount.Columns["balanceFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["debitAmountFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["creditAmountFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["balanceCF"].DefaultValue = decimal.Zero;
            dtAccount.Columns["balanceCFFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["postingsCount"].DefaultValue = 0;
            dtAccount.Columns["debitPostingsCount"].DefaultValue = 0;
            dtAccount.Columns["creditPostingsCount"].DefaultValue = 0;

            if (drCurrentFiscalYear != null)
            {
                bool useDataView = useDataViewDef &&
                    TZ_CI.CurrentView != null &&
                    TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.PostingView;

                if (isBalanceOrNominal || calculateNominalCF)
                    dateFrom = drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue;

                if (useDataView || cDateFrom != drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue ||
                    dateUntil != drCurrentFiscalYear[TzFiscalYearFilter.DateUntil].DateValue)
                {
                    //Get posting amount
                    IList cfAccountIDList = new ArrayList();
                    foreach (DataRow row in dtAccount.Rows)
                    {
                        TzDataRow drAccount = new TzDataRow(row);
                        if (drAccount[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Assets ||
                            drAccount[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Liabilities)
                            cfAccountIDList.Add(drAccount.PKey.IntValue);
                    }
                    DataTable dtCFBalance = null;
                    DataTable dtLastYearCFBalance = null;
                    if (cfAccountIDList.Count > 0)
                    {
                        if (drCurrentFiscalYear != null && dateFrom == drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue)
                        {
                            if (drCurrentFiscalYear != null)
                            {
                                DB.Table = TzTable.Balance;
                                DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                            TzBalanceFilter.AccountFID |
                                            TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.ResultCFDebitAmount |
                                            TzBalanceFilter.ResultCFCreditAmount | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                                DB.FrnFlt = DB.FrnFlt.Empty;
                                DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, cfAccountIDList);
                                DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drCurrentFiscalYear.PKey.IntValue);
                                res = DB.dbSelect(out dtCFBalance);
                                if (res != TzCommandError.None) return res;
                            }
                            if (drLastFiscalYear != null)
                            {
                                DB.Table = TzTable.Balance;
                                DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                            TzBalanceFilter.AccountFID |
                                            TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.ResultCFDebitAmount |
                                            TzBalanceFilter.ResultCFCreditAmount | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                                DB.FrnFlt = DB.FrnFlt.Empty;
                                DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, cfAccountIDList);
                                DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drLastFiscalYear.PKey.IntValue);
                                res = DB.dbSelect(out dtLastYearCFBalance);
                                if (res != TzCommandError.None) return res;
                            }
                        }

                    }
                    DataTable dtPostingResult = null;
                    DB.Table = TzTable.Posting;
                    DB.SelFlt = DB.SelFlt.Empty |
                                        TzPostingFilter.AccountFID | TzPostingFilter.IsDebit |
                                        TzPostingFilter.AmountFC | TzPostingFilter.Amount |
                                        TzPostingFilter.VATAccountFID |
                                        TzPostingFilter.VATAmountFC | TzPostingFilter.VATAmount;
                    DB.FrnFlt = DB.FrnFlt.Empty | TzPostingFrnFilter.DocDate;
                    DB.Criteria.BeginGroup();
                    if (accIDList.Count > 0)
                        DB.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                    else
                        DB.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.Equal, -1);

                    DB.Criteria.GroupOperator(TzSQLGroupOperator.Or);

                    if (accIDList.Count > 0)
                        DB.Criteria.Add(TzPostingFilter.VATAccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                    else
                        DB.Criteria.Add(TzPostingFilter.VATAccountFID, TzSQLOperator.Equal, -1);

                    DB.Criteria.EndGroup();
                    DB.Criteria.GroupOperator(TzSQLGroupOperator.And);

                    DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.GreaterOrEqual, dateFrom);
                    DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.LessOrEqual, dateUntil);
                    // gebucht ist ein bestätigter Beleg (Transaction.isConfirmed); Vorerfassungen und von Kostenstellen
                    // verwaltete Buchungen des anderen Schemas kennt dieses nicht
                    DB.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.Equal, true);

                    if (useDataView)
                    {
                        TzDBDataViewManager vdm = null;
                        res = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PostingView, false, Guid.Empty, ref vdm);
                        if (res != TzCommandError.None) return res;
                        vdm.FillDBManagerCriteria(DB);
                    }
                    res = DB.dbSelect(out dtPostingResult);
                    if (res != TzCommandError.None) return res;
                    Hashtable fullVatAccount = new Hashtable();
                    fullVatAccount.Add(-1, -1);
                    foreach (DataRow drAccount in dtAccount.Rows)
                    {
                        drAccount["debitAmount"] = 0;
                        drAccount["creditAmount"] = 0;
                        drAccount["debitAmountFC"] = 0;
                        drAccount["creditAmountFC"] = 0;
                        drAccount["currDebitAmount"] = 0;
                        drAccount["currCreditAmount"] = 0;
                        if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Assets ||
                            (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Liabilities)
                        {
                            //Set starthing balance
                            if (drCurrentFiscalYear == null ||
                                dateFrom == drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue)
                            {
                                SetDebitCreditAmount(drAccount, "debitAmount", "creditAmount", "startingBalance");
                                SetDebitCreditAmount(drAccount, "debitAmountFC", "creditAmountFC", "startingBalanceFC");
                                //Set CF amount
                                if (dtCFBalance != null)
                                {
                                    DataRow[] selRows = dtCFBalance.Select("accountFID = " + drAccount["accountID"]);
                                    drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["resultCFDebitAmount"];
                                    drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["resultCFCreditAmount"];
                                    drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["resultCFDebitAmount"];
                                    drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["resultCFCreditAmount"];
                                }
                                if (dtLastYearCFBalance != null)
                                {
                                    DataRow[] selRows = dtLastYearCFBalance.Select("accountFID = " + drAccount["accountID"]);
                                    drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["amountDebit"];
                                    drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["amountCredit"];
                                    drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["amountDebitFC"];
                                    drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["amountCreditFC"];
                                }
                            }
                        }

                        drAccount["balance"] = (decimal)drAccount["debitAmount"] - (decimal)drAccount["creditAmount"];
                        drAccount["balanceFC"] = (decimal)drAccount["debitAmountFC"] - (decimal)drAccount["creditAmountFC"];

                        drAccount["balanceCF"] = drAccount["balance"];
                        drAccount["balanceCFFC"] = drAccount["balanceFC"];

                        fullVatAccount.Add((int)drAccount["accountID"], (int)drAccount["accountID"]);

                        //Get postings count
                        DataRow[] selectRows = dtPostingResult.Select("accountFID = " + drAccount["accountID"] + "OR vatAccountFID = " + drAccount["accountID"]);
                        drAccount["postingsCount"] = selectRows.Length;
                        drAccount["debitPostingsCount"] = 0;
                        drAccount["creditPostingsCount"] = 0;
                        foreach (DataRow drPosting in selectRows)
                        {
                            decimal amount = (decimal)drPosting["amount"];
                            decimal amountFC = (decimal)drPosting["fcAmount"];
                            // eine Buchung ohne MWST-Konto hat in der Spalte NULL (der Wert des Feldes ist dann -1)
                            int vatAccountFID = drPosting["vatAccountFID"] == DBNull.Value ? -1 : (int)drPosting["vatAccountFID"];

                            if (vatAccountFID == (int)drAccount["accountID"])
                            {
                                amount = (decimal)drPosting["vatAmount"];
                                amountFC = (decimal)drPosting["vatFcAmount"];
                            }

                            if ((bool)drPosting["isDebit"])
                            {
                                drAccount["balance"] = (decimal)drAccount["balance"] + amount;
                                drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + amount;
                                drAccount["debitPostingsCount"] = (int)drAccount["debitPostingsCount"] + 1;
                                if (((DateTime)drPosting["docDate"]) >= cDateFrom)
                                    drAccount["currDebitAmount"] = (decimal)drAccount["currDebitAmount"] + amount;
                                else
                                {
                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] + amount;
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] + amountFC;
                                }

                                drAccount["balanceFC"] = (decimal)drAccount["balanceFC"] + amountFC;
                                drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + amountFC;
                            }
                            else
                            {
                                drAccount["balance"] = (decimal)drAccount["balance"] - amount;
                                drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + amount;
                                drAccount["creditPostingsCount"] = (int)drAccount["creditPostingsCount"] + 1;
                                if (((DateTime)drPosting["docDate"]) >= cDateFrom)
                                    drAccount["currCreditAmount"] = (decimal)drAccount["currCreditAmount"] + amount;
                                else
                                {
                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] - amount;
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] - amountFC;
                                }

                                drAccount["balanceFC"] = (decimal)drAccount["balanceFC"] - amountFC;
                                drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + amountFC;
                            }
                            if (fullVatAccount.Contains((int)drPosting["accountFID"]) && fullVatAccount.Contains(vatAccountFID))
                                dtPostingResult.Rows.Remove(drPosting);
                        }
                        drAccount["da"] = (decimal)drAccount["debitAmount"];
                        drAccount["ca"] = (decimal)drAccount["creditAmount"];
                        drAccount["dafc"] = (decimal)drAccount["debitAmountfc"];
                        drAccount["cafc"] = (decimal)drAccount["creditAmountfc"];
                        drAccount["debitAmount"] = (decimal)drAccount["currDebitAmount"];
                        drAccount["creditAmount"] = (decimal)drAccount["currCreditAmount"];
                    }
                }
                else
                {
                    //Get posting amount
                    DataTable dtCFBalance = null;
                    DataTable dtLastYearCFBalance = null;
                    if (drCurrentFiscalYear != null)
                    {
                        DB.Table = TzTable.Balance;
                        DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                    TzBalanceFilter.AccountFID |
                                    TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.ResultCFDebitAmount |
                                    TzBalanceFilter.ResultCFCreditAmount | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                        DB.FrnFlt = DB.FrnFlt.Empty;
                        DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                        DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drCurrentFiscalYear.PKey.IntValue);
                        res = DB.dbSelect(out dtCFBalance);
                        if (res != TzCommandError.None) return res;
                    }
                    if (drLastFiscalYear != null)
                    {
                        DB.Table = TzTable.Balance;
                        DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                    TzBalanceFilter.AccountFID |
                                    TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.ResultCFDebitAmount |
                                    TzBalanceFilter.ResultCFCreditAmount | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                        DB.FrnFlt = DB.FrnFlt.Empty;
                        DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                        DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drLastFiscalYear.PKey.IntValue);
                        res = DB.dbSelect(out dtLastYearCFBalance);
                        if (res != TzCommandError.None) return res;
                    }

                    foreach (DataRow drAccount in dtAccount.Rows)
                    {
                        drAccount["debitAmount"] = 0;
                        drAccount["creditAmount"] = 0;
                        drAccount["debitAmountFC"] = 0;
                        drAccount["creditAmountFC"] = 0;
                        drAccount["balanceCF"] = 0;
                        drAccount["balanceCFFC"] = 0;
                        TzAccountTypeEnum accTypeFID = (TzAccountTypeEnum)drAccount["accTypeFID"];
                        decimal sb = (decimal)drAccount["startingBalance"];
                        decimal sbFC = (decimal)drAccount["startingBalanceFC"];

                        if (accTypeFID == TzAccountTypeEnum.Assets || accTypeFID == TzAccountTypeEnum.Liabilities)
                        {
                            if (accTypeFID == TzAccountTypeEnum.Assets)
                            {
                                drAccount["balanceCF"] = sb;
                                drAccount["balanceCFFC"] = sbFC;
                            }
                            else
                            {
                                drAccount["balanceCF"] = -sb;
                                drAccount["balanceCFFC"] = -sbFC;
                            }
                            SetDebitCreditAmount(drAccount, "debitAmount", "creditAmount", "startingBalance");
                            SetDebitCreditAmount(drAccount, "debitAmountFC", "creditAmountFC", "startingBalanceFC");
                        }
                        int numerPostings = 0;
                        int numerDebitPostings = 0;
                        int numerCreditPostings = 0;
                        if (dtCFBalance != null)
                        {
                            DataRow[] selRows = dtCFBalance.Select("accountFID = " + drAccount["accountID"]);

                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["amountDebit"] + (decimal)selRows[0]["resultCFDebitAmount"];
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["amountCredit"] + (decimal)selRows[0]["resultCFCreditAmount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["amountDebitFC"] + (decimal)selRows[0]["resultCFDebitAmount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["amountCreditFC"] + (decimal)selRows[0]["resultCFCreditAmount"];
                            drAccount["currDebitAmount"] = (decimal)selRows[0]["amountDebit"];
                            drAccount["currCreditAmount"] = (decimal)selRows[0]["amountCredit"];
                            numerPostings = (int)selRows[0]["numDebit"] + (int)selRows[0]["numCredit"];
                            numerDebitPostings = (int)selRows[0]["numDebit"];
                            numerCreditPostings = (int)selRows[0]["numCredit"];
                            if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Assets ||
                    (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Liabilities)
                            {
                                if (dtLastYearCFBalance != null)
                                {
                                    DataRow[] cfDataRows = dtLastYearCFBalance.Select("accountFID = " + drAccount["accountID"]);

                                    numerPostings = numerPostings - (int)cfDataRows[0]["numDebit"] - (int)cfDataRows[0]["numCredit"];
                                    numerDebitPostings = numerDebitPostings - (int)cfDataRows[0]["numDebit"];
                                    numerCreditPostings = numerCreditPostings - (int)cfDataRows[0]["numCredit"];

                                    drAccount["currDebitAmount"] = (decimal)selRows[0]["amountDebit"] - (decimal)cfDataRows[0]["amountDebit"];
                                    drAccount["currCreditAmount"] = (decimal)selRows[0]["amountCredit"] - (decimal)cfDataRows[0]["amountCredit"];

                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] + (decimal)cfDataRows[0]["amountDebit"] - (decimal)cfDataRows[0]["amountCredit"] + (decimal)selRows[0]["resultCFDebitAmount"] - (decimal)selRows[0]["resultCFCreditAmount"];
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] + (decimal)cfDataRows[0]["amountDebitFC"] - (decimal)cfDataRows[0]["amountCreditFC"] + (decimal)selRows[0]["resultCFDebitAmount"] - (decimal)selRows[0]["resultCFCreditAmount"];
                                }
                            }
                        }

                        drAccount["balance"] = (decimal)drAccount["debitAmount"] - (decimal)drAccount["creditAmount"];
                        drAccount["balanceFC"] = (decimal)drAccount["debitAmountFC"] - (decimal)drAccount["creditAmountFC"];

                        drAccount["da"] = (decimal)drAccount["debitAmount"];
                        drAccount["ca"] = (decimal)drAccount["creditAmount"];
                        drAccount["dafc"] = (decimal)drAccount["debitAmountfc"];
                        drAccount["cafc"] = (decimal)drAccount["creditAmountfc"];
                        drAccount["debitAmount"] = (decimal)drAccount["currDebitAmount"];
                        drAccount["creditAmount"] = (decimal)drAccount["currCreditAmount"];
                        drAccount["postingsCount"] = numerPostings;
                        drAccount["debitPostingsCount"] = numerDebitPostings;
                        drAccount["creditPostingsCount"] = numerCreditPostings;

                    }
                }
            }
            else
            {
                foreach (DataRow drAccount in dtAccount.Rows)
                {
                    foreach (DataColumn column in dtAccount.Columns)
                    {
                        if (Convert.IsDBNull(drAccount[column]) && !Convert.IsDBNull(column.DefaultValue))
                            drAccount[column] = column.DefaultValue;
                    }
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Assets ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Cost)
                    {
                        drAccount["balance"] = drAccount["startingBalance"];
                        drAccount["balanceFC"] = drAccount["startingBalanceFC"];
                    }
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Liabilities ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Revenue)
                    {
                        drAccount["balance"] = -(decimal)drAccount["startingBalance"];
                        drAccount["balanceFC"] = -(decimal)drAccount["startingBalanceFC"];
                    }

                    drAccount["balanceCF"] = drAccount["balance"];
                    drAccount["balanceCFFC"] = drAccount["balanceFC"];
                }
            }
            // geheime Konten (OnAT.CheckAccountBalance: Account.isSecret) hat dieses Schema nicht
            return TzCommandError.None;
        }

        private static void SetDebitCreditAmount(DataRow drAccount, string debitColumn, string creditColumn, string balanceColumn)
        {
            TzAccountTypeEnum accTypeFID = (TzAccountTypeEnum)drAccount["accTypeFID"];
            decimal balanceAmount = (decimal)drAccount[balanceColumn];

            if (accTypeFID != TzAccountTypeEnum.Assets && accTypeFID != TzAccountTypeEnum.Liabilities)
                return;

            if ((accTypeFID == TzAccountTypeEnum.Assets && balanceAmount > decimal.Zero) ||
                (accTypeFID == TzAccountTypeEnum.Liabilities && balanceAmount < decimal.Zero))
                drAccount[debitColumn] = Math.Abs(balanceAmount);
            else
                drAccount[creditColumn] = Math.Abs(balanceAmount);
        }



        internal static TzCommandError GetAccountsBalancesWithDataView(TzNetClient TZ_CI, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, TZ_CI.ClientID, fixAccountSign, accIDList, dateFrom, dateUntil, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalancesWithDataView(TzNetClient TZ_CI, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, TZ_CI.ClientID, false, accIDList, dateFrom, dateUntil, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalancesNoDataView(TzNetClient TZ_CI, int clientFID, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, clientFID, fixAccountSign, accIDList, dateFrom, dateUntil, false, ref dtAccount);
        }

        private static TzCommandError GetAccountsBalances(TzNetClient TZ_CI, int clientFID, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool defUseDataView, ref DataTable dtAccount)
        {
            TzDBManager DB = new TzDBManager(TZ_CI, false) { Table = TzTable.Account };
            DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID | TzAccountFilter.TypeFID;
            DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accIDList);
            TzDataTable dtAccountTypes;
            TzCommandError res = DB.dbSelect(out dtAccountTypes);
            if (res != TzCommandError.None) return res;

            IList accTypeCF = new ArrayList();
            IList accTypeNOM = new ArrayList();
            foreach (TzDataRow row in dtAccountTypes.Rows)
            {
                if (row[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Assets ||
                    row[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Liabilities)
                    accTypeCF.Add(row[TzAccountFilter.ID].IntValue);
                else
                    accTypeNOM.Add(row[TzAccountFilter.ID].IntValue);
            }
            DataTable dtAccountCF = null;
            //Get CF accounts
            res = GetAccountsBalance(TZ_CI, clientFID, accTypeCF, dateFrom, dateUntil, true, false, defUseDataView, ref dtAccountCF);
            if (res != TzCommandError.None)
                return res;

            //Get NOM accounts
            DataTable dtAccountNOM = null;
            res = GetAccountsBalance(TZ_CI, clientFID, accTypeNOM, dateFrom, dateUntil, false, false, defUseDataView, ref dtAccountNOM);
            if (res != TzCommandError.None)
                return res;

            dtAccount = dtAccountCF.Copy();
            foreach (DataRow row in dtAccountNOM.Rows)
            {
                dtAccount.ImportRow(row);
            }

            if (fixAccountSign)
            {
                foreach (DataRow drAccount in dtAccount.Rows)
                {
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Assets ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Cost)
                    {
                        drAccount["balance"] = drAccount["balance"];
                        drAccount["balanceCF"] = drAccount["balanceCF"];
                        drAccount["balanceFC"] = drAccount["balanceFC"];
                        drAccount["balanceCFFC"] = drAccount["balanceCFFC"];
                    }
                    else
                    {
                        drAccount["balance"] = -(decimal)drAccount["balance"];
                        drAccount["balanceCF"] = -(decimal)drAccount["balanceCF"];
                        drAccount["balanceFC"] = -(decimal)drAccount["balanceFC"];
                        drAccount["balanceCFFC"] = -(decimal)drAccount["balanceCFFC"];
                    }
                }
            }
            return TzCommandError.None;
        }

        #endregion
    }
}
