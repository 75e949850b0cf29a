/*
 * Bundles RequestResult, HasEditedEntries and dimension 9 entries; the flag starts false and the
 * references null.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions9ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension9Contract[] FreeAccountAssignmentDimensions9;

    }
}
