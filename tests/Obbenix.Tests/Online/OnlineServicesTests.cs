using System;
using System.Linq;
using System.Data;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using DradeRia.Types;
using IxtaVik;
using MelroVik.ClientLibrary.Services;
using TelbeNix.Core.Online;
using Xunit;

namespace Obbenix.Tests.Online
{
    public class OnlineServicesTests : IClassFixture<CloudStandIn>
    {
        private readonly CloudStandIn _cloud;

        public OnlineServicesTests(CloudStandIn cloud)
        {
            _cloud = cloud;
        }

        [Fact]
        public async Task CurrencyTableOfAMonthComesFromTheCloud()
        {
            // Lizenzdaten ohne den Konstruktor: TzLicenseInstance.Init bricht noch ab (TzLicenseItemType ohne TzLicenseItem-Attribute)
            var license = (TzLicenseInstance)FormatterServices.GetUninitializedObject(typeof(TzLicenseInstance));
            license.Company = "Muster AG";
            license.InstallCode = "INST-0815";
            license.LicenseCode = "LIC-4711";
            ServiceLocator.InitializeMelroVik("anna", _cloud.Url, _cloud.Url, license);

            var table = await CurrencyTableRetreiver.GetCurrencyTable("CHF", true, new DateTime(2025, 3, 15), CancellationToken.None);

            // März und der Folgemonat, je auf den Monatsersten; XAU-OZ ist kein ISO-Code und fehlt
            var rows = table.Rows.Cast<DataRow>().ToList();
            Assert.Equal(5, rows.Count);
            var jpy = rows.Single(r => (string)r["isoCode"] == "JPY");
            Assert.Equal(0.5921m, (decimal)jpy["rate"]);
            Assert.Equal(100m, (decimal)jpy["unit"]);
            Assert.Equal(new DateTime(2025, 3, 1), (DateTime)jpy["date"]);
            Assert.Equal(new[] { 0.9412m, 0.9390m }, rows.Where(r => (string)r["isoCode"] == "EUR").OrderBy(r => (DateTime)r["date"]).Select(r => (decimal)r["rate"]));
        }

        [Fact]
        public async Task BankIsFoundByItsClearingNumber()
        {
            var banks = await _cloud.CreateBuilder().CreateBankService().GetBankRecords();

            var bank = banks.Single(b => b.Iid == 8390);
            Assert.Equal("Alternative Bank Schweiz AG", bank.BankOrInstitutionName);
            Assert.Equal("ABSOCH22XXX", bank.Bic);
            Assert.Equal("46-110-7", bank.PostalAccount);
        }

        [Fact]
        public async Task ErrorAnswerOfTheCloudIsRaised()
        {
            var ex = await Assert.ThrowsAsync<ApiException>(() => _cloud.CreateBuilder().CreateCurrenciesService().GetDailyRecords("XYZ"));

            Assert.Equal(HttpStatusCode.NotFound, ex.StatusCode);
            Assert.Contains("Currency XYZ not found", ex.Message);
        }

        [Fact]
        public async Task RefusedSignInStopsTheCall()
        {
            var ex = await Assert.ThrowsAsync<ApiException>(() => _cloud.CreateBuilder(licenseId: "").CreateBankService().GetBankRecords());

            Assert.Equal(HttpStatusCode.BadRequest, ex.StatusCode);
        }

        [Fact]
        public async Task HealthCheckSaysWhetherTheCloudAnswers()
        {
            Assert.True(await _cloud.CreateBuilder().CreateHealthCheckService().IsAvailable());
        }
    }
}
