using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Datenansicht der wiederkehrenden Buchungen (TzDataViewEnum.RecurrentPosting) in der Seite
	/// TzRecurrentTransactionNavPane: der Server rechnet die Beträge zum Ausführungsdatum (tage- oder monatsweise) und
	/// filtert nach der Herkunft (Tabelle RecurrentSettings der Anfrage, wie der Server-Manager TzRecurrentPostingDVManager).
	/// Neue und gewählte wiederkehrende Buchungen öffnet das Buchungsfenster mit der Maske der wiederkehrenden Buchung.
	/// </summary>
	public class TzRecurrentTransactionDVManager : TzDataViewManager
	{
		#region Constructor

		public TzRecurrentTransactionDVManager(UI ui, TzDataViewMode mode, DateTime executionDate, bool dailyRounding, TzPersonRoleFilterEnum sourceFilter)
			: base(ui, TzDataViewEnum.RecurrentPosting, mode, TzDVStateEnum.None, false, false)
		{
			ExecutionDate = executionDate;
			DailyRounding = dailyRounding;
			SourceFilter = sourceFilter;
			GetDataView(false);
		}

		#endregion
		#region Properties

		/// <summary>Datum, zu dem die Beträge gerechnet werden.</summary>
		public DateTime ExecutionDate { get; set; }
		/// <summary>Die Beträge werden tageweise aufgeteilt (sonst monatsweise).</summary>
		public bool DailyRounding { get; set; }
		/// <summary>Herkunft der wiederkehrenden Buchungen (ohne Rechnung, Debitoren-, Kreditorenrechnungen).</summary>
		public TzPersonRoleFilterEnum SourceFilter { get; set; }

		#endregion
		#region Methods

		/// <summary>Die Anfrage der Ansicht mit den Einstellungen der Ausführung.</summary>
		public override TzQuery GetQuery()
		{
			TzQuery query = base.GetQuery();
			DataTable settings = query.DS.Tables.Add("RecurrentSettings");
			settings.Columns.Add("executionDate", typeof(DateTime));
			settings.Columns.Add("dailyRounding", typeof(bool));
			settings.Columns.Add("sourceFilter", typeof(int));
			settings.Rows.Add(ExecutionDate.Date, DailyRounding, (int)SourceFilter);
			return query;
		}

		/// <summary>Öffnet eine neue wiederkehrende Buchung im Buchungsfenster.</summary>
		public void NewTransaction()
		{
			TzClient client = TzClient.Instance;
			if (client == null)
				return;
			TzTransactionForm form = client.FormTransaction;
			form.SetOwner(m_UI);
			form.GetTransaction(TzTransactionEditorType.RecurrentTransaction, TzTransactionType.ttRecurrentTransaction, Guid.Empty);
		}

		/// <summary>Öffnet die gewählte wiederkehrende Buchung im Buchungsfenster.</summary>
		public override void ShowProperties()
		{
			List<Guid> ids = GetRecurrentTransactionsIDs(true);
			TzClient client = TzClient.Instance;
			if (ids.Count == 0 || client == null)
				return;
			TzTransactionForm form = client.FormTransaction;
			form.SetOwner(m_UI);
			form.GetTransaction(TzTransactionEditorType.RecurrentTransaction, TzTransactionType.ttRecurrentTransaction, ids[0]);
		}

		/// <summary>Die wiederkehrenden Buchungen der gewählten Zeilen (ohne Auswahl: aller Zeilen), jede einmal.</summary>
		public List<Guid> GetRecurrentTransactionsIDs()
		{
			return GetRecurrentTransactionsIDs(false);
		}

		private List<Guid> GetRecurrentTransactionsIDs(bool onlySelected)
		{
			List<Guid> ids = new List<Guid>();
			TzRow[] rows = Grid.SelectedRows;
			if (rows.Length == 0 && !onlySelected)
			{
				rows = new TzRow[Grid.Rows.Count];
				for (int i = 0; i < rows.Length; i++)
					rows[i] = Grid.Rows[i];
			}
			foreach (TzRow row in rows)
			{
				TzDataRow dataRow = row.Tag as TzDataRow;
				if (dataRow == null)
					continue;
				Guid id = dataRow[TzRecurrentPostingFilter.recurrentTransactionFID].GuidValue;
				if (id != Guid.Empty && !ids.Contains(id))
					ids.Add(id);
			}
			return ids;
		}

		#endregion
	}
}
