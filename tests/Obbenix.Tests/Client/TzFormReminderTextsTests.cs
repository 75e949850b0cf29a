using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using IxtaVik;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Client
{
	/// <summary>
	/// Mahntexte des Mandanten (015 TzFormReminderTexts): die im Formular bearbeiteten Texte einer Sprache und
	/// Mahnstufe gehen mit CMD_REMINDER_MESSAGE_SAVE an den Server (OnReminder.SaveMessage) und stehen in der Datenbank.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class TzFormReminderTextsTests
	{
		readonly TzServerFixture fixture;

		public TzFormReminderTextsTests(TzServerFixture fixture)
		{
			this.fixture = fixture;
		}

		static object Field(object form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		[Fact]
		public void EditedTextsOfALanguageAndLevelAreSavedOnOK()
		{
			using (TzClient client = ImportIntoClientTests.Login(fixture))
			{
				int clientID = client.Client.ID;
				int languageID, feeID;
				using (var db = fixture.OpenDatabase())
				{
					languageID = Convert.ToInt32(SqlStandInFixture.Exec(db,
						$"INSERT INTO [Language] ([clientFID], [code], [name]) VALUES ({clientID}, 'RT', 'Mahnsprache'); SELECT SCOPE_IDENTITY()"));
					feeID = Convert.ToInt32(SqlStandInFixture.Exec(db,
						$"INSERT INTO [ReminderFee] ([clientFID], [dayorder], [days], [fee]) VALUES ({clientID}, 7, 10, 0); SELECT SCOPE_IDENTITY()"));
				}

				// die Antwort von CMD_REMINDER_MESSAGE_GET: noch kein Text für Sprache und Stufe
				DataSet ds = new DataSet();
				DataTable messages = ds.Tables.Add("ReminderMessage");
				messages.Columns.Add("languageFID", typeof(int));
				messages.Columns.Add("reminderFeeFID", typeof(int));
				messages.Rows.Add(languageID, feeID);
				DataTable titles = ds.Tables.Add("ReminderMessageTitle");
				titles.Columns.Add("languageFID", typeof(int));
				titles.Rows.Add(languageID);

				using (TzFormReminderTexts form = new TzFormReminderTexts(ds, false, null))
				{
					// was der Benutzer in der Tabelle der Texte schreibt
					DataTable edited = (DataTable)((DataGridView)Field(form, "grid_Messages")).DataSource;
					edited.Rows[0]["header"] = "Zahlungserinnerung";
					edited.Rows[0]["body"] = "Wir bitten um Zahlung.";
					form.GetType().GetMethod("btn_OK_Click", BindingFlags.Instance | BindingFlags.NonPublic)
						.Invoke(form, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, form.DialogResult);
				}
				client.Disconnect();

				using (var db = fixture.OpenDatabase())
				{
					Assert.Equal("Zahlungserinnerung", Convert.ToString(SqlStandInFixture.Exec(db,
						$"SELECT [header] FROM [ReminderMessage] WHERE [languageFID] = {languageID} AND [reminderFeeFID] = {feeID}")).Trim());
					Assert.Equal("Wir bitten um Zahlung.", Convert.ToString(SqlStandInFixture.Exec(db,
						$"SELECT [body] FROM [ReminderMessage] WHERE [languageFID] = {languageID} AND [reminderFeeFID] = {feeID}")).Trim());
				}
			}
		}
	}
}
