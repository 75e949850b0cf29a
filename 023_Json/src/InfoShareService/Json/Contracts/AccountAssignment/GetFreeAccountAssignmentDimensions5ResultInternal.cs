/*
 * Wraps one FreeAccountAssignmentDimensions5ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions5Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions5ResultInternal
    {
         public  FreeAccountAssignmentDimensions5ResultContract GetFreeAccountAssignmentDimensions5Result = default(FreeAccountAssignmentDimensions5ResultContract);
    }
}
