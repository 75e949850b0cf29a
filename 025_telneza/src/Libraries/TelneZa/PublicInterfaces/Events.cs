/*
 * Internal handler signatures for connect and reconnect events, with sender and arguments.
 */
namespace TelneZa
{
	internal delegate void NetConnectEventHandler(object sender, NetConnectEventArgs args);

	internal delegate void NetReconnectEventHandler(object sender, NetReconnectEventArgs args);
}
