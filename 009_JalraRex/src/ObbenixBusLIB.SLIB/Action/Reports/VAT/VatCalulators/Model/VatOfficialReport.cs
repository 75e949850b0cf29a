/*
 * Official VAT report result: the report currency, the per-group amounts and an optional error
 * message, which is null when none is passed.
 */
namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatOfficialReport
    {
        public VatOfficialReport(Currency currency, VatGroupAmount[] groupAmounts, string errorMessage = null)
        {
            Currency = currency;
            GroupAmounts = groupAmounts;
            ErrorMessage = errorMessage;
        }

        public Currency Currency { get; }

        public VatGroupAmount[] GroupAmounts { get; }

        public string ErrorMessage { get; }
    }
}
