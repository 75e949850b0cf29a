/*
 * Wraps one ObjectSchemaContract as GetObjectSchemaResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetObjectSchemaResultInternal
    {
         public  ObjectSchemaContract GetObjectSchemaResult = default(ObjectSchemaContract);
    }
}
