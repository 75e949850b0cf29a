using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/*!
	 * \class	TzReminderBaseReport
	 * \brief	Base report class for reminders
	 *
	 * Die Mahnungen des Geschäftsjahres (Reminder mit Partei, Anrede, Währung und der Gebühr ihrer Stufe aus ReminderFee)
	 * und je Mahnung ihre Rechnungen (ReminderDetail mit Betrag, Fälligkeit und offenem Betrag am Mahndatum, Relation
	 * reminderRel). In keinem Teil erhalten, nach den Berichten (Mahnlauf, Mahnungen, letzte Mahnstufe), der Ansicht
	 * TzReminderDataView und den Tabellen der Mahnungen (009 OnReminder) geschrieben. Die Rechnungen der Mahnungen sind
	 * Debitorenrechnungen: ihr Lesen unterliegt der Lizenz der Debitoren (TzDBManager).
	 */
	internal abstract class TzReminderBaseReport : TzReportBase
	{
		/// <summary>nur die Mahnungen über der letzten Mahnstufe (TzReminderFrnFilter.isMaxReminder)</summary>
		protected virtual bool OnlyMaxReminders { get { return false; } }

		/// <summary>mit den Rechnungen je Mahnung (Mahnbriefe); ohne: je Mahnung Anzahl und offener Betrag (Mahnlauf)</summary>
		protected virtual bool WithInvoices { get { return true; } }

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			return GetDataMember(TZ_CI, new TzDBManager(TZ_CI));
		}

		/// <summary>
		/// Die Daten des Berichts über den Datenbankzugriff dbm (mit dessen Lizenzprüfung)
		/// </summary>
		internal TzCommandError GetDataMember(TzNetClient TZ_CI, TzDBManager dbm)
		{
			DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
			TzCommandError er = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
			if (er != TzCommandError.OK)
				return er;

			dbm.Table = TzTable.Reminder;
			TzDBDataViewManager dvm = null;
			er = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.Reminder, false, ref dvm);
			if (er != TzCommandError.OK)
				return er;
			er = dvm.FillDBManagerCriteria(dbm);
			if (er != TzCommandError.OK)
				return er;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzReminderFrnFilter.partyNum | TzReminderFrnFilter.freePartyNum | TzReminderFrnFilter.partyShortName |
				TzReminderFrnFilter.partyName | TzReminderFrnFilter.partyLine1 | TzReminderFrnFilter.partyLine2 |
				TzReminderFrnFilter.partyAddress1 | TzReminderFrnFilter.partyAddress2 | TzReminderFrnFilter.partyZIP |
				TzReminderFrnFilter.partyCity | TzReminderFrnFilter.partyCountry | TzReminderFrnFilter.partyLanguageCode |
				TzReminderFrnFilter.salutation | TzReminderFrnFilter.currencyCode | TzReminderFrnFilter.isMaxReminder;
			dbm.Criteria.Add(TzReminderFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbm.Criteria.Add(TzReminderFilter.reminderDate, TzSQLOperator.GreaterEqual, dateFrom, true);
			dbm.Criteria.Add(TzReminderFilter.reminderDate, TzSQLOperator.LessEqual, dateUntil, true);
			if (OnlyMaxReminders)
				dbm.Criteria.Add(TzReminderFrnFilter.isMaxReminder, TzSQLOperator.Equal, true, true);
			dbm.Order.Add(TzReminderFilter.reminderDate);
			dbm.Order.Add(TzReminderFrnFilter.partyNum);
			er = dbm.dbSelect(out m_dataMember);
			if (er != TzCommandError.OK)
				return er;

			// die Gebühr der Mahnstufe (ReminderFee.dayorder = Stufe)
			DataTable fees;
			dbm.Table = TzTable.ReminderFee;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzReminderFeeFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			er = dbm.dbSelect(out fees);
			if (er != TzCommandError.OK)
				return er;

			// die Rechnungen der Mahnungen mit Betrag und offenem Betrag (am Mahndatum: je Mahnung unten)
			DataTable details;
			dbm.Table = TzTable.ReminderDetail;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzReminderDetailFrnFilter.invoiceNum | TzReminderDetailFrnFilter.freeInvoiceNum | TzReminderDetailFrnFilter.invoiceDate;
			dbm.Criteria.Add(TzReminderDetailFilter.reminderFID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(m_dataMember, "reminderID"), true);
			dbm.Order.Add(TzReminderDetailFrnFilter.invoiceNum);
			er = dbm.dbSelect(out details);
			if (er != TzCommandError.OK)
				return er;

			DataTable invoices;
			dbm.Table = TzTable.Invoice;
			dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceID | TzInvoiceFilter.text | TzInvoiceFilter.dueDate |
				TzInvoiceFilter.totalAmount | TzInvoiceFilter.totalAmountFC | TzInvoiceFilter.payslipCode;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.currencyCode;
			dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(details, "invoiceFID"), true);
			dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.DebtorPerson, true);
			er = dbm.dbSelect(out invoices);
			if (er != TzCommandError.OK)
				return er;
			Dictionary<Guid, DataRow> invoiceRows = new Dictionary<Guid, DataRow>();
			foreach (DataRow invoice in invoices.Rows)
				invoiceRows[(Guid)invoice["invoiceID"]] = invoice;

			foreach (DataColumn column in invoices.Columns)
				if (!details.Columns.Contains(column.ColumnName))
					details.Columns.Add(column.ColumnName, column.DataType);
			details.Columns.Add("openAmount", typeof(decimal));
			m_dataMember.Columns.Add("fee", typeof(decimal));
			m_dataMember.Columns.Add("invoiceCount", typeof(int));
			m_dataMember.Columns.Add("openAmount", typeof(decimal));

			foreach (DataRow reminder in m_dataMember.Rows)
			{
				DataRow[] fee = fees.Select("dayorder = " + reminder["reminderLevel"]);
				reminder["fee"] = fee.Length > 0 ? fee[0]["fee"] : 0m;
				int count = 0;
				decimal open = 0m;
				foreach (DataRow detail in details.Rows)
				{
					if ((Guid)detail["reminderFID"] != (Guid)reminder["reminderID"])
						continue;
					DataRow invoice;
					if (!invoiceRows.TryGetValue((Guid)detail["invoiceFID"], out invoice))
						continue;
					foreach (DataColumn column in invoices.Columns)
						detail[column.ColumnName] = invoice[column.ColumnName];
					// offen am Mahndatum (Stichtag des Mahnlaufs): Betrag der Rechnung nach den bestätigten Zahlungen bis dann
					decimal balance;
					er = GetOpenAmount(dbm, (Guid)detail["invoiceFID"], reminder["consideredDate"] as DateTime? ?? (DateTime)reminder["reminderDate"], out balance);
					if (er != TzCommandError.OK)
						return er;
					detail["openAmount"] = balance;
					open += balance;
					count++;
				}
				reminder["invoiceCount"] = count;
				reminder["openAmount"] = open;
			}
			// Rechnungen, die die Lizenz nicht lesen lässt, stehen nicht in den Mahnungen
			for (int i = details.Rows.Count - 1; i >= 0; i--)
				if (Convert.IsDBNull(details.Rows[i]["totalAmount"]))
					details.Rows.RemoveAt(i);

			if (!WithInvoices)
				return TzCommandError.OK;

			m_dataMember.Columns["reminderID"].ColumnName = "reminderRel";
			details.Columns["reminderFID"].ColumnName = "reminderRel";
			AddRelation(m_dataMember.Columns["reminderRel"], details.Columns["reminderRel"]);
			TzReportBase.AddOutReportTable(TZ_CI, details);
			return TzCommandError.OK;
		}

		/// <summary>Offener Betrag einer Rechnung am Stichtag (TzInvoiceFrnFilter.customBalance)</summary>
		static TzCommandError GetOpenAmount(TzDBManager dbm, Guid invoice, DateTime date, out decimal balance)
		{
			balance = 0m;
			DataTable dt;
			dbm.Table = TzTable.Invoice;
			dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.invoiceID;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.customBalance;
			dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, invoice, true);
			dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.DebtorPerson, true);
			dbm.SetParam(TzFieldParam.discountDate, new DateTime(date.Year, date.Month, date.Day, 23, 59, 59));
			TzCommandError er = dbm.dbSelect(out dt);
			if (er == TzCommandError.OK && dt.Rows.Count > 0)
				balance = (decimal)dt.Rows[0]["customBalance"];
			return er;
		}
	}

	/// <summary>
	/// Mahnlauf (RECEIVABLES_REMINDER_RUN): die Mahnungen des Geschäftsjahres je Partei mit Stufe, Gebühr, Anzahl und offenem
	/// Betrag ihrer Rechnungen
	/// </summary>
	internal class TzReceivablesReminderRunReport : TzReminderBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_REMINDER_RUN; } }
		protected override bool WithInvoices { get { return false; } }
	}

	/// <summary>
	/// Mahnungen (RECEIVABLES_REMINDERS): je Mahnung der Brief an die Partei mit den gemahnten Rechnungen
	/// </summary>
	internal class TzReceivablesRemindersReport : TzReminderBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_REMINDERS; } }
	}

	/// <summary>
	/// Mahnungen über der letzten Mahnstufe (RECEIVABLES_MAXIMUM_REMINDERS), mit ihren Rechnungen
	/// </summary>
	internal class TzReceivablesMaximumRemindersReport : TzReminderBaseReport
	{
		internal override TzReportType Type { get { return TzReportType.RECEIVABLES_MAXIMUM_REMINDERS; } }
		protected override bool OnlyMaxReminders { get { return true; } }
	}
}
