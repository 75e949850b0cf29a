/*
 * Shows each invoice comparison result as an IView error, identified by FreeInvoiceNum.
 */
using System.Collections.Generic;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Transactions;

namespace Obbenix.Core.Migration.Validation
{
    public class InvoiceDifferenceView : IDifferenceView<Invoice>
    {
        private IView _view;
    
        public InvoiceDifferenceView(IView view)
        {
            _view = view;
        }

        public void Show(IEnumerable<CompareResult<Invoice>> differentItems)
        {
            foreach (var item in differentItems)
            {
                // A Target here means the numbers matched but Balance differs. The number, the
                // source balance and the target balance go to the localized format in that order,
                // with both balances formatted by TzFormat.ConvertCurrencyToString.
                if (item.Target != null)
                {
                    _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"), string.Format(TzLocalization.Localize("ID_INVOICE_NUMBER_SAGE0_BALANCE1_OBBENIX_BALANCE2"), item.Source.FreeInvoiceNum, TzFormat.ConvertCurrencyToString(item.Source.Balance), TzFormat.ConvertCurrencyToString(item.Target.Balance)));
                }
                else
                {
                    // A null Target means no target invoice carries this FreeInvoiceNum.
                    _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"), string.Format(TzLocalization.Localize("ID_INVOICE_NUMBER_NOT_FOUND"), item.Source.FreeInvoiceNum));
                }
            }
        }
    }
}
