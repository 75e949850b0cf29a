using System.Data;

namespace JalraRex 
{
	/// <summary>
	/// DataView manager for the fiscalYear view.
	/// </summary>
	/// <remarks>
	/// This service is special. Because this is the service 
	/// for the activation of the fiscal year, this is the only
	/// service which can have calls without fiscal year.
	/// </remarks>
	internal class TzFiscalYearDVManager : TzDBDataViewManager
	{

		#region TzFRTreeViewManagers

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzFiscalYearDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		protected override bool AlwaysWithSchema
		{
			get
			{
				return true;
			}
		}

		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvYearRange; }
		}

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

		#endregion
	}
}
