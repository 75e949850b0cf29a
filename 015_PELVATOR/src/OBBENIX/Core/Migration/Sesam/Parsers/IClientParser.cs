/*
 * Builds the client model from country, currency and language parsers, and the fiscal year model
 * from a chart-of-accounts parser; ParsedFiscalYear exposes a fiscal year held by the parser.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using Model;

    public interface IClientParser : ISesamDataParser
    {
        Client GetClientModel(
            ICountryParser countryParser,
            ICurrencyParser currencyParser,
            ILanguageParser languageParser);

        FiscalYear GetFiscalYearModel(
            ICoaParser coaParser);

        FiscalYear ParsedFiscalYear { get; }
    }
}
