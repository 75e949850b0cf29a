/*
 * Pairs the tokens "$1" to "$7" with a number, a default label and a source field. Values start at
 * 1, so each member's value equals its token number, for example invoiceText 7 and "$7".
 */
namespace IxtaVik
{

	public enum TzPaymentRunJokers
	{
		[TzFieldJoker(530200, "$1", "Party Short Name", TzInvoiceFrnFilter.partyShortName)]
		partyShortName = 1,
		[TzFieldJoker(530201, "$2", "Invoice#", TzInvoiceFilter.invoiceNum)]
		invoiceNum,
		[TzFieldJoker(530004, "$3", "Free#", TzInvoiceFilter.freeInvoiceNum)]
		invoiceFreeNum,
		[TzFieldJoker(530006, "$4", "Count of invoices", "postingNumber")]
		numberOfPostings,
		[TzFieldJoker(530202, "$5", "Party Name", TzInvoiceFrnFilter.partyName)]
		partyName,
		[TzFieldJoker(530008, "$6", "Doc-No", TzInvoiceFrnFilter.docNum)]
		docNum,
		[TzFieldJoker(46507, "$7", "Invoice Text", "invoiceText")]
		invoiceText
	}
}
