/*
 * One dimension entry: an int SequentialId, an IsEdited flag and four string fields.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimension5Contract
    {
        public int SequentialId;
        public bool IsEdited;
        public string CompanyNumber;
        public string DimensionCode;
        public string Description;
        public string ExternalSystemId;

    }
}
