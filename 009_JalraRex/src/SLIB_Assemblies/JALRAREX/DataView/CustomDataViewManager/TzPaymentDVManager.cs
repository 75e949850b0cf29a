using System.Data;

namespace JalraRex
{
	internal abstract class TzPaymentDVManager : TzTransactionDVManager
	{
		internal TzPaymentDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		public virtual bool IsConfirmed
		{
			get
			{
				return false;
			}
		}

		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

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
		#endregion
	}
}
