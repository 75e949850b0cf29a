/*
 * Supplies VAT conversion tables for a given array of Vat entries.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public interface IVatConversionTableSource
    {
        IEnumerable<VatConversionTable> GetConversionTables(Vat[] vats);
    }
}
