using System.Data;

namespace JalraRex
{
	internal class TzCurrencyDVManager : TzDBDataViewManager
	{
		#region TzCurrencyDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzCurrencyDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvCurrency; }
		}

		#endregion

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
