using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelteVo;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Zendesk-Support (015 SelteVo, unter Xvfb): eine Anfrage wird mit TzForm_ZendeskRequest angelegt und erscheint in
	/// TzForm_ZendeskRequestList; die Anfragen liegen im Ordner, den ZendeskSettings.Url nennt (stubs/Zendesk).
	/// </summary>
	public class ZendeskRequestFormTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "zendesk-" + Guid.NewGuid().ToString("N"));
		readonly string oldUrl = ZendeskSettings.Url, oldUser = ZendeskSettings.User;

		public ZendeskRequestFormTests()
		{
			ZendeskSettings.Url = folder;
			ZendeskSettings.User = string.Empty;
		}

		public void Dispose()
		{
			ZendeskSettings.Url = oldUrl;
			ZendeskSettings.User = oldUser;
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>Lässt die Nachrichtenschleife laufen, bis die Bedingung gilt (BackgroundWorker der Formulare).</summary>
		static void PumpUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(done());
		}

		[Fact]
		public void RequestCreatedInTheFormIsListedWithItsDescriptionAndSystemData()
		{
			using var ui = new ThreadUiContext();
			using (var form = new TzForm_ZendeskRequest((ZendeskApi_v2.Models.Requests.Request)null))
			{
				Field<TextBox>(form, "tb_eMail").Text = "anna@example.ch";
				form.Show();
				PumpUntil(() => !Field<ToolStripProgressBar>(form, "progress").Visible);

				Field<TextBox>(form, "tb_Subject").Text = "Saldo falsch";
				Field<TextBox>(form, "tb_Comment").Text = "Konto 1020 zeigt einen falschen Saldo";
				Field<Button>(form, "btn_OK").PerformClick();
				PumpUntil(() => form.DialogResult == DialogResult.OK);
				Assert.Equal(Environment.OSVersion.VersionString, Field<TextBox>(form, "tb_OSVersion").Text);
			}
			Assert.Equal("anna@example.ch/token", ZendeskSettings.User);

			using (var list = new TzForm_ZendeskRequestList())
			{
				list.Show();
				var view = Field<ListView>(list, "lwRequests");
				PumpUntil(() => view.Items.Count > 0 && !Field<ToolStripProgressBar>(list, "progress").Visible);

				ListViewItem item = view.Items.Cast<ListViewItem>().Single();
				Assert.Equal("Saldo falsch", item.Text);
				Assert.Equal("Konto 1020 zeigt einen falschen Saldo", item.SubItems[1].Text);
				Assert.Equal("new", item.SubItems[2].Text);

				var request = (ZendeskApi_v2.Models.Requests.Request)item.Tag;
				Assert.Equal(Environment.OSVersion.VersionString, request.CustomFields.Single(f => f.Id == 22544072).Value);
			}
		}

		/// <summary>Lehnt Zendesk die Anfrage ab (ohne Betreff), meldet das Fenster den Fehler und bleibt offen.</summary>
		[Fact]
		public void RequestRefusedByZendeskIsReportedAndTheFormStaysOpen()
		{
			using var ui = new ThreadUiContext();
			using (var form = new TzForm_ZendeskRequest((ZendeskApi_v2.Models.Requests.Request)null))
			using (var closer = new Timer { Interval = 100 })
			{
				int messages = 0;
				closer.Tick += (s, e) =>
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						messages++;
						box.Close();
					}
				};
				Field<TextBox>(form, "tb_eMail").Text = "anna@example.ch";
				form.Show();
				PumpUntil(() => !Field<ToolStripProgressBar>(form, "progress").Visible);

				Field<TextBox>(form, "tb_Comment").Text = "Konto 1020 zeigt einen falschen Saldo";
				closer.Start();
				Field<Button>(form, "btn_OK").PerformClick();
				PumpUntil(() => form.DialogResult == DialogResult.OK || messages > 0);
				Assert.Equal(DialogResult.None, form.DialogResult);
				Assert.Equal(1, messages);
			}
		}
			[Fact]
		public void CommentAddedInTheEditFormIsShownWithTheFirstOne()
		{
			using var ui = new ThreadUiContext();
			ZendeskSettings.User = "beat@example.ch/token";
			var api = new ZendeskApi_v2.ZendeskApi(ZendeskSettings.Url, ZendeskSettings.User, ZendeskSettings.Password);
			api.Requests.CreateRequest(new ZendeskApi_v2.Models.Requests.Request
			{
				Subject = "Zahlungsauftrag offen",
				Comment = new ZendeskApi_v2.Models.Tickets.Comment { Body = "Der Auftrag steht noch auf offen" }
			});
			var request = api.Requests.GetAllRequests().Requests.Single();

			using (var form = new TzForm_ZendeskRequest(request))
			{
				var comments = Field<ListView>(form, "lw_AllComments");
				form.Show();
				PumpUntil(() => comments.Items.Count == 1);

				// der Kommentar-Dialog ist modal: der Zeitgeber schreibt den Text und bestätigt
				var timer = new Timer { Interval = 100 };
				timer.Tick += (s, e) =>
				{
					foreach (var dialog in Application.OpenForms.OfType<TzForm_ZendeskComment>().ToList())
					{
						Field<TextBox>(dialog, "tb_Body").Text = "Betrifft Mandant Muster AG";
						Field<Button>(dialog, "btn_OK").PerformClick();
					}
				};
				timer.Start();
				Field<Button>(form, "btn_AddComments").PerformClick();
				PumpUntil(() => comments.Items.Count == 2);
				timer.Dispose();

				Assert.Equal(new[] { "Der Auftrag steht noch auf offen", "Betrifft Mandant Muster AG" }, comments.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
			}
		}
	}
}
