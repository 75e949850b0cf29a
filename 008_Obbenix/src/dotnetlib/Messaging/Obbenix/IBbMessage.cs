/*
 * Contract for message envelopes: each carries its own id and the publisher's id.
 */
namespace IxteRio.Messaging.Obbenix
{
    public interface IBbMessage
    {
        string MessageId { get; set; }
        string PublisherId { get; set; }
    }
}
