/*
 * Four string values, each paired with a bool flag named after it with Specified, plus an Update
 * string.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class FreeAccountAssignmentDimension1UpdateContract
    {
        public string Update;
        public string CompanyNumber;
        public string DimensionCode;
        public string Description;
        public string ExternalSystemId;
        public bool CompanyNumberSpecified;
        public bool DimensionCodeSpecified;
        public bool DescriptionSpecified;
        public bool ExternalSystemIdSpecified;

    }
}
