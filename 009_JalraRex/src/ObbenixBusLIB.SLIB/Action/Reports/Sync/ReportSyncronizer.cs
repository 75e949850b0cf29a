/*
 * Pairs each source report with target reports to build a list of sync items, matching first by Id
 * and then by unique name, compared case-insensitively. Targets are indexed once by
 * GetReportDictionaries, and AddIfDifferent emits a pair only when the two hashes differ. A source
 * with neither an Id nor a name match yields an item pairing it with itself. The name index is
 * consumed as sources are processed, and two dictionaries remember which name-matched pairs were
 * added and from which source, so that a later Id match on the same target can replace that pair.
 */
using System.Collections.Generic;

namespace JalraRex.Action.Reports.Sync
{
    public class ReportSyncronizer
    {
        public IList<SyncItem> Synchronize(IEnumerable<ReportItem> sourceItems, IEnumerable<ReportItem> targetItems)
        {
            var syncItems = new List<SyncItem>();
            (IDictionary<System.Guid, ReportItem> targetItemsById, IDictionary<string, IList<ReportItem>> targetItemsByName) = GetReportDictionaries(targetItems);
            // Targets reached through a name match, mapped to the sync item created for them, so
            // that a later Id match can withdraw that item.
            var addedItems = new Dictionary<ReportItem, SyncItem>();
            // Source that claimed each name-matched target; this is recorded even when equal
            // hashes mean no item was added.
            var addedSources = new Dictionary<ReportItem, ReportItem>();

            foreach (var sourceItem in sourceItems)
            {
                if (targetItemsById.TryGetValue(sourceItem.Id, out ReportItem targetItemFoundById))
                {
                    // An earlier source took this target by name, so its pair is swapped for one
                    // pairing that earlier source with itself.
                    if (addedItems.TryGetValue(targetItemFoundById, out SyncItem addedItem))
                    {
                        syncItems.Remove(addedItem);
                        ReportItem previousSource = addedSources[targetItemFoundById];
                        syncItems.Add(new SyncItem(previousSource, previousSource));
                    }

                    // No tracking dictionary is passed, so a pair made by an Id match is never
                    // withdrawn later.
                    AddIfDifferent(syncItems, sourceItem, targetItemFoundById, null);
                    if (targetItemsByName.TryGetValue(sourceItem.UniqueName, out IList<ReportItem> itemsNameByName))
                    {
                        foreach (ReportItem targetItem in itemsNameByName)
                        {
                            if (targetItem.Id != targetItemFoundById.Id)
                            {
                                addedSources[targetItem] = sourceItem;
                                AddIfDifferent(syncItems, sourceItem, targetItem, addedItems);
                            }
                        }

                        // Clearing the list stored in the index means later sources with the same
                        // name find no targets there.
                        itemsNameByName.Clear();
                    }
                }
                else
                {
                    if (targetItemsByName.TryGetValue(sourceItem.UniqueName, out IList<ReportItem> targetItemsFoundByName))
                    {
                        foreach (ReportItem targetItem in targetItemsFoundByName)
                        {
                            addedSources[targetItem] = sourceItem;
                            AddIfDifferent(syncItems, sourceItem, targetItem, addedItems);
                        }

                        targetItemsFoundByName.Clear();
                    }
                    else
                    {
                        syncItems.Add(new SyncItem(sourceItem, sourceItem));
                    }
                }
            }

            return syncItems;
        }

        private (IDictionary<System.Guid, ReportItem>, IDictionary<string, IList<ReportItem>>) GetReportDictionaries(IEnumerable<ReportItem> items)
        {
            var itemById = new Dictionary<System.Guid, ReportItem>();
            var itemByName = new Dictionary<string, IList<ReportItem>>(System.StringComparer.OrdinalIgnoreCase);

            foreach (ReportItem item in items)
            {
                // Dictionary.Add throws ArgumentException when two targets share an Id.
                itemById.Add(item.Id, item);
                if (!itemByName.TryGetValue(item.UniqueName, out IList<ReportItem> itemNames))
                {
                    itemNames = new List<ReportItem>();
                    itemByName.Add(item.UniqueName, itemNames);
                }

                itemNames.Add(item);
            }

            return (itemById, itemByName);
        }

        private void AddIfDifferent(List<SyncItem> list, ReportItem source, ReportItem target, Dictionary<ReportItem, SyncItem> addedTargets)
        {
            if (source.Hash != target.Hash)
            {
                var addedTarget = new SyncItem(source, target);
                list.Add(addedTarget);
                // A duplicate target key would throw, but cleared name lists mean each target is
                // reached by name at most once.
                addedTargets?.Add(target, addedTarget);
            }
        }
    }
}
