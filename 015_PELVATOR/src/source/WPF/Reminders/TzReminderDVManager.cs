using System;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Liste der Mahnungen der Mahnungsseite (TzReminderNavPane): die Datenansicht TzDataViewEnum.Reminder
	/// (Spalten TzReminderDataView), deren Kriterien die Seite nach "gedruckt" und "höchste Mahnstufe" setzt.
	/// </summary>
	public class TzReminderDVManager : TzDataViewManager
	{
		public TzReminderDVManager(PelriDor.UI ui, TzDataViewMode mode)
			: base(ui, TzDataViewEnum.Reminder, mode)
		{
		}
	}
}
