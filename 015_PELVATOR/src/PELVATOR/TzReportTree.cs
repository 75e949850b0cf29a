#region using
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;
using ZenveRa;
#endregion

namespace PelvaTor
{
	/// <summary>
	/// Berichtsbaum des Hauptfensters (Seite "Berichte", TzReportNavPane): der Baum des ZenveRa (Gruppen, Berichte,
	/// Filter) mit den Berichten einer Gruppe vom Server (CMD_REPORTS_GET), der Eigenschaften-Dialog eines Berichts
	/// (TzFormReportSettings) und der Bericht, dessen Eigenschaften gerade offen sind.
	/// </summary>
	public class TzReportTree : ZenveRa.TzReportTree
	{
		#region static
		/// <summary>Der Berichtsbaum der offenen Berichtsseite (TzReportNavPane); null ohne Berichtsseite.</summary>
		public static TzReportTree Instance;
		/// <summary>Datenansicht des Berichts, dessen Eigenschaften offen sind (Berichte über eine Datenansicht); sonst null.</summary>
		public static TzDataViewManager CurrentDataViewManager;
		/// <summary>Werkzeugleiste dieser Datenansicht (Auswahl der Ansicht, m_comboViews).</summary>
		public static TzDataViewToolBar toolBar;
		#endregion

		#region Felder
		private UI ui;
		private TzReportType reportType = TzReportType.ALL;
		/// <summary>Die Antwort der letzten Abfrage der Berichtsliste.</summary>
		private DataSet reportList;
		#endregion

		/// <summary>Die Berichtsliste ist da (Tabellen Report, RepLanguage, FullReportList, Filter).</summary>
		public event DataSetEventHandler OnGetReportList;

		/// <summary>Die Seite des Hauptfensters, die den Baum zeigt.</summary>
		public TzReportNavPane NavPane { get; set; }

		#region Setup / GetReports
		/// <summary>Gruppe und Berichtsart, deren Berichte der Baum zeigt.</summary>
		public void Setup(UI ui, TzReportGroup reportGroup, TzReportType reportType)
		{
			this.ui = ui;
			this.ReportGroup = reportGroup;
			this.reportType = reportType;
		}

		/// <summary>Holt die Berichte der Gruppe vom Server und baut den Baum neu auf (Konfiguration der Berichtssprache).</summary>
		public void GetReports()
		{
			if (TzClient.Manager == null)
				return;

			using (TzQuery query = new TzQuery(this, TzCommand.CMD_REPORTS_GET))
			{
				DataTable dt = query.DS.Tables.Add("Report");
				dt.Columns.Add("reportType", typeof(int));
				dt.Columns.Add("reportGroup", typeof(int));
				dt.Columns.Add("repLanguageFID", typeof(int));
				dt.Rows.Add((int)reportType, (int)ReportGroup, TzClient.Instance.ReportLanguageFID);

				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					if (result.Result != TzCommandError.NoError)
						return;
					reportList = result.DS.Copy();
				}
			}

			LoadTree(reportList);
			if (OnGetReportList != null)
				OnGetReportList(reportList);
		}

		// Baum aus der Berichtsliste: Konfiguration des Baums der aktuellen Berichtssprache, Berichte, alle Berichte, Filter
		private void LoadTree(DataSet ds)
		{
			DataTable dtReports = ds.Tables["Report"];
			DataTable dtRepLanguages = ds.Tables["RepLanguage"];
			DataTable dtFullReportList = ds.Tables["FullReportList"];
			if (dtReports == null || dtRepLanguages == null)
				return;

			TzReportTreeConfig reportTreeConfig = new TzReportTreeConfig();
			int currentLanguageID = TzClient.Instance.ReportLanguageFID;
			foreach (DataRow dr in dtRepLanguages.Rows)
			{
				TzRepLanguageDataRow row = new TzRepLanguageDataRow();
				row.Import(dr);
				if (row[TzRepLanguageFilter.ID].IntValue == currentLanguageID)
				{
					TzConfigManager.Deserialize(reportTreeConfig, row[TzRepLanguageFilter.ReportTreeConfig].StringTrimValue);
					break;
				}
			}

			List<TzReportInfo> reports = new List<TzReportInfo>();
			foreach (DataRow dr in dtReports.Rows)
			{
				TzReportInfo info = new TzReportInfo();
				info.Import(dtReports, dr);
				reports.Add(info);
			}
			List<TzReportInfo> fullReportList = new List<TzReportInfo>();
			if (dtFullReportList != null)
				foreach (DataRow dr in dtFullReportList.Rows)
				{
					TzReportInfo info = new TzReportInfo();
					info.Import(dtFullReportList, dr);
					fullReportList.Add(info);
				}
			List<TzDataRow> filters = new List<TzDataRow>();
			if (ds.Tables.Contains("ReportFilter"))
				foreach (DataRow dr in ds.Tables["ReportFilter"].Rows)
					filters.Add(new TzDataRow(dr));

			TzTreeConfigManager treeConfigManager = new TzTreeConfigManager(reportTreeConfig);
			ConfigManager = treeConfigManager;
			BeginUpdate();
			treeConfigManager.Load(this, ReportGroup, reports, fullReportList, filters);
			EndUpdate();
		}
		#endregion

		#region Eigenschaften eines Berichts
		/// <summary>
		/// Zeigt die Eigenschaften (Filter) eines Berichts; mit toPrint wird der Bericht mit den gewählten Eigenschaften
		/// gedruckt (Vorschau), sonst nur gespeichert.
		/// </summary>
		public static void ShowProperties(TzReportTree tree, Guid reportID, int reportFilterID, TzReportType reportType,
			bool toPrint, bool isExport, DataTable tableFilter, TzReportPrintFromSource printFromSource)
		{
			DataSet dsFilter = null;
			bool toSave = false;
			bool print = false;
			using (TzFormReportSettings frs = new TzFormReportSettings(tree,
				toPrint ? TzReportSettingsButtons.SaveAndPreview : TzReportSettingsButtons.SaveOnly, isExport))
			{
				if (!frs.GetProperties(reportType, reportID, reportFilterID, ""))
					return;
				if (frs.ShowDialog() != DialogResult.OK || frs.DS == null)
					return;
				dsFilter = frs.DS.Copy();
				toSave = frs.toSave;
				print = frs.toPrint;
			}

			if (print)
			{
				// Drucken über den Berichtsmanager (speichert die Eigenschaften mit toSave), ohne den Dialog nochmals zu zeigen
				TzClient.ReportManager.PrintReport(reportID, reportFilterID, tableFilter, null, isExport, null, dsFilter,
					toSave, false, reportType, printFromSource);
			}
			else if (toSave)
			{
				// nur die Eigenschaften (den Filter) des Berichts speichern
				using (TzQuery query = new TzQuery(TzCommand.CMD_REPORT_SETTINGS_SET))
				{
					foreach (DataTable table in dsFilter.Tables)
						query.DS.Tables.Add(table.Copy());
					using (TzQuery result = TzClient.Manager.ProcessQuery(query))
					{
						if (result.Result == TzCommandError.NoError)
						{
							if (reportType == TzReportType.Document && result.DS.Tables.Contains("Report"))
								TzClient.Manager.DocumentSaved(result.DS);
							if (tree != null)
								tree.GetReports();
						}
					}
				}
			}
		}

		/// <summary>
		/// Doppelklick auf einen Bericht (ZenveRa.TzReportTree meldet ihn hierher): seine Eigenschaften mit Vorschau; gedruckt
		/// wird mit den gewählten Eigenschaften (ohne das hatte die Berichtsseite keinen Weg zum Druck).
		/// </summary>
		protected override void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			TzReportInfo report = SelectedNode == null ? null : SelectedNode.Tag as TzReportInfo;
			if (report != null)
				ShowProperties(this, report.ID.GuidValue, -1, (TzReportType)report["reportType"].IntValue, true, false, null,
					TzReportPrintFromSource.ReportTree);
		}

		/// <summary>
		/// Menü "MWST-Periode speichern": die Eigenschaften der amtlichen MWST-Abrechnung (GL_VAT_OFFICIAL) mit Speichern
		/// und Vorschau; die Abrechnung wird mit den gewählten Eigenschaften gedruckt und gespeichert.
		/// </summary>
		public static void SaveVATOfficialReport()
		{
			if (TzClient.Manager == null || TzClient.Manager.VatPeriod == null)
				return;
			ShowProperties(Instance, Guid.Empty, -1, TzReportType.GL_VAT_OFFICIAL, true, false, null, TzReportPrintFromSource.ReportTree);
		}
		#endregion

		#region Antworten des Berichtsmanagers
		/// <summary>Ein Bericht (z.B. ein Dokument) wurde gespeichert: Berichtsliste neu holen.</summary>
		public void Manager_OnSaveReport(DataSet ds)
		{
			GetReports();
		}

		/// <summary>Ein Filter eines Berichts wurde gespeichert: Berichtsliste (mit den Filtern) neu holen.</summary>
		public void OnSaveFilter(TzDataRow filter)
		{
			GetReports();
		}
		#endregion
	}
}
