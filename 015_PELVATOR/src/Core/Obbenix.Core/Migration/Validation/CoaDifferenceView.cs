/*
 * Reports CoaItem comparison results as IView errors, one message per result, using localized
 * texts.
 */
using System.Collections.Generic;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Validation
{
    public class CoaDifferenceView : IDifferenceView<CoaItem>
    {
        private IView _view;
    
        public CoaDifferenceView(IView view)
        {
            _view = view;
        }

        public void Show(IEnumerable<CompareResult<CoaItem>> differentItems)
        {
            foreach (var item in differentItems)
            {
                // A non-null Target means both sides have the code but the balances differ. The
                // code, the source balance and the target balance are passed to the localized
                // format in that order. Both items are cast to CoaAccount to reach
                // Account.Balance.
                if (item.Target != null)
                {
                    _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"), string.Format(TzLocalization.Localize("ID_ACC_CODE0_SAGE_BALANCE1_OBBENIX_BALANCE2"), item.Source.ItemInfo.Code, TzFormat.ConvertCurrencyToString((item.Source as CoaAccount).Account.Balance), TzFormat.ConvertCurrencyToString((item.Target as CoaAccount).Account.Balance)));
                }
                else
                {
                    // A null Target means no target account carries the source's code.
                    _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"), string.Format(TzLocalization.Localize("ID_ACC_CODE0_NOT_FOUND"), item.Source.ItemInfo.Code));
                }
            }
        }
    }
}
