using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>Kontenfeld der Buchungsmasken (AccountButtonEdit über PelriDor.TableButtonEdit).</summary>
	public class AccountButtonEditTests
	{
		private static DataTable Accounts(params (int id, string code, string name)[] accounts)
		{
			DataTable dt = new DataTable("Account");
			dt.Columns.Add("accountID", typeof(int));
			dt.Columns.Add("code", typeof(string));
			dt.Columns.Add("name", typeof(string));
			dt.Columns.Add("currencyCode", typeof(string));
			foreach (var a in accounts)
				dt.Rows.Add(a.id, a.code, a.name, "CHF");
			return dt;
		}

		[Fact]
		public void TypingAnAccountNumberSelectsTheAccount()
		{
			using (AccountButtonEdit be = new AccountButtonEdit())
			{
				be.DataTable = Accounts((11, "1000", "Kasse"), (12, "1020", "Bank"));
				int changed = 0;
				be.SelectedItemChanged += delegate { changed++; };

				be.EditText = "1020";
				Assert.Equal(1, changed);
				Assert.Equal(12, (int)be.SelectedID);
				Assert.Equal("Bank", be.SelectedItem[TzAccountFrnFilter.Name].StringTrimValue);

				// eine Nummer, die es nicht gibt, wählt kein Konto
				be.EditText = "9999";
				Assert.Equal(-1, be.SelectedIndex);
				Assert.Null(be.SelectedID);
				Assert.Equal(2, changed);
			}
		}

		[Fact]
		public void FilterLeavesOnlyTheMatchingAccountsSelectable()
		{
			using (AccountButtonEdit be = new AccountButtonEdit())
			{
				be.DataTable = Accounts((11, "1000", "Kasse"), (12, "1020", "Bank"), (13, "3000", "Ertrag"));

				// wie die Sammelbuchung für die gesperrte erste Zeile: nur ihr Konto bleibt wählbar
				be.Filter = "[accountID]=12";
				Assert.True(be.IsItemDisabled(0));
				Assert.False(be.IsItemDisabled(1));
				Assert.True(be.IsItemDisabled(2));

				be.RemoveFilter();
				Assert.Null(be.Filter);
				Assert.False(be.IsItemDisabled(0));
				Assert.False(be.IsItemDisabled(2));
			}
		}

		[Fact]
		public void NewAccountListKeepsTheChosenAccountOnlyIfItIsStillThere()
		{
			using (AccountButtonEdit be = new AccountButtonEdit())
			{
				be.DataTable = Accounts((11, "1000", "Kasse"), (12, "1020", "Bank"));
				be.SelectedID = 12;
				Assert.Equal("1020", be.EditText);

				// gefilterte Liste mit dem Konto (wie FillAccounts der einfachen Buchung)
				be.DataTable = Accounts((12, "1020", "Bank"));
				Assert.Equal(12, (int)be.SelectedID);
				Assert.Equal(0, be.SelectedIndex);

				// Liste ohne das Konto
				be.DataTable = Accounts((11, "1000", "Kasse"));
				Assert.Null(be.SelectedID);
				Assert.Equal(string.Empty, be.EditText);
			}
		}

		/// <summary>
		/// Öffnet die Auswahlliste mit einem Suchtext und drückt OK, bis das Fenster schliesst (höchstens 20 Versuche);
		/// gibt das Ergebnis und die Zahl der abgewiesenen OK zurück.
		/// </summary>
		private static DialogResult ChooseInList(AccountButtonEdit be, string text, out int refused)
		{
			int tries = 0;
			using (Timer ok = new Timer { Interval = 200 })
			{
				ok.Tick += delegate
				{
					foreach (Form list in Application.OpenForms.Cast<Form>().Where(f => f != be.FindForm() && f.Modal).ToList())
					{
						if (++tries > 20)
							list.DialogResult = DialogResult.Cancel;
						else
							list.DialogResult = DialogResult.OK;
					}
				};
				ok.Start();
				DialogResult result = be.ShowEditForm(text);
				refused = tries - 1;
				return result;
			}
		}

		[Fact]
		public void TheSelectionWindowChoosesTheSearchedAccountButNoDisabledOne()
		{
			using (Form owner = new Form())
			using (AccountButtonEdit be = new AccountButtonEdit())
			{
				owner.Controls.Add(be);
				owner.Show();
				be.DataTable = Accounts((11, "1000", "Kasse"), (12, "1020", "Bank"));
				int refused;

				Assert.Equal(DialogResult.OK, ChooseInList(be, "102", out refused));
				Assert.Equal(0, refused);
				Assert.Equal(12, be.SelectedDataID);
				Assert.Equal("1020", be.EditText);

				// ein gesperrtes Konto (wie Bankkonten der Sofortzahlung) lässt das Fenster nicht mit OK schliessen
				be.IsItemDisabledFunc = index => index == 0;
				Assert.Equal(DialogResult.Cancel, ChooseInList(be, "100", out refused));
				Assert.Equal(20, refused);
				Assert.Equal(12, be.SelectedDataID);
			}
		}

		[Fact]
		public void TheSelectionWindowKeepsTheChosenAccountInTheSortedList()
		{
			using (Form owner = new Form())
			using (AccountButtonEdit be = new AccountButtonEdit())
			{
				owner.Controls.Add(be);
				owner.Show();
				// die Liste ist nach Nummer sortiert, die Tabelle nicht
				be.DataTable = Accounts((12, "1020", "Bank"), (11, "1000", "Kasse"));
				be.SelectedID = 12;
				int refused;

				Assert.Equal(DialogResult.OK, ChooseInList(be, null, out refused));
				Assert.Equal(12, be.SelectedDataID);
			}
		}
	}
}
