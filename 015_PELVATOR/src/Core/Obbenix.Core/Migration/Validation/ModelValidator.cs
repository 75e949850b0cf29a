/*
 * Checks the migrated data against its source in up to three steps: balances, receivables and
 * payables. Each step pairs a comparer with a difference view and reports progress through IView.
 * The overall result is true only when every step that ran found no differences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Transactions;

namespace Obbenix.Core.Migration.Validation
{
    public class ModelValidator : IModelValidator
    {
        private readonly IDifferenceView<CoaItem> _coaDifferenceView;
        private readonly IDifferenceView<Invoice> _invoiceDifferenceView;
        private readonly IView _view;
    
        public ModelValidator(IDifferenceView<CoaItem> coaDifferenceView, IDifferenceView<Invoice> invoiceDifferenceView, IView view)
        {
            _coaDifferenceView = coaDifferenceView;
            _invoiceDifferenceView = invoiceDifferenceView;
            _view = view;
        }
    
        /// <summary>
        /// Only the first Coa on each side is compared. sourceModel.Coas must be non-null and
        /// non-empty, because First throws otherwise. A missing target Coa becomes an empty list,
        /// and every source account is then reported as not found.
        /// </summary>
        public bool Validate(ModelData sourceModel, ModelData targetModel, CancellationToken cancellationToken)
        {
            // Balances
            var valid = Validate(TzLocalization.Localize("ID_SAGE_VALIDATE_BALANCES"), TzLocalization.Localize("ID_SAGE_VALIDATE_BALANCES_OK"), new CoaModelComparer(), _coaDifferenceView, sourceModel.Coas.First().CoaItems, targetModel.Coas?.FirstOrDefault()?.CoaItems ?? new List<CoaItem>(), cancellationToken);
            // Receivables
            var receivables = sourceModel.Invoices?.Where(i => i.PersonRole == 2);
            // This step and the payables step run only when the source has invoices with that
            // PersonRole; a null Invoices collection skips both. The Where queries are lazy, so
            // the comparer enumerates them again.
            if (receivables?.Any() == true)
            {
                // The &= operator does not short-circuit, so a failed balance check still lets
                // this step run and show its own differences.
                valid &= Validate(TzLocalization.Localize("ID_SAGE_VALIDATE_RECEIVABLES"), TzLocalization.Localize("ID_SAGE_VALIDATE_INVOICES_OK"), new InvoiceModelComparer(), _invoiceDifferenceView, receivables, targetModel.Invoices?.Where(i => i.PersonRole == 2) ?? new List<Invoice>(), cancellationToken);
            }
            // Payables
            var payables = sourceModel.Invoices?.Where(i => i.PersonRole == 3);
            if (payables?.Any() == true)
            {
                valid &= Validate(TzLocalization.Localize("ID_SAGE_VALIDATE_PAYABLES"), TzLocalization.Localize("ID_SAGE_VALIDATE_INVOICES_OK"), new InvoiceModelComparer(), _invoiceDifferenceView, payables, targetModel.Invoices?.Where(i => i.PersonRole == 3) ?? new List<Invoice>(), cancellationToken);
            }
            return valid;
        }
    
        /// <summary>
        /// Shows the caption, then compares, then checks for cancellation. A cancel request is
        /// therefore noticed only after the comparison finishes, and it throws before any result is
        /// shown.
        /// </summary>
        private bool Validate<T>(string validationCaption, string successMesasge, IModelComparer<T> comparer, IDifferenceView<T> differenceView, IEnumerable<T> source, IEnumerable<T> target, CancellationToken cancellationToken)
        {
            _view.ShowInfo(TzLocalization.Localize("ID_SAGE_VALIDATOR"), validationCaption);
            var differentItems = comparer.FindDifferent(source, target);
            cancellationToken.ThrowIfCancellationRequested();
            // With no differences it shows the success message and returns true; otherwise it
            // hands every difference to the view and returns false.
            if (!differentItems.Any())
            {
                _view.ShowInfo(TzLocalization.Localize("ID_SAGE_VALIDATOR"), successMesasge);
                return true;
            }
            differenceView.Show(differentItems);
            return false;
        }
    }
}
