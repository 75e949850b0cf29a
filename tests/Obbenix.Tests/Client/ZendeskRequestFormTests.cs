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
	}
}
