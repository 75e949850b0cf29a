using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalraRex
{
	/// <summary>
	/// we need all ID, search, text, isLocked-fields and costcenter,vatAccount for statement and in searchs
	/// </summary>
	internal partial class TzPostingDVManager : TzTransactionDVManager
	{
		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

		/// <summary>
		/// Delivers the posting schema as a clientside-reference-schema
		/// </summary>
		internal override IxtaVik.TzCommandError FillSchema()
		{
			// the dbm to get the data:
			IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(this.TZ_CI);
			// Every select runs before any AddOutTable call, so an early error return adds nothing
			// to the out-dataset.
			IxtaVik.TzCommandError error = base.FillSchema();
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the accounts
			DataTable dtAccountTypes = null;
			error = OnAT.GetAccountTable(this.TZ_CI, ref dtAccountTypes);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the vatCodes
			dbm.Table = IxtaVik.TzTable.tVAT;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzVATFilter.ftValue;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			dbm.Criteria.Add(IxtaVik.TzVATFilter.ftFGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzVATFilter.ftValue);
			DataTable dtVAT = null;
			error = dbm.dbSelect(out dtVAT);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// Get the currencys
			dbm.Table = IxtaVik.TzTable.tCurrency;
			dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzCurrencyFilter.ftBaseCurr;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			dbm.Criteria.Add(IxtaVik.TzCurrencyFilter.fpGuid, IxtaVik.TzSQLOperator.soEqual, this.TZ_CI.ClientID);
			dbm.Order.Add(IxtaVik.TzCurrencyFilter.ftBaseCurr);
			DataTable dtCurrency = null;
			error = dbm.dbSelect(out dtCurrency);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// We need the Costcenter informations also. For prosessing in TzPosting which maybe read the header only with less columns on some transaction operations.
			DataTable dtCostCenter = null;
			error = this.TZ_CI.GetCostCenterTable(true, null, true, ref dtCostCenter);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// We need the user-accounts in order the userFID is correct
			IxtaVik.TzDataTable dtUserAccount = new IxtaVik.TzDataTable(IxtaVik.TzTable.tUserAccount);
			// One row per login with only the login column set.
			List<string> logins = this.TZ_CI.sqlHelper.UserClientCache.FindUserLogins(this.TZ_CI.ClientGUID);
			foreach (string s in logins)
			{
				IxtaVik.TzDataRow dr = dtUserAccount.AddNewRow();
				dr[IxtaVik.TzUserAccountFilter.ftLogin].Value = s;
			}
			// We need the used reports also
			DataTable dtRep = null;
			error = TzReportsManager.SelectReportList(this.TZ_CI, true, dbm, IxtaVik.TzReportGroup.rgVAT, new IxtaVik.TzReportType[] { IxtaVik.TzReportType.VatQR }
					, this.TZ_CI.ClientID, -1, this.TZ_CI.VatPeriodID, this.TZ_CI.RepLanguageID, null, TzReportHelper.GetNotAllowedTypes(this.TZ_CI), ref dtRep, false, null);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			// The client looks this table up under this name.
			dtRep.TableName = "QRCodeReport";
			// Add the tables to the client out-dataset
			this.TZ_CI.AddOutTable(dtRep, null);
			this.TZ_CI.AddOutTable(dtAccountTypes, null);
			this.TZ_CI.AddOutTable(dtVAT, null);
			this.TZ_CI.AddOutTable(dtCurrency, null);
			this.TZ_CI.AddOutTable(dtCostCenter, null);
			this.TZ_CI.AddOutTable(dtUserAccount);
			// Return the result
			return error;
		}

		#endregion

		#region FillDBTable/FillAllNullValueControls

		/// <summary>
		/// Fills the requested datatable by comm. manager and preview vat and statelabels.
		/// Called in responscommand.
		/// </summary>
		internal override IxtaVik.TzCommandError FillDBTable(IxtaVik.TzDBManager dbm, ref DataTable dtPostings)
		{
			IxtaVik.TzCommandError error = base.FillDBTable(dbm, ref dtPostings);
			if (error != IxtaVik.TzCommandError.ceNone)
				return error;
			m_dataView.MergeInfo(this.TZ_CI.ds_out);
			error = this.HidePrivateAccountsPostings(this.TZ_CI, dtPostings);
			return error;
		}

		/// <summary>
		/// You only see and export posting of private accounts that have been created by you
		/// </summary>
		private IxtaVik.TzCommandError HidePrivateAccountsPostings(TzNetClient TZ_CI, DataTable dtPostings)
		{
			IxtaVik.TzCommandError error = IxtaVik.TzCommandError.ceNone;
			// Users with select rights on private accounts see all postings unchanged.
			if (!TZ_CI.Access(IxtaVik.TzAccessArea.STbPrivateAccounts, IxtaVik.TzAccessMethod.Select))
			{// get all private accounts
				IxtaVik.TzDBManager dbm = new IxtaVik.TzDBManager(TZ_CI)
				{
					Table = IxtaVik.TzTable.tAccount,
				};
				dbm.SelFlt = dbm.SelFlt.Empty | IxtaVik.TzAccountFilter.ftPkey;
				dbm.Criteria.Add(IxtaVik.TzAccountFrnFilter.ffPrivate, IxtaVik.TzSQLOperator.soEqual, true);
				dbm.Criteria.Add(IxtaVik.TzAccountFrnFilter.ffFGuid, IxtaVik.TzSQLOperator.soEqual, TZ_CI.ClientID);
				IxtaVik.TzDataTable dtAccount;
				error = dbm.dbSelect(out dtAccount);
				if (error != IxtaVik.TzCommandError.ceNone)
					return error;
				// With no private accounts for this client nothing is hidden and ceNone is
				// returned.
				if (dtAccount.Rows.Count > 0)
				{
					HashSet<Guid> hashIds = new HashSet<Guid>();
					string ids = string.Empty;
					foreach (IxtaVik.TzDataRow dr in dtAccount.Rows)
					{
						ids += string.IsNullOrEmpty(ids) ? string.Empty : " , ";
						ids += dr.PKey.StringTrimValue;
					}
					// For keys a and b the filter reads "accountFID in (a , b) OR vatAccountFID in
					// (a , b)", so postings whose VAT goes to a private account match too.
					DataRow[] drrs = dtPostings.Select(string.Format("accountFID in ({0}) OR vatAccountFID in ({0})", ids));
					// is there one posting of a private account
					if (drrs.Length > 0)
					{
						string hidden = TZ_CI.LocalizeString(this.hiddenStringID, null); 
						foreach (DataRow dr in drrs)
						{
							// transactionFID must be a non-null Guid here, or the cast throws.
							Guid guid = (Guid)dr["transactionFID"];
							if (!hashIds.Contains(guid))
								hashIds.Add(guid);
						}
						IxtaVik.TzDataRow emptyRow = new IxtaVik.TzPostingDataRow();
						// Every posting of an affected transaction is blanked, not only the lines
						// booked on the private account itself.
						foreach (DataRow dr in dtPostings.Rows)
						{
							// Rows the current user created stay visible. A missing userFID column
							// or a null userFID counts as someone else's, so the row is blanked.
							if (!dtPostings.Columns.Contains("userFID") || dr.IsNull("userFID") || (int)dr["userFID"] != TZ_CI.UserID)
							{
								if (hashIds.Contains((Guid)dr["transactionFID"]))
								{
									// The row takes the values of a new posting row, and then its
									// text is replaced by the localized hidden label.
									emptyRow.ExportToDataRow(dr);
									dr["text"] = hidden;
								}
							}
						}
					}
				}
			}
			return error;
		}
		protected override void OnPrepareExportedDS(TzNetClient TZ_CI, DataRow drImportSettings, DataSet ds, bool isForImport)
		{
			DataTable dtPosting = ds.Tables["Posting"];
			if (dtPosting != null)
			{
				// Exported postings are hidden the same way as displayed ones. A failure throws,
				// so the export stops rather than going out unhidden.
				IxtaVik.TzCommandError error = HidePrivateAccountsPostings(TZ_CI, dtPosting);
				if (error != IxtaVik.TzCommandError.ceNone)
					throw new InvalidOperationException(error.ToString());
			}
			base.OnPrepareExportedDS(TZ_CI, drImportSettings, ds, isForImport);
		}
		#endregion
	}
}
