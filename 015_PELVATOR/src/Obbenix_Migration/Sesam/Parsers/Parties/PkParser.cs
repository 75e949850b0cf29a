/*
 * Runs one pass over a mandant's PK records and lets a subclass turn each record into debtor or
 * creditor data. For each record it finds the party by address ID and registers it by PK number.
 * It converts the payment code through the subclass and builds the pay method from account, bank
 * account and bank lookups. It also resolves the contra account and pay term, and builds a contact
 * person from the split contact name plus the party's own contact details. OnParse then receives
 * all of this in a PkParsingContext. Records whose address is unknown are reported as errors and
 * skipped.
 */
using System.Collections.Generic;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Model.Coas;
using IxtaVik;
using PayMethod = Obbenix.Core.Migration.Model.Parties.PayMethod;
using Person = Obbenix.Core.Migration.Model.Parties.Person;
using Obbenix.Core.Migration.Model.Parties;
using Obbenix.Core.Migration.Abstractions;

namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    public abstract class PkParser
    {
        /// <summary>
        /// Chooses between the debtor and creditor wording in messages and sets the flag passed to
        /// the pay term lookup.
        /// </summary>
        protected abstract TzPersonRole PersonRole { get; }

        protected abstract TzPaymentType ConvertPaymentType(int sesamPaymentType);

        protected abstract void OnParse(PartyParsingContext partyParsingContext, PkParsingContext pkParsingContext);

        public void Parse(PartyParsingContext partyParsingContext, CancellationToken cancellationToken)
        {
            foreach (var pk in partyParsingContext.Mandant.GetPKs())
            {
                cancellationToken.ThrowIfCancellationRequested();

                var pkNr = pk.PKNr;
                var freeNum = pk.AdressID;
                // A skipped record is never registered by PK number, so a later lookup by that
                // number finds nothing.
                if (!partyParsingContext.PartyByFreeNum.TryGetValue(freeNum, out var party))
                {
                    partyParsingContext.View.ShowError("PkParser",string.Format(TzLocalization.Localize("ID_PK_OBJ_NOT_EXIST_LINK_TO_ADDRESSE_0ADDRESSID"),  PersonRole == TzPersonRole.Customer ? TzLocalization.Localize("ID_DEBTOR") : TzLocalization.Localize("ID_CREDITOR"), pkNr, freeNum));
                    continue;
                }

                // Uses the indexer rather than Add, so a repeated PK number overwrites the earlier
                // party instead of throwing.
                partyParsingContext.PartyByPkNr[pkNr] = party;

                var paymentType = ConvertPaymentType(pk.Zahlungsart);
                var accountNum = pk.KontoNr;
                var bankNum = pk.BankNr;
                var bankCode = pk.BankId;
                var paytermCode = pk.Zahlungsbedingung;
                var bankAccount = pk.BankKto;
                var indexA = pk.PkIndex;
                var name = GetPersonName(pk.KontaktPerson);
                var contraAccountCode = pk.GKontoNr;
                var paymethod = new Model.Parties.PayMethod(string.Empty, indexA, (int)paymentType, bankAccount);
                paymethod.Account = partyParsingContext.CoaParser.GetAccount(accountNum, false);
                paymethod.BankAccount = partyParsingContext.BankAccountParser.Get(bankNum);
                // A missing bank account triggers a warning only when a bank number was given.
                // With a blank number it simply stays null.
                if (paymethod.BankAccount == null && !string.IsNullOrWhiteSpace(bankNum))
                {
                    partyParsingContext.View.ShowWarning("PkParser", string.Format(TzLocalization.Localize("ID_PK_OBJ_NOT_EXIST_LINK_TO_BANK_ACCOUNT"),  PersonRole == TzPersonRole.Customer ? TzLocalization.Localize("ID_DEBTOR") : TzLocalization.Localize("ID_CREDITOR"), pkNr, bankNum));
                }
                

                paymethod.Bank = partyParsingContext.BankParser.GetByCode(bankCode);
                var contraAccount = partyParsingContext.CoaParser.GetAccount(contraAccountCode, false);
                var payterm = partyParsingContext.PaytermParser.GetByCode(paytermCode,PersonRole == TzPersonRole.Customer);
                // Phone, mobile, email and salutation come from the party's own person, which the
                // address pass filled in.
                var person = new Model.Parties.Person(name.FirstName, "", name.LastName, string.Empty, string.Empty,
                    string.Empty, 
                    party.Person.Telephone, party.Person.Mobile, party.Person.Email,party.Person.Salutation);
                OnParse(partyParsingContext, new PkParsingContext(pk, party, person, paymethod, contraAccount, payterm));
            }
        }

        /// <summary>
        /// Compared case-sensitively, as whole words, against the first part of a contact name.
        /// </summary>
        private readonly IList<string> _titles = new List<string>{ "Herr", "Herrn", "Frau", "Frl." };


        /// <summary>
        /// Expects a non-null string and splits it on single spaces. One part, or more than three,
        /// puts the whole string into the last name. Two parts give a title or first name plus a
        /// last name. Three parts give a title and first name, or a two-word first name, plus a
        /// last name. For example, "Frau A B" gives title Frau, first A, last B, and "A B C" gives
        /// first "A B", last C. Double spaces create empty parts that count, so "Herr  X" has three
        /// parts and an empty first name.
        /// </summary>
        private PersonName GetPersonName(string kontakPerson)
        {
            var firstName = string.Empty;
            var lastName = string.Empty;
            var title = string.Empty;

            var splitted = kontakPerson.Split(' ');
            var length = splitted.GetLength(0);


            if (length < 2 || length > 3)
            {
                lastName = kontakPerson;
            }
            else if (length == 2)
            {
                var value = splitted[0];
                if (_titles.Contains(value))
                {
                    title = value;
                }
                else
                {
                    firstName = value;
                }
                lastName = splitted[1];
            }
            else
            {
                var value = splitted[0];
                if (_titles.Contains(value))
                {
                    title = value;
                    firstName = splitted[1];
                }
                else
                {
                    firstName = value + " " + splitted[1];
                }
                lastName = splitted[2];
            }

            return new PersonName(firstName, lastName, title);
        }

        private class PersonName
        {
            public PersonName(string firstName, string lastName, string title)
            {
                FirstName = firstName;
                LastName = lastName;
                Title = title;
            }

            public string FirstName { get; }
            public string LastName { get; }
            public string Title { get; }
        }

        /// <summary>
        /// Per-record bundle handed to OnParse. Its references are fixed, but the objects stay
        /// mutable: the creditor parser changes the pay method's type and account number.
        /// </summary>
        protected class PkParsingContext
        {
            public PkParsingContext(IAlibabaPK pk, Model.Parties.Party party, Model.Parties.Person person, Model.Parties.PayMethod paymethod, Model.Coas.Account contraAccount, Model.PayTerm payterm)
            {
                Pk = pk;
                Party = party;
                Person = person;
                Paymethod = paymethod;
                ContraAccount = contraAccount;
                Payterm = payterm;
            }

            public IAlibabaPK Pk { get; }
            public Model.Parties.Party Party { get; }
            public Model.Parties.Person Person { get; }
            public Model.Parties.PayMethod Paymethod { get; }
            public Model.Coas.Account ContraAccount { get; }
            public Model.PayTerm Payterm { get; }
        }
    }
}
