/*
 * Edits the settings held in the first row of a caller-supplied DataTable: FillSettings copies
 * that row into the controls, and ResultTableESRDetail writes the controls back into it and
 * returns a copy. CheckSettings reads through ResultTableESRDetail, so TableESRDetail must be set,
 * with at least one row, before either is used. The invoice and party positions are not typed in.
 * The user selects a span in the reference box and presses Apply, and Show replays a saved span by
 * blinking its selection. Both paths first pad the reference text with underscores so that every
 * span fits.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.Properties;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls
{
    public partial class RFSettingsControl : UserControl
    {
        public decimal ToleranceDiscount
        {
            get
            {
                // Negative entries are clamped, so -5 reads as 0, while a positive 1.50 comes
                // through unchanged.
                return de_ToleranceDiscount.DecimalValue <= 0 ? 0 : de_ToleranceDiscount.DecimalValue;
            }

            set
            {
                de_ToleranceDiscount.DecimalValue = value;
            }
        }

        public decimal ToleranceWriteOff
        {
            get
            {
                return de_ToleranceWriteOff.DecimalValue <= 0 ? 0 : de_ToleranceWriteOff.DecimalValue;
            }

            set
            {
                de_ToleranceWriteOff.DecimalValue = value;
            }
        }

        public int ToleranceDays
        {
            get
            {
                return de_ToleranceDays.IntValue <= 0 ? 0 : de_ToleranceDays.IntValue;
            }

            set
            {
                de_ToleranceDays.IntValue = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable TableESRDetail { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable ResultTableESRDetail
        {
            get
            {
                // Writes into the caller's own row in place before returning a copy, so reading
                // this property also changes TableESRDetail.
                var row = TableESRDetail.Rows[0];

                row["invoiceNumIndex"] = de_InvoiceIndex.IntValue;
                row["invoiceNumLength"] = de_InvoiceLength.IntValue;
                row["partyNumIndex"] = de_PartyIndex.IntValue;
                row["partyNumLength"] = de_PartyLength.IntValue;
                row["useReferenceNumber"] = chb_SearchByReferenceNum.Checked;
                row["usePartyFreeNumber"] = chb_UseFreeCode.Checked;
                row["useInvoiceFreeNumber"] = chb_UseFreeInvoiceNum.Checked;
                row["discountToleranceAmount"] = ToleranceDiscount;
                row["writeOffToleranceAmount"] = ToleranceWriteOff;
                row["toleranceDays"] = ToleranceDays;
                row["trimInvoiceFreeNumber"] = chb_TrimInvoiceFreeNum.Checked;
                row["trimPartyFreeNumber"] = chb_TrimPartyFreeNum.Checked;

                // The copy lets the caller keep the result without later edits to this control
                // reaching it.
                return TableESRDetail.Copy();
            }
        }

        public RFSettingsControl()
        {
            this.InitializeComponent();

            this.chb_SearchByReferenceNum.CheckedChanged += (s, e) => this.UpdateReferenceSearchState();
            this.chb_UseFreeCode.CheckedChanged += (s, e) => this.chb_TrimPartyFreeNum.Enabled = this.chb_UseFreeCode.Checked;
            this.chb_UseFreeInvoiceNum.CheckedChanged += (s, e) => this.chb_TrimInvoiceFreeNum.Enabled = this.chb_UseFreeInvoiceNum.Checked;

            // Sets the starting enabled state to match the checkboxes, since the handlers above
            // fire only when a value changes.
            this.chb_TrimInvoiceFreeNum.Enabled = this.chb_UseFreeInvoiceNum.Checked;
            this.chb_TrimPartyFreeNum.Enabled = this.chb_UseFreeCode.Checked;

            this.errorProvider.Icon = Resources.info1;

            this.lbl_InvoiceIndex.TextID = 117101;
            this.lbl_InvoiceLength.TextID = 117102;
            this.lbl_PartyIndex.TextID = 117103;
            this.lbl_PartyLength.TextID = 117104;
            this.chb_SearchByReferenceNum.TextID = 117107;
            this.chb_UseFreeCode.TextID = 117108;
            this.chb_UseFreeInvoiceNum.TextID = 117109;
            this.lbl_ToleranceDiscount.TextID = 113420;
            this.lbl_ToleranceWriteOff.TextID = 113421;
            this.chb_TrimPartyFreeNum.TextID = 113432;
            this.chb_TrimInvoiceFreeNum.TextID = 113433;

            TzLocalization.Localize(this.lbl_RefNumForSelection, "ID_REF_NUM_FOR_SELECTION");
            TzLocalization.Localize(this.lbl_ToleranceDays, "ID_TOLERANCE_DAYS");

            TzLocalization.Localize(this.btn_ApplyInvIndex, "ID_APPLY");
            TzLocalization.Localize(this.btn_ShowInvIndex, "ID_SHOW");

            TzLocalization.Localize(this.btn_ApplyPartyIndex, "ID_APPLY");
            TzLocalization.Localize(this.btn_ShowPartyIndex, "ID_SHOW");

            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            // BlinkRate 0 fällt weg: NeverBlink blinkt ohnehin nicht, und Mono setzt die Rate beim SetError als Timer-Intervall (0 wirft)

            this.errorProvider.SetIconPadding(this.tb_RefNumber, 8);
            // Shows a permanent hint next to the reference box, using the icon set earlier instead
            // of the default error icon.
            this.errorProvider.SetError(this.tb_RefNumber, TzLocalization.Localize("ID_REF_USE_INFO"));

            // These four boxes are filled only by FillSettings or the Apply buttons, never by
            // typing.
            this.de_InvoiceIndex.ReadOnly = this.de_InvoiceLength.ReadOnly = this.de_PartyIndex.ReadOnly = this.de_PartyLength.ReadOnly = true;
        }

        /// <summary>
        /// Setting the checkboxes here raises their CheckedChanged handlers, so the read-only and
        /// enabled states follow the loaded values.
        /// </summary>
        public void FillSettings()
        {
            var row = TableESRDetail.Rows[0];

            de_InvoiceIndex.IntValue = Convert.ToInt32(row["invoiceNumIndex"]);
            de_InvoiceLength.IntValue = Convert.ToInt32(row["invoiceNumLength"]);
            de_PartyIndex.IntValue = Convert.ToInt32(row["partyNumIndex"]);
            de_PartyLength.IntValue = Convert.ToInt32(row["partyNumLength"]);
            chb_SearchByReferenceNum.Checked = Convert.ToBoolean(row["useReferenceNumber"]);
            chb_UseFreeCode.Checked = Convert.ToBoolean(row["usePartyFreeNumber"]);
            chb_UseFreeInvoiceNum.Checked = Convert.ToBoolean(row["useInvoiceFreeNumber"]);
            ToleranceDiscount = Convert.ToDecimal(row["discountToleranceAmount"]);
            ToleranceWriteOff = Convert.ToDecimal(row["writeOffToleranceAmount"]);
            ToleranceDays = Convert.ToInt32(row["toleranceDays"]);
            chb_TrimInvoiceFreeNum.Checked = Convert.ToBoolean(row["trimInvoiceFreeNumber"]);
            chb_TrimPartyFreeNum.Checked = Convert.ToBoolean(row["trimPartyFreeNumber"]);
        }

        public bool CheckSettings()
        {
            // Builds the row from the current controls, so the checks below see unsaved edits as
            // well.
            TzDataTable tableResult = new TzDataTable(ResultTableESRDetail);
            TzDataRow resultRow = tableResult.Rows[0];

            if (resultRow[TzESRDetailFilter.InvoiceNumberIndex].IntValue < 1 ||
                resultRow[TzESRDetailFilter.PartyNumberIndex].IntValue < 1)
            {
                TzUtils.ShowErrorMessage(this, TzCommandError.ESR_WRONG_INVOICE_LENGTH_OR_FREE);
                return false;
            }

            // For example, index 20 with length 8 gives 28, which exceeds 27 and is rejected.
            if (resultRow[TzESRDetailFilter.InvoiceNumberIndex].IntValue + resultRow[TzESRDetailFilter.InvoiceNumberLength].IntValue > 27 ||
                resultRow[TzESRDetailFilter.PartyNumberIndex].IntValue + resultRow[TzESRDetailFilter.PartyNumberLength].IntValue > 27)
            {
                TzUtils.ShowErrorMessage(this, TzCommandError.ESR_WRONG_INVOICE_LENGTH_OR_FREE_MAX);
                return false;
            }

            // Fails only when both lengths are below 1, so one of the two spans may be empty.
            if (resultRow[TzESRDetailFilter.InvoiceNumberLength].IntValue < 1 &&
                resultRow[TzESRDetailFilter.PartyNumberLength].IntValue < 1)
            {
                TzUtils.ShowErrorMessage(this, TzCommandError.ESR_WRONG_PARTY_AND_INVOICE_LENGTH);
                return false;
            }

            // Whichever span starts first must end at or before the other's start. For example,
            // invoice 5 and length 10 ends at 15, which overlaps a party index of 12. Equal
            // indices take the else branch.
            if (resultRow[TzESRDetailFilter.InvoiceNumberIndex].IntValue < resultRow[TzESRDetailFilter.PartyNumberIndex].IntValue)
            {
                if (resultRow[TzESRDetailFilter.InvoiceNumberIndex].IntValue + resultRow[TzESRDetailFilter.InvoiceNumberLength].IntValue >
                    resultRow[TzESRDetailFilter.PartyNumberIndex].IntValue)
                {
                    TzUtils.ShowErrorMessage(this, TzCommandError.ESR_WRONG_INVOICE_LENGTH_OVERLAP_PARTY);
                    return false;
                }
            }
            else
            {
                if (resultRow[TzESRDetailFilter.PartyNumberIndex].IntValue + resultRow[TzESRDetailFilter.PartyNumberLength].IntValue >
                    resultRow[TzESRDetailFilter.InvoiceNumberIndex].IntValue)
                {
                    TzUtils.ShowErrorMessage(this, TzCommandError.ESR_WRONG_INVOICE_LENGTH_OVERLAP_PARTY);
                    return false;
                }
            }

            return true;
        }

        void CheckAndGenerateRefNumber()
        {
            // Turns earlier underscore padding back into spaces and trims it away, so repeated
            // calls do not pile up padding.
            this.tb_RefNumber.Text = this.tb_RefNumber.Text.Replace('_', ' ').Trim();

            // For example, text of 20 characters with invoice 5+10 and party 12+14 gives a maximum
            // of 26, so 6 underscores are appended.
            var maxIndexAndLength = Math.Max(de_InvoiceIndex.IntValue + de_InvoiceLength.IntValue, de_PartyIndex.IntValue + de_PartyLength.IntValue);
            if (string.IsNullOrEmpty(this.tb_RefNumber.Text) || this.tb_RefNumber.Text.Length < maxIndexAndLength)
            {
                StringBuilder sb = new StringBuilder(this.tb_RefNumber.Text);
                for (int i = this.tb_RefNumber.Text.Length; i < maxIndexAndLength; i++)
                {
                    sb.Append('_');
                }

                this.tb_RefNumber.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Blinks the span by selecting an empty point, then the whole span, every 200 ms, for
        /// counts rounds. A read-only reference box gets one extra round.
        /// </summary>
        async void ShowIndex(TzTextBox tb_Index, TzTextBox tb_Length, int counts = 1)
        {
            if (this.tb_RefNumber.ReadOnly)
                counts++;

            this.CheckAndGenerateRefNumber();

            int startIndex = tb_Index.IntValue;
            int length = tb_Length.IntValue;
            for (int count = 0; count < counts; count++)
            {
                this.tb_RefNumber.Select(startIndex, 0);
                // Lets the selection paint before the pause.
                Application.DoEvents();
                await Task.Delay(200);
                // The control can be closed during the await, so the loop stops before touching
                // the text box again.
                if (this.IsDisposed)
                    return;

                this.tb_RefNumber.Select(startIndex, length);
                Application.DoEvents();
                await Task.Delay(200);
                if (this.IsDisposed)
                    return;
            }
        }

        void ApplyIndexAndLength(TzTextBox tb_Index, TzTextBox tb_Length)
        {
            // The selection is read first because the padding step below may rewrite Text.
            int selectionStart = this.tb_RefNumber.SelectionStart;
            int selectionLength = this.tb_RefNumber.SelectionLength;

            this.CheckAndGenerateRefNumber();

            // The start becomes the index and the selected length becomes the length. A bare caret
            // gives length 0.
            tb_Index.IntValue = selectionStart;
            tb_Length.IntValue = selectionLength;
        }

        private void btn_ApplyInv_Click(object sender, EventArgs e)
        {
            this.ApplyIndexAndLength(de_InvoiceIndex, de_InvoiceLength);
        }

        private void btn_ApplyParty_Click(object sender, EventArgs e)
        {
            this.ApplyIndexAndLength(de_PartyIndex, de_PartyLength);
        }

        private void btn_ShowInvIndex_Click(object sender, EventArgs e)
        {
            // Not awaited. Three rounds of two 200 ms pauses run while the UI stays responsive.
            this.ShowIndex(de_InvoiceIndex, de_InvoiceLength, 3);
        }

        private void btn_ShowPartyIndex_Click(object sender, EventArgs e)
        {
            this.ShowIndex(de_PartyIndex, de_PartyLength, 3);
        }

        private void de_Invoice_TextChanged(object sender, EventArgs e)
        {
            // Replays the span only for changes the user makes while one of these boxes has focus,
            // not for values set from code.
            if (this.de_InvoiceIndex.Focused || this.de_InvoiceLength.Focused)
                this.ShowIndex(de_InvoiceIndex, de_InvoiceLength);
        }

        private void de_Party_TextChanged(object sender, EventArgs e)
        {
            if (this.de_PartyIndex.Focused || this.de_PartyLength.Focused)
                this.ShowIndex(de_PartyIndex, de_PartyLength);
        }

        void UpdateReferenceSearchState()
        {
            // While searching by reference, the reference box cannot be edited and all four
            // free-number options are disabled. Unchecking enables all four again, whatever the
            // state of the use-free checkboxes.
            this.tb_RefNumber.ReadOnly = chb_SearchByReferenceNum.Checked;
            this.chb_UseFreeCode.Enabled = this.chb_UseFreeInvoiceNum.Enabled =
                this.chb_TrimInvoiceFreeNum.Enabled = this.chb_TrimPartyFreeNum.Enabled = !this.chb_SearchByReferenceNum.Checked;
        }
    }
}
