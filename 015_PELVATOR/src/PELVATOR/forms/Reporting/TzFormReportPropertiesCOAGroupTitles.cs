using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Gruppentitel der Kontenplanberichte: je Gruppenebene (1 bis 5), ob der Titel der Gruppe vor und/oder nach
	/// ihren Konten gedruckt wird (Filterspalten titleBefore1..5 und titleAfter1..5 der Eigenschaften
	/// TzReportCOAPropertiesControl, TzReportCOAPeriodsPropertiesControl, TzReportCOAMultiAmountPropertiesControl).
	/// </summary>
	public class TzFormReportPropertiesCOAGroupTitles : TzForm
	{
		#region Fields

		private const int levels = 5;
		private TableLayoutPanel tlp_Levels;
		private readonly List<TzCheckBox> chb_Before = new List<TzCheckBox>();
		private readonly List<TzCheckBox> chb_After = new List<TzCheckBox>();
		private Panel pnl_Bottom;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion

		#region Overridables

		protected override void InitForm()
		{
			base.InitForm();

			tlp_Levels = new TableLayoutPanel();
			tlp_Levels.Name = "tlp_Levels";
			tlp_Levels.Dock = DockStyle.Fill;
			tlp_Levels.ColumnCount = 3;
			tlp_Levels.RowCount = levels + 1;
			tlp_Levels.Controls.Add(new TzLabel { Text = "Title before", AutoSize = true }, 1, 0);
			tlp_Levels.Controls.Add(new TzLabel { Text = "Title after", AutoSize = true }, 2, 0);
			for (int level = 1; level <= levels; level++)
			{
				TzCheckBox before = new TzCheckBox { Name = "chb_Before" + level, AutoSize = true };
				TzCheckBox after = new TzCheckBox { Name = "chb_After" + level, AutoSize = true };
				chb_Before.Add(before);
				chb_After.Add(after);
				tlp_Levels.Controls.Add(new TzLabel { Text = "Group level " + level, AutoSize = true }, 0, level);
				tlp_Levels.Controls.Add(before, 1, level);
				tlp_Levels.Controls.Add(after, 2, level);
			}

			btn_OK = new TzButton { Name = "btn_OK", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			btn_Cancel = new TzButton { Name = "btn_Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			pnl_Bottom = new Panel { Height = 30, Dock = DockStyle.Bottom };
			pnl_Bottom.Controls.Add(btn_OK);
			pnl_Bottom.Controls.Add(btn_Cancel);

			this.Controls.Add(tlp_Levels);
			this.Controls.Add(pnl_Bottom);
			this.AcceptButton = btn_OK;
			this.CancelButton = btn_Cancel;
			this.ClientSize = new System.Drawing.Size(360, 220);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Group titles";
		}

		protected override void Localization()
		{
			base.Localization();
			btn_OK.TextID = 520000;
			btn_Cancel.TextID = 520001;
		}

		#endregion

		#region Public

		/// <summary>Zeigt die Einstellungen der Ebenen (je Liste ein Eintrag pro Ebene).</summary>
		public new void Load(List<bool> titlesBefore, List<bool> titlesAfter)
		{
			for (int i = 0; i < levels; i++)
			{
				chb_Before[i].Checked = i < titlesBefore.Count && titlesBefore[i];
				chb_After[i].Checked = i < titlesAfter.Count && titlesAfter[i];
			}
		}

		/// <summary>Schreibt die gewählten Einstellungen zurück in die Listen des Berichts.</summary>
		public void Save(List<bool> titlesBefore, List<bool> titlesAfter)
		{
			titlesBefore.Clear();
			titlesAfter.Clear();
			for (int i = 0; i < levels; i++)
			{
				titlesBefore.Add(chb_Before[i].Checked);
				titlesAfter.Add(chb_After[i].Checked);
			}
		}

		#endregion
	}
}
