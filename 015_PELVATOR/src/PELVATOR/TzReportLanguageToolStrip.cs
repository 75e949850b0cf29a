#region using
using System;
using System.Data;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;
#endregion

namespace PelvaTor
{
	/// <summary>
	/// Werkzeugleiste der Berichtsseite (TzReportNavPane): Auswahl der Berichtssprache aus den Sprachen der
	/// Berichtsliste (Tabelle RepLanguage); ein Wechsel setzt die Berichtssprache des Mandanten und holt die Berichte
	/// des Baums in dieser Sprache neu.
	/// </summary>
	public class TzReportLanguageToolStrip : TzToolStrip
	{
		private readonly TzReportTree tree;
		private readonly ToolStripComboBox cmb_Languages = new ToolStripComboBox();
		private bool locked;

		// Eintrag der Auswahl: ID und Name (Sprache und Code)
		private class LanguageItem
		{
			public readonly int ID;
			private readonly string text;
			public LanguageItem(int id, string text) { ID = id; this.text = text; }
			public override string ToString() { return text; }
		}

		public TzReportLanguageToolStrip(TzReportTree tree)
		{
			this.tree = tree;
			GripStyle = ToolStripGripStyle.Hidden;
			cmb_Languages.DropDownStyle = ComboBoxStyle.DropDownList;
			cmb_Languages.SelectedIndexChanged += new EventHandler(cmb_Languages_SelectedIndexChanged);
			Items.Add(cmb_Languages);
		}

		/// <summary>Füllt die Auswahl mit den Berichtssprachen und wählt die aktuelle.</summary>
		public void LoadLanguages(DataTable table)
		{
			if (table == null)
				return;
			locked = true;
			try
			{
				cmb_Languages.Items.Clear();
				int currentID = TzClient.Instance != null ? TzClient.Instance.ReportLanguageFID : -1;
				foreach (DataRow dr in table.Rows)
				{
					TzRepLanguageDataRow row = new TzRepLanguageDataRow();
					row.Import(dr);
					string code = row[TzRepLanguageFilter.Code].StringTrimValue;
					string text = row[TzRepLanguageFilter.LanguageName].StringTrimValue + (code.Length > 0 ? " (" + code + ")" : "");
					int index = cmb_Languages.Items.Add(new LanguageItem(row[TzRepLanguageFilter.ID].IntValue, text));
					if (row[TzRepLanguageFilter.ID].IntValue == currentID)
						cmb_Languages.SelectedIndex = index;
				}
			}
			finally
			{
				locked = false;
			}
		}

		private void cmb_Languages_SelectedIndexChanged(object sender, EventArgs e)
		{
			LanguageItem item = cmb_Languages.SelectedItem as LanguageItem;
			if (locked || item == null || TzClient.Instance == null || TzClient.Instance.ReportLanguageFID == item.ID)
				return;
			TzClient.Instance.ReportLanguageFID = item.ID;
			if (tree != null)
				tree.GetReports();
		}
	}
}
