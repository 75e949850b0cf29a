using System;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Periodische Abgrenzung (CMD_PERIODICAL_ACCRUAL, 015 TzTransactionForm.PeriodicalAccrualDialog): bllPeriodicalAccrual aus
	/// OnRecurrentTransaction.cs verschoben und in dieses Schema gebracht. Die Rechnung ist ihr Beleg (transactionID =
	/// invoiceID), die Zeile der Partei ist die Buchung mit postingTypeFID Invoice (sonst die erste), die Abgrenzungskonten
	/// kommen aus IsDefault (defAccrualAccountFID, defDeferralAccountFID). Nicht übernommen: die Ablehnung von Dienstleistungs-
	/// und Provisionsrechnungen und die Kurse der Abgrenzungskonten (Spalten eines anderen Schemas); die Gegenbuchung trägt
	/// Kurs und Währung der Parteizeile.
	/// </summary>
	internal static partial class OnRecurrentTransaction
	{
		#region Abbgrenzungsbuchung

		/// <summary>
		/// Methode zum Erstellen der Abgrenzungsbuchung. Eingabe: Invoice [n] (invoiceID), optional RecurrentTransaction [1]
		/// (recurrentTransactionID: die bestehende wiederkehrende Buchung, deren Zeitraum gilt). Ausgabe: RecurrentTransaction
		/// und RecurrentPosting der noch nicht gespeicherten wiederkehrenden Buchung, dazu die Tabellen des Editors.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError bllPeriodicalAccrual(TzNetClient TZ_CI)
		{
			DataSet ds_in = TZ_CI.ds_in;

			Guid recurrentTransactionID = Guid.NewGuid();

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			DataRow recurrentTransactionDataRow = null;

			TzCommandError error = TZ_CI.CheckOnInputValues(ds_in, "Invoice", -1, "invoiceID", typeof(Guid));
			if (error != TzCommandError.None)
			{
				return error;
			}

			DataTable recurrentIn = ds_in.Tables["RecurrentTransaction"];
			if (recurrentIn != null && recurrentIn.Rows.Count > 0)
			{
				recurrentTransactionID = (Guid)recurrentIn.Rows[0]["recurrentTransactionID"];

				DataTable recurrentTransactionInTable = null;
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.SelFlt = dbManager.SelFlt.All;
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, recurrentTransactionID);

				error = dbManager.dbSelect(out recurrentTransactionInTable);
				if (error != TzCommandError.None)
				{
					return error;
				}
				if (recurrentTransactionInTable.Rows.Count > 0)
				{
					recurrentTransactionDataRow = recurrentTransactionInTable.Rows[0];
				}
			}

			Guid[] list = ds_in.Tables["Invoice"].Rows.Cast<DataRow>().Select(r => (Guid)r["invoiceID"]).Distinct().ToArray();

			dbManager.Table = TzTable.IsDefault;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.defAccrualAccountFID | TzIsDefaultFilter.defDeferralAccountFID;
			dbManager.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			TzDataTable dtDefaultAccounts = null;
			error = dbManager.dbSelect(out dtDefaultAccounts);
			if (error != TzCommandError.None)
			{
				return error;
			}

			int debit = dtDefaultAccounts.Rows.Count == 0 ? -1 : dtDefaultAccounts.Rows[0][TzIsDefaultFilter.defAccrualAccountFID].IntValue;
			int credit = dtDefaultAccounts.Rows.Count == 0 ? -1 : dtDefaultAccounts.Rows[0][TzIsDefaultFilter.defDeferralAccountFID].IntValue;

			DateTime minDate = DateTime.MinValue;
			DateTime maxDate = DateTime.MinValue;

			error = SQLTransaction.GetDates(TZ_CI, ref minDate, ref maxDate);
			if (error != TzCommandError.None)
			{
				return error;
			}

			DateTime periodFrom = minDate;
			DateTime periodTo = maxDate;

			// die Rechnungen: ihre Belege (Belegdatum ist das Rechnungsdatum)
			DataTable invoiceTable = null;
			dbManager.Table = TzTable.Transaction;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzTransactionFilter.transactionID | TzTransactionFilter.docDate;
			dbManager.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, list);
			dbManager.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			error = dbManager.dbSelect(out invoiceTable);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (invoiceTable.Rows.Count == 0)
			{
				return TzCommandError.CantGetRequiredInfoFromTable;
			}

			list = list.Where(id => invoiceTable.Rows.Cast<DataRow>().Any(r => (Guid)r["transactionID"] == id)).ToArray();

			DateTime invoiceDate = ((DateTime)invoiceTable.Rows[0]["docDate"]).Date;

			if (invoiceTable.Rows.Cast<DataRow>().Any(dr => ((DateTime)dr["docDate"]).Date != invoiceDate))
			{
				return TzCommandError.PostingsNotOnSameDate;
			}

			if (invoiceDate.AddDays(90) > maxDate)
			{
				dbManager.Table = TzTable.FiscalYear;
				dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.StartDate | TzFiscalYearFilter.DateUntil;
				dbManager.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				dbManager.Criteria.Add(TzFiscalYearFilter.StartDate, TzSQLOperator.GreaterThanOrEqual, maxDate);
				dbManager.Order.Add(TzFiscalYearFilter.StartDate);

				TzDataTable fyTable = null;
				error = dbManager.dbSelect(out fyTable);
				if (error != TzCommandError.None)
				{
					return error;
				}

				if (fyTable.Rows.Count > 0)
				{
					periodFrom = fyTable.Rows[0][TzFiscalYearFilter.StartDate].DateValue;
					periodTo = fyTable.Rows[0][TzFiscalYearFilter.DateUntil].DateValue;
				}
				else
				{
					periodFrom = periodTo;
					periodTo = periodTo.AddYears(1);
				}
			}

			// Kopf: neue oder bestehende wiederkehrende Buchung, ihr Zeitraum gilt
			DataTable recurrentTransactionTable = new TzRecurrentTransactionDataRow().ExportToDataTable();
			DataRow recurrentTransactionRow = recurrentTransactionTable.Rows[0];

			if (recurrentTransactionDataRow != null)
			{
				periodFrom = (DateTime)recurrentTransactionDataRow["dateFrom"];
				periodTo = (DateTime)recurrentTransactionDataRow["dateUntil"];
			}

			recurrentTransactionRow["recurrentTransactionID"] = recurrentTransactionID;
			recurrentTransactionRow["clientFID"] = TZ_CI.ClientID;
			recurrentTransactionRow["dateFrom"] = periodFrom;
			recurrentTransactionRow["dateUntil"] = periodTo;
			recurrentTransactionRow["dateValue"] = invoiceDate;
			recurrentTransactionRow["accrualAccountFID"] = debit;
			recurrentTransactionRow["deferralAccountFID"] = credit;
			recurrentTransactionRow["userFID"] = TZ_CI.UserID;

			// Buchungen der Rechnungen (mit Konto und Währung, wie CMD_RECURRENT_TRANSACTION_GET sie liefert)
			DataTable postingTable = null;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName
				| TzPostingFrnFilter.currencyFID | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.currencyUnit;
			dbManager.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, list);
			dbManager.Order.Add(TzPostingFilter.transactionFID);
			dbManager.Order.Add(TzPostingFilter.postingIndex);

			error = dbManager.dbSelect(out postingTable);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (postingTable.Rows.Count == 0)
			{
				return TzCommandError.MandatoryColumnMissing;
			}

			// leere Tabelle der wiederkehrenden Buchungen mit den Spalten, die CMD_RECURRENT_TRANSACTION_GET liefert
			DataTable recurrentPostingTable = null;
			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzRecurrentPostingFrnFilter.AccountNr | TzRecurrentPostingFrnFilter.AccountTitle
				| TzRecurrentPostingFrnFilter.CurrencySymbol | TzRecurrentPostingFrnFilter.CurrencyUnit;
			dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, Guid.NewGuid());
			error = dbManager.dbSelect(out recurrentPostingTable);
			if (error != TzCommandError.None)
			{
				return error;
			}

			DataRow recurrentPostingDebit = NewRecurrentPosting(recurrentPostingTable, recurrentTransactionID, 1);

			decimal amountDebit = default(decimal);
			decimal fcAmountDebit = default(decimal);
			int positionNumber = 1;

			foreach (Guid invoiceID in list)
			{
				DataRow[] invoicePostings = postingTable.Select(string.Format("transactionFID = '{0}'", invoiceID), "postingIndex");
				DataRow partyRow = invoicePostings.FirstOrDefault(r => Convert.ToInt32(r["postingTypeFID"]) == (int)TzPostingType.Invoice)
					?? invoicePostings.FirstOrDefault();

				foreach (DataRow dataRow in invoicePostings)
				{
					if (dataRow != partyRow)
					{
						DataRow recurrentPosting = NewRecurrentPosting(recurrentPostingTable, recurrentTransactionID, ++positionNumber);
						foreach (string column in new[] { "accountFID", "contraAccountFID", "costCenterFID", "amount", "fcAmount", "exchangeRate", "text", "freeCode", "isDebit", "postingTypeFID", "accountCode", "accountName", "currencyCode", "currencyUnit" })
						{
							if (recurrentPostingTable.Columns.Contains(column))
								recurrentPosting[column] = dataRow[column];
						}
						recurrentPosting["invoiceFID"] = invoiceID;

						int mulitplier = (bool)dataRow["isDebit"] ? 1 : -1;
						amountDebit += mulitplier * (decimal)dataRow["amount"];
						fcAmountDebit += mulitplier * (decimal)dataRow["fcAmount"];
					}
					else
					{
						if (list.Length == 1)
						{
							foreach (string column in new[] { "accountFID", "exchangeRate", "text", "accountCode", "accountName", "currencyCode", "currencyUnit" })
							{
								if (recurrentPostingTable.Columns.Contains(column))
									recurrentPostingDebit[column] = dataRow[column];
							}
						}
					}
				}
			}

			// Gegenbuchung: die Summe der übrigen Zeilen auf der Gegenseite
			recurrentPostingDebit["amount"] = Math.Abs(amountDebit);
			recurrentPostingDebit["fcAmount"] = Math.Abs(fcAmountDebit);
			recurrentPostingDebit["isDebit"] = (amountDebit < 0);

			TZ_CI.AddOutTable(recurrentTransactionTable, null, true);
			TZ_CI.AddOutTable(recurrentPostingTable, null, true);

			DataTable positionNumberTable = new TzDataTable(TzTable.Posting).Export();

			error = OnAT.GetTransactionTables(TZ_CI, positionNumberTable, TzTransactionType.RecurrentTransaction);
			return error;
		}

		/// <summary>Neue Zeile der wiederkehrenden Buchung mit neuer ID an der Position postingIndex.</summary>
		private static DataRow NewRecurrentPosting(DataTable recurrentPostingTable, Guid recurrentTransactionID, int postingIndex)
		{
			DataRow row = recurrentPostingTable.NewRow();
			row["recurrentPostingID"] = Guid.NewGuid();
			row["recurrentTransactionFID"] = recurrentTransactionID;
			row["postingIndex"] = postingIndex;
			row["exchangeRate"] = 1m;
			recurrentPostingTable.Rows.Add(row);
			return row;
		}

		#endregion Abbgrenzungsbuchung
	}
}
