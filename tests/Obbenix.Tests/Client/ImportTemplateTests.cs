using System;
using System.Data;
using System.IO;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Importvorlagen des Menüs "Import to client": gespeichert wie 015 TzClient.EditTemplateSettings sie schickt
	/// (CMD_TEMPLATE_SETTINGS_SAVE, Tabelle TemplateSettings), gelesen mit TzClient.LoadImportExportSettings (die Liste,
	/// aus der TzClientUI.FillImportExport das Menü baut), gelöscht wie DeleteTemplateSettings (CMD_TEMPLATE_SETTINGS_DELETE).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ImportTemplateTests
	{
		readonly TzServerFixture fixture;

		public ImportTemplateTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>Importvorlage wie TzFormTemplateSettings sie anlegt: Quelle und Tabellen des Imports in den offenen Mandanten</summary>
		static TzImportSettings Template(string name, TzImportSource source)
		{
			TzImportSettings settings = ImportIntoClientTests.Settings();
			settings.GUID = Guid.NewGuid();
			settings.Name = name;
			settings.ImportSource = source;
			return settings;
		}

		internal static TzQuery Save(TzClient client, TzTemplateSettings settings, TzTemplateSettingsType type)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_TEMPLATE_SETTINGS_SAVE))
			{
				DataTable table = query.DS.Tables.Add("TemplateSettings");
				table.Columns.Add("templateSettingsID", typeof(Guid));
				table.Columns.Add("typeFID", typeof(int));
				table.Columns.Add("body", typeof(string));
				table.Rows.Add(settings.GUID, (int)type, settings.Save());
				return client.ProcessQuery(query);
			}
		}

		internal static TzCommandError Delete(TzClient client, Guid guid)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_TEMPLATE_SETTINGS_DELETE))
			{
				DataTable table = query.DS.Tables.Add("TemplateSettings");
				table.Columns.Add("templateSettingsID", typeof(Guid));
				table.Rows.Add(guid);
				using (TzQuery answer = client.ProcessQuery(query))
					return answer.Result;
			}
		}

		[Fact]
		public void ASavedImportTemplateIsInTheMenusListWithItsSourceAndCanBeDeleted()
		{
			string name = "Sesam " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings template = Template(name, TzImportSource.TAF);
				using (TzQuery answer = Save(client, template, TzTemplateSettingsType.Import))
				{
					Assert.Equal(TzCommandError.OK, answer.Result);
					Assert.Equal(template.GUID, (Guid)answer.DS.Tables["TemplateSettings"].Rows.Cast<DataRow>().Single()["templateSettingsID"]);
				}

				client.LoadImportExportSettings();
				TzImportSettings loaded = (TzImportSettings)client.ImportTemplates.Single(t => t.GUID == template.GUID);
				Assert.Equal(name, loaded.Name);
				Assert.Equal(TzImportSource.TAF, loaded.ImportSource);
				Assert.True(loaded.IsClientDependent());
				Assert.Empty(client.ExportTemplates.Where(t => t.GUID == template.GUID));

				// geändert unter derselben Kennung: ersetzt die Vorlage
				template.ImportSource = TzImportSource.ABACUS_CSV;
				using (TzQuery answer = Save(client, template, TzTemplateSettingsType.Import))
					Assert.Equal(TzCommandError.OK, answer.Result);
				client.LoadImportExportSettings();
				Assert.Equal(TzImportSource.ABACUS_CSV, ((TzImportSettings)client.ImportTemplates.Single(t => t.GUID == template.GUID)).ImportSource);

				Assert.Equal(TzCommandError.OK, Delete(client, template.GUID));
				client.LoadImportExportSettings();
				Assert.DoesNotContain(client.ImportTemplates, t => t.GUID == template.GUID);
				client.Disconnect();
			}
		}

		[Fact]
		public void ASecondTemplateWithTheSameNameIsRefused()
		{
			string name = "Abacus " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings first = Template(name, TzImportSource.ABACUS_CSV);
				using (TzQuery answer = Save(client, first, TzTemplateSettingsType.Import))
					Assert.Equal(TzCommandError.OK, answer.Result);
				using (TzQuery answer = Save(client, Template(name, TzImportSource.TAF), TzTemplateSettingsType.Import))
					Assert.Equal(TzCommandError.CLIENT_TEMPLATE_SETTINGS_EXIST_NAME, answer.Result);

				client.LoadImportExportSettings();
				Assert.Single(client.ImportTemplates.Where(t => t.Name == name));
				Assert.Equal(TzCommandError.OK, Delete(client, first.GUID));
				client.Disconnect();
			}
		}

		/// <summary>
		/// Export mit einer Vorlage des Menüs (TzClientUI.exportItem_Click, TzClient.Export): der Assistent der XML-Sicherung
		/// öffnet mit der Vorlage und dem Ordner der Zieldatei; die Vorlage bleibt unverändert.
		/// </summary>
		[Fact]
		public void ExportWithATemplateOpensTheWizardWithTheTemplateAndTheTargetFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "obbenix-export-" + Guid.NewGuid().ToString("N"));
			TzExportSettings template = new TzExportSettings { Name = "Jahresende", DataPath = Path.Combine(folder, "vorlage.xml") };
			string templateName = null, backupPath = null;
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				closer.Tick += delegate
				{
					foreach (TzXMLWizardForm wizard in System.Windows.Forms.Application.OpenForms.OfType<TzXMLWizardForm>().ToList())
					{
						templateName = wizard.Settings.TemplateName;
						backupPath = wizard.Settings.BackupPath;
						wizard.Close();
					}
				};
				closer.Start();
				client.Export(false, template, Path.Combine(folder, "mandant.xml"));
				closer.Stop();
				client.Disconnect();
			}
			Assert.Equal("Jahresende", templateName);
			Assert.Equal(folder, backupPath);
			Assert.Equal(Path.Combine(folder, "vorlage.xml"), template.DataPath);
		}

		/// <summary>
		/// Eine gespeicherte Vorlage im Menü bearbeiten (TzClient.Import mit edit, TzFormTemplateSettings mit OK): gespeichert
		/// wird sie unter ihrer Kennung, der Server ersetzt sie.
		/// </summary>
		[Fact]
		public void EditingASavedTemplateReplacesIt()
		{
			string name = "TAF " + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				TzImportSettings template = Template(name, TzImportSource.TAF);
				using (TzQuery answer = Save(client, template, TzTemplateSettingsType.Import))
					Assert.Equal(TzCommandError.OK, answer.Result);
				using (var driver = new System.Windows.Forms.Timer { Interval = 200 })
				{
					driver.Tick += delegate
					{
						foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
						{
							if (form is TzFormTemplateSettings)
							{
								((System.Windows.Forms.Control)typeof(TzFormTemplateSettings).GetField("tb_Description",
									System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form)).Text = "Buchungen";
								((System.Windows.Forms.Button)form.AcceptButton).PerformClick();
							}
							else
								form.Close();
						}
					};
					driver.Start();
					client.Import(true, false, template);
					driver.Stop();
				}

				client.LoadImportExportSettings();
				TzTemplateSettings saved = client.ImportTemplates.Single(t => t.Name == name);
				Assert.Equal(template.GUID, saved.GUID);
				Assert.Equal("Buchungen", saved.Description);
				Assert.Equal(TzCommandError.OK, Delete(client, template.GUID));
				client.Disconnect();
			}
		}
	}
}
