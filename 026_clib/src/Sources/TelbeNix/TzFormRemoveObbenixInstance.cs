/*
 * Asks the user to confirm removing an instance and collects two options, deleting its database
 * and deleting its files, both checked by default. OK and Cancel close the dialog through their
 * DialogResult values, without click handlers, and the caller reads DeleteDB and DeleteFiles
 * afterwards.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DradeRia;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
	/// <summary>
	/// Asks whether an instance should be removed.
	/// </summary>
	public class TzFormRemoveObbenixInstance : TzForm
	{
		private System.ComponentModel.IContainer components;
		private TzLabel lblQuestion;
		private TzCheckBox chb_DeleteInstanceFiles;
		private TzCheckBox chb_DeleteDatabase;
		private TzGroupBox gbRemoveInstanceOptions;
		private TzButton btn_OK;
		private TzButton btn_Cancel;

		/// <summary>
		/// Delete the instance database?
		/// </summary>
		public bool DeleteDB
		{
			// Reads the checkbox directly, so it works only after InitForm has created the
			// controls.
			get { return chb_DeleteDatabase.Checked; }
		}
		/// <summary>
		/// Delete the instance files?
		/// </summary>
		public bool DeleteFiles
		{
			get { return chb_DeleteInstanceFiles.Checked; }
		}

		public override bool IsConfigActive
		{
			get { return false; }
		}

		public override TzHelpTopic HelpTopic
		{
			get { return TzHelpTopic.tpRemoveObbenixInstance; }
		}

		public TzFormRemoveObbenixInstance()
		{

		}

		protected override void InitForm()
		{
			base.InitForm();
			// The controls are created here, not in the constructor, so the TextID assignments
			// below must come after this call.
			InitializeComponent();

			this.TextID = /*Obbenix Instance*/302137;
			lblQuestion.TextID = /*Do you want to remove Obbenix Instance?*/302138;
			gbRemoveInstanceOptions.TextID = /*Remove Instance Options*/302132;
			chb_DeleteDatabase.TextID = /*Delete Instance DataBase*/302133;
			chb_DeleteInstanceFiles.TextID = /*Delete Instance Files*/302134;
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblQuestion = new PelriDor.TzLabel();
			this.chb_DeleteInstanceFiles = new PelriDor.TzCheckBox();
			this.chb_DeleteDatabase = new PelriDor.TzCheckBox();
			this.gbRemoveInstanceOptions = new PelriDor.TzGroupBox();
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.gbRemoveInstanceOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.AutoEllipsis = true;
			this.lblQuestion.AutoSize = true;
			this.lblQuestion.Location = new System.Drawing.Point(11, 10);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(197, 13);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Do you want to remove Obbenix Instance?";
			this.lblQuestion.TextID = 0;
			this.lblQuestion.TooltipText = "";
			// 
			// chb_DeleteInstanceFiles
			// 
			this.chb_DeleteInstanceFiles.Checked = true;
			this.chb_DeleteInstanceFiles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_DeleteInstanceFiles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chb_DeleteInstanceFiles.Location = new System.Drawing.Point(11, 40);
			this.chb_DeleteInstanceFiles.Name = "chb_DeleteInstanceFiles";
			this.chb_DeleteInstanceFiles.Size = new System.Drawing.Size(266, 24);
			this.chb_DeleteInstanceFiles.TabIndex = 10;
			this.chb_DeleteInstanceFiles.TabStop = false;
			this.chb_DeleteInstanceFiles.Text = "Delete Instance Files";
			this.chb_DeleteInstanceFiles.TextID = 0;
			// 
			// chb_DeleteDatabase
			// 
			this.chb_DeleteDatabase.Checked = true;
			this.chb_DeleteDatabase.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_DeleteDatabase.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chb_DeleteDatabase.Location = new System.Drawing.Point(11, 19);
			this.chb_DeleteDatabase.Name = "chb_DeleteDatabase";
			this.chb_DeleteDatabase.Size = new System.Drawing.Size(266, 24);
			this.chb_DeleteDatabase.TabIndex = 9;
			this.chb_DeleteDatabase.TabStop = false;
			this.chb_DeleteDatabase.Text = "Delete Instance DataBase";
			this.chb_DeleteDatabase.TextID = 0;
			// 
			// gbRemoveInstanceOptions
			// 
			this.gbRemoveInstanceOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbRemoveInstanceOptions.Controls.Add(this.chb_DeleteDatabase);
			this.gbRemoveInstanceOptions.Controls.Add(this.chb_DeleteInstanceFiles);
			this.gbRemoveInstanceOptions.ForeColor = System.Drawing.Color.Blue;
			this.gbRemoveInstanceOptions.Location = new System.Drawing.Point(4, 32);
			this.gbRemoveInstanceOptions.Name = "gbRemoveInstanceOptions";
			this.gbRemoveInstanceOptions.Size = new System.Drawing.Size(298, 68);
			this.gbRemoveInstanceOptions.TabIndex = 8;
			this.gbRemoveInstanceOptions.TabStop = false;
			this.gbRemoveInstanceOptions.Text = "Remove Instance Options";
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(121, 109);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(88, 23);
			this.btn_OK.TabIndex = 12;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(213, 109);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
			this.btn_Cancel.TabIndex = 11;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			// 
			// TzFormRemoveObbenixInstance
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(304, 138);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.gbRemoveInstanceOptions);
			this.Controls.Add(this.lblQuestion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximumSize = new System.Drawing.Size(320, 172);
			this.MinimumSize = new System.Drawing.Size(320, 172);
			this.Name = "TzFormRemoveObbenixInstance";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Obbenix Instance";
			this.gbRemoveInstanceOptions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
