using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	// Aus OnReminder.cs verschoben: die Anzeige einer Mahnung (Get) und die Mahntexte (GetMessages) lesen Spalten eines
	// anderen Schemas (TzInvoiceFrnFilter.CurrName/PartyNum2, TzIsDefaultFilter.ReminderFees, TzLanguageFrnFilter.LanguageKey)
	internal partial class OnReminder : SQLTransaction
	{
		#region Get

		/// <summary>
		/// Gets on reminders
		/// </summary>
		/// <param name="ds_in">Input DataSet</param>
		/// <param name="ds_out">Output DataSet</param>
		/// <param name="TZ_CI">Client interface</param>
		/// <returns>Error code</returns>
		internal static TzCommandError Get(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
		{
			TzCommandError err = CheckOnInputValues(
				ds_in,
				"Reminder", 1,
				"reminderID", "System.Guid");

			if (err != TzCommandError.NoError)
				return err;

			DataTable dtReminder = ds_in.Tables["Reminder"];
			Guid guidReminderID = (Guid)dtReminder.Rows[0]["reminderID"];

			TzDBManager DBM = new TzDBManager(TZ_CI, false);
			DataTable dtReminderDetail = null;

			if (guidReminderID != Guid.Empty)
			{
				DataTable dtReminderInvoice = null;
				DBM.Reset();
				DBM.Table = TzTable.ReminderDetail;
				DBM.SelFlt = DBM.SelFlt.Empty | TzReminderDetailFilter.InvoiceFID;
				DBM.Criteria.Add(TzReminderDetailFilter.ReminderFID, TzSQLOperator.Equal, guidReminderID);
				err = DBM.dbSelect(out dtReminderInvoice);
				if (err != TzCommandError.NoError)
					return err;


				DBM.Table = TzTable.FinI;
				DBM.SelFlt = DBM.SelFlt.Empty | TzInvoiceFilter.ID | TzInvoiceFilter.Num | TzInvoiceFilter.Balance | TzInvoiceFilter.DueDate | TzInvoiceFilter.OriginalNum | TzInvoiceFilter.PartyFID;
				DBM.FrnFlt = DBM.FrnFlt.Empty | TzInvoiceFrnFilter.Currency | TzInvoiceFrnFilter.CurrAbbr | TzInvoiceFrnFilter.CurrName |
					TzInvoiceFrnFilter.PartyAbbr | TzInvoiceFrnFilter.PartyNum | TzInvoiceFrnFilter.PartyNum2 | TzInvoiceFrnFilter.PartyName;
				if (dtReminderInvoice.Rows.Count > 0)
					DBM.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.InList, SQLTransaction.TableColumnToArray(dtReminderInvoice, "invoiceFID"));
				else
					DBM.Criteria.Add(TzInvoiceFilter.ID, TzSQLOperator.Equal, Guid.Empty);
				DBM.SetParam(TzFieldParam.FiscalYearDB, TZ_CI.FiscalYearID);
				err = DBM.dbSelect(out dtReminderDetail);
				if (err != TzCommandError.NoError)
					return err;

				dtReminderDetail.TableName = "ReminderDetail";
				ds_out.Tables.Add(dtReminderDetail);

				DBM.Reset();
				DBM.Table = TzTable.Reminder;
				DBM.SelFlt = DBM.SelFlt.All;
				DBM.FrnFlt = DBM.FrnFlt.All;
				DBM.Criteria.Add(TzReminderFilter.ReminderID, TzSQLOperator.Equal, guidReminderID);
				err = DBM.dbSelect(out dtReminder);
				if (err != TzCommandError.NoError)
					return err;

				ds_out.Tables.Add(dtReminder);
			}

			DataTable dtReminderFeeSetting = null;
			DBM.Table = TzTable.ClientSetting;
			DBM.SelFlt = DBM.SelFlt.Empty | TzIsDefaultFilter.ReminderFees;
			DBM.Criteria.Add(TzIsDefaultFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderFeeSetting);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtReminderFeeSetting, null, true);


			DataTable dtReminderFee = null;
			DBM.Table = TzTable.ReminderFee;
			DBM.SelFlt = DBM.SelFlt.Empty | TzReminderFeeFilter.Fee | TzReminderFeeFilter.DayOrder;
			DBM.Criteria.Add(TzReminderFeeFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = DBM.dbSelect(out dtReminderFee);
			if (err != TzCommandError.NoError)
				return err;

			TZ_CI.AddOutTable(dtReminderFee, null, true);

			return TzCommandError.NoError;
		}

		#endregion

		// Mahntexte lesen (GetMessages): nach OnReminder.Messages.cs verschoben (im Build, CMD_REMINDER_MESSAGE_GET)
	}
}
