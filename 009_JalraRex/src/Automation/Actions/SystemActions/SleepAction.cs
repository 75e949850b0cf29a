/*
 * Asks the server to sleep by sending a ServerSleep command whose one-row "Settings" table holds
 * the configured sleep time as an Int32. It throws with the server's error message if the command
 * fails. The query runs inside Execute, and an already completed task is returned.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using JalraRex;

namespace RenvaVex
{
    public class SleepAction : IAutomationAction
    {
        public string ActionName { get { return "Sleep"; } }

        public Task Execute(AutomationManager manager, ISettings settings, TzNetClient netClient, CancellationToken cancellationToken)
        {
            var sleepSettings = settings as SleepSettings;

            using (var query = netClient.CreateQuery(TzCommand.ServerSleep))
            {
                query.QueryType = TzQueryType.UpdateDataTable;

                var settingsTable = new DataTable("Settings");

                DataRow row = settingsTable.NewRow();

                settingsTable.Columns.Add("sleepTime", typeof(Int32));

                settingsTable.Rows.Add(new Object[] {
                          sleepSettings.SleepTime });

                query.DS.Tables.Add(settingsTable);

                using (TzQuery query2 = netClient.ProcessQuery(query, false, (NullEventHandler)null))
                {
                    if (query2.Result != TzCommandError.NoError)
                    {
                        throw new Exception(query2.GetErrorMessage(false));
                    }
                }
            };

            return Task.CompletedTask;
        }
    }
}
