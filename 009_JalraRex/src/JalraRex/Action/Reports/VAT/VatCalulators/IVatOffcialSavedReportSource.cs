/*
 * Declares a parameterless source returning a read-only collection of VatOfficialReport objects.
 */
using System.Collections.Generic;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public interface IVatOffcialSavedReportSource
    {
        IReadOnlyCollection<VatOfficialReport> Get();
    }
}
