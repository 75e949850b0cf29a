/*
 * Checks whether any updates are waiting, reading from the source provider settings into the
 * immediate area. It has no next or previous mode. On commit it records in Program.UpdateResult
 * whether the configuration lists any update items, and only then runs the base commit.
 */
using System.Collections.Generic;
using IxtaVik;

namespace EvriFen
{
    public class TzCheckForUpdatesAction : TzUpdateAction
    {
        public override TzUpdateMode Mode { get { return TzUpdateMode.CheckForUpdate; } }

        protected override TzUpdateMode NextMode { get { return TzUpdateMode.None; } }

        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.None; } }

        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.sourceProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        protected override void OnGetUpdateEvent(ref List<TzUpdateEvent> updateEvents)
        {
            base.OnGetUpdateEvent(ref updateEvents);
        }

        protected override void OnCommit()
        {
            // Any listed item gives NotCompleted, so a check never reports a finished update; zero
            // items gives NoUpdates.
            if (Config.UpdateItems.Count > 0)
                Program.UpdateResult = TzUpdateResult.NotCompleted;
            else
                Program.UpdateResult = TzUpdateResult.NoUpdates;
            
            base.OnCommit();
        }
    }
}
