/*
 * Used in a using block to make a critical section: the constructor blocks on the shared
 * AutoResetEvent, and Dispose sets it again.
 */
using System;
using System.Threading;

namespace Obbenix.Core.Infrastructure
{
    public class SyncLocker : IDisposable
    {
        public AutoResetEvent EventLocker { get; private set; }

        public SyncLocker(AutoResetEvent eventLocker)
        {
            EventLocker = eventLocker;

            EventLocker.WaitOne();
        }

        public void Dispose()
        {
            EventLocker.Set();
        }
    }
}
