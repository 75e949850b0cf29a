using System;
using System.Data;
using System.Linq;
using IxtaVik;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Kontenauswahl des PelvaTor (TzAccountButtonEdit, z.B. das Erfolgskonto im Geschäftsjahrfenster): die Zeilen
	/// aus der Kontenliste des Servers (Tabelle Account), Salden nur bei Konten mit Saldo, der Fremdwährungssaldo
	/// nicht bei Konten in Leitwährung, und die Auswahl nach Kontoart.
	/// </summary>
	public class TzAccountButtonEditTests
	{
		static DataTable Accounts()
		{
			TzDataTable table = new TzDataTable(TzTable.Account);
			table.Rows.Add(Account(table, 1, "1020", "Bank", TzAccountTypeEnum.Assets, 1300m, 0m, false, true));
			table.Rows.Add(Account(table, 2, "1025", "Bank EUR", TzAccountTypeEnum.Assets, 250m, 240m, false, false));
			table.Rows.Add(Account(table, 3, "6000", "Miete", TzAccountTypeEnum.Cost, 200m, 0m, true, true));
			DataSet ds = new DataSet();
			table.ExportToDataSet(ds);
			return ds.Tables[0];
		}

		static TzDataRow Account(TzDataTable table, int id, string code, string name, TzAccountTypeEnum type, decimal balance, decimal balanceFC, bool noBalance, bool keyCurrency)
		{
			TzDataRow row = table.NewRow();
			row[TzAccountFilter.accountID].Value = id;
			row[TzAccountFrnFilter.code].Value = code;
			row[TzAccountFrnFilter.name].Value = name;
			row[TzAccountFilter.AccountType].Value = (int)type;
			row[TzAccountFrnFilter.balance].Value = balance;
			row[TzAccountFrnFilter.balanceFC].Value = balanceFC;
			row[TzAccountFrnFilter.noAccBalance].Value = noBalance;
			row[TzAccountFrnFilter.isKCAccount].Value = keyCurrency;
			return row;
		}

		static TzRow Item(TzAccountButtonEdit edit, string code)
		{
			return edit.Items.Cast<TzRow>().Single(r => Convert.ToString(r["code"].Value) == code);
		}

		[Fact]
		public void BalancesAreShownOnlyForAccountsWithBalanceAndTheForeignOneOnlyOutsideTheKeyCurrency()
		{
			using (TzAccountButtonEdit edit = new TzAccountButtonEdit())
			{
				edit.ImportFromTable(Accounts());

				Assert.Equal(new[] { "1020", "1025", "6000" }, edit.Items.Cast<TzRow>().Select(r => Convert.ToString(r["code"].Value)));
				Assert.Equal(1300m, Convert.ToDecimal(Item(edit, "1020")["balance"].Value));
				Assert.False(Item(edit, "1020")["balanceFC"].Visible);
				Assert.Equal(240m, Convert.ToDecimal(Item(edit, "1025")["balanceFC"].Value));
				Assert.True(Item(edit, "1025")["balanceFC"].Visible);
				// Konto ohne Saldo: keine Salden
				Assert.Equal(DBNull.Value, Item(edit, "6000")["balance"].Value);
				// die Zeile trägt das Konto für den Aufrufer (TzFormFiscalYearDetail liest daraus die ID)
				Assert.Equal(3, ((TzAccountDataRow)Item(edit, "6000").Tag).ID);
			}
		}

		[Fact]
		public void TheImportByTypeKeepsOnlyAccountsOfThatType()
		{
			using (TzAccountButtonEdit edit = new TzAccountButtonEdit())
			{
				edit.ImportFromTable(Accounts());
				edit.ImportFromTable(Accounts(), TzAccountTypeEnum.Cost);
				Assert.Equal(new[] { "6000" }, edit.Items.Cast<TzRow>().Select(r => Convert.ToString(r["code"].Value)));
			}
		}
	}
}
