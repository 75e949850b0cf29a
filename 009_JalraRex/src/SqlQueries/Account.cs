/*
 * Builds and runs one SQL query that returns Account rows with two computed balances over a date
 * range: balance from base amounts and balanceFC from foreign-currency amounts. The command text
 * is built in pieces. Optional confirmation filters are appended inside each correlated subquery
 * before it is closed, and an optional account-id filter is appended after FROM Account. The dates
 * and the sign flag are bound as parameters, and the result is filled into a table named Balance.
 */
using System;
using System.Data;

using IxtaVik;
namespace JalraRex
{
    namespace SqlQueries
    {
            class Account
            {
                internal static TzCommandError SelectAccountsBalanceByDate(TzNetClient TZ_CI, ref DataTable dt, DateTime dateFrom, DateTime dateUntil, bool boolApplyAccType, bool boolIsConfirmed, string strAccountID, int costCenterFID)
                {
                    TzDBManager dbMan = new TzDBManager(TZ_CI);

                    // Each posting that touches the account adds (isDebit*2 - 1) times its amount,
                    // so a debit (isDebit 1) counts +1 and a credit (isDebit 0) counts -1. When
                    // the account is only the posting's VAT account, vatAmount is used instead.
                    // With @applyType set, accounts of accTypeFID 2 or 3 are negated, so a net
                    // debit of 100 becomes -100. IsNull turns an account with no matching postings
                    // into 0.
                    dbMan.CommandText = "SELECT Account.*,	" +
                                        "IsNull((SELECT SUM (CASE " +
                                                                    " WHEN accountFID    = Acc.accountID AND vatAccountFID     = Acc.accountID THEN (isDebit*2 - 1)*amount " +
                                                                    " WHEN accountFID    = Acc.accountID AND NOT(vatAccountFID = Acc.accountID) THEN (isDebit*2 - 1)*amount " +
                                                                    " WHEN vatAccountFID = Acc.accountID AND NOT(accountFID    = Acc.accountID) THEN (isDebit*2 - 1)*vatAmount " +
                                                            "END)* (CASE " +
                                                                        "WHEN Account.accTypeFID = 2 AND @applyType = 1  THEN -1  " +
                                                                        "WHEN Account.accTypeFID = 3 AND @applyType = 1  THEN -1 " +
                                                                        "ELSE 1 END)" +
                                                        "FROM Posting " +
                                                        "JOIN Account AS Acc ON Acc.accountID = Account.accountID " +
                                                        "JOIN [Transaction] ON [Transaction].transactionID = Posting.transactionFID " +
                                                        "WHERE [Transaction].docDate >= @dateFrom AND [Transaction].docDate < @dateUntil AND [Transaction].isDeleted = 0 AND (Posting.accountFID = Account.accountID OR  Posting.vatAccountFID = Account.accountID)" +
                                                            (costCenterFID == -1 ? string.Format(" AND postingTypeFID != {0} ", (int) TzPostingType.independentCosts) : string.Format(" AND Posting.costCenterFID = {0} ", costCenterFID));
                    // This is appended before the subquery is closed in the next step, so the
                    // condition lands inside the balance subquery's WHERE.
                    if (boolIsConfirmed)
                    {
                        dbMan.CommandText += " AND [Transaction].isConfirmed = 1 ";
                    }
                    // balanceFC is 0 when the account's currency equals the default currency of
                    // the client whose chart of accounts holds the account, taken from the first
                    // coaTreeView entry found. Otherwise it is the same signed sum over fcAmount
                    // and vatFcAmount.
                    dbMan.CommandText +=" ),0) AS balance, " +
                    @"
			(CASE 
		     WHEN Account.currencyFID = ( SELECT isDefault.defCurrencyFID
						  FROM isDefault
						  WHERE isDefault.clientFID = (SELECT clientFID 
										FROM COA
										WHERE coaID IN 
										(SELECT TOP 1 coaTreeView.coaFID 
										FROM COATreeview 
										WHERE accountFID = Account.accountID)))	
		     THEN 0 
		     ELSE   IsNull((SELECT     SUM(CASE 
							WHEN accountFID = Acc.accountID AND vatAccountFID = Acc.accountID THEN (isDebit * 2 - 1) * fcAmount 
							WHEN accountFID = Acc.accountID AND NOT (vatAccountFID = Acc.accountID) THEN (isDebit * 2 - 1)* fcAmount 
							WHEN vatAccountFID = Acc.accountID AND NOT (accountFID = Acc.accountID) THEN (isDebit * 2 - 1) * vatFcAmount 
						END)  * (CASE 
								WHEN Account.accTypeFID = 2  AND @applyType = 1  THEN - 1 
								WHEN Account.accTypeFID = 3  AND @applyType = 1  THEN - 1 
								ELSE 1 END)
                              FROM  Posting 
							  JOIN Account AS Acc ON Acc.accountID = Account.accountID 
							  JOIN [Transaction] ON [Transaction].transactionID = Posting.transactionFID
                              WHERE  [Transaction].docDate >= @dateFrom AND [Transaction].docDate < @dateUntil AND [Transaction].isDeleted = 0
									AND   (Posting.accountFID = Account.accountID OR Posting.vatAccountFID = Account.accountID) " +
                                    (costCenterFID == -1 ? string.Format(" AND postingTypeFID != {0} ", (int)TzPostingType.independentCosts) : string.Format(" AND Posting.costCenterFID = {0} ", costCenterFID));
                        // The same confirmation filter is added for the foreign-currency subquery,
                        // and it must come before the closing text below.
                        if (boolIsConfirmed)
                        {
                            dbMan.CommandText += "AND [Transaction].isConfirmed = 1 ";
                        }
                        dbMan.CommandText += " ),0) END)" +
                                            "AS balanceFC " +
                                    " FROM Account";

                    // A null strAccountID also passes this test, and Sanitize turns it into -1. An
                    // empty string leaves the query without a WHERE, so all accounts are returned.
                    if (strAccountID != string.Empty)
                    {
                        dbMan.CommandText += " WHERE accountID IN ( " + IdList.Sanitize(strAccountID) + " )";
                    }

                    dbMan.CommandText += " ORDER BY Account.accountID/*, [Transaction].docDate, [Transaction].docNum*/";
                    dbMan.CommandParameters.AddWithValue("@dateFrom", dateFrom);
                    dbMan.CommandParameters.AddWithValue("@dateUntil", dateUntil);
                    dbMan.CommandParameters.AddWithValue("@applyType", boolApplyAccType);

                    return dbMan.dbFill("Balance", out dt);
                }
            }
    }
}
