using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Eigene Einstellungen einer Anwendung je Benutzer (CMD_USER_SAVE/GET/DELETE_CUSTOM_SETTINGS und _LIST, wie 024
	/// TzClientManager.SaveUserCustomSettings und die anderen sie mit der Zeile UserAccount schicken; 009 Code/SttLib/TzNetClient.cs).
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class UserCustomSettingsTests
	{
		readonly TzServerFixture fixture;
		public UserCustomSettingsTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataSet Row(string applicationID, string settings = null)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("UserAccount");
			dt.Columns.Add("login", typeof(string));
			if (applicationID != null)
				dt.Columns.Add("applicationID", typeof(string));
			if (settings != null)
				dt.Columns.Add("settings", typeof(string));
			DataRow row = dt.Rows.Add("TopUser");
			if (applicationID != null)
				row["applicationID"] = applicationID;
			if (settings != null)
				row["settings"] = settings;
			return ds;
		}

		[Fact]
		public void SettingsOfAnApplicationAreSavedListedReadAndDeleted()
		{
			using (Connection c = fixture.Connect())
			{
				using (TzQuery answer = c.Login("TopUser", string.Empty))
					Assert.Equal(TzCommandError.OK, answer.Result);
				using (TzQuery answer = c.Ask(TzCommand.CMD_USERSETT_SAVE, Row("Excel", "<Spalten>3</Spalten>")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_USERSETT_LIST, Row(null)))
					Assert.Contains("Excel", answer.DS.Tables["UserAccount"].Rows.Cast<DataRow>().Select(r => r["applicationID"].ToString()));
				using (TzQuery answer = c.Ask(TzCommand.CMD_USERSETT_LOAD, Row("Excel")))
					Assert.Equal("<Spalten>3</Spalten>", answer.DS.Tables["UserAccount"].Rows[0]["settings"].ToString());
				using (TzQuery answer = c.Ask(TzCommand.CMD_USERSETT_DELETE, Row("Excel")))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				using (TzQuery answer = c.Ask(TzCommand.CMD_USERSETT_LIST, Row(null)))
					Assert.DoesNotContain("Excel", answer.DS.Tables["UserAccount"].Rows.Cast<DataRow>().Select(r => r["applicationID"].ToString()));
			}
		}
	}
}
