/*
 * Wraps one FreeAccountAssignmentDimensions1ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions1Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions1ResultInternal
    {
         public  FreeAccountAssignmentDimensions1ResultContract GetFreeAccountAssignmentDimensions1Result = default(FreeAccountAssignmentDimensions1ResultContract);
    }
}
