using System;
using System.Data;
using System.Linq;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Extras ▸ Excel Online-Tool (015 TzClientUI.mbi_ExcelTemplates_Click, SqlOperMisc = CMD_REPORT_LANGUAGE_CURRENT_GET):
	/// die aktuelle Berichtssprache des Benutzers als Tabelle RepLanguage.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class ExcelTemplateLanguageTests
	{
		readonly TzServerFixture fixture;
		public ExcelTemplateLanguageTests(TzServerFixture fixture) { this.fixture = fixture; }

		[Fact]
		public void ExcelTemplatesGetTheCurrentReportLanguage()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				NewCurrentClient(c, TzBooksTests.NewClientQuery("Excel-Vorlagen AG", "XV", new DateTime(2026, 1, 1)));
				Open(c);
				c.RepLanguageID = Insert(c, "INSERT INTO [RepLanguage] ([code], [name], [isSystem]) VALUES ('XV', 'Vorlagensprache', 0)");
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.SqlOperMisc))
				{
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
					Assert.Equal("Vorlagensprache", ((string)Assert.Single(answer.DS.Tables["RepLanguage"].Rows.Cast<DataRow>())["name"]).Trim());
				}
			}
			finally
			{
				c.Close();
			}
		}
	}
}
