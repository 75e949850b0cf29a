/*
 * Turns a wait handle into a Task by registering a one-shot thread-pool wait: a signal completes
 * the task, a timeout cancels it, and a continuation unregisters the wait once the task finishes.
 */
using System;
using System.Threading.Tasks;

namespace IxtaVik
{
    public static class WaitHandleExtensions
    {
        public static Task<T> AsTask<T>(this System.Threading.WaitHandle handle, T result = default(T), TimeSpan timeout = default(TimeSpan))
        {
            // A default (zero) timeout means wait forever, so a zero-length poll cannot be
            // requested.
            if (timeout == default(TimeSpan))
                timeout = System.Threading.Timeout.InfiniteTimeSpan;
            var taskCompletionSource = new TaskCompletionSource<T>();
            var registration = System.Threading.ThreadPool.RegisterWaitForSingleObject(handle, (state, timedOut) =>
            {
                var localTcs = (TaskCompletionSource<T>)state;
                if (timedOut)
                    localTcs.TrySetCanceled();
                else
                    localTcs.TrySetResult(result);
            }, taskCompletionSource, timeout, executeOnlyOnce: true);
            // The registration travels as continuation state and is unregistered after the task
            // ends, whether it completed or was cancelled, releasing the pool wait.
            taskCompletionSource.Task.ContinueWith((_, state) => ((System.Threading.RegisteredWaitHandle)state).Unregister(null), registration, TaskScheduler.Default);
            return taskCompletionSource.Task;
        }

        public static Task<TzQuery> AsTaskQuery(this QueryManualResetEvent handle, TimeSpan timeout = default)
        {
            if (timeout == default(TimeSpan))
                timeout = System.Threading.Timeout.InfiniteTimeSpan;
            var taskCompletionSource = new TaskCompletionSource<TzQuery>();
            // The result is handle.Query read when the event fires, not when the task is created.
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
