/*
 * Holds one AccountingPeriodsResultContract reference, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAccountingPeriodsResultInternal
    {
        public AccountingPeriodsResultContract GetAccountingPeriodsResult;

    }
}
