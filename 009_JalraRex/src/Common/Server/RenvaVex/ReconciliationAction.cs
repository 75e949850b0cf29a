/*
 * Runs reconciliation as a remote automation action. It builds a SynchronizeCommand for the
 * client's current fiscal year and sends it through the client. On failure it adds the returned
 * error text to the client's messages. It returns the error code either way.
 */
using System.Windows.Forms;
using IxtaVik;
using JalraRex;
using Obbenix.Core.Messages.CamtReports;

namespace RenvaVex
{   
    public class ReconciliationAction : RemoteAutomationAction
    {
        public override string ActionName => "Reconciliation";

        protected override bool InitSQL
        {
            get { return true; }
        }

        public override TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings)
        {
            // Settings must be a ReconciliationSettings, because the `as` cast yields null for any
            // other type.
            ReconciliationSettings setting = settings as ReconciliationSettings;

            var command = new SynchronizeCommand()
            {
                AutoConfirm = setting.AutoConfirm,
                DateFrom = TZ_CI.FiscalYearRow[TzFiscalYearFilter.StartDate].DateValue,
                DateUntil = TZ_CI.FiscalYearRow[TzFiscalYearFilter.EndDate].DateValue,
            };

            (TzCommandError err, MediatR.Unit result, string ErrorString) = TZ_CI.Send<MediatR.Unit>(command);

            // Both paths return err, so the branch only decides whether the error string is added
            // to the client.
            if (err != TzCommandError.None)
            {
                TZ_CI.AddErrorMessage(ErrorString);
                return err;
            }
            return err;
        }
    }
}
