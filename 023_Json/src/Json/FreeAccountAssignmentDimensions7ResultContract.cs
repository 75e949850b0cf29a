/*
 * Carries RequestResult, the HasEditedEntries flag and a dimension 7 array, null until filled in.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions7ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension7Contract[] FreeAccountAssignmentDimensions7;

    }
}
