/*
 * Computes carried-forward balances per party and currency up to a cutoff date, in both base and
 * foreign-currency amounts. An inner query yields one row per Paymethod of the requested person
 * role that passes the caller's criteria. Each row adds its invoice totals to a signed sum of its
 * postings. The outer query groups these rows by party and currency and joins Currency for the ISO
 * code, and the result is filled into a table named Party.
 */
using System;
using System.Data;

using IxtaVik;
namespace JalraRex
{
    namespace SqlQueries
    {
        class Party
        {
            /// <summary>
            /// partyListCriteria is placed after WHERE as written and joined with AND to the
            /// person-role test, so it must be a complete SQL condition over Paymethod, Party or
            /// Account columns. Only records dated before dateUntil count, so that day itself is
            /// excluded.
            /// </summary>
            internal static TzCommandError GetPartyCurrencyBalanceCF(IDBInfo dbInfo, TzPersonRole personRole, DateTime dateUntil, string partyListCriteria, ref DataTable dtParty)
            {
                TzDBManager dbMan = new TzDBManager(dbInfo);
                // Invoices count at their total when not deleted, whatever their confirmation
                // state. Postings count only from confirmed, non-deleted transactions, and never
                // when the posting's transaction is the invoice itself. Postings are signed by
                // (isDebit*2 - 1) and then scaled by (5 - 2*@personRole): a personRole of 2 gives
                // +1 and 3 gives -1, so the posting sum is added for one role and subtracted for
                // the other. Because the WHERE tests Invoice and Transaction columns, postings
                // without a matching invoice or transaction drop out despite the LEFT JOINs.
                dbMan.CommandText = @"SELECT partyFID,  currencyFID, SUM(balanceCF) as balanceCF, SUM(balanceCFFC) as balanceCFFC, isoCode
                                FROM 
                                (SELECT Paymethod.partyFID, Account.currencyFID,
                                (IsNull((SELECT SUM(Invoice.totalAmount) 
		                                 FROM Invoice 
                                         WHERE Invoice.partyFID = Paymethod.partyFID AND invoiceDate < @dateUntil
                                                AND Invoice.personRoleFID = @personRole AND Invoice.isDeleted = 0
												AND Invoice.paymethodFID = Paymethod.paymethodID),0) + (5 - 2 * @personRole)*

                                IsNull((SELECT SUM( Posting.amount*(Posting.isDebit * 2 -1)) 
		                                 FROM Posting
                                         LEFT JOIN Invoice ON Posting.invoiceFID = Invoice.invoiceID
                                         LEFT JOIN [Transaction] ON Posting.transactionFID = [Transaction].transactionID
                                         WHERE Invoice.partyFID = Paymethod.partyFID AND Invoice.personRoleFID = @personRole 
																			AND Invoice.paymethodFID = Paymethod.paymethodID
				                                AND NOT(Posting.transactionFID = Posting.invoiceFID) 
                                              AND  [Transaction].isConfirmed = 1 AND [Transaction].isDeleted = 0 AND [Transaction].docDate < @dateUntil" +
                                                string.Format(" AND postingTypeFID != {0} ", (int)TzPostingType.independentCosts) +
                                        @"            AND Posting.postingTypeFID NOT IN (4,5,7)),0) ) as balanceCF,

                                (IsNull((SELECT SUM(Invoice.totalAmountFC) 
		                                 FROM Invoice 
                                         WHERE Invoice.partyFID = Paymethod.partyFID AND invoiceDate < @dateUntil
                                                AND Invoice.personRoleFID = @personRole AND Invoice.isDeleted = 0
												AND Invoice.paymethodFID = Paymethod.paymethodID),0) + (5 - 2 * @personRole)*

                                IsNull((SELECT SUM(Posting.fcAmount*(Posting.isDebit * 2 -1)) 
		                                 FROM Posting
                                         LEFT JOIN Invoice ON Posting.invoiceFID = Invoice.invoiceID
                                         LEFT JOIN [Transaction] ON Posting.transactionFID = [Transaction].transactionID
                                         WHERE Invoice.partyFID = Paymethod.partyFID AND Invoice.personRoleFID = @personRole
																				AND Invoice.paymethodFID = Paymethod.paymethodID
				                                AND NOT(Posting.transactionFID = Posting.invoiceFID) 
                                              AND  [Transaction].isConfirmed = 1 AND [Transaction].isDeleted = 0 AND [Transaction].docDate < @dateUntil" +
                                                string.Format(" AND postingTypeFID != {0} ", (int)TzPostingType.independentCosts) +
                                        @"AND Posting.postingTypeFID NOT IN (4,5,7)),0) ) as balanceCFFC
                                FROM Paymethod
                                LEFT JOIN Party ON Paymethod.partyFID = Party.partyID
                                LEFT JOIN Account ON Paymethod.accountFID = Account.accountID
                                WHERE " + partyListCriteria + @" AND Paymethod.personRole = @personRole) AS PartyBalanceCF
                                LEFT JOIN Currency ON currencyFID = Currency.currencyID
                                GROUP BY partyFID, currencyFID, isoCode ";
                dbMan.CommandParameters.AddWithValue("@personRole", personRole);
                dbMan.CommandParameters.AddWithValue("@dateUntil", dateUntil);
                return dbMan.dbFill("Party", out dtParty);
            }
        }
    }
}
