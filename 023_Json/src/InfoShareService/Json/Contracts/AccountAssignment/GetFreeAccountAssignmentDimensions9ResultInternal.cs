/*
 * Wraps one FreeAccountAssignmentDimensions9ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions9Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions9ResultInternal
    {
         public  FreeAccountAssignmentDimensions9ResultContract GetFreeAccountAssignmentDimensions9Result = default(FreeAccountAssignmentDimensions9ResultContract);
    }
}
