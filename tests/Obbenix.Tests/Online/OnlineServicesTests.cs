using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MelroVik.ClientLibrary.Services;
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
        public async Task MonthlyRatesOfAMonthComeFromTheCloud()
        {
            var rates = await _cloud.CreateBuilder().CreateCurrenciesService().GetMonthlyRecords("CHF", date: new DateTime(2025, 3, 15));

            Assert.Equal(new[] { "EUR", "JPY", "USD", "XAU-OZ" }, rates.Select(r => r.FromSymbol).OrderBy(s => s));
            var jpy = rates.Single(r => r.FromSymbol == "JPY");
            Assert.Equal(0.5921m, jpy.Rate);
            Assert.Equal(100, jpy.Units);
            Assert.Equal(new DateTime(2025, 3, 31), jpy.ExchangeDate);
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
