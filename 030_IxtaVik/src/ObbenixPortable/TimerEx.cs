/*
 * Runs a callback on a System.Threading.Timer, stopping the timer before each tick and then
 * rearming it for one more period or disposing the wrapper. When an ISynchronizeInvoke target is
 * given and needs it, the callback goes through Invoke, or through BeginInvoke if async is set.
 * Change and Dispose lock on the instance, so a tick after disposal does nothing.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IxtaVik
{
	public class TimerEx: IDisposable
	{
		public bool isDisposed { get; private set; }
		private readonly int dueTime = -1;
		private readonly int period = -1;
		private Timer timer;
		private readonly TimerCallback callback;
		readonly ISynchronizeInvoke syncContext;
		readonly bool async;
		public object state;
		public object SyncRoot { get; private set; }

		public TimerEx(TimerCallback callback, int dueTime, int period, object state = null, ISynchronizeInvoke syncContext = null, bool async = false)
		{
			isDisposed = false;
			SyncRoot   = new object();
			this.callback = callback;
			this.dueTime  = dueTime;
			this.period   = period;
			this.state    = state;
			this.syncContext = syncContext;
			this.async       = async;
			// A zero due time runs the first tick on the constructing thread, so the timer is
			// first created stopped so that OnTimer's Change call succeeds.
			if (dueTime == 0)
			{
				timer = new Timer(new TimerCallback(OnTimer), this, -1, -1);
				OnTimer(this);
				return;
			}
			timer = new Timer(new TimerCallback(OnTimer), this, dueTime, period);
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
			if (isDisposed || timer == null) return false;
			timer.Change(dueTime, period);
			return true;
		}
			
		private void OnTimer(object state)
		{
			if (!Change(-1, -1)) return;
			try
			{
				if (syncContext != null && syncContext.InvokeRequired)
				{
					if (async) syncContext.BeginInvoke(callback, new object[] { this.state });
					else       syncContext.Invoke(     callback, new object[] { this.state });
				}
				else
				{
					callback.Invoke(this.state);
				}
			}
			catch 
			{
			}
			finally
			{
				// Rearming with period as the due time measures each interval from the end of the
				// previous tick. A period of zero or below, such as -1, disposes the wrapper after
				// one tick.
				if (period > 0) 
					Change(period, period);
				else
					Dispose();
			}
		}
	}
}
