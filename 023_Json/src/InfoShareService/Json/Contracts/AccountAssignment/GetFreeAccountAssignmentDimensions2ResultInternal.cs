/*
 * Wraps one FreeAccountAssignmentDimensions2ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions2Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions2ResultInternal
    {
         public  FreeAccountAssignmentDimensions2ResultContract GetFreeAccountAssignmentDimensions2Result = default(FreeAccountAssignmentDimensions2ResultContract);
    }
}
