using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Der Berichtsbaum einer Berichtsseite des Hauptfensters (015 TzReportNavPane: TzReportTree mit der Gruppe der Seite und
	/// ohne festen Berichtstyp, TzReportType.Undefined) holt die Berichte der Gruppe vom Server (CMD_REPORTS_GET); ein Doppelklick
	/// auf einen Bericht führt zum Druck.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ReportTreeTests
	{
		readonly TzServerFixture fixture;

		public ReportTreeTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in AllNodes(node.Nodes))
					yield return child;
			}
		}

		[Fact]
		public void TheGeneralLedgerReportsPaneShowsTheClientsBalanceSheet()
		{
			string name = "Bilanz " + Guid.NewGuid().ToString("N").Substring(0, 6);
			// ein Mandant mit Kontenplan (die Eigenschaften der Bilanz wählen ihn)
			int clientID;
			using (Connection c = fixture.Connect())
				TzChartOfAccountsTests.OpenNewClient(c, "Berichtsbaum AG", "BB", out clientID);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Assert.Equal(TzCommandError.OK, client.SetGlobalClientByName("Berichtsbaum AG"));
				// ein Bericht des Mandanten (das Installationsskript schreibt keine) mit seinem Namen in den Berichtssprachen
				using (var db = fixture.OpenDatabase())
				{
					Guid report = Guid.NewGuid();
					SqlStandInFixture.Exec(db, "INSERT INTO [Report] ([reportID], [clientFID], [fiscalYearFID], [reportType]) VALUES (@r, @c, -1, @t)", null,
						new SqlParameter("@r", report), new SqlParameter("@c", clientID), new SqlParameter("@t", (int)TzReportType.GL_BALANCE_SHEET));
					foreach (int language in new[] { -1, client.ReportLanguageFID }.Distinct())
						SqlStandInFixture.Exec(db, "INSERT INTO [ReportBody] ([reportFID], [repLanguageFID], [name], [reportBody], [isWithoutFrames], [isShowProperties]) " +
							"VALUES (@r, @l, @n, @b, 0, 0)", null, new SqlParameter("@r", report), new SqlParameter("@l", language),
							new SqlParameter("@n", name), new SqlParameter("@b", Encoding.UTF8.GetBytes("[Project]\nName=" + name)));
				}

				using (TzReportTree tree = new TzReportTree())
				using (Timer closer = new Timer { Interval = 200 })
				{
					tree.Setup(null, TzReportGroup.GeneralLedger, TzReportType.Undefined);
					tree.GetReports();
					TreeNode node = AllNodes(tree.Nodes).FirstOrDefault(n => n.Text == name);
					Assert.NotNull(node);

					// ein Doppelklick auf den Bericht öffnet seine Eigenschaften mit Vorschau (der Test schliesst sie ohne Druck)
					bool shown = false;
					closer.Tick += (s, e) =>
					{
						foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is TzFormReportSettings || f is TzFormException).ToList())
						{
							shown |= form is TzFormReportSettings;
							form.Close();
						}
					};
					closer.Start();
					tree.SelectedNode = node;
					typeof(ZenveRa.TzReportTree).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(MouseEventArgs) }, null)
						.Invoke(tree, new object[] { tree, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
					Assert.True(shown);
				}
				client.Disconnect();
			}
		}
	}
}
