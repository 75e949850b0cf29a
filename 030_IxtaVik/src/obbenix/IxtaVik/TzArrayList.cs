using System;
using System.Collections;

namespace IxtaVik
{
	/// <summary>
	/// Liste, deren Änderungsmeldung (Refreshed) während LockRefresh/UnlockRefresh zurückgehalten wird: die Buchungsmasken
	/// ersetzen so alle Buchungen eines Belegs in einem Schritt.
	/// </summary>
	public class TzArrayList : ArrayList
	{
		private int m_RefreshLock;

		/// <summary>Die Liste wurde geändert (nach UnlockRefresh(true)).</summary>
		public event NullEventHandler Refreshed;

		/// <summary>Hält die Änderungsmeldung zurück.</summary>
		public void LockRefresh()
		{
			m_RefreshLock++;
		}

		/// <summary>Gibt die Änderungsmeldung frei; refresh: melden, sobald keine Sperre mehr besteht.</summary>
		public void UnlockRefresh(bool refresh)
		{
			if (m_RefreshLock > 0)
				m_RefreshLock--;
			if (refresh && m_RefreshLock == 0 && Refreshed != null)
				Refreshed();
		}
	}
}
