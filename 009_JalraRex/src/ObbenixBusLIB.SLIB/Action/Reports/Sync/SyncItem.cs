/*
 * Pairs a source ReportItem with its target counterpart, keeping both references exactly as
 * passed.
 */
namespace JalraRex.Action.Reports.Sync
{
    public class SyncItem
    {
        public SyncItem(ReportItem sourceItem, ReportItem targetItem)
        {
            SourceItem = sourceItem;
            TargetItem = targetItem;
        }

        public ReportItem SourceItem { get; }

        public ReportItem TargetItem { get; }
    }
}
