/*
 * Validates imported VAT rate rows by remapping their VAT, period and account references and
 * copying in the period code. It tags each row carrying an account number; when a tag comes back
 * through OnFixRow, the account number is paired with the tag's dbID in Accounts. PreImport
 * requires the VAT period and VAT managers to supply their data, and export can be limited to one
 * period.
 */
using System ;
using System.Data ;
using System.Windows ;
using System.Security ;
using System.Security.Cryptography ;

namespace JalraRex
{
	internal class TzVATRateManager : TzTableManager
	{
		#region Variable and Properties
		private DataTable dt_VATPeriods = null ;
		private DataTable dt_VATs = null ;
		/// <summary>
		/// Maps source account numbers (FixTag.intData1) to the tag's dbID. It is filled only by
		/// OnFixRow and recreated in Init.
		/// </summary>
		private TzImportHashtable hash_Account = null ;
		internal TzImportHashtable Accounts { get { return hash_Account ; } }
		internal override IxtaVik.TzTable TableEnum { get { return IxtaVik.TzTable.VATRate ; } }
		#endregion

		internal override void Init()
		{
			base.Init () ;
			hash_Account = new TzImportHashtable() ;
		}
		internal override IxtaVik.TzCommandError PreImport()
		{
			IxtaVik.TzCommandError err = base.PreImport () ;
			if (err != IxtaVik.TzCommandError.OK)
				return err ;
         
			TzBaseManager manager = parent.GetManager(IxtaVik.TzTable.VATPeriod) ;
			if (manager != null)
				((TzVATPeriodManager)manager).GetData(ref dt_VATPeriods) ;

			manager = parent.GetManager(IxtaVik.TzTable.VAT) ;
			if (manager != null)
				((TzVATManager)manager).GetData(ref dt_VATs) ;

			// Either table still being null means the package lacks VAT periods or VATs, which is
			// reported as an incomplete package.
			if (dt_VATPeriods == null || dt_VATs == null)
				return IxtaVik.TzCommandError.E2401VATPeriodIncompletePackage ;

			return err ;
		}
		internal override IxtaVik.TzCommandError Import()
		{
			IxtaVik.TzCommandError err = base.Import() ;
			return err ;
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

				// Rows are sorted by Code descending, so row 0 is the period with the greatest
				// code, and only rates of that period are exported.
				int nVATPeriodID = dtVATPeriod.Rows[0].ID ;
				criteria.Add(IxtaVik.TzVATRateFilter.VATPeriodID, IxtaVik.TzSQLOperator.EqualTo, nVATPeriodID, true) ;
			}

			return base.PrepareExportCriteria(criteria) ;
		}
		internal override IxtaVik.TzCommandError OnCheckRow(IxtaVik.TzDataRow row)
		{
			//
			//	VATID
			//
			int nVATID = row[IxtaVik.TzVATRateFilter.VATID].IntValue ;
			int nVATID2 = -1 ;
			// The VAT must both map through FindID and exist as a VAT row under the mapped ID;
			// otherwise the row fails with E2402.
			if (!parent.FindID(IxtaVik.TzTable.VAT, nVATID, ref nVATID2))
				return IxtaVik.TzCommandError.E2402VATIDNotFound ;
			nVATID = nVATID2 ;
			IxtaVik.TzDataRow row2 = parent.FindRow(IxtaVik.TzTable.VAT, IxtaVik.TzVATFilter.ID, nVATID, true) ;
			if (row2 == null)
				return IxtaVik.TzCommandError.E2402VATIDNotFound ;
			row[IxtaVik.TzVATRateFilter.VATID].Value = nVATID ;
			// den Satz trägt in diesem Schema die Zeile VATRate selbst (rate): die MWST-Zeile hat keinen, der übernommen würde


			//
			//	VATPeriodID
			//
			int nVATPeriodID = row[IxtaVik.TzVATRateFilter.VATPeriodID].IntValue ;
			// An unset period (-1) takes parent.vatPeriodID directly, without mapping. A set
			// period must map through FindID or the row fails with E2403.
			if (nVATPeriodID == -1)
			{
				nVATPeriodID = parent.vatPeriodID ;
				row[IxtaVik.TzVATRateFilter.VATPeriodID].Value = nVATPeriodID ;
			}
			else
			{
				int nPID = -1 ;
				if (parent.FindID(IxtaVik.TzTable.VATPeriod, nVATPeriodID, ref nPID))
				{
					nVATPeriodID = nPID ;
					row[IxtaVik.TzVATRateFilter.VATPeriodID].Value = nVATPeriodID ;
				}
				else
					return IxtaVik.TzCommandError.E2403VATPeriodIDNotFound ;
			}
			// The resolved period row must exist, and its Code is copied into the rate's
			// VATPeriodCode column.
			row2 = parent.FindRow(IxtaVik.TzTable.VATPeriod, IxtaVik.TzVATPeriodFilter.ID, nVATPeriodID, true) ;
			if (row2 == null)
				return IxtaVik.TzCommandError.E2403VATPeriodIDNotFound ;
			row[IxtaVik.TzVATRateFrnFilter.VATPeriodCode].Value = row2[IxtaVik.TzVATPeriodFilter.Code].Value ;


			//	AccountNo
			int nAccountNo = row[IxtaVik.TzVATRateFilter.VATAccountNo].IntValue ;
			// Without an account number, the account and the input-tax flag are taken from the VAT
			// manager's per-VAT maps when they hold the mapped VAT ID.
			if (nAccountNo == -1)
			{
				TzVATManager manager = parent.GetManager(IxtaVik.TzTable.VAT) as TzVATManager ;
				if (manager != null)
				{
					if (manager.vatAccounts.ContainsKey(nVATID))
					{
						nAccountNo = manager.vatAccounts[nVATID] ;
						row[IxtaVik.TzVATRateFilter.IsInputTax].Value = manager.vatIsInputTax[nVATID] ;
					}
				}
			}

			// If there is still no account and the client's USEVATRATE flag is set, a local import
			// fails with E2204. Other imports only record warning W2206 and continue.
			if (nAccountNo == -1)
			{
				this.dbm.Table = IxtaVik.TzTable.System ;
				this.dbm.SelFlt = this.dbm.SelFlt.Empty | IxtaVik.TzClientFilter.USEVATRATE ;
				this.dbm.Criteria.Add(IxtaVik.TzClientFilter.ID, IxtaVik.TzSQLOperator.EqualTo, this.parent.clientID, true) ;
				IxtaVik.TzDataTable dt = null ;
				IxtaVik.TzCommandError err = this.dbm.dbSelect(out dt) ;
				if (err != IxtaVik.TzCommandError.OK)
					return err ;
				if (dt.Rows[0][IxtaVik.TzClientFilter.USEVATRATE].BooleanValue)
				{
					if (this.parent.IsLocal)
						return IxtaVik.TzCommandError.E2204FileInvalidValue ;
					err = this.AddError(new IxtaVik.TzWarningItem(IxtaVik.TzCommandError.W2206ImportTemplateVatRateOrAccountNoNotSet, row, null)) ;
					if (err != IxtaVik.TzCommandError.OK)
						return err ;
				}
			}

			if (this.parent.IsLocal)
			{
				if (nAccountNo != -1)
				{
					int nAccAccountID = -1 ;
					if (!parent.FindID(IxtaVik.TzTable.Account, nAccountNo, ref nAccAccountID))
						return IxtaVik.TzCommandError.E2203AccountNoNotFound ;
					row[IxtaVik.TzVATRateFilter.VATAccountNo].Value = nAccAccountID ;
				}
			}
			else
			{
				// When accounts are part of this import, the account reference is cleared to -1.
				// Otherwise, as in the local case, a given number must map through FindID or the
				// row fails with E2203.
				if (this.parent.ImportFilter.Contains(IxtaVik.TzTable.Account))
				{
					row[IxtaVik.TzVATRateFilter.VATAccountNo].Value = -1 ;
				}
				else
				{
					if (nAccountNo != -1)
					{
						int nAccAccountID = -1 ;
						if (!parent.FindID(IxtaVik.TzTable.Account, nAccountNo, ref nAccAccountID))
							return IxtaVik.TzCommandError.E2203AccountNoNotFound ;
						row[IxtaVik.TzVATRateFilter.VATAccountNo].Value = nAccAccountID ;
					}
				}
			}

			// nAccountNo still holds the source account number, not the mapped ID, so the tag
			// carries the number that OnFixRow later pairs with the stored row.
			if (nAccountNo > 0)
				AddFixTag(row,
					new FixTag()
					{
						intData1 = nAccountNo,
					}) ;

			return base.OnCheckRow (row) ;
		}

		internal override void OnFixRow(FixTag tag)
		{
			hash_Account.Add(tag.intData1, tag.dbID) ;
		}
	}
}
