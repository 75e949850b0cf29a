using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Client;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelriDor;
using PelvaTor;
using RenvaVex;
using Xunit;

namespace Obbenix.Tests.Admin
{
	/// <summary>
	/// Die Druckaufgabe der Automatisierung (026 RenvaVex.PrintReportSetup), wie die Aufgabenliste sie öffnet
	/// (AutomationControl.EditTask: FormTask.Init, die Maske aus AutomationHelper.GetSetupFromSettings): sie liest die
	/// Berichtssprachen (CMD_REPORT_LANGUAGE_GET_ALL) und die Berichtsaufträge des Mandanten in der Sprache
	/// (CMD_REPORT_COLLECTIONS_GET) vom Server.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PrintReportSetupTests
	{
		readonly TzServerFixture fixture;

		public PrintReportSetupTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		// Ein Berichtsauftrag des Mandanten im Standardsatz (-1) erscheint in der Auswahl, der gespeicherte ist gewählt.
		[Fact]
		public void TaskFormListsTheReportLanguagesAndTheClientsReportJobs()
		{
			string job = "Monatsabschluss " + Guid.NewGuid().ToString("N").Substring(0, 6);
			int collectionID;
			using (var db = fixture.OpenDatabase())
			{
				int clientID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client] WHERE [name] = @n", null,
					new SqlParameter("@n", TzServerFixture.ClientName)));
				SqlStandInFixture.Exec(db, "INSERT INTO [ReportCollection] ([clientFID], [reportLanguageFID], [name], [description]) VALUES (@c, -1, @n, 'Bilanz und ER')", null,
					new SqlParameter("@c", clientID), new SqlParameter("@n", job));
				collectionID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [reportCollectionID] FROM [ReportCollection] WHERE [name] = @n", null,
					new SqlParameter("@n", job)));
			}

			try
			{
				using (TzClient client = ImportIntoClientTests.Login(fixture))
				{
					var settings = new PrintReportSettings { ReportLanguage = -1, ReportCollectionID = collectionID };
					var task = new AutomationTask(settings) { Name = "Druck", ClientName = TzServerFixture.ClientName, UserName = "TopUser" };
					using (var form = new FormTask())
					{
						form.Init(task, client, TzServerFixture.ClientName, "TopUser", new List<DradaVel.Client>(), new List<TzFiscalYearDataRow>(), new List<string>());

						PrintReportSetup setup = Assert.IsType<PrintReportSetup>(Field<object>(form, "_actionSetup"));
						ToolStripComboBox languages = Field<ToolStripComboBox>(setup, "cmb_repLang");
						TzRepLanguageDataRow none = Assert.IsType<TzRepLanguageDataRow>(languages.SelectedItem);
						Assert.Equal(-1, none[TzRepLanguageFilter.RepLanguageID].IntValue);

						TzButtonEdit jobs = Field<TzButtonEdit>(setup, "be_ReporJob");
						TzRow row = Assert.Single(jobs.Items.Cast<TzRow>(), r => (string)r["name"].Value == job);
						Assert.Equal("Bilanz und ER", row["description"].Value);
						Assert.Same(row, jobs.SelectedItem);
						Assert.Equal(collectionID, settings.ReportCollectionID);
					}
					client.Disconnect();
				}
			}
			finally
			{
				using (var db = fixture.OpenDatabase())
					SqlStandInFixture.Exec(db, "DELETE FROM [ReportCollection] WHERE [reportCollectionID] = @id", null, new SqlParameter("@id", collectionID));
			}
		}

		// Ohne Berichtsauftrag und ohne Berichtsablage (der Mandant hat keine DMS-Berichtseinstellungen) lässt die Maske
		// die Aufgabe nicht speichern und nennt beides.
		[Fact]
		public void NewTaskWithoutJobAndStorageCannotBeSaved()
		{
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				var task = new AutomationTask(new PrintReportSettings { ReportLanguage = -1 }) { Name = "Druck", ClientName = TzServerFixture.ClientName, UserName = "TopUser" };
				using (var form = new FormTask())
				{
					form.Init(task, client, TzServerFixture.ClientName, "TopUser", new List<DradaVel.Client>(), new List<TzFiscalYearDataRow>(), new List<string>());
					PrintReportSetup setup = Assert.IsType<PrintReportSetup>(Field<object>(form, "_actionSetup"));

					string message = setup.CanSave(task);
					Assert.Contains("Storage not selected", message);
					Assert.Contains("You must select report job", message);
				}
				client.Disconnect();
			}
		}
	}
}
