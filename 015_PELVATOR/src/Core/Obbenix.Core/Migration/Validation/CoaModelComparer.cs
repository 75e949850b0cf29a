/*
 * Compares two CoaItem trees by flattening each to its account items and matching them by
 * ItemInfo.Code. Each source account that is missing from the target, or present with a different
 * Balance, yields one CompareResult. Target accounts that are absent from the source are never
 * reported.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Validation
{
    public class CoaModelComparer : IModelComparer<CoaItem>
    {
        public IEnumerable<CompareResult<CoaItem>> FindDifferent(IEnumerable<CoaItem> sourceModels, IEnumerable<CoaItem> targetModels)
        {
            var sourceItems = GetCompareItems(sourceModels);

            // A later target item with the same code overwrites an earlier one, so only the last
            // one is compared.
            var targetItems = new Dictionary<string, CoaItem>();

            foreach (CoaItem targetItem in GetCompareItems(targetModels))
            {
                targetItems[targetItem.ItemInfo.Code] = targetItem;
            }

            var differentItems = new List<CompareResult<CoaItem>>();

            foreach (CoaItem sourceItem in sourceItems)
            {
                var sourceAccount = sourceItem as CoaAccount;
                if (targetItems.TryGetValue(sourceAccount.ItemInfo.Code, out var targetItem))
                {
                    var targetAccount = targetItem as CoaAccount;
                    // Example: source code 1000 with balance 50 against a target balance of 40
                    // gives a pair; equal balances give nothing.
                    if (sourceAccount.Account.Balance != targetAccount.Account.Balance)
                    {
                        differentItems.Add(new CompareResult<CoaItem>(sourceAccount, targetAccount));
                    }
                }
                else
                {
                    // Target is left null to mark the code as missing; CoaDifferenceView uses this
                    // to choose its message.
                    differentItems.Add(new CompareResult<CoaItem>(sourceAccount, null));
                }
            }

            return differentItems;
        }

        /// <summary>
        /// Flattens depth-first. Account items are kept in order, Group items are replaced by their
        /// recursively flattened CoaItems, and items of any other type are dropped.
        /// </summary>
        public IEnumerable<CoaItem> GetCompareItems(IEnumerable<CoaItem> coaItems)
        {
            List<CoaItem> compareItems = new List<CoaItem>();

            foreach (var item in coaItems)
            {
                switch (item.Type)
                {
                    case IxtaVik.TzTreeItemType.Account:
                        compareItems.Add(item);
                        break;
                    case IxtaVik.TzTreeItemType.Group:
                        compareItems.AddRange(GetCompareItems((item as CoaGroup).CoaItems));
                        break;
                }
            }

            return compareItems;
        }
    }
}
