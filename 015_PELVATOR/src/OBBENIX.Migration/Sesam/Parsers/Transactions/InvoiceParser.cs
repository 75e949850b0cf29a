/*
 * Turns the mandant's open items into Invoice objects keyed by their OP number. Parse must run
 * first; subclasses fix the person role and choose the pay method from the party. A hit in
 * GetInvoiceByFeeNumber marks that number as used, which keeps a zero-amount invoice in
 * GetInvoices(true), so lookups belong before that call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ATM;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Model.Transactions;
using IxtaVik;
using Invoice = Obbenix.Core.Migration.Model.Transactions.Invoice;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public abstract class InvoiceParser
    {
        private readonly InvoiceParsingContext _invoiceParsingContext;
        private IDictionary<string, Invoice> _invoices = new Dictionary<string, Invoice>();
        /// <summary>
        /// OP numbers that a lookup has found; IsEmptyInvoice reads this set.
        /// </summary>
        private readonly HashSet<string> _usedInvoiceFreeNums = new HashSet<string>();
        protected abstract TzPersonRole PersonRole { get; }

        public InvoiceParser(InvoiceParsingContext invoiceParsingContext)
        {
            _invoiceParsingContext = invoiceParsingContext;
        }

        /// <summary>
        /// Returns null for an unknown number and records the number only on a hit.
        /// </summary>
        public Invoice GetInvoiceByFeeNumber(string freeNumber)
        {
            _invoices.TryGetValue(freeNumber, out var invoice);
            if (invoice != null)
            {
                _usedInvoiceFreeNums.Add(freeNumber);
            }

            return invoice;
        }

        public IEnumerable<Invoice> GetInvoices(bool skipEmpty)
        {
            return skipEmpty
                ? _invoices.Values.Where(i => !IsEmptyInvoice(i))
                : _invoices.Values;
        }

        /// <summary>
        /// An invoice counts as empty only when it has no transaction, both totals are zero and no
        /// lookup has asked for it.
        /// </summary>
        private bool IsEmptyInvoice(Invoice invoice)
        {
            return invoice.Transaction == null &&
                   invoice.TotalAmount == decimal.Zero &&
                   invoice.TotalAmountFC == decimal.Zero &&
                   !_usedInvoiceFreeNums.Contains(invoice.FreeInvoiceNum);
        }

        public void Parse(CancellationToken cancellationToken)
        {
            foreach (var op in _invoiceParsingContext.Mandant.GetOPs())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var freeNumber = op.OPNr;
                // Items whose number IsEmpty rejects are skipped, since the number becomes the
                // dictionary key.
                if (freeNumber.IsEmpty())
                {
                    continue;
                }

                var date = op.Datum;
                var reference = op.Referenz;
                var text = op.Text;
                var due = op.Faellig;
                var dunningLevel = op.MahnStufe;

                var totalAmount = op.BetragFaktura;
                var totalAmountFc = op.BetragFakturaFW;
                var totalAmountLc = op.Saldo;
                var totalAmountLcFc = op.SaldoFW;

                // For items dated before the start of the parsed fiscal year, the totals come from
                // Vortrag and VortragFW instead of the invoiced amounts, while the balances stay
                // Saldo and SaldoFW.
                if (date < _invoiceParsingContext.ClientParser.ParsedFiscalYear.DateRange.DateFrom)
                {
                    totalAmount = op.Vortrag;
                    totalAmountFc = op.VortragFW;
                }

                // A zero total gives rate 1. A nonzero total with a zero FC amount copies the
                // total into the FC amount with rate 1, so 100 and 0 become 100 and 100. Otherwise
                // TzFormat.CalcRate derives the rate from both amounts.
                decimal rate;
                if (totalAmount != decimal.Zero)
                {
                    if (totalAmountFc == decimal.Zero)
                    {
                        totalAmountFc = totalAmount;
                        rate = decimal.One;
                    }
                    else
                    {
                        rate = TzFormat.CalcRate(totalAmount, totalAmountFc, decimal.One, decimal.One);
                    }
                }
                else
                {
                    rate = decimal.One;
                }

                var pkNr = op.PKNr;
                var party = _invoiceParsingContext.PartyParser.GetByPkNr(pkNr);
                // A missing party reports an error and drops the item.
                if (party == null)
                {
                    _invoiceParsingContext.View.ShowError("InvoiceParser", string.Format(TzLocalization.Localize("ID_CANT_FIND_PARTY_FOR_INVOICE_0FREEINVNUM_1PKNR"), freeNumber, pkNr), null);
                    continue;
                }

                var payTermCode = op.ZbID;
                var payTerm = _invoiceParsingContext.PaytermParser.GetByCode(payTermCode, PersonRole == TzPersonRole.tzPersDebtor);
                // A missing pay term is reported but does not stop the item; the invoice is still
                // built with a null pay term.
                if (payTerm == null)
                {
                    _invoiceParsingContext.View.ShowError("InvoiceParser", string.Format(TzLocalization.Localize("ID_CANT_FIND_PAYTERM_FOR_INVOICE_0FREEINVNUM_1PAYTERM"), freeNumber, payTermCode), null);
                }

                var vatCode = op.SteuerID;

                var payMethod = GetPaymethod(party);
                // A null pay method, as when the party lacks the matching debtor or creditor part,
                // drops the item after the error is reported.
                if (payMethod == null)
                {
                    _invoiceParsingContext.View.ShowError("InvoiceParser", string.Format(TzLocalization.Localize("ID_CANT_FIND_PAYMETHOD_FOR_INVOICE"), freeNumber), null);
                    continue;
                }

                var isPostingDirecly = false;
                var invoice = new Invoice(
                    freeNumber,
                    reference,
                    text,
                    (int)PersonRole,
                    date,
                    due,
                    totalAmount,
                    totalAmountFc,
                    rate,
                    totalAmountLc,
                    totalAmountLcFc,
                    isPostingDirecly,
                    dunningLevel,
                    true,
                    null,
                    party,
                    payTerm,
                    payMethod,
                    null
                );

                // VAT is set after construction because the linked item wraps the finished
                // invoice; a null rate leaves Vat null.
                invoice.Vat = _invoiceParsingContext.VatParser.GetVatRate(vatCode, new InvoiceVatLinkedItem(invoice))?.Vat;
                // Add throws on a repeated OP number, which ends the whole parse.
                _invoices.Add(freeNumber, invoice);
            }
        }

        protected abstract PayMethod GetPaymethod(Party party);
    }
}
