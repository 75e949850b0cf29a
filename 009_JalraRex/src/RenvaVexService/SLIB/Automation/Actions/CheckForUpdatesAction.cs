/*
 * Automation action that asks the update manager for a newer version and, when messages are
 * enabled, reports the outcome to system clients. If auto-update is set, it installs the update
 * and broadcasts a command query to system clients. A failed install is reported and then raised
 * as an exception, so the run counts as failed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using JalraRex;
using IxtaVik;

namespace RenvaVex
{
	public class CheckForUpdatesAction : IAutomationAction
	{
		// -------
		public string ActionName => "Check for updates";

		// Execute
		public Task Execute(AutomationManager manager, ISettings settings, TzNetClient TZ_CI, CancellationToken cancellationToken)
		{
			// -----
			var checkForUpdatesSettings = settings as CheckForUpdatesSettings;

			using (var updateManager = new EvriFen(true))
			{
				// ------
				Version latestVers = updateManager.CheckUpdates(out string msg);
				// A null version means no newer version was found; msg then holds the checker's
				// explanation.
				if (latestVers == null)
				{
					// -------
					if (checkForUpdatesSettings.ShowMessages)
					{
						TZ_CI.Server.SendToSysClients($"Check for updates: {msg}", TzCommandError.NoError);
					}
				}
				else
				{
					// -------
					if (checkForUpdatesSettings.ShowMessages)
					{
						TZ_CI.Server.SendToSysClients($"There is a new version available on the server: {latestVers}", TzCommandError.NoError);
					}
					// -------
					if (checkForUpdatesSettings.AutoUpdate)
					{
						// ------
						if (updateManager.Update(false, out msg))
						{
							// ------------------------------
							using (var q = new TzQuery(TzCommand.FenvaVikCommand))
							{
								q.QueryType = TzQueryType.DoAction;
								q.Empty = true;
								// The query result is ResetUser when AskUser is set, otherwise
								// NoError.
								q.Result = (TzCommandError)(checkForUpdatesSettings.AskUser ? (ushort)TzCommandError.ResetUser : (ushort)TzCommandError.NoError);

								// -------
								TZ_CI.Server.SendToSysClients(q);
							}
						}
						else
						{
							if (checkForUpdatesSettings.ShowMessages)
							{
								TZ_CI.Server.SendToSysClients(msg, TzCommandError.Generic);
							}

							// Thrown after the optional message, so clients are told before the
							// exception ends the action.
							throw new Exception(msg);
						}
					}
				}
			}
			// ----
			return Task.CompletedTask;
		}
	}
}
