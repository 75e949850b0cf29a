/*
 * Wraps one MasterDataCompaniesResultContract as GetMasterDataCompaniesResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetMasterDataCompaniesResultInternal
    {
         public  MasterDataCompaniesResultContract GetMasterDataCompaniesResult = default(MasterDataCompaniesResultContract);
    }
}
