using System;

using IxtaVik;

namespace PelvaTor {
    /// <summary>
    /// Dialog for creating a new chart of accounts, either empty or as a copy.
    /// </summary>
    public partial class TzFormCOAWizard : PelriDor.TzForm {
         
        private void InitializeComponent() 
		{
			this.tb_COAName = new PelriDor.TzTextBox();
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.lbl_COAName = new PelriDor.TzLabel();
			this.rb_Copy = new PelriDor.TzRadioButton();
			this.rb_New = new PelriDor.TzRadioButton();
			this.SuspendLayout();
			// 
			// tb_COAName
			// 
			this.tb_COAName.AllowPaste = true;
			this.tb_COAName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tb_COAName.Location = new System.Drawing.Point(104, 48);
			this.tb_COAName.Name = "tb_COAName";
			this.tb_COAName.Size = new System.Drawing.Size(198, 20);
			this.tb_COAName.TabIndex = 3;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(222, 80);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 24);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = false;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(134, 80);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(80, 24);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = false;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// lbl_COAName
			// 
			this.lbl_COAName.AutoEllipsis = false;
			this.lbl_COAName.Location = new System.Drawing.Point(8, 48);
			this.lbl_COAName.Name = "lbl_COAName";
			this.lbl_COAName.Size = new System.Drawing.Size(88, 18);
			this.lbl_COAName.TabIndex = 2;
			this.lbl_COAName.Text = "COA Name";
			this.lbl_COAName.TextID = 0;
			this.lbl_COAName.TooltipText = "";
			// 
			// rb_Copy
			// 
			this.rb_Copy.Location = new System.Drawing.Point(168, 12);
			this.rb_Copy.Name = "rb_Copy";
			this.rb_Copy.Size = new System.Drawing.Size(134, 24);
			this.rb_Copy.TabIndex = 0;
			this.rb_Copy.Text = "Copy COA";
			this.rb_Copy.TextID = 0;
			// 
			// rb_New
			// 
			this.rb_New.Checked = true;
			this.rb_New.Location = new System.Drawing.Point(11, 12);
			this.rb_New.Name = "rb_New";
			this.rb_New.Size = new System.Drawing.Size(150, 24);
			this.rb_New.TabIndex = 1;
			this.rb_New.TabStop = true;
			this.rb_New.Text = "New COA";
			this.rb_New.TextID = 0;
			// 
			// TzFormCOAWizard
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(314, 116);
			this.Controls.Add(this.rb_Copy);
			this.Controls.Add(this.rb_New);
			this.Controls.Add(this.tb_COAName);
			this.Controls.Add(this.lbl_COAName);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TzFormCOAWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Create New Chart of Accounts As...";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
    }
}
