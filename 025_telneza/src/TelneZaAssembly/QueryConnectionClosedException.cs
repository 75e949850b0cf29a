/*
 * Exception whose Message is always a fixed connection-closed text, whatever the constructor.
 */
using System;

namespace TelneZa
{
    public class QueryConnectionClosedException : Exception
    {
        public override string Message
        {
            get
            {
                return "Obbenix Server closed connection";
            }
        }
    }
}
