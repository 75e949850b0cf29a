using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik.Balance
{
	/// <summary>
	/// Saldo-Neuberechnung: TzFiscalYearBalance (009 BizBus.cs) in der Reihenfolge, in der TzBalanceRecalculator (030) sie aufruft
	/// (CreateBalances, FillPostings je Geschäftsjahr, Compare/FillBalanceRow je Saldozeile). Die Datenbankabfragen des
	/// Recalculators laufen über die Lizenzprüfung des TzDBManager und bleiben hier aussen vor; die Klasse ist intern.
	/// </summary>
	public class TzBalanceRecalculatorTests
	{
		static readonly Type FiscalYearBalance = typeof(TzBalanceRecalculator).Assembly.GetType("IxtaVik.TzFiscalYearBalance", true);

		const int Bank = 10, Vat = 20, Equity = 30, Revenue = 40; // Bereich 1 = Bilanz, 2 = Erfolgsrechnung

		static TzDataTable FiscalYears(params int[] ids)
		{
			var dt = new TzDataTable(TzTable.FiscalYear);
			foreach (int id in ids)
			{
				TzDataRow row = dt.AddNewRow();
				row[TzFiscalYearFilter.fiscalYearID].Value = id;
				row[TzFiscalYearFilter.resultAccountFID].Value = Equity;
			}
			return dt;
		}

		static TzDataTable Accounts(decimal bankStart = 0, decimal vatStart = 0)
		{
			var dt = new TzDataTable(TzTable.Account);
			void Add(int id, TzAccountTypeEnum type, int area, decimal start)
			{
				TzDataRow row = dt.AddNewRow();
				row[TzAccountFilter.accountID].Value = id;
				row[TzAccountFilter.accTypeFID].Value = (int)type;
				row[TzAccountFilter.startingBalance].Value = start;
				row[TzAccountFrnFilter.accAreaFID].Value = area;
			}
			Add(Bank, TzAccountTypeEnum.Assets, 1, bankStart);
			Add(Vat, TzAccountTypeEnum.Liabilities, 1, vatStart);
			Add(Equity, TzAccountTypeEnum.Liabilities, 1, 0);
			Add(Revenue, TzAccountTypeEnum.Revenue, 2, 0);
			return dt;
		}

		/// <summary>Buchungen, wie TzBalanceRecalculator sie aus der Tabelle Posting liest.</summary>
		static DataTable Postings(params (int account, int vatAccount, decimal amount, decimal vatAmount, bool isDebit)[] postings)
		{
			var dt = new DataTable("Posting");
			dt.Columns.Add("accountFID", typeof(int));
			dt.Columns.Add("vatAccountFID", typeof(int));
			dt.Columns.Add("amount", typeof(decimal));
			dt.Columns.Add("fcAmount", typeof(decimal));
			dt.Columns.Add("vatAmount", typeof(decimal));
			dt.Columns.Add("vatFcAmount", typeof(decimal));
			dt.Columns.Add("isDebit", typeof(bool));
			foreach (var p in postings)
				dt.Rows.Add(p.account, p.vatAccount, p.amount, p.amount, p.vatAmount, p.vatAmount, p.isDebit);
			return dt;
		}

		static object Invoke(object balance, string method, object arg) => FiscalYearBalance.GetMethod(method).Invoke(balance, new[] { arg });

		/// <summary>Saldozeile des Kontos im Geschäftsjahr, so neu berechnet, wie UpdateClientBalance sie schreibt.</summary>
		static TzDataRow BalanceRow(Hashtable balances, int fiscalYearID, int accountID)
		{
			var row = new TzDataRow(TzTable.Balance);
			row[TzBalanceFilter.fiscalYearFID].Value = fiscalYearID;
			row[TzBalanceFilter.accountFID].Value = accountID;
			Invoke(balances[fiscalYearID], "FillBalanceRow", row);
			Assert.True((bool)Invoke(balances[fiscalYearID], "Compare", row));
			return row;
		}

		static void AssertBalance(TzDataRow row, decimal debit, int numDebit, decimal credit, int numCredit, decimal cfDebit = 0, decimal cfCredit = 0)
		{
			Assert.Equal(new object[] { debit, numDebit, credit, numCredit, cfDebit, cfCredit },
				new object[] { row[TzBalanceFilter.amountDebit].DecimalValue, row[TzBalanceFilter.numDebit].IntValue,
					row[TzBalanceFilter.amountCredit].DecimalValue, row[TzBalanceFilter.numCredit].IntValue,
					row[TzBalanceFilter.resultCFDebitAmount].DecimalValue, row[TzBalanceFilter.resultCFCreditAmount].DecimalValue });
			Assert.Equal(debit, row[TzBalanceFilter.amountDebitFC].DecimalValue);
		}

		[Fact]
		public void PostingsAddUpPerAccountAndBalanceAccountsCarryIntoTheNextYearWithTheProfitOnTheResultAccount()
		{
			Hashtable balances = (Hashtable)FiscalYearBalance.GetMethod("CreateBalances").Invoke(null, new object[] { FiscalYears(1, 2), Accounts() });
			// 2024: Verkauf 1000 + 77 MWST bar; 2025: Gutschrift 200
			Invoke(balances[1], "FillPostings", Postings((Bank, -1, 1077m, 0, true), (Revenue, Vat, 1000m, 77m, false)));
			Invoke(balances[2], "FillPostings", Postings((Bank, -1, 200m, 0, false), (Revenue, -1, 200m, 0, true)));

			AssertBalance(BalanceRow(balances, 1, Bank), 1077m, 1, 0, 0);
			AssertBalance(BalanceRow(balances, 1, Revenue), 0, 0, 1000m, 1);
			AssertBalance(BalanceRow(balances, 1, Vat), 0, 0, 77m, 1);
			// Bilanzkonten laufen weiter, Erfolgskonten beginnen bei null
			AssertBalance(BalanceRow(balances, 2, Bank), 1077m, 1, 200m, 1);
			AssertBalance(BalanceRow(balances, 2, Vat), 0, 0, 77m, 1);
			AssertBalance(BalanceRow(balances, 2, Revenue), 200m, 1, 0, 0);
			// Gewinn 2024 (1000) als Ergebnisvortrag 2025
			AssertBalance(BalanceRow(balances, 2, Equity), 0, 0, 0, 0, cfDebit: 77m, cfCredit: 1077m);
		}

		[Fact]
		public void StartingBalancesGoToTheNextYearsResultByTheirSideAndAPostingOnItsOwnVatAccountCountsOnce()
		{
			Hashtable balances = (Hashtable)FiscalYearBalance.GetMethod("CreateBalances").Invoke(null, new object[] { FiscalYears(1, 2, 3), Accounts(bankStart: 500m, vatStart: -300m) });
			Invoke(balances[1], "FillPostings", Postings((Vat, Vat, 50m, 4m, true)));

			AssertBalance(BalanceRow(balances, 1, Vat), 50m, 1, 0, 0);
			// Aktiv-Saldo 500 und negativer Passiv-Saldo 300 stehen im Soll: Vortrag im Haben, bis ins dritte Jahr
			AssertBalance(BalanceRow(balances, 2, Equity), 0, 0, 0, 0, cfDebit: 0, cfCredit: 850m);
			AssertBalance(BalanceRow(balances, 3, Equity), 0, 0, 0, 0, cfDebit: 0, cfCredit: 850m);

			TzDataRow stored = BalanceRow(balances, 1, Vat);
			stored[TzBalanceFilter.numDebit].Value = 2;
			Assert.False((bool)Invoke(balances[1], "Compare", stored));
		}

		[Fact]
		public void TheAccountsOfAClientAreSelectedThroughTheChartOfAccounts()
		{
			// die Kontenabfrage aus TzBalanceRecalculator.RecalculateClientBalance
			var dbm = new TzDBManager(new TzDBManagerTests.NoConnectionDBInfo(), false);
			dbm.Table = TzTable.Account;
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.accTypeFID;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.accAreaFID;
			dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.EQUAL, 7);
			DataTable dt;
			Record.Exception(() => dbm.dbSelect(out dt));
			Assert.Equal("SELECT [Account].accountID, [Account].accTypeFID, [AccountCOATreeView].accAreaFID AS accAreaFID FROM [Account]  " +
				"LEFT JOIN [COATreeView] [AccountCOATreeView] ON [Account].coaTreeViewFID = [AccountCOATreeView].coaTreeViewID " +
				"LEFT JOIN [COA] [AccountCOATreeViewCOA] ON [AccountCOATreeView].coaFID = [AccountCOATreeViewCOA].coaID  WHERE  [AccountCOATreeViewCOA].clientFID = @P0   ", dbm.CommandText);
		}
	}
}
