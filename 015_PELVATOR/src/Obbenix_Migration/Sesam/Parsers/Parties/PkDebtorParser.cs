/*
 * Attaches debtor data to parties during the debtor PK pass. It maps source payment codes and
 * builds the Debtor with its pay term and contra account. Unlike the creditor side, it leaves the
 * pay method's bank details as PkParser built them.
 */
using ATM;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;
using IxtaVik;
using PayMethod = Obbenix.Core.Migration.Model.Parties.PayMethod;
using Person = Obbenix.Core.Migration.Model.Parties.Person;

namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    public class PkDebtorParser : PkParser
    {
        protected override TzPersonRole PersonRole => TzPersonRole.Customer;

        protected override TzPaymentType ConvertPaymentType(int sesamPaymentType)
        {
            // Only codes 1, 2, 3 and 9 mean debit, while 0 and every other code become Cash. So
            // code 4 gives Cash here, whereas the creditor mapping turns it into Check.
            switch (sesamPaymentType)
            {
                case 0:
                    return TzPaymentType.Cash;
                case 1:
                case 2:
                case 3:
                case 9:
                    return TzPaymentType.Debit;
                default:
                    return TzPaymentType.Cash;
            }
        }

        protected override void OnParse(PartyParsingContext partyParsingContext, PkParsingContext pkParsingContext)
        {
            string code = pkParsingContext.Pk.Code;
            decimal creditLimit = pkParsingContext.Pk.Kreditlimite;
            // Any nonzero lock value counts as locked, and extended dunning is always off.
            bool dunningLocked = pkParsingContext.Pk.Mahnlock!=0;
            bool extendedDunning = false;
            pkParsingContext.Party.Debtor = new Obbenix.Core.Migration.Model.Parties.Debtor(code, creditLimit, dunningLocked, extendedDunning,pkParsingContext.Paymethod);
            pkParsingContext.Party.Debtor.PayTerm = pkParsingContext.Payterm;
            pkParsingContext.Party.Debtor.Account = pkParsingContext.ContraAccount;
        }
    }
}
