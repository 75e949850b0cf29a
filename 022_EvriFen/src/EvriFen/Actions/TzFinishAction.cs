/*
 * The final step after Install, which it names as its previous mode; it has no next mode. After
 * the base begin, it deletes the backup files found in the target installation directory, which is
 * its source. It then clears the immediate area that held the downloaded updates.
 */
using IxtaVik;

namespace EvriFen
{
    internal class TzFinishAction : TzUpdateAction
    {
        public override TzUpdateMode Mode { get { return TzUpdateMode.Finish; } }

        protected override TzUpdateMode NextMode { get { return TzUpdateMode.None; } }

        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.Install; } }

        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.targetProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        protected override void OnBegin()
        {
            base.OnBegin();
            DeleteBackups();
            RemoveImmediateUpdates();
        }

        public void RemoveImmediateUpdates()
        {
            // The true argument is the flag that TzTempDownloadingAction labels RemoveCurrent in
            // the same call.
            TzUpdateManager.RemoveAllDirectoriesFromDir(TargetProvider, TargetProviderSettings.Directory, true);
        }

        public bool DeleteBackups()
        {
            DeleteBackupedFiles(GetBackUpedFiles(SourceProvider, SourceProviderSettings.Directory));
            return true;
        }
    }
}
