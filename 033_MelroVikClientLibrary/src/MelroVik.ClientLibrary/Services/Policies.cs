/*
 * Builds a Polly retry policy for HTTP calls that retries transient errors, 502 and 504 responses
 * and most thrown exceptions, waiting longer after each attempt and sometimes resetting the config
 * provider.
 */
using Polly;
using Polly.Extensions.Http;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using MelroVik.Client.Config;

namespace MelroVik.ClientLibrary.Services
{
    public static class Policies
    {
        public static IAsyncPolicy<HttpResponseMessage> GetRetryResetPolicy(RequestConfig requestConfig, IConfigProvider configProvider)
        {
            return HttpPolicyExtensions
                .HandleTransientHttpError()
                .Or<Exception>(ex => !(ex is OperationCanceledException))
                .Or<TaskCanceledException>()
                .OrResult(msg => msg.StatusCode == HttpStatusCode.GatewayTimeout || msg.StatusCode == HttpStatusCode.BadGateway)
                    .WaitAndRetryAsync(requestConfig.RetryCount, retryAttempt =>
                    {
                        // Below two retries, reset happens before every retry; otherwise only
                        // before even attempts, e.g. RetryCount 4 resets before attempts 2 and 4.
                        if (requestConfig.RetryCount < 2 || retryAttempt % 2 == 0)
                        {
                            configProvider.ResetConfig();
                        }

                        // Delay is RetryBase to the power of the attempt in seconds, e.g. base 2
                        // gives 2, 4, 8.
                        return TimeSpan.FromSeconds(Math.Pow(requestConfig.RetryBase, retryAttempt));
                    });
        }
    }
}
