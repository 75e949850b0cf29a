/*
 * Closes WCF communication objects. Using runs the work, then closes the client, aborting it on
 * failure. Dispose closes or aborts once, guarded by a caller-held flag.
 */
using System;
using System.ServiceModel;

namespace PelvaTor
{
    public static class WcfExtensions
    {
        public static void Using<T>(this T client, Action<T> work) where T : ICommunicationObject
        {
            try
            {
                work(client);
                // Close runs only after the work succeeds; communication and timeout errors from
                // either step are swallowed after Abort, while other exceptions are rethrown.
                client.Close();
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (TimeoutException)
            {
                client.Abort();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }
        }

        public static void Dispose(this ICommunicationObject service, ref bool isDisposed)
        {
            if (isDisposed)
                return;

            try
            {
                // A faulted channel cannot be closed, so it is aborted instead.
                if (service.State == CommunicationState.Faulted)
                {
                    service.Abort();
                }
                else
                {
                    try
                    {
                        service.Close();
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            service.Abort();
                        }
                        catch (Exception aex)
                        {
                            // If Abort also fails, both errors are raised together; otherwise the
                            // Close error is rethrown.
                            throw new AggregateException(ex, aex);
                        }
                        throw;
                    }
                }
            }
            finally
            {
                // Set even when an exception escapes, so a second call returns at once.
                isDisposed = true;
            }
        }
    }
}
