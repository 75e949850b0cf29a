using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Buchungsvorlagen (Template mit ihren Eingaben TemplateRecord): lesen, Liste, speichern, löschen; aus
	/// OnAT_TemplateReversion.cs hierher verschoben (die Spalten sind die dieses Schemas). Nach dem Speichern und
	/// Löschen meldet der Server die Vorlagen des Mandanten seinen Clients (TzNetClient.SendTemplates).
	/// </summary>
	internal partial class OnAT : SQLTransaction
	{
		/// <summary>
		/// Returns the template with the given <code>templateID</code> in the <code>Template</code> and 
		/// <code>TemplateRecord</code> tables.<br/>
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input tables and parameters:</b></para>
		/// <code>
		/// Template
		/// -templateID [Guid] // Primary key of the template to be returned.
		/// </code>
		/// </remarks>
		internal static TzCommandError bllOnGetTemplate(TzNetClient TZ_CI)
		{
			TzCommandError ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Template", 1, new object[] { "templateID", "System.Guid" });
			if (ret != TzCommandError.OK) return ret;
			string tblName = TzTableProvider.Instance.GetTableName(TzTable.Template);
			DataTable dt = TZ_CI.ds_in.Tables[tblName];
			TzDataRow irow = new TzDataRow(dt.Rows[0]);
			TzDBManager dbMgr = new TzDBManager(TZ_CI) { Table = TzTable.Template };
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzTemplateFilter.ID, TzSQLOperator.Equal, irow.PKey.GuidValue);
			dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			ret = dbMgr.dbSelect(out dt);
			if (ret != TzCommandError.OK) return ret;						// selhala cteni tabulky template
			DataTable dtd = null;
			dbMgr.Table = TzTable.TemplateRecord;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzTemplateRecordFilter.TemplateFID, TzSQLOperator.Equal, irow.PKey.GuidValue);
			dbMgr.Criteria.Add(TzTemplateRecordFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			ret = dbMgr.dbSelect(out dtd);
			if (ret != TzCommandError.OK) return ret;						// selhala cteni tabulky template record
			TZ_CI.AddOutTable(dt, null, true);
			TZ_CI.AddOutTable(dtd, null, true);
			return ret;
		}

		/// <summary>
		/// Returns a list of all the client's templates.<br/>
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input tables and parameters:</b></para>
		/// <code>
		/// Template
		/// -transactionTypeFID [int] // Shows templates of a specific transaction type. 0 = show all transaction types.
		/// </code>
		/// <para><b>Output tables and parameters:</b></para>
		/// <code>
		/// Template
		/// -templateID [Guid] // Primary key. 
		/// -clientFID [int] // Refers to the client.
		/// -transactionTypeFID [int] // Refers to the transaction type.
		/// -code [string] // User-defined string identifier of the transaction.
		/// -description [string] // User-defined textual description of the transaction.
		/// </code>
		/// </remarks>
		internal static TzCommandError bllOnGetTemplateList(TzNetClient TZ_CI)
		{
			TzCommandError ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Template", 1, new object[]{"transactionTypeFID", "System.Int32"});
			if (ret != TzCommandError.OK) return ret;
			string tblName = TzTableProvider.Instance.GetTableName(TzTable.Template);
			DataTable dt = TZ_CI.ds_in.Tables[tblName];
			TzDataRow dr = new TzDataRow(dt.Rows[0]);
			TzDBManager dbMgr = new TzDBManager(TZ_CI);
			TzTransactionType transactionType = (TzTransactionType)dr[TzTemplateFilter.TransactionTypeFID].IntValue;
			dbMgr.Table = TzTable.Template;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			if (transactionType != TzTransactionType.None)
				dbMgr.Criteria.Add(TzTemplateFilter.TransactionTypeFID, TzSQLOperator.Equal, (int)transactionType);
			dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbMgr.Order.Add(TzTemplateFilter.Code);
			ret = dbMgr.dbSelect(out dt);
			if (ret != TzCommandError.OK) return ret;						// selhala cteni tabulky template
			DataTable dttr = null;
			dbMgr.Table = TzTable.TemplateRecord;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			if (transactionType != TzTransactionType.None)
				dbMgr.Criteria.Add(TzTemplateRecordFrnFilter.TransactionTypeFID, TzSQLOperator.Equal, (int)transactionType);
			dbMgr.Criteria.Add(TzTemplateRecordFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbMgr.Order.Add(TzTemplateRecordFilter.OrderID);
			ret = dbMgr.dbSelect(out dttr);
			if (ret != TzCommandError.OK) return ret;						// selhala cteni tabulky template record
			TZ_CI.AddOutTable(dt, null, true);
			TZ_CI.AddOutTable(dttr, null, true);
			return ret;
		}

		/// <summary>
		/// Saves the given Template.
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input table and parameters:</b></para> 
		/// <code>
        /// Template
        /// -templateID [Guid] // Primary key. If GUID.Empty, a new record is inserted.
        /// -transactionTypeFID [int] // Refers to the transaction type.
        /// -code [string] // User-defined string identifier of the transaction.
        /// -description [string] // User-defined textual description of the transaction.
        /// 
        /// TemplateRecord [1..N]
        /// -sessionIndex [int] // Determines the pseudo-session this record will belong to and by which it will be grouped together with others belonging to the same session.
        /// -orderID [int] // Defines the order of the control in the GUI.
        /// -controlID [int] // Defines which control is stored in this record.
        /// -controlValue [string] // Control - dependent.
        /// -actionID [int] // Determines what happens if the value is not changed when the template is applied. TemplateActionType.
        /// </code>
		/// </remarks>
		internal static TzCommandError bllOnSaveTemplate(TzNetClient TZ_CI)
		{
			TzCommandError ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Template", 1, new object[]{"templateID", "System.Guid", "transactionTypeFID", "System.Int32", "code", "System.String", 22, "description", "System.String", 128});
			if (ret != TzCommandError.OK) return ret;	
			ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "TemplateRecord", -1, new object[]{"sessionIndex", "System.Int32", "orderID", "System.Int32", "controlID", "System.Int32", "controlValue", "System.String", 128, "actionID", "System.Int32"});
			if (ret != TzCommandError.OK) return ret;
			string tblName = TzTableProvider.Instance.GetTableName(TzTable.Template);
			TzDataRow iRow = new TzDataRow(TZ_CI.ds_in.Tables[tblName].Rows[0]);
			iRow[TzTemplateFilter.ClientFID].Value = TZ_CI.ClientID;
			DataTable dtd = null;
			TzDBManager dbMgr = new TzDBManager(TZ_CI, iRow);
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			if (iRow.PKey.GuidValue == Guid.Empty)
			{
				if (!TZ_CI.Access(TzAccessArea.AccessTemplate, TzAccessMethod.Modify)) return TzCommandError.AccessDenied;
				ret = dbMgr.dbInsert(out dtd);												// save template into db
				if (ret != TzCommandError.OK) return ret;									// nastala chyba pri ukladani
			}
			else
			{
				if (!TZ_CI.Access(TzAccessArea.AccessTemplate, TzAccessMethod.Show)) return TzCommandError.AccessDenied;
				dbMgr.UpdFlt = dbMgr.UpdFlt.Empty | TzTemplateFilter.Code | TzTemplateFilter.Description;
				dbMgr.Criteria.Add(TzTemplateFilter.ID, TzSQLOperator.Equal, iRow.PKey.GuidValue);
				dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				DataTable dtChk = null;
				ret = dbMgr.dbSelect(out dtChk);
				if (ret != TzCommandError.OK) return ret;
				if (dtChk.Rows.Count == 0) return TzCommandError.AccessDenied;
				ret = dbMgr.dbUpdate(out dtd);												// update template into db
				if (ret != TzCommandError.OK) return ret;									// nastala chyba pri ukladani
				// delete old template detail
				dbMgr.Table = TzTable.TemplateRecord;
				dbMgr.Criteria.Add(TzTemplateRecordFilter.TemplateFID, TzSQLOperator.Equal, iRow.PKey.GuidValue);
				ret = dbMgr.dbDelete();
				if (ret != TzCommandError.OK) return ret;									// nastala chyba pri mazani
			}
			DataTable dttr = TZ_CI.ds_in.Tables["TemplateRecord"];
			foreach (DataRow dr in dttr.Rows) 
			{
				DataTable dtDummy = null;
				TzDataRow trdr = new TzDataRow(TzTable.TemplateRecord);
				trdr.Import(dr);
				trdr[TzTemplateRecordFilter.TemplateFID].Value = iRow.PKey.GuidValue;
				dbMgr.Table = TzTable.TemplateRecord;
				dbMgr.DataRow = trdr;
				ret = dbMgr.dbInsert(out dtDummy);										// insert of corresponding template detail
				if (ret != TzCommandError.OK) return ret;								// error
			}
			dbMgr.Table = TzTable.TemplateRecord;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			dbMgr.Criteria.Add(TzTemplateRecordFilter.TemplateFID, TzSQLOperator.Equal, iRow.PKey.GuidValue);
			ret = dbMgr.dbSelect(out dttr);
			if (ret != TzCommandError.OK) return ret;									// error
			TZ_CI.AddOutTable(dttr, null, true);
			TZ_CI.AddOutTable(dtd, null, true);
			ret = TZ_CI.SendTemplates();
			return ret;
		}

		/// <summary>
		/// Deletes the Template with the given ID.
		/// </summary>
		/// <param name="TZ_CI"></param>
		/// <remarks>
		/// <para><b>Input tables and parameters:</b></para>
		/// <code>
		/// Template
		/// -templateID [Guid] // Primary key of the template to be deleted.
		/// </code>
		/// </remarks>
		internal static TzCommandError bllOnDeleteTemplate(TzNetClient TZ_CI)
		{
			TzCommandError ret = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "Template", 1, new object[]{"templateID", "System.Guid"});
			if (ret != TzCommandError.OK) return ret;
			string tblName = TzTableProvider.Instance.GetTableName(TzTable.Template);
			DataTable dt = TZ_CI.ds_in.Tables[tblName];
			TzDataRow dr = new TzDataRow(dt.Rows[0]);
			TzDBManager dbMgr = new TzDBManager(TZ_CI, dr);
			dbMgr.Criteria.Add(TzTemplateFilter.ID, TzSQLOperator.Equal, dr.PKey.GuidValue);
			dbMgr.Criteria.Add(TzTemplateFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DataTable dtChk = null;
			dbMgr.SelFlt = dbMgr.SelFlt.All;
			ret = dbMgr.dbSelect(out dtChk);
			if (ret != TzCommandError.OK) return ret;
			if (dtChk.Rows.Count == 0) return TzCommandError.AccessDenied;
			ret = dbMgr.dbDelete();
			if (ret != TzCommandError.OK) return ret;						// selhala mazani tabulky template
			dbMgr.Table = TzTable.TemplateRecord;
			dbMgr.Criteria.Add(TzTemplateRecordFilter.TemplateFID, TzSQLOperator.Equal, dr.PKey.GuidValue);
			ret = dbMgr.dbDelete();
			if (ret != TzCommandError.OK) return ret;						// selhala mazani tabulky template record
			TZ_CI.AddOutTable(dt.Copy(), null, true);
			ret = TZ_CI.SendTemplates();
			return ret;
		}
	}
}
