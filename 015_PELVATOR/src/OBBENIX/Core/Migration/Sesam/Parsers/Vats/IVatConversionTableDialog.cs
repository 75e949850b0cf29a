/*
 * Returns a code-to-Vat mapping for one parsing period, built from the codes that are not yet
 * mapped and the template VAT rates offered.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public interface IVatConversionTableDialog
    {
        IDictionary<string, Vat> GetVatMapping(ParsingVatPeriod period, string[] notMappedCodes, TemplateVatRate[] templateVats);
    }
}
