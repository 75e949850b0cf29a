/*
 * Shows manual invoice rows in a read-only grid backed by the public DataTable dt_Invoice. When
 * TzClient.Manager is non-null at construction, InitControl builds the table schema with defaults,
 * adds the grid columns inside a BeginUpdate/EndUpdate pair, and then binds the table through
 * SetDataSource. Callers fill dt_Invoice with rows, and the grid reads them by column name, so the
 * table and grid column names must stay in step. Dispose repeats the same Manager check before
 * calling DoneControl.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelriDor;
using System.Data;


namespace PelvaTor
{
    public class TzGridManualInvoicesReadOnly: TzGridReadOnly
    {
        TzGridDatePicker picker_Date;
        TzGridDatePicker picker_Due;
        TzGridNumberEdit ne_Total;
        TzGridNumberEdit ne_Open;
        TzGridNumberEdit ne_Discount;
        TzGridNumberEdit ne_WriteOff;
        TzGridNumberEdit ne_ToPay;

        /// <summary>
        /// The field initializer creates this table before the constructor body runs, so it is
        /// non-null even when InitControl is skipped, but in that case it has no columns.
        /// </summary>
        public DataTable dt_Invoice = new DataTable();
        

        public TzGridManualInvoicesReadOnly()
            :base()
        {
            InitializeComponent();
            // With no TzClient.Manager, the grid gets no columns, the table gets no schema and no
            // data source is set.
            if (TzClient.Manager != null)
            {
                InitControl();
            }
        }

        void InitControl()
        {
            // Fifteen columns are added: the FC money columns are decimal and the two number
            // columns are int. invoiceID and invoiceText get no grid column below, so they exist
            // only in the data.
            dt_Invoice.Columns.Add("invoiceID", typeof(Guid));
            dt_Invoice.Columns.Add("selected", typeof(bool));
            dt_Invoice.Columns.Add("freeInvoiceNum", typeof(string));
            dt_Invoice.Columns.Add("text", typeof(string));
            dt_Invoice.Columns.Add("date", typeof(DateTime));
            dt_Invoice.Columns.Add("dueDate", typeof(DateTime));
            dt_Invoice.Columns.Add("totalAmountFC", typeof(decimal));
            dt_Invoice.Columns.Add("balanceFC", typeof(decimal));
            dt_Invoice.Columns.Add("discountFC", typeof(decimal));
            dt_Invoice.Columns.Add("writeOffFC", typeof(decimal));
            dt_Invoice.Columns.Add("toPayFC", typeof(decimal));
            dt_Invoice.Columns.Add("invoiceNum", typeof(int));
            dt_Invoice.Columns.Add("partyNum", typeof(int));
            dt_Invoice.Columns.Add("freePartyNum", typeof(string));
            dt_Invoice.Columns.Add("invoiceText", typeof(string));

            // Rows made with NewRow start from these values instead of DBNull. For example, an
            // unset due date becomes DateTime.MinValue and an unset amount becomes 0.
            dt_Invoice.Columns["invoiceID"].DefaultValue = Guid.Empty;
            dt_Invoice.Columns["selected"].DefaultValue = false;
            dt_Invoice.Columns["freeInvoiceNum"].DefaultValue = string.Empty;
            dt_Invoice.Columns["text"].DefaultValue = string.Empty;
            dt_Invoice.Columns["date"].DefaultValue = DateTime.MinValue;
            dt_Invoice.Columns["dueDate"].DefaultValue = DateTime.MinValue;
            dt_Invoice.Columns["totalAmountFC"].DefaultValue = 0;
            dt_Invoice.Columns["balanceFC"].DefaultValue = 0;
            dt_Invoice.Columns["discountFC"].DefaultValue = 0;
            dt_Invoice.Columns["writeOffFC"].DefaultValue = 0;
            dt_Invoice.Columns["toPayFC"].DefaultValue = 0;
            dt_Invoice.Columns["invoiceNum"].DefaultValue = 0;
            dt_Invoice.Columns["partyNum"].DefaultValue = 0;
            dt_Invoice.Columns["freePartyNum"].DefaultValue = string.Empty;
            dt_Invoice.Columns["invoiceText"].DefaultValue = string.Empty;

            // BeginUpdate holds the grid while the columns are added, and the matching EndUpdate
            // comes before SetDataSource binds the table.
            BeginUpdate();
            // Nothing in this class sets Enabled back to true.
            Enabled = false;

            TzGridCheckBox cb_Selected = new TzGridCheckBox();

            // This is the only column with AllowEdit true. It has a fixed width of 20, with resize
            // and sort turned off, and it uses a check box for the bool selected field.
            TzColumnReadOnly col_selected = new TzColumnReadOnly("selected", "");
            col_selected.Width = 20;
            col_selected.AllowEdit = true;
            col_selected.AllowResize = false;
            col_selected.AllowSort = false;
            col_selected.EditControl = cb_Selected;
            col_selected.CaptionID = 109227;
            Columns.Add(col_selected);

            // The five money editors are kept as fields. Each gets Money input, right alignment
            // and a starting Value of 0, and each is attached to one amount column below.
            ne_Total = new TzGridNumberEdit();
            ne_Total.Value = 0;
            ne_Total.InputType = TzInputType.Money;
            ne_Total.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            ne_Open = new TzGridNumberEdit();
            ne_Open.Value = 0;
            ne_Open.InputType = TzInputType.Money;
            ne_Open.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            ne_Discount = new TzGridNumberEdit();
            ne_Discount.InputType = TzInputType.Money;
            ne_Discount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ne_Discount.Value = 0;

            ne_WriteOff = new TzGridNumberEdit();
            ne_WriteOff.InputType = TzInputType.Money;
            ne_WriteOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ne_WriteOff.Value = 0;

            ne_ToPay = new TzGridNumberEdit();
            ne_ToPay.InputType = TzInputType.Money;
            ne_ToPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ne_ToPay.Value = 0;


            // The first constructor argument is the dt_Invoice column name that the grid column
            // shows, so renaming a table column needs the same change here. A column with Visible
            // false, like this one, is still added to Columns.
            TzColumnReadOnly col = new TzColumnReadOnly("freeInvoiceNum", "Free Inv.#");
            col.Width = 75;
            col.AllowEdit = false;
            col.CaptionID = 109237;
            col.Visible = false;
            Columns.Add(col);


            col = new TzColumnReadOnly("text", "Text");
            col.Width = 149;
            col.AllowEdit = false;
            col.CaptionID = 109229;
            Columns.Add(col);

            col = new TzColumnReadOnly("date", "Date");
            col.Width = 65;
            picker_Date = new TzGridDatePicker();
            col.AllowEdit = false;
            col.EditControl = picker_Date;
            col.CaptionID = 109230;
            Columns.Add(col);


            col = new TzColumnReadOnly("dueDate", "Due Date");
            col.Width = 65;
            picker_Due = new TzGridDatePicker();
            col.AllowEdit = false;
            col.EditControl = picker_Due;
            col.CaptionID = 109231;
            Columns.Add(col);

            // The amount columns run Total, Open, Discount, Write Off and To Pay, left to right.
            // Each is right-aligned like its editor, and none allows editing.
            col = new TzColumnReadOnly("totalAmountFC", "Total");
            col.Width = 75;
            col.AllowEdit = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = ne_Total;
            col.CaptionID = 109232;
            Columns.Add(col);

            col = new TzColumnReadOnly("balanceFC", "Open");
            col.Width = 75;
            col.AllowEdit = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = ne_Open;
            col.CaptionID = 109233;
            Columns.Add(col);

            col = new TzColumnReadOnly("discountFC", "Discount");
            col.Width = 63;
            col.AllowEdit = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = ne_Discount;
            col.CaptionID = 109234;
            Columns.Add(col);


            col = new TzColumnReadOnly("writeOffFC", "Write Off");
            col.Width = 61;
            col.AllowEdit = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = ne_WriteOff;
            col.CaptionID = 109235;
            Columns.Add(col);

            col = new TzColumnReadOnly("toPayFC", "To Pay");
            col.Width = 75;
            col.AllowEdit = false;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            col.EditControl = ne_ToPay;
            col.CaptionID = 109236;
            Columns.Add(col);

            // The integer editors for the number columns are local variables, because nothing else
            // in the class refers to them.
            TzGridNumberEdit ne1 = new TzGridNumberEdit();
            ne1.InputType = TzInputType.Integer;
            col = new TzColumnReadOnly("invoiceNum", "Inv.#");
            col.Width = 83;
            col.AllowEdit = false;
            col.CaptionID = 109228;
            col.EditControl = ne1;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            Columns.Add(col);

            TzGridNumberEdit ne2 = new TzGridNumberEdit();
            ne2.InputType = TzInputType.Integer;
            // The party number and free party number columns are added hidden, after the invoice
            // number column.
            col = new TzColumnReadOnly("partyNum", "Party#");
            col.Width = 35;
            col.AllowEdit = false;
            col.CaptionID = 109238;
            col.Visible = false;
            col.EditControl = ne2;
            col.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            Columns.Add(col);


            col = new TzColumnReadOnly("freePartyNum", "Free Party#");
            col.Width = 35;
            col.AllowEdit = false;
            col.CaptionID = 109239;
            col.Visible = false;
            Columns.Add(col);

            // Close the update started above, then bind dt_Invoice to the now complete column set.
            EndUpdate();
            SetDataSource();
        }


        /// <summary>
        /// This method is public, so it can be called again after construction. It passes the
        /// invoiceID column name together with dt_Invoice to the base overload.
        /// </summary>
        public void SetDataSource()
        {
            SetDataSource("invoiceID", dt_Invoice);
        }

        void DoneControl()
        {
          
        }

        protected override void Dispose(bool disposing)
        {
            // This uses the same Manager check as the constructor, so DoneControl is paired with
            // InitControl. base.Dispose runs last on every path.
            if (disposing)
            {
                if (TzClient.Manager != null)
                {
                    DoneControl();
                }
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
           
        }
    }
}
