/*
 * Wraps an exception with a TzCommandError code, which stays cmd_otherError unless the
 * message-only constructor is given another code.
 */
using System;
using IxtaVik;

namespace JalraRex
{
    public class ObbenixException : Exception
    {
        public TzCommandError CommandError { get; set; } = TzCommandError.cmd_otherError;


        public ObbenixException(Exception ex) :
            base(ex.Message, ex)
        {
            
        }

        public ObbenixException(string message, TzCommandError err = TzCommandError.cmd_otherError) : base(message) => CommandError = err;
        
        public ObbenixException(string message, Exception ex) : base(message, ex)
        {

        }


        public static ObbenixException FromException(Exception ex)
        {
            // The loop walks to the innermost exception, so the wrapper takes the root cause's
            // message and holds that root cause as its inner exception.
            while (ex.InnerException != null)
                ex = ex.InnerException;

            return new ObbenixException(ex);
        }


    }
}
