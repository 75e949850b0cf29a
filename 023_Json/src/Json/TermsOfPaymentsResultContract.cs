/*
 * Result wrapper that holds a request result, an edited-entries flag and a TermsOfPaymentContract
 * array.
 */
namespace Com.Priterel.InfoShareService.Json
{
	public class TermsOfPaymentsResultContract
	{
		public RequestResultContract RequestResult;
		public bool HasEditedEntries;
		public TermsOfPaymentContract[] TermsOfPayments;
	}
}
