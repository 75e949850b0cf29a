/*
 * Bundles what one PK pass needs: the mandant to read, the view for messages, the two party maps
 * and the lookup parsers. The maps are the caller's own instances, not copies. Parties registered
 * by PK number during one pass are therefore visible to the creator of the context and to the next
 * pass.
 */
using System.Collections.Generic;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;

namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    public  class PartyParsingContext
    {
        public PartyParsingContext(IAlibabaMandant mandant, IView view, IDictionary<string, Model.Parties.Party> partyByFreeNum, IDictionary<int, Model.Parties.Party> partyByPkNr, ICoaParser coaParser, IBankParser bankParser, IBankAccountParser bankAccountParser, IPayTermParser paytermParser)
        {
            Mandant = mandant;
            View = view;
            PartyByFreeNum = partyByFreeNum;
            PartyByPkNr = partyByPkNr;
            CoaParser = coaParser;
            BankParser = bankParser;
            BankAccountParser = bankAccountParser;
            PaytermParser = paytermParser;
        }

        public IAlibabaMandant Mandant { get; }

        public IView View { get; }

        public IDictionary<string, Model.Parties.Party> PartyByFreeNum { get; }
        public IDictionary<int, Model.Parties.Party> PartyByPkNr { get; }

        public ICoaParser CoaParser { get; }

        public IBankParser BankParser { get; }

        public IBankAccountParser BankAccountParser { get; }

        public IPayTermParser PaytermParser { get; }
    }
}
