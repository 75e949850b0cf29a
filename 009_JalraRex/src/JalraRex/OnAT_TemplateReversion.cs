using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Contains all on- functions of category AT general transactions.
	/// </summary>
	internal partial class OnAT : SQLTransaction
	{
		// bllOnGetTemplate, bllOnGetTemplateList, bllOnSaveTemplate und bllOnDeleteTemplate stehen im Build in
		// OnAT_TemplateReversion.Templates.cs (dorthin verschoben)

		/// <summary>
		/// Makes reversal of all transactions listed in a table.<br/>
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input tables and parameters:</b></para>
		/// <code>
		/// Transaction [1..N]
		/// -clientFID [int] // Refers to the organization.
		/// -fiscalYearFID [int] // Refers to the fiscal year.
		/// -transactionID [Guid] // Primary key. 
		/// -docNumber [string] // Document number of the transaction.
		/// 
		/// ReverseFilter [1]
        /// -swapDebit [bool] // True if existing debit/credit values are to be swapped rather than made to have opposite sign.
        /// -useCustomText [bool] // True if custom validated text shall be put into transactions being generated.
        /// -customText [string] // The custom text to be embedded in the generated transactions.
        /// -docGroup [string] // The document group to use for the resulting transaction.
        /// 
        /// VATConvertion [0..N]
        /// -originalID [int] // Refers to the line the convertion applies to.
        /// -convertionID [int] // New status. VATConvertionType
		/// </code>
		/// </remarks>
		internal static TzCommandError bllReverseTransaction(TzNetClient TZ_CI)
		{
			TzCommandError ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Transaction", -1, new object[]{"transactionID", "System.Guid"});				
			if (ret != TzCommandError.OK) return ret;
			ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "ReverseFilter", 1, new object[]{ "swapDebit", "System.Boolean", "useCustomText", "System.Boolean", "customText", "System.String", -1, "docGroup", "System.String", -1 });		
			if (ret != TzCommandError.OK) return ret;
			TzDBManager dbMgr = new TzDBManager(TZ_CI);
			DataTable requestTable = TZ_CI.ds_in.Tables["Transaction"], configTable = TZ_CI.ds_in.Tables["ReverseFilter"];			
			DataRow dataRow = configTable.Rows[0];
			bool swapDebit = (bool)dataRow["swapDebit"];
			bool useCustomText = (bool)dataRow["useCustomText"];
			string customText = (string)dataRow["customText"];
			string docGroup = (string)dataRow["docGroup"];
			DataTable optionalVATConvertionTable = null;
			if (CheckOnOptionalInputValues(TZ_CI.ds_in, "VATConvertion", -1, new object[]{"originalID", "System.Int32", "convertionID", "System.Int32"}) == TzCommandError.OK)
				optionalVATConvertionTable = TZ_CI.ds_in.Tables["VATConvertion"];
			DataTable transactionTab = null;
			dbMgr.Table = TzTable.Transaction;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzTransactionFrnFilter.DocGroupMasterFID;
			dbMgr.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.In, TableColumnToArray(requestTable, "transactionID"));
			dbMgr.Criteria.Add(TzTransactionFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);				// support only original FY							
			ret = dbMgr.dbSelect(out transactionTab);
			if (ret != TzCommandError.OK) return ret;			
			transactionTab.Columns.Add("warningDocDate", typeof(bool));
			// Posting
			DataTable postingTab = null;
			dbMgr.Table = TzTable.Posting;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.In, TableColumnToArray(transactionTab, "transactionID"));
			ret = dbMgr.dbSelect(out postingTab);
			if (ret != TzCommandError.OK) return ret;						// selhala cteni																			
			// Invoice
			DataTable invoiceTab = null;
			dbMgr.Table = TzTable.Invoice;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzInvoiceFilter.TransactionFID, TzSQLOperator.In, TableColumnToArray(transactionTab, "transactionID"));
			ret = dbMgr.dbSelect(out invoiceTab);
			if (ret != TzCommandError.OK) return ret;			
			TzTransactionDataRow transactionCDR = new TzTransactionDataRow();
			TzPostingDataRow postingCDR = new TzPostingDataRow();
			DataTable newPostingTab = postingTab.Clone();
			DataTable newTransactionTab = transactionTab.Clone();
			TzDataTable linkTab = new TzDataTable(TzTable.TransactionLink);
			TzDataTable dbTransactionTab = null;
			dbMgr.Table = TzTable.FiscalYear;
			dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzFiscalYearFilter.FromDate;
			dbMgr.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbMgr.Order.Add(TzFiscalYearFilter.FromDate, SortOrder.Descending);
			ret = dbMgr.dbSelect(out dbTransactionTab);
			if (ret != TzCommandError.OK) return ret;			
			Hashtable originalDocs = new Hashtable();
			foreach(DataRow dr in requestTable.Rows)
			{
				TzDataRow fdr = new TzDataRow(dr); 
				originalDocs.Add(fdr.Guid, fdr);
			}
			DateTime docDate = DateTime.MinValue;
			foreach(DataRow dr in transactionTab.Rows)
			{				
				TzDataRow idr = new TzDataRow(dr); 
				if (docDate == DateTime.MinValue)
					docDate = (DateTime)dr["docDate"];
				if (docDate != (DateTime)dr["docDate"])
					return TzCommandError.ReverseDatesNotEqual;
			}
			TzErrorProtocol errProtocol = new TzErrorProtocol(TzTable.Transaction);
			TzDataManager importer = new TzDataManager(TZ_CI, true);
			Dictionary<Guid, TzDataRow> additionalActions = new Dictionary<Guid, TzDataRow>();
			foreach(DataRow dr in transactionTab.Rows)
			{
				transactionCDR.Import(dr);				
				TzDataRow linkCDR = new TzTransactionLinkDataRow();
				linkCDR[TzTransactionLinkFilter.OrigTransactionFID].Value = transactionCDR.Guid;				
				TzDataRow originalDocCdr = (TzDataRow)originalDocs[transactionCDR.Guid];
				transactionCDR.Guid = Guid.NewGuid();
				if (transactionCDR[TzTransactionFilter.TransactionTypeFID].IntValue != (int)TzTransactionType.GeneralTransaction && transactionCDR[TzTransactionFilter.TransactionTypeFID].IntValue != (int)TzTransactionType.StartupTransaction)	// general & startup does not make any reverse
					transactionCDR[TzTransactionFilter.TransactionTypeFID].Value = (int)TzTransactionType.GeneralTransaction;
				transactionCDR[TzTransactionFilter.DocDate].Value = transactionCDR[TzTransactionFilter.DocDate].DateValue.AddDays(1);
				transactionCDR[TzTransactionFilter.DocGroup].Value = docGroup;
				transactionCDR[TzTransactionFilter.DocNumber].Value = originalDocCdr[TzTransactionFilter.DocNumber].IntValue;
				transactionCDR[TzTransactionFrnFilter.DocGroupMasterFID].Value = originalDocCdr[TzTransactionFrnFilter.DocGroupMasterFID].IntValue;
				dr["warningDocDate"] = transactionCDR[TzTransactionFrnFilter.WarningDocDate].Value = originalDocCdr[TzTransactionFrnFilter.WarningDocDate].Value;
				if (transactionCDR[TzTransactionFilter.HasDocument].BooleanValue)				// attached document is cloned below
					additionalActions.Add(transactionCDR.Guid, new TzDataRow(dr));
				ret = TransactionRowProcessing(TZ_CI, transactionCDR, null, null);
				if (ret != TzCommandError.OK) return ret;
				foreach(DataRow pdr in postingTab.Select("transactionFID = '" + originalDocCdr.Guid + "'"))			// find in detail transactions corresponding to this one			
				{
					if (((bool)pdr["isInvisible"]) == true)			// if posting is invisible we can't process this transaction at all
					{
						errProtocol.Add(new TzErrorItem(TzCommandError.InvisiblePostingFound, transactionCDR));
						return TzCommandError.InvisiblePostingFound;
					}
					postingCDR.Import(pdr);
					postingCDR[TzPostingFilter.TransactionFID].Value = transactionCDR.PKey.Value;
					postingCDR[TzPostingFilter.ID].Value = Guid.Empty;
					postingCDR[TzPostingFilter.IsBasic].Value = true;
					if (swapDebit)
						postingCDR[TzPostingFilter.IsDebit].Value = !postingCDR[TzPostingFilter.IsDebit].BooleanValue;
					else
					{
						postingCDR[TzPostingFilter.VATForeignValue].Value = -postingCDR[TzPostingFilter.VATForeignValue].DecimalValue;
						postingCDR[TzPostingFilter.VATLocalValue].Value = -postingCDR[TzPostingFilter.VATLocalValue].DecimalValue;
						postingCDR[TzPostingFilter.BaseForeignValue].Value = -postingCDR[TzPostingFilter.BaseForeignValue].DecimalValue;
						postingCDR[TzPostingFilter.BaseLocalValue].Value = -postingCDR[TzPostingFilter.BaseLocalValue].DecimalValue;
					}
					if (useCustomText)
						postingCDR[TzPostingFilter.Comment].Value = customText;
					dbMgr.Table = TzTable.Posting;
					dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzPostingFilter.IsBasic;
					dbMgr.DataRow[TzPostingFilter.IsBasic].Value = true;
					// Vat Convertion
					if (optionalVATConvertionTable != null && postingCDR[TzPostingFilter.OriginalID].IntValue != -1)			// only if we are converting an original posting
					{
						DataRow[] convertionRecords = optionalVATConvertionTable.Select(String.Format("originalID = {0}", postingCDR[TzPostingFilter.OriginalID].IntValue));
						if (convertionRecords.Length >= 1)
							postingCDR[TzPostingFilter.OriginalID].Value = convertionRecords[0]["convertionID"];
					}
					postingCDR.ExportToDataRow(newPostingTab, null, -1);
					newPostingTab.ImportRow(pdr);
				}
				// Conneect forked transaction together
				linkCDR[TzTransactionLinkFilter.NewTransactionFID].Value = transactionCDR.Guid;
				linkTab.Rows.Add(linkCDR);				
				transactionCDR.ExportToDataRow(newTransactionTab, null, -1);
				newTransactionTab.ImportRow(dr);
			}
			if (errProtocol.Count > 0)
			{
				TZ_CI.ds_out.Tables.Add(errProtocol.ToDataTable());		// nastavime errproto ke zne nahozene chyby
				return TzCommandError.InvalidParameters;
			}
			DataSet postings = new DataSet();
			postings.Tables.Add(newTransactionTab);
			postings.Tables.Add(newPostingTab);
			postings.Tables.Add(invoiceTab);
			postings.Tables.Add(linkTab.Export());
			ret = importer.Import(TzImportKind.Transaction, TzFilter.EmptyFilter | TzTable.Transaction, postings, false);
			if (ret != TzCommandError.OK) return ret;			
			postings.Dispose();
			postings = null;
			foreach(KeyValuePair<Guid, TzDataRow> additionalAction in additionalActions)	// clone attachments to the new transactions
			{
				TzDataRow actionDR = additionalAction.Value;
				Guid newTransactionID = additionalAction.Key;
				try
				{
					ret = OnTransactionFileManager.CloneDocument(TZ_CI, actionDR.Guid, newTransactionID);
				}
				catch (ObbenixException) { throw; }
				catch (Exception e) { throw new ObbenixException(e); }
				if (ret != TzCommandError.OK)
				{
					if (ret == TzCommandError.InvalidSourceDoc)
					{
						TzErrorProtocol erd = new TzErrorProtocol(TzTable.Transaction);
						erd.Add(new TzErrorItem(TzCommandError.InvalidSourceDoc, actionDR));
						TZ_CI.AddOutTable(erd.ToDataTable(), null, true);
						return TzCommandError.InvalidSourceDoc;
					}
					return ret;
				}
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Returns a list of bookkeeping transactions available for a possible reversal.<br/>
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input tables and parameters:</b></para>
		/// <code>
		/// NULL.
		/// </code>
		/// <para><b>Output tables and parameters:</b></para>
		/// <code>
		/// ReferenceInfo
		/// -selectionResult [int] // The number of all reversible transactions on the server.
		/// -reverseSelectionCount [int] // Maximum number of transactions to be reversed at once.
		/// 
		/// NumberRange [1..N]
		/// -value [string] // Value of the listed enumeration member.
		/// -text [string] // The text identifier of the listed enumeration member.
		/// 
		/// Transaction* [0..1]
		/// -clientFID [int] // Refers to the organization.
		/// -fiscalYearFID [int] // Refers to the fiscal year.
		/// -transactionID [Guid] // Primary key. 
		/// -docNumber [string] // Document number of the transaction.
		/// -description [string] // A textual description of the transaction.
		/// -docDate [datetime] // Accounting (document) date.
		/// -taxDate [datetime] // VAT (tax) date.
		/// -vatPeriodFID [int] // Refers to the VAT period (Format YYYYMM). GetTableName(TzTable.VATPeriod)
		/// -docGroup [string] // Ascending numbering series identifier for the current document.
		/// -docGroupTypeFID [int] // Refers to the document group type. TzDocGroup
		/// -docGroupMethodFID [int] // Refers to the document group method. TzDocGroupMethod
		/// -numRangeFID [int] // Refers to the number range.
		/// -transactionTypeFID [int] // Refers to the transaction type. TzTransactionType
		/// -hasDocument [bool] // True if the transaction has a document attached.
		/// -warningUserID [string] // ID of the user that committed an action resulting in a warning condition on this transaction.
		/// -warningDocDate [bool] // True if the transaction only doesn't fit the sequence of documents.
		/// -warningUserName [string] // Name of the user who committed an action resulting in a warning condition on this transaction.
		/// 
		/// Report
        /// -reportID [Guid] // Primary key of the report.
        /// -type [int] // Defines how the template is created, which object it belongs to, how is it incorporated into GUI (whether as global 'Reports' or a 'context sensitive report' linked to a specific data view). TzReportType
        /// -currLanguageFID [int] // Applies to manually-captioned and manually-sorted reports. Contains the language the report has been saved with.
        /// [int] -Report.[clientFID] | Client.[clientID] // Refers to the client.
        /// -code [string] // N-character unique code.
		/// </code>
		/// </remarks>
		internal static TzCommandError bllGetReversedTransaction(TzNetClient TZ_CI)
		{			
			TzCommandError ret = TzCommandError.OK;
			TzDBDataViewManager selectionDVsPattern = null;
			ret = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ReverseSelection, ref selectionDVsPattern);
			if (ret != TzCommandError.OK) return ret;
			TzDBManager dbMgr = new TzDBManager(TZ_CI, TzTable.Posting);
			ret = selectionDVsPattern.FillDBManager(dbMgr, false);
			if (ret != TzCommandError.OK) return ret;
			dbMgr.Criteria.Add(TzPostingFrnFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			dbMgr.Criteria.Add(TzPostingFilter.IsBasic, TzSQLOperator.Equal, 0);
			dbMgr.Criteria.Add(TzPostingFrnFilter.ClientInvalidNum, TzSQLOperator.Equal, false);
			DataTable transactionsTab = null;
			dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzPostingFilter.TransactionFID;
			dbMgr.FrnFlt = dbMgr.FrnFlt.Empty;
			dbMgr.Order.Reset();			
			ret = dbMgr.dbSelectDistinct(out transactionsTab);
			if (ret != TzCommandError.OK) 
				return ret;
			DataTable refsList = TZ_CI.ds_out.Tables.Add("ReferenceInfo");
			refsList.Columns.Add("selectionResult", typeof(int));
			refsList.Columns.Add("reverseSelectionCount", typeof(int));
			DataRow refRow = refsList.NewRow();
			refsList.Rows.Add(refRow);
			refRow["selectionResult"] = transactionsTab.Rows.Count;
			refRow["reverseSelectionCount"] = TZ_CI.Server.Settings.ReverseSelectionCount;
			ArrayList trIDs = new ArrayList();
			for (int i = 0; i < TZ_CI.Server.Settings.ReverseSelectionCount && i < transactionsTab.Rows.Count; i++)
				trIDs.Add(transactionsTab.Rows[i]["transactionFID"]);			
			if (trIDs.Count == 0)
				trIDs.Add(Guid.Empty);			
			ret = selectionDVsPattern.FillDBManager(dbMgr, false);
			if (ret != TzCommandError.OK) return ret;
			dbMgr.Criteria.Reset();
			dbMgr.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.In, trIDs, true);
			ret = dbMgr.dbSelect(out transactionsTab);			
			if (ret != TzCommandError.OK) 
				return ret;
			DateTime transactionDate = DateTime.MinValue;
			foreach(DataRow dr in transactionsTab.Rows)	// all transactions must have equal dates
			{
				if (transactionDate == DateTime.MinValue)
					transactionDate = (DateTime)dr["docDate"];
				if (transactionDate != (DateTime)dr["docDate"])
					return TzCommandError.ReverseDatesNotEqual;
			}
			DateTime localtime = DateTime.Now, utctime = DateTime.Now;
			ret = GetDates(TZ_CI, ref localtime, ref utctime);
			if (ret != TzCommandError.OK) return ret;
			DataTable numRangeTab = null;
			if (utctime.Date == transactionDate.Date)
			{
				if (TZ_CI.NextFiscalYearID != -1 && TZ_CI.NextFiscalYearID != TZ_CI.FiscalYearID)
				{
					dbMgr.Table = TzTable.NumberRange;
					dbMgr.SelFlt = dbMgr.SelFlt.All;
					dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzNumRangeFrnFilter.DocGroupMasterFID;
					dbMgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.NextFiscalYearID);
					ret = dbMgr.dbSelect(out numRangeTab);			
				}
				else
					return TzCommandError.HasNoNextFiscalYear;
			}
			else
			{
				dbMgr.Table = TzTable.NumberRange;
				dbMgr.SelFlt = dbMgr.SelFlt.All;
				dbMgr.FrnFlt = dbMgr.FrnFlt.Empty | TzNumRangeFrnFilter.DocGroupMasterFID;
				dbMgr.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
				ret = dbMgr.dbSelect(out numRangeTab);			
			}
			if (ret != TzCommandError.OK) 
				return ret;
			DataTable repPatchRep = null;
			ret = TzReportsManager.SelectReportList(TZ_CI, true, dbMgr, TzReportGroup.All, new TzReportType[]{TzReportType.VelinkaTiskLogStruk}, TZ_CI.ClientID, TZ_CI.FiscalYearID, TZ_CI.VatPeriodID, TZ_CI.RepLanguageID, TzReportHelper.GetNotAllowedGroups(TZ_CI), TzReportHelper.GetNotAllowedTypes(TZ_CI), ref repPatchRep, false, null);
			if (ret != TzCommandError.OK) 
				return ret;
			TzDataTable vpDT = null;
			dbMgr.Table = TzTable.VATPeriod;
			dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzVATPeriodFilter.YearMonth;
			dbMgr.Criteria.Add(TzVATPeriodFilter.FromDate, TzSQLOperator.Equal, transactionDate.AddDays(1).Date);
			dbMgr.Criteria.Add(TzVATPeriodFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			ret = dbMgr.dbSelect(out vpDT);
			if (ret != TzCommandError.OK) 
				return ret;
			if (vpDT.Rows.Count > 0)
			{
				DataTable vNext = null;
				dbMgr.Table = TzTable.VAT;
				dbMgr.SelFlt = dbMgr.SelFlt.Empty | TzVATFilter.VATPeriodFID | TzVATFilter.Amount | TzVATFilter.ID;
				dbMgr.Criteria.Add(TzVATFrnFilter.VATPeriodIDMFID, TzSQLOperator.Equal, vpDT.Rows[0].ID);
				ret = dbMgr.dbSelect(out vNext);
				if (ret != TzCommandError.OK) 
					return ret;
				vNext.TableName = "VATNextPeriod";
				TZ_CI.AddOutTable(vNext, null, true);
			}
			TZ_CI.AddOutTable(repPatchRep, null, true);
			TZ_CI.AddOutTable(transactionsTab, null, true);
			TZ_CI.AddOutTable(numRangeTab, null, true);
			return ret;
		}		
	}
}
