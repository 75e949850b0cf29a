#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Fragt beim Speichern einer Buchungsvorlage (TzTemplateManager) ihren Namen (Code, höchstens 22 Zeichen) und
	/// ihre Beschreibung; OK erst mit einem Namen.
	/// </summary>
	public class TzFormTemplateName : TzForm
	{
		#region Fields

		private TzLabel lbl_Name;
		private TzLabel lbl_Description;
		private TzTextBox tb_Name;
		private TzTextBox tb_Description;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		#endregion
		#region Constructor

		public TzFormTemplateName()
		{
		}

		#endregion
		#region Properties

		/// <summary>Der Name (Code) der Vorlage.</summary>
		public string TemplateName
		{
			get { return tb_Name.Text.Trim(); }
			set { tb_Name.Text = value; }
		}
		/// <summary>Die Beschreibung der Vorlage.</summary>
		public string Description
		{
			get { return tb_Description.Text.Trim(); }
			set { tb_Description.Text = value; }
		}

		#endregion
		#region Overrides

		protected override void InitForm()
		{
			base.InitForm();

			lbl_Name = new TzLabel();
			lbl_Description = new TzLabel();
			tb_Name = new TzTextBox();
			tb_Description = new TzTextBox();
			btn_OK = new TzButton();
			btn_Cancel = new TzButton();

			lbl_Name.SetBounds(12, 15, 100, 20);
			tb_Name.SetBounds(115, 12, 200, 20);
			tb_Name.MaxLength = 22;
			lbl_Description.SetBounds(12, 41, 100, 20);
			tb_Description.SetBounds(115, 38, 200, 20);
			tb_Description.MaxLength = 128;
			btn_OK.SetBounds(159, 72, 75, 23);
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Enabled = false;
			btn_Cancel.SetBounds(240, 72, 75, 23);
			btn_Cancel.DialogResult = DialogResult.Cancel;

			tb_Name.TextChanged += delegate { btn_OK.Enabled = TemplateName.Length > 0; };

			Controls.AddRange(new Control[] { lbl_Name, tb_Name, lbl_Description, tb_Description, btn_OK, btn_Cancel });
			AcceptButton = btn_OK;
			CancelButton = btn_Cancel;
			ClientSize = new Size(327, 107);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		protected override void Localization()
		{
			base.Localization();
			Text = TzLocalization.CreateText(101890, "Save template");
			lbl_Name.Text = TzLocalization.CreateText(101891, "Name:");
			lbl_Description.Text = TzLocalization.CreateText(101892, "Description:");
			btn_OK.TextID = 520000;
			btn_Cancel.TextID = 520001;
		}

		#endregion
	}
}
