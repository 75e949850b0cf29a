/*
 * Returns company entries alongside a request result and a HasEditedEntries flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MasterDataCompaniesResultContract{
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public MasterDataCompanyContract[] MasterDataCompanies;
    }
}
