#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using IxtaVik;

#endregion

namespace JalraRex
{
	/// <summary>
	/// Rechnungen löschen (CMD_INVOICE_DELETE, 015 TzInvoiceDVManager.DeleteRows über 024 TzClientManager.DeleteInvoices):
	/// bllDeleteInvoice aus JalraRex/OnInvoice.DeleteAndCustomExport.cs und DeleteInvoiceByID aus
	/// OnInvoice.Helpers.cs, in dieses Schema gebracht. Die Rechnung hat die ID ihres Belegs und
	/// wird mit ihm als gelöscht markiert. Eine Rechnung mit Zahlungen
	/// (TzInvoiceFrnFilter.isPaymentExist) kommt ins Fehlerprotokoll. Nicht in diesem Schema: abgegrenzte Rechnungen (isDeferred,
	/// Obchody), freie Nummern im IsDefault (nextInvNum/nextRecNum; die Belegnummer gibt DeleteTransactionByID zurück),
	/// Zyklen, Belegdaten-Verknüpfungen der wiederkehrenden Buchungen (RecurrentTransactionLink löscht
	/// DeleteTransactionByID); die Prüfung der verknüpften Zeilen (TzRemover ohne Löschen) entfällt.
	/// </summary>
	internal partial class OnInvoice
	{
		internal static TzCommandError bllDeleteInvoice(TzNetClient TZ_CI)
		{
			var ret = CheckOnInputValues(TZ_CI.ds_in, "Invoice", -1, "invoiceID", "System.Guid");
			if (ret != TzCommandError.NoError)
				return ret;
			DataTable invTableIn = TZ_CI.ds_in.Tables["Invoice"];
			DataTable settingsTable = TZ_CI.ds_in.Tables["Settings"];
			bool isWithWarning =
				settingsTable != null && settingsTable.Rows.Count > 0 && settingsTable.Columns.Contains("withWarning") && settingsTable.Rows[0]["withWarning"] is bool w ?
				w :
				true;

			ArrayList invIdsIn = TableColumnToArray(invTableIn, "invoiceID");
			if (invIdsIn.Count == 0)
				return TzCommandError.NoError;

			var invTableOut = null as TzDataTable;

			var dbM = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.docDat
				| TzInvoiceFilter.role
				| TzInvoiceFilter.id
				;
			dbM.FrnFlt = dbM.FrnFlt.Empty | TzInvoiceFrnFilter.isPaymentExist
				| TzInvoiceFrnFilter.docDat
				| TzInvoiceFrnFilter.fiscalYearFID
				;
			dbM.Criteria.Add(TzInvoiceFilter.id, TzSQLOperator.IN, invIdsIn);
			dbM.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			dbM.Order.Add(TzInvoiceFilter.docDat, SortOrder.Descending);
			ret = dbM.dbSelect(out invTableOut);
			if (ret != TzCommandError.NoError)
				return ret;

			DateTime invDateMin = DateTime.MinValue;
			DateTime invDateMax = DateTime.MinValue;
			ret = GetDocDates(TZ_CI, ref invDateMin, ref invDateMax);
			if (ret != TzCommandError.NoError)
				return ret;

			var collProt = new TzErrorProtocol(TzTable.Invoice);

			if (invTableOut.Rows.Count == 0)
				return TzCommandError.ErrorRecordDoesNotExist;

			foreach (TzDataRow invRow in invTableOut.Rows)
			{
				var accessArea = invRow[TzInvoiceFilter.role].IntValue == (int)TzPersonRole.Customer ? TzAccessArea.InvoiceCustomer : TzAccessArea.InvoiceProvider;
				if (!TZ_CI.Access(accessArea, TzAccessMethod.Delete))
					return TzCommandError.ErrorAccessDenied;
				if (invRow[TzInvoiceFrnFilter.isPaymentExist].BooleanValue)
					collProt.Add(new TzErrorItem(TzCommandError.ErrorPaymentInvoiceDoesNotExist, invRow));
				var docDat = invRow[TzInvoiceFrnFilter.docDat].DateValue;
				var docYear = invRow[TzInvoiceFrnFilter.fiscalYearFID].IntValue;
				if (isWithWarning && docYear > 0)
				{
					if (docDat < invDateMin || docDat > invDateMax)
						return TzCommandError.ErrorDocDateOutOfRange;
				}
			}

			if (collProt.Count > 0)
			{
				TZ_CI.AddOutTable(collProt.ToDataTable());
				return TzCommandError.ErrorNegativeInfo;
			}

			#region delete invoices
			foreach (TzDataRow invRow in invTableOut.Rows)
			{
				ret = DeleteInvoiceByID(TZ_CI, TZ_CI.ClientID, invRow.Guid, false, isWithWarning);
				if (ret != TzCommandError.NoError)
					return ret;
			}
			#endregion

			return TzCommandError.NoError;
		}

		/// <summary>
		/// Löscht den Beleg der Rechnung (OnAT.DeleteTransactionByID) und markiert die Rechnung als gelöscht (deletePhisically:
		/// löscht sie), mit ihrer Belegkopie im DMS und ihren Mahnpositionen.
		/// </summary>
		internal static TzCommandError DeleteInvoiceByID(TzNetClient TZ_CI, int clientID, Guid guidInvoiceID, bool deletePhisically = false, bool withWarning = false)
		{
			TzCommandError error = OnAT.DeleteTransactionByID(TZ_CI, clientID, guidInvoiceID, deletePhisically);
			if (error != TzCommandError.OK) { return error; }

			TzDBManager m_db = new TzDBManager(TZ_CI);
			TzDataTable dt_db = null;

			m_db.Table = TzTable.Invoice;
			m_db.SelFlt = m_db.SelFlt.All;
			m_db.FrnFlt = m_db.FrnFlt.Empty;
			m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
			m_db.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, clientID);
			error = m_db.dbSelect(out dt_db);
			if (error != TzCommandError.OK || dt_db.Rows.Count == 0) { return error; }

			TzDataRow drRow = dt_db.Rows[0];
			bool isDeleted = drRow[TzInvoiceFilter.Deleted].BooleanValue;
			bool attachment = drRow[TzInvoiceFilter.hasDMSdoc].BooleanValue;

			DataTable dtSettings = TZ_CI.ds_in.Tables["Settings"];
			bool? linkedDocumentDelete = (dtSettings != null && dtSettings.Rows.Count > 0 && dtSettings.Columns.Contains("delLinkedDoc")) ?
				dtSettings.Rows[0]["delLinkedDoc"] as bool? : null;

			if (attachment && !isDeleted)
			{
				bool linkedDocumentExists;
				error = OnTransactionFileManager.IsLinkedDocumentExists(TZ_CI, guidInvoiceID, guidInvoiceID, out linkedDocumentExists);
				if (error != TzCommandError.OK) return error;

				if (!linkedDocumentDelete.HasValue)
				{
					if (linkedDocumentExists)
					{
						return TzCommandError.TransactionIsLinkedToDocument;
					}
				}
				else if (linkedDocumentExists)
				{
					if (linkedDocumentDelete.Value)
					{
						error = OnTransactionFileManager.DeleteLinkedDocument(TZ_CI, guidInvoiceID, guidInvoiceID);
					}
					else
					{
						error = OnTransactionFileManager.LinkTransactionDocument(TZ_CI, guidInvoiceID, guidInvoiceID, true, null, null, true);
					}

					if (error != TzCommandError.OK) return error;
				}
			}

			if (deletePhisically)
			{
				m_db.Table = TzTable.Invoice;
				m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
				error = m_db.dbDelete();
				if (error != TzCommandError.OK) { return error; }
			}
			else
			{
				m_db.Table = TzTable.Invoice;
				m_db.DataRow[TzInvoiceFilter.Deleted].Value = true;
				m_db.DataRow[TzInvoiceFilter.userFID].Value = TZ_CI.UserID;
				m_db.DataRow[TzInvoiceFilter.modifyDate].Value = DateTime.Now;
				m_db.UpdFlt = m_db.UpdFlt.Empty | TzInvoiceFilter.Deleted | TzInvoiceFilter.userFID | TzInvoiceFilter.modifyDate;
				m_db.Criteria.Add(TzInvoiceFilter.GID, TzSQLOperator.Equal, guidInvoiceID);
				error = m_db.dbUpdate();
				if (error != TzCommandError.OK) { return error; }
			}

			//REMINDERS deletion logic
			DataTable dt_ReminderDetail = null;
			m_db.Table = TzTable.ReminderDetail;
			m_db.SelFlt = m_db.SelFlt.All;
			m_db.Criteria.Add(TzReminderDetailFilter.Transaction, TzSQLOperator.Equal, guidInvoiceID);
			error = m_db.dbSelect(out dt_ReminderDetail);
			if (error != TzCommandError.OK) { return error; }

			Hashtable ht_reminderFIDs = new Hashtable();
			foreach (DataRow drReminderDetail in dt_ReminderDetail.Rows)
			{
				if (!ht_reminderFIDs.ContainsKey((Guid)drReminderDetail["reminderFID"]))
				{
					ht_reminderFIDs.Add((Guid)drReminderDetail["reminderFID"], drReminderDetail);

					m_db.Reset();
					m_db.Table = TzTable.ReminderDetail;
					m_db.Criteria.Add(TzReminderDetailFilter.Transaction, TzSQLOperator.Equal, guidInvoiceID);
					m_db.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
					error = m_db.dbDelete();
					if (error != TzCommandError.OK) { return error; }

					DataTable dt_AllreminderDetails = null;
					m_db.Reset();
					m_db.Table = TzTable.ReminderDetail;
					m_db.SelFlt = m_db.SelFlt.All;
					m_db.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
					error = m_db.dbSelect(out dt_AllreminderDetails);
					if (error != TzCommandError.OK) { return error; }

					if (dt_AllreminderDetails.Rows.Count == 0)
					{
						m_db.Reset();
						m_db.Table = TzTable.Reminder;
						m_db.Criteria.Add(TzReminderFilter.GID, TzSQLOperator.Equal, (Guid)drReminderDetail["reminderFID"]);
						error = m_db.dbDelete();
						if (error != TzCommandError.OK) { return error; }
					}
				}
			}

			return TzCommandError.OK;
		}
	}
}
