using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using IxtaVik;
using PelriDor;

namespace PelvaTor.Forms
{
    public class FormHRM2ExportDialog : TzForm
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tlp;
        private Panel panelButtons;
        private TzButton btnExport;
        private TzButton btnCancel;
        private TzLabel lblAGIR;
        private TzLabel lblAGER;
        private TzLabel lblIR;
        private TzLabel lblER;
        private ComboBox cbBilanz;
        private ComboBox cbER;
        private ComboBox cbIR;
        private ComboBox cbAGER;
        private ComboBox cbAGIR;
        private TzLabel lblBilanz;
        private Panel pnlButtonBright3d;
        private Panel pnlButtonDark3d;

        public DradeRia.Types.DTO.ExportHRM2Dto DTO { get; }

        public FormHRM2ExportDialog(DradeRia.Types.DTO.ExportHRM2Dto dto) : base(false, true)
        {
            DTO = dto;
            this.InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();

            this.InitializeComponent();

            var areas = this.DTO.Areas.Where(i =>
            {
                return i.BalanceOrNominal;
            }).ToArray();

            cbBilanz.DropDownStyle = ComboBoxStyle.DropDownList;
            cbBilanz.Items.AddRange(areas);
            cbBilanz.SelectedItem = areas.Where(i => i.ID == this.DTO.Settings.BilanzAreaID).FirstOrDefault();

            var erx = this.DTO.Areas.Where(i =>
            {
                return !i.BalanceOrNominal;
            }).ToArray();

            cbER.DropDownStyle = ComboBoxStyle.DropDownList;
            cbER.Items.AddRange(erx);
            cbER.SelectedItem = erx.Where(i => i.ID == this.DTO.Settings.ERAreaID).FirstOrDefault();

            cbIR.DropDownStyle = ComboBoxStyle.DropDownList;
            cbIR.Items.AddRange(erx);
            cbIR.SelectedItem = erx.Where(i => i.ID == this.DTO.Settings.IRAreaID).FirstOrDefault();

            var agx = this.DTO.Areas.Where(i =>
            {
                return !i.BalanceOrNominal;
            }).ToArray();

            cbAGER.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAGER.Items.AddRange(agx);
            cbAGER.SelectedItem = agx.Where(i => i.ID == this.DTO.Settings.AGERAreaID).FirstOrDefault();

            cbAGIR.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAGIR.Items.AddRange(agx);
            cbAGIR.SelectedItem = agx.Where(i => i.ID == this.DTO.Settings.AGIRAreaID).FirstOrDefault();
        }

        #region Lokalisierung
        protected override void Localization()
        {
            base.Localization();

            this.Text = TzLocalization.Localize("ID_HRM2_EXPORT");

            TzLocalization.Localize(this.lblBilanz, "ID_HRM2_BALANCE_SHEET");

            TzLocalization.Localize(this.lblIR, "ID_HRM2_IR");
            TzLocalization.Localize(this.lblER, "ID_HRM2_ER");
            TzLocalization.Localize(this.lblAGER, "ID_HRM2_AGER");
            TzLocalization.Localize(this.lblAGIR, "ID_HRM2_AGIR");

            TzLocalization.Localize(this.btnExport, "ID_HRM2_BTN_EXPORT");

            this.btnCancel.TextID = 520001; // Abbrechen
        }
        #endregion Lokalisierung

        #region Window Events
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.DialogResult == DialogResult.OK)
            {
                this.DTO.Settings.BilanzAreaID = (this.cbBilanz.SelectedItem as DradeRia.Types.DTO.ExportHRM2AreaDto)?.ID;
                this.DTO.Settings.ERAreaID = (this.cbER.SelectedItem as DradeRia.Types.DTO.ExportHRM2AreaDto)?.ID;
                this.DTO.Settings.IRAreaID = (this.cbIR.SelectedItem as DradeRia.Types.DTO.ExportHRM2AreaDto)?.ID;
                this.DTO.Settings.AGERAreaID = (this.cbAGER.SelectedItem as DradeRia.Types.DTO.ExportHRM2AreaDto)?.ID;
                this.DTO.Settings.AGIRAreaID = (this.cbAGIR.SelectedItem as DradeRia.Types.DTO.ExportHRM2AreaDto)?.ID;
            }
        }
        #endregion Window Events

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///  Erforderliche Methode für die Designerunterstützung.
        ///  Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlp = new TableLayoutPanel();
            this.lblAGIR = new TzLabel();
            this.lblAGER = new TzLabel();
            this.lblIR = new TzLabel();
            this.lblER = new TzLabel();
            this.cbBilanz = new ComboBox();
            this.cbER = new ComboBox();
            this.cbIR = new ComboBox();
            this.cbAGER = new ComboBox();
            this.cbAGIR = new ComboBox();
            this.lblBilanz = new TzLabel();
            this.panelButtons = new Panel();
            this.pnlButtonBright3d = new Panel();
            this.pnlButtonDark3d = new Panel();
            this.btnCancel = new TzButton();
            this.btnExport = new TzButton();
            this.tlp.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp
            // 
            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlp.Controls.Add(this.lblAGIR, 0, 4);
            this.tlp.Controls.Add(this.lblAGER, 0, 3);
            this.tlp.Controls.Add(this.lblIR, 0, 2);
            this.tlp.Controls.Add(this.lblER, 0, 1);
            this.tlp.Controls.Add(this.cbBilanz, 1, 0);
            this.tlp.Controls.Add(this.cbER, 1, 1);
            this.tlp.Controls.Add(this.cbIR, 1, 2);
            this.tlp.Controls.Add(this.cbAGER, 1, 3);
            this.tlp.Controls.Add(this.cbAGIR, 1, 4);
            this.tlp.Controls.Add(this.lblBilanz, 0, 0);
            this.tlp.Dock = DockStyle.Fill;
            this.tlp.Location = new System.Drawing.Point(0, 0);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 6;
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlp.RowStyles.Add(new RowStyle());
            this.tlp.Size = new System.Drawing.Size(584, 181);
            this.tlp.TabIndex = 0;
            // 
            // lblAGIR
            // 
            this.lblAGIR.AutoEllipsis = true;
            this.lblAGIR.AutoSize = true;
            this.lblAGIR.Dock = DockStyle.Fill;
            this.lblAGIR.Location = new System.Drawing.Point(3, 108);
            this.lblAGIR.Name = "lblAGIR";
            this.lblAGIR.Size = new System.Drawing.Size(256, 27);
            this.lblAGIR.TabIndex = 9;
            this.lblAGIR.Text = "Investment statement classification / AG IR";
            this.lblAGIR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAGIR.TextID = 0;
            this.lblAGIR.TooltipText = "";
            // 
            // lblAGER
            // 
            this.lblAGER.AutoEllipsis = true;
            this.lblAGER.AutoSize = true;
            this.lblAGER.Dock = DockStyle.Fill;
            this.lblAGER.Location = new System.Drawing.Point(3, 81);
            this.lblAGER.Name = "lblAGER";
            this.lblAGER.Size = new System.Drawing.Size(256, 27);
            this.lblAGER.TabIndex = 8;
            this.lblAGER.Text = "Income statement classification / AG ER";
            this.lblAGER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAGER.TextID = 0;
            this.lblAGER.TooltipText = "";
            // 
            // lblIR
            // 
            this.lblIR.AutoEllipsis = true;
            this.lblIR.AutoSize = true;
            this.lblIR.Dock = DockStyle.Fill;
            this.lblIR.Location = new System.Drawing.Point(3, 54);
            this.lblIR.Name = "lblIR";
            this.lblIR.Size = new System.Drawing.Size(256, 27);
            this.lblIR.TabIndex = 7;
            this.lblIR.Text = "Investment statement / IR";
            this.lblIR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIR.TextID = 0;
            this.lblIR.TooltipText = "";
            // 
            // lblER
            // 
            this.lblER.AutoEllipsis = true;
            this.lblER.AutoSize = true;
            this.lblER.Dock = DockStyle.Fill;
            this.lblER.Location = new System.Drawing.Point(3, 27);
            this.lblER.Name = "lblER";
            this.lblER.Size = new System.Drawing.Size(256, 27);
            this.lblER.TabIndex = 6;
            this.lblER.Text = "Profit and loss statement / ER";
            this.lblER.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblER.TextID = 0;
            this.lblER.TooltipText = "";
            // 
            // cbBilanz
            // 
            this.cbBilanz.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbBilanz.FormattingEnabled = true;
            this.cbBilanz.Location = new System.Drawing.Point(265, 3);
            this.cbBilanz.Name = "cbBilanz";
            this.cbBilanz.Size = new System.Drawing.Size(316, 21);
            this.cbBilanz.TabIndex = 0;
            // 
            // cbER
            // 
            this.cbER.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbER.FormattingEnabled = true;
            this.cbER.Location = new System.Drawing.Point(265, 30);
            this.cbER.Name = "cbER";
            this.cbER.Size = new System.Drawing.Size(316, 21);
            this.cbER.TabIndex = 1;
            // 
            // cbIR
            // 
            this.cbIR.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbIR.FormattingEnabled = true;
            this.cbIR.Location = new System.Drawing.Point(265, 57);
            this.cbIR.Name = "cbIR";
            this.cbIR.Size = new System.Drawing.Size(316, 21);
            this.cbIR.TabIndex = 2;
            // 
            // cbAGER
            // 
            this.cbAGER.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbAGER.FormattingEnabled = true;
            this.cbAGER.Location = new System.Drawing.Point(265, 84);
            this.cbAGER.Name = "cbAGER";
            this.cbAGER.Size = new System.Drawing.Size(316, 21);
            this.cbAGER.TabIndex = 3;
            // 
            // cbAGIR
            // 
            this.cbAGIR.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cbAGIR.FormattingEnabled = true;
            this.cbAGIR.Location = new System.Drawing.Point(265, 111);
            this.cbAGIR.Name = "cbAGIR";
            this.cbAGIR.Size = new System.Drawing.Size(316, 21);
            this.cbAGIR.TabIndex = 4;
            // 
            // lblBilanz
            // 
            this.lblBilanz.AutoSize = true;
            this.lblBilanz.AutoEllipsis = true;
            this.lblBilanz.Dock = DockStyle.Fill;
            this.lblBilanz.Location = new System.Drawing.Point(3, 0);
            this.lblBilanz.Name = "lblBilanz";
            this.lblBilanz.Size = new System.Drawing.Size(256, 27);
            this.lblBilanz.TabIndex = 5;
            this.lblBilanz.Text = "Balance sheet";
            this.lblBilanz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBilanz.TextID = 0;
            this.lblBilanz.TooltipText = "";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.pnlButtonBright3d);
            this.panelButtons.Controls.Add(this.pnlButtonDark3d);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnExport);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 138);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(584, 43);
            this.panelButtons.TabIndex = 1;
            // 
            // pnlButtonBright3d
            // 
            this.pnlButtonBright3d.BackColor = SystemColors.ControlLightLight;
            this.pnlButtonBright3d.Dock = DockStyle.Top;
            this.pnlButtonBright3d.Location = new System.Drawing.Point(0, 1);
            this.pnlButtonBright3d.Name = "pnlButtonBright3d";
            this.pnlButtonBright3d.Size = new System.Drawing.Size(584, 1);
            this.pnlButtonBright3d.TabIndex = 1;
            // 
            // pnlButtonDark3d
            // 
            this.pnlButtonDark3d.BackColor = SystemColors.ControlDark;
            this.pnlButtonDark3d.Dock = DockStyle.Top;
            this.pnlButtonDark3d.Location = new System.Drawing.Point(0, 0);
            this.pnlButtonDark3d.Name = "pnlButtonDark3d";
            this.pnlButtonDark3d.Size = new System.Drawing.Size(584, 1);
            this.pnlButtonDark3d.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(472, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextID = 0;
            this.btnCancel.TooltipText = "";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExport.BackColor = SystemColors.Control;
            this.btnExport.DialogResult = DialogResult.OK;
            this.btnExport.Location = new System.Drawing.Point(366, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(100, 23);
            this.btnExport.TabIndex = 0;
            this.btnExport.Text = "Export";
            this.btnExport.TextID = 0;
            this.btnExport.TooltipText = "";
            this.btnExport.UseVisualStyleBackColor = false;
            // 
            // FormHRM2ExportDialog
            // 
            this.AcceptButton = this.btnExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 181);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.tlp);
            this.MinimumSize = new System.Drawing.Size(600, 220);
            this.Name = "FormHRM2ExportDialog";
            this.Text = "HRM2 Export";
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
