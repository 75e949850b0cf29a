/*
 * Holds one CurrenciesResultContract reference, null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCurrenciesResultInternal
    {
        public CurrenciesResultContract GetCurrenciesResult;

    }
}
