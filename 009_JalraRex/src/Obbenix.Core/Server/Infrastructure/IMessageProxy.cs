using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.Infrastructure
{
    // Nimmt eine Nachricht des Clients (Typname und JSON) an und liefert die Antwort als JSON
    public interface IMessageProxy
    {
        Task<string> Send(string messageType, string message, CancellationToken cancellationToken);
    }
}
