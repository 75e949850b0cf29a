/*
 * Dialog that edits a file-deletion settings object in place: each checkbox, the day counter and
 * the mask box write their new value into the held settings the moment it changes, and Save or
 * Cancel only set the dialog result and close. The constructor that takes settings stores the
 * object first, then copies its five values into the controls, which fires the change handlers and
 * writes the same values back. The controls are created in InitializeComponent, which is reached
 * only through InitForm, so they exist in a constructor body only if InitForm ran during base().
 * Cancel does not roll back values already written.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// TzSetUpDeleterForm
    /// </summary>
    public class TzSetUpDeleterForm : TzForm
    {
        private IContainer components;
        private TzCheckBox chb_DeleteEmptyFolders;
        private TzCheckBox chb_DeleteSubFolders;
        private TzCheckBox chb_DeleteReadonly;
        private NumericUpDown num_FileAge;
        private TzLabel lb_DeleteFileAge;
        private TzLabel lbl_RemoveFileMask;
        private TextBox tb_FileMask;
        private Panel panel1;
        private Panel panel2;
        private TzButton btn_Cancel;
        private TzButton btn_Save;
        /// <summary>
        /// Starts as a fresh settings object so the handlers have a target when the parameterless
        /// constructor is used; the other constructor replaces it with the caller's instance.
        /// </summary>
        private TzFileDeleterSettings m_settings = new TzFileDeleterSettings();

        /// <summary>
        /// ConstructorEx
        /// </summary>
        public TzSetUpDeleterForm()
            : base()
        {
        }

        /// <summary>
        /// ConstructorEx
        /// </summary>
        /// <param name="settings">TzFileDeleterSettings</param>
        public TzSetUpDeleterForm(TzFileDeleterSettings settings)
            : base()
        {
            // Assigned before the controls are filled because setting Checked, Value and Text
            // raises the change handlers, which write into m_settings; in this order they write
            // into the caller's object, not the default one.
            m_settings = settings;
            chb_DeleteEmptyFolders.Checked = m_settings.DeleteEmptyFolders;
            chb_DeleteReadonly.Checked = m_settings.DeleteReadOnly;
            chb_DeleteSubFolders.Checked = m_settings.DeleteRecursively;
            // NumericUpDown rejects values outside its 1 to 36500 range with
            // ArgumentOutOfRangeException, so a stored age of 0 or less fails here.
            num_FileAge.Value = m_settings.DeleteFileAge;
            tb_FileMask.Text = m_settings.FileMask;
        }

        /// <summary>
        /// InitForm
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            // Creates every control and wires its handler; the constructor, Localization and the
            // handlers all reach the controls through fields that are set here.
            InitializeComponent();
        }

        /// <summary>
        /// Localizes all strings shown in the form.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            // The ids are set here, after the base localization has run, while InitializeComponent
            // leaves each TextID at 0.
            TextID = 150362;
            btn_Save.TextID = 520005;
            btn_Cancel.TextID = 520001;
            lbl_RemoveFileMask.TextID = 150363;
            lb_DeleteFileAge.TextID = 150364;
            chb_DeleteEmptyFolders.TextID = 150365;
            chb_DeleteSubFolders.TextID = 150366;
            chb_DeleteReadonly.TextID = 150367;
        }

        /// <summary>
        /// Check checbox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chb_DeleteEmptyFolders_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.DeleteEmptyFolders = chb_DeleteEmptyFolders.Checked;
        }

        /// <summary>
        /// Check checbox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chb_DeleteSubFolders_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.DeleteRecursively = chb_DeleteSubFolders.Checked;
        }

        /// <summary>
        /// Check checbox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void chb_DeleteReadonly_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.DeleteReadOnly = chb_DeleteReadonly.Checked;
        }

        /// <summary>
        /// File mask changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void tb_FileMask_TextChanged(object sender, EventArgs e)
        {
            m_settings.FileMask = tb_FileMask.Text;
        }

        /// <summary>
        /// "File age" value changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void num_FileAge_ValueChanged(object sender, EventArgs e)
        {
            // The control's range of 1 to 36500 fits in an int, so the cast keeps whole-number
            // values unchanged.
            m_settings.DeleteFileAge = (int)num_FileAge.Value;
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // The handlers have already changed the settings, so the dialog result is the only
            // thing that differs between Save and Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc leads to the same result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit Dispose, not from a finalizer,
            // then lets the base form release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzSetUpDeleterForm));
            chb_DeleteEmptyFolders = new TzCheckBox();
            chb_DeleteSubFolders = new TzCheckBox();
            chb_DeleteReadonly = new TzCheckBox();
            num_FileAge = new NumericUpDown();
            lb_DeleteFileAge = new TzLabel();
            lbl_RemoveFileMask = new TzLabel();
            tb_FileMask = new TextBox();
            panel1 = new Panel();
            panel2 = new Panel();
            btn_Cancel = new TzButton();
            btn_Save = new TzButton();
            ((ISupportInitialize)num_FileAge).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // chb_DeleteEmptyFolders
            // 
            chb_DeleteEmptyFolders.AutoSize = true;
            chb_DeleteEmptyFolders.Location = new System.Drawing.Point(12, 12);
            chb_DeleteEmptyFolders.Name = "chb_DeleteEmptyFolders";
            chb_DeleteEmptyFolders.Size = new System.Drawing.Size(122, 17);
            chb_DeleteEmptyFolders.TabIndex = 0;
            chb_DeleteEmptyFolders.TabStop = false;
            chb_DeleteEmptyFolders.Text = "Delete empty folders";
            chb_DeleteEmptyFolders.TextID = 0;
            chb_DeleteEmptyFolders.UseVisualStyleBackColor = true;
            chb_DeleteEmptyFolders.CheckedChanged += new EventHandler(chb_DeleteEmptyFolders_CheckedChanged);
            // 
            // chb_DeleteSubFolders
            // 
            chb_DeleteSubFolders.AutoSize = true;
            chb_DeleteSubFolders.Location = new System.Drawing.Point(12, 35);
            chb_DeleteSubFolders.Name = "chb_DeleteSubFolders";
            chb_DeleteSubFolders.Size = new System.Drawing.Size(143, 17);
            chb_DeleteSubFolders.TabIndex = 1;
            chb_DeleteSubFolders.TabStop = false;
            chb_DeleteSubFolders.Text = "Delete files in sub folders";
            chb_DeleteSubFolders.TextID = 0;
            chb_DeleteSubFolders.UseVisualStyleBackColor = true;
            chb_DeleteSubFolders.CheckedChanged += new EventHandler(chb_DeleteSubFolders_CheckedChanged);
            // 
            // chb_DeleteReadonly
            // 
            chb_DeleteReadonly.AutoSize = true;
            chb_DeleteReadonly.Location = new System.Drawing.Point(12, 58);
            chb_DeleteReadonly.Name = "chb_DeleteReadonly";
            chb_DeleteReadonly.Size = new System.Drawing.Size(124, 17);
            chb_DeleteReadonly.TabIndex = 2;
            chb_DeleteReadonly.TabStop = false;
            chb_DeleteReadonly.Text = "Delete read-only files";
            chb_DeleteReadonly.TextID = 0;
            chb_DeleteReadonly.UseVisualStyleBackColor = true;
            chb_DeleteReadonly.CheckedChanged += new EventHandler(chb_DeleteReadonly_CheckedChanged);
            // 
            // num_FileAge
            // 
            num_FileAge.Location = new System.Drawing.Point(200, 85);
            num_FileAge.Maximum = new decimal(new int[] {
            36500,
            0,
            0,
            0});
            num_FileAge.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            num_FileAge.Name = "num_FileAge";
            num_FileAge.Size = new System.Drawing.Size(78, 20);
            num_FileAge.TabIndex = 4;
            num_FileAge.Value = new decimal(new int[] {
            365,
            0,
            0,
            0});
            num_FileAge.ValueChanged += new EventHandler(num_FileAge_ValueChanged);
            // 
            // lb_DeleteFileAge
            // 
            lb_DeleteFileAge.AutoEllipsis = true;
            lb_DeleteFileAge.AutoSize = true;
            lb_DeleteFileAge.Location = new System.Drawing.Point(9, 87);
            lb_DeleteFileAge.Name = "lb_DeleteFileAge";
            lb_DeleteFileAge.Size = new System.Drawing.Size(126, 13);
            lb_DeleteFileAge.TabIndex = 3;
            lb_DeleteFileAge.Text = "Days age of deleted files:";
            lb_DeleteFileAge.TextID = 0;
            lb_DeleteFileAge.TooltipText = "";
            // 
            // lbl_RemoveFileMask
            // 
            lbl_RemoveFileMask.AutoEllipsis = true;
            lbl_RemoveFileMask.AutoSize = true;
            lbl_RemoveFileMask.Location = new System.Drawing.Point(9, 113);
            lbl_RemoveFileMask.Name = "lbl_RemoveFileMask";
            lbl_RemoveFileMask.Size = new System.Drawing.Size(93, 13);
            lbl_RemoveFileMask.TabIndex = 5;
            lbl_RemoveFileMask.Text = "Remove files filter:";
            lbl_RemoveFileMask.TextID = 0;
            lbl_RemoveFileMask.TooltipText = "";
            // 
            // tb_FileMask
            // 
            tb_FileMask.Location = new System.Drawing.Point(200, 110);
            tb_FileMask.Name = "tb_FileMask";
            tb_FileMask.Size = new System.Drawing.Size(78, 20);
            tb_FileMask.TabIndex = 6;
            tb_FileMask.Text = "*.xml;*.zip";
            tb_FileMask.TextChanged += new EventHandler(tb_FileMask_TextChanged);
            // 
            // panel1
            // 
            panel1.Controls.Add(chb_DeleteEmptyFolders);
            panel1.Controls.Add(tb_FileMask);
            panel1.Controls.Add(chb_DeleteSubFolders);
            panel1.Controls.Add(lbl_RemoveFileMask);
            panel1.Controls.Add(chb_DeleteReadonly);
            panel1.Controls.Add(lb_DeleteFileAge);
            panel1.Controls.Add(num_FileAge);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(284, 153);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(btn_Cancel);
            panel2.Controls.Add(btn_Save);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 153);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(284, 48);
            panel2.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(174, 13);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(100, 23);
            btn_Cancel.TabIndex = 1;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.TextID = 0;
            btn_Cancel.TooltipText = "";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += new EventHandler(btn_Cancel_Click);
            // 
            // btn_Save
            // 
            btn_Save.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btn_Save.BackColor = System.Drawing.SystemColors.Control;
            btn_Save.DialogResult = DialogResult.OK;
            btn_Save.Location = new System.Drawing.Point(68, 13);
            btn_Save.Name = "btn_Save";
            btn_Save.Size = new System.Drawing.Size(100, 23);
            btn_Save.TabIndex = 0;
            btn_Save.Text = "Save";
            btn_Save.TextID = 0;
            btn_Save.TooltipText = "";
            btn_Save.UseVisualStyleBackColor = true;
            btn_Save.Click += new EventHandler(btn_Save_Click);
            // 
            // TzSetUpDeleterForm
            // 
            AcceptButton = btn_Save;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(284, 201);
            Controls.Add(panel1);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximumSize = new System.Drawing.Size(300, 240);
            MinimumSize = new System.Drawing.Size(300, 240);
            Name = "TzSetUpDeleterForm";
            Text = "Set Up File Deletion";
            ((ISupportInitialize)num_FileAge).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
