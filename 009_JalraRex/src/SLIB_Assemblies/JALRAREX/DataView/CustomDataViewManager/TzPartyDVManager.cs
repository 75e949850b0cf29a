using System.Data;

namespace JalraRex
{
	/// <summary>
	/// Party data view manager for access on the customer and creditor view.
	/// </summary>
	internal class TzPartyDVManager : TzDBDataViewManager
	{
		#region TzPartyDVManager

		/// <summary>
		/// Constructor of the class.
		/// </summary>
		/// <param name="TZ_CI">Current <see cref="T:JalraRex.TzNetClient">TzNetClient</see> object</param>
		internal TzPartyDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}
		#endregion

		#region FillSchema

		/// <summary>
		/// Delivers the schema for the client.
		/// </summary>
		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			// Return the result
			return base.FillSchema();
		}

		#endregion

		#region DataViewType

		protected override IxtaVik.TzDataViewEnum DataViewType
		{
			get { return IxtaVik.TzDataViewEnum.dvParty; }
		}

		internal override bool IsVirtualView
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region FillDBTable/FillAllNullValueControls

		/// <summary>
		/// Fills the requested datatable by comm. manager and preview vat and statelabels.
		/// Called in responscommand.
		/// </summary>
		internal override IxtaVik.TzCommandError FillDBTable(IxtaVik.TzDBManager dbm, ref DataTable dtTable)
		{
			IxtaVik.TzCommandError error = base.FillDBTable(dbm, ref dtTable);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			m_dataView.MergeInfo(this.TZ_CI.ds_out);
			return error;
		}

		protected	override void OnPrepareExportedDS(TzNetClient TZ_CI, DataRow drImportSettings, DataSet ds, bool isForImport)
		{
			IxtaVik.TzFilter ignore = IxtaVik.TzFilter.EmptyFilter;
			ignore.String = drImportSettings["ignoreFilter"].ToString();
			if (ignore.Contains(IxtaVik.TzTable.tDebtor) || ignore.Contains(IxtaVik.TzTable.tCreditor))
			{
				if (ds.Tables.Contains("Person"))
				{
					DataTable dtPerson = ds.Tables["Person"];
					for (int i = 0; i < dtPerson.Rows.Count; i++)
					{
						DataRow dr = dtPerson.Rows[i];
						if (ignore.Contains(IxtaVik.TzTable.tCreditor) && (int)dr["personRoleFID"] == (int)IxtaVik.TzPersonRole.prCreditor)
						{
							dtPerson.Rows.RemoveAt(i);
							i--;
						}
						else if (ignore.Contains(IxtaVik.TzTable.tDebtor) && (int)dr["personRoleFID"] == (int)IxtaVik.TzPersonRole.prCustomer)
						{
							dtPerson.Rows.RemoveAt(i);
							i--;
						}
					}
				}
			}
			base.OnPrepareExportedDS(TZ_CI, drImportSettings, ds, isForImport);
		}
		#endregion

	}
}
