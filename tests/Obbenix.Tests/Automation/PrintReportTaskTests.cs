using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using combit.Reporting;
using IxtaVik;
using JalraRex;
using JalraRex.Utils;
using Obbenix.Tests.Server;
using RenvaVex;
using TelbeNix;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Automation
{
	/// <summary>
	/// Druckaufgabe der Automatisierung (PrintReportSettings, wie 026 PrintReportSetup sie speichert; 009 PrintReportAction): die
	/// Berichte der Sammlung mit ihren Daten (CMD_REPORT_GET), als Datei über den List &amp; Label-Stand-in, abgelegt in der
	/// Berichtsablage des Mandanten (CMD_FILE_MANAGER_SAVE_REPORT_FILE, OnTransactionFileManager.LinkReportDocument), im
	/// lokalen Archiv des Servers.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PrintReportTaskTests
	{
		readonly TzServerFixture fixture;
		public PrintReportTaskTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void TheBalanceSheetOfTheCollectionLandsInTheReportStorage()
		{
			string archive = Path.Combine(Path.GetTempPath(), "obbenix-print-task-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(archive);
			string oldArchive = TzServer.Settings.Current.ArchivePath;
			TzServer.Settings.Current.ArchivePath = archive;
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Druckaufgabe AG", "DRA", new DateTime(2025, 1, 1)));
				BalanceSheetColumnCopyTests.MasterChart(c);

				// die Berichtsablage des lokalen Archivs als DMS des Mandanten
				var profile = new ObbenixDMSSettings();
				profile.GeneralSettings = profile.CreateGeneralSettings();
				IDMSReportFileSettings storage = profile.CreateReportSettings();
				storage.ProfileID = profile.GeneralSettings.ID;
				profile.ReportSettings.Add(storage);
				var manager = new DMSManager();
				manager.Activate(DMSType.Local, profile);
				string config = "<ObbenixConfig><PelvaTor.TzClientConfig><Version value=\"1\" /><DMSManagerSettings value=\""
					+ System.Security.SecurityElement.Escape(manager.GetDMSManagerSettings()) + "\" /></PelvaTor.TzClientConfig></ObbenixConfig>";

				Open(c);
				Guid report = Jobs.VatReportTests.Report(c, cl, TzReportType.GL_BALANCE_SHEET, "Bilanz");
				int collection = Insert(c, $"INSERT INTO [ReportCollection] ([clientFID], [reportLanguageFID], [name]) VALUES ({cl}, {c.RepLanguageID}, 'Abschluss')");
				Scalar(c, $"INSERT INTO [ReportCollectionItem] ([reportCollectionFID], [reportFID], [reportFilterFID], [reportOrder]) VALUES ({collection}, @r, -1, 1)",
					new SqlParameter("@r", report));
				Scalar(c, $"UPDATE [Client] SET [dmsProvider] = {(int)DMSType.Local} WHERE [clientID] = {cl}; " +
					$"UPDATE [IsDefault] SET [clientConfig] = @config WHERE [clientFID] = {cl}", new SqlParameter("@config", ConfigHelper.ZipDefaultConfigString(config)));
				Done(c);

				var task = new AutomationTask(new PrintReportSettings
				{
					ReportCollectionID = collection,
					ReportLanguage = c.RepLanguageID,
					ReportName = "Abschluss",
					FileType = (ListLabelExportTarget)LlExportTarget.Xml,
					StorageID = storage.ID,
					StorageName = "Berichte",
				}) { Name = "Abschluss drucken", Clients = { "Druckaufgabe AG" } };
				Assert.True(fixture.Server.Automation.Manager.ExecuteTask(task, CancellationToken.None).GetAwaiter().GetResult(), task.LastError);

				// das lokale Archiv legt die Datei gezippt in den Berichtsordner des Mandanten
				string zip = Assert.Single(Directory.GetFiles(Path.Combine(archive, "Druckaufgabe AG"), "Abschluss.zip", SearchOption.AllDirectories));
				Assert.Equal("Reports", Path.GetFileName(Path.GetDirectoryName(zip)));
				string unzipped = Path.Combine(archive, "entpackt");
				TzUtils.UnZipAll(zip, unzipped);
				var data = new DataSet();
				data.ReadXml(Assert.Single(Directory.GetFiles(unzipped, "Abschluss.xml", SearchOption.AllDirectories)));
				Assert.Contains(data.Tables.Cast<DataTable>(), t => t.TableName.StartsWith("_Report_"));

				// ohne Ablage keine Aufgabe
				var withoutStorage = new AutomationTask(new PrintReportSettings { ReportCollectionID = collection, ReportName = "x" }) { Name = "ohne Ablage", Clients = { "Druckaufgabe AG" } };
				Assert.False(fixture.Server.Automation.Manager.ExecuteTask(withoutStorage, CancellationToken.None).GetAwaiter().GetResult());
			}
			finally
			{
				c.Close();
				TzServer.Settings.Current.ArchivePath = oldArchive;
				try { Directory.Delete(archive, true); } catch { }
			}
		}

		[Fact]
		public void AFileOfTheCollectionIsPrintedAsADocumentTemplate()
		{
			string archive = Path.Combine(Path.GetTempPath(), "obbenix-print-file-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(archive);
			string oldArchive = TzServer.Settings.Current.ArchivePath;
			TzServer.Settings.Current.ArchivePath = archive;
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Dateidruck AG", "DDR", new DateTime(2025, 1, 1)));
				var profile = new ObbenixDMSSettings();
				profile.GeneralSettings = profile.CreateGeneralSettings();
				IDMSReportFileSettings storage = profile.CreateReportSettings();
				storage.ProfileID = profile.GeneralSettings.ID;
				profile.ReportSettings.Add(storage);
				var manager = new DMSManager();
				manager.Activate(DMSType.Local, profile);
				string config = "<ObbenixConfig><PelvaTor.TzClientConfig><Version value=\"1\" /><DMSManagerSettings value=\""
					+ System.Security.SecurityElement.Escape(manager.GetDMSManagerSettings()) + "\" /></PelvaTor.TzClientConfig></ObbenixConfig>";

				// ein Eintrag der Sammlung, der auf eine Datei statt auf einen Bericht zeigt
				string document = Path.Combine(archive, "Beilage.txt");
				File.WriteAllText(document, "Beilage");
				Open(c);
				int collection = Insert(c, $"INSERT INTO [ReportCollection] ([clientFID], [reportLanguageFID], [name]) VALUES ({cl}, {c.RepLanguageID}, 'Beilagen')");
				Scalar(c, $"INSERT INTO [ReportCollectionItem] ([reportCollectionFID], [reportFID], [reportFilterFID], [reportOrder], [filePath]) VALUES ({collection}, @r, -1, 1, @f)",
					new SqlParameter("@r", Guid.Empty), new SqlParameter("@f", document));
				Scalar(c, $"UPDATE [Client] SET [dmsProvider] = {(int)DMSType.Local} WHERE [clientID] = {cl}; " +
					$"UPDATE [IsDefault] SET [clientConfig] = @config WHERE [clientFID] = {cl}", new SqlParameter("@config", ConfigHelper.ZipDefaultConfigString(config)));
				Done(c);

				var task = new AutomationTask(new PrintReportSettings
				{
					ReportCollectionID = collection,
					ReportLanguage = c.RepLanguageID,
					ReportName = "Beilagen",
					FileType = (ListLabelExportTarget)LlExportTarget.Xml,
					StorageID = storage.ID,
					StorageName = "Berichte",
				}) { Name = "Beilagen drucken", Clients = { "Dateidruck AG" } };
				Assert.True(fixture.Server.Automation.Manager.ExecuteTask(task, CancellationToken.None).GetAwaiter().GetResult(), task.LastError);
				Assert.Single(Directory.GetFiles(Path.Combine(archive, "Dateidruck AG"), "Beilagen.zip", SearchOption.AllDirectories));
			}
			finally
			{
				c.Close();
				TzServer.Settings.Current.ArchivePath = oldArchive;
				try { Directory.Delete(archive, true); } catch { }
			}
		}

		/// <summary>Die Ablage nimmt nur einen Bericht aus dem Temp-Ordner des Servers; eine Datei anderswo bleibt, wo sie ist</summary>
		[Fact]
		public void AFileOutsideTheTempFolderIsNotTakenIntoTheReportStorage()
		{
			string folder = Path.Combine(Path.GetTempPath(), "obbenix-report-file-" + Guid.NewGuid().ToString("N"));
			string file = Path.Combine(Directory.CreateDirectory(folder).FullName, "Bilanz.xml");
			File.WriteAllText(file, "<Bilanz />");
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				int cl = NewCurrentClient(c, TzBooksTests.NewClientQuery("Berichtsdatei AG", "BDA", new DateTime(2025, 1, 1)));
				Open(c);
				Scalar(c, $"UPDATE [Client] SET [dmsProvider] = {(int)DMSType.Local} WHERE [clientID] = {cl}");
				Done(c);

				var ds = new DataSet("DS");
				DataTable report = ds.Tables.Add("Report");
				report.Columns.Add("fileName", typeof(string));
				report.Columns.Add("fileType", typeof(string));
				report.Columns.Add("filePath", typeof(string));
				report.Columns.Add("storageID", typeof(Guid));
				report.Columns.Add("reportCollectionID", typeof(int));
				report.Rows.Add("Bilanz", ".xml", file, Guid.NewGuid(), -1);
				using (TzQuery answer = Ask(c, TzCommand.SendReportsFile, ds))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
				Assert.True(File.Exists(file));
			}
			finally
			{
				c.Close();
				try { Directory.Delete(folder, true); } catch { }
			}
		}
	}
}
