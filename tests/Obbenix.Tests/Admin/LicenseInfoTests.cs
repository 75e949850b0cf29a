using System.Data;
using System.IO;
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

        // Firmenlizenz speichern, umbenennen und löschen (LicenseManagementControl: SetCompanyLicense, DeleteCompanyLicense):
        // der Lizenzdienst verweigert die Sitzung, der Server antwortet mit seiner Meldung und lässt die Lizenzdatei stehen.
        [Fact]
        public void CompanyLicenseSaveRenameAndDeleteAreRefused()
        {
            string file = TzLicenseManager.GetFileNameByGroup("adm30filiale");
            File.WriteAllText(file, "<license/>");
            try
            {
                using (Connection c = fixture.Connect())
                {
                    using (TzQuery answer = c.Login("TopUser", string.Empty))
                        Assert.Equal(TzCommandError.OK, answer.Result);
                    foreach (var ask in new[] { (TzCommand.SetCompanyLicense, "licenseXML", "<license/>"), (TzCommand.SetCompanyLicense, "newCompanyName", "adm30neu"), (TzCommand.DeleteCompanyLicense, (string)null, (string)null) })
                    {
                        var ds = new DataSet("DS");
                        DataTable t = ds.Tables.Add("LicenseInfo");
                        t.Columns.Add("companyName", typeof(string));
                        DataRow row = t.Rows.Add("adm30filiale");
                        if (ask.Item2 != null)
                            row[t.Columns.Add(ask.Item2, typeof(string))] = ask.Item3;
                        using (TzQuery answer = c.Ask(ask.Item1, ds))
                        {
                            Assert.Equal(TzCommandError.LICENSE_ERROR, answer.Result);
                            Assert.False(answer.DS.Tables.Contains("CompanyLicense"));
                            string caption, message, description;
                            answer.GetErrorMessage(out caption, out message, out description);
                            Assert.False(string.IsNullOrEmpty(message + description));
                        }
                    }
                }
                Assert.Equal("<license/>", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Notfallcode und neue Lizenz, wie 030 TzUtils.LicenseEmergency und LicenseUpdate sie senden, mit dem Lizenzdienst DalsaRa
        // (ObbenixLicenseHost im Prozess, unter Mono über TCP) vor dem Stand-in der Lizenzbibliothek: er verweigert die Sitzung,
        // der Server antwortet mit dem Fehler des Befehls und der Meldung des Stand-ins, ohne Lizenz.
        [Fact]
        public void EmergencyCodeAndLicenseImportAreRefused()
        {
            ushort port = TzTypesSettings.LicensePort;
            TzTypesSettings.LicensePort = TzServerFixture.FreePort();
            DalsaRa.ObbenixLicenseHost.StartHost();
            try
            {
                AskEmergencyCodeAndLicenseImport();
            }
            finally
            {
                DalsaRa.ObbenixLicenseHost.StopHost();
                TzTypesSettings.LicensePort = port;
            }
        }

        void AskEmergencyCodeAndLicenseImport()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                foreach (var ask in new[] { (TzCommand.CMD_LICENSE_EMERGENCY_SET, "emergencyCode", "1234-5678", TzCommandError.ecATLAS_INVALID_EMERGENCY_CODE),
                    (TzCommand.CMD_LICENSE_INFO_SET, "licenseXML", "<license/>", TzCommandError.LICENSE_ERROR) })
                {
                    var ds = new DataSet("DS");
                    DataTable t = ds.Tables.Add("LicenseInfo");
                    t.Columns.Add(ask.Item2, typeof(string));
                    t.Rows.Add(ask.Item3);
                    using (TzQuery answer = c.Ask(ask.Item1, ds))
                    {
                        Assert.Equal(ask.Item4, answer.Result);
                        Assert.False(answer.DS.Tables.Contains("LicenseInfo"));
                        string caption, message, description;
                        answer.GetErrorMessage(out caption, out message, out description);
                        Assert.Contains("openSession: not licensed", message + description);
                    }
                }
            }
        }
    }
}
