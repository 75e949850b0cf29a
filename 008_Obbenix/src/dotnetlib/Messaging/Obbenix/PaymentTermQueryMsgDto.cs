using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("A query DTO to retrieve specific payment term objects.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentTermQueryMsgDto : IxteRioMsgDtoBase
    {
    }
}
