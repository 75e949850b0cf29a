/*
 * Groups a request result, an edited-entries flag and a dimension 1 array, which stays null until
 * set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions1ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension1Contract[] FreeAccountAssignmentDimensions1;

    }
}
