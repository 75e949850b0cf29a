/*
 * Holds one CountriesResultContract reference, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCountriesResultInternal
    {
        public CountriesResultContract GetCountriesResult;

    }
}
