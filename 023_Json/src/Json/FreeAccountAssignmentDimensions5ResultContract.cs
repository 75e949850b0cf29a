/*
 * Wraps RequestResult, HasEditedEntries and dimension 5 entries; HasEditedEntries defaults to
 * false.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions5ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension5Contract[] FreeAccountAssignmentDimensions5;

    }
}
