using System.Data;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing.TemplateGeneration
{
    public partial class TemplateGenerator
    {
        // Vorlage aus den Spaltenköpfen der gelesenen Datei
        public Template Generate(DataSet ds) => TemplateHelper.CreateDefaultTemplateMapping(ds);
    }
}
