/*
 * Builds the migration's parties in two phases that share two lookup maps. First, every address
 * record of the main mandant becomes a Party keyed by its address ID. Then the debtor and creditor
 * PK records, each read from its own mandant, are attached to those parties and registered by PK
 * number. The PK phase finds parties only through the address map, so the address phase has to run
 * first. Lookups by free number or PK number return null when nothing matches, and GetParties
 * exposes the address map's values.
 */
using System.Collections.Generic;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    public class PartyParser : IPartyParser, ISesamDataParser
    {
        /// <summary>
        /// Source of the address records. The debit and credit mandants below supply the PK
        /// records.
        /// </summary>
        private IAlibabaMandant _mandant;
        private IAlibabaMandant _debitMandant;
        private IAlibabaMandant _creditMandant;
        private IView _view;

        private PkDebtorParser _debtorParser;
        private PkCreditorParser _creditorParser;
        private ICountryParser _countryParser;
        private ILanguageParser _languageParser;
        private ICoaParser _coaParser;
        private IBankParser _bankParser;
        private IBankAccountParser _bankAccountParser;
        private IPayTermParser _paytermParser;

        /// <summary>
        /// Filled by ParseAddress and read by the PK parsers through the shared context. The same
        /// instance goes into both contexts.
        /// </summary>
        private IDictionary<string, Obbenix.Core.Migration.Model.Parties.Party> _partyByFreeNum = new Dictionary<string, Model.Parties.Party>();
        /// <summary>
        /// Written only by the PK parsers. A PK number present in both mandants ends up pointing at
        /// the party set by the creditor pass, because that pass runs second.
        /// </summary>
        private IDictionary<int, Obbenix.Core.Migration.Model.Parties.Party> _partyByPkNr = new Dictionary<int, Model.Parties.Party>();


        public PartyParser(IAlibabaMandant mandant, IAlibabaMandant debitMandant, IAlibabaMandant creditMandant, IView view
            , ICountryParser countryParser, ILanguageParser languageParser, ICoaParser coaParser, IBankParser bankParser
            , IBankAccountParser bankAccountParser, IPayTermParser paytermParser)
        {
            _debtorParser = new PkDebtorParser();
            _creditorParser = new PkCreditorParser();

            _mandant = mandant;
            _debitMandant = debitMandant;
            _creditMandant = creditMandant;
            _view = view;
            _countryParser = countryParser;
            _languageParser = languageParser;
            _coaParser = coaParser;
            _bankParser = bankParser;
            _bankAccountParser = bankAccountParser;
            _paytermParser = paytermParser;
        }

        public Model.Parties.Party GetByFreeNumber(string freePartyNum)
        {
            // TryGetValue leaves party null when the number is unknown, so the caller gets null
            // instead of an exception.
            _partyByFreeNum.TryGetValue(freePartyNum, out var party);
            return party;
        }

        public Model.Parties.Party GetByPkNr(int pkNr)
        {
            _partyByPkNr.TryGetValue(pkNr, out var party);
            return party;
        }

        public IEnumerable<Model.Parties.Party> GetParties()
        {
            // A live view of the map, so parties added later also show up here.
            return _partyByFreeNum.Values;
        }


        public void Parse(CancellationToken cancellationToken)
        {
            ParseAddress(cancellationToken);

            // Debtors are parsed before creditors, and both contexts share the same two maps.
            _debtorParser.Parse(CreateParsingContext(_debitMandant), cancellationToken);
            _creditorParser.Parse(CreateParsingContext(_creditMandant), cancellationToken);

        }

        private PartyParsingContext CreateParsingContext(IAlibabaMandant mandant)
        {
            return new PartyParsingContext(mandant, _view, _partyByFreeNum, _partyByPkNr, _coaParser, _bankParser, _bankAccountParser,_paytermParser);
        }

        private void ParseAddress(CancellationToken cancellationToken)
        {
            foreach (var adress in _mandant.GetAdresses())
            {
                
                // Cancelling throws here and leaves the address map partly filled.
                cancellationToken.ThrowIfCancellationRequested();

                var freeNum = adress.ID;
                // Addresses without an ID can't be matched by any PK record, so they are dropped.
                if (string.IsNullOrWhiteSpace(freeNum))
                    continue;

                var countryCode = adress.Land;
                var languageCode = adress.Sprache;
                var noConTC = false;
                var searchMatch = adress.SortID;
                var company1 = adress.Firma;
                
                var zipCode = adress.PLZ;
                var city = adress.Ort;
                var tel1 = adress.Telefon1;
                var fax1 = adress.Telefon4;
                var street = adress.Strasse;
                var homepage = adress.Homepage;
                var salutation = adress.Zusatz1;
                var salutationIfNotSingle = adress.Zusatz2;
                
                var party = new Model.Parties.Party(freeNum, noConTC, searchMatch, company1,
                    string.Empty, zipCode, city,
                    tel1, fax1, homepage, string.Empty,
                    street,
                    string.Empty, string.Empty,
                    salutation, salutationIfNotSingle);

                // These contact details are later copied by PkParser into the contact person built
                // for each PK record.
                party.Person.FirstName = adress.Anrede;
                party.Person.Telephone = adress.Telefon2;
                party.Person.Mobile = adress.Telefon3;
                party.Person.Email = adress.EMail;
                party.Person.Salutation = adress.Briefanrede;

                party.Country = _countryParser.GetByCode(countryCode);
                party.Language = _languageParser.GetByCode(languageCode);
                // Dictionary.Add throws on a repeated address ID, which aborts the whole address
                // pass.
                _partyByFreeNum.Add(freeNum, party);
            }
        }
        
    }
}
