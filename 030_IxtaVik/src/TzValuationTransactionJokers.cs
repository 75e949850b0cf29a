/*
 * Maps the placeholders $1 to $7 to posting fields. Each TzFieldJoker carries a number, the
 * placeholder, a label and a TzPostingFilter or TzPostingFrnFilter member. Values start at 1 and
 * match the placeholder number; for example, invoiceNum is 5 and goes with $5.
 */
namespace IxtaVik {
	public enum TzValuationTransactionJokers {
		[TzFieldJoker(530626, "$1", "Original text", TzPostingFilter.text)]
		text = 1,
		[TzFieldJoker(530000, "$2", "Debtor-/Creditor#", TzPostingFrnFilter.partyNum)]
		partyNum = 2,
		[TzFieldJoker(530001, "$3", "Party Short Name", TzPostingFrnFilter.partyShortName)]
		partyShortName = 3,
		[TzFieldJoker(530002, "$4", "Party Name", TzPostingFrnFilter.partyName)]
		partyName = 4,
		[TzFieldJoker(530003, "$5", "Invoice#", TzPostingFrnFilter.invoiceNum)]
		invoiceNum = 5,
		[TzFieldJoker(530004, "$6", "Free#", TzPostingFrnFilter.freeInvoiceNum)]
		invoiceFreeNum = 6,
		[TzFieldJoker(530009, "$7", "Invoice text", TzPostingFrnFilter.invoiceText)]
		invoiceText = 7,
	}
}
