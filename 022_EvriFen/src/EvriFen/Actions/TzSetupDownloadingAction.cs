/*
 * Copies a setup package from the source provider's setup directory into a folder the user picks,
 * then launches it. Before init ends, an update list with no File items is cleared and flagged, so
 * the message after init can add that no setup was found. Before the action begins, the user
 * chooses the target folder and its existing entries are recorded. The update event copies the
 * source files there, paired with RemoveSetup, which deletes only entries that were absent when
 * the folder was picked. Commit starts the setup file found in the target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IxtaVik;

namespace EvriFen
{
    public class TzSetupDownloadingAction : TzUpdateAction
    {
        /// <summary>
        /// Set by OnBeforeEndInitEvent when it clears the config; OnAfterInit reads it to add the
        /// missing-setup line to the message.
        /// </summary>
        bool m_cleared = false;
        /// <summary>
        /// Case-insensitive snapshot of the target folder's entries taken in OnBeforeBegin; null if
        /// that folder did not exist, or if no folder was ever selected.
        /// </summary>
        HashSet<string> m_existingTargetEntries = null;
        
        public override TzUpdateMode Mode { get { return TzUpdateMode.SetupDownloading; } }
        protected override TzUpdateMode NextMode { get { return TzUpdateMode.None; } }
        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.None; } }
        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.sourceProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        protected override void OnBeforeConnect()
        {
            // The source must point at its setup directory before the base class connects.
            SourceProviderSettings.Directory = SourceProviderSettings.SetupDirectory;
            base.OnBeforeConnect();
        }

        public override bool ShowSelectActionPane => true;

        protected override void OnAfterInit(bool autoProces, bool rollBack)
        {
            // The message is shown only when not rolling back and the list is empty, either from
            // the start or after OnBeforeEndInitEvent cleared it.
            if (!rollBack && Config.UpdateItems.Count == 0)
            {
                
                string txt = TzLocalization.CreateText(275716, "There are no updates for your system");
                if (m_cleared)
                {
                    txt += Environment.NewLine + TzLocalization.CreateText(275541, "Can't find setup for update");
                    TzUpdateManager.WriteLog("Can't find setup for update");
                }
                MessageBox.Show(txt);
            }
            // The caller's autoProces value is not passed on; the base always receives false here.
            base.OnAfterInit(false, rollBack);
        }

        protected override void OnBeforeEndInitEvent()
        {
            // Example: items [Directory, File] reach the base unchanged; items containing no File
            // type are dropped and m_cleared becomes true.
            if (Config.UpdateItems.Count != 0)
            {
                foreach (TzUpdateItem updateItem in Config.UpdateItems)
                {
                    if (updateItem.Type == TzUpdateItemType.File)
                    {
                        base.OnBeforeEndInitEvent();
                        return;
                    }
                }
                m_cleared = true;
                Config.Clear();
            }
            base.OnBeforeEndInitEvent();
        }

        protected override void OnGetUpdateEvent(ref List<TzUpdateEvent> updateEvents)
        {
            base.OnGetUpdateEvent(ref updateEvents);
            // CopySetup is paired with RemoveSetup in one update event.
            updateEvents.Add(new TzUpdateEvent(true, CopySetup, RemoveSetup));
        }

        private bool CopySetup()
        {
            CopySourceFiles(TzItemActionKind.Copy, SourceProvider, SourceProviderSettings.Directory, TargetProvider, TargetProviderSettings.Directory, true,true);
            return true;
        }

        protected override void OnCommit()
        {
            // GetSetupFilePath throws FileNotFoundException when no File item is found in the
            // target directory, so nothing is started.
            System.Diagnostics.Process.Start(GetSetupFilePath());
        }

        protected override void OnBeforeBegin()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = TzLocalization.CreateText(275545, "Please select folder where setup files will be copied...");
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                TargetProviderSettings.Directory = folderBrowserDialog.SelectedPath;
                // Recording what already exists lets RemoveSetup later tell copied entries from
                // the user's own.
                m_existingTargetEntries = System.IO.Directory.Exists(TargetProviderSettings.Directory) ? new HashSet<string>(System.IO.Directory.GetFileSystemEntries(TargetProviderSettings.Directory), StringComparer.OrdinalIgnoreCase) : null;
            }
            else
                CancelAction();
            
            // The base step runs even after CancelAction.
            base.OnBeforeBegin();
        }

        private string GetSetupFilePath()
        {
            TzUpdateConfig targetConfig = new TzUpdateConfig(TargetProviderSettings);
            TzUpdateItem item = FindItem(TargetProvider, TargetProviderSettings.Directory, TzUpdateItemType.File, true);
            if (item != null)
                return item.FullPath;
            throw new FileNotFoundException(TzLocalization.CreateText(275542, "Can't find setup file"), TargetProviderSettings.Directory);

        }

        public bool RemoveSetup()
        {
            CheckItemProcesses(TzItemActionKind.Remove);
            // Without a snapshot, the removal helper is called on the target directory with
            // RemoveCurrent set to true.
            if (m_existingTargetEntries == null)
                TzUpdateManager.RemoveAllDirectoriesFromDir(TargetProvider, TargetProviderSettings.Directory, true /*RemoveCurrent*/);
            else if (System.IO.Directory.Exists(TargetProviderSettings.Directory))
            {
                foreach (string entry in System.IO.Directory.GetFileSystemEntries(TargetProviderSettings.Directory))
                {
                    // Entries that were there before selection are kept; only new files and
                    // folders are deleted, folders recursively.
                    if (m_existingTargetEntries.Contains(entry))
                        continue;
                    if (System.IO.Directory.Exists(entry))
                        System.IO.Directory.Delete(entry, true);
                    else
                        System.IO.File.Delete(entry);
                }
            }
            return true;
        }
    }
}
