using System.Threading;

namespace IxtaVik
{
	/// <summary>
	/// Описывает высылае из сервера информацию о наличии уведомления
	/// </summary>
	public class QueryManualResetEvent
	{
		public TzQuery Query { get; set; }

		public WaitHandle MRE { get; private set; }

		public QueryManualResetEvent()
		{
			// Created unsignalled; once Set, it stays signalled for every waiter.
			MRE = new ManualResetEvent(false);
		}

		public void Set()
		{
			(MRE as ManualResetEvent).Set();
		}
	}
}
