using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient: INetClient
	{
		#region local commands
		internal TzCommandError Archive()
		{
			TzCommandError result;

			#region check on input values
			result = CheckOnInputValues(TZ_CI.ds_in, "FiscalYear",
				1, new object[] { "fiscalYearID", "System.Int32" });
			if(result != TzCommandError.eNoError)
				return result;
			#endregion

			int fiscalYearID = (int)TZ_CI.ds_in.Tables["FiscalYear"].Rows[0]["fiscalYearID"];
			TzDBManager dbFY = new TzDBManager(TZ_CI);
			TzDataTable dataFY = null;

			dbFY.Table = TzTable.tzFiscalYear;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.tzftDateFrom | TzFiscalYearFilter.tzftDateUntil | TzFiscalYearFilter.tzftProfitAndLossAccountID;
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftFiscalYearID, TzSQLOperator.tzopEqual, fiscalYearID);
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);

			result = dbFY.dbSelect(out dataFY);
			if(result != TzCommandError.eNoError)
				return result;

			if(dataFY.Rows.Count == 0)
				return TzCommandError.eObbenix_ArchFiscalYear;

			TzDataTable dataNextFY = null;
			dbFY.Table = TzTable.tzFiscalYear;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.tzftDateFrom;
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftDateFrom, TzSQLOperator.tzopGreater, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);

			result = dbFY.dbSelect(out dataNextFY);
			if(result != TzCommandError.eNoError)
				return result;
			if(dataNextFY.Rows.Count == 0)
				return TzCommandError.eObbenix_ArchInvalidArchiveRange;

			string fileName = null;
			string textFileName = null;
			TzDataTable dataYear = null;
			dbFY.Table = TzTable.tzFiscalYear;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzFiscalYearFilter.tzftFiscalYearID | TzFiscalYearFilter.tzftDateFrom | TzFiscalYearFilter.tzftDateUntil | TzFiscalYearFilter.tzftTitle;
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftDateFrom, TzSQLOperator.tzopLessOrEqual, dataFY.Rows[0][TzFiscalYearFilter.tzftDateFrom].DateValue);
			dbFY.Criteria.Add(TzFiscalYearFilter.tzftClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Order.Add(TzFiscalYearFilter.tzftDateFrom, SortOrder.tsAscendent);

			result = dbFY.dbSelect(out dataYear);
			if(result != TzCommandError.eNoError)
				return result;
			int dyCount = dataYear.Rows.Count - 1;
			DateTime tdate = dataYear.Rows[dyCount][TzFiscalYearFilter.tzftDateUntil].DateValue;
			DateTime ftdate = dataYear.Rows[0][TzFiscalYearFilter.tzftDateFrom].DateValue;
			textFileName = string.Format("{0}-{1}-{2}", TzUtils.CreateClientXMLName(ClientCode, ClientName),
				ftdate.ToString("ddMMyyyy"), tdate.ToString("ddMMyyyy"));

			System.Collections.Generic.List<int> deleteFiscalYearIDs = new System.Collections.Generic.List<int>(dataYear.Rows.Count);
			foreach(TzDataRow dr in dataYear)
				deleteFiscalYearIDs.Add(dr.ID);

			TzErrorProtocol ep = new TzErrorProtocol(TzTable.tzTransaction);
			System.Collections.Generic.HashSet<Guid> epUniqueTransactions = new System.Collections.Generic.HashSet<Guid>();
			TzDataTable postingBalanceIncorrect = null;
			dbFY.Table = TzTable.tzPosting;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzPostingFilter.tzptGuid;
			dbFY.FrnFlt = dbFY.FrnFlt.Empty | TzPostingFrnFilter.tzptDocDate | TzPostingFrnFilter.tzptModifyDate;
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptModifyDate, TzSQLOperator.tzopLessOrEqual, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptPostingBalanceIncorrect, TzSQLOperator.tzopEqual, false);
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptPostingBalanceIncorrectForSend, TzSQLOperator.tzopEqual, false);
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			result = dbFY.dbSelect(out postingBalanceIncorrect);
			if(result != TzCommandError.eNoError)
				return result;
			foreach(TzDataRow dr in postingBalanceIncorrect.Rows)
			{
				if(!epUniqueTransactions.Contains(dr[TzPostingFilter.tzptGuid].GuidValue))
				{
					epUniqueTransactions.Add(dr[TzPostingFilter.tzptGuid].GuidValue);
					ep.Add(new TzErrorItem(TzCommandError.eObbenix_ArchPostingsBalanceIncorrect, dr));
				}
			}

			dbFY.Table = TzTable.tzPosting;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzPostingFilter.tzptGuid;
			dbFY.FrnFlt = dbFY.FrnFlt.Empty | TzPostingFrnFilter.tzptDocDate | TzPostingFrnFilter.tzptModifyDate | TzPostingFrnFilter.tzptTransactionLink;
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptModifyDate, TzSQLOperator.tzopLessOrEqual, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptTransactionLinkDocDate, TzSQLOperator.tzopGreater, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.Add(TzPostingFrnFilter.tzptClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Criteria.Add(TzPostingFilter.tzptTXID, TzSQLOperator.tzopSame, TzPostingFilter.tzptGuid);
			result = dbFY.dbSelect(out postingBalanceIncorrect);
			if(result != TzCommandError.eNoError)
				return result;
			foreach(TzDataRow dr in postingBalanceIncorrect.Rows)
			{
				if(!epUniqueTransactions.Contains(dr[TzPostingFilter.tzptGuid].GuidValue))
				{
					epUniqueTransactions.Add(dr[TzPostingFilter.tzptGuid].GuidValue);
					ep.Add(new TzErrorItem(TzCommandError.eObbenix_ArchPostingTransactionLinkOverYears, dr));
				}
			}
			if(ep.Count > 0)
			{
				this.AddOutTable(ep.ToDataTable());
				result = TzCommandError.eObbenix_ArchPostingsError;
				return result;
			}

			using(DataSet ds = TzTypesSettings.CreateDS(false))
			{
				TelbeNix.TzExportSettings es = new TelbeNix.TzExportSettings();
				es.ExportKind = TzExportKind.tzexkDataFiscalYear;
				es.SystemDataState = IxtaVik.Shared.CheckState.Unchecked;
				es.MandalinkDocDate = tdate;
				es.MandalinkModifyDate = DateTime.MinValue;

				TzDataManager dm = new TzDataManager(this);
				dm.withValidation = false;
				dm.clientID = this.ClientID;
				result = dm.Export(es, ds);
				if(result != TzCommandError.eNoError)
					return result;

				ds.Tables["Client"].Rows[0]["name"] = string.Format("{0}-{1}-{2}", ClientName,
					ftdate.ToString("ddMMyyyy"), tdate.ToString("ddMMyyyy"));
				//Write To File
				fileName = TzTypesSettings.GetTempFileFullPath(textFileName + ".xml");
				ds.WriteXml(fileName, XmlWriteMode.WriteSchema);

				string zipFileName = TzTypesSettings.GetTempFileFullPath(textFileName + ".zip");
				string[] zipFileNames = new string[] { fileName };
				TzUtils.ZipAll(0, zipFileNames, zipFileName);

				TzUtils.DeleteFiles(zipFileNames);
				fileName = zipFileName;
			}

			DataTable dataBalanz = null;
			dbFY.Table = TzTable.tzBalance;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzBalanceFilter.tzbBalanceID | TzBalanceFilter.tzbKontoID |
				TzBalanceFilter.tzbNumCredit | TzBalanceFilter.tzbNumDebit | TzBalanceFilter.tzbAmountCredit |
				TzBalanceFilter.tzbAmountDebit | TzBalanceFilter.tzbAmountCreditFC | TzBalanceFilter.tzbAmountDebitFC |
				TzBalanceFilter.tzbResultCFCreditAmount | TzBalanceFilter.tzbResultCFDebitAmount;
			dbFY.FrnFlt = dbFY.FrnFlt.Empty | TzBalanceFrnFilter.tzbfDateFrom;
			dbFY.Criteria.Add(TzBalanceFrnFilter.tzbfClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Criteria.Add(TzBalanceFrnFilter.tzbfKey, TzSQLOperator.tzopIn, new System.Collections.Generic.List<int> { (int)TzBalanceKey.tzbkM, (int)TzBalanceKey.tzbkD });
			dbFY.Criteria.Add(TzBalanceFrnFilter.tzbfDateFrom, TzSQLOperator.tzopGreaterOrEqual, dataFY.Rows[0][TzFiscalYearFilter.tzftDateFrom].DateValue);
			dbFY.Order.Add(TzBalanceFilter.tzbKontoID);
			dbFY.Order.Add(TzBalanceFrnFilter.tzbfDateFrom, SortOrder.tsAscendent);
			result = dbFY.dbSelect(out dataBalanz);
			if(result != TzCommandError.eNoError)
				return result;

			TzDataTable dataAccount = null;
			dbFY.Table = TzTable.tzAccount;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzAccountFilter.tzaKontoID | TzAccountFilter.tzaAccountType |
							TzAccountFilter.tzaCarryForwardBalance | TzAccountFilter.tzaCarryForwardBalanceFC;
			dbFY.Criteria.Add(TzAccountFrnFilter.tzaClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Criteria.Add(TzAccountFilter.tzaAccountType, TzSQLOperator.tzopIn, new System.Collections.Generic.List<int> { (int)TzAccountType.tzatAssets, (int)TzAccountType.tzatLiabilities });
			dbFY.Order.Add(TzAccountFilter.tzaKontoID);
			result = dbFY.dbSelect(out dataAccount);
			if(result != TzCommandError.eNoError)
				return result;

			decimal plAssets = 0;
			decimal plLiabilitys = 0;
			foreach(TzDataRow dr in dataAccount.Rows)
			{
				DataRow[] drs = dataBalanz.Select(string.Format("accountFID = {0}", dr.ID), "fyDateFrom");

				decimal amountCredit = (decimal)drs[0]["amountCredit"];
				decimal amountDebit = (decimal)drs[0]["amountDebit"];
				decimal amountCreditFC = (decimal)drs[0]["amountCreditFC"];
				decimal amountDebitFC = (decimal)drs[0]["amountDebitFC"];
				decimal resultCFCreditAmount = (decimal)drs[0]["resultCFCreditAmount"];
				decimal resultCFDebitAmount = (decimal)drs[0]["resultCFDebitAmount"];
				int numCredit = (int)drs[0]["numCredit"];
				int numDebit = (int)drs[0]["numDebit"];
				decimal startingBalance = dr["startingBalance"].DecimalValue;
				decimal startingBalanceFC = dr["startingBalanceFC"].DecimalValue;

				for(int idrs = 1; idrs < drs.Length; idrs++)
				{
					DataRow dri = drs[idrs];
					dri["amountCredit"] = (decimal)dri["amountCredit"] - amountCredit;
					dri["amountDebit"] = (decimal)dri["amountDebit"] - amountDebit;
					dri["amountCreditFC"] = (decimal)dri["amountCreditFC"] - amountCreditFC;
					dri["amountDebitFC"] = (decimal)dri["amountDebitFC"] - amountDebitFC;
					//-----------------------------------------
					if(idrs == 1)
					{
						resultCFCreditAmount = (decimal)dri["resultCFCreditAmount"];
						resultCFDebitAmount = (decimal)dri["resultCFDebitAmount"];
					}
					//-----------------------------------------
					dri["resultCFCreditAmount"] = (decimal)dri["resultCFCreditAmount"] - resultCFCreditAmount;
					dri["resultCFDebitAmount"] = (decimal)dri["resultCFDebitAmount"] - resultCFDebitAmount;
					//-----------------------------------------
					dri["numCredit"] = (int)dri["numCredit"] - numCredit;
					dri["numDebit"] = (int)dri["numDebit"] - numDebit;

					dbFY.Table = TzTable.tzBalance;
					dbFY.DataRow = new TzDataRow(dri);
					dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzBalanceFilter.tzbAmountCredit | TzBalanceFilter.tzbAmountDebit |
							TzBalanceFilter.tzbAmountCreditFC | TzBalanceFilter.tzbAmountDebitFC |
							TzBalanceFilter.tzbResultCFCreditAmount | TzBalanceFilter.tzbResultCFDebitAmount |
							TzBalanceFilter.tzbNumCredit | TzBalanceFilter.tzbNumDebit;
					dbFY.Criteria.Add(TzBalanceFilter.tzbBalanceID, TzSQLOperator.tzopEqual, dbFY.DataRow.ID);
					result = dbFY.dbUpdate();
					if(result != TzCommandError.eNoError)
						return result;
				}

				int factor = 1;
				if(dr[TzAccountFilter.tzaAccountType].IntValue != (int)TzAccountType.tzatAssets)
					factor = -1;

				decimal cfb = startingBalance + factor * (amountDebit - amountCredit + resultCFDebitAmount - resultCFCreditAmount);
				decimal cfbFC = startingBalanceFC + factor * (amountDebitFC - amountCreditFC + resultCFDebitAmount - resultCFCreditAmount);
				if(dr[TzAccountFilter.tzaAccountType].IntValue == (int)TzAccountType.tzatAssets)
				{
					if(cfb > 0)
						plAssets += Math.Abs(cfb);
					else
						plLiabilitys += Math.Abs(cfb);
				}
				else
				{
					if(cfb < 0)
						plAssets += Math.Abs(cfb);
					else
						plLiabilitys += Math.Abs(cfb);
				}

				dbFY.Table = TzTable.tzAccount;
				dbFY.DataRow = dr;
				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzAccountFilter.tzaCarryForwardBalance | TzAccountFilter.tzaCarryForwardBalanceFC;
				dbFY.DataRow[TzAccountFilter.tzaCarryForwardBalance].Value = cfb;
				dbFY.DataRow[TzAccountFilter.tzaCarryForwardBalanceFC].Value = cfbFC;
				dbFY.Criteria.Add(TzAccountFilter.tzaKontoID, TzSQLOperator.tzopEqual, dr.ID);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;
			}

			DataRow[] psDrs = dataBalanz.Select(string.Format("accountFID = {0}", dataFY.Rows[0][TzFiscalYearFilter.tzftProfitAndLossAccountID].IntValue), "fyDateFrom");
			for(int idrs = 2; idrs < psDrs.Length; idrs++)
			{
				dbFY.Table = TzTable.tzBalance;
				dbFY.DataRow = new TzDataRow(psDrs[idrs]);

				dbFY.DataRow[TzBalanceFilter.tzbAmountDebit].Value = dbFY.DataRow[TzBalanceFilter.tzbAmountDebit].DecimalValue + plLiabilitys;
				dbFY.DataRow[TzBalanceFilter.tzbAmountCredit].Value = dbFY.DataRow[TzBalanceFilter.tzbAmountCredit].DecimalValue + plAssets;

				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzBalanceFilter.tzbAmountDebit | TzBalanceFilter.tzbAmountCredit;
				dbFY.Criteria.Add(TzBalanceFilter.tzbBalanceID, TzSQLOperator.tzopEqual, dbFY.DataRow.ID);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;
			}
			//delete Invoices

			TzDataTable archiveInvoices = null;
			dbFY.Table = TzTable.tzInvoice;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzInvoiceFilter.tzinvGuid;
			dbFY.FrnFlt = dbFY.FrnFlt.Empty | TzInvoiceFrnFilter.tzinvArchiveYear | TzInvoiceFrnFilter.tzinvArchiveYearNEW;
			dbFY.Criteria.Add(TzInvoiceFilter.tzinvClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Criteria.Add(TzInvoiceFilter.tzinvDocDate, TzSQLOperator.tzopLessOrEqual, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.GroupOperator(TzSQLGroupOperator.tzopand);
			dbFY.Criteria.BeginGroup();
			dbFY.Criteria.Add(TzInvoiceFrnFilter.tzinvArchiveYear, TzSQLOperator.tzopSame, 0);
			dbFY.Criteria.GroupOperator(TzSQLGroupOperator.tzopor);
			dbFY.Criteria.Add(TzInvoiceFrnFilter.tzinvModifyDate, TzSQLOperator.tzopGreater, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.EndGroup();
			dbFY.SetParam(TzFieldParam.tzParamDate1, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			result = dbFY.dbSelect(out archiveInvoices);
			if(result != TzCommandError.eNoError)
				return result;

			foreach(TzDataRow dr in archiveInvoices.Rows)
			{
				dr[TzInvoiceFilter.tzinvArchiveYear].Value = dr[TzInvoiceFrnFilter.tzinvArchiveYear].Value;
				dr[TzInvoiceFilter.tzinvArchiveYearNEW].Value = dr[TzInvoiceFrnFilter.tzinvArchiveYearNEW].Value;

				dbFY.DataRow = dr;
				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzInvoiceFilter.tzinvArchiveYear | TzInvoiceFilter.tzinvArchiveYearNEW;
				dbFY.Criteria.Add(TzInvoiceFilter.tzinvGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;

				Guid newTxGuid = Guid.NewGuid();

				dbFY.Table = TzTable.tzTransaction;
				dbFY.DataRow.Guid = newTxGuid;
				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzTransactionFilter.tzaGuid;
				dbFY.Criteria.Add(TzTransactionFilter.tzaGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.tzPosting;
				dbFY.DataRow[TzPostingFilter.tzptTXID].Value = Guid.Empty;
				dbFY.DataRow[TzPostingFilter.tzptGuid].Value = newTxGuid;
				dbFY.UpdFlt = dbFY.UpdFlt.Empty | TzPostingFilter.tzptGuid | TzPostingFilter.tzptTXID;
				dbFY.Criteria.Add(TzPostingFilter.tzptGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbUpdate();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.tzTransactionLink;
				dbFY.DataRow.Guid = newTxGuid;
				dbFY.Criteria.Add(TzTransactionLinkFilter.tzltTxLinkGuid, TzSQLOperator.tzopEqual, dr.Guid);
				dbFY.Criteria.GroupOperator(TzSQLGroupOperator.tzopor);
				dbFY.Criteria.Add(TzTransactionLinkFilter.tzltOpenItemLinkGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;
			}

			dbFY.Table = TzTable.tzInvoice;
			dbFY.SelFlt = dbFY.SelFlt.Empty | TzInvoiceFilter.tzinvGuid;
			dbFY.FrnFlt = dbFY.FrnFlt.Empty | TzInvoiceFrnFilter.tzinvArchiveYear | TzInvoiceFrnFilter.tzinvArchiveYearNEW;
			dbFY.Criteria.Add(TzInvoiceFilter.tzinvClientID, TzSQLOperator.tzopEqual, TZ_CI.ClientID);
			dbFY.Criteria.Add(TzInvoiceFilter.tzinvDocDate, TzSQLOperator.tzopLessOrEqual, ftdate);
			dbFY.Criteria.GroupOperator(TzSQLGroupOperator.tzopand);
			dbFY.Criteria.BeginGroup();
			dbFY.Criteria.Add(TzInvoiceFrnFilter.tzinvArchiveYear, TzSQLOperator.tzopSame, 0);
			dbFY.Criteria.GroupOperator(TzSQLGroupOperator.tzopor);
			dbFY.Criteria.Add(TzInvoiceFrnFilter.tzinvModifyDate, TzSQLOperator.tzopGreater, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			dbFY.Criteria.EndGroup();
			dbFY.SetParam(TzFieldParam.tzParamDate1, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue);
			result = dbFY.dbSelect(out archiveInvoices);
			if(result != TzCommandError.eNoError)
				return result;

			foreach(TzDataRow dr in archiveInvoices.Rows)
			{
				dbFY.Table = TzTable.tzInvoiceBalance;
				dbFY.Criteria.Add(TzInvoiceBalanceFilter.tzinbInvoiceGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.tzReminderDetail;
				dbFY.Criteria.Add(TzReminderDetailFilter.tzreInvoiceGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;

				dbFY.Table = TzTable.tzInvoice;
				dbFY.Criteria.Add(TzInvoiceFilter.tzinvGuid, TzSQLOperator.tzopEqual, dr.Guid);
				result = dbFY.dbDelete();
				if(result != TzCommandError.eNoError)
					return result;
			}

			result = DeleteFiscalYear(deleteFiscalYearIDs);
			if(result != TzCommandError.eNoError)
				return result;

			result = OnAT.CommitDeleted(this, DateTime.MinValue, dataFY.Rows[0][TzFiscalYearFilter.tzftDateUntil].DateValue, TZ_CI.ClientID, ep);
			if(result != TzCommandError.eNoError)
				return result;

			if(deleteFiscalYearIDs.Contains(TZ_CI.FiscalYearID))
			{
				TzDataTable otherFiscalYear = null;
				dbFY.Table = TzTable.tzFiscalYear;
				dbFY.TopValue = 1;
				dbFY.SelFlt = dbFY.SelFlt.All;
				dbFY.Criteria.Add(TzFiscalYearFilter.tzftClientID, TzSQLOperator.tzopEqual, ClientID);
				dbFY.Order.Add(TzFiscalYearFilter.tzftDateFrom, SortOrder.tsDescendent);
				result = dbFY.dbSelect(out otherFiscalYear);
				if(result != TzCommandError.eNoError)
					return result;
				if(otherFiscalYear.Rows.Count > 0)
					result = SetGlobalFiscalYear(otherFiscalYear.Rows[0].ID, DateTime.MinValue);
				if(result != TzCommandError.eNoError)
					return result;
			}

			TzQueryAttachment qa = new TzQueryAttachment("archive", fileName, false);
			sendQuery.Attachments.Add(qa);

			foreach(INetClient nc in Server.FindClientsByClientGUID(ClientGUID))
				nc.SendGlobalClients(this);

			return result;
		}
		#endregion
	}
}
