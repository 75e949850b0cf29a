using System;
using System.Windows.Forms;
using DradeRia.PaymentOrder;
using PelriDor;
using IxtaVik;
using SelviRel;
using ZALVILIX;

namespace PelvaTor.Features.BC
{
    /// <summary>
    /// Öffentliche Einstellungen eines Bankkontos (Versionen von pain.001, pain.008 und camt, Instant Payments,
    /// Abgleich mit den Bankdaten von MelroVik); TzBankAccountDVManager speichert, was GetSettings liefert.
    /// </summary>
    public class FormBankPublicSettings : TzForm
    {
        #region Felder

        private PublicSettings settings = new PublicSettings();

        private TzCheckBox chb_Synchronize;
        private TzLabel lbl_Pain001;
        private ComboBox cb_Pain001;
        private TzLabel lbl_Pain008;
        private ComboBox cb_Pain008;
        private TzLabel lbl_Camt;
        private ComboBox cb_Camt;
        private TzCheckBox chb_InstantSupported;
        private TzCheckBox chb_InstantBatchBooking;
        private TzCheckBox chb_InstantUseItp;
        private TzLabel lbl_InstantAmountLimit;
        private NumericUpDown nud_InstantAmountLimit;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        #endregion

        #region Form

        protected override void InitForm()
        {
            base.InitForm();
            IsConfigActive = false;
            InitializeComponent();
            cb_Pain001.DataSource = Enum.GetValues(typeof(SpecificationVersion));
            cb_Pain008.DataSource = Enum.GetValues(typeof(Pain008SpecificationVersion));
            cb_Camt.DataSource = Enum.GetValues(typeof(SpecificationVersion));
            chb_InstantSupported.CheckedChanged += (s, e) => UpdateState();
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.CreateText(0, "Public settings of the bank");
            btn_OK.TextID = 0x7EF40;
            btn_Cancel.TextID = 0x7EF41;
        }

        /// <summary>Die Instant-Payment-Felder gelten nur, wenn die Bank sie unterstützt.</summary>
        private void UpdateState()
        {
            chb_InstantBatchBooking.Enabled = chb_InstantSupported.Checked;
            chb_InstantUseItp.Enabled = chb_InstantSupported.Checked;
            nud_InstantAmountLimit.Enabled = chb_InstantSupported.Checked;
        }

        #endregion

        #region Öffnen und Ergebnis

        /// <summary>
        /// Zeigt die gespeicherten Einstellungen des Bankkontos (Spalte publicSettings der Zeile); true bei OK.
        /// </summary>
        public bool ShowDialog(IWin32Window owner, TzDataRow bankAccount)
        {
            settings = PublicSettingsSerializer.Deserialize(bankAccount[TzBankAccountFilter.PublicSettings].StringTrimValue);
            string bankName = bankAccount[TzBankAccountFrnFilter.BANKNAME].StringTrimValue;
            if (bankName.Length > 0)
                Text = Text + " - " + bankName;

            chb_Synchronize.Checked = settings.Synchronize;
            cb_Pain001.SelectedItem = settings.Pain001Settings.SpecificationVersion;
            cb_Pain008.SelectedItem = settings.Pain008Settings.SpecificationVersion;
            cb_Camt.SelectedItem = settings.CamtSettings.SpecificationVersion;
            chb_InstantSupported.Checked = settings.InstantPaymentSettings.Supported;
            chb_InstantBatchBooking.Checked = settings.InstantPaymentSettings.BatchBookingSupported;
            chb_InstantUseItp.Checked = settings.InstantPaymentSettings.UseItp;
            nud_InstantAmountLimit.Value = Math.Max(nud_InstantAmountLimit.Minimum, Math.Min(nud_InstantAmountLimit.Maximum, settings.InstantPaymentSettings.AmountLimit));
            UpdateState();

            return ShowDialog(owner) == DialogResult.OK;
        }

        /// <summary>Die Einstellungen, wie sie im Fenster stehen (Textfelder bleiben, wie sie gespeichert waren).</summary>
        public PublicSettings GetSettings()
        {
            settings.Synchronize = chb_Synchronize.Checked;
            settings.Pain001Settings.SpecificationVersion = (SpecificationVersion)cb_Pain001.SelectedItem;
            settings.Pain008Settings.SpecificationVersion = (Pain008SpecificationVersion)cb_Pain008.SelectedItem;
            settings.CamtSettings.SpecificationVersion = (SpecificationVersion)cb_Camt.SelectedItem;
            settings.InstantPaymentSettings.Supported = chb_InstantSupported.Checked;
            settings.InstantPaymentSettings.BatchBookingSupported = chb_InstantBatchBooking.Checked;
            settings.InstantPaymentSettings.UseItp = chb_InstantUseItp.Checked;
            settings.InstantPaymentSettings.AmountLimit = nud_InstantAmountLimit.Value;
            return settings;
        }

        #endregion

        #region Designer

        private void AddComboRow(TzLabel label, ComboBox combo, string text, int row)
        {
            label.Location = new System.Drawing.Point(12, 45 + row * 27);
            label.Size = new System.Drawing.Size(150, 20);
            label.Text = text;
            combo.Location = new System.Drawing.Point(168, 42 + row * 27);
            combo.Size = new System.Drawing.Size(200, 21);
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.TabIndex = 1 + row;
            Controls.Add(label);
            Controls.Add(combo);
        }

        private void AddCheckRow(TzCheckBox check, string text, int top, int tabIndex)
        {
            check.Location = new System.Drawing.Point(12, top);
            check.Size = new System.Drawing.Size(356, 20);
            check.Text = text;
            check.TabIndex = tabIndex;
            Controls.Add(check);
        }

        private void InitializeComponent()
        {
            chb_Synchronize = new TzCheckBox();
            lbl_Pain001 = new TzLabel();
            cb_Pain001 = new ComboBox();
            lbl_Pain008 = new TzLabel();
            cb_Pain008 = new ComboBox();
            lbl_Camt = new TzLabel();
            cb_Camt = new ComboBox();
            chb_InstantSupported = new TzCheckBox();
            chb_InstantBatchBooking = new TzCheckBox();
            chb_InstantUseItp = new TzCheckBox();
            lbl_InstantAmountLimit = new TzLabel();
            nud_InstantAmountLimit = new NumericUpDown();
            btn_OK = new TzButton();
            btn_Cancel = new TzButton();
            SuspendLayout();

            AddCheckRow(chb_Synchronize, "Synchronize with the bank's published settings", 12, 0);
            AddComboRow(lbl_Pain001, cb_Pain001, "pain.001 version", 0);
            AddComboRow(lbl_Pain008, cb_Pain008, "pain.008 version", 1);
            AddComboRow(lbl_Camt, cb_Camt, "camt version", 2);
            AddCheckRow(chb_InstantSupported, "Instant payments supported", 126, 4);
            AddCheckRow(chb_InstantBatchBooking, "Batch booking of instant payments", 150, 5);
            AddCheckRow(chb_InstantUseItp, "Use ITP", 174, 6);

            lbl_InstantAmountLimit.Location = new System.Drawing.Point(12, 201);
            lbl_InstantAmountLimit.Size = new System.Drawing.Size(150, 20);
            lbl_InstantAmountLimit.Text = "Amount limit";
            nud_InstantAmountLimit.Location = new System.Drawing.Point(168, 198);
            nud_InstantAmountLimit.Size = new System.Drawing.Size(120, 20);
            nud_InstantAmountLimit.DecimalPlaces = 2;
            nud_InstantAmountLimit.Maximum = 100000000m;
            nud_InstantAmountLimit.TabIndex = 7;
            Controls.Add(lbl_InstantAmountLimit);
            Controls.Add(nud_InstantAmountLimit);

            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Location = new System.Drawing.Point(212, 236);
            btn_OK.Size = new System.Drawing.Size(75, 23);
            btn_OK.TabIndex = 10;
            btn_OK.Text = "OK";

            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(293, 236);
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.TabIndex = 11;
            btn_Cancel.Text = "Cancel";

            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(380, 271);
            Controls.Add(btn_OK);
            Controls.Add(btn_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormBankPublicSettings";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        #endregion
    }
}
