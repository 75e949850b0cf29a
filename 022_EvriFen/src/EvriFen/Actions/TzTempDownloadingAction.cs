/*
 * Copies update files from the source provider into the immediate area and names Install as the
 * next mode. OnInit can evaluate the configuration against GetEndTargetConfig and keeps only items
 * not yet installed. OnAfterInit then either reports that there are no updates, or, if the license
 * check fails, clears the list and exits. The events it adds uninstall the utilities, copy the
 * updates, and reinstall the utilities only if they were uninstalled.
 */
using System.Collections.Generic;
using IxtaVik;

namespace EvriFen
{
    class TzTempDownloadingAction : TzUpdateAction
    {
        /// <summary>
        /// Set by UtilitysUnInstall. UtilitysInstall restarts the install process only when this is
        /// true, so a reversal without a prior uninstall does nothing.
        /// </summary>
        bool m_uninstalled;
        private TzUpdateMode m_nextMode = TzUpdateMode.Install;

        public override TzUpdateMode Mode { get { return TzUpdateMode.TempDownloading; } }

        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.None; } }
        protected override TzUpdateMode NextMode{ get { return m_nextMode; } }

        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.sourceProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        public override bool ShowSelectActionPane => true;

        public virtual bool CopyConfig => true;

        public virtual bool EvaluateConfig => true;

        protected override void OnBegin()
        {
            if (Config.UpdateItems.Count == 0)
                return;
            
            base.OnBegin();
        }

        protected override void OnRollback()
        {
            base.OnRollback();
        }

        protected override bool UtilitysInstall()
        {
            if (m_uninstalled)
                StartInstallProcess(true);
            return true;
        }

        protected override bool UtilitysUnInstall()
        {
            m_uninstalled = true;
            StartInstallProcess(false);
            return true;
        }

        protected override void OnGetUpdateEvent(ref List<TzUpdateEvent> updateEvents)
        {
            base.OnGetUpdateEvent(ref updateEvents);

            // This event only reverses: it reinstalls the utilities, which does nothing unless
            // they were uninstalled.
            updateEvents.Add(new TzUpdateEvent(null, UtilitysInstall));

            // The copy event passes true first and uses RemoveSourceUpdates as its reversal, which
            // removes what was copied into the immediate area.
            updateEvents.Add(new TzUpdateEvent(true, CopySourceUpdates, RemoveSourceUpdates));

            // Uninstalls the utilities with no reversal of its own; the first event covers the
            // reinstall.
            updateEvents.Add(new TzUpdateEvent(UtilitysUnInstall, null));
        }

        protected override void OnAfterInit(bool autoProces, bool rollBack)
        {
            if (!rollBack)
            {
                if (Config.UpdateItems.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(TzLocalization.CreateText(275716, "There are no updates for your system"));
                }
                else
                {
                    TzLicenseServer.Reset();
                    TzLicenseServer.EvaluateLicense(null);
                    // An empty license status skips the version check. Otherwise, a license that
                    // fails CheckVersion(-1, MajorVersion) triggers a warning, clears the update
                    // items and exits the application.
                    if (TzLicenseServer.Status != TzLicenseStatus.Empty && !TzLicenseServer.CheckVersion(-1, MajorVersion))
                    {
                        System.Windows.Forms.MessageBox.Show(TzLocalization.CreateText(275726, "Your license does not qualify to use the new version of Obbenix. It's recommended to update your license prior to update Obbenix.{x}Please update your license"),
                        TzLocalization.CreateText(275546, "The acutal version is higher than the licensed version"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        TzUpdateManager.WriteLog("The acutal version is higher than the licensed version");
                        Config.UpdateItems.Clear();
                        System.Windows.Forms.Application.Exit();
                    }
                }
            }
            base.OnAfterInit(false, rollBack);
        }

        protected override void OnInit()
        {
            base.OnInit();
            TzUpdateConfig targetConfig = GetEndTargetConfig();
            // When EvaluateConfig is false, as in TzRepearAction, the items go straight to
            // FilterNotInstalledItems without evaluation.
            if (EvaluateConfig)
                Config.EvaluateConfig(targetConfig);
            FilterNotInstalledItems();
        }

        private bool CopySourceUpdates()
        {
            CopySourceFiles(TzItemActionKind.Copy, SourceProvider, SourceProviderSettings.Directory, TargetProvider, TargetProviderSettings.Directory, CopyConfig, true);
            return true;
        }

        public bool RemoveSourceUpdates()
        {
            // Item processes are checked with the Remove kind before the immediate directory's
            // directories are removed, the current one included.
            CheckItemProcesses(TzItemActionKind.Remove);
            TzUpdateManager.RemoveAllDirectoriesFromDir(TargetProvider, TargetProviderSettings.Directory, true /*RemoveCurrent*/);
            return true;
        }
    }
}
