/*
 * Groups the per-account VAT amounts recorded for one VAT code, keeping the given list as it is.
 */
using System.Collections.Generic;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatAmountDetails
    {
        public VatAmountDetails(Vat vat, IReadOnlyList<AccountVatAmount> accountAmounts)
        {
            Vat = vat;
            AccountAmounts = accountAmounts;
        }

        public Vat Vat { get; }

        public IReadOnlyList<AccountVatAmount> AccountAmounts { get; }
    }
}
