/*
 * Wraps one FreeAccountAssignmentDimensions7ResultContract as the lone field
 * GetFreeAccountAssignmentDimensions7Result, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFreeAccountAssignmentDimensions7ResultInternal
    {
         public  FreeAccountAssignmentDimensions7ResultContract GetFreeAccountAssignmentDimensions7Result = default(FreeAccountAssignmentDimensions7ResultContract);
    }
}
