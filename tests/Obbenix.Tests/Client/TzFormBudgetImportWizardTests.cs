using System.Data;
using System.IO;
using System.Text;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Budget aus Excel importieren (TzFormBudgetImportWizard): die Datei wird zum ersten Blatt mit Daten, die erste
	/// Zeile gibt die Spaltennamen der Importmaske.
	/// </summary>
	public class TzFormBudgetImportWizardTests
	{
		[Fact]
		public void TheTextFileOfTheBudgetExportComesBackAsItsFirstSheet()
		{
			// so schreibt TzExcelManager.Export das Budget: je Blatt (Kostenstelle) Name, Kopfzeile, Zeilen, Leerzeile
			string file = Path.GetTempFileName() + ".xls";
			File.WriteAllText(file,
				"Budget\nAccount\tName\tYear\n1000\tKasse\t1200\n\n3000\tErtrag\t-500\n\nKST 2\nAccount\tName\tYear\n4000\tMiete\t900\n\n",
				Encoding.UTF8);
			try
			{
				DataTable table = PelvaTor.TzFormBudgetImportWizard.ReadFile(file);

				Assert.Equal(new[] { "Account", "Name", "Year" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName });
				Assert.Single(table.Rows);
				Assert.Equal("1000", table.Rows[0]["Account"]);
				Assert.Equal("1200", table.Rows[0]["Year"]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void EmptyAndDoubleHeadersGetNamesAndEmptyRowsAreLeftOut()
		{
			string file = Path.GetTempFileName() + ".csv";
			File.WriteAllText(file, "Konto,Betrag,Betrag,\n1000,10,20,x\n,,,\n2000,30,40,y\n", Encoding.UTF8);
			try
			{
				DataTable table = PelvaTor.TzFormBudgetImportWizard.ReadFile(file);

				Assert.Equal(new[] { "Konto", "Betrag", "Betrag 2", "Column4" }, new[] { table.Columns[0].ColumnName, table.Columns[1].ColumnName, table.Columns[2].ColumnName, table.Columns[3].ColumnName });
				Assert.Equal(2, table.Rows.Count);
				Assert.Equal("2000", table.Rows[1]["Konto"]);
				Assert.Equal("40", table.Rows[1]["Betrag 2"]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void AFileWithoutDataRowsGivesNoSheet()
		{
			string file = Path.GetTempFileName() + ".csv";
			File.WriteAllText(file, "Konto,Betrag\n", Encoding.UTF8);
			try
			{
				Assert.Null(PelvaTor.TzFormBudgetImportWizard.ReadFile(file));
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
