using System;

namespace PelriDor.WaitForm
{
	/// <summary>
	/// Ereignis des Wartefensters (PelvaTor.TzFormWait): welcher Vorgang (id) und ob er abgebrochen wird.
	/// </summary>
	public class TzFormWaitEventArgs : EventArgs
	{
		public PelvaTor.TzWaitEnum id;
		public bool cancel;
	}
}
