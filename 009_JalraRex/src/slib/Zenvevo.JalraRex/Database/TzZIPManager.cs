/*
 * Removes duplicate and code-less ZIP rows, first from the ZIP table already in the database and
 * then from the incoming table, before handing the import to the base class. Both passes share one
 * set of trimmed Code|ZipCode|City keys. As a result, an incoming row matching a stored row or an
 * earlier incoming row is dropped.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using System.Windows ;
using System.Security ;
using System.Security.Cryptography ;

namespace JalraRex
{
	internal class TzZIPManager : TzTableManager
	{
		#region Properties
		internal override IxtaVik.TzTable TableEnum { get { return IxtaVik.TzTable.ZIP ; } }
		#endregion

		internal override void Init()
		{
			base.Init () ;
			this.isRemoveDuplicatedRows = true ;
			this.bulkInsert = true ;
		}
		internal override IxtaVik.TzCommandError Import()
		{
			this.dbm.Table = TableEnum ;
			IxtaVik.TzDataTable dtResult = null ;
			this.dbm.SelFlt = this.dbm.SelFlt.All ;
			IxtaVik.TzCommandError err = this.dbm.dbSelect(out dtResult) ;
			if (err != IxtaVik.TzCommandError.OK)
				return err ;

			// Keys compare case-insensitively, so "A|8000|Zurich" and "a|8000|ZURICH" count as the
			// same record, and the later stored row is deleted.
			HashSet<string> existsSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase) ;
			ArrayList deleteIDs = new ArrayList() ;
			bool bDup = false ;
			bool bEmpty = false ;
			foreach (IxtaVik.TzDataRow dr in dtResult.Rows)
			{
				string str = GetCombineString(dr) ;
				if (existsSet.Contains(str))
				{
					bDup = true ;
					deleteIDs.Add(dr.ID) ;
				}
				else if (string.IsNullOrEmpty(dr[IxtaVik.TzZipCodeFilter.Code].StringTrimValue))
				{
					bEmpty = true ;
					deleteIDs.Add(dr.ID) ;
				}
				else
					existsSet.Add(str) ;
			}
			// Each warning is added at most once per pass, however many rows triggered it, and
			// only after the delete succeeded.
			if (deleteIDs.Count > 0)
			{
				this.dbm.Table = TableEnum ;
				this.dbm.Criteria.Add(IxtaVik.TzZipCodeFilter.ID, IxtaVik.TzSQLOperator.In, deleteIDs, true) ;
				err = this.dbm.dbDeleteSplit(deleteIDs) ;
				if (err != IxtaVik.TzCommandError.OK)
					return err ;
				
				if (bDup)
				{
					err = this.AddError(new IxtaVik.TzWarningItem(IxtaVik.TzCommandError.W1304SameRecordExists, new IxtaVik.TzDataRow(IxtaVik.TzTable.ZIP), null)) ;
					if (err != IxtaVik.TzCommandError.OK)
						return err ;
				}
				if (bEmpty)
				{
					err = this.AddError(new IxtaVik.TzWarningItem(IxtaVik.TzCommandError.W3101SomeValuesAreMissing, new IxtaVik.TzDataRow(IxtaVik.TzTable.ZIP), null)) ;
					if (err != IxtaVik.TzCommandError.OK)
						return err ;
				}
			}


			bDup = false ;
			bEmpty = false ;
			if (dt != null)
			{
				IxtaVik.TzDataTable dt0 = new IxtaVik.TzDataTable(this.TableEnum, dt) ;
				int i = 0 ;
				// i advances only when a row is kept, because RemoveAt shifts the next row into
				// position i.
				while (i < dt0.Rows.Count)
				{
					IxtaVik.TzDataRow dr0 = dt0.Rows[i] ;
					string str = GetCombineString(dr0) ;
					if (existsSet.Contains(str))
					{
						bDup = true ;
						dt0.Rows.RemoveAt(i) ;
					}
					else if (string.IsNullOrEmpty(dr0[IxtaVik.TzZipCodeFilter.Code].StringTrimValue))
					{
						bEmpty = true ;
						dt0.Rows.RemoveAt(i) ;
					}
					else
					{
						existsSet.Add(str) ;
						i++ ;
					}
				}
				if (bDup)
				{
					err = this.AddError(new IxtaVik.TzWarningItem(IxtaVik.TzCommandError.W1304SameRecordExists, new IxtaVik.TzDataRow(IxtaVik.TzTable.ZIP), null)) ;
					if (err != IxtaVik.TzCommandError.OK)
						return err ;
				}
				if (bEmpty)
				{
					err = this.AddError(new IxtaVik.TzWarningItem(IxtaVik.TzCommandError.W3101SomeValuesAreMissing, new IxtaVik.TzDataRow(IxtaVik.TzTable.ZIP), null)) ;
					if (err != IxtaVik.TzCommandError.OK)
						return err ;
				}

				// The filtered rows, exported with the primary filter, replace this.dt, so
				// base.Import works on the cleaned set.
				this.dt = dt0.Export(IxtaVik.TzFilter.EmptyFilter | dt0.TableInfo.FilterPrimary) ;
			}

			return base.Import() ;
		}
		internal override IxtaVik.TzCommandError OnCheckRow(IxtaVik.TzDataRow row)
		{
			// Whitespace-only codes fail too, since the value is trimmed before the check.
			if ( string.IsNullOrEmpty( row[ IxtaVik.TzZipCodeFilter.Code ].StringTrimValue ) )
				return IxtaVik.TzCommandError.E3100GBMissingCode ;

			return base.OnCheckRow(row) ;
		}
		private string GetCombineString(IxtaVik.TzDataRow dr)
		{
			// Values are trimmed before joining; for example, Code " A1 ", ZipCode "8000" and City
			// "Bern" give "A1|8000|Bern".
			string str =
				string.Format("{0}|{1}|{2}",
					dr[IxtaVik.TzZipCodeFilter.Code].StringTrimValue,
					dr[IxtaVik.TzZipCodeFilter.ZipCode].StringTrimValue,
                    dr[IxtaVik.TzZipCodeFilter.City].StringTrimValue) ;
			return str ;
		}
	}
}
