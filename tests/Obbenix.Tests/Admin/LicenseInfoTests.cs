using System.Data;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Die Lizenz des Servers für die Lizenzseiten (CMD_LICENSE_INFO_GET wie TzControlLicenseInfo mit und ohne Firmenlizenz,
    /// CMD_COMPANY_LICENSE_GET wie LicenseManagementControl.RefreshData) hinter dem Lizenz-Stand-in, der jede Sitzung verweigert.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class LicenseInfoTests
    {
        readonly TzServerFixture fixture;

        public LicenseInfoTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        // Der Lizenzdienst verweigert die Sitzung: der Server antwortet mit LICENSE_ERROR und der Meldung des Dienstes,
        // ohne Lizenzdaten.
        [Fact]
        public void LicenseInfoIsRefusedWithTheLicenceServiceMessage()
        {
            var company = new DataSet("DS");
            DataTable t = company.Tables.Add("LicenseInfo");
            t.Columns.Add("companyName", typeof(string));
            t.Rows.Add("Filiale");
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                foreach (var ask in new[] { (TzCommand.CMD_LICENSE_INFO_GET, (DataSet)null), (TzCommand.CMD_LICENSE_INFO_GET, company), (TzCommand.CMD_COMPANY_LICENSE_GET, (DataSet)null) })
                    using (TzQuery answer = c.Ask(ask.Item1, ask.Item2))
                    {
                        Assert.Equal(TzCommandError.LICENSE_ERROR, answer.Result);
                        Assert.False(answer.DS.Tables.Contains("LicenseInfo"));
                        string caption, message, description;
                        answer.GetErrorMessage(out caption, out message, out description);
                        Assert.False(string.IsNullOrEmpty(message + description));
                    }
            }
        }
    }
}
