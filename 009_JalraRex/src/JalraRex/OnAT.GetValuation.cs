/*
 * Computes the currency valuation as of a given date for accounts kept in a currency other than
 * the client's default, and for the open invoices on those of them that are payment accounts, and
 * fills both ref tables. Accounts are read first, and each balance is combined and converted from
 * its foreign-currency balance at the account's rate, or the latest daily rate. The difference
 * between the two is routed to the profit or loss currency account. Open invoices on payment
 * accounts are then revalued at their account's rate and split by cost center, and the account
 * table is trimmed to rows with a difference or invoices. One TzDBManager is reused for every
 * query, and any failing call returns its error at once, leaving the ref tables as far as they
 * got.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using JalraRex.SqlQueries;
using System.Linq;
using System.Collections;

namespace JalraRex
{
    // Handler for AT Sharedlib functions
    internal partial class OnAT : JalraRex.SQLTransaction
    {
        /// <summary>
        /// functionID: 0010000000186<br />
        /// Calculates the valuation data of the provided Valuation Date.<br />
        /// Params IN: date | Params OUT: In/Out-Tables!
        /// </summary>
        internal static TzCommandError GetValuation(TzNetClient TZ_CI, DateTime valuationDate, bool useDailyRates, ref DataTable dtValuationAccount, ref DataTable dtValuationInvoices)
        {
            var ret = TzCommandError.cmderrOK;

            var dbm = new TzDBManager(TZ_CI, false, null);
            DataTable dtClient = null;

            // Read Client Data
            dbm.Table = TzTable.tblCLIENT;
            dbm.SelFlt = dbm.SelFlt.Empty |
                         TzIsDefaultFilter.fldDEFCURRENCYFID;
            dbm.Criteria.Add(TzIsDefaultFilter.fldCLIENTFID, TzSQLOperator.soEQ, TZ_CI.ClientID);
            ret = dbm.dbSelect(out dtClient);
            if (ret != TzCommandError.cmderrOK) return ret;
            // Reads the first client row's default currency; accounts in this currency are
            // excluded below because they need no valuation.
            int currencyFid_EUR = (int)dtClient.Rows[0]["defCurrencyFID"];

            #region Datereading

            dbm.Table = TzTable.tblACCOUNT;
            dbm.SelFlt = dbm.SelFlt.Empty |
                         TzAccountFilter.fldACCOUNTID |
                         TzAccountFilter.fldCURRENCYFID |
                         TzAccountFilter.fldCURRENCYRATE |
                         TzAccountFilter.fldCURRENCYUNIT |
                         TzAccountFilter.fldCODE |
                         TzAccountFilter.fldTYPEFID
                         ;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                         TzAccountFrnFilter.fldISPAYMENTACCOUNT |
                         TzAccountFrnFilter.fldprofitCurrencyAccountFID |
                         TzAccountFrnFilter.fldprofitCurrencyAccountCode |
                         TzAccountFrnFilter.fldlossCurrencyAccountFID |
                         TzAccountFrnFilter.fldlossCurrencyAccountCode |
                         TzAccountFrnFilter.fldTEXT |
                         TzAccountFrnFilter.fldSTARTINGBALANCE |
                         TzAccountFrnFilter.fldSTARTINGBALANCEFC |
                         TzAccountFrnFilter.fldDEBITAMOUNTDIFF |
                         TzAccountFrnFilter.fldDEBITAMOUNTDIFFFC |
                         TzAccountFrnFilter.fldCREDITAMOUNTDIFF |
                         TzAccountFrnFilter.fldCREDITAMOUNTDIFFFC |
                         TzAccountFrnFilter.fldBALANCEDIFF |
                         TzAccountFrnFilter.fldBALANCEDIFFFC
                         ;
            // The fiscal-year parameter is the previous fiscal year, so the balance fields read
            // into each account row belong to that year; the branch below adds or replaces them
            // depending on whether it differs from the current year.
            dbm.SetParam(TzFieldParam.fldFISCALYEARID, TZ_CI.PreviousFiscalYearID);
            dbm.Criteria.Add(TzAccountFrnFilter.fldCLIENTFID, TzSQLOperator.soEQ, TZ_CI.ClientID);
            // Keeps only accounts flagged for currency valuation, not in the default currency, and
            // whose type is 1 or 2 (the bracketed group joins those two with OR).
            dbm.Criteria.Add(TzAccountFilter.fldCURRENCYVALUATION, TzSQLOperator.soEQ, true);
            dbm.Criteria.Add(TzAccountFilter.fldCURRENCYFID, TzSQLOperator.soNE, currencyFid_EUR);
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.soAnd);
            dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(TzAccountFilter.fldTYPEFID, TzSQLOperator.soEQ, 1);
            dbm.Criteria.GroupOperator(TzSQLGroupOperator.soOr);
                dbm.Criteria.Add(TzAccountFilter.fldTYPEFID, TzSQLOperator.soEQ, 2);
                dbm.Criteria.EndGroup();
            ret = dbm.dbSelect(out dtValuationAccount);
            if (ret != TzCommandError.cmderrOK) return ret;

            DateTime startDate = DateTime.Now;
            DateTime endDate = DateTime.Now;
            // GetDates supplies the start and end of the period through the ref arguments; the
            // DateTime.Now values are only initial values.
            ret = GetDates(TZ_CI, ref startDate, ref endDate);
            if (ret != TzCommandError.cmderrOK) return ret;
            string selectedAccounts = TableRowsToList(dtValuationAccount, "accountID");
            // An empty account list is replaced by "-1" so the balance query still gets a
            // non-empty account list argument.
            if (selectedAccounts.Trim() == String.Empty)
                selectedAccounts = "-1";

            DataTable dtAccBalance = null;
            // Balances are read from the period start up to the day after the valuation date,
            // passed as the upper date, so the valuation date itself falls inside the span.
            ret = Account.SelectAccountsBalanceByDate(TZ_CI, ref dtAccBalance, startDate, valuationDate.AddDays(1), true, true, selectedAccounts, -1);
            if (ret != TzCommandError.cmderrOK) return ret;

            DataTable dtDailyRates = null;
            dbm.Table = TzTable.tblCURRENCYRATE;
            dbm.SelFlt = dbm.SelFlt.Empty |
                         TzCurrencyRateFilter.fldCURRENCYFID |
                         TzCurrencyRateFilter.fldRATE |
                         TzCurrencyRateFilter.fldDATEFROM;
            // Daily rates must start before the valuation date, at or after the period start and
            // before the period end, and belong to a currency used by one of the selected
            // accounts.
            dbm.Criteria.Add(TzCurrencyRateFilter.fldDATEFROM, TzSQLOperator.opLESS, valuationDate);
            dbm.Criteria.Add(TzCurrencyRateFilter.fldDATEFROM, TzSQLOperator.opGEQ, startDate);
            dbm.Criteria.Add(TzCurrencyRateFilter.fldDATEFROM, TzSQLOperator.opLESS, endDate);
            dbm.Criteria.Add(TzCurrencyRateFilter.fldCURRENCYFID, TzSQLOperator.soIN, TableColumnToArray(dtValuationAccount, TzAccountFilter.fldCURRENCYFID));
            ret = dbm.dbSelect(out dtDailyRates);
            if (ret != TzCommandError.cmderrOK) return ret;

            dtValuationAccount.TableName = "ValuationAccount";
            // Result columns for the converted balance, the difference and the chosen profit or
            // loss account are added to the account table returned to the caller.
            dtValuationAccount.Columns.Add("calBalance", typeof(decimal));
            dtValuationAccount.Columns.Add("difference", typeof(decimal));
            dtValuationAccount.Columns.Add("currencyAccountFID", typeof(decimal));
            dtValuationAccount.Columns.Add("currencyAccountCode", typeof(string));

            // Collects the IDs of payment accounts; these are kept in the first pass whatever
            // their difference, because their valuation is taken from their open invoices.
            IList paySubAccnts = new System.Collections.ArrayList();
            for (int i = 0; i < dtValuationAccount.Rows.Count; i++)
            {
                DataRow dr = dtValuationAccount.Rows[i];

                if (useDailyRates)
                {
                    // Sorting by dateFrom descending makes rows[0] the newest rate before the
                    // valuation date, which overwrites the account's stored rate; with no match
                    // the stored rate stays.
                    DataRow[] rows = dtDailyRates.Select("currencyFID = " + (int)dr["currencyFID"], "dateFrom DESC");
                    if (rows.Length > 0)
                        dr["currencyRate"] = rows[0]["rate"];
                }

                // Period balance for this account from the balance query; only its first matching
                // row is used below.
                DataRow[] rows2 = dtAccBalance.Select("accountID = " + (int)dr["accountID"]);

                // Calc 'combined' Balances if needed
                if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
                {
                    if ((TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceAsset ||
                        (TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceLiability)
                    {
                        dr["balance"] = (decimal)dr["balance"] + (decimal)rows2[0]["balance"];
                        dr["balanceFC"] = (decimal)dr["balanceFC"] + (decimal)rows2[0]["balanceFC"];
                    }
                    else
                    {
                        dr["balance"] = (decimal)rows2[0]["balance"];
                        dr["balanceFC"] = (decimal)rows2[0]["balanceFC"];
                    }
                }
                else
                {
                    dr["balance"] = (decimal)dr["startingBalance"] + (decimal)rows2[0]["balance"];
                    dr["balanceFC"] = (decimal)dr["startingBalanceFC"] + (decimal)rows2[0]["balanceFC"];
                }

                // Converts the foreign-currency balance into the default currency with the rate
                // and unit, honouring the client's Swiss rounding setting.
                dr["calBalance"] = TzFormat.CalcAmount((decimal)dr["balanceFC"], (decimal)dr["currencyRate"], (decimal)dr["currencyUnit"], TZ_CI.isKCSwissRounded);

                // The sign depends on account type: for asset and income accounts calBalance minus
                // balance, otherwise the reverse. Example: asset with balance 1000 and calBalance
                // 1050 gives 50, so the profit account is used; a liability with the same figures
                // gives -50 and the loss account.
                decimal diff = (TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceAsset ||
                               (TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceIncome 
                               ? (decimal)dr["calBalance"] - (decimal)dr["balance"] 
                               : (decimal)dr["balance"] - (decimal)dr["calBalance"];
                dr["difference"] = diff;

                // A difference of exactly zero counts as profit.
                if (diff >= decimal.Zero)
                {
                    dr["currencyAccountFID"] = dr["profitCurrencyAccountFID"];
                    dr["currencyAccountCode"] = dr["profitCurrencyAccountCode"];
                }
                else
                {
                    dr["currencyAccountFID"] = dr["lossCurrencyAccountFID"];
                    dr["currencyAccountCode"] = dr["lossCurrencyAccountCode"];
                }

                if ((bool)dr["isPaymentAccount"])
                    paySubAccnts.Add((int)dr["accountID"]);
                else
                {// exclude Accounts with no valuation
                    // Non-payment accounts whose difference rounds to 0.00 are dropped;
                    // Decimal.Round uses banker's rounding, so a gap of 0.004 gives 0 and the row
                    // goes.
                    if (Decimal.Round(((decimal)dr["balance"] - (decimal)dr["calBalance"]), 2) == 0)
                    {
                        dtValuationAccount.Rows.RemoveAt(i);
                        // Stepping i back after RemoveAt makes the loop read the row that moved
                        // into index i instead of skipping it.
                        i--;
                    }
                }
            }
            #endregion
            #region Invoices

            TzFilter validInvoice = TzFilter.EmptyFilter | 
                                    TzInvoiceFilter.fldINVOICEID | 
                                    TzInvoiceFilter.fldTOTALAMOUNTFC | 
                                    TzInvoiceFilter.fldDATE | 
                                    TzInvoiceFilter.fldDUEDATE |
                                    TzInvoiceFilter.fldFISCALYEARFID;
            TzFilter validFrnFilter = TzFilter.EmptyFilter | 
                                       TzInvoiceFrnFilter.fldREMAININGAMOUNTFC | 
                                       TzInvoiceFrnFilter.fldREMAININGAMOUNT | 
                                       TzInvoiceFrnFilter.fldACCOUNTFID | 
                                       TzInvoiceFrnFilter.fldBALANCEFACTOR | 
                                       TzInvoiceFrnFilter.fldINVOICESTATUS;
            // With no payment accounts no invoice query runs; an empty table is exported with the
            // same field filters so the renaming and column steps below still have a table to work
            // on.
            if (paySubAccnts.Count == 0)
                dtValuationInvoices = new TzDataTable(TzTable.tblINVOICE).Export(TzFilter.EmptyFilter | validInvoice | validFrnFilter);
            else
            {
                dbm.Table = TzTable.tblINVOICE;
                dbm.SelFlt = validInvoice;
                dbm.FrnFlt = validFrnFilter;
                // Selects non-recurring invoices dated before the valuation date on the payment
                // accounts, with a remaining amount other than zero in either currency, ordered by
                // date, with the valuation date passed as the DATUMTO parameter.
                dbm.Criteria.Add(TzInvoiceFilter.fldDATE, TzSQLOperator.opLESS, valuationDate);
                dbm.Criteria.Add(TzInvoiceFrnFilter.fldACCOUNTFID, TzSQLOperator.soIN, paySubAccnts);
                dbm.Criteria.Add(TzInvoiceFilter.fldRECURRING, TzSQLOperator.opEQ, false);
                dbm.Criteria.BeginGroup();
                dbm.Criteria.Add(TzInvoiceFrnFilter.fldREMAININGAMOUNTFC, TzSQLOperator.opNE, 0);
                dbm.Criteria.GroupOperator(TzSQLGroupOperator.soOr);
                dbm.Criteria.Add(TzInvoiceFrnFilter.fldREMAININGAMOUNT, TzSQLOperator.opNE, 0);
                dbm.Criteria.EndGroup();
                dbm.Order.Add(TzInvoiceFilter.fldDATE);
                dbm.SetParam(TzFieldParam.fldDATUMTO,valuationDate);
                ret = dbm.dbSelect(out dtValuationInvoices);
                if (ret != TzCommandError.cmderrOK) return ret;
            }

            dtValuationInvoices.TableName = "ValuationInvoices";
            // The valuation balance columns are renamed to balance and balanceFC so invoice rows
            // use the same column names as account rows.
            dtValuationInvoices.Columns["valuationBalance"].ColumnName = "balance";
            dtValuationInvoices.Columns["valuationBalanceFC"].ColumnName = "balanceFC";
            dtValuationInvoices.Columns.Add("difference", typeof(decimal));
            dtValuationInvoices.Columns.Add("calBalance", typeof(decimal));
            dtValuationInvoices.Columns.Add("currencyAccountFID", typeof(int));
            dtValuationInvoices.Columns.Add("currencyAccountCode", typeof(string));

            for (int i = 0; i < dtValuationInvoices.Rows.Count; i++)
            {
                DataRow dr = dtValuationInvoices.Rows[i];

                // Payment accounts are never removed in the first pass, so each invoice finds its
                // account row, and with it the rate that may have been replaced by a daily rate.
                DataRow[] rows = dtValuationAccount.Select("accountID = " + (int)dr["accountFID"]);
                dr["calBalance"] = TzFormat.CalcAmount((decimal)dr["balanceFC"], (decimal)rows[0]["currencyRate"], (decimal)rows[0]["currencyUnit"], TZ_CI.isKCSwissRounded);

                // exclude Accounts with no valuation
                if (Decimal.Round(((decimal)dr["balance"] - (decimal)dr["calBalance"]), 2) == 0)
                {
                    dtValuationInvoices.Rows.RemoveAt(i);
                    i--;
                }
            }

            // Cost-center shares are computed only for the invoices that survived the filter, and
            // added as a serialized column.
            ret = FillCCDetails(dbm, dtValuationInvoices);
            if (ret != TzCommandError.cmderrOK) return ret;
            #endregion
            #region recalc Account Difference + 0-Balance
            // Payment accounts now get their difference per invoice rather than per account; the
            // account row's own difference from the first pass is left unchanged.
            for (int i = 0; i < dtValuationAccount.Rows.Count; i++)
            {
                DataRow dr = dtValuationAccount.Rows[i];

                if ((bool)dr["isPaymentAccount"])
                {
                    DataRow[] rows = dtValuationInvoices.Select("accountFID = " + (int)dr["accountID"]);
                    foreach (DataRow row in rows)
                    {
                        // Uses the owning account's type for the sign, matching the rule applied
                        // to accounts, so profit and loss routing is consistent for both tables.
                        decimal diff = (TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceAsset ||
                                       (TzAccountTypeEnum)dr["accTypeFID"] == TzAccountTypeEnum.accBalanceIncome
                                       ? (decimal)row["calBalance"] - (decimal)row["balance"]
                                       : (decimal)row["balance"] - (decimal)row["calBalance"];
                        row["difference"] = diff;

                        if (diff >= decimal.Zero)
                        {
                            row["currencyAccountFID"] = dr["profitCurrencyAccountFID"];
                            row["currencyAccountCode"] = dr["profitCurrencyAccountCode"];
                        }
                        else
                        {
                            row["currencyAccountFID"] = dr["lossCurrencyAccountFID"];
                            row["currencyAccountCode"] = dr["lossCurrencyAccountCode"];
                        }
                    }

                    // exclude Accounts with no valuation
                    if (rows.Length == 0)
                    {
                        dtValuationAccount.Rows.RemoveAt(i);
                        i--;
                    }
                }
            }
            #endregion

            return TzCommandError.cmderrOK;
        }

        /// <summary>
        /// Adds a costCenterRates column holding, per invoice, the serialized share of each cost
        /// center in the invoice's postings. It reads postings of the given dimension and context
        /// with a non-zero amount whose transaction is one of the invoices, and groups them by
        /// invoice ID. Each share is the posting amount divided by that invoice's posting total:
        /// postings of 300 and 100 give 0.75 and 0.25. Invoices without postings get an empty
        /// string. It sets Table, SelFlt, FrnFlt and criteria on the shared manager passed in by
        /// the caller.
        /// </summary>
        private static TzCommandError FillCCDetails(TzDBManager dbm, DataTable dtValuationInvoices)
        {
            var idsList = TableColumnToArray(dtValuationInvoices, TzInvoiceFilter.fldINVOICEID);

            dbm.Table = TzTable.tblPOSTING;
            dbm.SelFlt = dbm.SelFlt.Empty |
                         TzPostingFilter.fldINVOICEFID |
                         TzPostingFilter.fldCOSTCENTERFID |
                         TzPostingFilter.fldAMOUNT;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                         TzPostingFrnFilter.fldCOSTCENTERCODE;
            dbm.Criteria.Add(TzPostingFilter.fldTRANSACTIONFID, TzSQLOperator.soIN, idsList);
            dbm.Criteria.Add(TzPostingFrnFilter.fldCOSTCENTERDIMFID, TzSQLOperator.opEQ, 3); //Must be 'Costcenter'-Dimension
            dbm.Criteria.Add(TzPostingFilter.fldINVOICECONTEXT, TzSQLOperator.opEQ, 8);
            dbm.Criteria.Add(TzPostingFilter.fldAMOUNT, TzSQLOperator.opNE, 0);
            TzDataTable dtPostings;
            // The query is run through dbSelectSplit with the invoice ID list passed alongside it.
            var ret = dbm.dbSelectSplit(out dtPostings, idsList, false);
            if (ret != TzCommandError.cmderrOK) return ret;

            // Groups posting rows by invoice ID so each invoice's postings can be totalled in one
            // lookup.
            var dict = new Dictionary<Guid, List<TzDataRow>>();
            foreach (TzDataRow row in dtPostings.Rows)
            {
                List<TzDataRow> l;
                if (!dict.TryGetValue(row[TzPostingFilter.fldINVOICEFID].GuidValue, out l))
                {
                    l = new List<TzDataRow>();
                    dict[row[TzPostingFilter.fldINVOICEFID].GuidValue] = l;
                }

                l.Add(row);
            }

            dtValuationInvoices.Columns.Add("costCenterRates", typeof(string));
            foreach (DataRow row in dtValuationInvoices.Rows)
            {
                List<TzDataRow> l;
                if (dict.TryGetValue((Guid)row["invoiceID"], out l))
                {
                    List<CostCenterRate> ccRates = new List<CostCenterRate>();

                    // The sum of all posting amounts of the invoice is the base for each share, so
                    // the shares of one invoice add up to one.
                    decimal total = l.Sum(dr => dr[TzPostingFilter.fldAMOUNT].DecimalValue);
                    foreach (var invoicePosting in l)
                    {
                        decimal rate = invoicePosting[TzPostingFilter.fldAMOUNT].DecimalValue / total;

                        CostCenterRate ccRate = new CostCenterRate
                        {
                            CostCenterFID = invoicePosting[TzPostingFilter.fldCOSTCENTERFID].IntValue,
                            Rate = rate,
                            Code = invoicePosting[TzPostingFrnFilter.fldCOSTCENTERCODE].StringTrimValue
                        };

                        ccRates.Add(ccRate);
                    }

                    // The list of rates is stored as a serialized string so it fits in a single
                    // DataTable cell.
                    row["costCenterRates"] = ObbenixObjectSerializer.Instance.Serialize(ccRates);
                }
                else
                {
                    row["costCenterRates"] = string.Empty;
                }

            }

            return TzCommandError.cmderrOK;
        }
        
        // GetValuationData: nach JalraRex/OnAT.Valuation.cs verschoben (im Build)

        // RecalculateCOABalances: nach OnAT.Recalculate.cs verschoben (im Build)

        // bllGetWrongValuationPostings: nach JalraRex/OnAT.WrongPostings.cs verschoben (im Build)
    }
}
