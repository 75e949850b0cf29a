using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TordaVo;

using IxtaVik;

namespace JalraRex
{
	internal static partial class OnRecurrentTransaction
	{
		#region RecurrentTransaction

		/// <summary>
		/// Methode zum Speichern von RecurrentTransactions.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError Save(TzNetClient TZ_CI)
		{
			TzCommandError error = TzCommandError.None;

			// Überprüfung der Tabellen-Schemen
			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, 1, new TzFilter(typeof(TzRecurrentTransactionFilter)).All);
			if (error != TzCommandError.None)
			{
				return error;
			}
			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentPosting, -1, new TzFilter(typeof(TzRecurrentPostingFilter)).All ^ TzRecurrentPostingFilter.ProvisionsKindFID);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// dataManager initialisieren
			DataTable dt_in = TZ_CI.GetDataTableIn(TzTable.RecurrentTransaction);
			DataTable dt_in2 = TZ_CI.GetDataTableIn(TzTable.RecurrentPosting);

			TzDataManager dataManager = null;
			using (DataSet ds_in = new DataSet())
			{
				ds_in.Tables.Add(dt_in.Copy());
				ds_in.Tables.Add(dt_in2.Copy());

				dataManager = new TzDataManager(TZ_CI, true);
				error = dataManager.Import(TzImportKind.INSERT, TzFilter.EmptyFilter | TzTable.RecurrentTransaction, ds_in, false);
				if (error != TzCommandError.None)
				{
					return error;
				}
			}

			// Datentabellen anhand letzen Transaktion zurückgeben
			TzRecurrentTransactionManager manager = dataManager.GetManager(TzTable.RecurrentTransaction) as TzRecurrentTransactionManager;

			var lastRecurrentTransactionID = manager.lastRecurrentTransactionID;
			TzDBManager dbManager = new TzDBManager(TZ_CI);

			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;

			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, lastRecurrentTransactionID);
			dt_in = null;
			error = dbManager.dbSelect(out dt_in);
			if (error != TzCommandError.None)
			{
				return error;
			}

			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;

			dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, lastRecurrentTransactionID);
			dbManager.Order.Add(TzRecurrentPostingFilter.PositionNumber);
			dt_in2 = null;
			error = dbManager.dbSelect(out dt_in2);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Tabellen exportieren
			TZ_CI.AddOutTable(dt_in, null, true);
			TZ_CI.AddOutTable(dt_in2, null, true);

			return error;
		}

		/// <summary>
		/// Methode zum Ermitteln der Liste der wiederkehrenden Transaktionen.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError GetList(TzNetClient TZ_CI)
		{
			TzDBDataViewManager manager = null;

			TzCommandError error = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.RecurrentPosting, ref manager);

			if (error != TzCommandError.None)
			{
				return error;
			}

			TzRecurrentPostingDVManager dataViewManager = manager as TzRecurrentPostingDVManager;

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			dbManager.Table = TzTable.RecurrentPosting;

			DataTable dt = null;

			// Primäre Filter erzeugen
			error = dataViewManager.FillDBManager(dbManager, true);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Daten holen
			error = dataViewManager.FillDBTable(dbManager, ref dt);
			if (error != TzCommandError.None)
			{
				return error;
			}

			Guid rt_Guid = (dt.Rows.Count > 0) ? (Guid)dt.Rows[0]["recurrentTransactionFID"] : Guid.Empty;
			TzPeriodType periodType = dataViewManager.DailyRounding ? TzPeriodType.daily : TzPeriodType.monthly;

			// pseudo Datensatz erzeugen
			DataRow dr_Pseudo = dt.NewRow();
			dr_Pseudo["recurrentPostingID"] = Guid.Empty;
			dr_Pseudo["recurrentTransactionFID"] = Guid.Empty;
			dt.Rows.Add(dr_Pseudo);

			// Hilfstabelle für die Ermittelung der Auflaufbeträge suf den Buchungen
			TzDataTable dt_Helper = new TzDataTable(TzTable.RecurrentPosting);
			Dictionary<Guid, DataRow> rep_Postings = new Dictionary<Guid, DataRow>();

			foreach (DataRow dr in dt.Rows)
			{
				Guid guid = (Guid)dr["recurrentPostingID"];
				Guid parent_Guid = (Guid)dr["recurrentTransactionFID"];

				// Hat sich das PArent geändert
				if (parent_Guid != rt_Guid)
				{
					TzDataRow dr_accu = new TzRecurrentTransactionDataRow();
					dr_accu.Guid = rt_Guid;
					dr_accu[TzRecurrentTransactionFilter.StartDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.StartDate].DateValue;
					dr_accu[TzRecurrentTransactionFilter.EndDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.EndDate].DateValue;
					dr_accu[TzRecurrentTransactionFilter.PostingDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.PostingDate].DateValue;

					TzRecurrentTransaction rt = new TzRecurrentTransaction(dr_accu, dt_Helper);

					foreach (TzDataRow item in rt.GetPostings(dataViewManager.ExecutionDate, periodType))
					{
						rep_Postings[item.Guid]["accrualAmount"] = item[TzPostingFilter.Amount].DecimalValue;
						rep_Postings[item.Guid]["accrualFCAmount"] = item[TzPostingFilter.FCAmount].DecimalValue;
					}

					dt_Helper.Clear();
					rep_Postings.Clear();
					rt_Guid = parent_Guid;
				}

				// pseudo Datensatz
				if (dr == dr_Pseudo)
				{
					break;
				}

				TzDataRow dr_Rep = new TzDataRow(dr);
				dt_Helper.Rows.Add(dr_Rep);
				rep_Postings.Add(guid, dr);
			}

			// pseudo Datensatz entfernen
			dt.Rows.Remove(dr_Pseudo);

			// Daten exportieren
			TZ_CI.AddOutTable(dt, null, true);

			DataTable accountingData = null;
			dbManager.Table = TzTable.IsDefault;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.DefaultCreditAccountFID | TzIsDefaultFilter.DefaultDebitAccountFID | TzIsDefaultFilter.DefaultPeriodFrom | TzIsDefaultFilter.DefaultPeriodTo;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;
			dbManager.Criteria.Add(TzIsDefaultFilter.DefaultForClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

			error = dbManager.dbSelect(out accountingData);
			if (error != TzCommandError.None)
			{
				return error;
			}

			TZ_CI.AddOutTable(accountingData, null, true);

			return error;
		}

		/// <summary>
		/// Methode zum Ermitteln der Liste der wiederkehrenden Transaktionen.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError GetCustomList(TzNetClient TZ_CI)
		{
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, -1, TzFilter.EmptyFilter | TzRecurrentTransactionFilter.RecurrentTransactionID);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Request
			error = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "RecurrentSettings", 1,
							"executionDate", "System.DateTime",
							"checkIsExecuted", "System.Boolean",
							"dailyRounding", "System.Boolean");

			if (error != TzCommandError.None)
			{
				return error;
			}

			string tn_RecurrentTransaction = TzTableProvider.Instance.GetTableName(TzTable.RecurrentTransaction);
			DataTable dtList = TZ_CI.ds_in.Tables[tn_RecurrentTransaction];

			IList list = SQLTransaction.TableColumnToArray(TZ_CI.ds_in.Tables[tn_RecurrentTransaction], TzRecurrentTransactionFilter.RecurrentTransactionID);

			bool checkIsExecuted = (bool)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["checkIsExecuted"];
			bool dailyRounding = (bool)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["dailyRounding"];
			DateTime executionDate = (DateTime)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["executionDate"];

			// ermitteln aller RecurrentTransatcions
			TzDataTable dtRecurrentTransactions = null;
			TzDBManager dbManager = new TzDBManager(TZ_CI);

			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;

			// primäre Frnfilter
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzRecurrentTransactionFrnFilter.DailyMonthly | TzRecurrentTransactionFrnFilter.Accountings;

			if (checkIsExecuted)
			{
				// erweiterte Filter
				dbManager.FrnFlt |= TzRecurrentTransactionFrnFilter.IsLastPeriod;

				dbManager.SetParam(TzFieldParam.Date, executionDate);
				dbManager.SetParam(TzFieldParam.TextValue, dailyRounding);
			}

			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.In, list);

			error = dbManager.dbSelect(out dtRecurrentTransactions);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (checkIsExecuted && dtRecurrentTransactions.Rows.Count == 1 && dtRecurrentTransactions.Rows[0][TzRecurrentTransactionFrnFilter.IsLastPeriod].BooleanValue == true)
			{
				return TzCommandError.LastPeriodAlreadySettled;
			}

			// ermitteln der RecurrentPostings
			DataTable dtRecurrentPostings = null;

			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt =
				dbManager.FrnFlt.Empty |
				TzRecurrentPostingFrnFilter.PostingDate |
				TzRecurrentPostingFrnFilter.StartDate |
				TzRecurrentPostingFrnFilter.EndDate |
				TzRecurrentPostingFrnFilter.SubID |
				TzRecurrentPostingFrnFilter.DimensionNo |
				TzRecurrentPostingFrnFilter.MessageFields |
				TzRecurrentPostingFrnFilter.VATRate |
				TzRecurrentPostingFrnFilter.IsCostClassTax |
				TzRecurrentPostingFrnFilter.AccountIsTaxAccount |
				TzRecurrentPostingFrnFilter.AccountNr |
				TzRecurrentPostingFrnFilter.AccountTitle |
				TzRecurrentPostingFrnFilter.AccountIsCashAccount |
				TzRecurrentPostingFrnFilter.ProvCalcKindFID |
				TzRecurrentPostingFrnFilter.Quantity |
				TzRecurrentPostingFrnFilter.Volume |
				TzRecurrentPostingFrnFilter.ThisIsJoker |
				TzRecurrentPostingFrnFilter.Comment |
				TzRecurrentPostingFrnFilter.InvoiceReference |
				TzRecurrentPostingFrnFilter.CurrencyNumber |
				TzRecurrentPostingFrnFilter.CurrencySymbol |
				TzRecurrentPostingFrnFilter.ProvPrepaidAccountNr |
				TzRecurrentPostingFrnFilter.CurrencyUnit |
				TzRecurrentPostingFrnFilter.CurrencyRate |
				TzRecurrentPostingFrnFilter.ProvAccByAccountNr;

			dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.In, list);
			dbManager.Order.Add(TzRecurrentPostingFilter.RecurrentTransactionFID);
			dbManager.Order.Add(TzRecurrentPostingFilter.PositionNumber);

			error = dbManager.dbSelect(out dtRecurrentPostings);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Alle Buchungskonten ermitteln
			List<int> fiscalYears = new List<int>();
			fiscalYears.Add(TZ_CI.FiscalYearID);

			if (TZ_CI.NextFiscalYearID != -1 && TZ_CI.NextFiscalYearID != TZ_CI.FiscalYearID)
			{
				DateTime fyStart, fyEnd, fyPeriodStart, fyPeriodEnd;

				error = TZ_CI.GetFYDates(out fyStart, out fyEnd, out fyPeriodStart, out fyPeriodEnd, TZ_CI.FiscalYearID);
				if (error != TzCommandError.None)
				{
					return error;
				}

				if (executionDate.Date == fyEnd.Date)
				{
					fiscalYears.Add(TZ_CI.NextFiscalYearID);
				}
			}

			dbManager.Table = TzTable.NumRange;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzNumRangeFrnFilter.NumRangeTitle;

			if (fiscalYears.Count == 1)
			{
				dbManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			}
			else
			{
				dbManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
				dbManager.Order.Add(TzNumRangeFrnFilter.NumRangeOrder);
			}

			dbManager.Order.Add(TzNumRangeFilter.NumRangeNr);

			DataTable dtNumRangeData;
			error = dbManager.dbSelect(out dtNumRangeData);
			if (error != TzCommandError.None)
			{
				return error;
			}

			TZ_CI.AddOutTable(dtNumRangeData, null, true);

			// JokerTexts ermitteln
			DataTable jokerTextsData = null;
			error = OnDefaultText.GetTextByType(TZ_CI, TzJokerType.RecurrentPosting, ref jokerTextsData);
			if (error != TzCommandError.None)
			{
				return error;
			}

			TZ_CI.AddOutTable(jokerTextsData, null, true);

			TZ_CI.AddOutTable(dtRecurrentTransactions);
			TZ_CI.AddOutTable(dtRecurrentPostings, null, true);

			return error;
		}

		#endregion RecurrentTransaction

		#region Abbgrenzungsbuchung

		/// <summary>
		/// Methode zum Erstellen der Abgrenzungsbuchung.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError bllPeriodicalAccrual(TzNetClient TZ_CI)
		{
			DataSet ds_in = TZ_CI.ds_in;
			DataSet ds_out = TZ_CI.ds_out;

			Guid recurrentTransactionID = Guid.NewGuid();

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			TzDataRow recurrentTransactionDataRow = null;
			bool isNew = true;

			TzCommandError error = TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.RecurrentTransaction, 1, TzFilter.EmptyFilter | TzRecurrentTransactionFilter.RecurrentTransactionID);

			if (error == TzCommandError.None)
			{
				recurrentTransactionID = (Guid)ds_in.Tables["RecurrentTransaction"].Rows[0]["recurrentTransactionID"];

				DataTable recurrentTransactionInTable = null;
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.SelFlt = dbManager.SelFlt.All;
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, recurrentTransactionID);

				error = dbManager.dbSelect(out recurrentTransactionInTable);
				if (error != TzCommandError.None)
				{
					return error;
				}

				isNew = false;
				recurrentTransactionDataRow = new TzDataRow(recurrentTransactionInTable.Rows[0]);
			}
			else
			{
				error = TzCommandError.None;
			}

			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, -1, TzFilter.EmptyFilter | TzInvoiceFilter.PositionNumber);
			if (error != TzCommandError.None)
			{
				return error;
			}

			ArrayList list = SQLTransaction.TableColumnToArray(ds_in.Tables[0], TzInvoiceFilter.PositionNumber);

			dbManager.Table = TzTable.IsDefault;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.DefaultDebitAccountFID | TzIsDefaultFilter.DefaultCreditAccountFID | TzIsDefaultFilter.DefaultPeriodFrom | TzIsDefaultFilter.DefaultPeriodTo | TzIsDefaultFilter.ClientFID;
			dbManager.Criteria.Add(TzIsDefaultFilter.DefaultForClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

			TzDataTable dtDefaultAccounts = null;
			error = dbManager.dbSelect(out dtDefaultAccounts);
			if (error != TzCommandError.None)
			{
				return error;
			}

			int clientId = dtDefaultAccounts.Rows[0][TzIsDefaultFilter.ClientFID].IntValue;
			int debit = dtDefaultAccounts.Rows[0][TzIsDefaultFilter.DefaultDebitAccountFID].IntValue;
			int credit = dtDefaultAccounts.Rows[0][TzIsDefaultFilter.DefaultCreditAccountFID].IntValue;

			DateTime periodFrom = dtDefaultAccounts.Rows[0][TzIsDefaultFilter.DefaultPeriodFrom].DateValue;
			DateTime periodTo = dtDefaultAccounts.Rows[0][TzIsDefaultFilter.DefaultPeriodTo].DateValue;

			dbManager.Table = TzTable.Account;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzAccountFilter.AccountID | TzAccountFilter.JobCostRate;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzAccountFrnFilter.CurrencyNumber | TzAccountFrnFilter.CurrencyUnit;
			dbManager.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbManager.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.In, new int[2] { debit, credit });

			DataTable dt_accounts;
			error = dbManager.dbSelect(out dt_accounts);
			if (error != TzCommandError.None)
			{
				return error;
			}

			int debitCurrencyFID = -1;

			decimal debitRate = decimal.One;
			decimal debitUnit = decimal.One;

			if (debit != -1)
			{
				DataRow[] debitRows = dt_accounts.Select(string.Format("accountID = {0}", debit));
				if (debitRows.Length != 0)
				{
					debitCurrencyFID = (int)debitRows[0]["currencyFID"];
					debitRate = (decimal)debitRows[0]["currencyRate"];
					debitUnit = (decimal)debitRows[0]["currencyUnit"];
				}
			}

			int creditCurrencyFID = -1;

			decimal creditRate = decimal.One;
			decimal creditUnit = decimal.One;

			if (credit != -1)
			{
				DataRow[] creditRows = dt_accounts.Select(string.Format("accountID = {0}", credit));
				if (creditRows.Length != 0)
				{
					creditCurrencyFID = (int)creditRows[0]["currencyFID"];
					creditRate = (decimal)creditRows[0]["currencyRate"];
					creditUnit = (decimal)creditRows[0]["currencyUnit"];
				}
			}

			DateTime minDate = DateTime.MinValue;
			DateTime maxDate = DateTime.MinValue;

			error = SQLTransaction.GetDates(TZ_CI, ref minDate, ref maxDate);
			if (error != TzCommandError.None)
			{
				return error;
			}

			periodFrom = minDate;
			periodTo = maxDate;

			TzDataTable dt_TransactionHeader = null;
			dbManager.Table = TzTable.Transaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.All;
			dbManager.Criteria.Add(TzTransactionFilter.PositionNumber, TzSQLOperator.In, list);
			dbManager.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			error = dbManager.dbSelect(out dt_TransactionHeader);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (dt_TransactionHeader.Rows.Count == 0)
			{
				return TzCommandError.CantGetRequiredInfoFromTable;
			}

			TzDataRow dr_TransactionHeader = dt_TransactionHeader.Rows[0];

			TzDataTable invoiceTable = null;
			dbManager.Table = TzTable.Invoice;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzInvoiceFilter.InvoiceDate | TzInvoiceFilter.TransactionPositionNumber;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzInvoiceFrnFilter.CurrencyNumber | TzInvoiceFrnFilter.CurrencyUnit | TzInvoiceFrnFilter.IsServiceOrProvisionInvoice | TzInvoiceFrnFilter.AccountsIsSameCurrency;
			dbManager.Criteria.Add(TzInvoiceFilter.PositionNumber, TzSQLOperator.In, list);
			dbManager.Criteria.Add(TzInvoiceFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);

			error = dbManager.dbSelect(out invoiceTable);
			if (error != TzCommandError.None)
			{
				return error;
			}

			DateTime invoiceDate = invoiceTable.Rows[0][TzInvoiceFilter.InvoiceDate].DateValue;

			if (invoiceTable.Rows.Cast<TzDataRow>().Any(dr => dr[TzInvoiceFilter.InvoiceDate].DateValue != invoiceDate))
			{
				return TzCommandError.PostingsNotOnSameDate;
			}

			if (isNew)
			{
				if (invoiceTable.Rows.Cast<TzDataRow>().Any(dr => dr[TzInvoiceFrnFilter.IsServiceOrProvisionInvoice].BooleanValue == true))
				{
					return TzCommandError.BillingProvisionRejected;
				}
			}

			dbManager.Table = TzTable.CurrencyRate;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzCurrencyRateFilter.CurrencyFID | TzCurrencyRateFilter.Rate;
			dbManager.Criteria.Add(TzCurrencyRateFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbManager.Criteria.Add(TzCurrencyRateFilter.FromDate, TzSQLOperator.LessThanOrEqual, invoiceDate);
			dbManager.Criteria.Add(TzCurrencyRateFilter.CurrencyFID, TzSQLOperator.In, new int[] { debitCurrencyFID, creditCurrencyFID });
			dbManager.Order.Add(TzCurrencyRateFilter.FromDate, SortOrder.Descending);

			DataTable currentExchangeRate;
			error = dbManager.dbSelect(out currentExchangeRate);
			if (error != TzCommandError.None)
			{
				return error;
			}

			bool bInvoiceDebitScrNr = invoiceTable.Rows.Count == 1 && invoiceTable.Rows[0][TzInvoiceFrnFilter.CurrencyNumber].IntValue == debitCurrencyFID;
			bool bInvoiceCreditScrNr = invoiceTable.Rows.Count == 1 && invoiceTable.Rows[0][TzInvoiceFrnFilter.CurrencyNumber].IntValue == creditCurrencyFID;

			if (currentExchangeRate.Rows.Count > 0)
			{
				if (!bInvoiceDebitScrNr)
				{
					DataRow[] rows = currentExchangeRate.Select(string.Format("currencyFID = {0}", debitCurrencyFID));

					if (rows.Length != 0)
					{
						debitRate = (decimal)rows[0]["rate"];
					}
				}

				if (!bInvoiceCreditScrNr)
				{
					DataRow[] rows = currentExchangeRate.Select(string.Format("currencyFID = {0}", creditCurrencyFID));

					if (rows.Length != 0)
					{
						creditRate = (decimal)rows[0]["rate"];
					}
				}
			}

			if (invoiceDate.AddDays(90) > maxDate)
			{
				dbManager.Table = TzTable.FiscalYear;
				dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.Start | TzFiscalYearFilter.End;
				dbManager.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				dbManager.Criteria.Add(TzFiscalYearFilter.Start, TzSQLOperator.GreaterThanOrEqual, maxDate);
				dbManager.Order.Add(TzFiscalYearFilter.Start);

				TzDataTable fyTable = null;
				error = dbManager.dbSelect(out fyTable);
				if (error != TzCommandError.None)
				{
					return error;
				}

				if (fyTable.Rows.Count > 0)
				{
					periodFrom = fyTable.Rows[0][TzFiscalYearFilter.Start].DateValue;
					periodTo = fyTable.Rows[0][TzFiscalYearFilter.End].DateValue;
				}
				else
				{
					periodFrom = periodTo.AddDays(1);
					periodTo = periodTo.AddYears(1);
				}
			}

			TzDataTable recurrentTransactionTable = new TzDataTable(TzTable.RecurrentTransaction);
			TzDataTable recurrentPostingTable = new TzDataTable(TzTable.RecurrentPosting);

			TzDataRow recurrentTransactionRow = recurrentTransactionTable.NewRow();

			recurrentTransactionRow.Guid = recurrentTransactionID;

			if (recurrentTransactionDataRow != null)
			{
				periodFrom = recurrentTransactionDataRow[TzRecurrentTransactionFilter.StartDate].DateValue;
				periodTo = recurrentTransactionDataRow[TzRecurrentTransactionFilter.EndDate].DateValue;
			}

			recurrentTransactionRow[TzRecurrentTransactionFilter.StartDate].Value = periodFrom;
			recurrentTransactionRow[TzRecurrentTransactionFilter.EndDate].Value = periodTo;
			recurrentTransactionRow[TzRecurrentTransactionFilter.PostingDate].Value = invoiceDate;
			recurrentTransactionRow[TzRecurrentTransactionFilter.DebitAccountFID].Value = debit;
			recurrentTransactionRow[TzRecurrentTransactionFilter.CreditAccountFID].Value = credit;

			recurrentTransactionRow[TzRecurrentTransactionFilter.AdditionalFunctionKind].Value = dr_TransactionHeader[TzTransactionFilter.AdditionalFunctionKind].Value;

			recurrentTransactionRow[TzRecurrentTransactionFilter.UserFID].Value = TZ_CI.UserID;

			recurrentTransactionTable.Rows.Add(recurrentTransactionRow);

			TzDataTable postingTable = null;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzPostingFilter.PostingID | TzPostingFilter.FlagsPos | TzPostingFilter.ReceiverCompanyName | TzPostingFilter.ProvisionsKindFID | TzPostingFilter.UnitCategoryFID | TzPostingFilter.Amount | TzPostingFilter.FCAmount | TzPostingFilter.CurrencyRate | TzPostingFilter.IsAdvertisingCharge | TzPostingFilter.Quantity | TzPostingFilter.Volume | TzPostingFilter.AccountFID | TzPostingFilter.Title | TzPostingFilter.TransactionPositionNumber | TzPostingFilter.GrossAmount | TzPostingFilter.ReceiverNumber | TzPostingFilter.CalcQuantity | TzPostingFilter.IsVAT | TzPostingFilter.IsDebit | TzPostingFilter.PositionNumber;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.AccountNr | TzPostingFrnFilter.IsVATDebit | TzPostingFrnFilter.CurrencyNumber | TzPostingFrnFilter.CurrencyUnit | TzPostingFrnFilter.CurrencyRate | TzPostingFrnFilter.IsCostClassTax | TzPostingFrnFilter.AccountIsTaxAccount | TzPostingFrnFilter.ProvCalcKindFID | TzPostingFrnFilter.AccountIsCashAccount | TzPostingFrnFilter.ImportKindLastChange | TzPostingFrnFilter.VATRate;
			dbManager.Criteria.Add(TzPostingFilter.TransactionPositionNumber, TzSQLOperator.In, list);
			dbManager.Order.Add(TzPostingFilter.TransactionPositionNumber);
			dbManager.Order.Add(TzPostingFilter.PositionNumber);

			error = dbManager.dbSelect(out postingTable);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (postingTable.Rows.Count == 0)
			{
				return TzCommandError.MandatoryColumnMissing;
			}

			TzDataRow recurrentPostingDebit = recurrentPostingTable.NewRow();
			recurrentPostingDebit[TzRecurrentPostingFilter.PositionNumber].Value = 1;
			recurrentPostingTable.Rows.Add(recurrentPostingDebit);

			decimal amountDebit = default(decimal);
			decimal fcAmountDebit = default(decimal);

			foreach (TzDataRow dataRow in postingTable.Rows)
			{
				if (dataRow[TzPostingFilter.PositionNumber].IntValue != 1)
				{
					TzDataRow recurrentPosting = recurrentPostingTable.NewRow();
					recurrentPostingTable.Rows.Add(recurrentPosting);
					recurrentPosting.Guid = Guid.NewGuid();
					recurrentPosting[TzRecurrentPostingFilter.RecurrentTransactionFID].Value = recurrentTransactionRow.Guid;
					recurrentPosting[TzRecurrentPostingFilter.AccountFID].Value = dataRow[TzPostingFilter.AccountFID].Value;
					recurrentPosting[TzRecurrentPostingFilter.Title].Value = dataRow[TzPostingFilter.Title].Value;
					recurrentPosting[TzRecurrentPostingFilter.Amount].Value = dataRow[TzPostingFilter.Amount].DecimalValue;
					recurrentPosting[TzRecurrentPostingFilter.FCAmount].Value = dataRow[TzPostingFilter.FCAmount].DecimalValue;
					recurrentPosting[TzRecurrentPostingFilter.CurrencyRate].Value = dataRow[TzPostingFilter.CurrencyRate].Value;
					recurrentPosting[TzRecurrentPostingFilter.UnitCategoryFID].Value = dataRow[TzPostingFilter.UnitCategoryFID].Value;
					recurrentPosting[TzRecurrentPostingFilter.IsDebit].Value = dataRow[TzPostingFilter.IsDebit].Value;
					recurrentPosting[TzRecurrentPostingFilter.PositionNumber].Value = dataRow[TzPostingFilter.PositionNumber].Value;
					recurrentPosting[TzRecurrentPostingFilter.ProvisionsKindFID].Value = dataRow[TzPostingFilter.ProvisionsKindFID].Value;
					recurrentPosting[TzRecurrentPostingFilter.FlagsPos].Value = dataRow[TzPostingFilter.FlagsPos].Value;
					recurrentPosting[TzRecurrentPostingFilter.TransactionPositionNumber].Value = dataRow[TzPostingFilter.TransactionPositionNumber].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.CurrencyNumber].Value = dataRow[TzPostingFrnFilter.CurrencyNumber].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.CurrencyUnit].Value = dataRow[TzPostingFrnFilter.CurrencyUnit].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.CurrencyRate].Value = dataRow[TzPostingFrnFilter.CurrencyRate].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.IsCostClassTax].Value = dataRow[TzPostingFrnFilter.IsCostClassTax].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.AccountIsTaxAccount].Value = dataRow[TzPostingFrnFilter.AccountIsTaxAccount].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.ProvCalcKindFID].Value = dataRow[TzPostingFrnFilter.ProvCalcKindFID].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.AccountNr].Value = dataRow[TzPostingFrnFilter.AccountNr].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.AccountTitle].Value = dataRow[TzPostingFrnFilter.AccountTitle].Value;
					recurrentPosting[TzRecurrentPostingFrnFilter.VATRate].Value = dataRow[TzPostingFrnFilter.VATRate].Value;

					int mulitplier = recurrentPosting[TzRecurrentPostingFilter.IsDebit].BooleanValue ? 1 : -1;

					if (dataRow[TzPostingFilter.ProvisionsKindFID].IntValue != 8)
					{
						amountDebit += mulitplier * dataRow[TzPostingFilter.Amount].DecimalValue;
						fcAmountDebit += mulitplier * dataRow[TzPostingFilter.FCAmount].DecimalValue;
					}
				}
				else
				{
					if (list.Count == 1)
					{
						recurrentPostingDebit[TzRecurrentPostingFilter.AccountFID].Value = dataRow[TzPostingFilter.AccountFID].Value;
						recurrentPostingDebit[TzRecurrentPostingFilter.TransactionPositionNumber].Value = dataRow[TzPostingFilter.TransactionPositionNumber].Value;
						recurrentPostingDebit[TzRecurrentPostingFrnFilter.CurrencyNumber].Value = dataRow[TzPostingFrnFilter.CurrencyNumber].Value;
						recurrentPostingDebit[TzRecurrentPostingFrnFilter.CurrencyUnit].Value = dataRow[TzPostingFrnFilter.CurrencyUnit].Value;
						recurrentPostingDebit[TzRecurrentPostingFrnFilter.CurrencyRate].Value = dataRow[TzPostingFrnFilter.CurrencyRate].Value;
						recurrentPostingDebit[TzRecurrentPostingFilter.CurrencyRate].Value = dataRow[TzPostingFilter.CurrencyRate].Value;
					}
				}
			}

			recurrentPostingDebit[TzRecurrentPostingFilter.Amount].Value = Math.Abs(amountDebit);
			recurrentPostingDebit[TzRecurrentPostingFilter.IsDebit].Value = (amountDebit < 0);

			bool isDebit = recurrentPostingDebit[TzRecurrentPostingFilter.IsDebit].BooleanValue;
			decimal debitFcValue = isDebit ? creditUnit : debitUnit;
			decimal rate = recurrentPostingDebit[TzRecurrentPostingFilter.CurrencyRate].DecimalValue;

			if (isDebit)
			{
				if (!bInvoiceCreditScrNr)
				{
					rate = creditRate;
				}
			}
			else
			{
				if (!bInvoiceDebitScrNr)
				{
					rate = debitRate;
				}
			}

			recurrentPostingDebit[TzRecurrentPostingFilter.CurrencyRate].Value = rate;
			recurrentPostingDebit[TzRecurrentPostingFilter.FCAmount].Value = TzFormat.CalcFCAmount(recurrentPostingDebit[TzRecurrentPostingFilter.Amount].DecimalValue, rate, debitFcValue);

			TZ_CI.AddOutTable(recurrentTransactionTable.Export(), null, true);
			TZ_CI.AddOutTable(recurrentPostingTable.Export(), null, true);

			DataTable positionNumberTable = new TzDataTable(TzTable.Posting).Export();

			error = OnAT.GetTransactionTables(TZ_CI, positionNumberTable, TzTransactionType.RecurrentTransaction);
			return error;
		}

		#endregion Abbgrenzungsbuchung

		internal static TzCommandError Increase(TzNetClient TZ_CI)
		{
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, -1, new TzFilter(typeof(TzRecurrentTransactionFilter)).Empty | TzRecurrentTransactionFilter.RecurrentTransactionID);

			if (error != TzCommandError.None)
			{
				return error;
			}

			ArrayList list = SQLTransaction.TableColumnToArray(TZ_CI.ds_in.Tables["RecurrentTransaction"], TzRecurrentTransactionFilter.RecurrentTransactionID);

			if (list.Count == 0)
			{
				return TzCommandError.None;
			}

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			dbManager.Table = TzTable.RecurrentTransactionLink;
			dbManager.Criteria.Add(TzRecurrentTransactionLinkFilter.RecurrentTransactionFID, TzSQLOperator.In, list);

			//delete

			error = dbManager.dbDelete();
			if (error != TzCommandError.None)
			{
				return error;
			}

			// korrigieren

			TzDataTable dataTable_Out = null;
			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.In, list);

			error = dbManager.dbSelect(out dataTable_Out);
			if (error != TzCommandError.None)
			{
				return error;
			}

			foreach (TzDataRow dataRow in dataTable_Out.Rows)
			{
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzRecurrentTransactionFilter.StartDate | TzRecurrentTransactionFilter.EndDate | TzRecurrentTransactionFilter.PostingDate;

				dbManager.DataRow[TzRecurrentTransactionFilter.StartDate].Value = dataRow[TzRecurrentTransactionFilter.StartDate].DateValue.AddYears(1);
				dbManager.DataRow[TzRecurrentTransactionFilter.EndDate].Value = dataRow[TzRecurrentTransactionFilter.EndDate].DateValue.AddYears(1);
				dbManager.DataRow[TzRecurrentTransactionFilter.PostingDate].Value = dataRow[TzRecurrentTransactionFilter.PostingDate].DateValue.AddYears(1);

				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, dataRow.Guid);

				error = dbManager.dbUpdate();
				if (error != TzCommandError.None)
				{
					return error;
				}
			}

			return error;
		}
	}
}
