using System;
using System.Data;
using IxtaVik;
using JalraRex.Utils;

namespace JalraRex
{
	/// <summary>
	/// Geldseite des Hauptbuchs (015 TzMoneyNavPane): Geldkonten und Perioden (ActionGetMoneyFormInfo, bllGetMoneyInfo aus
	/// PIT.SLIB/OnAT.Transaction.cs) und die Buchungen des gewählten Geldkontos (ActionGetMoneyFrmView, GetAccountStatement
	/// aus JalraRex/OnAT.cs), beide hierher verschoben und an dieses Schema angepasst. GetStatement (Server/Statement/OnAT.cs,
	/// Saldovorträge, geheime Konten und Datenansichten eines anderen Schemas) ist hier eine Auswahl der Buchungen des Kontos
	/// mit laufendem Saldo, wie der Auszug der Kostenstelle (bllGetCCStatement).
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>
		/// Получение сведений о банковских счетах и периодах. Ausgabe: MoneyAccount (die Geldkonten des Mandanten mit Saldo),
		/// Period (das Geschäftsjahr "FiscalYear", dann seine Monate; dateUntil ist der letzte Tag).
		/// </summary>
		internal static TzCommandError bllGetMoneyInfo(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.New;

			DataTable tableAccounts = null;

			err = GetAccountTable(TZ_CI, TzTransactionType.Unknown, null, true, true, null, ref tableAccounts);
			if (err != TzCommandError.OK)
				return err;

			if (tableAccounts == null)
				return TzCommandError.New;

			tableAccounts.TableName = "MoneyAccount";

			DateTime fyBegin = DateTime.Now; DateTime fyEnd = DateTime.Now;
			err = GetDates(TZ_CI, ref fyBegin, ref fyEnd);
			if (err != TzCommandError.OK)
				return err;

			DataTable dateTable = new DataTable("Period");
			dateTable.Columns.Add("periodID", typeof(int));
			dateTable.Columns.Add("name", typeof(string));
			dateTable.Columns.Add("dateFrom", typeof(DateTime));
			dateTable.Columns.Add("dateUntil", typeof(DateTime));

			// dateUntil des Geschäftsjahrs ist der erste Tag danach
			int code = 1;
			DataRow row = dateTable.NewRow(); row["periodID"] = code; row["name"] = "FiscalYear"; row["dateFrom"] = fyBegin; row["dateUntil"] = fyEnd.AddDays(-1); dateTable.Rows.Add(row);
			for (DateTime m = new DateTime(fyBegin.Year, fyBegin.Month, 1); m < fyEnd; m = m.AddMonths(1))
			{
				code++;
				row = dateTable.NewRow();
				row["periodID"] = code;
				row["name"] = m.LocalizeMonthWithYear(TZ_CI);
				row["dateFrom"] = m < fyBegin ? fyBegin : m;
				row["dateUntil"] = m.AddMonths(1) < fyEnd ? m.AddMonths(1).AddDays(-1) : fyEnd.AddDays(-1);
				dateTable.Rows.Add(row);
			}

			TZ_CI.AddOutTable(tableAccounts);
			TZ_CI.AddOutTable(dateTable);

			return TzCommandError.OK;
		}

		/// <summary>
		/// Eingabe: Search [1] (accountID; wahlweise topValue, onlyConfirmed, dateFrom/dateUntil, ohne sie das Geschäftsjahr).
		/// Ausgabe: Posting (die Buchungen des Kontos in der Periode nach Belegdatum und Belegnummer, mit debitAmount,
		/// creditAmount und balance: Soll erhöht, Haben vermindert; die Buchungen des Geschäftsjahrs vor der Periode gehen nur
		/// in den Saldo ein).
		/// </summary>
		internal static TzCommandError GetAccountStatement(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.NoError;

			DataSet ds_TZ_In = TZ_CI.ds_in;

			// Check if Input has a search entry with an account ID.
			err = CheckOnInputValues(ds_TZ_In, "Search", 1, "accountID", "System.Int32");
			if (err != 0) return err;

			DataTable _Search = ds_TZ_In.Tables["Search"];

			int _topValue = 0;
			bool _onlyConfirmed = true;

			err = CheckOnOptionalInputValues(ds_TZ_In, "Search", 1, "topValue", "System.Int32");
			if (err == 0) _topValue = Convert.ToInt32(_Search.Rows[0]["topValue"]);

			err = CheckOnOptionalInputValues(ds_TZ_In, "Search", 1, "onlyConfirmed", "System.Boolean");
			if (err == 0) _onlyConfirmed = Convert.ToBoolean(_Search.Rows[0]["onlyConfirmed"]);

			DateTime _fyFrom = DateTime.Now;
			DateTime _fyUntil = DateTime.Now;
			err = GetDates(TZ_CI, ref _fyFrom, ref _fyUntil);
			if (err != 0) return err;

			DateTime _dtFrom = _fyFrom;
			DateTime _dtUntil = _fyUntil.AddDays(-1);
			err = CheckOnOptionalInputValues(ds_TZ_In, "Search", 1, "dateFrom", "System.DateTime", "dateUntil", "System.DateTime");
			if (err == 0)
			{
				_dtFrom = Convert.ToDateTime(_Search.Rows[0]["dateFrom"]).Date;
				_dtUntil = Convert.ToDateTime(_Search.Rows[0]["dateUntil"]).Date;
			}

			int _iAccountID = (int)_Search.Rows[0]["accountID"];

			TzDBManager dbm = new TzDBManager(TZ_CI);
			DataTable postings;
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate | TzPostingFrnFilter.docType
				| TzPostingFrnFilter.transactionTypeFID | TzPostingFrnFilter.isConfirmed | TzPostingFrnFilter.accountCode
				| TzPostingFrnFilter.contraAccountCode | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.vatCode;
			dbm.Criteria.Add(TzPostingFilter.accountFID, TzSQLOperator.Equal, _iAccountID);
			dbm.Criteria.Add(TzPostingFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
			if (_onlyConfirmed)
				dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true);
			dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.GreaterEqual, _fyFrom < _dtFrom ? _fyFrom : _dtFrom);
			dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.Less, _dtUntil.AddDays(1));
			dbm.Order.Add(TzPostingFrnFilter.docDate);
			dbm.Order.Add(TzPostingFrnFilter.docNum);
			dbm.Order.Add(TzPostingFilter.postingIndex);
			if ((err = dbm.dbSelect(out postings)) != TzCommandError.NoError)
				return err;

			postings.Columns.Add("debitAmount", typeof(decimal));
			postings.Columns.Add("creditAmount", typeof(decimal));
			postings.Columns.Add("balance", typeof(decimal));

			decimal balance = 0;
			for (int i = 0; i < postings.Rows.Count; i++)
			{
				DataRow row = postings.Rows[i];
				decimal amount = row["amount"] == DBNull.Value ? 0 : (decimal)row["amount"];
				bool isDebit = row["isDebit"] != DBNull.Value && (bool)row["isDebit"];
				balance += isDebit ? amount : -amount;
				if ((DateTime)row["docDate"] < _dtFrom)
				{
					postings.Rows.RemoveAt(i--);
					continue;
				}
				row["debitAmount"] = isDebit ? amount : 0;
				row["creditAmount"] = isDebit ? 0 : amount;
				row["balance"] = balance;
			}
			// die letzten topValue Buchungen
			while (_topValue > 0 && postings.Rows.Count > _topValue)
				postings.Rows.RemoveAt(0);

			postings.TableName = "Posting";
			TZ_CI.AddOutTable(postings);
			return TzCommandError.NoError;
		}
	}
}
