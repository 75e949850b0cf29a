/*
 * Payment terms record: a sequential id, an edited flag, company and terms numbers, a description,
 * two discount periods and two percents, a net period, an external id and an origin. Every amount
 * and period is a string.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TermsOfPaymentContract
	{
		public int SequentialId;
		public bool IsEdited;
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
	}
}
