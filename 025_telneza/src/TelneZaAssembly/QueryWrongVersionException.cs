/*
 * Exception that keeps the offending version number and puts it into Message, so version 3 reads
 * "Unknown query version: '3'".
 */
using System;

namespace TelneZa
{
    public class QueryWrongVersionException : Exception
    {
        private int version;

        public QueryWrongVersionException(int version)
        {
            this.version = version;
        }
        public override string Message
        {
            get
            {
                return string.Format("Unknown query version: '{0}'", version);
            }
        }
    }
}
