/*
 * Event data with no fields; only its type distinguishes it from other event arguments.
 */
using System;

namespace TelneZa
{
    internal class NetReconnectEventArgs : EventArgs
    {
        public NetReconnectEventArgs()
        {
        }
    }
}
