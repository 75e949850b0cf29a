/*
 * A configure action with no next or previous mode. Unlike the check and download actions, its
 * source is the target provider settings, while its target stays the immediate area; all behaviour
 * comes from TzUpdateAction.
 */
using IxtaVik;

namespace EvriFen
{
    internal class TzConfigureAction : TzUpdateAction
    {
        public override TzUpdateMode Mode { get { return TzUpdateMode.Configure; } }

        protected override TzUpdateMode NextMode { get{return TzUpdateMode.None;} }

        protected override TzUpdateMode PreviousMode { get { return TzUpdateMode.None;} }

        internal override TzFileProviderSettings SourceProviderSettings { get { return TzUpdateManagerSettings.targetProviderSettings; } }

        internal override TzFileProviderSettings TargetProviderSettings { get { return TzUpdateManagerSettings.immediateProviderSettings; } }
    }
}
