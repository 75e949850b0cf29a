/*
 * Two lookups against transactions and postings. One returns the earliest and latest document date
 * booked in a fiscal year. The other tells, for a list of accounts, which ones have no posting in
 * a non-deleted transaction, optionally only within given fiscal years, and reports a single
 * account's result through a ref flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using IxtaVik;
namespace JalraRex
{
    namespace SqlQueries
    {
        class TransactionCommon
        {
            internal class Transaction
            {

                /// <summary>
                /// MIN and MAX without GROUP BY yield one row, so a fiscal year with no
                /// transactions gives a Range row whose dateFrom and dateUntil are both NULL.
                /// </summary>
                internal static TzCommandError dbSelectExistingDateRange(TzNetClient TZ_CI, ref DataTable dt, int intFiscalYearFID)
                {
                    TzDBManager DBMan = new TzDBManager((IDBInfo)TZ_CI);
                    DBMan.CommandText = "SELECT /*IsNull(*/MIN(docDate)/*,(SELECT docdateFrom " +
                                                                        "FROM FiscalYear " +
                                                                        "WHERE fiscalYearID = @fiscalYearFID)) */ AS dateFrom," +
                                                                  "/*IsNull(*/MAX(docDate)/*,( SELECT docdateUntil " +
                                                                        "FROM FiscalYear " +
                                                                        "WHERE fiscalYearID = @fiscalYearFID))*/  AS dateUntil " +
                                                "FROM [Transaction] " +
                                            "WHERE fiscalYearFID = @fiscalYearFID";
                    DBMan.CommandParameters.AddWithValue("@fiscalYearFID", intFiscalYearFID);
                    return DBMan.dbFill("Range", out dt);
                }
            }

            internal class Posting
            {
                internal static TzCommandError dbIsAccountsUsedInPostings(TzNetClient TZ_CI, ref DataTable dtAccounts, ref bool boolState ,System.Collections.IList accountList, string strFiscalYearFID)
                {
                    StringBuilder accountsIn = new StringBuilder();
                    for (int i = 0; i < accountList.Count; i++)
                    {
                        if (i > 0)
                        {
                            accountsIn.Append(",");
                        }
                        accountsIn.Append(accountList[i].ToString());
                    }
                    string sRetVal = accountsIn.ToString();
                    // An empty account list ends here with NoError, and dtAccounts and boolState
                    // keep whatever the caller passed in.
                    if (sRetVal.Length == 0)
                    {
                        return TzCommandError.NoError;
                    }

                    TzDBManager DBMan = new TzDBManager(TZ_CI);
                    // The fiscal-year condition is spliced in by Replace before string.Format
                    // runs, so {0} exists only when strFiscalYearFID is not empty; otherwise the
                    // first Format argument is ignored. A null strFiscalYearFID does not equal
                    // string.Empty, so it takes the filter path and Sanitize turns it into -1.
                    string StrFiscalYearFIDWhere = (strFiscalYearFID == string.Empty) ? string.Empty : " AND [Transaction].fiscalYearFID IN ({0}) ";

                    // isEmpty is 1 when no posting of a non-deleted transaction uses the account
                    // as its account or its VAT account, and 0 otherwise.
                    string strCommandText = @"
                SELECT accountID, CAST (CASE WHEN EXISTS(SELECT * 
									FROM Posting 
									LEFT JOIN [Transaction] ON transactionFID = transactionID
									WHERE [Transaction].isDeleted = 0 AND (Posting.accountFID = accountID OR Posting.vatAccountFID = accountID) __PLACEHOLDER__ )
						THEN 0 ELSE 1 END AS BIT) as isEmpty
                FROM Account
                WHERE accountID IN ({1})".Replace("__PLACEHOLDER__", StrFiscalYearFIDWhere);

                    DBMan.CommandText = string.Format(strCommandText, strFiscalYearFID == string.Empty ? string.Empty : IdList.Sanitize(strFiscalYearFID), IdList.Sanitize(sRetVal));
                    TzCommandError commandError = DBMan.dbFill("Account", out dtAccounts);
                    if( commandError != TzCommandError.NoError)
                    {
                        return commandError;
                    }

                    // boolState is set only when exactly one account row comes back, and a single
                    // used account has isEmpty 0, so boolState becomes true. With several rows the
                    // flag stays as it was, and callers read isEmpty per row from dtAccounts.
                    if (dtAccounts.Rows.Count == 1)
                    {
                        boolState = !Convert.ToBoolean(dtAccounts.Rows[0]["isEmpty"]);
                    }
                    return commandError;
                }
            }
        }
    }
}
