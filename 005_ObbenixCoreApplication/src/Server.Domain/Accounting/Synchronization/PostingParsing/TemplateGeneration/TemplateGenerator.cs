namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing.TemplateGeneration
{
    public partial class TemplateGenerator : ITemplateGenerator
    {
    }
}
