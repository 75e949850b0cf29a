/*
 * Posting text tied to a pair of account code and VAT code.
 */
namespace Obbenix.Core.Application.Providers.Postings.DTO
{
    public class PostingText
    {
        public string AccountCode { get; set; }
        public string VatCode { get; set; }
        public string Text { get; set; }
    }
}
