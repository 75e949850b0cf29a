using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzGridTests
	{
		private static TzGrid GridWithNames(params string[] names)
		{
			TzGrid grid = new TzGrid();
			grid.Columns.Add(new TzColumn("name", "Name"));
			grid.Columns.Add(new TzColumn("amount", "Amount"));
			List<TzRow> rows = new List<TzRow>();
			for (int i = 0; i < names.Length; i++)
			{
				TzRow row = grid.NewRow();
				row["name"].Value = names[i];
				row["amount"].Value = (decimal)(i + 1);
				rows.Add(row);
			}
			grid.Rows.AddRange(rows);
			return grid;
		}

		[Fact]
		public void SelectingARowFiresSelectedIndexChangedWithThatRow()
		{
			using (TzGrid grid = GridWithNames("Meier", "Huber"))
			{
				TzRow fired = null;
				grid.SelectedIndexChanged += row => fired = row;
				grid.SelectedRow = grid.Rows[1];
				Assert.Same(grid.Rows[1], fired);
				Assert.Equal("Huber", grid.SelectedRows[0]["name"].Value);
				// geleert zeigt das Raster keine gewählte Zeile mehr
				grid.Rows.Clear();
				Assert.Null(grid.SelectedRow);
			}
		}

		[Fact]
		public void SortsAndFiltersTheShownRows()
		{
			using (TzGrid grid = GridWithNames("Zürcher", "Amrein", "Meier"))
			{
				grid.Sort("name", SortOrder.Ascending);
				Assert.Equal("Amrein", grid.Rows[0]["name"].Value);
				Assert.Equal("Zürcher", grid.Rows[2]["name"].Value);

				grid.Filter(grid.Columns["name"], "mei");
				Assert.Equal(1, grid.RowsCount);
				grid.Filter(grid.Columns["name"], "!mei");
				Assert.Equal(2, grid.RowsCount);
				grid.FilterDisable();
				Assert.Equal(3, grid.RowsCount);
			}
		}

		// Nach dem Verschieben einer Spalte entfernt: die übrigen bleiben an ihren Plätzen und unter ihrem Namen
		[Fact]
		public void RemovingAColumnAfterMovingOneKeepsTheOthersInTheirPlaces()
		{
			using (TzGrid grid = new TzGrid())
			{
				foreach (string name in new[] { "a", "b", "c", "d" })
					grid.Columns.Add(new TzColumn(name, name));
				grid.Columns.ChangePlace(0, 3);
				grid.Columns.Remove(grid.Columns["b"]);
				Assert.Equal(new[] { "c", "a", "d" }, new[] { grid.Columns[0].Name, grid.Columns[1].Name, grid.Columns[2].Name });
				Assert.Equal("a", grid.Columns["a"].Name);
			}
		}

		/// <summary>Gitter wie der Kostenstellen-Auszug: Zeilen ohne Tag (Zwischensummen) bleiben unter jedem Filter sichtbar.</summary>
		private class SubTotalGrid : TzGrid
		{
			protected override bool FilterRow(TzRow row)
			{
				return row.Tag == null || base.FilterRow(row);
			}
		}

		[Fact]
		public void FilterRowOfADerivedGridDecidesWhichRowsStayShown()
		{
			using (SubTotalGrid grid = new SubTotalGrid())
			{
				grid.Columns.Add(new TzColumn("name", "Name"));
				List<TzRow> rows = new List<TzRow>();
				foreach (string name in new[] { "Meier", "Huber", "Total" })
				{
					TzRow row = grid.NewRow();
					row["name"].Value = name;
					row.Tag = name == "Total" ? null : name;
					rows.Add(row);
				}
				grid.Rows.AddRange(rows);

				grid.Filter(grid.Columns["name"], "mei");
				Assert.Equal(2, grid.RowsCount);
				grid.Filter(grid.Columns["name"], "=Huber");
				Assert.Equal(2, grid.RowsCount);
				grid.FilterDisable();
				Assert.Equal(3, grid.RowsCount);
			}
		}

		private class KeyGrid : TzGrid
		{
			public void Press(Keys key) { Message msg = new Message(); ProcessCmdKey(ref msg, key); }
		}

		[Theory]
		[InlineData(false, "Meier Treuhand")]
		[InlineData(true, "Meier")]
		public void EditingACellAsksBeforeRowEditedAndReportsTheEditedRow(bool cancel, string expected)
		{
			using (KeyGrid grid = new KeyGrid())
			{
				grid.Columns.Add(new TzColumn("name", "Name"));
				TzRow meier = grid.NewRow(), huber = grid.NewRow();
				meier["name"].Value = "Meier";
				huber["name"].Value = "Huber";
				grid.Rows.AddRange(new[] { huber, meier });
				TzRow asked = null, edited = null;
				string column = null;
				grid.BeforeRowEdited += (args, row, name) => { asked = row; args.Cancel = cancel; };
				grid.AfterRowEdited += (row, name) => { edited = row; column = name; };

				grid.ActivateCell(meier, "name");
				grid.Press(Keys.F2);
				grid.Columns["name"].EditControl.Text = "Meier Treuhand";
				grid.Press(Keys.Enter);

				Assert.Same(meier, asked);
				Assert.Equal(expected, meier["name"].Value);
				Assert.Equal(cancel ? null : "name", column);
				Assert.Equal(cancel ? null : meier, edited);
				Assert.Equal("Huber", huber["name"].Value);
			}
		}

		[Theory]
		[InlineData(true, 2)]
		[InlineData(false, 1)]
		public void DeletingSelectedRowsAsksBeforeRowsDeletedWithTheRows(bool cancel, int left)
		{
			using (TzGrid grid = GridWithNames("Meier", "Huber"))
			{
				grid.ConfirmDelete = false;
				TzRow selected = grid.Rows[0];
				grid.SelectedRow = selected;
				TzRow[] asked = null, deleted = null;
				grid.BeforeRowsDeleted += (args, rows) => { asked = rows; args.Cancel = cancel; };
				grid.AfterRowsDeleted += rows => deleted = rows;
				grid.RemoveSelectedRows();
				Assert.Same(selected, asked[0]);
				Assert.Equal(left, grid.Rows.Count);
				Assert.Equal(cancel, deleted == null);
			}
		}
	}

	public class SchemaManagerTests
	{
		private class SchemaForm : TzForm
		{
			public int Applied;
			protected override void ApplySchema() { Applied++; }
		}

		[Fact]
		public void ChangingTheSchemaTypeChangesTheColorsAndTellsTheForms()
		{
			UISchemaType old = SchemaManager.Type;
			using (SchemaForm form = new SchemaForm())
			{
				try
				{
					SchemaManager.Type = UISchemaType.Outlook2003;
					var blue = SchemaManager.Current.NavigationPaneBackColorTwo.Color;
					SchemaManager.Type = UISchemaType.Silver;
					Assert.NotEqual(blue, SchemaManager.Current.NavigationPaneBackColorTwo.Color);
					Assert.Same(SchemaManager.Current, UISchema.Current);
					Assert.True(form.Applied >= 1);
				}
				finally
				{
					SchemaManager.Type = old;
				}
			}
		}
	}

	public class TzButtonEditTests
	{
		[Fact]
		public void SetValueSelectsTheItemWithThatValueAndShowsIt()
		{
			using (TzButtonEdit edit = new TzButtonEdit())
			{
				edit.Columns.Add("code", "Code", 60);
				edit.Columns.Add("name", "Name", 120);
				edit.AddSearchColumn(edit.Columns["code"]);
				foreach (string code in new[] { "1000", "1020" })
				{
					TzRow row = edit.NewItem();
					row["code"].Value = code;
					row["name"].Value = "Konto " + code;
					edit.Items.Add(row);
				}
				int changed = 0;
				edit.SelectedItemChanged += delegate { changed++; };
				edit.SetValue("1020");
				Assert.Equal("Konto 1020", edit.SelectedItem["name"].Value);
				Assert.Equal("1020", edit.EditText);
				edit.SetValue("9999");
				Assert.Null(edit.SelectedItem);
				Assert.Equal("9999", edit.EditText);
				Assert.Equal(2, changed);
			}
		}

		[Fact]
		public void ReloadingTheRowsKeepsTheChosenItem()
		{
			System.Data.DataTable accounts = new System.Data.DataTable("Account");
			accounts.Columns.Add("code", typeof(string));
			accounts.Columns.Add("name", typeof(string));
			accounts.Rows.Add("1000", "Kasse");
			accounts.Rows.Add("1020", "Bank");
			using (TzButtonEdit edit = new TzButtonEdit())
			{
				edit.Columns.Add("code", "Code", 60);
				edit.Columns.Add("name", "Name", 120);
				edit.ImportFromTable(accounts);
				edit.SetValue("1020");
				edit.ImportFromTable(accounts);
				Assert.Equal("1020", edit.EditText);
				Assert.Equal("Bank", edit.SelectedItem["name"].Value);
			}
		}
	}

	public class TzFormLocalizationTests
	{
		[Fact]
		public void FormAndControlsShowTheTextOfTheirTextIDInTheLoadedLanguage()
		{
			using (TzForm form = new TzForm())
			{
				TzButton button = new TzButton { Text = "Create" };
				TzLabel label = new TzLabel { Text = "Database name" };
				form.Controls.Add(button);
				form.Controls.Add(label);
				form.TextID = 265000;
				button.TextID = 265004;
				label.TextID = 265001;
				try
				{
					ThreadUiContext.UnbindStringsOfOtherThreads();
					Assert.True(global::IxtaVik.TzLocalization.Load(2));
					Assert.Equal("Datenbank erstellen", form.Text);
					Assert.Equal("Erstellen", button.Text);
					Assert.Equal("Datenbankname", label.Text);
				}
				finally
				{
					global::IxtaVik.TzLocalization.Load(1);
				}
				Assert.Equal("Create", button.Text);
			}
		}
	}

	public class TzDatesFromToJokerTests
	{
		[Fact]
		public void JokersGiveTheDaysOfTheFiscalYearAndOfThePreviousOne()
		{
			using (TzDatesFromToJoker dates = new TzDatesFromToJoker())
			{
				// Geschäftsjahr Juli bis Juni
				dates.SetFiscalYear(new DateTime(2025, 7, 1), new DateTime(2026, 6, 30));
				dates.DateFromJoker = "</</<-1";
				dates.DateToJoker = ">/>/>";
				Assert.Equal(new DateTime(2024, 7, 1), dates.DateFrom);
				Assert.Equal(new DateTime(2026, 6, 30), dates.DateTo);

				// Ende Februar eines früheren Jahres ohne 29. Tag; ein Text ohne Platzhalter ist ein Tag
				dates.SetFiscalYear(new DateTime(2024, 3, 1), new DateTime(2025, 2, 28));
				dates.DateToJoker = "29.>.>-1";
				Assert.Equal(new DateTime(2024, 2, 29), dates.DateTo);
				dates.DateToJoker = "29.>.>-2";
				Assert.Equal(new DateTime(2023, 2, 28), dates.DateTo);
				dates.DateFromJoker = new DateTime(2025, 1, 15).ToString("d");
				Assert.Equal(new DateTime(2025, 1, 15), dates.DateFrom);
			}
		}

		// ein Platzhalter ohne Jahr (beim Tippen: "</</") gibt den Beginn des Geschäftsjahres
		[Fact]
		public void JokerWithoutYearGivesTheDefault()
		{
			using (TzDatesFromToJoker dates = new TzDatesFromToJoker())
			{
				dates.SetFiscalYear(new DateTime(2025, 7, 1), new DateTime(2026, 6, 30));
				dates.DateFromJoker = "</</";
				Assert.Equal(new DateTime(2025, 7, 1), dates.DateFrom);
			}
		}
	}
}
