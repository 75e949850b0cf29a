/*
 * Lists the kinds of broadcast a publisher can send; All is the zero value, so an unset field
 * reads as All.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("IxteRio Broadcast Message Types.")]
    public enum BbBroadcastType
    {
        All,
        ObjectCreatedNotification,
        ObjectModifiedNotification,
        ObjectDeletedNotification,
        OtherNotification
    }
}
