using System.Data;

namespace JalraRex
{
	internal partial class TzBankAccountDVManager : TzDBDataViewManager
	{

		#region FillSchema

		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			IxtaVik.TzCommandError error = base.FillSchema();
			// Get the banks
			dbm.Table = IxtaVik.TzTable.tBank;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzBankFilter.ftPkey | IxtaVik.TzBankFilter.ftShortSearch | IxtaVik.TzBankFilter.ftSearch | IxtaVik.TzBankFilter.ftPostAccount | IxtaVik.TzBankFilter.ftText | IxtaVik.TzBankFilter.ftClearingNo;
			dbm.FrnFlt = dbm.FrnFlt.Empty | IxtaVik.TzBankFrnFilter.ffBakAccountTypeFID;
			dbm.Criteria.Add(IxtaVik.TzBankFilter.ftFGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzBankFilter.ftSearch);
			DataTable dtBank = null;
			error = dbm.dbSelect(out dtBank);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the bank connection settings:
			dbm.Table = IxtaVik.TzTable.tBankConnectionSettings;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzBankConnectionSettingsFilter.ftSearch | IxtaVik.TzBankConnectionSettingsFilter.ftPkey;
			dbm.Criteria.Add(IxtaVik.TzBankConnectionSettingsFilter.ftFGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzBankConnectionSettingsFilter.ftSearch);
			DataTable dtBankConnectionSettings = null;
			error = dbm.dbSelect(out dtBankConnectionSettings);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Collect all possible account types we can show in the currency combo:
			DataTable dtCur = null;
			error = OnAT.GetAccountTable(this.TZ_CI, ref dtCur);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the bankaccounts itself
			dbm.Table = IxtaVik.TzTable.tBakAccount;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.All;
			dbm.Order.Add(IxtaVik.TzBankAccountTypeFilter.ftSearch);
			// add also the fiscal year criteria.
			dbm.SetParam(IxtaVik.TzFieldParam.FiscalYearFilter, this.TZ_CI.FiscalYearID);
			DataTable dtBakAccount = null;
			error = dbm.dbSelect(out dtBakAccount);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Add the tables to the client out-dataset
			TZ_CI.AddOutTable(dtBank, null);
			TZ_CI.AddOutTable(dtBankConnectionSettings, null);
			TZ_CI.AddOutTable(dtCur, null);
			TZ_CI.AddOutTable(dtBakAccount, null);
			// Return the result
			return error;
		}
		#endregion

	}
}
