/*
 * Checks each imported VAT period group row's period and group references against the parent
 * import's ID mappings, accepting unmapped groups that already exist in the database. When export
 * is limited to one VAT period, it also narrows the export criteria to that period.
 */
using System ;
using System.Windows ;
using System.Security ;
using System.Security.Cryptography ;

namespace JalraRex
{
	internal class TzVATPeriodGroupManager : TzTableManager
	{
		#region Properties
		internal override IxtaVik.TzTable TableEnum { get { return IxtaVik.TzTable.VATPeriodGroup ; } }
		#endregion

		internal override IxtaVik.TzCommandError OnCheckRow(IxtaVik.TzDataRow row)
		{
			int nVATPeriodID = row[ IxtaVik.TzVATPeriodGroupFilter.VATPeriodID ].IntValue ;
			int nVATPeriodGroupID = -1 ;
			// -1 marks an unset period. A set period must map through parent.FindID or the row
			// fails with E2503. An unset period is filled from parent.vatPeriodID only for a new
			// client and otherwise stays -1.
			if (nVATPeriodID != -1)
			{
				if (parent.FindID(IxtaVik.TzTable.VATPeriod, nVATPeriodID, ref nVATPeriodGroupID))
					row[ IxtaVik.TzVATPeriodGroupFilter.VATPeriodID ].Value = nVATPeriodGroupID ;
				else
					return IxtaVik.TzCommandError.E2503VATPeriodIDNotFound ;
			}
			else if ( parent.IsNewClient )
			{
				row[ IxtaVik.TzVATPeriodGroupFilter.VATPeriodID ].Value = this.parent.vatPeriodID ;
			}
			
			Guid guidVATGroupID = row[ IxtaVik.TzVATPeriodGroupFilter.VATGroupID ].GuidValue ;
			Guid GuidVATGroupID = Guid.Empty ;
			if (parent.FindID(IxtaVik.TzTable.VATGroup, guidVATGroupID, ref GuidVATGroupID))
				row[ IxtaVik.TzVATPeriodGroupFilter.VATGroupID ].Value = GuidVATGroupID ;
			else
			{
				// A group GUID with no mapping is still accepted if the VATGroup table already
				// holds a row with that GUID, and the row then keeps its GUID unchanged. A count
				// of zero fails with E2504.
				int nRecords = 0 ;
				this.dbm.Table = IxtaVik.TzTable.VATGroup ;
				this.dbm.Criteria.Add(IxtaVik.TzVATGroupFilter.GUID, IxtaVik.TzSQLOperator.EqualTo, guidVATGroupID, true) ;
				IxtaVik.TzCommandError err = this.dbm.dbCount(out nRecords) ;
				if (err != IxtaVik.TzCommandError.OK)
					return err ;
				if (nRecords == 0)
					return IxtaVik.TzCommandError.E2504VATGroupIDNotFound ;
			}
			
			return base.OnCheckRow(row) ;
		}
		internal override IxtaVik.TzCommandError PrepareExportCriteria(IxtaVik.TzCriteria criteria)
		{
			if (this.parent.ExportKind == IxtaVik.TzExportKind.OneVATPeriod)
			{
				IxtaVik.TzDataTable dtVATPeriod = null ;
				IxtaVik.TzCommandError err = this.parent.FindData(ref dtVATPeriod, IxtaVik.TzTable.VATPeriod,
					IxtaVik.TzVATPeriodFilter.Primary, null, new IxtaVik.TzOrder(IxtaVik.TzVATPeriodFilter.Code, IxtaVik.SortOrder.Descending)) ;
				if (err != IxtaVik.TzCommandError.OK)
					return err ;

				// FindData sorts periods by Code descending, so row 0 is the period with the
				// greatest code, and only groups of that period are exported.
				int nVATPeriodGroupID = dtVATPeriod.Rows[0].ID ;
				criteria.Add(IxtaVik.TzVATPeriodGroupFilter.VATPeriodID, IxtaVik.TzSQLOperator.EqualTo, nVATPeriodGroupID, true) ;
			}

			return base.PrepareExportCriteria(criteria) ;
		}
	}
}
