/*
 * Guards a scope with an AutoResetEvent: construction blocks until signaled, and disposal signals
 * again.
 */
namespace Obbenix.Core.Data
{
    using System;
    using System.Threading;

    public class SyncLocker : IDisposable
    {
        public AutoResetEvent EventLocker { get; private set; }

        public SyncLocker(AutoResetEvent eventLocker)
        {
            this.EventLocker = eventLocker;
            this.EventLocker.WaitOne();
        }

        public void Dispose()
        {
            // Lets one waiting thread proceed.
            EventLocker.Set();
        }
    }
}
