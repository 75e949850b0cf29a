/*
 * Wraps one FreeAccountAssignmentDimensions4ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions4Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions4ResultInternal
    {
         public  FreeAccountAssignmentDimensions4ResultContract GetFreeAccountAssignmentDimensions4Result = default(FreeAccountAssignmentDimensions4ResultContract);
    }
}
