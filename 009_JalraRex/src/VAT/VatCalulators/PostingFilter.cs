/*
 * Describes which postings a finder should return: invoice ids, a date range, posting types and
 * VAT codes. The private constructor turns null invoice ids or VATs into empty lists and a null
 * range into one spanning all dates. The three factory methods fix the posting type set for
 * invoice, payment and general VAT queries. UseDataView is derived once, from whether any invoice
 * ids were given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public class PostingFilter
    {
        private PostingFilter(IEnumerable<Guid> invoiceIds, DateRange dateRange, IEnumerable<TzPostingType> postingTypes,
            IEnumerable<Vat> vats)
        {
            InvoiceIds = invoiceIds?.ToList() ?? new List<Guid>();
            DateRange = dateRange ?? new DateRange(DateTime.MinValue, DateTime.MaxValue);
            PostingTypes = postingTypes.ToList() ?? new List<TzPostingType>();
            Vats = vats?.ToList() ?? new List<Vat>();

            // For example, an invoice filter with at least one id sets this false, while the
            // payment and VAT filters always pass null ids and so get true.
            UseDataView = !InvoiceIds.Any();
        }

        public static PostingFilter CreateInvoicePostingFilter(IEnumerable<Guid> invoiceIds, IEnumerable<Vat> vats)
        {
            return new PostingFilter(invoiceIds, null, new[] { TzPostingType.Invoice }, vats);
        }

        public static PostingFilter CreatePaymentPostingFilter(DateRange dateRange)
        {
            return new PostingFilter(null, dateRange, new[] { TzPostingType.Payment }, null);
        }

        public static PostingFilter CreateVatPostingFilter(DateRange dateRange, IEnumerable<Vat> vats,
            params TzPostingType[] postingTypes)
        {
            return new PostingFilter(null, dateRange, postingTypes, vats);
        }

        public List<Guid> InvoiceIds { get; }
        public DateRange DateRange { get; }
        public List<TzPostingType> PostingTypes { get; }
        public List<Vat> Vats { get; }
        public bool UseDataView { get; }
    }
}
