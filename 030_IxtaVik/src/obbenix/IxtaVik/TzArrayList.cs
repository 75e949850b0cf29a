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

		/// <summary>
		/// Ersetzt den Inhalt durch Kopien der Einträge von source (Datensätze als eigene Kopien, damit spätere Änderungen
		/// der einen Liste die andere nicht berühren) und meldet die Änderung.
		/// </summary>
		public void Copy(ICollection source)
		{
			LockRefresh();
			Clear();
			if (source != null)
			{
				foreach (object item in source)
				{
					TzDataRow row = item as TzDataRow;
					if (row == null)
						Add(item);
					else if (row.GetType() == typeof(TzDataRow))
						Add(new TzDataRow(row));
					else
					{
						// abgeleitete Datensätze (Buchung, Rechnung) behalten ihre Klasse
						TzDataRow copy = (TzDataRow)Activator.CreateInstance(row.GetType());
						copy.Import(row);
						Add(copy);
					}

				}
			}
			UnlockRefresh(true);
		}

		/// <summary>Meldet die Änderung der Liste (ausser während einer Sperre).</summary>
		public void Refresh()
		{
			LockRefresh();
			UnlockRefresh(true);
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
