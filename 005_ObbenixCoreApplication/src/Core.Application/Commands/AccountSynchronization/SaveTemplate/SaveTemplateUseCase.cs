/*
 * Saves a Template for an account by passing the code, template and cancellation token straight to
 * the account repository, with no checks or changes of its own. The repository is required at
 * construction, and a null one throws ArgumentNullException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Commands.AccountSynchronization.SaveTemplate
{
    public class SaveTemplateUseCase : ISaveTemplateUseCase
    {
        private readonly IAccountRepository _accountRepository;

        public SaveTemplateUseCase(IAccountRepository accountRepository)
        {
            _accountRepository = accountRepository ?? throw new ArgumentNullException("accountRepository");
        }

        public async Task Exceute(
            string accoutnCode,
            Template template,
            CancellationToken cancellationToken)
        {
            await _accountRepository.SaveTemplate(accoutnCode, template, cancellationToken);
        }
    }
}
