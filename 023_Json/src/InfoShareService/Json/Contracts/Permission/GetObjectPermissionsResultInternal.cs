/*
 * Wraps one ObjectPermissionsContract as GetObjectPermissionsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetObjectPermissionsResultInternal
    {
         public  ObjectPermissionsContract GetObjectPermissionsResult = default(ObjectPermissionsContract);
    }
}
