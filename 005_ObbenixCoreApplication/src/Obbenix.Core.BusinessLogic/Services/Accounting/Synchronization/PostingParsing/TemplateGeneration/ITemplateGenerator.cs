/*
 * Declares deriving a Template from a DataSet read from a file.
 */
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing.TemplateGeneration
{
    public interface ITemplateGenerator
    {
        Template Generate(System.Data.DataSet ds);
    }
}
