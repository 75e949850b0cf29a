/*
 * Maintains and reads carried-forward result amounts on Balance rows per fiscal year. The first
 * dbUpdateResultBalance adds or subtracts rounded amounts on the result account's Balance rows
 * from the year after the given one (or from the given one) onward; the TzResultItem overload
 * adds, starting after the given year. dbSelectResultDebitCreditAmount sums debit and credit over
 * accounts of types 1 and 2 for the given or preceding fiscal year, folding each starting balance
 * into one side by its sign. Each method resets the caller's TzDBManager before building its
 * command, so one manager can serve them in sequence.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	class ResultBalance : SQLTransaction
	{
        /// <summary>
        /// Update the result Balance lines(fiscalYearFID+1)
        /// </summary>
        internal static TzCommandError dbUpdateResultBalance(TzDBManager dbm, decimal resultAmountDebit, decimal resultAmountCredit,
                                                            int fiscalYearFID, bool boolIncreaseOrDecrease, bool fromCurrentYear)
        {
            // The manager comes from the caller and may still hold an earlier command, so it is
            // reset before new text and parameters are set.
            dbm.Reset();

            // The credit input, rounded to two places, is what goes into @amountDebit, and the
            // debit input goes into @amountCredit. Decimal.Round rounds midpoints to even, so
            // 10.005 becomes 10.00 and 10.015 becomes 10.02.
            decimal resultDebitAmount = Decimal.Round(resultAmountCredit, 2);
            decimal resultCreditAmount = Decimal.Round(resultAmountDebit, 2);
            // The sign is spliced into the SQL text: true adds the amounts to both columns, false
            // subtracts them.
            string increaseOrDecrease = "-";
            if (boolIncreaseOrDecrease)
                increaseOrDecrease = "+";


            // The account is the resultAccountFID of the client's fiscal year with the earliest
            // dateFrom after the given year's, or at it when fromCurrentYear is set. Given years
            // A, B and C in order and year A without fromCurrentYear, B's result account is used
            // and its Balance rows in B and C are changed.
            dbm.CommandText = @"UPDATE Balance SET resultCFDebitAmount = resultCFDebitAmount " + increaseOrDecrease + "@amountDebit, resultCFCreditAmount = resultCFCreditAmount " + increaseOrDecrease + @" @amountCredit
                                WHERE Balance.accountFID = (SELECT resultAccountFID
							                                FROM FiscalYear
							                                WHERE clientFID = (SELECT clientFID 
								                                                   FROM FiscalYear 
								                                                   WHERE fiscalYearID = @fiscalYearID)
										                                                AND dateFrom = (SELECT MIN(dateFrom)
											                                                FROM FiscalYear
											                                                WHERE dateFrom >" + (fromCurrentYear ? "=" : string.Empty) + @" (SELECT dateFrom 
																															                              FROM FiscalYear 
																															                              WHERE fiscalYearID = @fiscalYearID)
                                                                                                                                    AND clientFID = (SELECT clientFID 
																									                                                     FROM FiscalYear 
																									                                                     WHERE fiscalYearID = @fiscalYearID))
							                                 )
		                            AND fiscalYearFID IN (SELECT fiscalYearID
							                              FROM FiscalYear
							                              WHERE dateFrom >" + (fromCurrentYear ? "=" : string.Empty) + @"	(SELECT dateFrom 
																															                            FROM FiscalYear 
																															                            WHERE fiscalYearID = @fiscalYearID))";

            dbm.CommandParameters.AddWithValue("@amountDebit", SqlDbType.Float).Value = resultDebitAmount;
            dbm.CommandParameters.AddWithValue("@amountCredit", SqlDbType.Float).Value = resultCreditAmount;
            dbm.CommandParameters.AddWithValue("@fiscalYearID", SqlDbType.Int).Value = fiscalYearFID;

            // Returns whatever dbExec reports; no row count is checked.
            return dbm.dbExec();
        }

        /// <summary>
        /// Update the result Balance lines(fiscalYearFID+1)
        /// </summary>
        internal static TzCommandError dbUpdateResultBalance(TzDBManager dbm, TzResultItem item)
        {
            // Always adds, and starts with the year after item.FiscalYearFID.
            return dbUpdateResultBalance(dbm, item.AmountDebit, item.AmountCredit, item.FiscalYearFID, true, false);
        }

        /// <summary>
        /// Select current debitCredit amount
        /// </summary>
        internal static TzCommandError dbSelectResultDebitCreditAmount(TzDBManager dbm, int fiscalYearFID, bool forPrevYear,
                                                                        out decimal debitAmount, out decimal creditAmount)
        {
            dbm.Reset();
            // The outputs start at zero, so an error return or an empty result leaves both at 0.
            debitAmount = new decimal();
            creditAmount = new decimal();

            // For type 1 a non-negative starting balance goes to debit and a negative one to
            // credit as its absolute value; type 2 is the reverse. For example, a type 1 row with
            // startingBalance -50, amountDebit 100 and amountCredit 20 adds 100 to debit and 70 to
            // credit.
            dbm.CommandText = @"SELECT SUM(amountDebit +	CASE accTypeFID
							                                WHEN 1 THEN 
									                                CASE 
										                                WHEN startingBalance >= 0 THEN startingBalance 
										                                ELSE 0 END
                                				
							                                WHEN 2 THEN 
									                                CASE 
										                                WHEN startingBalance < 0 THEN -startingBalance 
										                                ELSE 0 END
						                                END/* + resultCFDebitAmount*/)  AS debitAmount,
	                                   SUM(amountCredit+ CASE accTypeFID
							                                WHEN 1 THEN 
									                                CASE 
										                                WHEN startingBalance < 0 THEN -startingBalance 
										                                ELSE 0 END
                                				
							                                WHEN 2 THEN 
									                                CASE 
										                                WHEN startingBalance >= 0 THEN startingBalance 
										                                ELSE 0 END
						                                END/* + resultCFCreditAmount*/)   AS creditAmount


                                FROM Balance 
                                LEFT JOIN Account ON accountID = accountFID
                                WHERE accTypeFID IN (1, 2) AND fiscalYearFID = ";

            // The previous year is the client's fiscal year with the latest dateFrom before the
            // given one; when there is none the subquery is NULL, no Balance row matches and both
            // sums come back NULL.
            if (forPrevYear)
            {
                dbm.CommandText += @"  ( SELECT fiscalYearID
                                        FROM FiscalYear
                                        WHERE clientFID =	(SELECT clientFID 
									                                        FROM FiscalYear 
									                                        WHERE fiscalYearID = @fiscalYearID)
	                                        AND dateFrom = (SELECT MAX(dateFrom)
	                                        FROM FiscalYear
	                                        WHERE dateFrom <	(SELECT dateFrom 
										                                        FROM FiscalYear 
										                                        WHERE fiscalYearID = @fiscalYearID)
										                                        AND clientFID =	(SELECT clientFID 
															                                        FROM FiscalYear 
															                                        WHERE fiscalYearID = @fiscalYearID)))";
            }
            else
                dbm.CommandText += @"@fiscalYearID";


            dbm.CommandParameters.AddWithValue("@fiscalYearID", SqlDbType.Int).Value = fiscalYearFID;

            // An error from dbFill is returned as is, with both outputs still 0.
            TzCommandError err = dbm.dbFill("Balance", out System.Data.DataTable dtBalance);
            if (err != TzCommandError.NoError)
                return err;

            if (dtBalance != null && dtBalance.Rows.Count > 0)
            {
                // SUM over no rows gives DBNull, which is read as 0 here.
                debitAmount = Convert.IsDBNull(dtBalance.Rows[0]["debitAmount"]) ? 0 : (decimal)dtBalance.Rows[0]["debitAmount"];
                creditAmount = Convert.IsDBNull(dtBalance.Rows[0]["creditAmount"]) ? 0 : (decimal)dtBalance.Rows[0]["creditAmount"];
            }

            return TzCommandError.NoError;
        }
    }
}
