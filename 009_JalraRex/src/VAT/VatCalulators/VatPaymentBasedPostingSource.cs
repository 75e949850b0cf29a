/*
 * Turns payments into VAT postings on a payment basis. Each payment in the range is matched to the
 * postings of the invoice it pays, and those postings are scaled by the paid share of the invoice
 * total. When the invoice lookup has nothing for an invoice, one posting is synthesised from the
 * invoice total and its VAT rate at the invoice date. Postings of every other type are fetched by
 * date and VAT and appended. The debit side comes from the person role, the credit-note sign and
 * the payment's side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public class VatPaymentBasedPostingSource : IVatPostingSource
    {
        private readonly IPostingFinder _postingFinder;
        private readonly IVatPeriodsCollection _vatPeriodCollection;

        public VatPaymentBasedPostingSource(IPostingFinder postingFinder, IVatPeriodsCollection vatPeriodCollection)
        {
            _postingFinder = postingFinder;
            _vatPeriodCollection = vatPeriodCollection;
        }

        public IReadOnlyCollection<Posting> GetVatPostings(IEnumerable<Vat> vats, DateRange dateRange)
        {
            var paymentPostings = _postingFinder.FindPostings(PostingFilter.CreatePaymentPostingFilter(dateRange));

            // Ids are taken from every payment, repeats included, and sent in one invoice query.
            var invoiceIds = paymentPostings.Select(p => p.Invoice.Id).ToList();
            var invoicePostings = GetInvoicePostingDictionary(invoiceIds, vats);

            var result = new List<Posting>();
            foreach (var paymentPosting in paymentPostings)
            {
                // A payment with the empty invoice has no invoice postings to scale, so it is
                // skipped.
                if (paymentPosting.Invoice == Invoice.Empty)
                {
                    continue;
                }

                if (!invoicePostings.TryGetValue(paymentPosting.Invoice.Id, out var invoicePostingsForPaymentPosting))
                {
                    // The synthesised posting still passes the VAT check below, so it is dropped
                    // when the invoice's VAT code is not in vats.
                    invoicePostingsForPaymentPosting = CreateInvoicePosting(paymentPosting.Invoice);
                }

                foreach (var invoicePosting in invoicePostingsForPaymentPosting)
                {
                    if (!vats.Contains(invoicePosting.Vat))
                    {
                        continue;
                    }

                    var vatPosting = CreateVatPosting(paymentPosting, invoicePosting);
                    result.Add(vatPosting);
                }
            }

            var glVatPostings = GetGlVatPostings(vats, dateRange);
            result.AddRange(glVatPostings);

            return result;
        }

        private IEnumerable<Posting> GetGlVatPostings(IEnumerable<Vat> vats, DateRange dateRange)
        {
            // Invoice and payment types are left out because the payment matching above covers
            // them; every other type is taken as booked.
            var paymentBasedTypes = new[] { TzPostingType.Invoice, TzPostingType.Payment };
            var postingTypes = Enum.GetValues(typeof(TzPostingType)).Cast<TzPostingType>()
                .Where(t => !paymentBasedTypes.Contains(t))
                .ToArray();

            return _postingFinder.FindPostings(PostingFilter.CreateVatPostingFilter(dateRange, vats, postingTypes));
        }

        private Posting CreateVatPosting(Posting paymentPosting, Posting invoicePosting)
        {
            Amount amount;
            Amount foreignAmount;
            var isDebit = GetPostingIsDebit(invoicePosting.Invoice.PersonRole,
                invoicePosting.Invoice.TotalAmount >= 0, invoicePosting.IsDebit, paymentPosting.IsDebit);


            if (invoicePosting.Invoice.TotalAmount != 0)
            {
                // Example: a payment with gross 50 against an invoice total of 200 gives a
                // multiplier of 0.25, so an invoice posting amount of 40 scales to 10 before
                // rounding.
                var paymentMultiplyer = Math.Abs(paymentPosting.Amount.GetGrossAmount() / invoicePosting.Invoice.TotalAmount);
                amount = invoicePosting.Amount * paymentMultiplyer;
                amount = amount.Round();

                foreignAmount = invoicePosting.ForeignAmount * paymentMultiplyer;
                foreignAmount = foreignAmount.Round();
            }
            else
            {
                // A zero invoice total would divide by zero, so the payment amounts are used
                // unchanged.
                amount = paymentPosting.Amount;
                foreignAmount = paymentPosting.ForeignAmount;
            }

            // The result keeps the invoice posting's account, VAT, date and text, but takes the
            // payment's posting type.
            var result = new Posting(invoicePosting.Account, amount, foreignAmount, invoicePosting.Currency,
                invoicePosting.ExchangeRate, isDebit, invoicePosting.Text, invoicePosting.Vat, invoicePosting.Date,
                invoicePosting.Invoice, paymentPosting.PostingType, invoicePosting.DocNum);
            return result;
        }

        private bool GetPostingIsDebit(TzPersonRole personRole, bool isInvoice, bool invoiceDebit, bool paymentDebit)
        {
            var typeMultiplier = isInvoice ? 1 : -1;
            // Example: for a supplier invoice with a positive total booked as debit and paid by a
            // credit payment, the type is 1, the position is 1 and the total is 1, so the result
            // is debit. A debit payment flips this to credit, and a credit note flips it back.
            var postionMultiplier = personRole == TzPersonRole.Supplier ? (paymentDebit ? -1 : 1) : paymentDebit ? 1 : -1;

            var totalMultipier = typeMultiplier * postionMultiplier;
            return invoiceDebit ? totalMultipier > 0 : totalMultipier < 0;
        }

        private List<Posting> CreateInvoicePosting(Invoice invoice)
        {
            // A missing rate throws and aborts the whole call for every payment.
            var rate = _vatPeriodCollection.GetVatRate(invoice.Date, invoice.Vat);

            if (rate == null)
            {
                throw new Exception($"Can't find rate for for invoice num {invoice.Num} vat {invoice.Vat.Code} for Date {invoice.Date}");
            }

            var amount = Math.Abs(invoice.TotalAmount);
            decimal vatAmount = 0;
            // Only the absolute total is given, so a credit note's sign appears in isDebit rather
            // than in the amounts.
            TzFormat.CalcVATAmount(amount, rate.Rate.Value, rate.Rate.Quote, true, ref amount, ref vatAmount);

            var foreignAmount = Math.Abs(invoice.TotalForeignAmount);
            decimal vatForeignAmount = 0;
            TzFormat.CalcVATAmount(foreignAmount, rate.Rate.Value, rate.Rate.Quote, true, ref foreignAmount,
                ref vatForeignAmount);

            var resultAmount = new Amount(amount, vatAmount, rate.Rate);
            var resultForeignAmount = new Amount(foreignAmount, vatForeignAmount, rate.Rate);

            var result = new List<Posting>();
            var isDebit = GetPostingIsDebit(invoice);
            result.Add(new Posting(
                Account.Empty,
                resultAmount,
                resultForeignAmount,
                invoice.Currency,
                invoice.ExchangeRate,
                isDebit,
                invoice.Text,
                invoice.Vat,
                invoice.Date,
                invoice,
                TzPostingType.Invoice,
                -1));

            return result;
        }

        private bool GetPostingIsDebit(Invoice invoice)
        {
            // Credit notes go to debit for suppliers, and ordinary invoices go to debit for
            // clients.
            return IsCreditNote(invoice)
                ? invoice.PersonRole == TzPersonRole.Supplier
                : invoice.PersonRole == TzPersonRole.Client;
        }

        private bool IsCreditNote(Invoice invoice)
        {
            return invoice.TotalAmount < 0;
        }

        private IDictionary<Guid, List<Posting>> GetInvoicePostingDictionary(IEnumerable<Guid> invoiceIDs,
            IEnumerable<Vat> vats)
        {
            var result = new Dictionary<Guid, List<Posting>>();
            // The ids are empty only when there were no payments, and then the query is skipped.
            if (!invoiceIDs.Any())
            {
                return result;
            }

            var invoicePostings =
                _postingFinder.FindPostings(
                    PostingFilter.CreateInvoicePostingFilter(invoiceIDs, vats));

            foreach (var posting in invoicePostings)
            {
                if (!result.TryGetValue(posting.Invoice.Id, out var postings))
                {
                    postings = new List<Posting>();
                    result[posting.Invoice.Id] = postings;
                }

                postings.Add(posting);
            }

            return result;
        }
    }
}
