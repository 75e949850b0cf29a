/*
 * Contract for parsing a named file's raw bytes for an account code, using a Template, into a
 * ParsingResult.
 */
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile
{
    public interface IParseFileQuery
    {
        Task<ParsingResult> Parse(string accountCode, Template template, string fileName, byte[] fileData, System.Threading.CancellationToken cancellationToken);
    }
}
