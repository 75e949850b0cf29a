using System;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.Masterdata.DTO;

namespace MelroVik.Client.Services.Masterdata
{
    public interface IBankSettingsService
    {
        Task<BankPublicSettings> GetBankPublicSettings(string bankName, CancellationToken cancellationToken = default);
    }

    public class BankSettingsService : IBankSettingsService
    {
        private const string METHOD_NAME = "masterdata/banksettings";
        private readonly IApiClient _restClient;

        public BankSettingsService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task<BankPublicSettings> GetBankPublicSettings(string bankName, CancellationToken cancellationToken = default)
        {
            return _restClient.Get<BankPublicSettings>($"{METHOD_NAME}/{Uri.EscapeDataString(bankName)}/public", cancellationToken);
        }
    }
}
