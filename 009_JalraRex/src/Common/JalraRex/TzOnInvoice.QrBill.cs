namespace JalraRex
{
	using System;
	using System.Data;
	using System.Linq;
	using TordaVo.Parsers;
	using TordaVo.Parsers.QrBillData;
	using IxtaVik;

	/// <summary>
	/// Kreditorenrechnung aus dem Inhalt eines QR-Belegs (CMD_INVOICE_CREATE_FROM_QRBILL), für das Schema der Installation.
	/// Geschrieben aus dem Aufrufer (024 TzClientManager.SaveQrBillInvoice: sendet die Tabelle "QrBill" mit "content",
	/// liest "Invoice", "Transaction" und "Posting" zurück) nach dem Muster von TzOnInvoice.CreateFromQrBill.cs (Fassung
	/// eines anderen Schemas: Rechnungsfelder wie kind/issueDate/invoiced/ownPartyID, Partei am Zahlungsweg, Texte und
	/// Buchungen über GenerateInvoicePostings/GetPayterm jenes Schemas). Der Beleg wird über 034s QrBillParser gelesen,
	/// der Lieferant über seinen Zahlungsweg mit dem Konto des Belegs gefunden; die Rechnung ist ein offener Posten ohne
	/// Buchungen (das Gegenkonto der Aufwandbuchung steht im Beleg nicht) und wird wie jede Rechnung geprüft und
	/// geschrieben (SaveInvoiceRow: Partei, Zahlungsweg, QR-Referenz, Lizenz).
	/// </summary>
	internal partial class OnInvoice : SQLTransaction
	{
		internal static TzCommandError CreateFromQrBill(TzNetClient TZ_CI)
		{
			TzCommandError result = TzDataManager.CheckInputValues(TZ_CI, "QrBill", 1, "content");
			if (result != TzCommandError.OK)
				return result;

			TzPersonRole role = TzPersonRole.CreditorPerson;
			if (!TZ_CI.Access(TzAccessArea.ReceivedInvoice, TzAccessMethod.Insert))
				return TzCommandError.BusinessLogicAccessDenied;

			string content = (string)TZ_CI.ds_in.Tables["QrBill"].Rows[0]["content"];

			QrBill info = null;
			QrBillParser p = new QrBillParser();
			try
			{
				info = p.Parse(content);
			}
			catch (Exception e)
			{
				return TZ_CI.AddErrorMessage(e.Message);
			}

			// payMethods
			DataTable qrTable;
			result = GetQrCodePaymethods(TZ_CI, info.Account, info.Currency, -1, out qrTable);
			if (result != TzCommandError.OK)
				return result;

			// kein Lieferant mit diesem Konto
			if (qrTable.Rows.Count == 0)
				return TzCommandError.err_QrBillIANKeyNotFound;

			TzDataTable qrbillPayMethods = new TzDataTable(TzTable.PayMethod, qrTable);
			TzDataRow payMethod = qrbillPayMethods.Rows[0];

			DateTime invoiceDate = info.BillingInformation?.VaucherDate ?? DateTime.Today;
			TzDataTable invoices = new TzDataTable(TzTable.Invoice);
			TzDataRow drInvoice = invoices.AddNewRow();
			drInvoice[TzInvoiceFilter.personRoleFID].Value = (int)role;
			drInvoice[TzInvoiceFilter.partyFID].Value = payMethod[TzPayMethodFilter.partyFID].IntValue;
			drInvoice[TzInvoiceFilter.payMethodFID].Value = payMethod.ID;
			drInvoice[TzInvoiceFilter.text].Value = info.UnstructuredMessage ?? string.Empty;
			drInvoice[TzInvoiceFilter.freeInvoiceNum].Value = info.BillingInformation?.BillNumber ?? string.Empty;
			drInvoice[TzInvoiceFilter.invoiceDate].Value = invoiceDate;
			drInvoice[TzInvoiceFilter.totalAmount].Value = info.Amount ?? 0m;
			drInvoice[TzInvoiceFilter.totalAmountFC].Value = info.Amount ?? 0m;
			drInvoice[TzInvoiceFilter.exchangeRate].Value = 1m;
			drInvoice[TzInvoiceFilter.payslipCode].Value = info.Reference ?? string.Empty;

			// Zahlungsfrist: die erste Bedingung des Belegs (Tage ab Rechnungsdatum)
			int days = info.BillingInformation != null && info.BillingInformation.Conditions.Length != 0 ? info.BillingInformation.Conditions[0].Days : 0;
			drInvoice[TzInvoiceFilter.dueDate].Value = invoiceDate.AddDays(days);

			result = SaveInvoiceRow(TZ_CI, drInvoice);
			if (result != TzCommandError.OK)
				return result;

			// return created invoice
			result = AddInvoiceOut(TZ_CI, drInvoice.Guid);
			if (result != TzCommandError.OK)
				return result;
			TZ_CI.AddOutTable(new TzDataTable(TzTable.Transaction).Export());
			TZ_CI.AddOutTable(new TzDataTable(TzTable.Posting).Export());
			return result;
		}

		/// <summary>
		/// Zahlungswege von Lieferanten des Mandanten, deren Konto (IBAN oder QR-IBAN, ohne Leerzeichen) das Konto des
		/// QR-Belegs ist, in der Währung des Belegs (ohne Währung: alle); mit payMethodID, nur dieser einer.
		/// </summary>
		private static TzCommandError GetQrCodePaymethods(TzNetClient TZ_CI, string account, string currency, int payMethodID, out DataTable payMethods)
		{
			payMethods = null;
			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
			dbm.Table = TzTable.PayMethod;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPayMethodFrnFilter.currencyCode;
			dbm.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzPayMethodFilter.personRole, TzSQLOperator.Equal, (int)TzPersonRole.CreditorPerson);
			if (payMethodID != -1)
				dbm.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.Equal, payMethodID);
			dbm.Order.Add(TzPayMethodFilter.payMethodID);
			DataTable all;
			TzCommandError err = dbm.dbSelect(out all);
			if (err != TzCommandError.OK)
				return err;

			string iban = Normalize(account);
			payMethods = all.Clone();
			foreach (DataRow row in all.Rows.Cast<DataRow>().Where(r => iban.Length > 0 && Normalize(Convert.ToString(r["accountNum"])) == iban))
			{
				string code = Convert.ToString(row["currencyCode"]).Trim();
				if (string.IsNullOrEmpty(currency) || code.Length == 0 || code == currency)
					payMethods.ImportRow(row);
			}
			return err;
		}

		static string Normalize(string account) => (account ?? string.Empty).Replace(" ", string.Empty).Trim().ToUpperInvariant();
	}
}
