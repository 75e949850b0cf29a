/*
 * Edits one comment item held in COATreeItemInfo. GetData copies its name, lines-before count,
 * invisibility and page-break flags and remarks into the controls, and SaveData writes them back,
 * trimmed, before the base class saves. CheckData adds a non-empty name rule to the base checks,
 * and edits to the name re-check whether saving is allowed. InitEditor must run first, since it
 * builds every control the other methods use.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	public class TzCOACommentEditor : TzCOAElementEditor
	{
		#region Attributes

		private PelriDor.Line tzLine5;
		private PelriDor.TzLabel lbl_linesBefore;

		private PelriDor.TzTextBox edit_LinesBefore;
		private PelriDor.TzTextBox tb_Name;
		private PelriDor.TzTextBox tb_Remarks;
		
		private PelriDor.TzCheckBox chb_pageBefore;
		private PelriDor.TzCheckBox chb_isInvisible;
		private PelriDor.TzLabel lbl_Name;
		private PelriDor.Line line_Settings;
		private PelriDor.Line line_GeneralAttributes;
		private PelriDor.Line line_Remarks;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Properties

		public override TzHelpTopic HelpTopic 
			{ 
				get{ return TzHelpTopic.COA_COMMENTS; }
			}
	
		#endregion

		#region Constructor/Destructor

		public TzCOACommentEditor() : base()
		{
		
		}
		#endregion Constructor/Destructor

		#region Class Methods

		public override void InitEditor()
		{
			base.InitEditor();
			InitializeComponent();
		}

		#region Localization
		public override void Localization()
		{
			base.Localization();
			line_GeneralAttributes.TextID = 13904;
			line_Settings.TextID = 13905;
			line_Remarks.TextID = 17000;

			lbl_linesBefore.TextID = 13929;
			lbl_Name.TextID = 13908; 
			chb_isInvisible.TextID = 13927;
			chb_pageBefore.TextID = 13928;
		}
		#endregion

		public override void GetData(System.Data.DataSet ds)
		{
			try
			{
				// The unlock sits in finally so the lock is released even if a lookup below
				// throws.
				lockEvents.Lock();

				base.GetData(ds);

				DataTable dataTable = ds.Tables["Comment"];
				DataTable dataTableMaster = ds.Tables["MasterAccount"];

				tb_Name.Text = COATreeItemInfo["name"].StringTrimValue;
				// The box takes decimal input, so the stored integer goes in through DecimalValue
				// and is read back through IntValue in SaveData.
				edit_LinesBefore.DecimalValue = COATreeItemInfo["linesBefore"].IntValue;
				chb_isInvisible.Checked = COATreeItemInfo["isInvisible"].BooleanValue;
				chb_pageBefore.Checked = COATreeItemInfo["pageBefore"].BooleanValue;
				tb_Remarks.Text = COATreeItemInfo["remarks"].StringTrimValue;
			}
			finally
			{
				lockEvents.Unlock();
			}
		}

		public override bool SaveData()
		{    
			// The code field is blanked on every save, whatever it held before.
			COATreeItemInfo["code"].Value = "";
			COATreeItemInfo["name"].Value = tb_Name.Text.Trim();
			COATreeItemInfo["linesBefore"].Value = edit_LinesBefore.IntValue;
			COATreeItemInfo["pageBefore"].Value = chb_pageBefore.Checked;
			COATreeItemInfo["isInvisible"].Value = chb_isInvisible.Checked;
			COATreeItemInfo["remarks"].Value = tb_Remarks.Text.Trim();

			return  base.SaveData();
		}

		public override bool CheckData()
		{
			bool checkedOK = base.CheckData();

			// A name of only spaces counts as empty; the label turns red to flag it and back to
			// black once filled.
			if (tb_Name.Text.Trim() == String.Empty)
			{
				lbl_Name.ForeColor = Color.Red;
				checkedOK = false;
			}
			else
			{
				lbl_Name.ForeColor = Color.Black;
			}

			return checkedOK;
		}

		public override void SetupFocus()
		{
			base.SetupFocus();
			if (!beGenerated)
			{
				tb_Name.Focus();
			}
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}				
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only tb_Name.TextChanged is wired here, so check box and remarks edits don't re-evaluate
		/// saving.
		/// </summary>
		private void CheckControl_ValueChanged(object sender, System.EventArgs e)
		{
			this.CheckSaveEnabled();
		}

			#region Designer Functions
		/// <summary>
		/// Input limits set here: name 255 characters, remarks 256, lines-before 5.
		/// </summary>
		private void InitializeComponent()
		{
			this.tzLine5 = new PelriDor.Line();
			this.line_Settings = new PelriDor.Line();
			this.line_GeneralAttributes = new PelriDor.Line();
			this.line_Remarks = new PelriDor.Line();
			this.lbl_linesBefore = new PelriDor.TzLabel();
			this.edit_LinesBefore = new PelriDor.TzTextBox();
			this.tb_Name = new PelriDor.TzTextBox();
			this.tb_Remarks = new PelriDor.TzTextBox();
			this.chb_pageBefore = new PelriDor.TzCheckBox();
			this.chb_isInvisible = new PelriDor.TzCheckBox();
			this.lbl_Name = new PelriDor.TzLabel();
			this.panel_Main.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Main
			// 
			this.panel_Main.Controls.Add(this.tzLine5);
			this.panel_Main.Controls.Add(this.line_Settings);
			this.panel_Main.Controls.Add(this.line_GeneralAttributes);
			this.panel_Main.Controls.Add(this.line_Remarks);
			this.panel_Main.Controls.Add(this.lbl_linesBefore);
			this.panel_Main.Controls.Add(this.edit_LinesBefore);
			this.panel_Main.Controls.Add(this.tb_Name);
			this.panel_Main.Controls.Add(this.tb_Remarks);
			this.panel_Main.Controls.Add(this.chb_pageBefore);
			this.panel_Main.Controls.Add(this.chb_isInvisible);
			this.panel_Main.Controls.Add(this.lbl_Name);
			this.panel_Main.Size = new System.Drawing.Size(720, 280);
			// 
			// tzLine5
			// 
			this.tzLine5.Caption = "Balance";
			this.tzLine5.ForeColor = System.Drawing.Color.Blue;
			this.tzLine5.LineColor = System.Drawing.Color.DarkGray;
			this.tzLine5.LineOrientation = PelriDor.LineOrientation.Vertical;
			this.tzLine5.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.tzLine5.LineWidth = 1;
			this.tzLine5.Location = new System.Drawing.Point(370, 18);
			this.tzLine5.Name = "tzLine5";
			this.tzLine5.Size = new System.Drawing.Size(8, 261);
			this.tzLine5.TabIndex = 5;
			this.tzLine5.Text = "Balance";
			this.tzLine5.TextID = 0;
			// 
			// line_Settings
			// 
			this.line_Settings.Caption = "Settings";
			this.line_Settings.ForeColor = System.Drawing.Color.Blue;
			this.line_Settings.LineColor = System.Drawing.Color.DarkGray;
			this.line_Settings.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_Settings.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Settings.LineWidth = 1;
			this.line_Settings.Location = new System.Drawing.Point(384, 6);
			this.line_Settings.Name = "line_Settings";
			this.line_Settings.Size = new System.Drawing.Size(319, 18);
			this.line_Settings.TabIndex = 6;
			this.line_Settings.Text = "Settings";
			this.line_Settings.TextID = 0;
			// 
			// line_GeneralAttributes
			// 
			this.line_GeneralAttributes.Caption = "General Attributes";
			this.line_GeneralAttributes.ForeColor = System.Drawing.Color.Blue;
			this.line_GeneralAttributes.LineColor = System.Drawing.Color.DarkGray;
			this.line_GeneralAttributes.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_GeneralAttributes.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_GeneralAttributes.LineWidth = 1;
			this.line_GeneralAttributes.Location = new System.Drawing.Point(8, 3);
			this.line_GeneralAttributes.Name = "line_GeneralAttributes";
			this.line_GeneralAttributes.Size = new System.Drawing.Size(356, 18);
			this.line_GeneralAttributes.TabIndex = 0;
			this.line_GeneralAttributes.Text = "General Attributes";
			this.line_GeneralAttributes.TextID = 0;
			// 
			// line_Remarks
			// 
			this.line_Remarks.Caption = "Remarks";
			this.line_Remarks.ForeColor = System.Drawing.Color.Blue;
			this.line_Remarks.LineColor = System.Drawing.Color.DarkGray;
			this.line_Remarks.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line_Remarks.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Remarks.LineWidth = 1;
			this.line_Remarks.Location = new System.Drawing.Point(8, 48);
			this.line_Remarks.Name = "line_Remarks";
			this.line_Remarks.Size = new System.Drawing.Size(356, 18);
			this.line_Remarks.TabIndex = 3;
			this.line_Remarks.Text = "Remarks";
			this.line_Remarks.TextID = 0;
			// 
			// lbl_linesBefore
			// 
			this.lbl_linesBefore.ForeColor = System.Drawing.Color.Black;
			this.lbl_linesBefore.Location = new System.Drawing.Point(448, 79);
			this.lbl_linesBefore.Name = "lbl_linesBefore";
			this.lbl_linesBefore.Size = new System.Drawing.Size(255, 18);
			this.lbl_linesBefore.TabIndex = 10;
			this.lbl_linesBefore.Text = "Number of Lines Before Item";
			this.lbl_linesBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_linesBefore.TextID = 0;
			this.lbl_linesBefore.TooltipText = "";
			// 
			// edit_LinesBefore
			// 
			this.edit_LinesBefore.AllowPaste = true;
			this.edit_LinesBefore.InputType = PelriDor.TzInputType.Decimal;
			this.edit_LinesBefore.Location = new System.Drawing.Point(392, 75);
			this.edit_LinesBefore.MaxLength = 5;
			this.edit_LinesBefore.Name = "edit_LinesBefore";
			this.edit_LinesBefore.Size = new System.Drawing.Size(54, 20);
			this.edit_LinesBefore.TabIndex = 9;
			this.edit_LinesBefore.Text = "0";
			this.edit_LinesBefore.WithTooltip = true;
			// 
			// tb_Name
			// 
			this.tb_Name.AllowPaste = true;
			this.tb_Name.Location = new System.Drawing.Point(120, 24);
			this.tb_Name.MaxLength = 255;
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Size = new System.Drawing.Size(244, 20);
			this.tb_Name.TabIndex = 2;
			this.tb_Name.WithTooltip = true;
			this.tb_Name.TextChanged += new System.EventHandler(this.CheckControl_ValueChanged);
			// 
			// tb_Remarks
			// 
			this.tb_Remarks.AllowPaste = true;
			this.tb_Remarks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tb_Remarks.Location = new System.Drawing.Point(16, 72);
			this.tb_Remarks.MaxLength = 256;
			this.tb_Remarks.Multiline = true;
			this.tb_Remarks.Name = "tb_Remarks";
			this.tb_Remarks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tb_Remarks.Size = new System.Drawing.Size(348, 188);
			this.tb_Remarks.TabIndex = 4;
			this.tb_Remarks.WithTooltip = true;
			// 
			// chb_pageBefore
			// 
			this.chb_pageBefore.ForeColor = System.Drawing.Color.Black;
			this.chb_pageBefore.Location = new System.Drawing.Point(392, 51);
			this.chb_pageBefore.Name = "chb_pageBefore";
			this.chb_pageBefore.Size = new System.Drawing.Size(311, 24);
			this.chb_pageBefore.TabIndex = 8;
			this.chb_pageBefore.TabStop = false;
			this.chb_pageBefore.Text = "Page Break Before Item";
			this.chb_pageBefore.TextID = 0;
			// 
			// chb_isInvisible
			// 
			this.chb_isInvisible.ForeColor = System.Drawing.Color.Black;
			this.chb_isInvisible.Location = new System.Drawing.Point(392, 27);
			this.chb_isInvisible.Name = "chb_isInvisible";
			this.chb_isInvisible.Size = new System.Drawing.Size(311, 24);
			this.chb_isInvisible.TabIndex = 7;
			this.chb_isInvisible.TabStop = false;
			this.chb_isInvisible.Text = "Invisible in Reporting";
			this.chb_isInvisible.TextID = 0;
			// 
			// lbl_Name
			// 
			this.lbl_Name.ForeColor = System.Drawing.Color.Black;
			this.lbl_Name.Location = new System.Drawing.Point(8, 24);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(104, 18);
			this.lbl_Name.TabIndex = 1;
			this.lbl_Name.Text = "Name";
			this.lbl_Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_Name.TextID = 0;
			this.lbl_Name.TooltipText = "";
			// 
			// TzCOACommentEditor
			// 
			this.MinimumSize = new System.Drawing.Size(720, 320);
			this.Name = "TzCOACommentEditor";
			this.Size = new System.Drawing.Size(720, 320);
			this.panel_Main.ResumeLayout(false);
			this.panel_Main.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Designer Functions
	}
}
