using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing.TemplateGeneration
{
    public partial class TemplateGenerator : ITemplateGenerator
    {
    }
}
