/*
 * Shared shape of a tax rate method: supplies per rate of type T, acquisition tax entries and
 * three decimal totals.
 */
using System.Xml.Serialization;

namespace IxtaVik.E_VAT.Classes
{
    public abstract class TaxRateMethod<T>
    {
        public T[] SuppliesPerTaxRate { get; set; }
        public TurnoverTaxRate[] AcquisitionTax { get; set; }

        public decimal CompensationExport { get; set; }
        public decimal DeemedInputTaxDeduction { get; set; }
        public decimal MarginTaxation { get; set; }
    }
}
