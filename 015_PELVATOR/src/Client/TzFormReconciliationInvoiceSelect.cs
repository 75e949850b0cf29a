/*
 * Dialog that lets the user pick invoices to reconcile against one bank payment row, or create a
 * new invoice prefilled from that row. The caller builds it with a role, then calls FillData to
 * store the manager, payment row, dates and a handler that receives the chosen invoices; the same
 * row fills the invoice view control. Picking existing invoices passes imported copies to the
 * handler. Creating one goes through the shared transaction form, whose two callbacks prefill the
 * invoice from the stored row and, on save, pass the new invoice to the handler and close both
 * forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor {
    public class TzFormReconciliationInvoiceSelect : TzForm {
        private TzPersonRole role;
        private TzInvoiceViewControl invoiceControl;
        public TzDataRow Invoice { get; set; }
        private TzDataRow dr_PaymentDetail;
        private TzClientManager manager;
        private DateTime dateFrom, dateTo;
        /// <summary>
        /// Receives the final invoices; when null, selecting or saving still closes the form
        /// without passing anything on.
        /// </summary>
        private Action<Invoice[]> selectInvoiceHandler;

        private IContainer components;
        private SplitContainer splitContainer;
        private Panel panelButtons;
        private TzButton btnCancel;
        private TzButton btnSelect;
        private TzContextMenuStrip tzContextMenuStrip1;
        private TzToolStrip tzToolStrip1;
        private TzToolStripButton tsbtn_NewInvoice;

        public TzFormReconciliationInvoiceSelect(TzPersonRole role) : base(false, true) {
            // The role must be stored before InitForm runs, because InitForm passes it to the
            // invoice view control.
            this.role = role;
            InitForm();
        }

        protected override void InitForm() {
            base.InitForm();
            InitializeComponent();
            invoiceControl = new TzInvoiceViewControl(role);
            invoiceControl.BorderStyle = BorderStyle.FixedSingle;
            invoiceControl.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(invoiceControl);
            // Only Panel1 is used, so collapsing Panel2 gives the invoice control the whole split
            // area.
            splitContainer.Panel2Collapsed = true;
        }

        protected override void DoneForm() {
            // Nulling the field after disposal is what SaveTransactionCallback checks before
            // selecting the new invoice and closing.
            if (invoiceControl != null) {
                invoiceControl.Dispose();
                invoiceControl = null;
            }
            base.DoneForm();
        }

        protected override void Localization() {
            base.Localization();
            TextID = 318371;

            btnSelect.TextID = 520158;
            btnCancel.TextID = 520001;

            tsbtn_NewInvoice.TextID = 318372;
        }

        /// <summary>
        /// Hooks this form's callbacks onto the shared transaction form before asking the invoice
        /// control to start a new invoice. FillData must have run first, since
        /// GetTransactionCallback reads the stored payment row.
        /// </summary>
        public void NewInvoice(Form owner) {
            var form = TzClient.TransactionForm;
            form.SetOwner(owner);
            form.GetTransactionCallback = GetTransactionCallback;
            form.SaveTransactionCallback = SaveTransactionCallback;
            invoiceControl.NewInvoice();
        }
        /// <summary>
        /// Prefills the invoice being created from the stored payment row; it returns early for any
        /// editor that is not an invoice editor.
        /// </summary>
        private void GetTransactionCallback(TzTransactionForm form) {
            form.TypesEnabled = false;
            // mencoba mencari debitur berdasarkan debitur_id atau npwp
            int debitur_id = dr_PaymentDetail[TzPaymentDetailFilter.RECON_DebtorFID].IntValue;
            string npwpDebitur = dr_PaymentDetail[TzPaymentDetailFilter.RECON_NPWP].StringTrimValue;
            string idPembayaran = dr_PaymentDetail[TzPaymentDetailFilter.RECON_ExtID].StringTrimValue;
            decimal jumlah = dr_PaymentDetail[TzPaymentDetailFilter.BANK_Amount].DecimalValue;
            if (!(form.TransactionEditor is TzInvoiceTransactionEditor editor)) {
                return;
            }
            var invoice = editor.LoadedInvoice;
            // A positive debtor id wins over the NPWP. With id 0 and an NPWP present, only the
            // NPWP field is set; with neither, the party stays as the editor loaded it.
            if (debitur_id > 0) {
                invoice.PartyFID = debitur_id;
            } else if (!string.IsNullOrEmpty(npwpDebitur)) {
                invoice[TzInvoiceFrnFilter.FRN_NPWP].Value = npwpDebitur;
            }
            if (!string.IsNullOrEmpty(idPembayaran)) {
                invoice.PayslipCode = idPembayaran;
            }
            // The invoice date comes from the start of the range given to FillData.
            invoice.InvoiceDate = dateFrom;
            // The payment amount fills both totals, so a payment of 1500.00 gives 1500.00 in
            // TotalAmount and in TotalAmountFC.
            invoice.TotalAmount = invoice.TotalAmountFC = jumlah;
            // The edited invoice is assigned back so the editor holds the prefilled values.
            editor.LoadedInvoice = invoice;
        }

        private int GetDefaultPartyFID(TzPersonRole role) {
            int defaultPartyFID = -1;
            using (var query = new TzQuery(this, TzCommand.GetDefaults)) {
                using (var result = manager.ProcessQuery(query)) {
                    if (result.Result != TzCommandError.OK) {
                        return defaultPartyFID;
                    }

                    var dt_Defaults = new TzDataTable(result.DS.Tables["IsDefault"]);

                    defaultPartyFID = dt_Defaults.Rows[0][TzIsDefaultFilter.IS_DefaultDebtor].IntValue;
                    if (defaultPartyFID != -1) {
                        return defaultPartyFID;
                    }

                    DialogResult result2 = MessageBox.Show(this, TzLocalization.CreateToolTipText(510186, "Default debtor is not set. You may select default debtor to use as default when create invoices for unrecognized payment{x} Do you want to set it now?"), TzLocalization.CreateText(510186, "Default debtor not set"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result2 == DialogResult.Yes) {
                        using (var form = new TzFormDefaults()) {
                            form.role = role;
                            form.reasonErr = TzCommandError.NoDefaultsSet;
                            if (form.ShowDialog(this) == DialogResult.OK) {
                                if (form.drDefault != null) {
                                    defaultPartyFID = form.drDefault[TzIsDefaultFilter.IS_DefaultDebtor].IntValue;
                                }
                            }
                        }
                    }

                }
            }
            return defaultPartyFID;
        }
        private bool SaveTransactionCallback(TzTransactionForm form, TzQuery query) {
            // Clearing the callback first means later saves on the shared transaction form do not
            // run this handler again unless NewInvoice hooks it anew.
            form.SaveTransactionCallback = null;
            if (!(form.TransactionEditor is TzInvoiceTransactionEditor editor)) {
                //kayaknya salah, bukan invoice
                return true;
            }

            var invoice = editor.LoadedInvoice;

            if(selectInvoiceHandler != null) {
                selectInvoiceHandler(new[] { invoice });
            }
            
            // The handler has already received the new invoice by the time the transaction form
            // closes.
            form.CloseForm(true);

            //update nilai selectInvoice sesuai invoice yang baru dibuat
            if (invoiceControl != null) {
                //untuk memancing event
                invoiceControl.SelectInvoice(invoice.Guid);
                
                // close form
                Close();
            }

            // Every path returns true.
            return true;
        }

        public void FillData(TzClientManager manager, TzDataRow dr_PaymentDetail, DateTime dateFrom, DateTime dateTo, Action<Invoice[]> selectInvoiceHandler, TzDataRow bankAccountRow) {
            this.manager = manager;
            this.dr_PaymentDetail = dr_PaymentDetail;
            this.dateFrom = dateFrom;
            this.dateTo = dateTo;
            this.selectInvoiceHandler = selectInvoiceHandler;
            // Only the payment row and bank account row reach the view control; the other values
            // stay on this form for the callbacks and the handler.
            invoiceControl.FillData(dr_PaymentDetail, bankAccountRow);
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void btnSelect_Click(object sender, EventArgs e) {
            // With nothing selected, the user is told to choose an invoice and the handler is not
            // called.
            if (invoiceControl.Invoices.Length == 0) {
                MessageBox.Show(this, TzLocalization.CreateToolTipText(318373, "Please choose invoice"), TzLocalization.CreateText(318373, "Select invoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Each selected item is imported into a fresh Invoice, so the handler gets Invoice
            // objects rather than the control's own items.
            selectInvoiceHandler?.Invoke(invoiceControl.Invoices.Select(i => {
                var invoice = new Invoice();
                invoice.Import(i);
                return invoice;
            }).ToArray());
            Close();
        }

        private void tsbtn_NewInvoice_Click(object sender, EventArgs e) {
            NewInvoice(this);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(TzFormReconciliationInvoiceSelect));
            splitContainer = new SplitContainer();
            panelButtons = new Panel();
            btnCancel = new TzButton();
            btnSelect = new TzButton();
            tzContextMenuStrip1 = new TzContextMenuStrip();
            tzToolStrip1 = new TzToolStrip();
            tsbtn_NewInvoice = new TzToolStripButton();
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.SuspendLayout();
            panelButtons.SuspendLayout();
            tzToolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Location = new Point(4, 29);
            splitContainer.Name = "splitContainer";
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.Panel2Collapsed = true;
            splitContainer.Size = new Size(1000, 491);
            splitContainer.SplitterDistance = 76;
            splitContainer.TabIndex = 0;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btnSelect);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(4, 520);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(1000, 37);
            panelButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(859, 6);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(128, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.TextID = 0;
            btnCancel.TooltipText = "";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnSelect
            // 
            btnSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSelect.BackColor = SystemColors.Control;
            btnSelect.DialogResult = DialogResult.OK;
            btnSelect.Location = new Point(725, 6);
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new Size(128, 23);
            btnSelect.TabIndex = 0;
            btnSelect.Text = "Select";
            btnSelect.TextID = 0;
            btnSelect.TooltipText = "";
            btnSelect.UseVisualStyleBackColor = false;
            btnSelect.Click += new EventHandler(btnSelect_Click);
            // 
            // tzContextMenuStrip1
            // 
            tzContextMenuStrip1.Name = "tzContextMenuStrip1";
            tzContextMenuStrip1.Size = new Size(61, 4);
            // 
            // tzToolStrip1
            // 
            tzToolStrip1.ConfigActive = true;
            tzToolStrip1.Items.AddRange(new ToolStripItem[] { tsbtn_NewInvoice });
            tzToolStrip1.Location = new Point(4, 4);
            tzToolStrip1.Name = "tzToolStrip1";
            tzToolStrip1.Size = new Size(1000, 25);
            tzToolStrip1.TabIndex = 3;
            tzToolStrip1.Text = "tzToolStrip1";
            tzToolStrip1.TextID = -1;
            // 
            // tsbtn_NewInvoice
            // 
            tsbtn_NewInvoice.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsbtn_NewInvoice.Image = (Image)resources.GetObject("tsbtn_NewInvoice.Image");
            tsbtn_NewInvoice.ImageTransparentColor = Color.Magenta;
            tsbtn_NewInvoice.Name = "tsbtn_NewInvoice";
            tsbtn_NewInvoice.Size = new Size(76, 22);
            tsbtn_NewInvoice.Text = "New Invoice";
            tsbtn_NewInvoice.TextID = -1;
            tsbtn_NewInvoice.Click += new EventHandler(tsbtn_NewInvoice_Click);
            // 
            // TzFormReconciliationInvoiceSelect
            // 
            AcceptButton = btnSelect;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(1008, 561);
            Controls.Add(splitContainer);
            Controls.Add(panelButtons);
            Controls.Add(tzToolStrip1);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MinimumSize = new Size(800, 480);
            Name = "TzFormReconciliationInvoiceSelect";
            Padding = new Padding(4);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Select invoice";
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            tzToolStrip1.ResumeLayout(false);
            tzToolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
