using System.Data;

namespace JalraRex
{
	/// <summary>
	/// Schema der Ansicht der Konten (Konten, Währungen), aus TzAccountDVManager.cs hierher geteilt: mit
	/// OnAT.GetAccountTable (JalraRex/OnAT.Accounts.cs) im Build.
	/// </summary>
	internal partial class TzAccountDVManager : TzDBDataViewManager
	{
		#region FillSchema

		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			IxtaVik.TzCommandError error = base.FillSchema();
			DataTable dtAccountTypes = null;
			error = OnAT.GetAccountTable(this.TZ_CI, ref dtAccountTypes);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the currency data
			dbm.Table = IxtaVik.TzTable.tCurrency;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzCurrencyFilter.ftBaseCurr;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			dbm.Criteria.Add(IxtaVik.TzCurrencyFilter.fpGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzCurrencyFilter.ftBaseCurr);
			DataTable dtCurrency = null;
			error = dbm.dbSelect(out dtCurrency);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Add the tables to the client out-dataset
			this.TZ_CI.AddOutTable(dtAccountTypes, null);
			this.TZ_CI.AddOutTable(dtCurrency, null);
			// Return the result
			return error;
		}

		#endregion
	}
}
