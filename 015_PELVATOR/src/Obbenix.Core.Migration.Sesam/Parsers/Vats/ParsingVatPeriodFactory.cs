/*
 * Builds the VAT periods used while parsing from the template's VAT periods and maps each source
 * VAT code used in them to a template VAT. Periods become contiguous date ranges, and those ending
 * before the fiscal year are dropped. Each remaining period receives the distinct rates whose
 * linked item date it contains. Codes are resolved through conversion tables newest first, and
 * codes that no table covers go to the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public class ParsingVatPeriodFactory : IParsingVatPeriodFactory
    {
        private ITemplateModelProvider _templateModelProvider;
        private Func<IVatConversionTableSource> _vatConversionTableSourceFunc;
        private IVatConversionTableDialog _vatConversionDialog;

        public ParsingVatPeriodFactory(ITemplateModelProvider templateModelProvider, Func<IVatConversionTableSource> vatConversionTableSourceFunc, IVatConversionTableDialog vatConversionDialog)
        {
            _templateModelProvider = templateModelProvider;
            _vatConversionTableSourceFunc = vatConversionTableSourceFunc;
            _vatConversionDialog = vatConversionDialog;
        }

        /// <summary>
        /// Throws ArgumentNullException when the source factory is missing or returns null. Sorting
        /// the templates lets the range builder end each period where the next one begins.
        /// </summary>
        public ParsingVatPeriod[] CreateParsingPeriods(IEnumerable<UsedVatRate> usedVatRates, DateRange fiscalYearRange, ICoaParser coaParser, System.Threading.CancellationToken token)
        {
            // get vat sources
            var vatConvrsionTableSource = _vatConversionTableSourceFunc?.Invoke();
            if (vatConvrsionTableSource == null)
            {
                throw new ArgumentNullException(nameof(_vatConversionTableSourceFunc));
            }

            var templatePeriods = _templateModelProvider.GetVatPeriods().OrderBy(p => p.DateFrom).ToArray();

            var convertableVats = templatePeriods
                .SelectMany(p => p.VatRates)
                .Select(r => r.Vat)
                .Distinct().ToArray();

            var conversionTables = vatConvrsionTableSource.GetConversionTables(convertableVats).ToArray();

            var allPeriods = CreateParsingPeriods(templatePeriods, coaParser);

            // A period ending on or after the fiscal year start is kept, even if it began earlier.
            allPeriods = allPeriods.Where(rp => rp.DateRange.DateUntil >= fiscalYearRange.DateFrom).ToList();

            foreach (var rangedPeriod in allPeriods)
            {
                var relevantVatRates = usedVatRates
                    .Where(v => rangedPeriod.DateRange.Contains(v.VatLinkedItem.Date))
                    .Select(v => v.VatRate)
                    .Distinct();

                // Single finds the template by start date and throws if two templates share one.
                AssignVatRates(
                    relevantVatRates,
                    rangedPeriod,
                    templatePeriods.Single(p => p.DateFrom == rangedPeriod.VatPeriod.DateFrom),
                    conversionTables,
                    token);
            }

            return allPeriods.ToArray();
        }

        /// <summary>
        /// The first range starts at DateTime.MinValue, each range ends the day before the next
        /// template starts, and the last ends at DateTime.MaxValue. Template starts A &lt; B &lt; C
        /// give the ranges MinValue..B-1, B..C-1 and C..MaxValue.
        /// </summary>
        private static IReadOnlyList<ParsingVatPeriod> CreateParsingPeriods(TemplateVatPeriod[] templatePeriods, ICoaParser coaParser)
        {
            var parsingPeriods = new List<ParsingVatPeriod>();
            for (var i = 0; i < templatePeriods.Length; i++)
            {
                var templateVatperiod = templatePeriods[i];
                var rangeFrom = parsingPeriods.Count == 0 ? DateTime.MinValue : templateVatperiod.DateFrom;
                var rangeUtil = i + 1 < templatePeriods.Length ? templatePeriods[i + 1].DateFrom.AddDays(-1) : DateTime.MaxValue;

                var dateRange = new DateRange(rangeFrom, rangeUtil);

                // Each rate's account is looked up by its code through coaParser.
                var vatRates = templateVatperiod.VatRates.Select(x =>
                        new VatRate(x.Rate, x.Quote, x.IsInputTax, x.Vat, coaParser.GetAccount(x.AccountCode, false)))
                    .ToList();

                var rangedPeriod = new ParsingVatPeriod(dateRange, templateVatperiod.DateFrom, vatRates, templateVatperiod.VatGroups);

                parsingPeriods.Add(rangedPeriod);
            }

            return parsingPeriods;
        }

        /// <summary>
        /// Cancellation is checked after the dialog returns and before each rate.
        /// </summary>
        private void AssignVatRates(IEnumerable<VatRate> vatRates, ParsingVatPeriod period, TemplateVatPeriod templatePeriod, VatConversionTable[] conversionTables, System.Threading.CancellationToken token)
        {
            var templateVatRates = templatePeriod.VatRates.ToArray();
            var conversionTablesUntil = GetConversionTables(period, conversionTables);

            // ask user for missing conversions
            var convertableVatCodes = vatRates
                .Select(r => r.Vat.Code)
                .Where((string code) => FindVat(code, conversionTablesUntil) == null)
                .ToArray();

            if (convertableVatCodes.Length != 0)
            {
                var map = _vatConversionDialog.GetVatMapping(period, convertableVatCodes, templateVatRates);
                token.ThrowIfCancellationRequested();

                // A null map leaves the codes unconverted. Otherwise entries go into the newest
                // applicable table, which is created at the period's template start date only when
                // none applies. An existing table is a shared object, so later periods that
                // include it also see the new entries.
                if (map != null)
                {
                    if (!conversionTablesUntil.Any())
                    {
                        conversionTablesUntil.Add(new VatConversionTable(period.VatPeriod.DateFrom));
                    }

                    foreach (var item in map)
                    {
                        // Add throws if a mapped code is already a key in that table.
                        conversionTablesUntil.First().Dictionary.Add(item);
                    }
                }
            }

            foreach (var vatRate in vatRates)
            {
                token.ThrowIfCancellationRequested();
                var convertedVat = FindVat(vatRate.Vat.Code, conversionTablesUntil);

                // A converted rate keeps its rate, quote, input-tax flag and account but takes the
                // template VAT and that VAT's groups. An unmapped rate is kept as is, without
                // groups.
                if (convertedVat != null)
                {
                    var linkedGroups = templatePeriod.VatGroups.Where(g => g.Vats.Contains(convertedVat));
                    period.AddVatRate(vatRate.Vat.Code, new VatRate(vatRate.Rate, vatRate.Quote, vatRate.IsInputTax, convertedVat, vatRate.Account), linkedGroups);
                }
                else
                {
                    period.AddVatRate(vatRate.Vat.Code, vatRate, Enumerable.Empty<VatGroup>());
                }
            }
        }

        /// <summary>
        /// The first hit wins, so with the newest-first order a newer table overrides an older one;
        /// null means no table maps the code.
        /// </summary>
        private Vat FindVat(string code, IEnumerable<VatConversionTable> tables)
        {
            foreach (var table in tables)
            {
                if (table.Dictionary.TryGetValue(code, out var vat))
                {
                    return vat;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps tables starting on or before the period end, ordered newest first. The last period
        /// ends at DateTime.MaxValue, so every table applies to it.
        /// </summary>
        private IList<VatConversionTable> GetConversionTables(ParsingVatPeriod period, VatConversionTable[] conversionTables)
        {
            if (conversionTables.Length == 0)
            {
                return new List<VatConversionTable>();
            }

            var result = new List<VatConversionTable>();
            foreach (var item in conversionTables)
            {
                if (item.DateFrom <= period.DateRange.DateUntil)
                {
                    result.Add(item);
                }
            }

            return result.OrderByDescending(x => x.DateFrom).ToList();
        }
    }

    public class VatConversionTable
    {
        public VatConversionTable(DateTime dateFrom, IDictionary<string, Vat> dictionary = null)
        {
            DateFrom = dateFrom;
            // A default dictionary matches codes ignoring case, while a supplied dictionary keeps
            // its own comparer.
            Dictionary = dictionary ?? new Dictionary<string, Vat>(StringComparer.OrdinalIgnoreCase);
        }

        public DateTime DateFrom { get; }

        public IDictionary<string, Vat> Dictionary { get; }
    }
}
