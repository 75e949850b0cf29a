/*
 * Sends the client's GUID together with a table of banks to the server's BankSync command. The
 * bank table is fetched once and cached in the instance. Later executions reuse it until Reset
 * disposes it, after which the next run fetches it again.
 */
using System;
using System.Data;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;

namespace RenvaVex
{
    public class SyncBankAction : IResetableAutomationAction
    {
        public string ActionName { get { return "Sync banks"; } }

        public async Task Execute(AutomationManager _, ISettings settings, TzNetClient TZ_CI, CancellationToken cancellationToken)
        {
            // If fetching fails the cache stays null, so the next execution tries again; the
            // original exception is logged and replaced by a generic message.
            if (_tableBanks == null)
            {
                try
                {
                    _tableBanks = await BankTableRetreiver.GetBankTable(cancellationToken);
                }
                catch (Exception ex)
                {
                    TzTypesSettings.LogException("SyncBankAction", ex);
                    throw new Exception("Bank file not found");
                }
            }

            using (var query = TZ_CI.CreateQuery(TzCommand.BankSync))
            {
                var client = query.DS.Tables.Add("Client");

                client.Columns.Add("GUID", typeof(Guid));

                client.Rows.Add(new object[] {
                            TZ_CI.ClientGUID });

                // A copy is added because a DataTable can belong to only one DataSet; adding the
                // cached table itself would tie it to this query's DataSet and break its reuse on
                // the next run.
                query.DS.Tables.Add(_tableBanks.Copy());

                using (TzQuery query2 = TZ_CI.ProcessQuery(query, true))
                {
                    if (query2.Result != TzCommandError.NoError)
                    {
                        string error = query2.GetErrorMessage(false);

                        throw new Exception("Error: " + error);
                    }
                }
            };
        }

        public void Reset()
        {
            _tableBanks?.Dispose();
            _tableBanks = null;
        }

        private DataTable _tableBanks = null;
    }
}
