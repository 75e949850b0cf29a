#region Using directives

using System;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Mahnungsmaske, die der Client einmal hält (Mahnungsseite TzReminderNavPane).
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		private TzFormReminder reminderForm;

		#endregion
		#region Properties

		/// <summary>
		/// Die Mahnungsmaske: eine für den Client, nach dem Schliessen neu angelegt.
		/// </summary>
		public TzFormReminder ReminderForm
		{
			get
			{
				if (reminderForm == null || reminderForm.IsDisposed)
					reminderForm = new TzFormReminder();
				return reminderForm;
			}
		}

		#endregion
	}
}
