/*
 * Dialog for setting a filter on a dock group and a date range. Each checkbox enables its own
 * inputs, and Disable Filter clears both checkboxes. OK and Cancel close the dialog with the
 * matching DialogResult. The two date pickers limit each other so the range cannot be inverted.
 * The filter controls are public so their state can be read from outside.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaTor
{
	public class TzFormRecoilFilter : PelriDor.TzForm
	{
		#region  OBBENIX Code 

		PelriDor.TzLabel      lbl_From; 
		PelriDor.TzLabel      lbl_To; 
		public PelriDor.TzLabel      lbl_DockGroup; 
		public PelriDor.TzCheckBox chb_Date; 
		public PelriDor.TzCheckBox chb_DockGroup; 
		PelriDor.TzButton	  btn_Disable;
		PelriDor.TzButton     btn_OK; 
		PelriDor.TzButton     btn_Cancel; 
		public PelriDor.TzDateTimePicker dtp_MaxDate; 
		public PelriDor.TzDateTimePicker dtp_MinDate; 
		public PelriDor.TzTextBox   tb_DockGroup; 

		public TzFormRecoilFilter()
		{
		}

		protected override void InitForm()
		{
			// The base initialization runs before the controls are built.
			base.InitForm();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void DoneForm()
		{
			base.DoneForm();
		}


		/// <summary>
		/// Localize All Texts of Screen
		/// </summary>
		protected override void Localization()
		{
			base.Localization();
			TextID				= 999;
			lbl_From.TextID		= 999;
			lbl_To.TextID		= 999;
			lbl_DockGroup.TextID		= 999;
			chb_Date.TextID		    = 999;
			chb_DockGroup.TextID		    = 999;
			btn_Disable.TextID	= 999;
			btn_OK.TextID		= 999;
			btn_Cancel.TextID	= 999;
		}
		#endregion


		private void chb_DockGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			tb_DockGroup.Enabled = chb_DockGroup.Checked;
		}

		private void btn_Disable_Click(object sender, System.EventArgs e)
		{
			// Unchecking goes through the CheckedChanged handlers wired in InitializeComponent,
			// which also disable the text box and both pickers.
			chb_DockGroup.Checked = false;
			chb_Date.Checked = false;
		}

		private void chb_Date_CheckedChanged(object sender, System.EventArgs e)
		{
			dtp_MaxDate.Enabled = dtp_MinDate.Enabled = chb_Date.Checked;
		}

		private void dtp_MinDate_ValueChanged(object sender, System.EventArgs e)
		{
			// For example, choosing 10 March as From makes 10 March the earliest allowed To date.
			dtp_MaxDate.MinValue = dtp_MinDate.Value;	
		}

		private void dtp_MaxDate_ValueChanged(object sender, System.EventArgs e)
		{
			// This mirrors the From handler, so the From date can never be later than the To date.
			dtp_MinDate.MaxValue = dtp_MaxDate.Value;		
		}

		#region Designer Generated Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl_DockGroup = new PelriDor.TzLabel();
			this.btn_Disable = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.chb_DockGroup = new PelriDor.TzCheckBox();
			this.tb_DockGroup = new PelriDor.TzTextBox();
			this.chb_Date = new PelriDor.TzCheckBox();
			this.dtp_MaxDate = new PelriDor.TzDateTimePicker();
			this.dtp_MinDate = new PelriDor.TzDateTimePicker();
			this.lbl_From = new PelriDor.TzLabel();
			this.lbl_To = new PelriDor.TzLabel();
			this.SuspendLayout();
			// 
			// lbl_DockGroup
			// 
			this.lbl_DockGroup.AutoEllipsis = false;
			this.lbl_DockGroup.Location = new System.Drawing.Point(8, 40);
			this.lbl_DockGroup.Name = "lbl_DockGroup";
			this.lbl_DockGroup.Size = new System.Drawing.Size(160, 23);
			this.lbl_DockGroup.TabIndex = 0;
			this.lbl_DockGroup.Text = "Dock Group";
			this.lbl_DockGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_DockGroup.TextID = 0;
			this.lbl_DockGroup.TooltipText = "";
			// 
			// btn_Disable
			// 
			this.btn_Disable.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_Disable.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Disable.Location = new System.Drawing.Point(8, 174);
			this.btn_Disable.Name = "btn_Disable";
			this.btn_Disable.Size = new System.Drawing.Size(96, 23);
			this.btn_Disable.TabIndex = 1;
			this.btn_Disable.Text = "Disable Filter";
			this.btn_Disable.TextID = 0;
			this.btn_Disable.TooltipText = "";
			this.btn_Disable.UseVisualStyleBackColor = false;
			this.btn_Disable.Click += new System.EventHandler(this.btn_Disable_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(150, 174);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(238, 174);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// chb_DockGroup
			// 
			this.chb_DockGroup.Location = new System.Drawing.Point(8, 8);
			this.chb_DockGroup.Name = "chb_DockGroup";
			this.chb_DockGroup.Size = new System.Drawing.Size(272, 24);
			this.chb_DockGroup.TabIndex = 4;
			this.chb_DockGroup.TabStop = false;
			this.chb_DockGroup.Text = "Filter in Dock Group";
			this.chb_DockGroup.TextID = 0;
			this.chb_DockGroup.CheckedChanged += new System.EventHandler(this.chb_DockGroup_CheckedChanged);
			// 
			// tb_DockGroup
			// 
			this.tb_DockGroup.AllowPaste = true;
			this.tb_DockGroup.Location = new System.Drawing.Point(176, 40);
			this.tb_DockGroup.Name = "tb_DockGroup";
			this.tb_DockGroup.Size = new System.Drawing.Size(100, 20);
			this.tb_DockGroup.TabIndex = 5;
			// 
			// chb_Date
			// 
			this.chb_Date.Location = new System.Drawing.Point(8, 72);
			this.chb_Date.Name = "chb_Date";
			this.chb_Date.Size = new System.Drawing.Size(272, 24);
			this.chb_Date.TabIndex = 6;
			this.chb_Date.TabStop = false;
			this.chb_Date.Text = "Filter on Dates";
			this.chb_Date.TextID = 0;
			this.chb_Date.CheckedChanged += new System.EventHandler(this.chb_Date_CheckedChanged);
			// 
			// dtp_MaxDate
			// 
			this.dtp_MaxDate.Location = new System.Drawing.Point(184, 120);
			this.dtp_MaxDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_MaxDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_MaxDate.Name = "dtp_MaxDate";
			this.dtp_MaxDate.ReadOnly = false;
			this.dtp_MaxDate.Size = new System.Drawing.Size(96, 21);
			this.dtp_MaxDate.TabIndex = 7;
			this.dtp_MaxDate.Value = new System.DateTime(2005, 6, 6, 15, 26, 15, 218);
			this.dtp_MaxDate.ValueChanged += new System.EventHandler(this.dtp_MaxDate_ValueChanged);
			// 
			// dtp_MinDate
			// 
			this.dtp_MinDate.Location = new System.Drawing.Point(24, 120);
			this.dtp_MinDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_MinDate.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtp_MinDate.Name = "dtp_MinDate";
			this.dtp_MinDate.ReadOnly = false;
			this.dtp_MinDate.Size = new System.Drawing.Size(96, 21);
			this.dtp_MinDate.TabIndex = 8;
			this.dtp_MinDate.Value = new System.DateTime(2005, 6, 6, 15, 26, 17, 421);
			this.dtp_MinDate.ValueChanged += new System.EventHandler(this.dtp_MinDate_ValueChanged);
			// 
			// lbl_From
			// 
			this.lbl_From.AutoEllipsis = false;
			this.lbl_From.Location = new System.Drawing.Point(24, 104);
			this.lbl_From.Name = "lbl_From";
			this.lbl_From.Size = new System.Drawing.Size(128, 18);
			this.lbl_From.TabIndex = 9;
			this.lbl_From.Text = "From";
			this.lbl_From.TextID = 0;
			this.lbl_From.TooltipText = "";
			// 
			// lbl_To
			// 
			this.lbl_To.AutoEllipsis = false;
			this.lbl_To.Location = new System.Drawing.Point(184, 104);
			this.lbl_To.Name = "lbl_To";
			this.lbl_To.Size = new System.Drawing.Size(112, 18);
			this.lbl_To.TabIndex = 10;
			this.lbl_To.Text = "To";
			this.lbl_To.TextID = 0;
			this.lbl_To.TooltipText = "";
			// 
			// TzFormRecoilFilter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(322, 208);
			this.Controls.Add(this.lbl_To);
			this.Controls.Add(this.lbl_From);
			this.Controls.Add(this.dtp_MinDate);
			this.Controls.Add(this.dtp_MaxDate);
			this.Controls.Add(this.chb_Date);
			this.Controls.Add(this.tb_DockGroup);
			this.Controls.Add(this.chb_DockGroup);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Disable);
			this.Controls.Add(this.lbl_DockGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TzFormRecoilFilter";
			this.Text = "Set Filter";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
