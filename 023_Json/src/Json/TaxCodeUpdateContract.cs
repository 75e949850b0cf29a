/*
 * Update form of the tax code record, in which each value field from CompanyNumber through Field9
 * has a matching ...Specified boolean. It leaves out SequentialId, IsEdited and CreationPoint, and
 * Update is a plain string. The percent and flag values stay strings, so parsing them is left to
 * the side that reads them.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaxCodeUpdateContract
	{
		public string Update;
		public string CompanyNumber;
		public string TaxCodeNumber;
		public string Description;
		public string Percent;
		public string IsAcquisitionTax;
		public string InclusiveTax;
		public string IsActive;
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
		public bool CompanyNumberSpecified;
		public bool TaxCodeNumberSpecified;
		public bool DescriptionSpecified;
		public bool PercentSpecified;
		public bool IsAcquisitionTaxSpecified;
		public bool InclusiveTaxSpecified;
		public bool IsActiveSpecified;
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
