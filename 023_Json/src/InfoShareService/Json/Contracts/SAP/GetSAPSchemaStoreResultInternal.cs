/*
 * Wraps one SAPConfigContract as GetSAPSchemaStoreResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSAPSchemaStoreResultInternal
    {
         public  SAPConfigContract GetSAPSchemaStoreResult = default(SAPConfigContract);
    }
}
