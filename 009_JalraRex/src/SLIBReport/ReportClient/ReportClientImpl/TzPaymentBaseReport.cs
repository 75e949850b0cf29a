using System;
using System.Collections;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/*!
	 * \class	TzPaymentBaseReport
	 * \brief	Base report class for payments
	 *
	 * In keinem Teil erhalten, nach seinen Berichten (Zahlungsjournale, Zahlungsläufe, ESR-Journal), den Eigenschaften von
	 * 015 (TzReportPaymentPropertiesControl: Zeitraum; TzReportPaymentRunPropertiesControl und
	 * TzReportPaymentESRPropertiesControl: ein Lauf paymentFID, nur unbestätigte) und TzInvoiceBaseReport geschrieben.
	 * Eine Zahlung ist in diesem Schema ein Beleg (Payment.paymentID = Transaction.transactionID) mit Rolle und Art
	 * (manuell, ESR, Zahlungslauf; beim Lauf die Zeile PaymentRun mit Bankkonto und Valuta); ihre Positionen sind die
	 * Buchungen des Belegs auf die bezahlten Rechnungen (Posting.invoiceFID). Das Lesen der Zahlungen je Rolle und Art
	 * unterliegt der Lizenz der Debitoren/Kreditoren (TzDBManager).
	 */
	internal abstract class TzPaymentBaseReport : TzReportBase
	{
		#region overrideable implementation
		/// <summary>Rolle der Zahlungen (Debitoren oder Kreditoren)</summary>
		protected abstract TzPersonRole PersonRole { get; }

		/// <summary>Art der Zahlungen</summary>
		protected abstract TzPaymentTransactionType PaymentType { get; }

		/// <summary>Ansicht der Zahlungen, deren Kriterien gelten</summary>
		protected abstract TzDataViewEnum DataViewType { get; }

		/// <summary>Auswahl über einen Zeitraum (Zahlungsjournale); sonst ein gewählter Lauf (paymentFID, leer: alle)</summary>
		protected virtual bool WithPeriod { get { return false; } }

		/// <summary>Die Positionen der Zahlungen auch ohne "withDetails" (Auftrag, Avis)</summary>
		protected virtual bool AlwaysWithDetails { get { return false; } }
		#endregion

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.CreateFilter(TZ_CI);
			if (Ret != TzCommandError.OK)
				return Ret;

			m_reportFilter.Columns.Add("withDetails", typeof(bool));
			FilterRow["withDetails"] = false;
			if (WithPeriod)
			{
				DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
				Ret = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
				if (Ret != TzCommandError.OK)
					return Ret;
				m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
				m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
				FilterRow["dateFrom"] = dateFrom;
				FilterRow["dateUntil"] = dateUntil;
			}
			else
			{
				m_reportFilter.Columns.Add("paymentFID", typeof(Guid));
				m_reportFilter.Columns.Add("onlyNotConfirmed", typeof(bool));
				FilterRow["paymentFID"] = Guid.Empty;
				FilterRow["onlyNotConfirmed"] = false;
			}
			return TzCommandError.OK;
		}

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			return GetDataMember(TZ_CI, new TzDBManager(TZ_CI));
		}

		/// <summary>
		/// Die Zahlungen (Tabelle Payment) und, mit Details, ihre Positionen (PaymentDetail, Relation paymentRel) über den
		/// Datenbankzugriff dbm (mit dessen Lizenzprüfung)
		/// </summary>
		internal TzCommandError GetDataMember(TzNetClient TZ_CI, TzDBManager dbm)
		{
			dbm.Table = TzTable.Payment;

			TzDBDataViewManager dvm = null;
			TzCommandError Ret = TzDBDataViewManager.GetInstance(TZ_CI, DataViewType, false, ref dvm);
			if (Ret != TzCommandError.OK)
				return Ret;
			Ret = dvm.FillDBManagerCriteria(dbm);
			if (Ret != TzCommandError.OK)
				return Ret;

			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzPaymentFrnFilter.docDate | TzPaymentFrnFilter.paymentNum | TzPaymentFrnFilter.isConfirmed |
				TzPaymentFrnFilter.accountCode | TzPaymentFrnFilter.accountName | TzPaymentFrnFilter.currencyCode |
				TzPaymentFrnFilter.partyNum | TzPaymentFrnFilter.freePartyNum | TzPaymentFrnFilter.partyName |
				TzPaymentFrnFilter.partyShortName | TzPaymentFrnFilter.invoiceCount | TzPaymentFrnFilter.userName;
			if (PaymentType == TzPaymentTransactionType.PaymentRun)
				dbm.FrnFlt = dbm.FrnFlt |
					TzPaymentFrnFilter.valueDate | TzPaymentFrnFilter.bankAccountFID | TzPaymentFrnFilter.bankAccountName |
					TzPaymentFrnFilter.bankAccountIban | TzPaymentFrnFilter.bankName | TzPaymentFrnFilter.isSent |
					TzPaymentFrnFilter.latestState;

			dbm.Criteria.Add(TzPaymentFrnFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
			dbm.Criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.Equal, (int)PersonRole, true);
			dbm.Criteria.Add(TzPaymentFilter.paymentTransactionTypeFID, TzSQLOperator.Equal, (int)PaymentType, true);
			dbm.Criteria.Add(TzPaymentFrnFilter.isDeleted, TzSQLOperator.Equal, false, true);
			if (WithPeriod)
			{
				dbm.Criteria.Add(TzPaymentFrnFilter.docDate, TzSQLOperator.GreaterEqual, ((DateTime)FilterRow["dateFrom"]).Date, true);
				dbm.Criteria.Add(TzPaymentFrnFilter.docDate, TzSQLOperator.LessEqual, ((DateTime)FilterRow["dateUntil"]).Date.AddDays(1).AddSeconds(-1), true);
			}
			else
			{
				Guid payment = Convert.IsDBNull(FilterRow["paymentFID"]) ? Guid.Empty : (Guid)FilterRow["paymentFID"];
				if (payment != Guid.Empty)
					dbm.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.Equal, payment, true);
				if (!Convert.IsDBNull(FilterRow["onlyNotConfirmed"]) && (bool)FilterRow["onlyNotConfirmed"])
					dbm.Criteria.Add(TzPaymentFrnFilter.isConfirmed, TzSQLOperator.Equal, false, true);
			}
			dbm.Order.Add(TzPaymentFrnFilter.docDate);
			dbm.Order.Add(TzPaymentFrnFilter.paymentNum);
			Ret = dbm.dbSelect(out m_dataMember);
			if (Ret != TzCommandError.OK)
				return Ret;

			bool withDetails = AlwaysWithDetails || (!Convert.IsDBNull(FilterRow["withDetails"]) && (bool)FilterRow["withDetails"]);
			if (!withDetails)
				return TzCommandError.OK;

			DataTable details;
			Ret = GetPaymentDetails(TZ_CI, dbm, out details);
			if (Ret != TzCommandError.OK)
				return Ret;

			m_dataMember.Columns["paymentID"].ColumnName = "paymentRel";
			details.Columns["transactionFID"].ColumnName = "paymentRel";
			return OnDetails(TZ_CI, dbm, details);
		}

		/// <summary>
		/// Die Positionen der gelesenen Zahlungen: ihre Buchungen auf Rechnungen, mit Rechnung und Partei
		/// </summary>
		protected TzCommandError GetPaymentDetails(TzNetClient TZ_CI, TzDBManager dbm, out DataTable details)
		{
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate |
				TzPostingFrnFilter.invoiceNum | TzPostingFrnFilter.freeInvoiceNum | TzPostingFrnFilter.invoiceText |
				TzPostingFrnFilter.invoiceDate | TzPostingFrnFilter.invoiceDueDate | TzPostingFrnFilter.invoiceAmount |
				TzPostingFrnFilter.invoiceAmountFC | TzPostingFrnFilter.invoiceCurrencyCode | TzPostingFrnFilter.payslipCode |
				TzPostingFrnFilter.payMethodFID | TzPostingFrnFilter.payTypeFID | TzPostingFrnFilter.partyFID | TzPostingFrnFilter.partyNum |
				TzPostingFrnFilter.freePartyNum | TzPostingFrnFilter.partyName | TzPostingFrnFilter.partyShortName |
				TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName | TzPostingFrnFilter.currencyCode |
				TzPostingFrnFilter.currencyUnit;
			dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(m_dataMember, "paymentID"), true);
			dbm.Order.Add(TzPostingFrnFilter.partyNum);
			dbm.Order.Add(TzPostingFrnFilter.invoiceNum);
			TzCommandError Ret = dbm.dbSelect(out details);
			if (Ret != TzCommandError.OK)
				return Ret;
			// nur die Buchungen auf Rechnungen (nicht die der Bank oder des Kontos der Zahlung)
			for (int i = details.Rows.Count - 1; i >= 0; i--)
				if (Convert.IsDBNull(details.Rows[i]["invoiceFID"]) || (Guid)details.Rows[i]["invoiceFID"] == Guid.Empty)
					details.Rows.RemoveAt(i);
			details.TableName = "PaymentDetail";
			return TzCommandError.OK;
		}

		/// <summary>
		/// Die Positionen der Zahlungen (Relation paymentRel) in die Antwort; ein Bericht mit eigenem Aufbau (Auftrag, Avis)
		/// ergänzt sie
		/// </summary>
		protected virtual TzCommandError OnDetails(TzNetClient TZ_CI, TzDBManager dbm, DataTable details)
		{
			AddRelation(m_dataMember.Columns["paymentRel"], details.Columns["paymentRel"]);
			TzReportBase.AddOutReportTable(TZ_CI, details);
			return TzCommandError.OK;
		}
	}
}
