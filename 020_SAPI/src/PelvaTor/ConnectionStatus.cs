namespace PelvaTor
{
    /// <summary>
    /// PelvaTor connection status
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ConnectionStatus
    {
        /// <summary>
        /// Unknown status
        /// </summary>
        UNKNOWN = 0,
        /// <summary>
        /// Client is disconnected
        /// </summary>
        DISCONNECTED = 1,
        /// <summary>
        /// Client is connected
        /// </summary>
        CONNECTED = 2,
        /// <summary>
        /// Client is reconnecting...
        /// </summary>
        RECONNECTING = 3,
        /// <summary>
        /// Client should be disconnected by C++ code by calling Disconnect method
        /// </summary>
        DISCONNECT_REQUIRED = 4
    }
}
