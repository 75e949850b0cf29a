using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Bewertung der Fremdwährungskonten speichern (TzCommand.Valuation, 015 TzFormValuationFCAccounts): die Belege, die die
	/// Maske gerechnet hat (Tabellen Transaction und Posting, wahlweise TransactionLink), werden gespeichert. Aus
	/// bllSaveTransactions von JalraRex/OnAT.SaveTransactions.cs in dieses Schema gebracht: die Belege gehen durch den Import
	/// (TzTransactionManager), die Verbindungen in TransactionLink. Die Warnung für Kursdifferenzen bereits bezahlter Rechnungen
	/// (ValuationSettings.withWarnings, über settledAmount/paymentRate und OnPayment.SavePayment) braucht Spalten eines anderen
	/// Schemas und fehlt hier.
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>
		/// Eingabe: Transaction [1..N] (transactionID, docDate ...), Posting [1..N], TransactionLink [0..N]
		/// (originTransactionFID, linkedTransactionFID). Ausgabe: UserSettings (lastTransactionFID, isLastInsert).
		/// </summary>
		internal static TzCommandError bllSaveValuation(TzNetClient TZ_CI)
		{
			TzCommandError tzError = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, -1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.docDate);
			if (tzError != TzCommandError.OK)
				return tzError;
			if (!TZ_CI.ds_in.Tables.Contains("Posting"))
				return TzCommandError.AT_TRANSACTION_HAVE_NO_POSTINGS;

			TzDataTable dt_Transaction = new TzDataTable(TzTable.Transaction, TZ_CI.ds_in);
			TzDataTable dt_Posting = new TzDataTable(TzTable.Posting, TZ_CI.ds_in);
			DataTable dt_TransactionLink = null;
			if (CheckOnOptionalInputValues(TZ_CI.ds_in, "TransactionLink", -1, "originTransactionFID", "System.Guid", "linkedTransactionFID", "System.Guid") == TzCommandError.OK
				&& TZ_CI.ds_in.Tables.Contains("TransactionLink"))
				dt_TransactionLink = TZ_CI.ds_in.Tables["TransactionLink"];

			TzTransactionManager tranMan;
			using (DataSet dsIn = new DataSet())
			{
				dsIn.Tables.Add(dt_Transaction.Export());
				dsIn.Tables.Add(dt_Posting.Export());
				TzDataManager tzDataManager = new TzDataManager(TZ_CI, true);
				tzDataManager.errHandling = TzDataManager.ErrorHandling.Break;
				tzError = tzDataManager.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, dsIn);
				if (tzError != TzCommandError.OK)
					return tzError;
				tranMan = tzDataManager.GetManager(TzTable.Transaction) as TzTransactionManager;
			}

			if (dt_TransactionLink != null)
			{
				foreach (DataRow link in dt_TransactionLink.Rows)
				{
					TzDBManager linkMgr = new TzDBManager(TZ_CI, TzTable.TransactionLink);
					linkMgr.DataRow[TzTransactionLinkFilter.originTransactionFID].Value = link["originTransactionFID"];
					linkMgr.DataRow[TzTransactionLinkFilter.linkedTransactionFID].Value = link["linkedTransactionFID"];
					if ((tzError = linkMgr.dbInsert()) != TzCommandError.OK)
						return tzError;
				}
			}

			DataTable dtLastUserTransaction = new DataTable("UserSettings");
			dtLastUserTransaction.Columns.Add("previousTransactionFID", typeof(Guid));
			dtLastUserTransaction.Columns.Add("lastTransactionFID", typeof(Guid));
			dtLastUserTransaction.Columns.Add("isLastInsert", typeof(bool));
			dtLastUserTransaction.Rows.Add(Guid.Empty, tranMan.lastTransactionID, tranMan.isLastInsert);
			TZ_CI.AddOutTable(dtLastUserTransaction);
			return TzCommandError.OK;
		}

		/// <summary>
		/// Belege speichern (CMD_TRANSACTIONS_SAVE = CreateRecurrentTransaction, 015 TzFormRecurrentTransactionCreate): wie
		/// bllSaveTransactions von JalraRex/OnAT.SaveTransactions.cs die Belege mit Buchungen und TransactionLink (oben), dazu die Verbindung
		/// der erzeugten Belege zu ihrer wiederkehrenden Buchung (RecurrentTransactionLink [0..N]: transactionFID,
		/// recurrentTransactionFID), hier direkt geschrieben (einen Import-Manager für RecurrentTransactionLink gibt es nicht).
		/// </summary>
		internal static TzCommandError bllSaveTransactions(TzNetClient TZ_CI)
		{
			TzCommandError tzError = bllSaveValuation(TZ_CI);
			if (tzError != TzCommandError.OK || !TZ_CI.ds_in.Tables.Contains("RecurrentTransactionLink"))
				return tzError;
			foreach (DataRow link in TZ_CI.ds_in.Tables["RecurrentTransactionLink"].Rows)
			{
				TzDBManager linkMgr = new TzDBManager(TZ_CI, TzTable.RecurrentTransactionLink);
				linkMgr.DataRow[TzRecurrentTransactionLinkFilter.transactionFID].Value = link["transactionFID"];
				linkMgr.DataRow[TzRecurrentTransactionLinkFilter.recurrentTransactionFID].Value = link["recurrentTransactionFID"];
				if ((tzError = linkMgr.dbInsert()) != TzCommandError.OK)
					return tzError;
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Fremdwährungskonten zur Bewertung lesen (TzCommand.ValuationGetFCAccounts, 015 TzValuationFCAccountsNavPane): aus
		/// src/OnAT.cs hierher verschoben und an dieses Schema angepasst. Eingabe: ValuationInfo [0..1] (valuationDate,
		/// useDailyRates; ohne sie gelten defValuationDate/defUseDailyRates des Geschäftsjahrs, mit ihr werden sie dort
		/// gespeichert). Ausgabe: ValuationInfo, Account (alle Konten), ValuationAccount (die Konten mit Bewertung in
		/// Fremdwährung ausser der Leitwährung: Saldo FW, Saldo, Kurs am Bewertungsdatum, gerechneter Saldo, Differenz,
		/// Kursdifferenzkonto der Währung) und ValuationInvoices. Statt GetValuation (JalraRex/OnAT.GetValuation.cs,
		/// Spalten eines anderen Schemas) rechnet hier der Saldo des Geschäftsjahrs; offene Rechnungen in Fremdwährung
		/// (Zahlungskonten) bewertet die Maske hier nicht: ValuationInvoices bleibt leer.
		/// </summary>
		internal static TzCommandError GetValuationAccount(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.None;
			DateTime valuationDate = DateTime.MinValue;
			bool boolUseDailyRates = false;
			TzDBManager dbManager = new TzDBManager(TZ_CI);

			TzDataTable dtFiscalYear = null;

			dbManager.Table = TzTable.FiscalYear;
			dbManager.SelFlt = TzFilter.EmptyFilter | TzFiscalYearFilter.defValuationDate | TzFiscalYearFilter.defUseDailyRates | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
			dbManager.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Is, TZ_CI.FiscalYearID);
			err = dbManager.dbSelect(out dtFiscalYear);
			if (err != TzCommandError.None)
				return err;
			if (dtFiscalYear.Rows.Count == 0)
				return TzCommandError.DATA_NOT_AVAILABLE;

			// Bewertungsdatum und Kursart übergeben?
			err = CheckOnOptionalInputValues(TZ_CI.ds_in, "ValuationInfo", 1, "valuationDate", typeof(DateTime).ToString(), "useDailyRates", typeof(bool).ToString());
			if (err != TzCommandError.None)
			{
				valuationDate = dtFiscalYear.Rows[0][TzFiscalYearFilter.defValuationDate].DateValue;
				boolUseDailyRates = dtFiscalYear.Rows[0][TzFiscalYearFilter.defUseDailyRates].BooleanValue;
			}
			else
			{
				valuationDate = (DateTime)TZ_CI.ds_in.Tables["ValuationInfo"].Rows[0]["valuationDate"];
				boolUseDailyRates = (bool)TZ_CI.ds_in.Tables["ValuationInfo"].Rows[0]["useDailyRates"];

				dbManager.Table = TzTable.FiscalYear;
				dbManager.UpdFlt = TzFilter.EmptyFilter | TzFiscalYearFilter.defValuationDate | TzFiscalYearFilter.defUseDailyRates;
				dbManager.DataRow[TzFiscalYearFilter.defValuationDate].Value = valuationDate;
				dbManager.DataRow[TzFiscalYearFilter.defUseDailyRates].Value = boolUseDailyRates;
				dbManager.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Is, TZ_CI.FiscalYearID);
				err = dbManager.dbUpdate();
				if (err != TzCommandError.None)
					return err;
			}

			if (valuationDate < dtFiscalYear.Rows[0][TzFiscalYearFilter.dateFrom].DateValue)
				valuationDate = dtFiscalYear.Rows[0][TzFiscalYearFilter.dateFrom].DateValue;
			if (valuationDate > dtFiscalYear.Rows[0][TzFiscalYearFilter.dateUntil].DateValue)
				valuationDate = dtFiscalYear.Rows[0][TzFiscalYearFilter.dateUntil].DateValue;

			DataTable dtAllAccounts = null, dtValuationAccount = null, dtValuationInvoices = null;
			if ((err = GetValuation(TZ_CI, valuationDate, boolUseDailyRates, ref dtAllAccounts, ref dtValuationAccount, ref dtValuationInvoices)) != TzCommandError.None)
				return err;

			DataTable dtInfo = new DataTable("ValuationInfo");
			dtInfo.Columns.Add("valuationDate", typeof(DateTime));
			dtInfo.Columns.Add("useDailyRates", typeof(bool));
			dtInfo.Rows.Add(valuationDate, boolUseDailyRates);

			// Tabellen in die Ausgabe
			TZ_CI.AddOutTable(dtInfo);
			TZ_CI.AddOutTable(dtAllAccounts);
			TZ_CI.AddOutTable(dtValuationAccount);
			TZ_CI.AddOutTable(dtValuationInvoices);

			return TzCommandError.None;
		}

		/// <summary>
		/// Die Konten mit Bewertung in Fremdwährung am Bewertungsdatum (ValuationAccount) und die bewerteten Rechnungen
		/// (ValuationInvoices, hier leer), aus GetValuationAccount hierher gezogen: auch der Bewertungsbericht
		/// (TzGLValuationReport) liest sie.
		/// </summary>
		internal static TzCommandError GetValuation(TzNetClient TZ_CI, DateTime valuationDate, bool boolUseDailyRates, ref DataTable dtValuationAccount, ref DataTable dtValuationInvoices)
		{
			DataTable dtAllAccounts = null;
			return GetValuation(TZ_CI, valuationDate, boolUseDailyRates, ref dtAllAccounts, ref dtValuationAccount, ref dtValuationInvoices);
		}

		private static TzCommandError GetValuation(TzNetClient TZ_CI, DateTime valuationDate, bool boolUseDailyRates, ref DataTable dtAllAccounts, ref DataTable dtValuationAccount, ref DataTable dtValuationInvoices)
		{
			TzCommandError err;
			// 1. Währungen (Einheit, Kursdifferenzkonten) und ihre Kurse: je Währung der Grundkurs, dann die Tageskurse aufsteigend
			DataTable dtCurrency;
			if ((err = GetCurrency(TZ_CI, out dtCurrency)) != TzCommandError.None)
				return err;
			TzDataTable dtCurrencyRate;
			if ((err = GetCurrencyRate(TZ_CI, out dtCurrencyRate)) != TzCommandError.None)
				return err;
			DataTable dtRates = dtCurrencyRate.Export(TzFilter.EmptyFilter | TzCurrencyRateFilter.CurrencyFID | TzCurrencyRateFilter.ExchangeRate | TzCurrencyRateFilter.DateFrom);

			// 2. Konten mit Saldo und Saldo FW des Geschäftsjahrs
			if ((err = GetAccountTable(TZ_CI, ref dtAllAccounts)) != TzCommandError.None)
				return err;

			dtValuationAccount = new DataTable("ValuationAccount");
			dtValuationAccount.Columns.Add("accountID", typeof(int));
			dtValuationAccount.Columns.Add("code", typeof(string));
			dtValuationAccount.Columns.Add("name", typeof(string));
			dtValuationAccount.Columns.Add("accTypeFID", typeof(int));
			dtValuationAccount.Columns.Add("isPaymentAccount", typeof(bool));
			dtValuationAccount.Columns.Add("CurrencyCode", typeof(string));
			dtValuationAccount.Columns.Add("CurrencyRate", typeof(decimal));
			dtValuationAccount.Columns.Add("balanceFC", typeof(decimal));
			dtValuationAccount.Columns.Add("balance", typeof(decimal));
			dtValuationAccount.Columns.Add("calBalance", typeof(decimal));
			dtValuationAccount.Columns.Add("difference", typeof(decimal));
			dtValuationAccount.Columns.Add("currencyAccountFID", typeof(int));

			foreach (DataRow dr in dtAllAccounts.Rows)
			{
				if (dr["currencyFID"] == DBNull.Value || dr["isKCAccount"] as bool? == true || dr["inclInValuation"] as bool? != true)
					continue;
				int accType = Convert.ToInt32(dr["accTypeFID"]);
				if (accType != (int)TzAccountTypeEnum.Assets && accType != (int)TzAccountTypeEnum.Liabilities)
					continue;
				int currencyFID = Convert.ToInt32(dr["currencyFID"]);
				DataRow[] currency = dtCurrency.Select("currencyID = " + currencyFID);
				if (currency.Length == 0)
					continue;

				// Kurs: Grundkurs der Währung, mit Tageskursen der letzte bis zum Bewertungsdatum
				decimal rate = 0;
				foreach (DataRow r in dtRates.Select("currencyFID = " + currencyFID, "dateFrom ASC"))
				{
					if ((DateTime)r["dateFrom"] == DateTime.MinValue || (boolUseDailyRates && (DateTime)r["dateFrom"] <= valuationDate))
						rate = Convert.ToDecimal(r["rate"]);
				}
				decimal unit = currency[0]["unit"] == DBNull.Value || Convert.ToDecimal(currency[0]["unit"]) == 0 ? 1 : Convert.ToDecimal(currency[0]["unit"]);

				decimal balanceFC = Convert.ToDecimal(dr["balanceFC"]);
				decimal balance = Convert.ToDecimal(dr["balance"]);
				decimal calBalance = TzFormat.CalcAmount(balanceFC, rate, unit);
				decimal diff = accType == (int)TzAccountTypeEnum.Assets ? calBalance - balance : balance - calBalance;
				// exclude Accounts with no valuation
				if (Decimal.Round(diff, 2) == 0)
					continue;

				object currencyAccount = diff >= decimal.Zero ? currency[0]["profitAccountFID"] : currency[0]["lossAccountFID"];
				dtValuationAccount.Rows.Add(dr["accountID"], dr["code"], dr["name"], accType, false, currency[0]["isoCode"], rate,
					balanceFC, balance, calBalance, diff, currencyAccount == DBNull.Value ? -1 : Convert.ToInt32(currencyAccount));
			}

			dtValuationInvoices = new DataTable("ValuationInvoices");
			dtValuationInvoices.Columns.Add("accountFID", typeof(int));

			return TzCommandError.None;
		}

		/// <summary>
		/// Daten der Belegmaske der Bewertung (TzCommand.GetValuation, 015 TzFormValuationFCAccounts.FillAsync): aus
		/// JalraRex/OnAT.GetValuation.cs (GetValuationData) hierher verschoben und an dieses Schema angepasst.
		/// Ausgabe: NumRange (Nummernkreise des Geschäftsjahrs mit isDefault), DefaultText (Texte der Bewertung, textIndex
		/// 1/2) und FreeNums (die freien Belegnummern des Geschäftsjahrs als serialisierte List&lt;Range&lt;int&gt;&gt;).
		/// </summary>
		internal static TzCommandError GetValuationData(TzNetClient TZ_CI)
		{
			TzCommandError retVal = TzCommandError.None;
			var dbm = new TzDBManager(TZ_CI);

			TzDataTable dtNumRanges = null;
			dbm.Table = TzTable.NumRange;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzNumRangeFrnFilter.isDefault;
			dbm.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			dbm.Order.Add(TzNumRangeFilter.startNum);
			retVal = dbm.dbSelect(out dtNumRanges);
			if (retVal != TzCommandError.None) return retVal;
			TZ_CI.AddOutTable(dtNumRanges);

			// Texte der Bewertung
			DataTable dtText = null;
			retVal = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.Valuation, ref dtText);
			if (retVal != TzCommandError.None) return retVal;
			dtText.TableName = "DefaultText";
			TZ_CI.AddOutTable(dtText);

			// freie Belegnummern
			DataTable dt = null;
			dbm.Table = TzTable.Transaction;
			dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.docNum;
			dbm.Order.Add(TzTransactionFilter.docNum, SortOrder.Ascending);
			dbm.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			dbm.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.Equal, false);
			retVal = dbm.dbSelect(out dt);
			if (retVal != TzCommandError.None) return retVal;

			int i = 1;
			List<Range<int>> docNumRanges = new List<Range<int>>();
			foreach (DataRow row in dt.Rows)
			{
				if (row["docNum"] == DBNull.Value)
					continue;
				int num = (int)row["docNum"];
				if (num < i)
					continue;
				if (num == i)
				{
					i++;
					continue;
				}

				// gap found!!
				docNumRanges.Add(new Range<int> { Minimum = i, Maximum = num - 1 });
				i = num + 1; // don't want to add this number too!
			}

			if (i != int.MaxValue)
			{
				// The last free number goes to max!
				docNumRanges.Add(new Range<int> { Minimum = i, Maximum = int.MaxValue });
			}

			var serializer = new ObbenixObjectSerializer();
			var resultTable = new DataTable("FreeNums");
			resultTable.Columns.Add("value", typeof(string));
			resultTable.Rows.Add(new object[] { serializer.Serialize(docNumRanges) });
			TZ_CI.AddOutTable(resultTable);
			return TzCommandError.None;
		}
	}
}
