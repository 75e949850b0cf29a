/*
 * Wraps one ExchangeRatesResultContract as GetExchangeRatesResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetExchangeRatesResultInternal
    {
         public  ExchangeRatesResultContract GetExchangeRatesResult = default(ExchangeRatesResultContract);
    }
}
