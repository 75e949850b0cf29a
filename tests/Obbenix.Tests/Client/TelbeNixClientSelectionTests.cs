using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Mehrfachauswahl der Mandanten der CLib (026 TelbeNix.TzFormClientSelection, unter Xvfb) mit den Mandanten eines im
	/// Test gestarteten TzServer: OK erst mit einem angekreuzten Mandanten; OK schreibt die Kreuze in die Mandanten
	/// (TzClientFrnFilter.Selected).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TelbeNixClientSelectionTests
	{
		readonly TzServerFixture fixture;

		public TelbeNixClientSelectionTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Call(object form, string name, params object[] args)
		{
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		[Fact]
		public void OkNeedsACheckedClientAndWritesTheChecksIntoTheClients()
		{
			using (PelvaTor.TzClient client = ImportIntoClientTests.Login(fixture))
			{
				Assert.Equal(TzCommandError.OK, client.LoadClients());
				DradaVel.Client open = client.Clients.Single(c => c.Name.Trim() == TzServerFixture.ClientName);
				foreach (DradaVel.Client c in client.Clients)
					c[TzClientFrnFilter.Selected].Value = false;

				bool okWithout = true, okWith = false;
				Exception failure = null;
				DialogResult result;
				using (TelbeNix.TzFormClientSelection form = new TelbeNix.TzFormClientSelection())
				{
					form.FillData(client.Clients);
					form.Shown += (s, e) =>
					{
						try
						{
							Button ok = (Button)form.AcceptButton;
							okWithout = ok.Enabled;
							TzRow row = Field<TzGrid>(form, "gridClientSelect").Rows.Cast<TzRow>().Single(r => r.Tag == open);
							row["selected"].Value = true;
							Call(form, "gridClientSelect_AfterRowEdited", row, "selected");
							okWith = ok.Enabled;
							ok.PerformClick();
						}
						catch (Exception ex)
						{
							failure = ex;
						}
						if (form.DialogResult == DialogResult.None)
							form.DialogResult = DialogResult.Cancel;
					};
					result = form.ShowDialog();
					Assert.Null(failure);
					Assert.Equal(DialogResult.OK, result);
					Assert.Same(open, Assert.Single(form.SelectedClients));
				}
				Assert.False(okWithout);
				Assert.True(okWith);
				Assert.True(open[TzClientFrnFilter.Selected].BooleanValue);
				Assert.All(client.Clients.Where(c => c != open), c => Assert.False(c[TzClientFrnFilter.Selected].BooleanValue));
				client.Disconnect();
			}
		}
	}
}
