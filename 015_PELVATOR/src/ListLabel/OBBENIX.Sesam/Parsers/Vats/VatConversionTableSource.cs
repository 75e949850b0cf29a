/*
 * Builds VAT conversion tables, one per document date, from the conversion file text.
 * TzFileConverter.Parse fills a map whose keys ignore case, each key holding VATValue items. Each
 * item gets the table for its DocDate, which is created on first sight. When the item's VATCode
 * matches the Code of a supplied Vat, the key maps to that Vat. Tables stay in _tables between
 * calls and come back ordered by DateFrom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Migration.Model;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public class VatConversionTableSource : IVatConversionTableSource
    {
        private string _conversionFileContent;
        /// <summary>
        /// Never cleared, so a second call adds to the tables of earlier calls and may overwrite
        /// their entries.
        /// </summary>
        private Dictionary<DateTime, VatConversionTable> _tables = new Dictionary<DateTime, VatConversionTable>();

        public VatConversionTableSource(string convesionFileContent)
        {
            _conversionFileContent = convesionFileContent;
        }

        public IEnumerable<VatConversionTable> GetConversionTables(Vat[] vats)
        {
            var values = new Dictionary<string, List<TzFileConverter.VATValue>>(StringComparer.OrdinalIgnoreCase);
            var otherValues = new Dictionary<string, List<TzFileConverter.VATValue>>(StringComparer.OrdinalIgnoreCase);
            TzFileConverter.Parse(_conversionFileContent, "vat", values, otherValues);

            // ToDictionary throws if two supplied vats share a Code.
            var vatsByCode = vats.ToDictionary(v => v.Code);

            foreach (var entry in values)
            {
                foreach (var value in entry.Value)
                {
                    // A table is created even when no code in it matches, so empty tables can be
                    // returned.
                    if (!_tables.TryGetValue(value.DocDate, out var table))
                    {
                        table = new VatConversionTable(value.DocDate, null);
                        _tables[value.DocDate] = table;
                    }

                    // Unknown VAT codes are skipped without error, and a later value for the same
                    // key and date replaces an earlier one.
                    if (vatsByCode.TryGetValue(value.VATCode, out var vat))
                    {
                        table.Dictionary[entry.Key] = vat;
                    }
                }
            }

            return _tables.Values.OrderBy(t => t.DateFrom);
        }
    }
}
