/*
 * Declares a calculator that builds one VatControlReport from a sequence of Vat entries and a
 * DateRange.
 */
using System.Collections.Generic;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public interface IVatControlReportCalculator
    {
        VatControlReport Calculate(IEnumerable<Vat> vats, DateRange dateRange);
    }
}
