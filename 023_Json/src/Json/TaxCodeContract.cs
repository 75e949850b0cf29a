/*
 * Tax code record: a sequential integer id, an edited flag, company and tax code numbers, a
 * description, and origin and external ids. Percent, IsAcquisitionTax, InclusiveTax and IsActive
 * are strings, not numeric or bool types, and Field1 to Field9 are generic extra strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TaxCodeContract
	{
		public int SequentialId;
		public bool IsEdited;
		public string CompanyNumber;
		public string TaxCodeNumber;
		public string Description;
		public string Percent;
		public string IsAcquisitionTax;
		public string InclusiveTax;
		public string IsActive;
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
	}
}
