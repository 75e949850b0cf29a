/*
 * Request result plus edited flag and dimension 6 array, each field public and unset by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimensions6ResultContract
    {
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public FreeAccountAssignmentDimension6Contract[] FreeAccountAssignmentDimensions6;

    }
}
