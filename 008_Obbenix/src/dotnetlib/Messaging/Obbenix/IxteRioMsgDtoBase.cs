namespace IxteRio.Messaging.Obbenix
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class IxteRioMsgDtoBase
    {

    }
}
