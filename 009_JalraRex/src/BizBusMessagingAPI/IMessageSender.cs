using System.Threading.Tasks;

namespace BizBusMessagingAPI.Infastructure
{
    /// <summary>
    /// Sendet eine Antwort (Bestätigung oder Abfrageergebnis) auf den Bus
    /// </summary>
    public interface IMessageSender
    {
        Task SendAsync<TMessage>(TMessage message) where TMessage : class;
    }
}
