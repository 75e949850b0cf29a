using System.Data;

namespace JalraRex
{
	/// <summary>
	/// Schema der Zahlungsansichten (Konten), aus TzPaymentDVManager.cs hierher geteilt: mit OnAT.GetAccountTable
	/// (JalraRex/OnAT.Accounts.cs) im Build.
	/// </summary>
	internal abstract partial class TzPaymentDVManager : TzTransactionDVManager
	{
		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			IxtaVik.TzCommandError error = base.FillSchema();
			DataTable dtAccountTypes = null;
			error = OnAT.GetAccountTable(this.TZ_CI, ref dtAccountTypes);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			this.TZ_CI.AddOutTable(dtAccountTypes, null);
			return error;
		}
	}
}
