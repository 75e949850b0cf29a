/*
 * Handles SaveTemplateCommand by storing the template for the given account code through the
 * injected use case; the command yields no value.
 */
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Commands.AccountSynchronization.SaveTemplate;
using Obbenix.Core.Messages.Accounting.Synchronization;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    internal class SaveTemplateCommandHandler : IRequestHandler<SaveTemplateCommand>
    {
        private readonly ISaveTemplateUseCase _saveTemplateUseCase;

        public SaveTemplateCommandHandler(ISaveTemplateUseCase saveTemplateUseCase)
        {
            _saveTemplateUseCase = saveTemplateUseCase ?? throw new ArgumentNullException(nameof(saveTemplateUseCase));
        }

        public async Task<Unit> Handle(SaveTemplateCommand request, CancellationToken cancellationToken)
        {
            await _saveTemplateUseCase.Exceute(request.AccountCode, request.Template, cancellationToken);
            // Unit.Value is MediatR's empty result. It is reached only after Exceute completes, so
            // any failure there propagates to the caller instead.
            return Unit.Value;
        }
    }
}
