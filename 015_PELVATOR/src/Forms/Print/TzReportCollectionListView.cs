using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Die Berichtssammlungen des Mandanten (Seite "Berichte" über alle Gruppen, TzReportTotalControl): Auswahl einer
	/// Sammlung lädt ihre Berichte in die Berichtsliste; Neu, Umbenennen, Löschen und Speichern der Berichte der Liste
	/// als Sammlung über den Server (CMD_REPORT_COLLECTION_GET/SAVE/DELETE).
	/// </summary>
	public class TzReportCollectionListView : ListView
	{
		#region Felder
		private readonly Control owner;
		private readonly TzReportListView reports;
		private readonly TzReportGroup reportGroup;
		private bool locked;
		#endregion

		/// <summary>Eine Sammlung ist gespeichert (nach Umbenennen oder Speichern).</summary>
		public event EventHandler OnRenameFinished;

		public TzReportCollectionListView(Control owner, TzReportListView reports, TzReportGroup reportGroup)
		{
			this.owner = owner;
			this.reports = reports;
			this.reportGroup = reportGroup;

			View = View.Details;
			HeaderStyle = ColumnHeaderStyle.None;
			FullRowSelect = true;
			HideSelection = false;
			MultiSelect = true;
			Columns.Add(new ColumnHeader());
			Groups.Add(new ListViewGroup(TzLocalization.GetEnumText(reportGroup)));

			SelectedIndexChanged += new EventHandler(OnCollectionSelected);
			AfterLabelEdit += new LabelEditEventHandler(OnCollectionRenamed);
		}

		#region Befehle
		/// <summary>Legt eine neue (noch nicht gespeicherte) Sammlung an und wählt sie.</summary>
		public void New()
		{
			TzReportCollectionDataRow row = new TzReportCollectionDataRow();
			row[TzReportCollectionFilter.reportCollectionID].Value = -1;
			string name = TzLocalization.CreateText(97210, "<Unnamed>");
			row[TzReportCollectionFilter.name].Value = name;
			ListViewItem item = new ListViewItem(name);
			item.Tag = row;
			item.ImageIndex = 0;
			item.Group = Groups[0];
			locked = true;
			try
			{
				SelectedItems.Clear();
				Items.Add(item);
				item.Selected = true;
			}
			finally
			{
				locked = false;
			}
		}

		/// <summary>Beginnt das Umbenennen der gewählten Sammlung.</summary>
		public void Rename()
		{
			if (SelectedItems.Count == 1)
			{
				LabelEdit = true;
				SelectedItems[0].BeginEdit();
			}
		}

		/// <summary>Löscht die gewählten Sammlungen (nach Rückfrage) auf dem Server und aus der Liste.</summary>
		public void Delete()
		{
			if (SelectedItems.Count == 0)
				return;
			if (MessageBox.Show(TzLocalization.CreateText(520040, "Delete the selected rows?"),
				TzLocalization.CreateText(97209, "Report Collection: {0}", SelectedItems[0].Text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			List<ListViewItem> removed = new List<ListViewItem>();
			using (TzQuery query = new TzQuery(owner, TzCommand.CMD_REPORT_COLLECTION_DELETE))
			{
				DataTable table = query.DS.Tables.Add("ReportCollection");
				table.Columns.Add("reportCollectionID", typeof(int));
				foreach (ListViewItem item in SelectedItems)
				{
					int id = CollectionID(item);
					if (id != -1)
						table.Rows.Add(id);
					removed.Add(item);
				}
				if (table.Rows.Count > 0)
				{
					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result != TzCommandError.NoError)
							return;
					}
				}
			}
			foreach (ListViewItem item in removed)
				Items.Remove(item);
			reports.ClearItems();
		}

		/// <summary>
		/// Speichert die Berichte der Berichtsliste als die gewählte Sammlung, mit isNew (oder ohne Wahl) als neue Sammlung.
		/// </summary>
		public void SaveReports(bool isNew)
		{
			ListViewItem item = SelectedItems.Count == 1 ? SelectedItems[0] : null;
			if (item == null || isNew)
			{
				New();
				item = SelectedItems[0];
			}
			Save(item, item.Text);
		}
		#endregion

		#region Server
		private static int CollectionID(ListViewItem item)
		{
			TzDataRow row = item.Tag as TzDataRow;
			return row == null ? -1 : row[TzReportCollectionFilter.reportCollectionID].IntValue;
		}

		// Sammlung (Name) und ihre Einträge (Bericht, Filter oder Datei eines Dokuments, in der Reihenfolge der Liste)
		private void Save(ListViewItem item, string name)
		{
			TzDataRow collection = (TzDataRow)item.Tag;
			using (TzQuery query = new TzQuery(owner, TzCommand.CMD_REPORT_COLLECTION_SAVE))
			{
				DataTable table = query.DS.Tables.Add("ReportCollection");
				table.Columns.Add("reportCollectionID", typeof(int));
				table.Columns.Add("reportLanguageFID", typeof(int));
				table.Columns.Add("name", typeof(string));
				table.Columns.Add("description", typeof(string));
				table.Columns.Add("reportGroup", typeof(int));
				table.Rows.Add(CollectionID(item), TzClient.Instance.ReportLanguageFID, name.Trim(), collection[TzReportCollectionFilter.description].StringTrimValue, (int)reportGroup);

				DataTable items = query.DS.Tables.Add("ReportCollectionItem");
				items.Columns.Add("reportFID", typeof(Guid));
				items.Columns.Add("reportFilterFID", typeof(int));
				items.Columns.Add("reportOrder", typeof(int));
				items.Columns.Add("filePath", typeof(string));
				int order = 0;
				foreach (ListViewItem reportItem in reports.Items)
				{
					if (reportItem.Tag is TzReportInfo)
					{
						TzReportInfo info = (TzReportInfo)reportItem.Tag;
						Guid reportID = info.ID.GuidValue;
						items.Rows.Add(reportID, -1, order++, reportID == Guid.Empty ? Convert.ToString(info["name"].Value) : string.Empty);
					}
					else if (reportItem.Tag is TzDataRow)
					{
						TzDataRow filter = (TzDataRow)reportItem.Tag;
						items.Rows.Add(filter[TzReportFilterFilter.reportFID].GuidValue, filter[TzReportFilterFilter.reportFilterID].IntValue, order++, string.Empty);
					}
					else if (reportItem.Tag is string)
						items.Rows.Add(Guid.Empty, -1, order++, (string)reportItem.Tag);
				}

				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NoError)
						return;
					DataTable saved = result.DS.Tables["ReportCollection"];
					if (saved != null && saved.Rows.Count > 0)
						collection.Import(saved.Rows[0], false);
					collection[TzReportCollectionFilter.name].Value = name.Trim();
				}
			}
			if (OnRenameFinished != null)
				OnRenameFinished(this, EventArgs.Empty);
		}

		// Berichte der gewählten Sammlung in die Berichtsliste
		private void OnCollectionSelected(object sender, EventArgs e)
		{
			if (locked || SelectedItems.Count != 1)
				return;
			int id = CollectionID(SelectedItems[0]);
			reports.ClearItems();
			if (id == -1)
				return;

			using (TzQuery query = new TzQuery(owner, TzCommand.CMD_REPORT_COLLECTION_GET))
			{
				DataTable table = query.DS.Tables.Add("ReportCollection");
				table.Columns.Add("reportCollectionID", typeof(int));
				table.Rows.Add(id);
				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NoError || !result.DS.Tables.Contains("ReportCollectionItem"))
						return;
					DataTable items = result.DS.Tables["ReportCollectionItem"];
					List<object> list = new List<object>();
					foreach (DataRow dr in items.Select(string.Empty, "reportOrder"))
						list.Add(ToReportEntry(dr));
					reports.AddReports(list, reports.Items.Count);
				}
			}
		}

		// Eintrag der Berichtsliste: Filter (TzDataRow), Bericht (TzReportInfo) oder Datei eines Dokuments (TzReportInfo ohne ID)
		private static object ToReportEntry(DataRow dr)
		{
			int filterID = Field<int>(dr, "reportFilterFID", -1);
			Guid reportID = Field<Guid>(dr, "reportFID", Guid.Empty);
			if (filterID != -1)
			{
				DataTable filterTable = new DataTable("ReportFilter");
				filterTable.Columns.Add("reportFilterID", typeof(int));
				filterTable.Columns.Add("reportFID", typeof(Guid));
				filterTable.Columns.Add("name", typeof(string));
				filterTable.Columns.Add("reportType", typeof(int));
				DataRow filter = filterTable.Rows.Add(filterID, reportID, Field<string>(dr, "reportFilterName", string.Empty), Field<int>(dr, "reportType", -1));
				return new TzDataRow(filter);
			}
			TzReportInfo info = new TzReportInfo();
			info["reportID"].Value = reportID;
			info["reportType"].Value = Field<int>(dr, "reportType", -1);
			info["name"].Value = reportID == Guid.Empty ? Field<string>(dr, "filePath", string.Empty) : Field<string>(dr, "reportName", string.Empty);
			return info;
		}

		private static T Field<T>(DataRow dr, string column, T defaultValue)
		{
			if (!dr.Table.Columns.Contains(column) || dr[column] == DBNull.Value)
				return defaultValue;
			object value = dr[column];
			return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
		}

		// Umbenennen: neuer Name gespeichert (mit den Berichten der Liste)
		private void OnCollectionRenamed(object sender, LabelEditEventArgs e)
		{
			if (e.Label == null || e.Label.Trim().Length == 0)
			{
				e.CancelEdit = e.Label != null;
				return;
			}
			Save(Items[e.Item], e.Label);
		}
		#endregion
	}
}
