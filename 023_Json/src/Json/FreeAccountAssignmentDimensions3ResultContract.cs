/*
 * Combines RequestResult, HasEditedEntries and a dimension 3 array; the flag reads false until
 * set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions3ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension3Contract[] FreeAccountAssignmentDimensions3;

    }
}
