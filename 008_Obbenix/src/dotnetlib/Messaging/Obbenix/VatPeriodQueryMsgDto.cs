using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Query request for VAT periods. The accounting software stores multiple VAT periods. This query expects an array of VAT period objects as a result.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatPeriodQueryMsgDto : IxteRioMsgDtoBase
    {
    }
}
