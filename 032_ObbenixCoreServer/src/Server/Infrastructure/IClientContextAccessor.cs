using MediatR;

namespace Obbenix.Core.Server.Infrastructure
{


    /// <summary>
    /// Accessor for client data in server-side
    /// Client application should be mapper between context and API
    /// </summary>
    public interface IClientContextAccessor
    {
        int ClientId { get; }
        int FiscalYearId { get; }
    }
}
