/*
 * Declares a calculator that produces one VatOfficialReport from Vat entries, a DateRange, a
 * Currency and a boolean option.
 */
using System.Collections.Generic;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public interface IVatOfficialReportCalculator
    {
        VatOfficialReport Calculate(IEnumerable<Vat> vats, DateRange dateRange, Currency currency,
            bool deductPreviosReports);
    }
}
