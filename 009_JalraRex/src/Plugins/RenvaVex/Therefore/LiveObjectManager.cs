/*
 * Caches disposable objects by string key and disposes each one once it has gone unused for a set
 * interval. LiveObjectManager holds the key-to-LiveObject map and, under its own lock, hands out
 * the wrapped object after calling Live to reset its idle clock. Each LiveObject owns a TimerEx
 * whose callback runs under that object's lock and disposes the wrapped object when enough time
 * has passed since the last Live call.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace RenvaVex
{
    public class LiveObject
    {
        public Boolean IsDisposed { get; private set; }

        public IDisposable DisposableObject { get; protected set; }


        public LiveObject(IDisposable disposable)
        {
            DisposableObject = disposable ?? throw new ArgumentNullException(nameof(disposable));
        }


        private TimerEx _timer;

        private Int32 _lastLive;

        private readonly Object _syncRoot = new Object();
        /// <summary>
        /// Records the current tick as the last use, then starts the timer on the first call or
        /// restarts its intervals on later calls; it never revives an object that is already
        /// disposed.
        /// </summary>
        public void Live(Int32 lifeInterval)
        {
            lock (_syncRoot)
            {
                _lastLive = Environment.TickCount;

                if (_timer == null)
                {
                    _timer = new TimerEx((state) =>
                    {
                        // Skips this tick instead of waiting when Live holds the lock, so an
                        // object is not disposed while its use is being recorded.
                        if (!Monitor.TryEnter(_syncRoot))
                        {
                            return;
                        }

                        try
                        {
                            // The unchecked difference stays correct when TickCount wraps: a last
                            // use at Int32.MaxValue - 5 and a current tick of Int32.MinValue + 4
                            // give 10.
                            if (unchecked(Environment.TickCount - _lastLive) < lifeInterval)
                            {
                                return;
                            }

                            if (_timer != null)
                            {
                                _timer.Dispose();
                                _timer = null;
                            }

                            if (!IsDisposed)
                            {
                                DisposableObject.Dispose();
                                IsDisposed = true;
                            }
                        }
                        finally
                        {
                            Monitor.Exit(_syncRoot);
                        }
                    }, lifeInterval, lifeInterval);
                }
                else
                {
                    _timer.Change(lifeInterval, lifeInterval);
                }
            }
        }
    }

    public class LiveObjectManager
    {
        private Int32 _lifeInterval;
        private readonly Object _syncRoot = new Object();

        private ConcurrentDictionary<String, LiveObject> _cacheObjects = new ConcurrentDictionary<String, LiveObject>();

        public LiveObjectManager(Int32 lifeInterval)
        {
            _lifeInterval = lifeInterval;
        }

        public void Remove(String key)
        {
            lock (_syncRoot)
            {
                // Drops the entry only; the wrapped object is not disposed here.
                _cacheObjects.TryRemove(key, out var removedObject);
            }
        }

        public T GetOrCreate<T>(String key, Func<T> createObjectFunc)
            where T : IDisposable
        {
            lock (_syncRoot)
            {
                var liveObject = _cacheObjects.GetOrAdd(key, (s) => new LiveObject(createObjectFunc()));

                liveObject.Live(_lifeInterval);

                // The timer may already have disposed the cached object, and Live does not undo
                // that, so the stale entry is dropped and a new one is created and started.
                if (liveObject.IsDisposed)
                {
                    _cacheObjects.TryRemove(key, out liveObject);

                    liveObject = _cacheObjects.GetOrAdd(key, (s) => new LiveObject(createObjectFunc()));

                    liveObject.Live(_lifeInterval);
                }

                return (T)liveObject.DisposableObject;
            }
        }
    }
}
