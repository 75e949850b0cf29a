/*
 * Contract for storing a synchronization Template under an account code; SaveTemplateUseCase
 * implements it.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Commands.AccountSynchronization.SaveTemplate
{
    public interface ISaveTemplateUseCase
    {
        Task Exceute(
            string accoutnCode,
            Template template,
            CancellationToken cancellationToken);
    }
}
