/*
 * The debtor variant of InvoiceParser: its role makes the pay term lookup pass true for debtor,
 * and the pay method comes from the party's Debtor. A party without a Debtor yields null, so Parse
 * skips that item.
 */
using Obbenix.Core.Migration.Model.Parties;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public class ReceivablesInvoiceParser : InvoiceParser
    {
        public ReceivablesInvoiceParser(InvoiceParsingContext invoiceParsingContext) : base(invoiceParsingContext)
        {
        }

        protected override IxtaVik.TzPersonRole PersonRole => IxtaVik.TzPersonRole.tzPersDebtor;
        protected override PayMethod GetPaymethod(Party party)
        {
            return party.Debtor?.PayMethod;
        }
    }
}
