/*
 * Wraps a thread-pool timer so that each tick stops the timer before running the callback,
 * directly or through the given ISynchronizeInvoke, and afterwards rearms it or, with no positive
 * period, disposes it. Change and Dispose lock the instance, so a tick arriving after Dispose does
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace IxtaVik
{
	public class TimerEx : IDisposable
	{
		public bool isDisposed { get; private set; }
		public object SyncRoot { get; private set; }

		public TimerEx(TimerCallback callback, int dueTime, int period, object state = null, ISynchronizeInvoke syncContext = null, bool async = false)
		{
			isDisposed = false;
			SyncRoot = new object();

			this.callback = callback;
			this.dueTime = dueTime;
			this.period = period;
			this.state = state;
			this.syncContext = syncContext;
			this.async = async;

			// A zero dueTime runs the first tick on the constructing thread before the constructor
			// returns.
			if (dueTime == 0)
			{
				timer = new Timer(OnTimer, this, Timeout.Infinite, Timeout.Infinite);
				OnTimer(this);
			}
			else
			{
				timer = new Timer(OnTimer, this, dueTime, period);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void Dispose()
		{
			isDisposed = true;

			if (timer != null)
			{
				timer.Dispose();
				timer = null;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool Change(int dueTime, int period)
		{
			if (isDisposed || timer == null)
				return false;

			timer.Change(dueTime, period);
			return true;
		}

		void OnTimer(object state)
		{
			// disable a timer
			if (!Change(Timeout.Infinite, Timeout.Infinite))
				return;

			try
			{
				if (syncContext != null && syncContext.InvokeRequired)
				{
					if (async)
					{
						// BeginInvoke does not wait, so the timer is rearmed while the callback
						// may still be running.
						syncContext.BeginInvoke(callback, new object[] { this.state });
					}
					else
					{
						syncContext.Invoke(callback, new object[] { this.state });
					}
				}
				else
				{
					callback(this.state);
				}
			}
			catch
			{
			}
			finally
			{
				// Rearms one period after the tick: period 1000 gives the next tick 1000 ms after
				// this one ends; zero or Timeout.Infinite makes a one-shot timer.
				if (period > 0)
				{
					Change(period, period);
				}
				else
				{
					Dispose();
				}
			}
		}

		Timer timer;

		private readonly TimerCallback callback;
		private readonly int dueTime = Timeout.Infinite;
		private readonly int period = Timeout.Infinite;

		private readonly ISynchronizeInvoke syncContext;
		private readonly bool async;

		public object state;
	}
}
