/*
 * Read-only grid listing payment-run invoices, where only the discount, write-off, to-pay,
 * internal bank account and up/down button columns accept edits. The constructor builds every
 * column once between BeginUpdate and EndUpdate, loads the saved layout and then sets the arrow
 * state. Callers react through two events: UpDownClick carries the single selected row when the
 * arrow button is pressed, and InvoiceOpened carries the selected row from the context menu.
 * Drawing colours rows by sign and enabled state, and the bank account column is kept in step with
 * a bankAccountFID field by matching combo items on their display text.
 */
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public class TzPaymentRunInvoiceGrid : TzGridReadOnly
    {
        #region UI
        private TzGridPictureButton pb_UpDown;
        #endregion

        /// <summary>
        /// Raised by the "Open invoice" menu item with the row at the first selected index.
        /// </summary>
        public event Action<DataRow> InvoiceOpened;
        /// <summary>
        /// Raised only when exactly one valid row is selected.
        /// </summary>
        public event Action<DataRow> UpDownClick;

        /// <summary>
        /// The flag lives in the button's Tag, not in a field, so the setter stores it first and
        /// then reads it back through the getter to pick the icon: true shows the down arrow, false
        /// the up arrow. The getter casts Tag to bool, so it needs a prior set; the constructor
        /// ends by setting false.
        /// </summary>
        public bool IsUpGrid
        {
            set
            {
                pb_UpDown.Tag = value;
                if (IsUpGrid)
                {
                    pb_UpDown.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));
                }
                else
                {
                    pb_UpDown.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));
                }
            }
            get
            {
                return (bool)pb_UpDown.Tag;
            }
        }

        /// <summary>
        /// cmb_UpBankAccount is the edit control of the bankAccountName column; its items' text and
        /// TzDataRow IDs drive the lookups in OnAfterRowEdited and OnCellActivated.
        /// </summary>
        public TzGridComboBox cmb_DownBankAccount { get; private set; }
        public TzGridComboBox cmb_UpBankAccount { get; private set; }

        [TzConfigItem, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override TzColumnCollectionReadOnly Columns
        {
            get
            {
                return base.Columns;
            }
        }

        public TzPaymentRunInvoiceGrid()
        {
            // In the designer the grid stays empty: no editors, columns or menu are created.
            if (DesignMode || this.Site != null)
            {
                return;
            }

            TzGridDatePicker datePickerDateOfSigning = new TzGridDatePicker();

            pb_UpDown = new TzGridPictureButton();

            // Forwards the click only when there is a subscriber, exactly one row is selected, its
            // index is not -1 and a DataRow exists for it; every other case is ignored silently.
            pb_UpDown.Click += (s, e) =>
                {
                    if (UpDownClick != null)
                    {
                        if (SelectedRowIndexes.Count != 1)
                        {
                            return;
                        }
                        int index = SelectedRowIndexes[0];
                        if (index == -1)
                        { 
                            return; 
                        }

                        DataRow row = GetRowByIndex(index);
                        if (row == null)
                        { 
                            return; 
                        }

                        UpDownClick(row);
                    }
                };

            TzGridDatePicker datePickerDueDate = new TzGridDatePicker();
            TzGridDatePicker datePickerDiscDueDate = new TzGridDatePicker();
            TzGridDatePicker datePickerInvoiceDate = new TzGridDatePicker();

            TzGridNumberEdit numberEdit = new TzGridNumberEdit { InputType = TzInputType.Decimal };
            TzGridNumberEdit numberEdit_Right = new TzGridNumberEdit { InputType = TzInputType.Decimal, TextAlign = HorizontalAlignment.Right };
            TzGridNumberEdit numberEdit_int_Right = new TzGridNumberEdit { InputType = TzInputType.Decimal, TextAlign = HorizontalAlignment.Right };
            TzGridNumberEdit numberEdit_Left = new TzGridNumberEdit { InputType = TzInputType.Decimal };
            TzGridNumberEdit numberEdit_balance = new TzGridNumberEdit { InputType = TzInputType.Decimal };
            TzGridNumberEdit numberEdit_disc = new TzGridNumberEdit { InputType = TzInputType.Decimal, TextAlign = HorizontalAlignment.Right };
            TzGridNumberEdit numberEdit_writeOff = new TzGridNumberEdit { InputType = TzInputType.Decimal, TextAlign = HorizontalAlignment.Right };
            TzGridNumberEdit numberEdit_toPay = new TzGridNumberEdit { InputType = TzInputType.Decimal, TextAlign = HorizontalAlignment.Right };
            TzGridNumberEdit numberEdit_currencyCode = new TzGridNumberEdit { InputType = TzInputType.Decimal };
            TzGridNumberEdit numberEdit_docNum = new TzGridNumberEdit { InputType = TzInputType.Integer };
            TzGridNumberEdit numberEdit_freePartyNum = new TzGridNumberEdit { InputType = TzInputType.Integer };
            TzGridNumberEdit numberEdit_freeInvoiceNum = new TzGridNumberEdit { InputType = TzInputType.Integer };
            TzGridNumberEdit numberEdit_invoiceNum = new TzGridNumberEdit { InputType = TzInputType.Integer };
            TzGridNumberEdit numberEdit_partyNum = new TzGridNumberEdit { InputType = TzInputType.Integer };
            cmb_DownBankAccount = new TzGridComboBox();

            cmb_UpBankAccount = new TzGridComboBox();

            // Adding the columns and running LoadConfig are batched inside BeginUpdate and
            // EndUpdate.
            BeginUpdate();

            // Column names are the data keys used by OnDrawRow, OnAfterRowEdited and
            // OnCellActivated, so renaming one here breaks those lookups.
            TzColumnReadOnly columnReadOnly = new TzColumnReadOnly("invoiceNum", "Inv.#") { Width = 60, EditControl = numberEdit_invoiceNum, TextAlign = HorizontalAlignment.Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("partyNum", "Party#") { Width = 60, EditControl = numberEdit_partyNum, TextAlign = HorizontalAlignment.Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("partyShortName", "Short Name") { Width = 97 };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("partyName", "Party Name") { Width = 97, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("invoiceDate", "Inv. Date") { Width = 75, EditControl = datePickerInvoiceDate };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("dueDate", "Due Date") { Width = 75, EditControl = datePickerDueDate };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("discDueDate", TzLocalization.Localize("ID_DISCOUNT_DUE_DATE")) { Width = 75, EditControl = datePickerDiscDueDate };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payTermCode", "PayTerm") { Width = 50 };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodName", "Transaction Method") { Width = 100, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodAccountNum", "Acc.#") { Width = 50, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodBankCode", "Bank") { Width = 100, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodAccountCode", "Account") { Width = 100, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodMandanteID", "Mandante ID") { Width = 100, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodDateOfSigning", "Date of Signing") { Width = 100, Visible = false, EditControl = datePickerDateOfSigning };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("totalAmountFC", "Amount") { Width = 70, EditControl = numberEdit_Left, TextAlign = HorizontalAlignment.Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("notConfirmedBalanceFC", "Balance") { Width = 70, TextAlign = HorizontalAlignment.Right, EditControl = numberEdit };
            this.Columns.Add(columnReadOnly);

            // Only discount, writeOff, toPay, bankAccountName and upDown set AllowEdit; all other
            // columns stay read-only.
            columnReadOnly = new TzColumnReadOnly("discount", "Disc") { TextAlign = HorizontalAlignment.Right, Width = 70, AllowEdit = true, EditControl = numberEdit_Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("writeOff", "Write Off") { TextAlign = HorizontalAlignment.Right, Width = 70, AllowEdit = true, EditControl = numberEdit_int_Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("toPay", "To Pay") { Width = 70, EditControl = numberEdit_toPay, AllowEdit = true, TextAlign = HorizontalAlignment.Right };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("currencyCode", "Cur.") { Width = 31 };
            this.Columns.Add(columnReadOnly);

            // Edited through cmb_UpBankAccount; after an edit, the chosen name is mapped back to
            // bankAccountFID.
            columnReadOnly = new TzColumnReadOnly("bankAccountName", "Internal BA") { Width = 80, AllowEdit = true, EditControl = cmb_UpBankAccount };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("text", "Text") { Width = 40, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("docNum", "Doc#") { Width = 35, Visible = false, EditControl = numberEdit_docNum };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("freePartyNum", "Free Party#") { Width = 35, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("freeInvoiceNum", "Free Inv.#") { Width = 75, Visible = false };
            this.Columns.Add(columnReadOnly);

            columnReadOnly = new TzColumnReadOnly("payMethodBankSwift", "SWIFT") { Width = 80, Visible = false };
            this.Columns.Add(columnReadOnly);

            // Hosts the arrow button, which OnDrawRow hides on disabled rows.
            columnReadOnly = new TzColumnReadOnly("upDown", "") { Width = 20, EditControl = pb_UpDown, AllowEdit = true, AllowResize = false, AllowSort = false };
            this.Columns.Add(columnReadOnly);

            // Uses the first selected index; the item is registered with
            // TzContextMenuItemEnabled.OnRow below.
            TzMenuItem mItemOpenInvoice = new TzMenuItem("Open invoice", (s, e) =>
             {
                 DataRow row = GetRowByIndex(this.SelectedRowIndexes[0]);
                 this.InvoiceOpened?.Invoke(row);
             });
            mItemOpenInvoice.TextID = 109327;
            this.AddMenuItem(mItemOpenInvoice, TzContextMenuItemEnabled.OnRow);

            // Runs after every column exists, so the saved configuration is applied to the full
            // column set.
            this.LoadConfig(false);

            EndUpdate();

            // Must come after pb_UpDown exists; it puts a bool into Tag and shows the up arrow.
            this.IsUpGrid = false;
        }


        /// <summary>
        /// Greys every cell of a disabled row and hides its arrow button. For enabled rows the five
        /// amount columns take one colour from the sign of totalAmountFC: -12.50 gives red, while 0
        /// or 40.00 gives blue. The visibility of the signing date and discount due date cells is
        /// set for every row.
        /// </summary>
        protected override void OnDrawRow(TzRowReadOnly row)
        {

            if (!row.Enabled)
            {
                foreach (TzColumnReadOnly column in this.Columns)
                {
                    row[column.Name].ForeColor = Color.LightGray;
                }
            }

            row["upDown"].Visible = row.Enabled;

            if (row.Enabled)
            {
                Color currentGridColor = (Convert.ToDecimal(row["totalAmountFC"].Value) < 0 ? Color.Red : Color.Blue);

                row["totalAmountFC"].ForeColor = currentGridColor;
                row["notConfirmedBalanceFC"].ForeColor = currentGridColor;
                row["discount"].ForeColor = currentGridColor;
                row["writeOff"].ForeColor = currentGridColor;
                row["toPay"].ForeColor = currentGridColor;
            }
            // The signing date shows only when a mandate ID is present, and whitespace counts as
            // absent; the cast expects the cell to hold a string or null.
            row["payMethodDateOfSigning"].Visible = !string.IsNullOrWhiteSpace((string)row["payMethodMandanteID"].Value);
            // DateTime.MinValue marks a missing discount due date and hides the cell; the cell
            // must hold a DateTime for the cast.
            row["discDueDate"].Visible = (DateTime)row["discDueDate"].Value != DateTime.MinValue ? true : false;

        }

        /// <summary>
        /// After base handling, an edit of bankAccountName stores the matching combo item's ID in
        /// bankAccountFID; negative row indexes are skipped.
        /// </summary>
        protected override void OnAfterRowEdited(int rowIndex, string columnName)
        {
            base.OnAfterRowEdited(rowIndex, columnName);
            if (rowIndex >= 0)
            {
                if (columnName == "bankAccountName")
                {
                    TzGridComboBox comboItem = this.Columns["bankAccountName"].EditControl as TzGridComboBox;
                    // Stays -1 when no item's text equals the cell value, so an unmatched name
                    // writes -1 to bankAccountFID.
                    int id = -1;
                    // rowIndex is used directly as an index into DataSource.Table.Rows.
                    string currentGridValue = DataSource.Table.Rows[rowIndex].Value<string>(columnName);

                    // Matching is by ToString text, so the first item wins when two accounts share
                    // a display name; the match is cast to TzDataRow for its ID.
                    foreach (var item in comboItem.Items)
                    {

                        if (item.ToString() == currentGridValue)
                        {
                            id = (item as TzDataRow).ID;
                            break;
                        }
                    }

                    DataSource.Table.Rows[rowIndex]["bankAccountFID"] = id;
                }


            }
        }

        /// <summary>
        /// When a bankAccountName cell becomes active, the combo is preselected to the item whose
        /// text equals the cell value before base handling runs; with no match, the previous
        /// selection remains.
        /// </summary>
        protected override void OnCellActivated(TzRowReadOnly row, TzColumnReadOnly column)
        {
            if (row != null)
            {
                if (column?.Name == "bankAccountName")
                {
                    TzGridComboBox comboItem = this.Columns["bankAccountName"].EditControl as TzGridComboBox;
                    foreach (var item in comboItem.Items)
                    {

                        if (item.ToString() == row[column.Name].Value.ToString())
                        {
                            comboItem.SelectedItem = item;
                            break;
                        }
                    }
                    
                }

            }
            base.OnCellActivated(row, column);
        }


    }



}
