/*
 * A repair download that reuses the temporary download steps, with Install as the next mode and no
 * previous mode. EvaluateConfig is false, so OnInit filters items without first evaluating the
 * configuration.
 */
using IxtaVik;

namespace EvriFen
{
    class TzRepearAction : TzTempDownloadingAction
    {
        protected override TzUpdateMode NextMode => TzUpdateMode.Install;

        protected override TzUpdateMode PreviousMode => TzUpdateMode.None;

        public override TzUpdateMode Mode => TzUpdateMode.RepearDownloading;

        public override bool EvaluateConfig => false;

        protected override void OnBeforeBegin()
        {
            base.OnBeforeBegin();
        }

    }
}
