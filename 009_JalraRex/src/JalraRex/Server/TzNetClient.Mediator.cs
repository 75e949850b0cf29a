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

        /// <summary>
        /// Anfrage an den Mediator in einem Scope dieser Sitzung (ihre Verbindung und Transaktion), z.B. die
        /// Kontoauszüge eines Mandanten, den DeleteClient löscht; gibt Fehlercode, Antwort und Fehlertext zurück
        /// </summary>
        internal (TzCommandError ret, TResponse data, string errorMsg) Send<TResponse>(MediatR.IRequest<TResponse> request)
        {
            try
            {
                using (IServiceScope scope = GetServiceScope())
                {
                    TResponse data = scope.ServiceProvider.GetRequiredService<MediatR.IMediator>().Send(request).GetAwaiter().GetResult();
                    return (TzCommandError.OK, data, null);
                }
            }
            catch (Exception ex)
            {
                ex = ex.GetBaseException();
                TzServer.LogException("TzNetClient.Send", ex);
                if (ex is ObbenixException obbenixException)
                    return (obbenixException.CommandError, default(TResponse), ex.Message);
                AddErrorMessage(ex.Message, string.Empty);
                return (TzCommandError.ServerInternal, default(TResponse), ex.Message);
            }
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
