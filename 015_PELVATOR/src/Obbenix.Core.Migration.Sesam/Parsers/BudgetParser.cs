/*
 * Turns Sage client data into migration budgets. Parse first builds a default budget by spreading
 * each account's yearly total from the chart-of-accounts parser over monthly dates of the fiscal
 * year that the client parser reports. It then reads the client's budget items, keeps those with a
 * known account and a non-zero month, and merges them all into one second budget. GetModel only
 * returns the list that Parse filled, so Parse must run first.
 */
using LORRADEX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Budgets;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    /// <summary>
    /// Parser that will parse all <see cref="Model.Budgets.Budget">budgets</see>
    /// from Sage-data.
    /// </summary>
    public class BudgetParser : IBudgetParser, ISesamDataParser
    {
        #region IBudgetParser Implementation

        /// <summary>
        /// Returns all parsed <see cref="Model.Budgets.Budget">budgets</see>.
        /// </summary>
        /// <returns> All parsed <see cref="Model.Budgets.Budget">budgets</see>. </returns>
        public IEnumerable<Model.Budgets.Budget> GetModel(IClientParser clientParser)
        {
            return _budgets;
        }

        #endregion

        #region ISesamDataParser Implementation

        /// <summary>
        /// Parses the passed Sage-data.
        /// </summary>
        public void Parse(CancellationToken cancellationToken)
        {
            // Each call starts a fresh list, so running Parse again replaces earlier results
            // rather than adding to them.
            _budgets = new List<Model.Budgets.Budget>();

            FiscalYear currentFiscalYear = _clientParser.ParsedFiscalYear;
            List<DateTime> budgetPeriodDates = GetBudgetPeriodDates(currentFiscalYear.DateRange);

            IDictionary<Account, decimal> accountBudgets = _coaParser.GetAccountBudgets();

            Model.Budgets.Budget defaultBudget = ParseDefaultBudget(accountBudgets, currentFiscalYear, budgetPeriodDates);
            // An empty default budget means every account total was zero; the flag also marks that
            // index 0 of the list holds the default budget, which the renaming below relies on.
            bool wasDefaultAdded = defaultBudget.BudgetPeriods.Any();
            if (wasDefaultAdded)
            {
                _budgets.Add(defaultBudget);
            }

            try
            {
                // Parsing the custom budgets which are linked to the cost centers.
                Model.Budgets.Budget sagePlanBudget = null;

                // Items whose account number the chart-of-accounts parser can't resolve are
                // skipped.
                foreach (IAlibabaBudget budgetItem in _mandant.GetBudgets())
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    string accountNumber = budgetItem.KontoNr;
                    Account account = _coaParser.GetAccount(accountNumber, false);

                    if(account == null)
                    {
                        continue;
                    }

                    string costCenterNumber = budgetItem.KstNr;
                    CostCenter costCenter = _coaParser.GetCostCenter(costCenterNumber);

                    List<BudgetPeriod> periodBudgets = new List<BudgetPeriod>();
                    // Takes at most 12 months and never more than there are period dates. A fiscal
                    // year with only 9 dates reads months 0 to 8 and ignores the rest.
                    for (int i = 0; i < budgetPeriodDates.Count && i < 12; i++)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        decimal planAmount = budgetItem.GetMonat(i);
                        DateTime planDate = budgetPeriodDates[i];
                        BudgetPeriod periodBudget = new BudgetPeriod(planAmount, planDate, account, costCenter);
                        periodBudgets.Add(periodBudget);
                    }

                    // An item whose months are all zero adds nothing to any budget.
                    bool anyBudgetPeriods = periodBudgets.Any(p => p.Amount != 0);

                    if (anyBudgetPeriods)
                    {
                        // From a name list such as "A,B", "A" renames the default budget and "B"
                        // names the custom one. With a single name the custom budget falls back to
                        // "Custombudget".
                        string[] budgetNames = budgetItem.BudgetNameListe.Split(',');
                        if (wasDefaultAdded)
                        {
                            _budgets[0].Name = budgetNames[0];
                        }

                        // The first item that qualifies creates the custom budget with its own
                        // period list. Every later item appends its periods to that budget, so
                        // there is never more than one.
                        if (sagePlanBudget == null)
                        {
                            sagePlanBudget = new Model.Budgets.Budget(budgetNames.Length > 1 ? budgetNames[1] : "Custombudget", string.Empty, currentFiscalYear, periodBudgets);
                            _budgets.Add(sagePlanBudget);
                        }
                        else
                        {
                            sagePlanBudget.BudgetPeriods.AddRange(periodBudgets);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown so that it reaches the caller and is not reported as a
                // warning by the handler below.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure becomes a warning. Budgets already added stay in the list, and
                // that can include a custom budget that holds only some items.
                _view.ShowWarning("BudgetParser", e.Message);
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of <see cref="BudgetParser"/>.
        /// </summary>
        /// <param name="view"> The <see cref="IView"/> that allows to show information. </param>
        /// <param name="mandant"> The <see cref="IAlibabaMandant"/> that contains all Sage-data. </param>
        /// <param name="coaParser"> The <see cref="ICoaParser"/> that will parse the charts of accounts. </param>
        public BudgetParser(IAlibabaMandant mandant, IClientParser clientParser, ICoaParser coaParser, IView view)
        {
            _coaParser = coaParser;
            _clientParser = clientParser;
            _mandant = mandant;
            _view = view;
        }

        #endregion

        #region Non Public Methods

        /// <summary>
        /// Splits a total evenly over the dates, rounded to cents. The last period takes the
        /// remainder so the sum matches exactly. For example, 100 over 12 dates gives eleven
        /// periods of 8.33 and a last one of 8.37. A zero total yields no periods. The sequence is
        /// lazy and is only computed when AddRange enumerates it.
        /// </summary>
        private IEnumerable<BudgetPeriod> GetBudgetPeriods(decimal totalAmount, Account account, List<DateTime> dates)
        {
            if (totalAmount != decimal.Zero)
            {
                decimal addedAmount = decimal.Zero;

                for (int i = 0; i < dates.Count; i++)
                {
                    decimal perMonth = i == dates.Count - 1 ?
                        totalAmount - addedAmount :
                        decimal.Round((decimal)(totalAmount / dates.Count), 2, MidpointRounding.AwayFromZero);

                    addedAmount += perMonth;

                    yield return new BudgetPeriod(perMonth, dates[i], account, account.CostCenter);
                }
            }
        }

        private Model.Budgets.Budget ParseDefaultBudget(IDictionary<Account, decimal> accountBudgets, FiscalYear fiscalYear, List<DateTime> dates)
        {
            // Accounts with a zero total add no periods, so this budget stays empty when every
            // total is zero.
            Model.Budgets.Budget budget = new Model.Budgets.Budget("Hauptbudget", String.Empty, fiscalYear, null);

            foreach (var item in accountBudgets)
            {
                IEnumerable<BudgetPeriod> budgetPeriods = GetBudgetPeriods(item.Value, item.Key, dates);

                budget.BudgetPeriods.AddRange(budgetPeriods);
            }

            return budget;
        }

        /// <summary>
        /// The first date is DateFrom itself, even mid-month. Each later date is the first of the
        /// next month, added while it is earlier than DateUntil. From 15 Jan to 31 Dec this gives
        /// 15 Jan, then 1 Feb through 1 Dec, 12 dates in all. The do-while always yields at least
        /// one date.
        /// </summary>
        private static List<DateTime> GetBudgetPeriodDates(DateRange dateRange)
        {
            List<DateTime> dates = new List<DateTime>();

            var dateFrom = dateRange.DateFrom;
            var dateUntil = dateRange.DateUntil;

            do
            {
                dates.Add(dateFrom);
                dateFrom = dateFrom.AddMonths(1);
                dateFrom = dateFrom.AddDays(1 - dateFrom.Day);
            }
            while (dateFrom < dateUntil);

            return dates;
        }

        #endregion

        #region Private Fields

        private readonly ICoaParser _coaParser;
        private readonly IAlibabaMandant _mandant;
        private readonly IClientParser _clientParser;

        /// <summary>
        /// Null until Parse runs.
        /// </summary>
        private List<Model.Budgets.Budget> _budgets;
        private IView _view;
        #endregion
    }
}
