using System;

namespace BizBusMessagingAPI
{
    /// <summary>
    /// Kennungen dieses Teilnehmers am BizBus
    /// </summary>
    public static class BbMessageApiConstants
    {
        /// <summary>
        /// Absenderkennung dieses Prozesses (PublisherId der eigenen Nachrichten); eigene Broadcasts werden daran erkannt
        /// </summary>
        public static readonly string MyPubSubId = "Obbenix-" + Guid.NewGuid().ToString("N");
    }
}
