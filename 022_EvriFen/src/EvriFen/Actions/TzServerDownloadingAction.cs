/*
 * Takes updates from the server provider settings instead of the source settings and copies them
 * into the immediate area before Install. It hides the select-action pane and keeps CopyConfig
 * true, so the configuration travels with the copied updates.
 */
using IxtaVik;

namespace EvriFen
{
    class TzServerDownloadingAction : TzTempDownloadingAction
    {
        public override TzUpdateMode Mode { get { return TzUpdateMode.ServerDownloading; } }
        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.None; } }
        protected override TzUpdateMode NextMode { get { return TzUpdateMode.Install; } }
        internal override TzFileProviderSettings SourceProviderSettings
        {
            get
            {
                return TzUpdateManagerSettings.serverProviderSettings;
            }
        }
        
        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }

        public override bool ShowSelectActionPane => false;

        public override bool CopyConfig => true;
    }
}
