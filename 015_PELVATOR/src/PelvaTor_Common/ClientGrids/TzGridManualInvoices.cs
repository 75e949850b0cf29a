/*
 * Sets up a grid of invoices with a selection checkbox and foreign-currency amounts: total, open,
 * discount, write-off and amount to pay. The constructor builds the columns only when
 * TzClient.Manager is present, and Dispose checks the same condition before calling DoneControl.
 * No rows are loaded here; the grid starts disabled and allows no new rows, so the columns are its
 * whole setup.
 */
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    public class TzGridManualInvoices : TzGrid
    {
        #region Member Variables
        /// <summary>
        /// The editors are kept as fields so that each column has its own date picker or number
        /// editor instance; each number editor starts at 0, accepts signed decimals and aligns
        /// right.
        /// </summary>
        TzGridDatePicker picker_Date;
        TzGridDatePicker picker_Due;
        TzGridNumberEdit ne_Total;
        TzGridNumberEdit ne_Open;
        TzGridNumberEdit ne_Discount;
        TzGridNumberEdit ne_WriteOff;
        TzGridNumberEdit ne_ToPay;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent always runs first; the columns are added only when a client manager
        /// exists, so without one the grid has no columns.
        /// </summary>
        public TzGridManualInvoices()
        {
            InitializeComponent();
            if (TzClient.Manager != null)
                InitControl();
        }
        #endregion

        #region Initialize Controls

        private void InitControl()
        {
            // BeginUpdate pairs with the EndUpdate at the end of this method, so the grid redraws
            // once, after all columns exist.
            BeginUpdate();

            // options
            CanAddNewRow = false;
            // The grid starts disabled and accepts no input until Enabled is set to true.
            Enabled = false;

            // columns
            TzGridCheckBox chkbox = new TzGridCheckBox();
            // The checkbox column is the only one with AllowEdit set to true, and it can't be
            // resized, so ticking rows is the only change a user can make in a cell.
            TzColumn defColumn = new TzColumn("selected", "");
            defColumn.Width = 20;
            defColumn.AllowEdit = true;
            defColumn.AllowResize = false;
            defColumn.EditControl = chkbox;
            defColumn.CaptionID = 109227;
            this.Columns.Add(defColumn, -1);

            // freeInvoiceNum, partyNum and freePartyNum are added but hidden, so their cells can
            // hold values without being shown.
            defColumn = new TzColumn("freeInvoiceNum", "Free Inv.#");
            defColumn.Width = 75;
            defColumn.AllowEdit = false;
            defColumn.CaptionID = 109237;
            defColumn.Visible = false;
            this.Columns.Add(defColumn, -1);

            defColumn = new TzColumn("text", "Text");
            defColumn.Width = 149;
            defColumn.AllowEdit = false;
            defColumn.CaptionID = 109229;
            this.Columns.Add(defColumn, -1);

            defColumn = new TzColumn("date", "Date");
            defColumn.Width = 65;
            picker_Date = new TzGridDatePicker();
            defColumn.AllowEdit = false;
            defColumn.EditControl = picker_Date;
            defColumn.CaptionID = 109230;
            this.Columns.Add(defColumn, -1);

            defColumn = new TzColumn("dueDate", "Due Date");
            defColumn.Width = 65;
            picker_Due = new TzGridDatePicker();
            defColumn.AllowEdit = false;
            defColumn.EditControl = picker_Due;
            defColumn.CaptionID = 109231;
            this.Columns.Add(defColumn, -1);

            // All amount columns use signed decimal editors, so negative values can be shown, e.g.
            // a total of -40.00.
            ne_Total = new TzGridNumberEdit();
            ne_Total.Value = 0;
            ne_Total.InputType = TzInputType.SignedDecimal;
            ne_Total.TextAlign = HorizontalAlignment.Right;
            defColumn = new TzColumn("totalAmountFC", "Total");
            defColumn.Width = 75;
            defColumn.AllowEdit = false;
            defColumn.TextAlign = HorizontalAlignment.Right;
            defColumn.EditControl = ne_Total;
            defColumn.CaptionID = 109232;
            this.Columns.Add(defColumn, -1);

            ne_Open = new TzGridNumberEdit();
            ne_Open.Value = 0;
            ne_Open.InputType = TzInputType.SignedDecimal;
            ne_Open.TextAlign = HorizontalAlignment.Right;
            defColumn = new TzColumn("balanceFC", "Open");
            defColumn.Width = 75;
            defColumn.AllowEdit = false;
            defColumn.TextAlign = HorizontalAlignment.Right;
            defColumn.EditControl = ne_Open;
            defColumn.CaptionID = 109233;
            this.Columns.Add(defColumn, -1);

            ne_Discount = new TzGridNumberEdit();
            ne_Discount.InputType = TzInputType.SignedDecimal;
            ne_Discount.TextAlign = HorizontalAlignment.Right;
            ne_Discount.Value = 0;
            defColumn = new TzColumn("discountFC", "Discount");
            defColumn.Width = 63;
            defColumn.AllowEdit = false;
            defColumn.TextAlign = HorizontalAlignment.Right;
            defColumn.EditControl = ne_Discount;
            defColumn.CaptionID = 109234;
            this.Columns.Add(defColumn, -1);

            ne_WriteOff = new TzGridNumberEdit();
            ne_WriteOff.InputType = TzInputType.SignedDecimal;
            ne_WriteOff.TextAlign = HorizontalAlignment.Right;
            ne_WriteOff.Value = 0;
            defColumn = new TzColumn("writeOffFC", "Write Off");
            defColumn.Width = 61;
            defColumn.AllowEdit = false;
            defColumn.TextAlign = HorizontalAlignment.Right;
            defColumn.EditControl = ne_WriteOff;
            defColumn.CaptionID = 109235;
            this.Columns.Add(defColumn, -1);

            ne_ToPay = new TzGridNumberEdit();
            ne_ToPay.InputType = TzInputType.SignedDecimal;
            ne_ToPay.TextAlign = HorizontalAlignment.Right;
            ne_ToPay.Value = 0;
            defColumn = new TzColumn("toPayFC", "To Pay");
            defColumn.Width = 75;
            defColumn.AllowEdit = false;
            defColumn.TextAlign = HorizontalAlignment.Right;
            defColumn.EditControl = ne_ToPay;
            defColumn.CaptionID = 109236;
            this.Columns.Add(defColumn, -1);

            // Invoice and party numbers use integer editors and are right-aligned like the
            // amounts.
            TzGridNumberEdit nee = new TzGridNumberEdit();
            nee.InputType = TzInputType.Integer;
            defColumn = new TzColumn("invoiceNum", "Inv.#");
            defColumn.Width = 83;
            defColumn.AllowEdit = false;
            defColumn.CaptionID = 109228;
            defColumn.EditControl = nee;
            defColumn.TextAlign = HorizontalAlignment.Right;
            this.Columns.Add(defColumn, -1);

            TzGridNumberEdit nee1 = new TzGridNumberEdit();
            nee1.InputType = TzInputType.Integer;
            defColumn = new TzColumn("partyNum", "Party#");
            defColumn.Width = 35;
            defColumn.AllowEdit = false;
            defColumn.CaptionID = 109238;
            defColumn.Visible = false;
            defColumn.EditControl = nee1;
            defColumn.TextAlign = HorizontalAlignment.Right;
            this.Columns.Add(defColumn, -1);

            defColumn = new TzColumn("freePartyNum", "Free Party#");
            defColumn.Width = 35;
            defColumn.AllowEdit = false;
            defColumn.CaptionID = 109239;
            defColumn.Visible = false;
            this.Columns.Add(defColumn, -1);

            EndUpdate();
        }
        #endregion

        #region Done Conrols
        private void DoneControl()
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// DoneControl runs only on an explicit dispose and only with a client manager, the same
        /// condition under which the constructor built the columns; base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (TzClient.Manager != null)
                    DoneControl();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
