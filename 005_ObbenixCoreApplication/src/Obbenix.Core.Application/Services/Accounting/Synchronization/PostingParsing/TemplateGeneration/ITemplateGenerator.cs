/*
 * Declares deriving a Template from the contents of a DataSet.
 */
using System.Data;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing.TemplateGeneration
{
    public interface ITemplateGenerator
    {
        Template Generate(DataSet ds);
    }
}
