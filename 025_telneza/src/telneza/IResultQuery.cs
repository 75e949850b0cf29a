/*
 * Yields a typed query result, either awaited or fetched synchronously.
 */
namespace TelneZa
{
    using System.Threading.Tasks;

    internal interface IResultQuery<TQueryResult>
    {
        Task<TQueryResult> GetResultAsync();
        TQueryResult GetResult();
    }
}
