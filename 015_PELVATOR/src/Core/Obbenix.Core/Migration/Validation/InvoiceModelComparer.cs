/*
 * Matches source and target invoices by FreeInvoiceNum. It returns one CompareResult for each
 * source invoice that is missing in the target or has a different Balance. Target invoices that
 * are absent from the source are not reported.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Transactions;

namespace Obbenix.Core.Migration.Validation
{
    public class InvoiceModelComparer : IModelComparer<Invoice>
    {
        public IEnumerable<CompareResult<Invoice>> FindDifferent(IEnumerable<Invoice> sourceModels, IEnumerable<Invoice> targetModels)
        {
            List<CompareResult<Invoice>> differentItems = new List<CompareResult<Invoice>>();

            var targetItems = new Dictionary<string, Invoice>();

            // A later target invoice with the same number replaces an earlier one; a null
            // FreeInvoiceNum makes the Dictionary throw.
            foreach (Invoice targetItem in targetModels)
            {
                targetItems[targetItem.FreeInvoiceNum] = targetItem;
            }

            // Duplicate source numbers are each compared against the same target invoice, so each
            // can produce its own result.
            foreach (var sourceItem in sourceModels)
            {
                if (targetItems.TryGetValue(sourceItem.FreeInvoiceNum, out var targetItem))
                {
                    if (sourceItem.Balance != targetItem.Balance)
                    {
                        differentItems.Add(new CompareResult<Invoice>(sourceItem, targetItem));
                    }
                }
                else
                {
                    differentItems.Add(new CompareResult<Invoice>(sourceItem, null));
                }
            }

            return differentItems;
        }

    }
}
