/*
 * Kinds of postings. OpenStockItem is an alias of Invoice with the same value 2, so the two
 * compare equal.
 */
namespace Obbenix.Core.Application.Providers.Postings.DTO
{
    public enum PostingType
    {
        Compound = 1,
        Invoice = 2,
        Payment = 3,
        WriteOff = 4,
        Discount = 5,
        Fee = 6,
        Difference = 7,
        SubPosting = 8,

        // offener Posten: die Buchung der Rechnung
        OpenStockItem = Invoice
    }
}
