using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Fehlbuchungen der Bewertung und der MWST (Menü Wartung, Neuberechnung: 015 TzClientUI mbi_RecalculatePostings,
	/// mbi_RecalculateVATPostings, mbi_RecalculateVATPostingsPercent; Masken TzFormValuationWrongPostings und
	/// TzFormVATWrongPostings): bllGetWrongValuationPostings aus JalraRex/OnAT.GetValuation.cs,
	/// bllUpdateWrongValuationPostings, bllGetWrongVatPostings, bllUpdateWrongVatPostings und bllUpdateVatPostingsPercent aus
	/// src/OnAT_cs.cs, hierher
	/// verschoben und an dieses Schema angepasst: die Währung einer Buchung ist die ihres Kontos (ohne Währung oder mit der
	/// Leitwährung IsDefault.defCurrencyFID: Leitwährung), der MWST-Satz gilt ab VATPeriod.dateFrom.
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>Leitwährung des Mandanten (-1: keine)</summary>
		static TzCommandError GetKeyCurrency(TzNetClient TZ_CI, out int keyCurrencyID)
		{
			keyCurrencyID = -1;
			TzDataTable clientData;
			var dbm = new TzDBManager(TZ_CI);
			dbm.Table = TzTable.Client;
			dbm.SelFlt = dbm.SelFlt.Empty | TzClientFilter.ID;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.defCurrencyFID;
			dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			TzCommandError retVal = dbm.dbSelect(out clientData);
			if (retVal != TzCommandError.OK) return retVal;
			if (clientData.Rows.Count == 0) return TzCommandError.ClientNotFound;
			keyCurrencyID = clientData.Rows[0][TzClientFrnFilter.defCurrencyFID].IntValue;
			return TzCommandError.OK;
		}

		/// <summary>Alle Buchungen der Belege transactionIDs mit den Spalten, die die Masken der Fehlbuchungen zeigen</summary>
		static TzCommandError GetPostingsOfTransactions(TzNetClient TZ_CI, ArrayList transactionIDs, out DataTable dtPostings)
		{
			if (transactionIDs.Count == 0) transactionIDs.Add(Guid.Empty);
			var dbm = new TzDBManager(TZ_CI);
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate | TzPostingFrnFilter.docType
				| TzPostingFrnFilter.modifyDate | TzPostingFrnFilter.userName | TzPostingFrnFilter.transactionTypeFID
				| TzPostingFrnFilter.isConfirmed | TzPostingFrnFilter.invoiceNum | TzPostingFrnFilter.invoiceDate
				| TzPostingFrnFilter.partyName | TzPostingFrnFilter.partyNum | TzPostingFrnFilter.costCenterCode
				| TzPostingFrnFilter.currencyFID | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.accountCode
				| TzPostingFrnFilter.contraAccountCode | TzPostingFrnFilter.vatCode;
			dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.MultipleValuesIn, transactionIDs);
			dbm.Order.Add(TzPostingFrnFilter.docDate);
			dbm.Order.Add(TzPostingFrnFilter.docNum);
			dbm.Order.Add(TzPostingFilter.postingIndex);
			TzCommandError retVal = dbm.dbSelect(out dtPostings);
			if (retVal == TzCommandError.OK)
				dtPostings.TableName = "Posting";
			return retVal;
		}

		/// <summary>
		/// functionID: 0010000000366<br />
		/// Get all valuation postings that don't belong to apaz<br />
		/// Buchungen auf Fremdwährungskonten mit Betrag FW gleich Betrag (ungleich 0). Ausgabe: Posting (alle Buchungen
		/// ihrer Belege).
		/// </summary>
		internal static TzCommandError bllGetWrongValuationPostings(TzNetClient TZ_CI)
		{
			int keyCurrencyID;
			TzCommandError retVal = GetKeyCurrency(TZ_CI, out keyCurrencyID);
			if (retVal != TzCommandError.OK) return retVal;

			// get account-transaction-keys
			DataTable dtTrKeys;
			var dbm = new TzDBManager(TZ_CI);
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.transactionFID | TzPostingFilter.amount | TzPostingFilter.fcAmount;
			dbm.Criteria.Add(TzPostingFilter.amount, TzSQLOperator.NotEqual, 0);
			dbm.Criteria.Add(TzPostingFrnFilter.currencyFID, TzSQLOperator.NotEqual, keyCurrencyID);
			dbm.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
			retVal = dbm.dbSelect(out dtTrKeys);
			if (retVal != TzCommandError.OK) return retVal;

			var trkIDs = new ArrayList();
			foreach (DataRow row in dtTrKeys.Rows)
			{
				if (row["fcAmount"] != DBNull.Value && (decimal)row["fcAmount"] == (decimal)row["amount"] && !trkIDs.Contains(row["transactionFID"]))
					trkIDs.Add(row["transactionFID"]);
			}

			// get wrong valuations!
			DataTable dtPostings;
			retVal = GetPostingsOfTransactions(TZ_CI, trkIDs, out dtPostings);
			if (retVal != TzCommandError.OK) return retVal;

			TZ_CI.AddOutTable(dtPostings, null, true);
			return retVal;
		}

		/// <summary>
		/// Eingabe: Transaction [1..N] (transactionID). Die Buchungen dieser Belege auf Fremdwährungskonten mit Betrag FW
		/// gleich Betrag bekommen Betrag FW 0 und den Kurs der Währung des Kontos (Currency.rate). Geschrieben wird die Buchung
		/// selbst (der Import der Belege setzt einen Betrag FW 0 auf den Betrag), die Salden FW der Geschäftsjahre ab dem
		/// Belegdatum werden wie im Import (BalanceManager.ChangeBalance) um den Betrag vermindert.
		/// </summary>
		internal static IxtaVik.TzCommandError bllUpdateWrongValuationPostings(TzNetClient TZ_CI)
		{
			var error = CheckOnInputValues(TZ_CI.ds_in, "Transaction", -1, "transactionID", typeof(System.Guid));
			if ((int)error > 0)
				return error;

			var transactionIDs = TableColumnToArray(TZ_CI.ds_in.Tables["Transaction"], TzTransactionFilter.transactionID);
			if (transactionIDs.Count <= 0)
				return error;

			int defaultCurrencyFID;
			if ((error = GetKeyCurrency(TZ_CI, out defaultCurrencyFID)) != TzCommandError.OK)
				return error;

			DataTable dtCurrency;
			if ((error = GetCurrency(TZ_CI, out dtCurrency)) != TzCommandError.OK)
				return error;
			var rates = new Hashtable(dtCurrency.Rows.Count);
			foreach (DataRow currency in dtCurrency.Rows)
				rates[(int)currency["currencyID"]] = currency["rate"] == DBNull.Value ? 0m : (decimal)currency["rate"];

			var dbManager = new TzDBManager(TZ_CI);
			TzDataTable dtPostings = null;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzPostingFilter.postingID | TzPostingFilter.accountFID | TzPostingFilter.amount
				| TzPostingFilter.fcAmount | TzPostingFilter.isDebit;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.currencyFID | TzPostingFrnFilter.docDate
				| TzPostingFrnFilter.isConfirmed | TzPostingFrnFilter.isDeleted;
			dbManager.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.MultipleValuesIn, transactionIDs);
			dbManager.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			error = dbManager.dbSelect(out dtPostings);
			if (error != TzCommandError.OK)
				return error;

			foreach (TzDataRow dataRow in dtPostings.Rows)
			{
				int currencyFID = dataRow[TzPostingFrnFilter.currencyFID].IntValue;
				decimal amount = dataRow[TzPostingFilter.amount].DecimalValue;
				if (amount == 0 || amount != dataRow[TzPostingFilter.fcAmount].DecimalValue
					|| currencyFID == defaultCurrencyFID || !rates.Contains(currencyFID))
					continue;

				var update = new TzDBManager(TZ_CI, TzTable.Posting);
				update.UpdFlt = update.UpdFlt.Empty | TzPostingFilter.fcAmount | TzPostingFilter.exchangeRate;
				update.DataRow[TzPostingFilter.fcAmount].Value = 0m;
				update.DataRow[TzPostingFilter.exchangeRate].Value = (decimal)rates[currencyFID];
				update.Criteria.Add(TzPostingFilter.postingID, TzSQLOperator.Equal, dataRow.Guid);
				if ((error = update.dbUpdate()) != TzCommandError.OK)
					return error;

				if (!dataRow[TzPostingFrnFilter.isConfirmed].BooleanValue || dataRow[TzPostingFrnFilter.isDeleted].BooleanValue)
					continue;
				string column = dataRow[TzPostingFilter.isDebit].BooleanValue ? "amountDebitFC" : "amountCreditFC";
				var balance = new TzDBManager(TZ_CI) { CommandText = $@"UPDATE [Balance] SET [{column}] = [{column}] - {amount.ToString(System.Globalization.CultureInfo.InvariantCulture)}
                                WHERE [accountFID] = {dataRow[TzPostingFilter.accountFID].IntValue} AND [fiscalYearFID] IN (SELECT [fiscalYearID] FROM [FiscalYear]
                                WHERE [clientFID] = {TZ_CI.ClientID} AND [dateUntil] >= '{dataRow[TzPostingFrnFilter.docDate].DateValue:yyyy-MM-dd}')" };
				if ((error = balance.dbExec()) != TzCommandError.OK)
					return error;
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Buchungen des Geschäftsjahrs mit MWST-Code, deren MWST-Satz nicht der Satz ist, der am Belegdatum gilt (VATRate der
		/// letzten VATPeriod mit dateFrom bis zum Belegdatum). Ausgabe: Posting (alle Buchungen ihrer Belege).
		/// </summary>
		internal static IxtaVik.TzCommandError bllGetWrongVatPostings(TzNetClient TZ_CI)
		{
			var dbManager = new TzDBManager(TZ_CI);
			DataTable dtRates;
			dbManager.Table = TzTable.VATRate;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzVATRateFilter.vatFID | TzVATRateFilter.rate;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzVATRateFrnFilter.dateFrom;
			dbManager.Criteria.Add(TzVATRateFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbManager.Order.Add(TzVATRateFrnFilter.dateFrom, SortOrder.Descending);
			var error = dbManager.dbSelect(out dtRates);
			if (error != TzCommandError.OK)
				return error;

			DataTable dtPostings;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzPostingFilter.transactionFID | TzPostingFilter.vatFID | TzPostingFilter.vatPercent;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.docDate;
			dbManager.Criteria.Add(TzPostingFilter.vatFID, TzSQLOperator.NotEqual, -1);
			dbManager.Criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			dbManager.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
			error = dbManager.dbSelect(out dtPostings);
			if (error != TzCommandError.OK)
				return error;

			var transactionIDs = new ArrayList();
			foreach (DataRow posting in dtPostings.Rows)
			{
				DataRow[] rate = dtRates.Select($"vatFID = {posting["vatFID"]} AND dateFrom <= #{((DateTime)posting["docDate"]).ToString("MM/dd/yyyy")}#", "dateFrom DESC");
				decimal vatPercent = posting["vatPercent"] == DBNull.Value ? 0m : (decimal)posting["vatPercent"];
				if (rate.Length > 0 && Convert.ToDecimal(rate[0]["rate"]) != vatPercent && !transactionIDs.Contains(posting["transactionFID"]))
					transactionIDs.Add(posting["transactionFID"]);
			}

			error = GetPostingsOfTransactions(TZ_CI, transactionIDs, out dtPostings);
			if (error != TzCommandError.OK)
				return error;

			TZ_CI.AddOutTable(dtPostings);
			return error;
		}

		/// <summary>
		/// Eingabe: Transaction [1..N] (transactionID, die in TzFormVATWrongPostings gewählten Belege). Die Buchungen mit
		/// MWST-Code bekommen Satz und Anteil, die am Belegdatum gelten; ohne vereinfachte Abrechnung wird die Steuer aus Betrag
		/// und Steuer zusammen neu gerechnet (der Import prüft Soll gleich Haben über beide). Die Belege ersetzt der Import, der die Salden nachführt
		/// (statt PostingHelper.SetPostingVatRate und der Gruppen nach mistakePostingCategoryFID eines anderen Schemas).
		/// </summary>
		internal static IxtaVik.TzCommandError bllUpdateWrongVatPostings(TzNetClient TZ_CI)
		{
			var error = CheckOnInputValues(TZ_CI.ds_in, "Transaction", -1, "transactionID", typeof(System.Guid));
			if ((int)error > 0)
				return error;

			var transactionIDs = TableColumnToArray(TZ_CI.ds_in.Tables["Transaction"], TzTransactionFilter.transactionID);
			if (transactionIDs.Count <= 0)
				return error;

			var dbManager = new TzDBManager(TZ_CI);
			TzDataTable dtClient;
			dbManager.Table = TzTable.Client;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzClientFilter.vatSimplefied | TzClientFilter.isVATSwissRounded;
			dbManager.Criteria.Add(TzClientFilter.ID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
			if ((error = dbManager.dbSelect(out dtClient)) != TzCommandError.OK)
				return error;
			if (dtClient.Rows.Count == 0)
				return TzCommandError.ClientNotFound;
			bool vatSimplified = dtClient.Rows[0][TzClientFilter.vatSimplefied].BooleanValue;
			bool swissRounded = dtClient.Rows[0][TzClientFilter.isVATSwissRounded].BooleanValue;

			DataTable dtRates;
			dbManager.Table = TzTable.VATRate;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzVATRateFilter.vatFID | TzVATRateFilter.rate | TzVATRateFilter.quote;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzVATRateFrnFilter.dateFrom;
			dbManager.Criteria.Add(TzVATRateFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			if ((error = dbManager.dbSelect(out dtRates)) != TzCommandError.OK)
				return error;

			DataTable dtTransactions;
			dbManager.Table = TzTable.Transaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.MultipleValuesIn, transactionIDs);
			if ((error = dbManager.dbSelect(out dtTransactions)) != TzCommandError.OK)
				return error;

			DataTable dtPostings;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.MultipleValuesIn, transactionIDs);
			dbManager.Order.Add(TzPostingFilter.postingIndex);
			if ((error = dbManager.dbSelect(out dtPostings)) != TzCommandError.OK)
				return error;

			foreach (DataRow posting in dtPostings.Rows)
			{
				if (posting["vatFID"] == DBNull.Value || (int)posting["vatFID"] == -1)
					continue;
				DataRow[] transaction = dtTransactions.Select($"transactionID = '{posting["transactionFID"]}'");
				if (transaction.Length == 0)
					continue;
				DataRow[] rate = dtRates.Select($"vatFID = {posting["vatFID"]} AND dateFrom <= #{((DateTime)transaction[0]["docDate"]).ToString("MM/dd/yyyy")}#", "dateFrom DESC");
				if (rate.Length == 0 || (posting["vatPercent"] != DBNull.Value && Convert.ToDecimal(rate[0]["rate"]) == (decimal)posting["vatPercent"]))
					continue;

				decimal value = Convert.ToDecimal(rate[0]["rate"]);
				decimal quote = rate[0]["quote"] == DBNull.Value ? 100m : Convert.ToDecimal(rate[0]["quote"]);
				posting["vatPercent"] = value;
				posting["vatQuote"] = quote;
				if (!vatSimplified)
				{
					// der Beleg bleibt ausgeglichen: Betrag und Steuer zusammen (brutto) bleiben, die Steuer wird daraus neu gerechnet
					foreach (var (amountColumn, vatColumn) in new[] { ("amount", "vatAmount"), ("fcAmount", "vatFcAmount") })
					{
						decimal gross = (posting[amountColumn] == DBNull.Value ? 0m : (decimal)posting[amountColumn])
							+ (posting[vatColumn] == DBNull.Value ? 0m : (decimal)posting[vatColumn]);
						decimal net = 0, vat = 0;
						TzFormat.CalcVATAmount(gross, value, quote, true, swissRounded, ref net, ref vat);
						posting[amountColumn] = net;
						posting[vatColumn] = vat;
					}
				}
			}

			using (DataSet ds = new DataSet())
			{
				dtTransactions.TableName = "Transaction";
				dtPostings.TableName = "Posting";
				ds.Tables.Add(dtTransactions);
				ds.Tables.Add(dtPostings);

				TzDataManager clsTzDataManger = new TzDataManager(TZ_CI, true);
				clsTzDataManger.errHandling = TzDataManager.ErrorHandling.Break;
				error = clsTzDataManger.Import(TzImportKind.Update, TzFilter.EmptyFilter | TzTable.Transaction, ds, false);
			}
			return error;
		}

		internal static IxtaVik.TzCommandError bllUpdateVatPostingsPercent(TzNetClient TZ_CI)
		{
			var dbManager = new TzDBManager(TZ_CI) { CommandText= $@"UPDATE Posting SET vatPercent =IsNull((SELECT TOP 1 rate
                                                                 FROM VATRate
                                                                 LEFT JOIN VATPeriod ON VATRate.vatPeriodFID = VATPeriod.vatPeriodID
                                                                 LEFT JOIN [Transaction] ON [Transaction].transactionID = Posting.transactionFID
                                                                 WHERE VATRate.vatFID = Posting.vatFID AND VATPeriod.dateFrom <= [Transaction].docDate
                                                                 ORDER BY VATPeriod.dateFrom DESC), 0)
                                WHERE postingID 
                                IN (SELECT postingID 
                                FROM Posting
                                LEFT JOIN [Transaction] ON [Transaction].transactionID = Posting.transactionFID
                                LEFT JOIN FiscalYear ON FiscalYear.fiscalYearID = [Transaction].fiscalYearFID
                                LEFT JOIN Client ON Client.clientID = FiscalYear.clientFID
                                WHERE  Client.clientID = {TZ_CI.ClientID} AND Posting.vatFID != -1 AND Posting.vatPercent = 0 AND (Client.vatSimplefied = 1 OR Client.vatRequired = 0))" };
			var error = dbManager.dbExec();
			return error;
		}
	}
}
