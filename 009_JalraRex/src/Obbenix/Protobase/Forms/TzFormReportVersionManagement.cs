/*
 * A fixed-size dialog that shows the database's report version next to the server's and asks the
 * user what to do with the new reports. The caller passes both versions to the constructor, shows
 * the dialog and reads the choice from DialogResult. Import gives OK, Import Later gives Cancel
 * and Do Not Import gives Ignore.
 */
namespace JalraRex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using JalraRex.Properties;
    using System.ComponentModel;
    using PelriDor;
    using IxtaVik;

    internal class TzFormReportVersionManagement : TzForm
    {
        private IContainer components;
        private TzLabel lbDescription;
        private TzTextBox tb_ServerVersion;
        private TzLabel lbl_ServerVersionText;
        private TzLabel lbl_DBVersion;
        private TzTextBox tb_DbVersion;
        private TzButton btnImport;
        private TzButton btnImportLater;
        private TzButton btnDontImport;

        internal TzFormReportVersionManagement(TzVersion ServerReportVerion, TzVersion DBReportVersion)
        {
            InitializeComponent();
            tb_ServerVersion.Text = ServerReportVerion.ToString();
            tb_DbVersion.Text = DBReportVersion.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Localization()
        {
            base.Localization();
            // Gives the form and every label and button a TextID. The two version text boxes get
            // none, because they display the values set in the constructor.
            TextID = 274000;
            lbl_DBVersion.TextID = 274003;
            lbDescription.TextID = 274001;
            lbl_ServerVersionText.TextID = 274002;
            btnDontImport.TextID = 274006;
            btnImport.TextID = 274004;
            btnImportLater.TextID = 274005;
        }

        /// <summary>
        /// Both version boxes are disabled and read-only, so the dialog only displays the versions.
        /// The three buttons share one row at y = 0x67.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormReportVersionManagement));
            this.lbDescription = new TzLabel();
            this.tb_ServerVersion = new TzTextBox();
            this.lbl_ServerVersionText = new TzLabel();
            this.lbl_DBVersion = new TzLabel();
            this.tb_DbVersion = new TzTextBox();
            this.btnImport = new TzButton();
            this.btnImportLater = new TzButton();
            this.btnDontImport = new TzButton();
            base.SuspendLayout();
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new Point(12, 9);
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new Size(155, 18);
            this.lbDescription.TabIndex = 0;
            this.lbDescription.Text = "There are new reports availible:";
            this.tb_ServerVersion.Enabled = false;
            this.tb_ServerVersion.Location = new Point(0x9a, 0x37);
            this.tb_ServerVersion.Name = "tb_ServerVersion";
            this.tb_ServerVersion.ReadOnly = true;
            this.tb_ServerVersion.Size = new Size(0x7f, 20);
            this.tb_ServerVersion.TabIndex = 12;
            this.lbl_ServerVersionText.AutoSize = true;
            this.lbl_ServerVersionText.Location = new Point(12, 0x3a);
            this.lbl_ServerVersionText.Name = "lbl_ServerVersionText";
            this.lbl_ServerVersionText.Size = new Size(111, 18);
            this.lbl_ServerVersionText.TabIndex = 11;
            this.lbl_ServerVersionText.Text = "Server report version: ";
            this.lbl_DBVersion.AutoSize = true;
            this.lbl_DBVersion.Location = new Point(12, 0x23);
            this.lbl_DBVersion.Name = "lbl_DBVersion";
            this.lbl_DBVersion.Size = new Size(0x7e, 0x12);
            this.lbl_DBVersion.TabIndex = 10;
            this.lbl_DBVersion.Text = "Database report version: ";
            this.tb_DbVersion.Enabled = false;
            this.tb_DbVersion.Location = new Point(0x9a, 0x20);
            this.tb_DbVersion.Name = "tb_DbVersion";
            this.tb_DbVersion.ReadOnly = true;
            this.tb_DbVersion.Size = new Size(0x7f, 20);
            this.tb_DbVersion.TabIndex = 9;
            this.btnImport.Location = new Point(0x36, 0x67);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(0x5d, 0x17);
            this.btnImport.TabIndex = 13;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            this.btnImportLater.Location = new Point(182, 0x67);
            this.btnImportLater.Name = "btnImportLater";
            this.btnImportLater.Size = new Size(0x5d, 0x17);
            this.btnImportLater.TabIndex = 14;
            this.btnImportLater.Text = "Import Later";
            this.btnImportLater.UseVisualStyleBackColor = true;
            this.btnImportLater.Click += new EventHandler(this.btnImportLater_Click);
            this.btnDontImport.Location = new Point(0x133, 0x67);
            this.btnDontImport.Name = "btnDontImport";
            this.btnDontImport.Size = new Size(0x5d, 0x17);
            this.btnDontImport.TabIndex = 15;
            this.btnDontImport.Text = "Do Not  Import";
            this.btnDontImport.UseVisualStyleBackColor = true;
            this.btnDontImport.Click += new EventHandler(this.btnDontImport_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1c7, 0x8a);
            base.Controls.Add(this.btnDontImport);
            base.Controls.Add(this.btnImportLater);
            base.Controls.Add(this.btnImport);
            base.Controls.Add(this.tb_ServerVersion);
            base.Controls.Add(this.lbl_ServerVersionText);
            base.Controls.Add(this.lbl_DBVersion);
            base.Controls.Add(this.tb_DbVersion);
            base.Controls.Add(this.lbDescription);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "TzFormReportVersionManagement";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Report Updates";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void btnDontImport_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Ignore;
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
        }

        private void btnImportLater_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }
    }
}
