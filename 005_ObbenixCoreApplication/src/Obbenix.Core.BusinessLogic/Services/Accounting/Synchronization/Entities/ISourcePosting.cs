/*
 * Adds a validity flag and optional base and foreign-currency balances to a posting.
 */
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities
{
    public interface ISourcePosting : IPosting
    {
        bool IsValid { get; set; }
        decimal? Balance { get; set; }
        decimal? FcBalance { get; set; }
    }
}
