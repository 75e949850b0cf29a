/*
 * The creditor variant of InvoiceParser: its role makes the pay term lookup pass false for debtor,
 * and the pay method comes from the party's Creditor. A party without a Creditor yields null, so
 * Parse skips that item.
 */
using Obbenix.Core.Migration.Model.Parties;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public class PayablesInvoiceParser : InvoiceParser
    {
        public PayablesInvoiceParser(InvoiceParsingContext invoiceParsingContext) : base(invoiceParsingContext)
        {
        }

        protected override IxtaVik.TzPersonRole PersonRole => IxtaVik.TzPersonRole.tzPersCreditor;

        protected override PayMethod GetPaymethod(Party party)
        {
            return party.Creditor?.PayMethod;
        }
    }
}
