using System;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using DalsaRa;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik.Licensing
{
    public class EncryptedLicenseDataTests
    {
        class LicenseData : ILicenseData
        {
            public Guid Id { get; set; } = Guid.NewGuid();
            public byte[] Data { get; set; }
            public DateTime ModifyDate { get; set; }
        }

        class Service : ILicenseDataService, ILicenseDataFactory
        {
            public LicenseData Stored;
            public int Saves;
            public ILicenseData GetLicenseData() { return Stored; }
            public void SaveLicenseData(ILicenseData licenseData) { Stored = (LicenseData)licenseData; Saves++; }
            public ILicenseDataFactory GetLicenseDataFactory() { return this; }
            public ILicenseData CreateLicenseData() { return new LicenseData(); }
        }

        static LicenseData WithOneActivation(Guid id)
        {
            DataSet ds = EncryptedLicenseDataManager.CreateEmptyLicenseData();
            ds.Tables[EncryptedLicenseDataManager.licenseTableName].Rows.Add("LIC-1", "P-1", (int)TzLicenseItemType.Client, 2);
            return new LicenseData { Id = id, Data = Encoding.UTF8.GetBytes(TzSecuredConfig.SaveEncrypted(ds, id.ToString())) };
        }

        [Fact]
        public void CheckData_WritesEncryptedData_AndReadsItBack()
        {
            Service service = new Service();

            Assert.Equal(TzCommandError.OK, EncryptedLicenseDataManager.CheckData(service, true));
            Assert.Equal(1, service.Saves);
            Assert.DoesNotContain(EncryptedLicenseDataManager.licenseTableName, Encoding.UTF8.GetString(service.Stored.Data));

            // gültige Daten werden gelesen und bleiben unverändert
            service.Stored = WithOneActivation(service.Stored.Id);
            byte[] before = service.Stored.Data;
            Assert.Equal(TzCommandError.OK, EncryptedLicenseDataManager.CheckData(service, true));
            Assert.Equal(1, service.Saves);
            Assert.Same(before, service.Stored.Data);
        }

        [Fact]
        public void CheckData_TamperedData_IsRefusedAndReset()
        {
            Service service = new Service();
            service.Stored = WithOneActivation(Guid.NewGuid());
            byte[] raw = Convert.FromBase64String(Encoding.UTF8.GetString(service.Stored.Data));
            raw[0] ^= 0x01;
            service.Stored.Data = Encoding.UTF8.GetBytes(Convert.ToBase64String(raw));

            EncryptedLicenseDataManager.CheckData(service, true);

            Assert.Equal(1, service.Saves);
            DataSet ds = TzSecuredConfig.LoadDecrypted(Encoding.UTF8.GetString(service.Stored.Data), service.Stored.Id.ToString());
            Assert.Empty(ds.Tables[EncryptedLicenseDataManager.licenseTableName].Rows);
        }
    }

    public class ServerLicenseInstanceTests
    {
        [Fact]
        public void Init_WithoutLicenseService_StaysInDemo()
        {
            TzServerLicenseInstance instance = new TzServerLicenseInstance("lic-test");

            Assert.NotEqual(0, instance.Init("session"));
            Assert.False(instance.IsActive);
            Assert.Equal(TzLicenseStatus.Demo, instance.Status);
            Assert.NotEmpty(instance.GetLastErrorMsg());
            // die Verbindung zum Lizenzdienst lässt im Thread keine Transaktion liegen (die SQL-Verbindungen des Servers scheiterten daran)
            Assert.Null(System.Transactions.Transaction.Current);
        }
    }

    public class LicenseInstanceTests
    {
        [Fact]
        public void Init_GivesEachItemTypeItsOwnLicenseItem()
        {
            TzLicenseInstance instance = new TzLicenseInstance(string.Empty);

            foreach (TzLicenseItemType type in Enum.GetValues(typeof(TzLicenseItemType)))
            {
                TzLicenseItem item = Assert.IsAssignableFrom<TzLicenseItem>(instance.AllLicenseItems[type]);
                // TzUserClientLicenseItem erbt den Typ Client von TzClientLicenseItem
                Assert.Equal(item is TzUserClientLicenseItem ? TzLicenseItemType.Client : type, item.Type);
            }
        }

        // Demo: die Gruppen ohne Code (Stammdaten, Mandant, Kontenplan, Adressen, Hauptbuch, Diverses) sind frei,
        // Gruppen und Positionen mit Lizenzcode und die Zusatzmodule (leerer Code; API-Benutzer "9010") bleiben gesperrt
        [Theory]
        [InlineData(TzLicenseItemType.Country, true)]
        [InlineData(TzLicenseItemType.FiscalYear, true)]
        [InlineData(TzLicenseItemType.MoneyTransaction, true)]
        [InlineData(TzLicenseItemType.RecurrentTransaction, false)]
        [InlineData(TzLicenseItemType.SalesInvoice, false)]
        [InlineData(TzLicenseItemType.PurchasePaymentRun, false)]
        [InlineData(TzLicenseItemType.TordaVo, false)]
        [InlineData(TzLicenseItemType.APIUsers, false)]
        public void DemoLicense_AllowsFreeGroupsOnly(TzLicenseItemType type, bool licensed)
        {
            Assert.Equal(TzLicenseStatus.Demo, TzLicenseManager.LicenseInstance.Status);
            Assert.Equal(licensed ? TzCommandError.OK : TzCommandError.LICENSE_NO_LICENSE, TzLicenseManager.CheckLicense(null, type));
        }
    }

    public class LicenseServiceTests
    {
        // Lizenzdienst DalsaRa im Prozess (net.pipe läuft unter Mono nicht) über den Stand-in der Lizenzbibliothek
        [Fact]
        public void QueryProperty_WithoutLicense_IsRefused_AndLastExceptionNamesIt()
        {
            LicenseService service = new LicenseService();
            string query = "1", result = string.Empty;

            Assert.NotEqual(0, service.queryProperty(ref query, ref result));
            Assert.Equal(string.Empty, result);

            string message = string.Empty;
            int helpContext = 0;
            Assert.Equal(0, service.getLastException(ref message, ref helpContext));
            Assert.Contains("queryProperty: not licensed", message);
        }
    }

    public class ControlLicenseInfoTests
    {
        class Server : IQueryManager
        {
            public TzCommand SentCmd;
            public string SentCompany;
            public event QueryEventHandler QueryProcessed { add { } remove { } }
            public event QueryEventHandler SystemQueryProcessed { add { } remove { } }
            public void QueryWithCallback(System.ComponentModel.ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null) { throw new NotSupportedException(); }
            public TzCommandError Query(TzQuery sendQuery) { throw new NotSupportedException(); }
            public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null) { throw new NotSupportedException(); }
            public bool Abort(TzCommand cmd, Guid cmdGuid) { return false; }

            public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents = true, NullEventHandler handler = null)
            {
                SentCmd = sendQuery.Cmd;
                SentCompany = (string)sendQuery.DS.Tables["LicenseInfo"].Rows[0]["companyName"];
                TzQuery answer = new TzQuery(sendQuery.Cmd) { Result = TzCommandError.OK };
                DataTable dt = answer.DS.Tables.Add("LicenseInfo");
                dt.Columns.Add("licenseXML", typeof(string));
                dt.Rows.Add("<license><installation><licensekey>K-4711</licensekey></installation>" +
                    "<status><currentinstallationcode>I-1</currentinstallationcode></status></license>");
                return answer;
            }
        }

        [Fact]
        public void ShowLicenseInfo_AsksServerForCompanyLicense_AndShowsIt()
        {
            Server server = new Server();
            using (TzControlLicenseInfo control = new TzControlLicenseInfo { manager = server })
            {
                control.ShowLicenseInfo("ACME");

                Assert.Equal(TzCommand.CMD_LICENSE_INFO_GET, server.SentCmd);
                Assert.Equal("ACME", server.SentCompany);
                Assert.Equal("K-4711", control.Controls.Find("tb_licenseKey", true)[0].Text);
                Assert.Equal("I-1", control.Controls.Find("tb_installationCode", true)[0].Text);
            }
        }
    }
}
