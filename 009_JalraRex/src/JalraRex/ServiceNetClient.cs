using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxtaVik;

namespace JalraRex
{
    public class ServiceNetClient
    {
        static public INetClient netClient;

        private static void Init()
        {
            // we rely on the Server to do this job when it is ready; afterwards we can create our helper NetClient
            // max 60 sec
            if (!TzServer.Instance.RunningEvent.WaitOne(TimeSpan.FromSeconds(60), false))
            {
                throw new ObbenixHaltException("Server not started");
            }
            // sometimes...
            if (netClient != null)
            {
                ((IDisposable)netClient).Dispose();
            }
            netClient = TzServer.Instance.CreateNetClient();
            netClient.AllowKick = false;
            // der Dienst arbeitet als Systembenutzer der Instanz (alle Mandanten, Rechte des Systems)
            ((TzNetClient)netClient).LoginAsSystem();
            TzServer.LogMessage(null, "ServiceNetClient: New netClient created: ID=" + netClient.IDString, 1);
        }

        static ServiceNetClient()
        {
            // our constructor will wait till the server is up and running
            Init();
        }

        public static async Task<DataSet> ProcessQueryAsync(TzCommand cmd, DataSet ds)
        {
            // just to be sure
            if (!netClient.IsAlive)
            {
                TzServer.LogMessage(null, "ServiceNetClient: netClient problem. ID=" + netClient.IDString, 1);
                Init();
            }
            using (TzQuery sendQuery = new TzQuery(cmd))
            {
                sendQuery.DS = ds;
                // the result query is disposed when done
                using (TzQuery readQuery = await ((IQueryManager)netClient).TaskQuery(sendQuery, TzQueryExecuteOptions.Default))
                {
                    DataSet retTable = readQuery.DS;
                    readQuery.DS = null;
                    if (readQuery.Result != TzCommandError.W_NONE)
                    {
                        StringBuilder message = new StringBuilder();
                        message.Append("cmd: " + TzLocalization.GetEnumText(cmd, false) + " error: " +
                            TzLocalization.GetEnumText(readQuery.Result, false));
                        // lets provide some details 
                        if (retTable != null && retTable.Tables.Contains("ErrorProtocol"))
                        {
                            TzErrorProtocol protocol = new TzErrorProtocol(TzTable.ErrorProtocol);
                            protocol.RefreshFromTable(retTable.Tables["ErrorProtocol"]);
                            foreach (TzErrorItem errItem in protocol)
                            {
                                message.AppendLine(errItem.ErrorMessage + " " + errItem.ItemInfo);
                            }
                        }
                        // show globally
                        TzServer.Instance.SendMessageAll(message.ToString());
                        throw new Exception("Error: " + message.ToString());
                    }
                    if (readQuery.IsDisposed)
                    {
                        throw new Exception("ReadQuery is disposed");
                    }
                    return retTable;
                }
            }

        }
    }
}
