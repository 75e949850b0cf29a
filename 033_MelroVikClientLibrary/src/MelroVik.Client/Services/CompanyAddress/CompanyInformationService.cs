using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.CompanyAddress.DTO;

namespace MelroVik.Client.Services.CompanyAddress
{
    public interface ICompanyInformationService
    {
        Task<List<CompanyDescription>> GetByName(string name, CancellationToken cancellationToken = default);
        Task<CompanySettings> GetByUid(string uid, CancellationToken cancellationToken = default);
    }

    public class CompanyInformationService : ICompanyInformationService
    {
        private const string METHOD_NAME = "companyaddress";
        private readonly IApiClient _restClient;

        public CompanyInformationService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task<List<CompanyDescription>> GetByName(string name, CancellationToken cancellationToken = default)
        {
            return _restClient.Get<List<CompanyDescription>>($"{METHOD_NAME}?name={Uri.EscapeDataString(name)}", cancellationToken);
        }

        public Task<CompanySettings> GetByUid(string uid, CancellationToken cancellationToken = default)
        {
            return _restClient.Get<CompanySettings>($"{METHOD_NAME}/{Uri.EscapeDataString(uid)}", cancellationToken);
        }
    }
}
