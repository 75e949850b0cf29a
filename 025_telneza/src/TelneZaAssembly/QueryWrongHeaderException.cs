/*
 * Exception whose Message is always a fixed wrong-header text, whatever the constructor.
 */
using System;

namespace TelneZa
{
    public class QueryWrongHeaderException : Exception
    {
        public override string Message
        {
            get
            {
                return "Network error: Wrong header";
            }
        }
    }
}
