using System;
using System.Collections.Generic;

namespace RenvaVex
{
	/// <summary>
	/// Häufigkeit einer Automatisierungs-Aufgabe; das Attribut nennt Anzeigename und Datumsformat des Stichtags
	/// </summary>
	public enum TaskFrequency
	{
		[FrequencyResolver(TaskFrequency.Manual, "Manual", "")]
		Manual = 0,
		[FrequencyResolver(TaskFrequency.Once, "Once", "dd.MM.yyyy HH:mm")]
		Once = 1,
		[FrequencyResolver(TaskFrequency.Daily, "Daily", "HH:mm")]
		Daily = 2,
		[FrequencyResolver(TaskFrequency.Weekly, "Weekly", "dddd HH:mm")]
		Weekly = 3,
		[FrequencyResolver(TaskFrequency.Monthly, "Monthly", "dd. HH:mm")]
		Monthly = 4
	}

	/// <summary>
	/// Eine Automatisierungs-Aufgabe: Aktion (Settings), Mandanten und Zeitplan; als XML gespeichert (AutomationHelper.SaveTasks)
	/// </summary>
	public class AutomationTask : Settings
	{
		#region Constructor

		public AutomationTask()
		{
		}

		public AutomationTask(IActionSettings settings)
		{
			this.ID = Guid.NewGuid();
			this.Settings = settings;
			this.CreationDate = DateTime.Now;
			this.ValueDate = DateTime.Now;
		}

		#endregion
		#region Properties

		public Guid ID { get; set; }
		public string Name { get; set; }
		public IActionSettings Settings { get; set; }
		public string ClientName { get; set; }
		public List<string> Clients { get; set; } = new List<string>();
		public bool IsAllClients { get; set; }
		public string FiscalYearName { get; set; }
		public string UserName { get; set; }
		public DateTime CreationDate { get; set; }
		public TaskFrequency Frequency { get; set; }
		/// <summary>Stichtag: erste Ausführung, Tageszeit, Wochentag bzw. Tag im Monat der Wiederholungen</summary>
		public DateTime ValueDate { get; set; }
		public DateTime LastExecution { get; set; }
		public bool IsLastSuccessfull { get; set; }
		/// <summary>Fehlermeldung der letzten Ausführung (null, wenn sie gelang)</summary>
		public string LastError { get; set; }
		public bool IsExecuting { get; set; }

		/// <summary>Nächste Ausführung; DateTime.MaxValue, wenn keine mehr ansteht</summary>
		public DateTime ExecutionDate
		{
			get { return AutomationHelper.GetFrequencyAttribute(this.Frequency).GetNextExecution(this.ValueDate, this.LastExecution); }
		}

		public string Details { get { return this.Settings == null ? string.Empty : this.Settings.Details; } }

		#endregion
		#region Methods

		/// <summary>Die Aufgabe als XML, wie sie die Aufgaben-Maske dem Server schickt</summary>
		public string Serialize()
		{
			return Serialize(this);
		}

		/// <summary>Namen der Mandanten der Aufgabe: die gewählten, sonst der eine (ClientName)</summary>
		public IEnumerable<string> GetClientNames()
		{
			if (this.Clients != null && this.Clients.Count > 0)
				return this.Clients;
			return string.IsNullOrEmpty(this.ClientName) ? new string[0] : new[] { this.ClientName };
		}

		public static new AutomationTask Deserialize(string task)
		{
			return Deserialize<AutomationTask>(task);
		}

		#endregion
	}
}
