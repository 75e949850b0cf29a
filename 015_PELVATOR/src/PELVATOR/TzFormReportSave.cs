using System;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Speichern eines im Designer bearbeiteten Berichts (TzReportManager.DesignReport): Name des Berichts, als neuer
    /// Bericht speichern, mandantenabhängig (nur für den aktuellen Mandanten) speichern.
    /// </summary>
    public class TzFormReportSave : TzForm
    {
        #region Controls
        private TzLabel lbl_Name;
        public TzTextBox tb_Name;
        public TzCheckBox chb_SaveAsNew;
        public TzCheckBox chb_ClientDependent;
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        #endregion

        #region Constructor

        /// <summary>
        /// Formular zum Speichern eines Berichts
        /// </summary>
        /// <param name="saveAsNew">Vorgabe: als neuer Bericht speichern</param>
        /// <param name="clientDependent">Vorgabe: nur für den aktuellen Mandanten speichern</param>
        public TzFormReportSave(bool saveAsNew, bool clientDependent)
            : base(false, true)
        {
            InitForm();
            chb_SaveAsNew.Checked = saveAsNew;
            chb_ClientDependent.Checked = clientDependent;
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();
        }

        protected override void Localization()
        {
            base.Localization();
            btn_OK.TextID = 520000; // OK
            btn_Cancel.TextID = 520001; // Cancel
        }

        #endregion

        #region Events

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // ohne Namen wird nicht gespeichert
            if (tb_Name.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, TzLocalization.CreateText(0, "The report name must not be empty."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tb_Name.Focus();
                return;
            }
            tb_Name.Text = tb_Name.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Designer

        private void InitializeComponent()
        {
            this.lbl_Name = new PelriDor.TzLabel();
            this.tb_Name = new PelriDor.TzTextBox();
            this.chb_SaveAsNew = new PelriDor.TzCheckBox();
            this.chb_ClientDependent = new PelriDor.TzCheckBox();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.SuspendLayout();
            //
            // lbl_Name
            //
            this.lbl_Name.Location = new System.Drawing.Point(12, 15);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(80, 20);
            this.lbl_Name.Text = "Name";
            //
            // tb_Name
            //
            this.tb_Name.Location = new System.Drawing.Point(96, 12);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(276, 20);
            this.tb_Name.TabIndex = 0;
            //
            // chb_SaveAsNew
            //
            this.chb_SaveAsNew.Location = new System.Drawing.Point(96, 40);
            this.chb_SaveAsNew.Name = "chb_SaveAsNew";
            this.chb_SaveAsNew.Size = new System.Drawing.Size(276, 20);
            this.chb_SaveAsNew.TabIndex = 1;
            this.chb_SaveAsNew.Text = "Save as new report";
            //
            // chb_ClientDependent
            //
            this.chb_ClientDependent.Location = new System.Drawing.Point(96, 64);
            this.chb_ClientDependent.Name = "chb_ClientDependent";
            this.chb_ClientDependent.Size = new System.Drawing.Size(276, 20);
            this.chb_ClientDependent.TabIndex = 2;
            this.chb_ClientDependent.Text = "Client dependent";
            //
            // btn_OK
            //
            this.btn_OK.Location = new System.Drawing.Point(216, 96);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            //
            // btn_Cancel
            //
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(297, 96);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            //
            // TzFormReportSave
            //
            this.ClientSize = new System.Drawing.Size(384, 131);
            this.Controls.Add(this.lbl_Name);
            this.Controls.Add(this.tb_Name);
            this.Controls.Add(this.chb_SaveAsNew);
            this.Controls.Add(this.chb_ClientDependent);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormReportSave";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save report";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
