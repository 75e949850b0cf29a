/*
 * A MediatR pipeline step. It logs the request type name before passing the request on, and the
 * response type name after the handler returns. The response itself is returned unchanged.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public class LoggerPipelineBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
    {
        private readonly ILogger<LoggerPipelineBehavior<TRequest, TResponse>> _logger;
        private readonly IObjectSerializer _serializer;

        public LoggerPipelineBehavior(
            ILogger<LoggerPipelineBehavior<TRequest, TResponse>> logger,
            IObjectSerializer serializer
            )
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken, RequestHandlerDelegate<TResponse> next)
        {
            // A logging failure is caught and logged as an error so it cannot stop the request. A
            // null request makes GetType throw here, and that ends in the catch.
            try
            {
                _logger.LogInformation("Request: Type={0}", request.GetType().Name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
            }
           
            // Exceptions from later behaviors or the handler are not caught here, so a failed
            // request logs no response line.
            var response = await next();

            try
            {
                _logger.LogInformation("Response: Type={0}", response?.GetType().Name);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.Message);
            }
            return response;
        }
    }
}
