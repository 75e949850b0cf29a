/*
 * Wraps one FreeAccountAssignmentDimensions6ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions6Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions6ResultInternal
    {
         public  FreeAccountAssignmentDimensions6ResultContract GetFreeAccountAssignmentDimensions6Result = default(FreeAccountAssignmentDimensions6ResultContract);
    }
}
