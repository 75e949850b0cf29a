/*
 * Parse loads the mandant's number ranges into a dictionary keyed by code and derives their start
 * numbers. GetModel later stamps every range with the parsed fiscal year and returns the live
 * values. Parse replaces the whole dictionary, so anything held in it before is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class NumRangeParser : INumRangeParser, ISesamDataParser
    {
        private readonly IAlibabaMandant _mandant;
        private IDictionary<string, NumRange> _numRanges = new Dictionary<string, NumRange>();

        public NumRangeParser(IAlibabaMandant mandant)
        {
            _mandant = mandant;
        }

        public NumRange GetByCode(string code)
        {
            return _numRanges.GetOrAdd(code,
                () => new NumRange(code, code, 0, false));
        }

        public IEnumerable<NumRange> GetModel(IClientParser clientParser)
        {
            var numRanges = _numRanges.Values;
            foreach (var numRange in numRanges)
            {
                numRange.FiscalYear = clientParser.ParsedFiscalYear;
            }

            return numRanges;
        }

        public void Parse(CancellationToken cancellationToken)
        {
            // A range whose BelegNr equals this value is flagged true. If no range has a KreisID,
            // a single Doc range at 1, flagged true, takes their place.
            var defNumRangeNumber = _mandant.LetzteBlgNrLesen("");
            var list = _mandant.GetNummernkreises()
                .Where(i => !string.IsNullOrEmpty(i.KreisID))
                .Select(i => new NumRange(i.KreisID, i.KreisID, i.BelegNr, defNumRangeNumber == i.BelegNr))
                .OrderBy(i => i.CurrNum)
                .ToList();

            if (list.Count == 0)
            {
                list.Add(new NumRange("Doc", "Doc", 1, true));
            }

            // The first range, the one with the lowest CurrNum, keeps its start. Each later range
            // starts at CurrNum rounded down to its leading digit: an integer 34567 gives div
            // 10000, res 3 and StartNum 30000.
            foreach (var numRange in list.Skip(1))
            {
                var div = (int) Math.Pow(10, numRange.CurrNum.ToString().Length - 1);
                var res = numRange.CurrNum / div;
                numRange.StartNum = res * div;
            }

            // ToDictionary throws if two ranges share a code.
            _numRanges = list.ToDictionary(i => i.Code, i => i);
        }
    }
}
