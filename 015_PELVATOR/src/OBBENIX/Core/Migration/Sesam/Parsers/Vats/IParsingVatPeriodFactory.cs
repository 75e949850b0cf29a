/*
 * Builds an array of parsing VAT periods from the rates in use, the fiscal year range and a chart
 * parser.
 */
using System.Collections.Generic;
using System.Threading;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public interface IParsingVatPeriodFactory
    {
        ParsingVatPeriod[] CreateParsingPeriods(IEnumerable<UsedVatRate> vatRates, DateRange fiscalYearRange, ICoaParser parser, CancellationToken token);
    }
}
