/*
 * Turns a WaitHandle into a Task through a thread-pool wait registration. The task completes when
 * the handle is signalled and is cancelled if the timeout expires first. The one-argument overload
 * never times out.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelneZa
{
    internal static class WaitHandleExtensions
    {
        public static Task AsTask(this WaitHandle handle)
        {
            return handle.AsTask(Timeout.InfiniteTimeSpan);
        }

        public static Task AsTask(this WaitHandle handle, TimeSpan timeout)
        {
            var tsc = new TaskCompletionSource<object>(handle);
            var callbackHandle = ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) =>
            {
                var localTcs = (TaskCompletionSource<object>)state;
                if (timedOut) localTcs.TrySetCanceled(); else localTcs.TrySetResult(null);
                return;
            }, tsc, timeout, executeOnlyOnce: true);
            // Unregisters the wait once the task ends either way, so the registration does not
            // outlive its single callback.
            tsc.Task.ContinueWith((_, state) => ((RegisteredWaitHandle)state).Unregister(null), callbackHandle, TaskScheduler.Default);
            return tsc.Task;
        }
    }
}
