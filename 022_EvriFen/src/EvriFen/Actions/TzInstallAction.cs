/*
 * Installs downloaded updates from the immediate area into the target directory, between
 * TempDownloading and Finish. OnInit filters the configured items down to those not yet installed.
 * OnGetUpdateEvent adds events, each pairing a step with the method that reverses it: uninstall
 * the utilities, back up the installed files being replaced, copy the updates in, and reinstall
 * the utilities. After the base commit, the system version is recorded in the configuration.
 */
using System.Collections.Generic;
using IxtaVik;

namespace EvriFen
{
    internal class TzInstallAction : TzUpdateAction
    {
        public override TzUpdateMode Mode{get { return TzUpdateMode.Install; }}

        protected override TzUpdateMode NextMode {get { return TzUpdateMode.Finish;}}

        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.TempDownloading;}}

        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.targetProviderSettings; } }

        protected override void OnBegin()
        {
            base.OnBegin();
            
        }

        protected override void OnInit()
        {
            base.OnInit();
            FilterNotInstalledItems();
        }

        protected override void OnCommit()
        {
            base.OnCommit();
           
        Config.SetSystemVersion();
        }

        protected override void OnRollback()
        {
            base.OnRollback();
        }

        protected override string OnGetPrevProcessPath()
        {
            // The process path is looked up in the target installation directory, not in the
            // immediate area the files come from.
            return GetProcessPath(TargetProvider, TargetProviderSettings.Directory);
        }

        protected override void OnGetUpdateEvent(ref List<TzUpdateEvent> updateEvents)
        {
            base.OnGetUpdateEvent(ref updateEvents);
            
            // Only a reversing step is given here, so RemoveBackupFiles has no forward
            // counterpart.
            updateEvents.Add(new TzUpdateEvent(null, RemoveBackupFiles));

            // This event and the last one mirror each other: each names the opposite utility call
            // as its reversal.
            updateEvents.Add(new TzUpdateEvent(UtilitysUnInstall, UtilitysInstall));

            updateEvents.Add(new TzUpdateEvent(BackUpFiles, RestoreBackups));

            updateEvents.Add(new TzUpdateEvent(InstallUpdates, DeleteUpdatedFiles));

            updateEvents.Add(new TzUpdateEvent(UtilitysInstall, UtilitysUnInstall));
        }

        private bool InstallUpdates()
        {
            // Copies with kind Install from the immediate area to the target, passing true then
            // false, where the download copy passes CopyConfig then true.
            CopySourceFiles(TzItemActionKind.Install, SourceProvider, SourceProviderSettings.Directory, TargetProvider, TargetProviderSettings.Directory, true, false);
            return true;
        }

        /// <summary>
        /// For each configured item, takes the first item in the target-settings configuration that
        /// IsSimilar matches; configured items with no match add nothing. The result holds the
        /// installed counterparts, not the new items, so backup and deletion act on files already
        /// in the target.
        /// </summary>
        private List<TzUpdateItem> GetSimilarFiles()
        {
            List<TzUpdateItem> updateItems = new List<TzUpdateItem>();
            TzUpdateConfig targetConfig = new TzUpdateConfig(TargetProviderSettings);
            
            foreach (TzUpdateItem si in Config.UpdateItems)
            {
                    foreach (TzUpdateItem ti in targetConfig.UpdateItems)
                    {
                        if (ti.IsSimilar(si))
                        {
                            updateItems.Add(ti);
                            break;
                        }
                    }
            }
            return updateItems;
        }

        private bool BackUpFiles()
        {
            List<TzUpdateItem> updateItems = GetSimilarFiles();
            CurrentActionItemCount = updateItems.Count;

            foreach (TzUpdateItem updateItem in updateItems)
            {
                // The handler is attached only for this item's backup and detached in finally, so
                // an exception from BackUp does not leave it subscribed.
                updateItem.OnAction += item_OnAction;
                try
                {
                    TzUpdateManager.WriteLog("Backup file:" + updateItem.FileName + " version " + updateItem.FileVersion);
                    updateItem.BackUp(TargetProvider, TargetProviderSettings.Directory, TargetProvider, TargetProviderSettings.Directory);
                }
                finally
                {
                    updateItem.OnAction -= item_OnAction;
                }
            }
            return true;
        }

        private bool RestoreBackups()
        {
            // Restores the backup files found in the target directory, the same place BackUpFiles
            // wrote them.
            RestoreFiles(GetBackUpedFiles(TargetProvider, TargetProviderSettings.Directory));
            return true;
        }

        private bool DeleteUpdatedFiles()
        {
            List<TzUpdateItem> updateItems = GetSimilarFiles();
            CurrentActionItemCount = updateItems.Count;

            foreach (TzUpdateItem updateItem in updateItems)
            {
                // Matched items can sit in different directories, so the provider's current
                // directory is switched for each item before its file is deleted.
                TargetProvider.CurrentDirectory = updateItem.Directory;
                TargetProvider.DeleteFile(updateItem.FileName);
            }
            return true;
        }
    }
}
