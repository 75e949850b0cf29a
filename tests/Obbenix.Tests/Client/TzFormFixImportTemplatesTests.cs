using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelriDor;
using PelvaTor;
using TelbeNix;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// "Fix import templates" des Hauptfensters (015 TzClientUI.mbi_FixImportTemplates_Click): eine Importvorlage ohne
	/// Besitzer (CMD_TEMPLATE_SETTINGS_INVALID_GET) wird in TzFormFixImportTemplates einem Mandanten zugeordnet und mit OK
	/// gespeichert (CMD_TEMPLATE_SETTINGS_INVALID_SAVE): danach ist sie eine Vorlage des Mandanten und nicht mehr besitzerlos.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormFixImportTemplatesTests
	{
		readonly TzServerFixture fixture;

		public TzFormFixImportTemplatesTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static DataTable Invalid(TzClient client)
		{
			using (TzQuery query = new TzQuery(client, TzCommand.GetFixImportTemplates))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				Assert.Equal(TzCommandError.OK, answer.Result);
				return answer.DS.Tables["TemplateSettings"].Copy();
			}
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
		public void AnOwnerlessTemplateLinkedToTheOpenClientBecomesItsTemplate()
		{
			string name = "Ohne Besitzer " + Guid.NewGuid().ToString("N").Substring(0, 6);
			TzImportSettings template = new TzImportSettings();
			template.GUID = Guid.NewGuid();
			template.Name = name;
			template.ImportKind = TzImportKind.CUSTOM;
			template.ImportSource = TzImportSource.TAF;
			// eine Vorlage alter Version: weder Benutzer noch Mandant
			using (SqlConnection db = fixture.OpenDatabase())
			using (var cmd = new SqlCommand("INSERT INTO TemplateSettings (templateSettingsID, userFID, clientFID, typeFID, name, body) VALUES (@g, -1, -1, 0, @n, @b)", db))
			{
				cmd.Parameters.AddWithValue("@g", template.GUID);
				cmd.Parameters.AddWithValue("@n", name);
				cmd.Parameters.AddWithValue("@b", template.Save());
				Assert.Equal(1, cmd.ExecuteNonQuery());
			}

			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				DataTable invalid = Invalid(client);
				Assert.Contains(invalid.Rows.Cast<DataRow>(), r => (Guid)r["templateSettingsID"] == template.GUID);

				Exception failure = null;
				DialogResult result;
				using (TzFormFixImportTemplates form = new TzFormFixImportTemplates())
				{
					form.Fill(invalid);
					// wie der Benutzer: die Vorlage wählen, den offenen Mandanten ankreuzen, andere besitzerlose Vorlagen entfernen, OK
					form.Shown += (s, e) =>
					{
						try
						{
							TzGrid templates = Field<TzGrid>(form, "grid_Templates"), clients = Field<TzGrid>(form, "grid_Clients");
							foreach (TzRow other in templates.Rows.Cast<TzRow>().Where(r => (string)r["name"].Value != name))
							{
								other["toRemove"].Value = true;
								Call(form, "grid_Templates_AfterRowEdited", other, "toRemove");
							}
							templates.SelectedRow = templates.Rows.Cast<TzRow>().Single(r => (string)r["name"].Value == name);
							TzRow open = clients.Rows.Cast<TzRow>().Single(r => ((DradaVel.Client)r.Tag).GUID == client.Client.GUID);
							open["checked"].Value = true;
							Call(form, "grid_Clients_AfterRowEdited", open, "checked");
							Call(form, "btn_OK_Click", form, EventArgs.Empty);
						}
						catch (Exception ex)
						{
							failure = ex;
						}
						if (form.DialogResult == DialogResult.None)
							form.DialogResult = DialogResult.Cancel;
					};
					result = form.ShowDialog();
				}
				Assert.Null(failure);
				Assert.Equal(DialogResult.OK, result);

				// die Antwort hat die Vorlagen des Clients erneuert: eine Kopie für den Mandanten, die besitzerlose ist fort
				TzImportSettings linked = (TzImportSettings)client.ImportTemplates.Single(t => t.Name == name);
				Assert.NotEqual(template.GUID, linked.GUID);
				Assert.Equal(TzServerFixture.ClientName, linked.ImportClient);
				Assert.DoesNotContain(Invalid(client).Rows.Cast<DataRow>(), r => (Guid)r["templateSettingsID"] == template.GUID);
				Assert.Equal(TzCommandError.OK, ImportTemplateTests.Delete(client, linked.GUID));
				client.Disconnect();
			}
		}
	}
}
