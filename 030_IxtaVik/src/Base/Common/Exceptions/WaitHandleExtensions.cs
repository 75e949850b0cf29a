/*
 * Turns a WaitHandle signal into a Task by registering a one-shot thread-pool wait on the handle.
 * The task completes with a result when the handle is signalled, and is cancelled when the timeout
 * expires or the token fires. When the task ends in any state, a continuation unregisters the
 * thread-pool wait. The AsTaskQuery overloads wait on the event's MRE handle and return its Query
 * when it is signalled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace IxtaVik
{
    public static class WaitHandleExtensions
    {
        public static Task<object> AsTask(this WaitHandle handle, TimeSpan timeout = default, CancellationToken cancellationToken = default)
        {
            // default(TimeSpan) is zero, so a zero timeout counts as "not given" and becomes
            // infinite; a zero timeout cannot be requested through this parameter.
            if (timeout == default)
                timeout = Timeout.InfiniteTimeSpan;
            var tcs = new TaskCompletionSource<object>();
            // TrySetCanceled and TrySet* let the token, the timeout and the signal race: whichever
            // completes the task first wins, and the later ones do nothing.
            cancellationToken.Register(() => tcs.TrySetCanceled());
            // executeOnlyOnce is true, so the callback runs at most once, either for the signal or
            // for the timeout; a timeout gives a cancelled task rather than a faulted one.
            var registration = ThreadPool.RegisterWaitForSingleObject(handle,
                 (state, timedOut) =>
                 {
                     var localTcs = (TaskCompletionSource<object>)state;
                     if (timedOut)
                         localTcs.TrySetCanceled();
                     else
                         localTcs.TrySetResult(default);
                 }, tcs, timeout, true);
            // This runs after the task ends in any state and removes the thread-pool wait;
            // Unregister(null) signals no handle when it is done.
            tcs.Task.ContinueWith((_, state) => ((RegisteredWaitHandle)state).Unregister(null),
                registration, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// The callback captures result and hands it back unchanged when the handle is signalled.
        /// </summary>
        public static Task<T> AsTask<T>(this WaitHandle handle, T result = default, TimeSpan timeout = default, CancellationToken cancellationToken = default)
        {
            if (timeout == default)
                timeout = Timeout.InfiniteTimeSpan;
            var tcs = new TaskCompletionSource<T>();
            cancellationToken.Register(() => tcs.TrySetCanceled());
            var registration = ThreadPool.RegisterWaitForSingleObject(handle,
                 (state, timedOut) =>
                 {
                     var localTcs = (TaskCompletionSource<T>)state;
                     if (timedOut)
                         localTcs.TrySetCanceled();
                     else
                         localTcs.TrySetResult(result);
                 }, tcs, timeout, true);
            tcs.Task.ContinueWith((_, state) => ((RegisteredWaitHandle)state).Unregister(null),
                registration, TaskScheduler.Default);
            return tcs.Task;
        }

        public static Task<TzQuery> AsTaskQuery(this QueryManualResetEvent handle, TimeSpan timeout = default, CancellationToken cancellationToken = default)
        {
            if (timeout == default)
                timeout = Timeout.InfiniteTimeSpan;
            var tcs = new TaskCompletionSource<TzQuery>();
            cancellationToken.Register(() => tcs.TrySetCanceled());
            // handle.Query is read inside the callback, so the task returns whatever Query holds
            // at the moment of the signal.
            var registration = ThreadPool.RegisterWaitForSingleObject(handle.MRE,
                 (state, timedOut) =>
                 {
                     var localtcs = (TaskCompletionSource<TzQuery>)state;
                     if (timedOut)
                         localtcs.TrySetCanceled();
                     else
                         localtcs.TrySetResult(handle.Query);
                 }, tcs, timeout, true);

            tcs.Task.ContinueWith((_, state) => ((RegisteredWaitHandle)state).Unregister(null),
                registration, TaskScheduler.Default);
            return tcs.Task;
        }

        /// <summary>
        /// This follows the same flow as the overload above, but it takes no cancellation token, so
        /// only the signal or the timeout can complete the task.
        /// </summary>
        public static Task<TzQuery> AsTaskQuery(this QueryManualResetEvent handle, TimeSpan timeout = default)
        {
            if (timeout == default(TimeSpan))
                timeout = System.Threading.Timeout.InfiniteTimeSpan;
            var taskCompletionSource = new TaskCompletionSource<TzQuery>();
            var registration = System.Threading.ThreadPool.RegisterWaitForSingleObject(handle.MRE, (state, timedOut) =>
            {
                var localTcs = (TaskCompletionSource<TzQuery>)state;
                if (timedOut)
                    localTcs.TrySetCanceled();
                else
                    localTcs.TrySetResult(handle.Query);
            }, taskCompletionSource, timeout, executeOnlyOnce: true);
            taskCompletionSource.Task.ContinueWith((_, state) => ((System.Threading.RegisteredWaitHandle)state).Unregister(null), registration, TaskScheduler.Default);
            return taskCompletionSource.Task;
        }
    }
}
