using System;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;

namespace RenvaVex
{
    /// <summary>
    /// Aktion, die im Server mit dessen Datenbankzugriff läuft (OnExecute); Fehler des Servers werden zur Ausnahme
    /// </summary>
    public abstract class RemoteAutomationAction : IRemoteAutomationAction
    {
        public abstract string ActionName { get; }

        /// <summary>
        /// Die Aktion arbeitet in der Datenbank des Mandanten: der NetClient muss an einem Mandanten angemeldet sein
        /// </summary>
        protected virtual bool InitSQL
        {
            get { return false; }
        }

        public abstract TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings);

        public Task Execute(AutomationManager manager, ISettings settings, TzNetClient netClient, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (InitSQL && netClient.ClientGUID == Guid.Empty)
            {
                throw new Exception($"{ActionName}: no client selected");
            }

            // InitSQL: die Aktion arbeitet in der SQL-Sitzung des Mandanten, die sonst ein Befehl öffnet
            TzCommandError err = InitSQL
                ? netClient.ExecuteInSession(() => OnExecute(netClient, settings as IActionSettings))
                : OnExecute(netClient, settings as IActionSettings);
            if (err != TzCommandError.NoError)
            {
                throw new Exception($"{ActionName}: {TzLocalization.GetEnumText(err, false)} ({(int)err})");
            }

            return Task.CompletedTask;
        }
    }
}
