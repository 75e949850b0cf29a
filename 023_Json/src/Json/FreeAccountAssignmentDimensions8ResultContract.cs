/*
 * Request result, edited-entries flag and dimension 8 array; the array reference starts as null.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions8ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension8Contract[] FreeAccountAssignmentDimensions8;

    }
}
