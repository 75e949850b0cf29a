/*
 * Request result, edited flag and dimension 4 entries; the array is null if never assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions4ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension4Contract[] FreeAccountAssignmentDimensions4;

    }
}
