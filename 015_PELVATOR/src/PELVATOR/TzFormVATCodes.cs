using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Auswahl der MWST-Codes einer MWST-Gruppe im MWST-Assistenten (tzFormVATWizard): die aktiven Codes der neuen
	/// Periode zum Anhaken, die bisher zugeordneten angehakt; OK liefert die angehakten in list_selectedCodes.
	/// </summary>
	public class TzFormVATCodes : TzForm
	{
		#region controls

		private CheckedListBox clb_Codes;
		private TzButton btn_OK;
		private TzButton btn_Cancel;
		private Panel panelBottom;

		#endregion

		/// <summary>Die angehakten MWST-Codes (nach OK).</summary>
		public List<string> list_selectedCodes = new List<string>();

		public TzFormVATCodes(List<string> codes, List<string> selectedCodes) : base()
		{
			clb_Codes.BeginUpdate();
			foreach (string code in codes)
			{
				clb_Codes.Items.Add(code, selectedCodes != null && selectedCodes.Contains(code));
			}
			clb_Codes.EndUpdate();
		}

		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			list_selectedCodes = new List<string>();
			foreach (object item in clb_Codes.CheckedItems)
			{
				list_selectedCodes.Add(Convert.ToString(item));
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Designer Generated Code

		private void InitializeComponent()
		{
			this.clb_Codes = new CheckedListBox();
			this.panelBottom = new Panel();
			this.btn_OK = new TzButton();
			this.btn_Cancel = new TzButton();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// clb_Codes
			// 
			this.clb_Codes.CheckOnClick = true;
			this.clb_Codes.Dock = DockStyle.Fill;
			this.clb_Codes.IntegralHeight = false;
			this.clb_Codes.Name = "clb_Codes";
			this.clb_Codes.TabIndex = 0;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.btn_OK);
			this.panelBottom.Controls.Add(this.btn_Cancel);
			this.panelBottom.Dock = DockStyle.Bottom;
			this.panelBottom.Height = 40;
			this.panelBottom.Name = "panelBottom";
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btn_OK.Location = new System.Drawing.Point(96, 8);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(88, 24);
			this.btn_OK.TabIndex = 1;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 520000;
			this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(190, 8);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 520001;
			// 
			// TzFormVATCodes
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(286, 300);
			this.Controls.Add(this.clb_Codes);
			this.Controls.Add(this.panelBottom);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TzFormVATCodes";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "VAT codes";
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
