using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Kreditorenrechnungen je Kostenstelle (COST_CENTER_INVOICES; Eigenschaften 015 TzReportPayablesCostCenterPropertiesControl:
	/// Zeitraum, Kontenplan, Kostenstelle, Zuschlag in Prozent, Gegenwert in einer Währung). In keinem Teil erhalten, nach dem
	/// Namen, den Eigenschaften und TzInvoiceBaseReport geschrieben: die Buchungen der Kreditorenrechnungen des Zeitraums
	/// auf eine Kostenstelle (Posting.costCenterFID im Beleg der Rechnung), je Buchung der Betrag (Soll positiv), der Zuschlag
	/// und der Gegenwert (Betrag mit Zuschlag in der gewählten Währung, nach ihrem Kurs und ihrer Einheit).
	/// </summary>
	internal class TzCostCenterInvoicesReport : TzGLReport
	{
		internal override TzReportType Type { get { return TzReportType.COST_CENTER_INVOICES; } }

		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError Ret = base.CreateFilter(TZ_CI);
			if (Ret != TzCommandError.OK)
				return Ret;

			DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
			Ret = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
			if (Ret != TzCommandError.OK)
				return Ret;
			m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
			m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
			m_reportFilter.Columns.Add("coaFID", typeof(int));
			m_reportFilter.Columns.Add("costCenterFID", typeof(int));
			m_reportFilter.Columns.Add("percentage", typeof(decimal));
			m_reportFilter.Columns.Add("equivalentCurrencyFID", typeof(int));
			FilterRow["dateFrom"] = dateFrom;
			FilterRow["dateUntil"] = dateUntil;
			FilterRow["coaFID"] = -1;
			FilterRow["costCenterFID"] = -1;
			FilterRow["percentage"] = 0m;
			FilterRow["equivalentCurrencyFID"] = -1;
			return TzCommandError.OK;
		}

		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			TzCommandError Ret = base.GetFilter(TZ_CI, dtFilter);
			if (Ret != TzCommandError.OK)
				return Ret;

			// die Auswahl der Eigenschaften: Kontenpläne, Kostenstellen und Währungen des Mandanten
			TzDBManager dbm = new TzDBManager(TZ_CI);
			DataTable dt;
			dbm.Table = TzTable.COA;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			Ret = dbm.dbSelect(out dt);
			if (Ret != TzCommandError.OK)
				return Ret;
			TzReportBase.AddOutReportFilterTable(TZ_CI, dt);

			dbm.Table = TzTable.CostCenter;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCostCenterFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbm.Order.Add(TzCostCenterFilter.code);
			Ret = dbm.dbSelect(out dt);
			if (Ret != TzCommandError.OK)
				return Ret;
			TzReportBase.AddOutReportFilterTable(TZ_CI, dt);

			dbm.Table = TzTable.Currency;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzCurrencyFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			Ret = dbm.dbSelect(out dt);
			if (Ret != TzCommandError.OK)
				return Ret;
			TzReportBase.AddOutReportFilterTable(TZ_CI, dt);
			return Ret;
		}

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			DateTime dateFrom = ((DateTime)FilterRow["dateFrom"]).Date;
			DateTime dateUntil = ((DateTime)FilterRow["dateUntil"]).Date.AddDays(1).AddSeconds(-1);
			int costCenter = Convert.IsDBNull(FilterRow["costCenterFID"]) ? -1 : (int)FilterRow["costCenterFID"];
			decimal percentage = Convert.IsDBNull(FilterRow["percentage"]) ? 0m : (decimal)FilterRow["percentage"];
			int currency = Convert.IsDBNull(FilterRow["equivalentCurrencyFID"]) ? -1 : (int)FilterRow["equivalentCurrencyFID"];

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Posting);
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate |
				TzPostingFrnFilter.invoiceNum | TzPostingFrnFilter.freeInvoiceNum | TzPostingFrnFilter.invoiceText |
				TzPostingFrnFilter.invoiceDate | TzPostingFrnFilter.invoiceAmount | TzPostingFrnFilter.partyNum |
				TzPostingFrnFilter.partyName | TzPostingFrnFilter.partyShortName | TzPostingFrnFilter.costCenterCode |
				TzPostingFrnFilter.costCenterName | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName |
				TzPostingFrnFilter.currencyCode;
			dbm.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbm.Criteria.Add(TzPostingFrnFilter.personRoleFID, TzSQLOperator.Equal, (int)TzPersonRole.CreditorPerson, true);
			dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false, true);
			dbm.Criteria.Add(TzPostingFrnFilter.invoiceDate, TzSQLOperator.GreaterEqual, dateFrom, true);
			dbm.Criteria.Add(TzPostingFrnFilter.invoiceDate, TzSQLOperator.LessEqual, dateUntil, true);
			if (costCenter != -1)
				dbm.Criteria.Add(TzPostingFilter.costCenterFID, TzSQLOperator.Equal, costCenter, true);
			else
				dbm.Criteria.Add(TzPostingFilter.costCenterFID, TzSQLOperator.Greater, 0, true);
			dbm.Order.Add(TzPostingFrnFilter.costCenterCode);
			dbm.Order.Add(TzPostingFrnFilter.invoiceDate);
			dbm.Order.Add(TzPostingFrnFilter.invoiceNum);
			TzCommandError Ret = dbm.dbSelect(out m_dataMember);
			if (Ret != TzCommandError.OK)
				return Ret;
			// die Buchungen im Beleg der Rechnung (nicht die ihrer Zahlungen)
			for (int i = m_dataMember.Rows.Count - 1; i >= 0; i--)
				if ((Guid)m_dataMember.Rows[i]["transactionFID"] != (Guid)m_dataMember.Rows[i]["invoiceFID"])
					m_dataMember.Rows.RemoveAt(i);

			// Kurs und Einheit der Gegenwertwährung
			decimal rate = 1m, unit = 1m;
			string currencyCode = string.Empty;
			if (currency != -1)
			{
				DataTable dtCurrency;
				dbm.Table = TzTable.Currency;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.Criteria.Add(TzCurrencyFilter.currencyID, TzSQLOperator.Equal, currency, true);
				Ret = dbm.dbSelect(out dtCurrency);
				if (Ret != TzCommandError.OK)
					return Ret;
				if (dtCurrency.Rows.Count > 0)
				{
					rate = (decimal)dtCurrency.Rows[0]["rate"];
					unit = (decimal)dtCurrency.Rows[0]["unit"];
					currencyCode = Convert.ToString(dtCurrency.Rows[0]["isoCode"]);
				}
				if (rate == 0m)
					rate = 1m;
			}

			m_dataMember.TableName = "CostCenterInvoice";
			m_dataMember.Columns.Add("costAmount", typeof(decimal));
			m_dataMember.Columns.Add("additionAmount", typeof(decimal));
			m_dataMember.Columns.Add("totalAmount", typeof(decimal));
			m_dataMember.Columns.Add("equivalentAmount", typeof(decimal));
			m_dataMember.Columns.Add("equivalentCurrencyCode", typeof(string));
			foreach (DataRow dr in m_dataMember.Rows)
			{
				decimal amount = (bool)dr["isDebit"] ? (decimal)dr["amount"] : -(decimal)dr["amount"];
				decimal addition = Math.Round(amount * percentage / 100m, 2);
				dr["costAmount"] = amount;
				dr["additionAmount"] = addition;
				dr["totalAmount"] = amount + addition;
				dr["equivalentAmount"] = currency == -1 ? amount + addition : Math.Round((amount + addition) * unit / rate, 2);
				dr["equivalentCurrencyCode"] = currencyCode;
			}
			return TzCommandError.OK;
		}
	}
}
