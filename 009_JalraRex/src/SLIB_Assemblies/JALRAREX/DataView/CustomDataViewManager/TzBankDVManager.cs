namespace JalraRex
{
	/// <summary>
	/// DataView manager for the bank data view.
	/// </summary>
	internal class TzBankDVManager : TzDBDataViewManager
	{

		#region TzBankDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzBankDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvBank; }
		}

		#endregion

		#region FillSchema

		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the countries:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			IxtaVik.TzCommandError error = base.FillSchema();
			dbm.Table = IxtaVik.TzTable.tCountry;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzCountryFilter.ftValue | IxtaVik.TzCountryFilter.ftText;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			dbm.Criteria.Add(IxtaVik.TzCountryFilter.ftFGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzCountryFilter.ftText);// The layout engine requests an order by the selected filters.
			System.Data.DataTable dtCountry = null;
			error = dbm.dbSelect(out dtCountry);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Add the tables to the client out-dataset
			TZ_CI.AddOutTable(dtCountry, null);
			// Return the result
			return error;
		}

		#endregion

	}
}
