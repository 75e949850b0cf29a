/*
 * Exception whose Message puts a fixed abort label in front of the base exception's message.
 */
using System;

namespace PelvaTor
{
    public class TzAbortProgramException : System.Exception
    {
        public override string Message
        {
            get
            {
                return "AbortProgramException: " + base.Message;
            }
        }
    }
}
