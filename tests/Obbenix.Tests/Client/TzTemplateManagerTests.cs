using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Buchungsvorlage aus einer Sammelbuchung (015 TzTemplateManager.SaveTemplateFromCompoundTransaction, wie die Sammelbuchung
	/// sie beim Erstellen einer Vorlage ruft): der Benutzer gibt im Fenster den Namen, die Vorlage geht mit ihren Eingaben
	/// (TemplateRecord) an den Server (CMD_TEMPLATE_SAVE), und die Liste der Vorlagen (TzFormTemplate) schliesst er wieder.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzTemplateManagerTests
	{
		readonly TzServerFixture fixture;

		public TzTemplateManagerTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ATemplateOfACompoundTransactionEntersTheAmountAndTheForeignAmountInTheirFields()
		{
			string name = "SB" + Guid.NewGuid().ToString("N").Substring(0, 6);
			// ein eigener Mandant: andere Tests ändern die Geschäftsjahre des gemeinsamen
			TzSimpleTransactionEditorTests editorTests = new TzSimpleTransactionEditorTests(fixture);
			Guid clientGuid = editorTests.NewClientWithTwoAccounts("Vorlage Sammelbuchung AG", "VS1");
			int messages = 0;
			using (TzClient client = new TzClient())
			using (TzTransactionForm form = new TzTransactionForm())
			using (Timer timer = new Timer { Interval = 100 })
			{
				// eine Buchungszeile in Fremdwährung: 100 in Fremdwährung, 60 in der Leitwährung
				TzDataRow posting = new TzDataRow(TzTable.Posting);
				posting[TzPostingFrnFilter.AccountCode].Value = "1020";
				posting[TzPostingFilter.ValueLc].Value = 60m;
				posting[TzPostingFilter.ValueFc].Value = 100m;

				timer.Tick += (s, e) =>
				{
					foreach (TzFormException dialog in Application.OpenForms.OfType<TzFormException>().ToList())
					{
						messages++;
						dialog.Close();
					}
					foreach (TzFormTemplateName dialog in Application.OpenForms.OfType<TzFormTemplateName>().ToList())
					{
						dialog.TemplateName = name;
						dialog.DialogResult = DialogResult.OK;
					}
					foreach (TzFormTemplate dialog in Application.OpenForms.OfType<TzFormTemplate>().ToList())
						dialog.DialogResult = DialogResult.Cancel;
				};
				editorTests.Login(client, clientGuid);
				timer.Start();
				Assert.True(form.GetTransaction(TzTransactionEditorType.CompoundTransaction, TzTransactionType.Compound, Guid.Empty));
				form.TemplateManager.SaveTemplateFromCompoundTransaction(new DateTime(2026, 5, 1), string.Empty, new TzArrayList { posting });
				timer.Stop();
				Assert.Equal(0, messages);

				// die Vorlage beim Server: Betrag (Feld 7) und Fremdwährungsbetrag (Feld 8) der Sammelbuchung
				Guid templateID;
				using (TzQuery query = new TzQuery(client, TzCommand.CMD_TEMPLATE_GET_LIST))
				{
					query.DS.Tables.Add("Template").Columns.Add("transactionTypeFID", typeof(int));
					query.DS.Tables["Template"].Rows.Add((int)TzTransactionEditorType.CompoundTransaction);
					using (TzQuery answer = client.ProcessQuery(query))
					{
						Assert.Equal(TzCommandError.OK, answer.Result);
						templateID = (Guid)answer.DS.Tables["Template"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == name)["templateID"];
					}
				}
				using (TzQuery query = new TzQuery(client, TzCommand.CMD_TEMPLATE_GET))
				{
					query.DS.Tables.Add("Template").Columns.Add("templateID", typeof(Guid));
					query.DS.Tables["Template"].Rows.Add(templateID);
					using (TzQuery answer = client.ProcessQuery(query))
					{
						Assert.Equal(TzCommandError.OK, answer.Result);
						DataRow[] records = answer.DS.Tables["TemplateRecord"].Rows.Cast<DataRow>().ToArray();
						Assert.Equal("60", ((string)records.Single(r => Convert.ToInt32(r["controlID"]) == 7)["controlValue"]).Trim());
						Assert.Equal("100", ((string)records.Single(r => Convert.ToInt32(r["controlID"]) == 8)["controlValue"]).Trim());
					}
				}
				form.CloseForm(true);
				client.Disconnect();
			}
		}
	}
}
