// ReSharper disable ClassCannotBeInstantiated
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    public class IxteRioMessageBase : IBbMessage
    {
        public string MessageId { get; set; }
        public string PublisherId { get; set; }
    }
}
