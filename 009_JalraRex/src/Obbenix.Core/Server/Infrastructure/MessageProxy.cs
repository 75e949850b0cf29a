/*
 * Bridges string messages to MediatR. The message type name is resolved to a Type, and the text is
 * deserialized into that type. The result is sent through the mediator, and the handler's response
 * is serialized back to a string.
 */
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Infrastructure;

namespace Obbenix.Core.Server.Infrastructure
{
    public class MessageProxy : IMessageProxy
    {
        private readonly IMediator _mediator;
        private readonly IObjectSerializer _serializer;
        private readonly ITypeNameProvider _provider;
        public MessageProxy(IMediator mediator, IObjectSerializer serializer, ITypeNameProvider provider)
        {
            _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        public async Task<string> Send(string messageType, string message, CancellationToken cancellationToken)
        {
            // The resolved type must be a MediatR request with a registered handler. Errors from
            // type resolution, deserialization or dispatch propagate to the caller.
            var request = _serializer.Deserialize(message, _provider.GetType(messageType));

            var response = await _mediator.Send(request, cancellationToken);

            return _serializer.Serialize(response);
        }
    }
}
