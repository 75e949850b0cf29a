#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Parteien im Client: das Parteifenster (TzFormParty) öffnen, Parteien löschen, die zuletzt gelesene
	/// Parteiliste (Antwort der Parteien-Ansicht) halten und nach dem Speichern eines Debitors/Kreditors nachführen.
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		// das nicht modale Parteifenster des Hauptfensters (Liste, Geschäftsverlauf)
		private TzFormParty partyForm;
		// die zuletzt gelesene Parteiliste (Tabelle Party der Parteien-Ansicht) und ob sie neu zu lesen ist
		private DataTable partyTable;
		private bool partyTableNeedData = true;
		// die Abonnenten von OnDeleteParty und ihre Hörer auf QueryProcessed
		private readonly Dictionary<QueryEventHandler, QueryEventHandler> deletePartyHandlers = new Dictionary<QueryEventHandler, QueryEventHandler>();

		#endregion

		#region Events

		/// <summary>
		/// Parteien sind gelöscht (gelungene Antwort auf CMD_PARTY_DELETE, Tabelle Party mit den gelöschten Parteien).
		/// </summary>
		public event QueryEventHandler OnDeleteParty
		{
			add
			{
				if (value == null || deletePartyHandlers.ContainsKey(value))
					return;
				QueryEventHandler handler = value;
				QueryEventHandler listener = delegate (TzQuery query)
				{
					if (query != null && query.Cmd == TzCommand.DeleteParties && query.Result == TzCommandError.OK && query.DS != null)
						handler(query);
				};
				deletePartyHandlers.Add(value, listener);
				QueryProcessed += listener;
			}
			remove
			{
				QueryEventHandler listener;
				if (value == null || !deletePartyHandlers.TryGetValue(value, out listener))
					return;
				deletePartyHandlers.Remove(value);
				QueryProcessed -= listener;
			}
		}

		#endregion

		#region Party form

		/// <summary>
		/// Legt das Parteifenster an, wenn es noch keines gibt (oder das alte geschlossen ist), hängt den Hörer
		/// auf sein Schliessen an und ruft initHandler; show zeigt es gleich (nicht modal).
		/// </summary>
		public void CreateFormParty(ref TzFormParty form, Form owner, System.Action initHandler, FormClosedEventHandler closedHandler, bool show)
		{
			if (form == null || form.IsDisposed)
			{
				form = new TzFormParty();
				if (closedHandler != null)
					form.FormClosed += closedHandler;
			}
			if (owner != null && !owner.IsDisposed && form.Owner == null && owner != form)
				form.SetOwner(owner);
			if (initHandler != null)
				initHandler();
			if (show && !form.Visible)
				form.Show();
		}

		/// <summary>
		/// Das Parteifenster des Hauptfensters (eines je Client): modal false zeigt es selbst, sobald die Partei
		/// gelesen ist; modal true überlässt das Zeigen dem Aufrufer (ShowDialog).
		/// </summary>
		public TzFormParty GetPartyForm(Form owner, bool modal)
		{
			CreateFormParty(ref partyForm, owner ?? MainForm, null, delegate { partyForm = null; }, false);
			partyForm.AutoShow = !modal;
			return partyForm;
		}

		/// <summary>Öffnet das Parteifenster mit einer bestehenden Partei.</summary>
		public void GetParty(int partyID)
		{
			GetPartyForm(null, false).GetParty(partyID);
		}

		/// <summary>Öffnet das Parteifenster mit einer neuen Partei (Vorgaben des Mandanten).</summary>
		public void NewParty()
		{
			GetPartyForm(null, false).NewParty();
		}

		#endregion

		#region Delete

		/// <summary>
		/// Löscht Parteien (CMD_PARTY_DELETE, Tabelle Party mit partyID); ein Fehler des Servers erscheint im Fehlerdialog.
		/// </summary>
		public TzCommandError DeleteParties(List<int> partyIDs)
		{
			if (partyIDs == null || partyIDs.Count == 0)
				return TzCommandError.OK;
			using (TzQuery query = new TzQuery(this, TzCommand.DeleteParties))
			{
				DataTable table = query.DS.Tables.Add("Party");
				table.Columns.Add("partyID", typeof(int));
				foreach (int partyID in partyIDs)
				{
					DataRow row = table.NewRow();
					row["partyID"] = partyID;
					table.Rows.Add(row);
				}
				using (TzQuery result = ProcessQuery(query))
				{
					if (result.Result != TzCommandError.OK)
						ShowQueryMessage(result);
					else
						CacheNeedData(TzTable.Party);
					return result.Result;
				}
			}
		}

		#endregion

		#region Party list

		/// <summary>
		/// Übernimmt die Parteiliste einer Antwort der Parteien-Ansicht (Tabelle Party) als zuletzt gelesene Liste
		/// und gibt sie zurück.
		/// </summary>
		public DataTable UpdatePartyDataTable(DataSet ds)
		{
			DataTable table = ds == null ? null : ds.Tables["Party"];
			if (table == null)
				table = new TzPartyDataRow().CreateTableSchema();
			partyTable = table.Copy();
			partyTableNeedData = false;
			return table;
		}

		/// <summary>
		/// Merkt, dass die gehaltene Liste der Tabelle neu zu lesen ist; true, wenn sie bis dahin gültig war.
		/// </summary>
		public bool CacheNeedData(TzTable table)
		{
			if (table != TzTable.Party)
				return false;
			bool wasValid = !partyTableNeedData;
			partyTableNeedData = true;
			return wasValid;
		}

		/// <summary>
		/// Führt die gehaltene Parteiliste nach dem Speichern oder Entfernen eines Debitors/Kreditors nach:
		/// die Zeile der Partei bekommt ihre neuen Werte; inaktiv (oder ohne Zeile) macht die Liste ungültig.
		/// </summary>
		public void RefreshPartyCache(bool inactive, TzDataRow party, TzDataRow debtor, TzDataRow creditor = null)
		{
			if (party == null || partyTable == null || inactive)
			{
				CacheNeedData(TzTable.Party);
				return;
			}
			DataRow found = null;
			if (partyTable.Columns.Contains("partyID"))
			{
				foreach (DataRow row in partyTable.Rows)
				{
					if (!row.IsNull("partyID") && Convert.ToInt32(row["partyID"]) == party.ID)
					{
						found = row;
						break;
					}
				}
			}
			if (found == null)
			{
				CacheNeedData(TzTable.Party);
				return;
			}
			party.CopyToDataRow(found);
		}

		#endregion
	}
}
