using TelbeNix;
using JalraRex;
using IxtaVik;

namespace RenvaVex
{
	/// <summary>
	/// The task which synchronizes the DMS Transaction.
	/// </summary>
	public class DmsTransactionSynchronizationAction : RemoteAutomationAction
	{
		#region Public Properties
		/// <summary>
		///   Gets the action name.
		/// </summary>
		public override string ActionName => "DmsTransactionSynchronization";

		protected override bool InitSQL => true;
		#endregion

		#region Public Methods
		/// <summary>
		///   Synchronizes the DMS documents of the current client.
		/// </summary>
		public override TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings)
		{
			DmsTransactionSynchronizationSettings actionSettings = settings as DmsTransactionSynchronizationSettings;
			// -------
			var cliRes = OnTransactionFileManager.GetClientSettings(TZ_CI, TZ_CI.ClientID, out string clientPath, out DMSType dmsType);
			if (cliRes != TzCommandError.NoError)
			{
				return cliRes;
			}
			return OnTransactionFileManager.SyncDocuments(TZ_CI, TZ_CI.ClientName, clientPath, actionSettings.SyncPayables, actionSettings.SyncReceivables, actionSettings.SyncTransaction, false);
		}

		#endregion
	}
}
