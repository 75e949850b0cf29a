using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Basis der Bearbeitungsfenster (Mandant, Geschäftsjahr, Partei, ...): ein ToolStripContainer füllt das Fenster,
	/// sein Inhalt ist panel_Editor mit den Feldern des Nachfahren; unten zeigt eine Statuszeile, wer den Datensatz
	/// wann zuletzt geändert hat (FillModifyInfo). Die Nachfahren rufen base.InitForm() vor InitializeComponent().
	/// </summary>
	public class TzFormModify : TzForm
	{
		#region Fields

		protected ToolStripContainer toolStripContainer;
		protected Panel panel_Editor;
		private StatusStrip statusStrip;
		protected ToolStripStatusLabel lbl_ModifyInfo;

		#endregion

		#region Constructor

		public TzFormModify()
			: base()
		{
		}

		#endregion

		#region Overridables

		/// <summary>
		/// Legt Container, Editorfläche und Statuszeile an; danach baut der Nachfahre seine Felder hinein.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();

			toolStripContainer = new ToolStripContainer();
			panel_Editor = new Panel();
			statusStrip = new StatusStrip();
			lbl_ModifyInfo = new ToolStripStatusLabel();

			toolStripContainer.SuspendLayout();
			toolStripContainer.Name = "toolStripContainer";
			toolStripContainer.Dock = DockStyle.Fill;

			panel_Editor.Name = "panel_Editor";
			panel_Editor.Dock = DockStyle.Fill;
			toolStripContainer.ContentPanel.Controls.Add(panel_Editor);

			lbl_ModifyInfo.Name = "lbl_ModifyInfo";
			lbl_ModifyInfo.Spring = true;
			lbl_ModifyInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			statusStrip.Name = "statusStrip";
			statusStrip.Dock = DockStyle.None;
			statusStrip.SizingGrip = false;
			statusStrip.Items.Add(lbl_ModifyInfo);
			toolStripContainer.BottomToolStripPanel.Controls.Add(statusStrip);

			this.Controls.Add(toolStripContainer);
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
		}

		#endregion

		#region Modify info

		/// <summary>
		/// Neuer Datensatz: keine Änderungsangaben.
		/// </summary>
		protected void FillModifyInfo()
		{
			lbl_ModifyInfo.Text = string.Empty;
		}

		/// <summary>
		/// Zeigt, wer den Datensatz wann zuletzt geändert hat.
		/// </summary>
		protected void FillModifyInfo(string user, DateTime date)
		{
			if (string.IsNullOrEmpty(user) && date == DateTime.MinValue)
			{
				FillModifyInfo();
				return;
			}
			// Benutzer und Zeitpunkt der letzten Änderung (ohne eigenen Text: die Originaltexte fehlen)
			lbl_ModifyInfo.Text = (user ?? string.Empty).Trim()
				+ (date == DateTime.MinValue ? string.Empty : "  " + date.ToString("g"));
		}

		#endregion
	}
}
