using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Abgrenzung einer Rechnung (CMD_SINGLE_ACCRUAL, 015 TzTransactionForm.SingleAccrualDialog): der Server bereitet die
	/// Abgrenzungsbuchung vor, das Fenster zeigt sie als neuen Sammelbeleg. Aus bllSingleAccrual von JalraRex/OnAT.cs in
	/// dieses Schema gebracht: die Buchungen des Rechnungsbelegs, die Zeile der Partei (postingTypeFID Invoice, sonst die
	/// erste) auf das Abgrenzungskonto des Mandanten (IsDefault.defAccrualAccountFID, vor dem Rechnungsdatum
	/// defDeferralAccountFID), am gewählten Datum oder am Monatsende des Rechnungsdatums, im Geschäftsjahr dieses Datums.
	/// Nicht übernommen: die Nummernkreise (AnalizeDefNumRange) und die Hilfstabellen des Editors (GetTransactionTables).
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>
		/// Eingabe: Accrual [1] (invoiceID, date, isUserDate). Ausgabe: Transaction und Posting des neuen, noch nicht
		/// gespeicherten Belegs (neue IDs, ohne Belegnummer).
		/// </summary>
		internal static TzCommandError bllSingleAccrual(TzNetClient TZ_CI)
		{
			TzCommandError err = CheckOnInputValues(TZ_CI.ds_in, "Accrual", 1,
				"invoiceID", "System.Guid", "date", "System.DateTime", "isUserDate", "System.Boolean");
			if (err != TzCommandError.OK) return err;
			DataRow accrual = TZ_CI.ds_in.Tables["Accrual"].Rows[0];
			Guid guidInvoice = (Guid)accrual["invoiceID"];
			DateTime transactionDate = ((DateTime)accrual["date"]).Date;
			bool isUserDate = (bool)accrual["isUserDate"];

			TzDBManager dbm = new TzDBManager(TZ_CI);
			DataTable transactionTable;
			dbm.Table = TzTable.Transaction;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.Equal, guidInvoice);
			dbm.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			if ((err = dbm.dbSelect(out transactionTable)) != TzCommandError.OK) return err;
			if (transactionTable.Rows.Count == 0)
				return TzCommandError.TRANSACTION_NOT_FOUND;
			DataRow transaction = transactionTable.Rows[0];
			DateTime invoiceDate = ((DateTime)transaction["docDate"]).Date;

			// ohne eigenes Datum das Monatsende des Rechnungsdatums
			if (!isUserDate)
				transactionDate = new DateTime(invoiceDate.Year, invoiceDate.Month, 1).AddMonths(1).AddDays(-1);

			// das Geschäftsjahr des Datums (dateUntil ist der erste Tag danach), sonst das aktuelle
			TzDataTable fiscalYears;
			dbm.Table = TzTable.FiscalYear;
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID;
			dbm.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LowerEqual, transactionDate);
			dbm.Criteria.Add(TzFiscalYearFilter.dateUntil, TzSQLOperator.Greater, transactionDate);
			if ((err = dbm.dbSelect(out fiscalYears)) != TzCommandError.OK) return err;
			int fiscalYearID = fiscalYears.Rows.Count == 0 ? TZ_CI.FiscalYearID : fiscalYears.Rows[0].ID;

			DataTable postingTable;
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName | TzPostingFrnFilter.currencyFID
				| TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.currencyUnit | TzPostingFrnFilter.vatCode | TzPostingFrnFilter.costCenterCode;
			dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, guidInvoice);
			dbm.Order.Add(TzPostingFilter.postingIndex);
			if ((err = dbm.dbSelect(out postingTable)) != TzCommandError.OK) return err;
			if (postingTable.Rows.Count == 0)
				return TzCommandError.SourceDocInvoiceIsEmpty;

			// Abgrenzungskonten des Mandanten: ab dem Rechnungsdatum das Abgrenzungs-, davor das Rechnungsabgrenzungskonto
			TzDataTable defaults;
			dbm.Table = TzTable.IsDefault;
			dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.defAccrualAccountFID | TzIsDefaultFilter.defDeferralAccountFID;
			dbm.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			if ((err = dbm.dbSelect(out defaults)) != TzCommandError.OK) return err;
			int accountID = -1;
			if (defaults.Rows.Count > 0)
				accountID = defaults.Rows[0][transactionDate >= invoiceDate ? TzIsDefaultFilter.defAccrualAccountFID : TzIsDefaultFilter.defDeferralAccountFID].IntValue;

			Guid accrualID = Guid.NewGuid();
			DataRow header = postingTable.Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToInt32(r["postingTypeFID"]) == (int)TzPostingType.Invoice)
				?? postingTable.Rows[0];
			if (accountID != -1)
			{
				TzDataTable accounts;
				dbm.Table = TzTable.Account;
				dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
				dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.code | TzAccountFrnFilter.name;
				dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Equal, accountID);
				dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				if ((err = dbm.dbSelect(out accounts)) != TzCommandError.OK) return err;
				if (accounts.Rows.Count > 0)
				{
					header["accountFID"] = accountID;
					header["accountCode"] = accounts.Rows[0][TzAccountFrnFilter.code].StringValue;
					header["accountName"] = accounts.Rows[0][TzAccountFrnFilter.name].StringValue;
				}
			}
			foreach (DataRow r in postingTable.Rows)
			{
				r["postingID"] = Guid.NewGuid();
				r["transactionFID"] = accrualID;
				r["invoiceFID"] = Guid.Empty;
			}

			transaction["transactionID"] = accrualID;
			transaction["docDate"] = transactionDate;
			transaction["fiscalYearFID"] = fiscalYearID;
			transaction["docNum"] = -1;
			transaction["transactionTypeFID"] = (int)TzTransactionType.Compound;
			transaction["hasDocument"] = false;
			transactionTable.Columns.Add("transactionEditorTypeFID", typeof(int));
			transaction["transactionEditorTypeFID"] = (int)TzTransactionEditorType.CompoundTransaction;

			transactionTable.TableName = "Transaction";
			postingTable.TableName = "Posting";
			TZ_CI.AddOutTable(transactionTable, null, true);
			TZ_CI.AddOutTable(postingTable, null, true);
			return TzCommandError.OK;
		}
	}
}
