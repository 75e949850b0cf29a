/*
 * Forwards a typed text message to the message proxy service and returns its reply in an output
 * table. The input dataset is checked for a "Message" table with string columns messageType and
 * messageBody, and both values are read from its first row. The proxy is resolved from a per-call
 * service scope, and its result is written as a single resultBody row in a new "Result" table of
 * ds_out. Every failure is turned into a TzCommandError code rather than thrown.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Obbenix;
using Obbenix.Core.Server.Infrastructure;
using IxtaVik;
using IxtaVik.Shared;

namespace JalraRex.Action
{
    public static class Mediator
    {
        public static async Task<TzCommandError> ExecuteScopedCommand(TzNetClient TZ_CI, CancellationToken token)
        {
            try
            {
                // A failed check returns its own error code before any scope is opened or any
                // table is read.
                var result= TZ_CI.CheckOnInputValues(TZ_CI.ds_in, "Message", 1, new object[] { "messageType", "System.String", -1, "messageBody", "System.String", -1 });

                if (result != TzCommandError.NoError)
                {
                    return result;
                }

                // Disposing the scope at the end of the block ends the lifetime of the proxy
                // resolved from it, so each call gets its own instance.
                using (var scope = TZ_CI.GetServiceScope())
                {


                    string type = TZ_CI.ds_in.Tables["Message"].Rows[0]["messageType"].ToString();
                    string body = TZ_CI.ds_in.Tables["Message"].Rows[0]["messageBody"].ToString();

                    var messageProxy = scope.ServiceProvider.GetService(typeof(Obbenix.Core.Server.Infrastructure.IMessageProxy)) as IMessageProxy;
                    var messageResult = await messageProxy.Send(type, body, token);

                    // DataSet.Tables.Add throws if ds_out already holds a "Result" table, and that
                    // exception ends up as ServerInternal in the general handler.
                    DataTable dt = TZ_CI.ds_out.Tables.Add("Result");
                    dt.Columns.Add("resultBody", typeof(string));
                    dt.Rows.Add(new object[] { messageResult});

                    return TzCommandError.NoError;
                }
            }
            catch (ObbenixException te)
            {
                TzServer.LogException("ExecuteScopedCommand", te);
                return te.CommandError;
            }
            catch (OperationCanceledException)
            {
                return TzCommandError.OperationCancelled;
            }
            catch (Exception ex)
            {
                // Cancellation wrapped in another exception type still counts as cancelled here,
                // as long as the token was signalled.
                if (token.IsCancellationRequested)
                {
                    return TzCommandError.OperationCancelled;
                }
                else
                {
                    // Unwrapping to the innermost exception lets an ObbenixException nested in a
                    // wrapper be reported with its own command error.
                    ex = ex.GetBaseException();
                    TzServer.LogException("ExecuteScopedCommand", ex);
                    if (ex is ObbenixException)
                        return ((ObbenixException)ex).CommandError;
                    else
                        TZ_CI.AddErrorMessage(ex.Message,ex.InnerException == null ? string.Empty : ex.InnerException.Message);
                    return TzCommandError.ServerInternal;
                }
            }
        }
    }
}
