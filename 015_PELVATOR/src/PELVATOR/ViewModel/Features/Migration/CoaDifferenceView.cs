/*
 * Turns account comparison results into error messages on an injected view, one message per
 * result, in input order. Results with a target report the account code plus both balances as
 * currency strings; results without one report only the code as not found.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Validation;
using IxtaVik;

namespace PelvaTor.Features.Migration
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
            foreach (var difference in differentItems)
            {
                // A null Target means no counterpart matched the source, so only the not-found
                // message applies.
                if (difference.Target != null)
                {
                    // Both sides are read as CoaAccount to reach their balances.
                    _view.ShowError(TzLocalization.Localize("ID_SAGE_VALIDATOR"),
                        string.Format(TzLocalization.Localize("ID_ACC_CODE0_SAGE_BALANCE1_OBBENIX_BALANCE2"),
                        difference.Source.ItemInfo.Code,
                        TzFormat.ConvertCurrencyToString((difference.Source as CoaAccount).Account.Balance),
                        TzFormat.ConvertCurrencyToString((difference.Target as CoaAccount).Account.Balance)), null);
                }
                else
                {
                    _view.ShowError(
                        TzLocalization.Localize("ID_SAGE_VALIDATOR"),
                        string.Format(
                            TzLocalization.Localize("ID_ACC_CODE0_NOT_FOUND"), difference.Source.ItemInfo.Code), null);
                }
            }
        }
    }
}
