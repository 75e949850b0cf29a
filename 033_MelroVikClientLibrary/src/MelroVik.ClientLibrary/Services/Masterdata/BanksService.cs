using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services;
using MelroVik.ClientLibrary.Services.Masterdata.DTO;

namespace MelroVik.ClientLibrary.Services.Masterdata
{
    public interface IBanksService
    {
        Task<List<BankRecord>> GetBankRecords(CancellationToken cancellationToken = default);
    }

    public class BanksService : IBanksService
    {
        private const string METHOD_NAME = "masterdata/bank";
        private readonly IApiClient _restClient;

        public BanksService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task<List<BankRecord>> GetBankRecords(CancellationToken cancellationToken = default)
        {
            return _restClient.Get<List<BankRecord>>(METHOD_NAME, cancellationToken);
        }
    }
}
