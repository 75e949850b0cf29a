/*
 * Event data pairing a message text with a TzCommandError code; both fields are readonly and fixed
 * at construction.
 */
using System;

namespace TelneZa
{
    internal class NetConnectEventArgs : EventArgs
    {
        public readonly string Message;
        public readonly TzCommandError Error;

        public NetConnectEventArgs(string message, TzCommandError error)
        {
            Message = message;
            Error = error;
        }

    }
}
