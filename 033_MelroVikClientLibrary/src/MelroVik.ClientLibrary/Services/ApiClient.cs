using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Config;
using MelroVik.Client.Services;
using Newtonsoft.Json;
using Polly;

namespace MelroVik.ClientLibrary.Services
{
    /// <summary>
    /// Ruft das API-Gateway per HTTP auf: Bearer-Token, Wiederholung nach Policies, JSON.
    /// </summary>
    public class ApiClient : IApiClient
    {
        private readonly HttpClient _httpClient;
        private readonly Uri _baseUrl;
        private readonly IConfigProvider _configProvider;
        private readonly IAsyncPolicy<HttpResponseMessage> _policy;

        public ApiClient(HttpClient httpClient, Uri baseUrl, IConfigProvider configProvider, RequestConfig requestConfig)
        {
            _httpClient = httpClient;
            _baseUrl = baseUrl;
            _configProvider = configProvider;
            _policy = Policies.GetRetryResetPolicy(requestConfig, configProvider);
        }

        public async Task<T> Get<T>(string path, CancellationToken cancellationToken = default)
        {
            using (var response = await Send(HttpMethod.Get, path, null, cancellationToken))
            {
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
        }

        public async Task<Stream> GetStream(string path, CancellationToken cancellationToken = default)
        {
            var response = await Send(HttpMethod.Get, path, null, cancellationToken);
            return await response.Content.ReadAsStreamAsync();
        }

        public async Task Post<T>(string path, T content, CancellationToken cancellationToken = default)
        {
            using (await Send(HttpMethod.Post, path, JsonConvert.SerializeObject(content), cancellationToken))
            {
            }
        }

        private async Task<HttpResponseMessage> Send(HttpMethod method, string path, string json, CancellationToken cancellationToken)
        {
            var response = await _policy.ExecuteAsync(async token =>
            {
                var request = new HttpRequestMessage(method, _baseUrl.Append(path));
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await _configProvider.GetAccessToken(token));
                if (json != null)
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                return await _httpClient.SendAsync(request, token);
            }, cancellationToken);

            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                response.Dispose();
                throw new ApiException(response.StatusCode, content);
            }
            return response;
        }
    }
}
