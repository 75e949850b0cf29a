using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// "Client Wizard" der Mandantenseite des PelvaTor (TzClient.NewClient mit dem Formular TzFormClientProperties) gegen
	/// einen im Test gestarteten TzServer (unter Xvfb): der ausgefüllte neue Mandant steht danach in der Mandantenliste
	/// des Servers und ist der offene Mandant des Clients.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzClientNewClientTests
	{
		readonly TzServerFixture fixture;

		public TzClientNewClientTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void TheFilledInClientIsCreatedListedAndOpened()
		{
			using (TzClient client = new TzClient())
			{
				TzFormClientSelectionTests.LoginTopUser(client, "127.0.0.1:" + fixture.Server.Port);

				// wie der Benutzer: Kürzel, Name und Ort eintippen und OK drücken; jedes andere Fenster (Meldung) wird
				// notiert und geschlossen
				var others = new List<string>();
				bool filled = false;
				using (var timer = new Timer { Interval = 200 })
				{
					timer.Tick += (s, e) =>
					{
						foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
						{
							if (open is TzFormClientProperties form && !filled)
							{
								filled = true;
								TableLayoutPanel layout = form.Controls.OfType<TableLayoutPanel>().Single();
								Dictionary<int, TzTextBox> boxes = layout.Controls.OfType<TzTextBox>().ToDictionary(b => layout.GetRow(b));
								boxes[0].Text = "AS";
								boxes[1].Text = "Assistent AG";
								boxes[4].Text = "Luzern";
								((Button)form.AcceptButton).PerformClick();
							}
							else if (!(open is TzFormClientProperties))
							{
								others.Add(open.Text);
								open.Close();
							}
						}
					};
					timer.Start();
					client.NewClient();
					timer.Stop();
				}
				Assert.True(filled);
				Assert.Empty(others);

				// die Liste des Servers (neu gelesen) führt ihn, und er ist gewählt
				DradaVel.Client created = client.Clients.Cast<DradaVel.Client>().SingleOrDefault(c => c.Name.Trim() == "Assistent AG");
				Assert.NotNull(created);
				Assert.Equal("AS", created.Code.Trim());
				Assert.Equal("Luzern", created.City.Trim());
				Assert.Equal(created.GUID, client.Client.GUID);

				client.Disconnect();
			}
		}
	}
}
