using System.Data;

namespace JalraRex 
{
	/// <summary>
	/// Schema der Ansicht der Geschäftsjahre (Bilanzkonten für das Ergebniskonto), aus TzFiscalYearDVManager.cs hierher
	/// geteilt: mit OnAT.GetAccountTable (JalraRex/OnAT.Accounts.cs) im Build.
	/// </summary>
	internal partial class TzFiscalYearDVManager : TzDBDataViewManager
	{
		internal override IxtaVik.TzCommandError FillSchema()
		{
			IxtaVik.TzCommandError error = base.FillSchema();
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			DataTable dtAccountTypes = null;
			error = OnAT.GetAccountTable(this.TZ_CI, (IxtaVik.TzAccountTypeEnum)IxtaVik.TzAccountType.atBalance, ref dtAccountTypes);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Add the tables to the client out-dataset
			this.TZ_CI.AddOutTable(dtAccountTypes, null);
			return error;
		}
	}
}
