using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Die gewählten wiederkehrenden Buchungen zum Erzeugen (CMD_CUSTOM_RECURRENT_TRANSACTION, 015 TzClient.Recurrent
	/// für TzFormRecurrentTransactionCreate): GetCustomList aus OnRecurrentTransaction.cs verschoben und an dieses Schema
	/// angepasst: die Abgrenzungskonten mit Code, "bereits gebucht" heisst isExecuted, Spalten der Buchungen dieses Schemas,
	/// die Nummernkreise mit ihrem Vorgabe-Kennzeichen, das Ende des Geschäftsjahrs aus der Zeile der Sitzung.
	/// </summary>
	internal static partial class OnRecurrentTransaction
	{
		#region RecurrentTransaction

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

			IList list = SQLTransaction.TableColumnToArray(TZ_CI.ds_in.Tables[tn_RecurrentTransaction], TzRecurrentTransactionFilter.RecurrentTransactionID);

			bool checkIsExecuted = (bool)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["checkIsExecuted"];
			bool dailyRounding = (bool)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["dailyRounding"];
			DateTime executionDate = (DateTime)TZ_CI.ds_in.Tables["RecurrentSettings"].Rows[0]["executionDate"];

			// ermitteln aller RecurrentTransatcions
			TzDataTable dtRecurrentTransactions = null;
			TzDBManager dbManager = new TzDBManager(TZ_CI);

			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;

			// primäre Frnfilter: die Konten der Abgrenzung mit Code
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzRecurrentTransactionFrnFilter.deferralAccountCode | TzRecurrentTransactionFrnFilter.accrualAccountCode;

			if (checkIsExecuted)
			{
				// erweiterte Filter: im Monat (bei täglicher Rundung am Tag) des Ausführungsdatums schon gebucht
				dbManager.FrnFlt |= TzRecurrentTransactionFrnFilter.isExecuted;

				dbManager.SetParam(TzFieldParam.executionDate, executionDate);
				dbManager.SetParam(TzFieldParam.dailyRounding, dailyRounding);
			}

			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.In, list);

			error = dbManager.dbSelect(out dtRecurrentTransactions);
			if (error != TzCommandError.None)
			{
				return error;
			}

			if (checkIsExecuted && dtRecurrentTransactions.Rows.Count == 1 && dtRecurrentTransactions.Rows[0][TzRecurrentTransactionFrnFilter.isExecuted].BooleanValue == true)
			{
				return TzCommandError.LastPeriodAlreadySettled;
			}

			// ermitteln der RecurrentPostings
			DataTable dtRecurrentPostings = null;

			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt =
				dbManager.FrnFlt.Empty |
				TzRecurrentPostingFrnFilter.accountCode |
				TzRecurrentPostingFrnFilter.accountName |
				TzRecurrentPostingFrnFilter.contraAccount |
				TzRecurrentPostingFrnFilter.costCenterCode |
				TzRecurrentPostingFrnFilter.invoiceNum |
				TzRecurrentPostingFrnFilter.freeInvoiceNum |
				TzRecurrentPostingFrnFilter.currencyCode |
				TzRecurrentPostingFrnFilter.currencyUnit;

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

			if (TZ_CI.NextFiscalYearID > 0 && TZ_CI.NextFiscalYearID != TZ_CI.FiscalYearID && TZ_CI.FiscalYearRow != null)
			{
				DateTime fyEnd = TZ_CI.FiscalYearRow[TzFiscalYearFilter.dateUntil].DateValue;

				if (executionDate.Date == fyEnd.Date)
				{
					fiscalYears.Add(TZ_CI.NextFiscalYearID);
				}
			}

			dbManager.Table = TzTable.NumRange;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzNumRangeFrnFilter.isDefault;

			if (fiscalYears.Count == 1)
			{
				dbManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			}
			else
			{
				dbManager.Criteria.Add(TzNumRangeFilter.FiscalYearFID, TzSQLOperator.In, fiscalYears);
				dbManager.Order.Add(TzNumRangeFilter.FiscalYearFID);
			}

			dbManager.Order.Add(TzNumRangeFilter.nrFrom);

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
	}
}
