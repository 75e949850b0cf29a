using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Config;
using MelroVik.Client.Services;
using MelroVik.ClientLibrary.Services;
using Newtonsoft.Json.Linq;

namespace MelroVik.ClientLibrary.AuthorizationProviders
{
    /// <summary>
    /// Holt das Zugriffstoken beim Identity-Server (client credentials) und hält es bis ResetConfig.
    /// </summary>
    public class ConfigProvider : IConfigProvider
    {
        private readonly HttpClient _httpClient;
        private readonly Uri _identityUrl;
        private readonly Settings _settings;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private string _accessToken;

        public ConfigProvider(HttpClient httpClient, Uri identityUrl, Settings settings)
        {
            _httpClient = httpClient;
            _identityUrl = identityUrl;
            _settings = settings;
        }

        public async Task<string> GetAccessToken(CancellationToken cancellationToken)
        {
            await _lock.WaitAsync(cancellationToken);
            try
            {
                if (_accessToken != null)
                    return _accessToken;

                var form = new Dictionary<string, string>
                {
                    ["grant_type"] = "client_credentials",
                    ["client_id"] = _settings.ClientId,
                    ["client_secret"] = _settings.ClientSecret,
                };
                if (!string.IsNullOrEmpty(_settings.Scopes))
                    form["scope"] = _settings.Scopes;

                using (var response = await _httpClient.PostAsync(_identityUrl.Append("connect/token"), new FormUrlEncodedContent(form), cancellationToken))
                {
                    var body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        throw new ApiException(response.StatusCode, body);
                    _accessToken = (string)JObject.Parse(body)["access_token"];
                    return _accessToken;
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        public void ResetConfig()
        {
            _accessToken = null;
        }
    }
}
