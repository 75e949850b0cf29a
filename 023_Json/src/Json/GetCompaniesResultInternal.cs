/*
 * Holds one CompaniesResultContract reference, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCompaniesResultInternal
    {
        public CompaniesResultContract GetCompaniesResult;

    }
}
