/*
 * Exception whose Message is always "Cancelled by user", whatever the constructor.
 */
using System;

namespace TelneZa
{
    public class QueryCancelledException : Exception
    {
        public override string Message
        {
            get
            {
                return "Cancelled by user";
            }
        }
    }
}
