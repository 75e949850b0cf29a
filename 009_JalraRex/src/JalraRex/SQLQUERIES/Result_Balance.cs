/*
 * Adjusts and reads result-related balance amounts per fiscal year through a TzDBManager the
 * caller passes in and which each method resets before use. The update adds or subtracts amounts
 * rounded to cents on the carried-forward result columns of the client's result account, over
 * fiscal years starting after, or also at, the given year. The read sums debit and credit for
 * account types 1 and 2, folding in signed starting balances, for the given year or the one before
 * it.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex.SqlQueries
{
    class ResultBalance
    {



        /// <summary>
        /// The target account is resultAccountFID of the client's earliest fiscal year starting
        /// after the given year (at or after it when fromCurrentYear is true). Only Balance rows
        /// whose fiscal year starts in that same range change.
        /// </summary>
        internal static TzCommandError dbUpdateResultBalance(TzDBManager dbm, decimal resultAmountDebit, decimal resultAmountCredit, int fiscalYearFID, bool boolIncreaseOrDecrease, bool fromCurrentYear)
        {

            // The manager comes from the caller and may still hold an earlier command, so it is
            // reset before new text and parameters are set.
            dbm.Reset();

            // decimal.Round with two places rounds midpoints to even, so 1.005 becomes 1.00 and
            // 1.015 becomes 1.02.
            decimal resultCreditAmount = decimal.Round(resultAmountCredit,2);
            decimal resultDebitAmount = decimal.Round(resultAmountDebit,2);

            // The operator goes straight into the SQL text: true gives "+", which adds the
            // amounts, and false gives "-", which subtracts them.
            string operatorForCalculation = "-";
            if (boolIncreaseOrDecrease)
            {
                operatorForCalculation = "+";
            }

            // ==> Update resultAmount on Balance 
            dbm.CommandText = "UPDATE Balance SET resultCFDebitAmount = resultCFDebitAmount " + operatorForCalculation + "@amountDebit, resultCFCreditAmount = resultCFCreditAmount " + operatorForCalculation + " @amountCredit\r\n                                WHERE Balance.accountFID = (SELECT resultAccountFID\r\n\t\t\t\t\t\t\t                                FROM FiscalYear\r\n\t\t\t\t\t\t\t                                WHERE clientFID = (SELECT clientFID \r\n\t\t\t\t\t\t\t\t\t\t\t                                   FROM FiscalYear \r\n\t\t\t\t\t\t\t\t\t\t\t                                   WHERE fiscalYearID = @fiscalYearID)\r\n\t\t\t\t\t\t\t\t\t                                                AND dateFrom = (SELECT MIN(dateFrom)\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t                                                FROM FiscalYear\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t                                                WHERE dateFrom " + (fromCurrentYear ? ">=" : ">") + " (SELECT dateFrom \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                                              FROM FiscalYear \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                                              WHERE fiscalYearID = @fiscalYearID)\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                                                    AND clientFID = (SELECT clientFID \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                                                     FROM FiscalYear \r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                                                     WHERE fiscalYearID = @fiscalYearID))\r\n\t\t\t\t\t\t\t                                 )\r\n\t\t                            AND fiscalYearFID IN (SELECT fiscalYearID\r\n\t\t\t\t\t\t\t                              FROM FiscalYear\r\n\t\t\t\t\t\t\t                              WHERE dateFrom " + (fromCurrentYear ? ">=" : ">") + "\t(SELECT dateFrom \r\n\t\t\t\t\t\t\t\t\t\t\t\t                                                                            FROM FiscalYear \r\n\t\t\t\t\t\t\t\t\t\t\t\t                                                                            WHERE fiscalYearID = @fiscalYearID))";

            dbm.CommandParameters.AddWithValue("@amountDebit", SqlDbType.Float).Value = resultCreditAmount;
            dbm.CommandParameters.AddWithValue("@amountCredit", SqlDbType.Float).Value = resultDebitAmount;

            // The one @fiscalYearID parameter feeds every subquery that looks up the client and
            // start date of the given year.
            dbm.CommandParameters.AddWithValue("@fiscalYearID", SqlDbType.Int).Value = fiscalYearFID;

            // The result of dbExec is passed back unchanged to the caller.
            return dbm.dbExec();
        }



        /// <summary>
        /// Always adds the item's amounts and passes fromCurrentYear as false, so only fiscal years
        /// starting after the item's year are touched.
        /// </summary>
        internal static TzCommandError dbUpdateResultBalance(TzDBManager dbm, TzResultItem item)
        {
            return dbUpdateResultBalance(dbm, item.AmountDebit,item.AmountCredit,item.FiscalYearFID, true, false);
        }













        /// <summary>
        /// Sets debitAmount and creditAmount to the summed totals of the chosen year's type 1 and
        /// type 2 balances, or to zero when nothing is found.
        /// </summary>
        internal static TzCommandError dbSelectResultDebitCreditAmount(TzDBManager dbm, int fiscalYearFID, bool forPrevYear, out decimal debitAmount, out decimal creditAmount)
        {
            dbm.Reset();
            // The outputs are zeroed first, so an early error return still leaves both at zero.
            debitAmount = decimal.Zero;
            creditAmount = decimal.Zero;



            // For type 1 a positive starting balance adds to debit and a negative one adds,
            // negated, to credit; type 2 is the reverse. For example, type 1 with startingBalance
            // -50, amountDebit 10 and amountCredit 0 gives debit 10 and credit 50. The WHERE
            // clause keeps only types 1 and 2, so the CASE always matches.
            dbm.CommandText = "SELECT SUM(amountDebit +	CASE accTypeFID\r\n\t\t\t\t\t\t\t                                WHEN 1 THEN \r\n\t\t\t\t\t\t\t\t\t                                CASE \r\n\t\t\t\t\t\t\t\t\t\t                                WHEN startingBalance >= 0 THEN startingBalance \r\n\t\t\t\t\t\t\t\t\t\t                                ELSE 0 END\r\n                                \t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t                                WHEN 2 THEN \r\n\t\t\t\t\t\t\t\t\t                                CASE \r\n\t\t\t\t\t\t\t\t\t\t                                WHEN startingBalance < 0 THEN -startingBalance \r\n\t\t\t\t\t\t\t\t\t\t                                ELSE 0 END\r\n\t\t\t\t\t\t                                END)  AS debitAmount,\r\n\t                                   SUM(amountCredit+ CASE accTypeFID\r\n\t\t\t\t\t\t\t                                WHEN 1 THEN \r\n\t\t\t\t\t\t\t\t\t                                CASE \r\n\t\t\t\t\t\t\t\t\t\t                                WHEN startingBalance < 0 THEN -startingBalance \r\n\t\t\t\t\t\t\t\t\t\t                                ELSE 0 END\r\n                                \t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t                                WHEN 2 THEN \r\n\t\t\t\t\t\t\t\t\t                                CASE \r\n\t\t\t\t\t\t\t\t\t\t                                WHEN startingBalance >= 0 THEN startingBalance \r\n\t\t\t\t\t\t\t\t\t\t                                ELSE 0 END\r\n\t\t\t\t\t\t                                END)   AS creditAmount\r\n\r\n\r\n                                FROM Balance \r\n                                LEFT JOIN Account ON accountID = accountFID\r\n                                WHERE accTypeFID IN (1, 2) AND fiscalYearFID = ";
            // The previous year is the same client's year with the latest dateFrom before the
            // given year's. If there is none, the subquery is NULL, no rows match, and both SUMs
            // come back NULL.
            if (forPrevYear)
            {
                dbm.CommandText += "  ( SELECT fiscalYearID\r\n                                        FROM FiscalYear\r\n                                        WHERE clientFID =	(SELECT clientFID \r\n\t\t\t\t\t                                        FROM FiscalYear \r\n\t\t\t\t\t                                        WHERE fiscalYearID = @fiscalYearID)\r\n\t                                        AND dateFrom = (SELECT MAX(dateFrom)\r\n\t                                        FROM FiscalYear\r\n\t                                        WHERE dateFrom <	(SELECT dateFrom \r\n\t\t\t\t\t\t                                        FROM FiscalYear \r\n\t\t\t\t\t\t                                        WHERE fiscalYearID = @fiscalYearID)\r\n\t\t\t\t\t\t\t\t                                        AND clientFID =	(SELECT clientFID \r\n\t\t\t\t\t\t\t\t\t\t\t\t                                        FROM FiscalYear \r\n\t\t\t\t\t\t\t\t\t\t\t\t                                        WHERE fiscalYearID = @fiscalYearID)))";
            }
            else
            {
                // Without forPrevYear the given year is compared directly.
                dbm.CommandText += "@fiscalYearID";
            }
                


            // Both branches refer to @fiscalYearID, so it is bound after the text is complete.
            dbm.CommandParameters.AddWithValue("@fiscalYearID", SqlDbType.Int).Value = fiscalYearFID;

            DataTable dtResult;

            // A failed fill returns its error with the outputs still zero.
            TzCommandError error = dbm.dbFill("Balance", out dtResult);
            if (error != TzCommandError.NoError)
                return error;


            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                // An aggregate with no input rows still returns one row holding NULL, which maps
                // to zero here. The (decimal) cast unboxes and so needs the column to be decimal.
                debitAmount = Convert.IsDBNull(dtResult.Rows[0]["debitAmount"]) ? decimal.Zero : (decimal)dtResult.Rows[0]["debitAmount"];
                creditAmount = Convert.IsDBNull(dtResult.Rows[0]["creditAmount"]) ? decimal.Zero : (decimal)dtResult.Rows[0]["creditAmount"];
            }





            // Reaching this point means the fill succeeded, whether or not any balance rows
            // matched.
            return TzCommandError.NoError;
        }
    }
}
