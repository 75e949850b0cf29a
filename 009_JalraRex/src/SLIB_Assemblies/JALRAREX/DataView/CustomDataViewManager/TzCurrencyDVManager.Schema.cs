using System.Data;

namespace JalraRex
{
	/// <summary>
	/// Schema der Ansicht der Währungen (Konten für Kursgewinn und -verlust), aus TzCurrencyDVManager.cs hierher geteilt:
	/// mit OnAT.GetAccountTable (JalraRex/OnAT.Accounts.cs) im Build.
	/// </summary>
	internal partial class TzCurrencyDVManager : TzDBDataViewManager
	{
		#region FillSchema

		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			IxtaVik.TzCommandError error = base.FillSchema();
			System.Data.DataTable dtAccountTypes = null;
			error = OnAT.GetAccountTable(this.TZ_CI, null, false, ref dtAccountTypes);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Add the tables to the client out-dataset
			this.TZ_CI.AddOutTable(dtAccountTypes, null);
			// Return the result
			return error;
		}
		#endregion
	}
}
