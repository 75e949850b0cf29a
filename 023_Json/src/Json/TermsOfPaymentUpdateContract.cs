/*
 * Update form of the payment terms record, with a ...Specified boolean beside each value except
 * CreationPoint, which travels without a flag. SequentialId and IsEdited are absent, Update is a
 * plain string, and the discount and period values stay strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TermsOfPaymentUpdateContract
	{
		public string Update;
		public string CompanyNumber;
		public string TermsOfPaymentNumber;
		public string Description;
		public string DiscountPeriod1;
		public string DiscountPeriod2;
		public string DiscountPercent1;
		public string DiscountPercent2;
		public string NetPeriod;
		public string ExternalSystemId;
		public string CreationPoint;
		public bool CompanyNumberSpecified;
		public bool TermsOfPaymentNumberSpecified;
		public bool DescriptionSpecified;
		public bool DiscountPeriod1Specified;
		public bool DiscountPeriod2Specified;
		public bool DiscountPercent1Specified;
		public bool DiscountPercent2Specified;
		public bool NetPeriodSpecified;
		public bool ExternalSystemIdSpecified;
	}
}
