/*
 * Wraps one FreeAccountAssignmentDimensions8ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions8Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions8ResultInternal
    {
         public  FreeAccountAssignmentDimensions8ResultContract GetFreeAccountAssignmentDimensions8Result = default(FreeAccountAssignmentDimensions8ResultContract);
    }
}
