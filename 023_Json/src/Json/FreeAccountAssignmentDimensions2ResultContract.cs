/*
 * Request result, HasEditedEntries flag and a dimension 2 array; reference fields stay null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions2ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension2Contract[] FreeAccountAssignmentDimensions2;

    }
}
