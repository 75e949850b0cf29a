/*
 * Carries command error codes as exceptions: a wrapper exception keeps the code, and extension
 * methods throw when a code is nonzero.
 */
using System;

namespace IxtaVik
{
    public class TzCommandErrorException : Exception
    {
        TzCommandError m_error;

        public TzCommandErrorException(TzCommandError err)
        {
            m_error = err;
        }

        public TzCommandError CommandError
        {
            get { return m_error; }
        }
    }

    public static class ErrorExtension
    {
        
        public static void ThrowException(this TzCommandError error)
        {
            // The thrown exception carries only the code's ToString text as its message.
            throw new Exception(error.ToString());
        }

        public static void ThrowExceptionIfError(this TzCommandError error)
        {
            if ((ushort)error != 0)
            {
                error.ThrowException();
            }
        }
    }
}
