#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Wiederkehrende Buchungen (Abgrenzungen): die Einstellungen der offenen Seite und das Erzeugen der Buchungen.
	/// </summary>
	public partial class TzClient
	{
		#region Properties

		/// <summary>
		/// Die Einstellungen (Ausführungsdatum, Rundung) der Seite der wiederkehrenden Buchungen, solange sie offen ist
		/// (sonst null: die Maske fragt sie vor dem Erzeugen ab).
		/// </summary>
		public RecurrentOptionsControl RecurrentOptions { get; set; }

		#endregion
		#region Methods

		/// <summary>
		/// Holt die Buchungen der wiederkehrenden Buchungen ids bis zum Ausführungsdatum beim Server und zeigt sie im
		/// Dialog TzFormRecurrentTransactionCreate, der sie bucht. notifyChangesInThread: aus einem laufenden Vorgang
		/// (z. B. Speichern der Maske) gerufen; der Dialog erscheint, wenn der Vorgang beendet ist.
		/// </summary>
		public void CreateRecurrentTransactionsDialog(bool dailyRounding, DateTime executionDate, List<Guid> ids, bool notifyChangesInThread)
		{
			if (ids == null || ids.Count == 0)
				return;

			System.Action show = delegate
			{
				DataSet ds = GetRecurrentTransactionsToCreate(dailyRounding, executionDate, ids);
				if (ds == null)
					return;
				using (TzFormRecurrentTransactionCreate form = new TzFormRecurrentTransactionCreate())
				{
					form.Fill(ds, executionDate, dailyRounding);
					Form owner = MainForm;
					if (owner != null && !owner.IsDisposed)
						form.ShowDialog(owner);
					else
						form.ShowDialog();
				}
			};

			Form main = MainForm;
			if (notifyChangesInThread && main != null && main.IsHandleCreated && !main.IsDisposed)
				main.BeginInvoke(show);
			else
				show();
		}

		/// <summary>Die Daten zum Erzeugen (Befehl CMD_CUSTOM_RECURRENT_TRANSACTION); null nach einer Meldung des Servers.</summary>
		private DataSet GetRecurrentTransactionsToCreate(bool dailyRounding, DateTime executionDate, List<Guid> ids)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.CMD_CUSTOM_RECURRENT_TRANSACTION))
			{
				DataTable dtTransactions = query.DS.Tables.Add("RecurrentTransaction");
				dtTransactions.Columns.Add("recurrentTransactionID", typeof(Guid));
				foreach (Guid id in ids)
					dtTransactions.Rows.Add(id);

				DataTable dtSettings = query.DS.Tables.Add("RecurrentSettings");
				dtSettings.Columns.Add("executionDate", typeof(DateTime));
				dtSettings.Columns.Add("checkIsExecuted", typeof(bool));
				dtSettings.Columns.Add("dailyRounding", typeof(bool));
				// bereits bis zum Ausführungsdatum gebuchte Perioden meldet der Server (LastPeriodAlreadySettled)
				dtSettings.Rows.Add(executionDate.Date, true, dailyRounding);

				using (TzQuery answer = ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						ShowQueryMessage(answer);
						return null;
					}
					return answer.DS.Copy();
				}
			}
		}

		#endregion
	}
}
