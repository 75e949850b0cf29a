/*
 * Fiscal year with a name, a DateRange, a separate DocDateRange and a ResultAccount; only
 * ResultAccount can be replaced after construction.
 */
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Model
{
    public class FiscalYear
    {
        public FiscalYear(string name, DateRange dateRange, DateRange docDateRange, Account resultAccount)
        {
            Name = name;
            DateRange = dateRange;
            DocDateRange = docDateRange;
            ResultAccount = resultAccount;
        }

        public string Name { get; }
        public DateRange DateRange { get; }
        public DateRange DocDateRange { get; }
        public Account ResultAccount { get; set; }
    }
}
