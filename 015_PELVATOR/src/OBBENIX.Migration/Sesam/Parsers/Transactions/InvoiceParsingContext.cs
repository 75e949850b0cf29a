/*
 * Bundles the mandant, client parser, view, and the party, pay term and VAT parsers that
 * InvoiceParser.Parse reads through, so an invoice parser receives them as one object. Each one is
 * set once in the constructor and exposed read-only.
 */
using System.Collections.Generic;
using LORRADEX;
using Obbenix.Core.Migration.Sesam.Parsers.Parties;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Transactions;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public class InvoiceParsingContext
    {
        public InvoiceParsingContext(IAlibabaMandant mandant, IClientParser clientParser, IView view, IPartyParser partyParser, IPayTermParser paytermParser, IVatParser vatParser)
        {
            Mandant = mandant;
            ClientParser = clientParser;
            View = view;
            PartyParser = partyParser;
            PaytermParser = paytermParser;
            VatParser = vatParser;
        }

        public IAlibabaMandant Mandant { get; }
        public IClientParser ClientParser { get; }
        public IView View { get; }
        public IPartyParser PartyParser { get; }
        public IPayTermParser PaytermParser { get; }
        public IVatParser VatParser { get; }
        public IDictionary<string, Transaction> ReceivablesTransactionsByOpNr { get; }
        public IDictionary<string, Transaction> PayablesTransactionsByOpNr { get; }
    }
}
