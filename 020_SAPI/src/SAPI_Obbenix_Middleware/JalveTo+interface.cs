/*
 * Declares a client password callback and a COM-hidden enum of server connection states numbered 0
 * through 4.
 */
using System.Runtime.InteropServices;

namespace JalveTo
{
    /// <summary>
    /// Because clientPassword is an out parameter, every handler must assign it before returning,
    /// including when it returns false.
    /// </summary>
    public delegate bool ClientPasswordVerifyHandler(string clientName, out string clientPassword);

    /// <summary>
    /// Server connection status
    /// </summary>
    [ComVisible(false)]
    public enum ConnectionStatus
    {
        UNKNOWN = 0, DISCONNECTED = 1, CONNECTED = 2, RECONNECTING = 3, DISCONNECT_REQUIRED = 4
    }
}
