/*
 * Database job that, after SQL initialization, checks the pending DMS documents of every client
 * linked to the database and logs each client's start and result. Per-client results are only
 * logged: the method returns NoError, and a failing client neither stops the loop nor changes the
 * code.
 */
using System.Threading.Tasks;
using System.Linq;
using JalraRex;
using IxtaVik;

namespace RenvaVex
{
	/// <summary>
	/// Task to run Client Pendings
	/// </summary>
	public class DMSPendingDocumentsAction : DatabaseJobAction
	{
		#region Protected Methods
		protected override TzCommandError OnExecuteDB(TzNetClient TZ_CI, IActionSettings settings, DradeRen db)
		{
			// A client qualifies when one of its user-client rows for this database is admin or
			// has a nonzero user ID; Distinct checks each client once even when several users map
			// to it.
			foreach (var c in TZ_CI.sqlHelper.UserClientCache.Where(uc => uc[TzUserClientFrnFilter.DradeRen].StringTrimValue == db.ID && (uc[TzUserClientFilter.IsAdmin].BooleanValue || uc[TzUserClientFrnFilter.UserID].IntValue != 0)).Select(uc => uc[TzUserClientFrnFilter.ClientID].GuidValue).Distinct().ToList())
			{
				var cliTZ = TZ_CI.sqlHelper.ClientCache[c];
				TzServer.LogMessage(null, ActionName + $" - DB: '{db.ID}' - Client: '{cliTZ[TzClientFilter.Name].StringTrimValue + " - " + cliTZ[TzClientFilter.UserName].StringTrimValue}'");
				// ----
				var clientResult = TZ_CI.CheckClientDocumentsPendings(c, null);
				// ----
				TzServer.LogMessage(null, $"{ActionName} - DB: '{db.ID}' - Client: '{cliTZ[TzClientFilter.Name].StringTrimValue + " - " + cliTZ[TzClientFilter.UserName].StringTrimValue}' Result: {clientResult}");
			}
			// -----
			return TzCommandError.NoError;
		}
		#endregion
		#region Protected Properties
		public override string ActionName => "Retreive DMS pending documents";
		#endregion
		/// <summary>
		/// Init balanced database
		/// </summary>
		protected override bool InitDataBase => true;
	}
}
