using System;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Vorlagenleiste des Importassistenten (015 TzTemplateBar) über den Importvorlagen des Servers
	/// (TzClient.ImportTemplates, CMD_TEMPLATE_SETTINGS_GET): eine Vorlage wählen, ändern und über TemplateSaved speichern
	/// (CMD_TEMPLATE_SETTINGS_SAVE, wie TzClient.EditTemplateSettings sie schickt), danach neu gelesen wieder wählen.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzTemplateBarTests
	{
		readonly TzServerFixture fixture;

		public TzTemplateBarTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		// die Leiste wie der Importassistent: Standardvorlage und die Importvorlagen des Clients
		static TzTemplateBar Bar(TzClient client)
		{
			TzTemplateBar bar = new TzTemplateBar();
			bar.InitTemplates(typeof(TzImportSettings), new TzImportSettings().Save(), client.ImportTemplates);
			bar.FillTemplates();
			bar.TemplateSaved += t =>
			{
				using (TzQuery answer = ImportTemplateTests.Save(client, t, TzTemplateSettingsType.Import))
					return answer.Result == TzCommandError.OK;
			};
			return bar;
		}

		static TzImportSettings Saved(TzClient client, string name)
		{
			TzImportSettings template = new TzImportSettings();
			template.GUID = Guid.NewGuid();
			template.Name = name;
			template.ImportKind = TzImportKind.CUSTOM;
			template.ImportSource = TzImportSource.TAF;
			using (TzQuery answer = ImportTemplateTests.Save(client, template, TzTemplateSettingsType.Import))
				Assert.Equal(TzCommandError.OK, answer.Result);
			return template;
		}

		[Fact]
		public void AChangedTemplateIsSavedFromTheBarAndPickedAgainAfterReloading()
		{
			string name = "Leiste " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings template = Saved(client, name);
				client.LoadImportExportSettings();

				using (TzTemplateBar bar = Bar(client))
				{
					Assert.True(bar.IsDefaultTemplate);
					bar.CurrTemplate = bar.Templates.Cast<TzTemplateSettings>().Single(t => t.GUID == template.GUID);
					Assert.Equal(template.GUID, bar.Settings.GUID);
					Assert.False(bar.IsModified);

					((TzImportSettings)bar.Settings).ImportSource = TzImportSource.ABACUS_CSV;
					Assert.True(bar.IsModified);
					Assert.True(bar.SaveSelected());
					Assert.False(bar.IsModified);
				}

				client.LoadImportExportSettings();
				using (TzTemplateBar bar = Bar(client))
				{
					bar.CurrTemplate = bar.Templates.Cast<TzTemplateSettings>().Single(t => t.GUID == template.GUID);
					Assert.Equal(name, bar.Settings.Name);
					Assert.Equal(TzImportSource.ABACUS_CSV, ((TzImportSettings)bar.Settings).ImportSource);
				}
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, template.GUID));
				client.Disconnect();
			}
		}

		[Fact]
		public void ARenameTheServerRefusesStaysModifiedWithTheFormerText()
		{
			string first = "Erste " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings one = Saved(client, first);
				TzImportSettings two = Saved(client, "Zweite " + Guid.NewGuid().ToString("N").Substring(0, 6));
				client.LoadImportExportSettings();

				using (TzTemplateBar bar = Bar(client))
				{
					bar.CurrTemplate = bar.Templates.Cast<TzTemplateSettings>().Single(t => t.GUID == two.GUID);
					string before = bar.Settings.body;
					// der Name der ersten Vorlage: der Server weist ihn ab (CLIENT_TEMPLATE_SETTINGS_EXIST_NAME)
					bar.Settings.Name = first;
					Assert.True(bar.IsModified);
					Assert.False(bar.SaveSelected());
					Assert.True(bar.IsModified);
					Assert.Equal(before, bar.Settings.body);
				}
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, one.GUID));
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, two.GUID));
				client.Disconnect();
			}
		}
		[Fact]
		public void ANewTemplateFromTheBarTakesTheChosenTemplatesSettingsAndIsSaved()
		{
			string baseName = "Basis " + Guid.NewGuid().ToString("N").Substring(0, 6);
			string newName = "Neu " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings source = Saved(client, baseName);
				client.LoadImportExportSettings();

				using (TzTemplateBar bar = Bar(client))
				using (Timer timer = new Timer { Interval = 100 })
				{
					bar.CurrTemplate = bar.Templates.Cast<TzTemplateSettings>().Single(t => t.GUID == source.GUID);
					// wie der Benutzer im Fenster "New Template": erst der Name einer vorhandenen Vorlage, dann ein neuer
					bool refused = false;
					Exception failure = null;
					timer.Tick += (s, e) =>
					{
						TzFormNewTemplate form = Application.OpenForms.OfType<TzFormNewTemplate>().FirstOrDefault();
						if (form == null)
							return;
						timer.Stop();
						try
						{
							Control name = form.Controls.Find("tb_Name", true).Single();
							Button ok = (Button)form.AcceptButton;
							name.Text = baseName;
							ok.PerformClick();
							refused = form.DialogResult == DialogResult.None;
							name.Text = newName;
							ok.PerformClick();
						}
						catch (Exception ex)
						{
							failure = ex;
						}
						if (form.DialogResult == DialogResult.None)
							form.DialogResult = DialogResult.Cancel;
					};
					timer.Start();
					Assert.True(bar.NewTemplate());
					Assert.Null(failure);
					Assert.True(refused);

					// die neue Vorlage ist gewählt, hat die Einstellungen der gewählten und ist noch nicht gespeichert
					Assert.Equal(newName, bar.CurrTemplate.Name);
					Assert.Equal(TzImportSource.TAF, ((TzImportSettings)bar.CurrTemplate).ImportSource);
					Assert.True(bar.IsModified);
					Assert.True(bar.SaveSelected());
				}

				client.LoadImportExportSettings();
				TzImportSettings saved = (TzImportSettings)client.ImportTemplates.Single(t => t.Name == newName);
				Assert.NotEqual(source.GUID, saved.GUID);
				Assert.Equal(TzImportSource.TAF, saved.ImportSource);
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, saved.GUID));
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, source.GUID));
				client.Disconnect();
			}
		}
	}
}
