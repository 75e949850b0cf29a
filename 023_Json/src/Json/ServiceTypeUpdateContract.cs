/*
 * Update form of the service type record, in which most value fields are paired with a matching
 * ...Specified boolean that travels beside them. IsEdited and CreationPoint have no such flag, and
 * Update is a plain string with no fixed set of values here.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class ServiceTypeUpdateContract
	{
		public string Update;
		public bool IsEdited;
		public string ServiceTypeNumber;
		public string Description;
		public string CreationPoint;
		public string ExternalSystemId;
		public string Field1;
		public string Field2;
		public string Field3;
		public string Field4;
		public string Field5;
		public string Field6;
		public string Field7;
		public string Field8;
		public string Field9;
		public bool ServiceTypeNumberSpecified;
		public bool DescriptionSpecified;
		public bool ExternalSystemIdSpecified;
		public bool Field1Specified;
		public bool Field2Specified;
		public bool Field3Specified;
		public bool Field4Specified;
		public bool Field5Specified;
		public bool Field6Specified;
		public bool Field7Specified;
		public bool Field8Specified;
		public bool Field9Specified;
	}
}
