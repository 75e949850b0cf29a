using System;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    /// <summary>
    /// Liest die Angaben des Sage-Mandanten (Name, Adresse, Leitwährung) und sein Geschäftsjahr (Anfang, Ende,
    /// Erfolgskonto).
    /// </summary>
    public class ClientParser : IClientParser
    {
        private readonly IAlibabaMandant _mandant;
        private string _name;
        private string _street;
        private string _zip;
        private string _city;
        private string _resultAccountCode;

        public ClientParser(IAlibabaMandant mandant)
        {
            _mandant = mandant;
        }

        /// <summary>Das Geschäftsjahr des Mandanten (ohne Erfolgskonto; das setzt GetFiscalYearModel).</summary>
        public FiscalYear ParsedFiscalYear { get; private set; }

        public void Parse(CancellationToken cancellationToken)
        {
            _name = (_mandant.Name ?? string.Empty).Trim();
            _street = string.Format("{0} {1}", _mandant.Street, _mandant.Number).Trim();

            // "PLZ Ort"
            string zipAndCity = (_mandant.ZipAndCity ?? string.Empty).Trim();
            int space = zipAndCity.IndexOf(' ');
            if (space > 0 && char.IsDigit(zipAndCity[0]))
            {
                _zip = zipAndCity.Substring(0, space);
                _city = zipAndCity.Substring(space + 1).Trim();
            }
            else
            {
                _zip = string.Empty;
                _city = zipAndCity;
            }
            _resultAccountCode = _mandant.ResultAccountCode;

            var range = new DateRange(_mandant.DatumAnfang, _mandant.DatumEnde);
            ParsedFiscalYear = new FiscalYear(GetFiscalYearName(range), range, range, null);
        }

        public Client GetClientModel(ICountryParser countryParser, ICurrencyParser currencyParser, ILanguageParser languageParser)
        {
            // Sage kennt für den Mandanten weder Kurzzeichen noch Land oder Sprache: Vorgaben der Parser
            string code = _name.Length > 8 ? _name.Substring(0, 8) : _name;
            return new Client(_name, code, _zip, _city, _street, string.Empty)
            {
                Country = countryParser.GetByCode(null),
                Currency = currencyParser.GetByCode(_mandant.Currency),
                Language = languageParser.GetByCode(null)
            };
        }

        public FiscalYear GetFiscalYearModel(ICoaParser coaParser)
        {
            ParsedFiscalYear.ResultAccount = coaParser.GetAccount(_resultAccountCode, false);
            return ParsedFiscalYear;
        }

        private static string GetFiscalYearName(DateRange range)
        {
            return range.DateFrom.Year == range.DateUntil.Year
                ? range.DateFrom.Year.ToString()
                : string.Format("{0}/{1}", range.DateFrom.Year, range.DateUntil.Year);
        }
    }
}
