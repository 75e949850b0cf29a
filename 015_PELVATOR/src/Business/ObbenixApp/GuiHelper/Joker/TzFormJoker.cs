using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Default-Texte (Buchungstexte mit Jokern) eines Mandanten: je Bereich (Rechnung, Zahlungen, Aufträge, ...)
    /// die Textfelder und die Liste der Joker des Bereichs; ein Doppelklick auf einen Joker setzt ihn in das zuletzt
    /// bearbeitete Textfeld. Die Texte kommen mit CMD_JOKERS_GET (Tabelle DefaultText) und gehen mit CMD_JOKERS_SAVE zurück.
    /// </summary>
    public partial class TzFormJoker
    {
        #region Fields

        private readonly Dictionary<TzJokerTypeRecord, TzTextBox> ht_Controls = new Dictionary<TzJokerTypeRecord, TzTextBox>();
        private readonly Dictionary<ScrollableControl, TzGrid> jokerGrids = new Dictionary<ScrollableControl, TzGrid>();
        private TzTextBox lastSelectedTextBox;
        private TzJokerFormType _jokerType = TzJokerFormType.NONE;

        #endregion

        #region Constructor

        public TzFormJoker()
        {
            InitializeComponent();

            SetJokerGrid(invoice, grid_defaultText_Invoice, typeof(TzInvoiceJokers));
            SetJokerGrid(prepayment, grid_DefaultText_PrePayment, typeof(TzPrePaymentJokers));
            SetJokerGrid(manual_payment, grid_defaultText_Manual, typeof(TzPaymentJokers));
            SetJokerGrid(payment_run, grid_defaultText_PaymentRun, typeof(TzPaymentRunJokers));
            SetJokerGrid(dta_payment, grid_defaultText_DTA, typeof(TzDTAJokers));
            SetJokerGrid(pain001, grid_DefaultText_Pain001, typeof(TzPAIN001Jokers));
            SetJokerGrid(ezag_payment, grid_defaultText_EZAG, typeof(TzEZAGJokers));
            SetJokerGrid(esr_payment, grid_defaultText_ESR, typeof(TzESRJokers));
            SetJokerGrid(lsv_payment, grid_defaultText_LSV, typeof(TzLSVJokers));
            SetJokerGrid(pain008, grid_defaultText_PAIN008, typeof(TzPAIN008Jokers));
            SetJokerGrid(automatic_transaction, grid_DefaultText_Recurrent, typeof(TzRecurrectTransactionJokers));
            SetJokerGrid(valuation, grid_DefaultText_Valuation, typeof(TzValuationTransactionJokers));

            AddText(TzJokerType.invoice, 1, tb_Invoice_1);          //1 Inv_BookingText
            AddText(TzJokerType.invoice, 2, tb_Invoice_2);          //2 Inv_PrintText
            AddText(TzJokerType.prepayment, 1, tb_PrePayment1);
            AddText(TzJokerType.prepayment, 2, tb_PrePayment2);
            AddText(TzJokerType.manual, 1, tb_Manual_Posting);      //1 BookingText
            AddText(TzJokerType.manual, 2, tb_Manual_Other);        //2 OtherBookingText
            AddText(TzJokerType.manual, 3, tb_Manual_Discount);     //3 DiscountText
            AddText(TzJokerType.manual, 4, tb_Manual_WriteOff);     //4 WriteOffText
            AddText(TzJokerType.manual, 5, tb_Manual_Fee);          //5 FeeText
            AddText(TzJokerType.manual, 6, tb_Manual_Difference);   //6 DifferenceBookingText
            AddText(TzJokerType.paymentrun, 1, tb_Run_Posting);
            AddText(TzJokerType.paymentrun, 2, tb_Run_Other);
            AddText(TzJokerType.paymentrun, 3, tb_Run_Discount);
            AddText(TzJokerType.paymentrun, 4, tb_Run_WriteOff);
            AddText(TzJokerType.paymentrun, 5, tb_Run_Fee);
            AddText(TzJokerType.paymentrun, 6, tb_Run_Difference);
            AddText(TzJokerType.esr, 1, tb_ESR_Posting);
            AddText(TzJokerType.esr, 2, tb_ESR_Other);
            AddText(TzJokerType.esr, 3, tb_ESR_Discount);
            AddText(TzJokerType.esr, 4, tb_ESR_WriteOff);
            AddText(TzJokerType.esr, 5, tb_ESR_Fee);
            AddText(TzJokerType.esr, 6, tb_ESR_Difference);
            AddText(TzJokerType.DTA, 1, tb_dta_1);
            AddText(TzJokerType.DTA, 2, tb_dta_2);
            AddText(TzJokerType.DTA, 3, tb_dta_3);
            AddText(TzJokerType.DTA, 4, tb_dta_4);
            AddText(TzJokerType.EZAG, 1, tb_EZAG_1);
            AddText(TzJokerType.EZAG, 2, tb_EZAG_2);
            AddText(TzJokerType.EZAG, 3, tb_EZAG_3);
            AddText(TzJokerType.EZAG, 4, tb_EZAG_4);
            AddText(TzJokerType.lSV, 1, tb_LSV_1);                  //1 BookingText
            AddText(TzJokerType.lSV, 2, tb_LSV_2);                  //2 Credit Notice Text
            AddText(TzJokerType.lSV, 3, tb_LSV_3);                  //3 DD Reject Notice Text
            AddText(TzJokerType.lSV, 4, tb_LSV_4);                  //4 No Coverage Notice Text
            AddText(TzJokerType.pain001, 1, tb_pain001_1);
            AddText(TzJokerType.Pain008, 1, tb_PAIN008_1);
            AddText(TzJokerType.recurrentTransaction, 1, text_Recurrent_Auto);
            AddText(TzJokerType.recurrentTransaction, 2, text_Recurrent_Back);
            AddText(TzJokerType.valuation, 1, text_Valuation);
            AddText(TzJokerType.valuation, 2, text_Valuation_Back);

            treeViewPanel.AfterSelectedChanged += (sender, e) => lastSelectedTextBox = null;
        }

        #endregion

        #region Public

        /// <summary>
        /// Aktueller Bereich (Zahlungsauftrag DTA, EZAG, LSV, ...)
        /// </summary>
        public TzJokerFormType JokerType
        {
            get { return _jokerType; }
        }

        /// <summary>
        /// Füllt die Textfelder aus der Tabelle DefaultText der Serverantwort und zeigt den Bereich formType.
        /// </summary>
        public void FillData(DataSet ds, TzJokerFormType formType)
        {
            foreach (TzTextBox textBox in ht_Controls.Values)
                textBox.Text = string.Empty;

            DataTable defaultText = ds != null ? ds.Tables["DefaultText"] : null;
            if (defaultText != null)
            {
                foreach (DataRow dr in defaultText.Rows)
                {
                    TzJokerTypeRecord record = new TzJokerTypeRecord((TzJokerType)Convert.ToInt32(dr["jokerTypeFID"]), Convert.ToInt32(dr["textIndex"]));
                    TzTextBox textBox;
                    if (ht_Controls.TryGetValue(record, out textBox))
                        textBox.Text = Convert.ToString(dr["text"]).Trim();
                }
            }

            _jokerType = formType;
            treeViewPanel.UpdatePanels();
            ScrollableControl panel = GetPanel(formType);
            if (panel != null)
                treeViewPanel.SelectedPanel = panel;
        }

        /// <summary>
        /// Die Texte der Felder als Tabelle DefaultText (leere Texte löscht der Server).
        /// </summary>
        private DataTable GetDefaultTexts()
        {
            DataTable dtJokers = new DataTable("DefaultText");
            dtJokers.Columns.Add("text", typeof(string));
            dtJokers.Columns.Add("textIndex", typeof(int));
            dtJokers.Columns.Add("jokerTypeFID", typeof(int));
            dtJokers.Columns.Add("defaultTextID", typeof(Guid)).DefaultValue = Guid.Empty;
            foreach (KeyValuePair<TzJokerTypeRecord, TzTextBox> entry in ht_Controls)
            {
                DataRow dr = dtJokers.NewRow();
                dr["text"] = entry.Value.Text.Trim();
                dr["textIndex"] = entry.Key.RecordIndex;
                dr["jokerTypeFID"] = (int)entry.Key.JokerType;
                dtJokers.Rows.Add(dr);
            }
            return dtJokers;
        }

        #endregion

        #region Protected

        protected override void Localization()
        {
            base.Localization();
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
        }

        #endregion

        #region Private

        private ScrollableControl GetPanel(TzJokerFormType formType)
        {
            switch (formType)
            {
                case TzJokerFormType.Invoice: return invoice;
                case TzJokerFormType.PrePayment: return prepayment;
                case TzJokerFormType.Payment: return manual_payment;
                case TzJokerFormType.PaymentRun: return payment_run;
                case TzJokerFormType.DTA: return dta_payment;
                case TzJokerFormType.PAIN001: return pain001;
                case TzJokerFormType.EZAG: return ezag_payment;
                case TzJokerFormType.ESR: return esr_payment;
                case TzJokerFormType.LSV: return lsv_payment;
                case TzJokerFormType.PAIN008: return pain008;
                case TzJokerFormType.Recurrent: return automatic_transaction;
                case TzJokerFormType.Valuation: return valuation;
                default: return null;
            }
        }

        private void SetJokerGrid(ScrollableControl panel, TzGrid jokerGrid, Type jokerType)
        {
            jokerGrids[panel] = jokerGrid;
            jokerGrid.BeginUpdate();
            try
            {
                if (jokerGrid.Columns.Count == 0)
                {
                    TzColumn column = jokerGrid.Columns.Add("joker", "Joker", 50);
                    column.CaptionID = 254029;    //G Joker
                    column.AllowSort = false;
                    column = jokerGrid.Columns.Add("description", "Description", 350);
                    column.CaptionID = 254030;    //G Description
                    column.AllowSort = false;
                }
                jokerGrid.ClearRows();
                List<TzRow> rows = new List<TzRow>();
                foreach (TzJokerAttribute attribute in TzJokerManager.GetJokerAttributes(jokerType))
                {
                    TzRow row = jokerGrid.NewRow();
                    row["joker"].Value = attribute.Code;
                    row["description"].Value = attribute.Description;
                    rows.Add(row);
                }
                jokerGrid.Rows.AddRange(rows);
            }
            finally
            {
                jokerGrid.EndUpdate();
            }
        }

        private void AddText(TzJokerType jokerType, int index, TzTextBox textBox)
        {
            ht_Controls.Add(new TzJokerTypeRecord(jokerType, index), textBox);
            textBox.Leave += (sender, e) => lastSelectedTextBox = textBox;
        }

        private void grid_MouseDoubleClicked(object sender, EventArgs e)
        {
            TzGrid jokerGrid = sender as TzGrid;
            if (jokerGrid == null)
            {
                ScrollableControl selectedPanel = treeViewPanel.SelectedPanel;
                if (selectedPanel == null || !jokerGrids.TryGetValue(selectedPanel, out jokerGrid))
                    return;
            }

            TzRow selectedRow = jokerGrid.SelectedRow;
            if (selectedRow != null && lastSelectedTextBox != null)
            {
                string jokerText = "[" + selectedRow["joker"].StringTrimValue + "]";
                lastSelectedTextBox.SelectedText = jokerText;
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            using (TzQuery query = new TzQuery(this, TzCommand.CMD_JOKERS_SAVE))
            {
                query.DS.Tables.Add(GetDefaultTexts());
                using (TzQuery result = TzClient.Manager.ProcessQuery(query))
                {
                    if (result.Result != TzCommandError.NONE)
                    {
                        TzClient.ShowQueryMessage(result);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
