/*
 * Keeps per-account rows in the Balance table up to date and reads account balances back out of
 * that table and out of postings. The two update methods raise or lower an amount, or a posting
 * count, on the debit or the credit side for one account across a list of fiscal years. Both write
 * that list into the SQL text only after IdList.Sanitize has reduced it to whole numbers.
 * CalculateBalance walks a table of counter-detail rows and sums the balance of each
 * chart-of-accounts tree item they point to, adding or subtracting by each row's state. The
 * remaining queries total balances for an account list in one fiscal year, or group confirmed
 * postings by account and month.
 */
using System;
using System.Linq;
using System.Data;

using IxtaVik;


namespace JalraRex
{
    namespace SqlQueries
    {
        class Balance
        {
            internal static TzCommandError dbUpdateBalance(TzNetClient TZ_CI, string strFiscalYearFIDList, int intAccountFID, decimal decAmount, decimal decAmountFC, bool boolDebitCredit, bool boolIncreaseOrDecrease)
            {
                TzDBManager dbMan = new TzDBManager(TZ_CI);
                // Decimal.Round with two places rounds a midpoint to the even digit, so 2.345
                // becomes 2.34 and 2.355 becomes 2.36; the stored totals move by the rounded
                // value, not the value passed in.
                decAmount = Decimal.Round(decAmount, 2);
                decAmountFC = Decimal.Round(decAmountFC, 2);
                dbMan.CommandText = " UPDATE Balance SET ";
                string sCalc = "-";
                if (boolIncreaseOrDecrease)
                {
                    sCalc = "+";
                }

                // queries to increase/decrease account balance
                if (boolDebitCredit)
                {
                    dbMan.CommandText += "amountDebit = amountDebit" + sCalc + " @amountDebit, amountDebitFC = amountDebitFC " + sCalc + " @amountDebitFC ";
                }
                else
                {
                    dbMan.CommandText += "amountCredit = amountCredit" + sCalc + " @amountCredit, amountCreditFC = amountCreditFC " + sCalc + " @amountCreditFC ";
                }
            
                // The fiscal year list is sanitized before it goes into the IN clause: entries
                // that are not whole numbers are dropped, and a null or empty list becomes "-1".
                dbMan.CommandText += " WHERE (fiscalYearFID IN (" + IdList.Sanitize(strFiscalYearFIDList) + ")) AND (accountFID = @accountFID)";
                dbMan.CommandParameters.AddWithValue("@amountDebit", SqlDbType.Float).Value = decAmount;
                dbMan.CommandParameters.AddWithValue("@amountDebitFC", SqlDbType.Float).Value = decAmountFC;
                dbMan.CommandParameters.AddWithValue("@accountFID", intAccountFID);
                dbMan.CommandParameters.AddWithValue("@amountCredit", SqlDbType.Float).Value = decAmount;
                dbMan.CommandParameters.AddWithValue("@amountCreditFC", SqlDbType.Float).Value = decAmountFC;
                return dbMan.dbExec();
            }

            /// <summary>
            /// Moves the numDebit or numCredit posting counter of one account by exactly one in
            /// every listed fiscal year, with the two flags meaning the same as in dbUpdateBalance.
            /// For example, false and true give "UPDATE Balance SET numCredit = numCredit + 1
            /// WHERE ...".
            /// </summary>
            internal static TzCommandError dbUpdateNumberOfPostings(TzNetClient TZ_CI, string strFiscalYearFIDList, int intAccountFID, bool boolDebitCredit, bool boolIncreaseOrDecrease)
            {
                TzDBManager dbMan = new TzDBManager(TZ_CI);
                dbMan.CommandText = " UPDATE Balance SET ";
                if (boolDebitCredit)
                {
                    dbMan.CommandText += "numDebit = numDebit ";
                }
                else
                {
                    dbMan.CommandText += "numCredit = numCredit ";
                }

                if (boolIncreaseOrDecrease)
                {
                    dbMan.CommandText += "+ 1 ";
                }
                else
                {
                    dbMan.CommandText += "- 1 ";
                }

                dbMan.CommandText += " WHERE fiscalYearFID IN (" + IdList.Sanitize(strFiscalYearFIDList) + ") AND accountFID = @accountFID";

                dbMan.CommandParameters.AddWithValue("@accountFID", intAccountFID);

                return dbMan.dbExec();
            }

            /// <summary>
            /// Sums the balances of the tree items referenced by dtCounterDetail into decAmount and
            /// decFcAmount, which are reset to zero first. Each row needs a coaTreeViewFID and a
            /// bool state column; state true adds the item's amount and false subtracts it. The
            /// caller's table is changed, because Formula items append their own counter-detail
            /// rows to it.
            /// </summary>
            internal static IxtaVik.TzCommandError CalculateBalance(TzNetClient TZ_CI, ref decimal decAmount, ref decimal decFcAmount, System.Data.DataTable dtCounterDetail,int intFiscalYearFID)
            {
                /* ======================================================================
                 * Calculate real account amounts based on counter detail data
                 * ======================================================================*/
                IxtaVik.TzCommandError retVal = IxtaVik.TzCommandError.Error;
                decAmount = 0;
                decFcAmount = 0;

                // A single dbMan serves every query in the loop; Table, filters and criteria are
                // set again before each select.
                IxtaVik.TzDBManager dbMan = new IxtaVik.TzDBManager(TZ_CI as IxtaVik.IDBInfo);
                // iteration on items
                for (int i = 0; i < dtCounterDetail.Rows.Count; i++)
                {
                    // first select COATreeView
                    System.Data.DataTable dtCOATreeView = null;
                    // Rows.Count is read again on every pass of the loop, so rows appended by the
                    // Formula case below are visited in this same loop.
                    int coaTreeViewFID =(int) dtCounterDetail.Rows[i]["coaTreeViewFID"];
                    // With a coaTreeViewFID of -1 no tree item is queried; dtCOATreeView stays
                    // null and the row is skipped by the check below.
                    if (coaTreeViewFID != -1)
                    {
                        dbMan.Table = IxtaVik.TzTable.COATreeView;
                        dbMan.SelFlt = IxtaVik.TzCOATreeViewFilter.All;
                        dbMan.Criteria.Add(IxtaVik.TzCOATreeViewFilter.coaTreeViewID, IxtaVik.TzSQLOperator.Equal , coaTreeViewFID, true);
                        retVal = dbMan.dbSelect(out dtCOATreeView);
                        if (retVal != IxtaVik.TzCommandError.NoError)
                        {
                            return retVal;
                        }
                    }

                    if (dtCOATreeView == null)
                    {
                        continue;
                    }
                    // exam type of COATreeView
                    IxtaVik.TzTreeItemType enType = (TzTreeItemType) ((byte) dtCOATreeView.Rows[0]["type"]);
                    switch (enType)
                    {
                        // Remark items add nothing to either amount.
                        case IxtaVik.TzTreeItemType.Remark:
                            {
                                break;
                            }
                        // The three account kinds read the account's balance for intFiscalYearFID,
                        // which is passed through SetParam rather than as a criterion.
                        case IxtaVik.TzTreeItemType.Account:
                        case IxtaVik.TzTreeItemType.AccountAdvanced:
                        case IxtaVik.TzTreeItemType.AccountBridge:
                            {
                                System.Data.DataTable dtAccount = null;
                                // select account
                                dbMan.Table = IxtaVik.TzTable.Account;
                                dbMan.SelFlt = TzAccountFilter.Empty;
                                dbMan.FrnFlt = TzAccountFrnFilter.Empty | TzAccountFrnFilter.AccCatName | TzAccountFrnFilter.AccTypeName;

                                dbMan.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Equal, (int)dtCOATreeView.Rows[0]["accountFID"]);
                                dbMan.SetParam(TzFieldParam.CalBalanceFiscalYearFID, intFiscalYearFID);

                                retVal = dbMan.dbSelect(out dtAccount);
                                if (retVal != TzCommandError.NoError)
                                {
                                    return retVal;
                                }
                                // Anything other than exactly one account row ends the whole
                                // calculation with Error, leaving decAmount and decFcAmount at
                                // their partial sums.
                                if (dtAccount == null || dtAccount.Rows.Count != 1)
                                {
                                    return TzCommandError.Error;
                                }
                                // Example: two account rows with balances 300 and 120 and states
                                // true and false give 300 - 120 = 180.
                                if ((bool)dtCounterDetail.Rows[i]["state"])
                                {
                                    decAmount += (decimal)dtAccount.Rows[0]["balance"];
                                    decFcAmount += (decimal)dtAccount.Rows[0]["balanceFC"];
                                }
                                else
                                {
                                    decAmount -= (decimal)dtAccount.Rows[0]["balance"];
                                    decFcAmount -= (decimal)dtAccount.Rows[0]["balanceFC"];
                                }
                                break;
                            }
                        // Group items get a group total and a count from bllCalcBalanceOfGroup.
                        // When the count is positive, the result for the item's coaFID and
                        // accAreaFID is added that many times, so a total of 1000, a count of 2
                        // and a result of 150 give 1000 + 150 * 2 = 1300. Only decAmount is
                        // changed by this case.
                        case IxtaVik.TzTreeItemType.Group:
                            {
                                decimal decAmountGroup = 0;
                                decimal decFcAmountGroup = 0;
                                int i_cntRes = 0;

                                retVal =  TZ_CI.bllCalcBalanceOfGroup(ref decAmountGroup, ref decFcAmountGroup, ref i_cntRes, dtCOATreeView, intFiscalYearFID);
                                if (retVal != IxtaVik.TzCommandError.NoError)
                                {
                                    return retVal;
                                }
                                if (i_cntRes > 0)
                                {
                                    decimal dec_Ret = 0;
                                    retVal = TZ_CI.bllCalcBalanceOfResult(ref dec_Ret, ref decFcAmountGroup, (int)dtCOATreeView.Rows[0]["coaFID"], (int)dtCOATreeView.Rows[0]["accAreaFID"], intFiscalYearFID);
                                    if (retVal != IxtaVik.TzCommandError.NoError)
                                    {
                                        return retVal;
                                    }
                                    decAmountGroup += dec_Ret * i_cntRes;
                                }
                                // add or sub account group amount
                                if ((bool)dtCounterDetail.Rows[i]["state"])
                                {
                                    decAmount += decAmountGroup;
                                }
                                else
                                {
                                    decAmount -= decAmountGroup;
                                }
                                break;
                            }
                        // Formula items are not summed here. Their counter-detail rows, selected
                        // by counterID equal to the item's coaTreeViewID together with state and
                        // operator, are appended to dtCounterDetail, and the outer loop then
                        // handles each of them like any other row.
                        case IxtaVik.TzTreeItemType.Formula:
                            {
                                // select all cd items from the specified formula and retrieve operator to add or sub each account
                                dbMan.Table = IxtaVik.TzTable.CounterDetail;
                                dbMan.SelFlt = IxtaVik.TzCounterDetailFilter.All | TzCounterDetailFilter.State | TzCounterDetailFilter.Operator;
                                dbMan.Criteria.Add(TzCounterDetailFilter.counterID, TzSQLOperator.Equal, (int)dtCOATreeView.Rows[0]["coaTreeViewID"]);
                                System.Data.DataTable dtCounterDetailAdv = null;
                                retVal = dbMan.dbSelect(out dtCounterDetailAdv);
                                if (retVal != TzCommandError.NoError)
                                {
                                    return retVal;
                                }
                                for (int j = 0; j < dtCounterDetailAdv.Rows.Count; j++)
                                {
                                    System.Data.DataRow dataRow = (System.Data.DataRow)dtCounterDetailAdv.Rows[j];
                                    dtCounterDetail.ImportRow(dataRow);
                                }
                                break;
                            }
                        // Result items add or subtract the annual result for the item's coaFID and
                        // accAreaFID; the foreign-currency value from that call lands in dec_ret
                        // and is not added to decFcAmount.
                        case IxtaVik.TzTreeItemType.Result:
                            {
                                decimal dec_annualResult = 0;
                                decimal dec_ret = 0;
                                retVal = TZ_CI.bllCalcBalanceOfResult(ref dec_annualResult, ref dec_ret, (int)dtCOATreeView.Rows[0]["coaFID"], (int)dtCOATreeView.Rows[0]["accAreaFID"], intFiscalYearFID);
                                if (retVal != TzCommandError.NoError)
                                {
                                    return retVal;
                                }
                                // add or sub account group amount
                                if ((bool)dtCounterDetail.Rows[i]["state"])
                                {
                                    decAmount += dec_annualResult;
                                }
                                if (!(bool)dtCounterDetail.Rows[i]["state"])
                                {
                                    decAmount -= dec_annualResult;
                                }
                                break;
                            }
                        // Tree item types not listed above are ignored.
                        default:
                            break;
                    }
                }
                // retVal holds the status of the last query run. If no query ran, for example with
                // an empty table or only -1 ids, it is still the Error it started with, while both
                // amounts stay 0.
                return retVal;
            }
            /// <summary>
            /// Returns, for the accounts in strAccountList and one fiscal year, the sum of debit
            /// minus credit plus starting balance in both currencies. An empty list returns NoError
            /// with both amounts at 0 and runs no query.
            /// </summary>
            internal static TzCommandError CalculateBalanceByAccountListAndFiscalYearFID(TzNetClient TZ_CI, ref decimal decAmount, ref decimal decFcAmount, string strAccountList, int intFiscalYearFID)
            {
                decAmount= 0;
                decFcAmount = 0;

                if (strAccountList.Length == 0)
                {
                    return TzCommandError.NoError;
                }

                TzDBManager dbMan = new TzDBManager(TZ_CI);
                // Example: an account with debit 500, credit 200 and starting balance 100
                // contributes 400; all listed accounts are summed into one row.
                dbMan.CommandText = "SELECT SUM(amountDebit - amountCredit + startingBalance) AS amount, SUM(amountDebitFC - amountCreditFC + startingBalanceFC) AS amountFC FROM Balance LEFT JOIN Account ON Balance.accountFID = Account.accountID WHERE (accountFID IN ( ";
                dbMan.CommandText += IdList.Sanitize(strAccountList);
                dbMan.CommandText += ")) AND (fiscalYearFID = @fiscalYearFID)";

                System.Data.DataTable dtBalance = new System.Data.DataTable();

                dbMan.CommandParameters.AddWithValue("@fiscalYearFID", intFiscalYearFID);

                TzCommandError result = dbMan.dbFill("Balance", out dtBalance);

                if (result == TzCommandError.NoError)
                {
                    // An aggregate with no GROUP BY returns one row even when nothing matches, but
                    // its SUM is then NULL, so these checks keep the amounts at 0.
                    if (!System.Convert.IsDBNull(dtBalance.Rows[0]["amount"]))
                    {
                        decAmount = System.Convert.ToDecimal(dtBalance.Rows[0]["amount"]);
                    }
                    if (!System.Convert.IsDBNull(dtBalance.Rows[0]["amountFC"]))
                    {
                        decFcAmount = System.Convert.ToDecimal(dtBalance.Rows[0]["amountFC"]);
                    }
                }
                return result;
            }

            /// <summary>
            /// Behaves like the overload below with combineAmounts false, so results come per
            /// account, year and month.
            /// </summary>
            internal static TzCommandError dbGetMonthlyAccountBalances(TzNetClient TZ_CI, ref DataTable dt, string strAccountList, DateTime dateFrom, DateTime dateUntil)
            {
                return dbGetMonthlyAccountBalances(TZ_CI, ref dt, strAccountList, dateFrom, dateUntil,false);
            } 

            /// <summary>
            /// Returns per-account totals of confirmed, undeleted postings whose docDate lies
            /// between dateFrom and dateUntil, both ends included, and leaves out independent-cost
            /// postings. Each posting's amount counts on its own account, and its VAT amount counts
            /// on its VAT account. With combineAmounts false, rows are keyed by accountFID, year
            /// and month; with true, each account collapses to one row over the whole range.
            /// </summary>
            internal static TzCommandError dbGetMonthlyAccountBalances(TzNetClient TZ_CI, ref DataTable dt, string strAccountList, DateTime dateFrom, DateTime dateUntil , bool combineAmounts)
            {
                TzDBManager dbMan = new TzDBManager(TZ_CI);

                // An empty list becomes "-1" so that both IN clauses still receive a value.
                if (strAccountList == string.Empty)
                {
                    strAccountList = "-1";
                }
                strAccountList = IdList.Sanitize(strAccountList);
                // Signed amounts use 2*isDebit - 1, which is +1 for a debit and -1 for a credit;
                // the debit and credit columns multiply by isDebit and 1 - isDebit. Example: a
                // debit of 100 and a credit of 30 in one month give amount 70, debitAmount 100 and
                // creditAmount 30. The first part skips postings whose account is also their VAT
                // account, and the second part skips postings with a vatAccountFID of -1.
                dbMan.CommandText = @" SELECT SUM(amount) as amount, SUM(fcAmount) as fcAmount, 
                                        SUM(debitAmount) as debitAmount, SUM(creditAmount) as creditAmount,
                                        SUM(debitAmountFC) as debitAmountFC, SUM(creditAmountFC) as creditAmountFC," +
                                        (combineAmounts ? string.Empty : "[year], [month],") +
                                        @"accountFID FROM
	                                (
	                                SELECT SUM(amount * (2*isDebit - 1)) as amount, SUM(fcAmount * (2*isDebit - 1)) as fcAmount, 
                                           SUM(amount * isDebit) as debitAmount, SUM(amount * (1 - isDebit)) as creditAmount, 
                                           SUM(fcAmount * isDebit) as debitAmountFC, SUM(fcAmount * (1 - isDebit)) as creditAmountFC,            
                                            accountFID, YEAR(docDate) as [year], MONTH(docDate) as [month]
	                                FROM Posting
	                                LEFT JOIN [Transaction] on transactionFID = transactionID
	                                WHERE accountFID != vatAccountFID AND accountFID IN (" + strAccountList + ") AND docDate >= @dateFrom AND docDate <= @dateUntil AND isConfirmed = 1 AND isDeleted = 0" +
                                        string.Format(" AND postingTypeFID != {0} ", (int)TzPostingType.independentCosts) +
                                        @" GROUP BY accountFID,YEAR(docDate),  MONTH(docDate)
	                                UNION
	                                SELECT SUM(vatAmount * (2*isDebit - 1)) as amount, SUM(vatFcAmount * (2*isDebit - 1)) as fcAmount, 
                                    SUM(vatAmount * isDebit) as debitAmount, SUM(vatAmount * (1 - isDebit)) as creditAmount, 
                                    SUM(vatFcAmount * isDebit) as debitAmountFC, SUM(vatFcAmount * (1 - isDebit)) as creditAmountFC,            
                                    vatAccountFID, YEAR(docDate) as [year], MONTH(docDate) as [month]
	                                FROM Posting
	                                LEFT JOIN [Transaction] on transactionFID = transactionID
	                                WHERE  vatAccountFID != -1 AND vatAccountFID IN (" + strAccountList + ") AND docDate >= @dateFrom AND docDate <= @dateUntil AND isConfirmed = 1 AND isDeleted = 0" +
                                        string.Format(" AND postingTypeFID != {0} ", (int)TzPostingType.independentCosts) +
                                        @" GROUP BY vatAccountFID,YEAR(docDate),  MONTH(docDate)
	                                ) as AccountBalances
                                GROUP BY accountFID" + 
                                        (combineAmounts ? string.Empty : ",[year], [month]");

                // Only the date bounds are parameters; the sanitized account list and the posting
                // type number are written into the text.
                dbMan.CommandParameters.AddWithValue("@dateFrom", dateFrom);
                dbMan.CommandParameters.AddWithValue("@dateUntil", dateUntil);
                
                // dbFill places the rows in the caller's dt under the table name
                // "AccountBalances".
                return dbMan.dbFill("AccountBalances", out dt);

            }

        }
    }
}
