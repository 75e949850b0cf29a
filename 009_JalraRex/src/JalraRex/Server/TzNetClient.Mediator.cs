using System;
using System.Threading;
using IxtaVik;
using JalraRex.Core;
using Microsoft.Extensions.DependencyInjection;

namespace JalraRex
{
    /// <summary>
    /// Obbenix.Core im Server: Befehle und Abfragen an den Mediator (CMD_SEND_MEDIATOR_COMMAND/QUERY) laufen über
    /// JalraRex.Action.Mediator.ExecuteScopedCommand in einem Scope der Dienste des Servers (TzServer.CoreServices),
    /// dessen EF-Kontext die Verbindung und Transaktion dieser Sitzung nimmt (ObbenixContextAccessor).
    /// </summary>
    public partial class TzNetClient
    {
        #region Konstruktor

        /// <summary>
        /// Interner Client des Servers (Kopie einer Sitzung, NetClientProvider.GetClone)
        /// </summary>
        public TzNetClient(IServer server) : this((TzServer)server, true)
        {
        }

        #endregion

        #region Dienste

        /// <summary>
        /// Neuer Scope der Dienste des Servers für diese Sitzung: sein INetClientProvider gibt diesen Client
        /// </summary>
        public IServiceScope GetServiceScope()
        {
            IServiceProvider services = TzServer.CoreServices;
            if (services == null)
                throw new ObbenixException("Obbenix.Core services are not configured", TzCommandError.ServerInternal);

            IServiceScope scope = services.CreateScope();
            scope.ServiceProvider.GetRequiredService<INetClientProvider>().TZ_CI = this;
            return scope;
        }

        #endregion

        #region Handler

        /// <summary>
        /// CMD_SEND_MEDIATOR_COMMAND / CMD_SEND_MEDIATOR_QUERY: Nachricht (Tabelle Message: messageType, messageBody)
        /// an den Mediator, in der Datenbank des Mandanten; die Transaktion endet mit dem Ergebnis
        /// </summary>
        internal TzCommandError bllSendMediatorMessage()
        {
            TzCommandError result = sqlHelper.InitSQL(autoDone: true);
            if (result != TzCommandError.OK)
                return result;
            try
            {
                result = JalraRex.Action.Mediator.ExecuteScopedCommand(this, CancellationToken.None).GetAwaiter().GetResult();
            }
            finally
            {
                sqlHelper.DoneSQL(result);
            }
            return result;
        }

        #endregion
    }
}
