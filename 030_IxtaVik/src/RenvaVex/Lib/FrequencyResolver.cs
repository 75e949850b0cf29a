using System;

namespace RenvaVex
{
	/// <summary>
	/// Beschreibt einen Wert von TaskFrequency (Anzeigename, Datumsformat des Stichtags) und berechnet dessen Termine
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FrequencyResolver : Attribute
	{
		public TaskFrequency Frequency { get; private set; }
		public string Name { get; private set; }
		public string DateFormat { get; private set; }

		public FrequencyResolver(TaskFrequency frequency, string name, string dateFormat)
		{
			this.Frequency = frequency;
			this.Name = name;
			this.DateFormat = dateFormat;
		}

		/// <summary>
		/// Nächste Ausführung: der erste Termin ab dem Stichtag, der nach der letzten Ausführung liegt;
		/// DateTime.MaxValue, wenn keine mehr ansteht (manuell, einmalig und schon ausgeführt)
		/// </summary>
		public DateTime GetNextExecution(DateTime valueDate, DateTime lastExecution)
		{
			if (this.Frequency == TaskFrequency.Manual)
				return DateTime.MaxValue;
			if (lastExecution < valueDate)
				return valueDate;
			if (this.Frequency == TaskFrequency.Once)
				return DateTime.MaxValue;

			// ganze Perioden seit dem Stichtag, dann weiter bis nach der letzten Ausführung
			int count = this.Frequency == TaskFrequency.Monthly
				? (lastExecution.Year - valueDate.Year) * 12 + lastExecution.Month - valueDate.Month
				: (int)((lastExecution - valueDate).Ticks / (this.Frequency == TaskFrequency.Weekly ? 7 * TimeSpan.TicksPerDay : TimeSpan.TicksPerDay));
			DateTime next;
			while ((next = this.AddPeriods(valueDate, count)) <= lastExecution)
				count++;
			return next;
		}

		private DateTime AddPeriods(DateTime date, int count)
		{
			switch (this.Frequency)
			{
				case TaskFrequency.Weekly: return date.AddDays(7 * count);
				case TaskFrequency.Monthly: return date.AddMonths(count);
				default: return date.AddDays(count);
			}
		}
	}
}
