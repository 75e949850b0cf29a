/*
 * Copies monthly budget amounts from a template budget into another budget with a single UPDATE
 * statement.
 */
using IxtaVik;
namespace JalraRex
{
    namespace SqlQueries
    {
        class BudgetPeriods
        {
            internal static TzCommandError UpdateAmountFromTemplate(TzNetClient TZ_CI, int intBudgetFID, int intTemplateFID, int dateDiff)
            {
                TzDBManager dbMan = new TzDBManager(TZ_CI);
                // Each period takes the template amount that has the same month, account and cost
                // center and whose year lies dateDiff years earlier. With dateDiff 1, a template
                // March row fills the March row one year later. Periods without a match keep their
                // own amount through IsNull.
                dbMan.CommandText = " UPDATE BudgetPeriod SET amount = " +
                                    @"IsNull((SELECT Template.amount
						FROM BudgetPeriod Template
						WHERE Template.budgetFID = @templateFID AND 
							 DatePart(month,Template.periodDate) = DatePart(month, BudgetPeriod.periodDate)
							 AND BudgetPeriod.accountFID = Template.accountFID
                             AND BudgetPeriod.costCenterFID = Template.costCenterFID
							 AND DateDiff(year,Template.periodDate,BudgetPeriod.periodDate) = @budgetDateDiff ) , BudgetPeriod.amount)
						WHERE budgetFID = @budgetFID";
                dbMan.CommandParameters.AddWithValue("@templateFID",intTemplateFID);
                dbMan.CommandParameters.AddWithValue("@budgetDateDiff", dateDiff);
                dbMan.CommandParameters.AddWithValue("@budgetFID", intBudgetFID);
                return dbMan.dbExec();
            }

        }
    }
}
