/*
 * Wraps one FreeAccountAssignmentDimensions3ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions3Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions3ResultInternal
    {
         public  FreeAccountAssignmentDimensions3ResultContract GetFreeAccountAssignmentDimensions3Result = default(FreeAccountAssignmentDimensions3ResultContract);
    }
}
