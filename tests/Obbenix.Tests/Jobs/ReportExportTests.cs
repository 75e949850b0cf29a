using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using combit.Reporting;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Export eines Berichts über TzReportManagerCore (List &amp; Label, hier der Stand-in stubs/ListLabel) aus dem DataSet,
	/// wie es der Server für einen Bericht füllt: Tabelle _Report_Report (Name, Typ, Projekt, Hauptdatenbereich) und die Daten _Report_*.
	/// </summary>
	public class ReportExportTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "obbenix-report-" + Guid.NewGuid().ToString("N"));

		public ReportExportTests() { Directory.CreateDirectory(dir); }
		public void Dispose() { Directory.Delete(dir, true); }

		static DataSet BalanceSheet(string client, decimal bank)
		{
			var ds = new DataSet("DS");
			DataTable report = ds.Tables.Add("_Report_Report");
			report.Columns.Add("name", typeof(string));
			report.Columns.Add("reportType", typeof(int));
			report.Columns.Add("reportBody", typeof(string));
			report.Columns.Add("dataMember", typeof(string));
			report.Columns.Add("isLabel", typeof(bool));
			report.Rows.Add("Bilanz", (int)TzReportType.GL_BALANCE_SHEET, "[Project]\nName=Bilanz", "Account", false);

			DataTable clientTable = ds.Tables.Add("_Report_CurrentClient");
			clientTable.Columns.Add("name", typeof(string));
			clientTable.Rows.Add(client);

			DataTable accounts = ds.Tables.Add("_Report_Account");
			accounts.Columns.Add("code", typeof(string));
			accounts.Columns.Add("name", typeof(string));
			accounts.Columns.Add("balance", typeof(decimal));
			accounts.Rows.Add("1020", "Bank", bank);
			accounts.Rows.Add("2000", "Kreditoren", -400m);

			// Hilfstabelle des Servers, nicht Teil der Berichtsdaten
			ds.Tables.Add("CurrentReportFilter").Columns.Add("filterName", typeof(string));
			return ds;
		}

		[Fact]
		public void ReportDataIsExportedWithoutTheReportDefinition()
		{
			string file = Path.Combine(dir, "bilanz.xml");
			string message;
			using (var manager = new TzReportManagerCore(LlLanguage.Default))
			{
				Assert.True(manager.Export(BalanceSheet("Muster AG", 1250.5m), file, LlExportTarget.Xml, false, out message), message);
				Assert.Equal("Bilanz", manager.Name);
				Assert.Equal(TzReportType.GL_BALANCE_SHEET, manager.ReportType);
				Assert.Equal("_Report_Account", manager.DataMember);
			}

			var read = new DataSet();
			read.ReadXml(file);
			Assert.Equal(new[] { "_Report_Account", "_Report_CurrentClient" }, read.Tables.Cast<DataTable>().Select(t => t.TableName).OrderBy(n => n));
			DataRow bank = read.Tables["_Report_Account"].Rows.Cast<DataRow>().Single(r => (string)r["code"] == "1020");
			Assert.Equal(1250.5m, (decimal)bank["balance"]);

			// CSV: der Hauptdatenbereich zuerst
			file = Path.Combine(dir, "bilanz.csv");
			using (var manager = new TzReportManagerCore(LlLanguage.German))
				Assert.True(manager.Export(BalanceSheet("Muster AG", 1250.5m), file, LlExportTarget.Csv, false, out message), message);
			string[] lines = File.ReadAllLines(file);
			Assert.Equal(new[] { "_Report_Account", "code;name;balance", "1020;Bank;1250.5" }, lines.Take(3));
		}

		/// <summary>Export des Clients (TzReportManagerCoreExt) ohne Handler für die gemerkten Einstellungen: der Benutzer wählt die Datei im Fenster.</summary>
		[Fact]
		public void ExportWithoutStoredSettingsAsksForTheFileAndWritesIt()
		{
			string file = Path.Combine(dir, "bilanz.csv");
			using (var manager = new PelvaTor.TzReportManagerCoreExt())
			using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<TelbeNix.TzFormReportExport>().ToList())
					{
						form.Controls.Find("tb_FileName", true).Single().Text = file;
						((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
					}
				};
				timer.Start();
				manager.Export(BalanceSheet("Muster AG", 1250.5m), null);
				timer.Stop();
			}
			Assert.Contains("1020;Bank;1250.5", File.ReadAllLines(file));
		}

		[Fact]
		public void SeveralReportsGoIntoOneFileEachUnderItsNumber()
		{
			string file = Path.Combine(dir, "beide.xml");
			string message;
			using (var manager = new TzReportManagerCore(LlLanguage.Default))
				Assert.True(manager.Export(new List<DataSet> { BalanceSheet("Muster AG", 100m), BalanceSheet("Beispiel GmbH", 200m) }, file, LlExportTarget.Xml, out message), message);

			var read = new DataSet();
			read.ReadXml(file);
			Assert.Equal(100m, (decimal)read.Tables["1_Report_Account"].Rows[0]["balance"]);
			Assert.Equal(200m, (decimal)read.Tables["2_Report_Account"].Rows[0]["balance"]);
			Assert.Equal("Beispiel GmbH", read.Tables["2_Report_CurrentClient"].Rows[0]["name"]);
		}

		[Fact]
		public void PrintOfACollectionReportsEachReportAndStopsWhenCancelled()
		{
			var reports = new List<DataSet> { BalanceSheet("Muster AG", 100m), BalanceSheet("Beispiel GmbH", 200m) };
			var before = new List<int>();
			var after = new List<int>();
			string preview;
			using (var manager = new TzReportManagerCore(LlLanguage.Default))
			{
				manager.OnBeforePrintProgress += e => before.Add(e.Index);
				manager.OnAfterPrintProgress += e => after.Add(e.Index);
				preview = manager.Print(reports);

				Assert.Equal(new[] { 0, 1 }, before);
				Assert.Equal(new[] { 0, 1 }, after);
				string html = File.ReadAllText(preview);
				Assert.Contains("Muster AG", html);
				Assert.Contains("Beispiel GmbH", html);

				// der Abbruch beim zweiten Bericht gibt keine Vorschau
				before.Clear();
				manager.OnBeforePrintProgress += e => e.Cancel = e.Index == 1;
				Assert.Equal(string.Empty, manager.Print(reports));
				Assert.Equal(new[] { 0, 1 }, before);

				manager.RemoveTemporaryFiles(true);
				Assert.False(File.Exists(preview));
			}
		}

		[Fact]
		public void DataSetWithoutReportOrAnUnservedTargetFailsWithItsMessage()
		{
			string message;
			using (var manager = new TzReportManagerCore(LlLanguage.Default))
			{
				DataSet noReport = BalanceSheet("Muster AG", 1m);
				noReport.Tables.Remove("_Report_Report");
				Assert.False(manager.Export(noReport, Path.Combine(dir, "a.xml"), LlExportTarget.Xml, false, out message));
				Assert.Contains("no report", message);

				Assert.False(manager.Export(BalanceSheet("Muster AG", 1m), Path.Combine(dir, "a.bmp"), LlExportTarget.Bmp, false, out message));
				Assert.Contains("Bmp", message);
				Assert.False(File.Exists(Path.Combine(dir, "a.bmp")));
			}
		}

		/// <summary>
		/// Bericht als HTML ins DocuWare (TzReportManagerCoreExt, TzDWGrabber.GrabHTMLFile): die Bilder des Exports kommen in den
		/// Ordner Resources, ein Bild aus dem Web bleibt verlinkt.
		/// </summary>
		[Fact]
		public void GrabbingAReportKeepsAWebImageAndMovesTheLocalOne()
		{
			File.WriteAllText(Path.Combine(dir, "logo.png"), "png");
			string html = Path.Combine(dir, "bilanz.htm");
			File.WriteAllText(html, "<html><body><img src=\"logo.png\" /><img src=\"https://www.example.com/banner.png\" /></body></html>");

			TzDWGrabber.GrabHTMLFile(null, html, dir, false);

			string grabbed = File.ReadAllText(html);
			Assert.Contains("<img src=\"Resources/logo.png\"", grabbed);
			Assert.Contains("<img src=\"https://www.example.com/banner.png\"", grabbed);
			Assert.True(File.Exists(Path.Combine(dir, "Resources", "logo.png")));
		}
	}
}
