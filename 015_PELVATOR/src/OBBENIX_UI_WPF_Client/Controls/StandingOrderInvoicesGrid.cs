/*
 * Shows the invoices of one standing order in an editable grid, with columns for date, text,
 * amount, foreign amount, exchange rate, reference number, paid flag and currency. Rows are filled
 * from DataRow data. The debit, invoice-id and key-currency columns are kept out of the displayed
 * data columns, yet the key-currency flag is still read for each row to hide the foreign-amount
 * and rate cells. After an edit, the amount, foreign amount and rate are recomputed from one
 * another so they stay consistent. Reference numbers are checked and reformatted before an edit is
 * accepted, and Enter, double-click or the context menu open the selected row's invoice in a
 * transaction editor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obbenix.Core.Common.DTO.StandingOrders;
using AccountingSynchronization;
using PelvaTor.Controls;
// BindingGrid gibt es in beiden Namensräumen (PelvaTor.Controls.BindingGrid leitet davon ab): gemeint ist das Gitter von AccountingSynchronization
using BindingGrid = AccountingSynchronization.BindingGrid;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// The alias above decides the base grid. Column-name constants serve as grid column names,
    /// DataRow column names and suffixes of localization keys.
    /// </summary>
    public class StandingOrderInvoicesGrid : BindingGrid
    {
        public const string COL_DATE = "Date";
        public const string COL_TEXT = "Text";
        public const string COL_AMOUNT = "Amount";
        public const string COL_FOREIGN_AMOUNT = "ForeignAmount";
        public const string COL_EXCHANGE_RATE = "ExchangeRate";
        public const string COL_REFERENCE_NUMBER = "ReferenceNumber";
        public const string COL_INVOICE_ID = "InvoiceId";
        public const string COL_IS_DEBIT = "IsDebit";
        public const string COL_IS_KEY_CURRENCY = "IsKeyCurrency";
        public const string COL_PAID = "Paid";
        public const string COL_CURRENCY = "CurrencyCode";

        /// <summary>
        /// Filled in InitControl and read by GetDataColumns. Being a set, adding the same name
        /// twice has no effect.
        /// </summary>
        private HashSet<string> _hashHiddenColumns = new HashSet<string>();


        private bool _isRateReadonly;
        /// <summary>
        /// Setting this reapplies rate-cell editability to rows already filled, while rows filled
        /// later get it in OnAfterFillRow. The grid's own ReadOnly also locks the cell, so false
        /// here does not open the rate on a read-only grid.
        /// </summary>
        public bool IsRateReadonly
        {
            get => _isRateReadonly;
            set
            {
                _isRateReadonly = value;
                // The try/finally keeps BeginUpdate and EndUpdate paired even if a row throws.
                BeginUpdate();
                try
                {
                    // Editovatelnost bunky u vsech radku
                    foreach (TzRow r in Rows)
                        r[COL_EXCHANGE_RATE].Editable = !ReadOnly && !_isRateReadonly;
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        protected override void InitControl()
        {
            base.InitControl();
            Name = "StandingOrderInvoicesGrid";
                        
            // Users can edit the rows they are given but cannot add or delete rows through the
            // grid.
            CanAddNewRow = false;
            CanSearch = false;           
            AllowFiltering = false;
            AllowDelete = false;

            // These columns leave the displayed data columns through GetDataColumns.
            _hashHiddenColumns.Add(COL_IS_DEBIT);
            _hashHiddenColumns.Add(COL_INVOICE_ID);
            _hashHiddenColumns.Add(COL_IS_KEY_CURRENCY);

            // Context menu
            TzMenuItem menu = new TzMenuItem("Open Invoice") { TextID = 46517 };
            menu.Click += (s, e) => OpenInvoice();
            // The item is enabled only while a row is selected; the result of OpenInvoice is
            // ignored here.
            AddMenuItem(menu, TzContextMenuItemEnabled.OnSelection);
        }

        protected override void InitColumns(bool autoWidth = true)
        {
            // Columns are built only on the first call; later calls keep the existing columns and
            // just run the base initialization.
            if (Columns.Count == 0)
            {
                // One money editor instance is shared by the Amount and ForeignAmount columns.
                TzGridNumberEdit ctrlMoney = new TzGridNumberEdit { InputType = TzInputType.Money };
                TzGridNumberEdit ctrlRate = new TzGridNumberEdit { InputType = TzInputType.Rate };

                // Columns
                foreach (var column in new[]
                {
                    new TzColumn { Name = COL_DATE, Width = 80, EditControl = new TzGridDatePicker()},
                    new TzColumn { Name = COL_TEXT, Width = 240, },
                    new TzColumn { Name = COL_AMOUNT, Width = 100, EditControl = ctrlMoney, TextAlign = HorizontalAlignment.Right },
                    new TzColumn { Name = COL_FOREIGN_AMOUNT, Width = 100, EditControl = ctrlMoney, TextAlign = HorizontalAlignment.Right },
                    new TzColumn { Name = COL_EXCHANGE_RATE, Width = 80, EditControl = ctrlRate },
                    new TzColumn { Name = COL_REFERENCE_NUMBER, Width = 240, },
                    new TzColumn { Name = COL_PAID, Width = 20, EditControl = new TzGridCheckBox(), AllowEdit = false },
                    new TzColumn { Name = COL_CURRENCY, Width = 30, AllowEdit = false}
                })
                {
                    Columns.Add(column);
                    // The key is built from the column name, e.g.
                    // ID_STANDING_ORDER_INVOICE_GRID_Amount for Amount, with the plain name passed
                    // along as the default.
                    column.Caption = TzLocalization.LocalizeDef("ID_STANDING_ORDER_INVOICE_GRID_" + column.Name, column.Name);
                }
            }
            // The caller's autoWidth is ignored: base always receives false.
            base.InitColumns(false);
        }

        protected override void OnAfterFillRow(TzRow row, DataRow dr)
        {
            base.OnAfterFillRow(row, dr);

            // Hard cast, so each DataRow must carry a bool in IsKeyCurrency.
            bool isKeyCurrency = (bool)dr[COL_IS_KEY_CURRENCY];
            // A key-currency invoice shows only Amount; the ForeignAmount and ExchangeRate cells
            // are hidden.
            row[COL_FOREIGN_AMOUNT].Visible = row[COL_EXCHANGE_RATE].Visible = !isKeyCurrency;
            row[COL_EXCHANGE_RATE].Editable = !ReadOnly && !_isRateReadonly;
            
            // On an editable grid a paid row is locked entirely.
            if (!ReadOnly && row[COL_PAID].BoolValue)
                row.Editable = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter opens the invoice only when no cell editor has focus, so Enter during editing
            // still goes to base handling. With no invoice row selected it returns false without
            // calling base.
            if (keyData == Keys.Return && (WorkControl == null || !WorkControl.Focused))
            {
                return OpenInvoice();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseDoubleClicked(object sender, EventArgs args)
        {
            base.OnMouseDoubleClicked(sender, args);
            OpenInvoice();
        }

        protected override void OnBeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            // A valid reference number is replaced by its formatted form. An invalid one cancels
            // the edit, shows an error, then reopens the editor with the rejected text selected.
            if (columnName == COL_REFERENCE_NUMBER)
            {
                // The trimmed text is captured first so it can be put back into the editor.
                string before = row[columnName].StringTrimValue;
                if (RefNumberHelper.IsValidReferenceNum(before, out string formatted))
                {
                    row[columnName].Value = formatted;
                }
                else
                {
                    args.Cancel = true;
                    TzCommandError code = TzCommandError.RIS_6701; // Invalid format
                    MessageBox.Show(this, TzErrorProvider.ErrorMessage(code), TzErrorProvider.ErrorCaption(code),
                        MessageBoxButtons.OK, TzErrorProvider.Icon(code));
                    
                    // uprava hodnoty i s chybou
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // The task is queued on the UI synchronization context and runs after this
                        // handler returns and the cancel has taken effect. The grid may have been
                        // closed by then.
                        if (IsDisposed)
                            return;

                        ActivateCell(row[columnName], false);
                        // nelze pouzit default edit control, protoze ten je animovany a text se nastavuje na konec akce, nikoli na zacatek
                        var ctrl = Columns[columnName].EditControl as TzGridEdit;
                        ctrl.Text = before;
                        ctrl.SelectAll();

                    }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            base.OnBeforeRowEdited(args, row, columnName);
        }

        protected override void OnAfterRowEdited(TzRow row, string columnName)
        {
            // Editing the rate recomputes Amount from ForeignAmount and the new rate.
            if (columnName == COL_EXCHANGE_RATE) // exchange rate edited => compute amount
            {
                row[COL_AMOUNT].Value = TzFormat.CalcAmount(row[COL_FOREIGN_AMOUNT].DecimalValue, row[COL_EXCHANGE_RATE].DecimalValue, 1, true);
            }
            else if (columnName == COL_AMOUNT) // amount edited
            {
                // If the rate cell is editable, the rate is derived from both amounts. Otherwise
                // the rate stays fixed (key currency, read-only rate or read-only grid) and
                // ForeignAmount is derived from Amount and that rate.
                if (row[COL_EXCHANGE_RATE].Editable) // foreign currency
                {
                    row[COL_EXCHANGE_RATE].Value = TzFormat.CalcRate(row[COL_AMOUNT].DecimalValue, row[COL_FOREIGN_AMOUNT].DecimalValue, 1, 1);
                }
                else
                {
                    row[COL_FOREIGN_AMOUNT].Value = TzFormat.CalcFCAmount(
                        row[COL_AMOUNT].DecimalValue, row[COL_EXCHANGE_RATE].DecimalValue, 1);
                }
            }
            else if (columnName == COL_FOREIGN_AMOUNT) // foreign amount edited
            {
                // Same rule as for Amount: either the rate is recomputed, or Amount follows from
                // the fixed rate.
                if (row[COL_EXCHANGE_RATE].Editable) // foreign currency
                {
                    row[COL_EXCHANGE_RATE].Value = TzFormat.CalcRate(row[COL_AMOUNT].DecimalValue, row[COL_FOREIGN_AMOUNT].DecimalValue, 1, 1);
                }
                else
                {
                    row[COL_AMOUNT].Value = TzFormat.CalcAmount(row[COL_FOREIGN_AMOUNT].DecimalValue, row[COL_EXCHANGE_RATE].DecimalValue, 1, true);
                }
            }
            base.OnAfterRowEdited(row, columnName);
        }

        protected override DataColumn[] GetDataColumns()
        {
            // Drops the columns registered in _hashHiddenColumns from whatever base returns.
            return base.GetDataColumns()
                .Where(c => !_hashHiddenColumns.Contains(c.ColumnName))
                .ToArray();
        }

        private bool OpenInvoice()
        {
            // The row Tag must hold a StandingOrderInvoice; a null selection or another Tag
            // returns false.
            if (SelectedRow?.Tag is StandingOrderInvoice invoice)
            {
                // IsDebit picks between the two editor types.
                TzTransactionEditorType editorType = invoice.IsDebit
                    ? TzTransactionEditorType.InvoiceFakturaBezDPH
                    : TzTransactionEditorType.InvoiceProdejSluzBezDPH;
                // Opens the existing transaction identified by InvoiceId.
                TzClient.Instance.FormTransaction.GetTransaction(editorType, TzTransactionType.Existing, invoice.InvoiceId);
                return true;
            }
            return false;
        }

        // metoda pouze pro naplneni dat, bez predchoziho vycisteni
        public override void FillData()
        {
            BeginUpdate();
            try
            {
                // Clears the selection before refilling, so no reference to an old row survives
                // the fill.
                SelectedRow = null;
                base.FillData();
                // die gespeicherte Einstellung enthält nur Breite, Sichtbarkeit und Reihenfolge der Spalten, keine Filter
                LoadConfig();
                // Sorting runs last, so after each fill the rows appear in ascending date order
                // whatever LoadConfig restored.
                Sort(COL_DATE, System.Windows.Forms.SortOrder.Ascending);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Metoda pro přidání chybějícího částky do posledního řádku.
        /// Chybějící částku způsobují zaokrouhlování/přepočty.
        /// </summary>
        /// <param name="diffFC">Rozdíl v cizí měně</param>
        /// <param name="diffKC">Rozdíl v celkové měně</param>
        public void DistributeDifference(decimal diffFC, decimal diffKC)
        {
            // The last row receives the whole remainder; e.g. an Amount of 100.00 with diffKC 0.01
            // becomes 100.01.
            TzRow lastRow = GetLastRow();

            BeginUpdate();
            try
            {
                lastRow[COL_AMOUNT].Value = lastRow[COL_AMOUNT].DecimalValue + diffKC;           // Celková částka (KM)
                lastRow[COL_FOREIGN_AMOUNT].Value = lastRow[COL_FOREIGN_AMOUNT].DecimalValue + diffFC;    // CM

                // The rate is recomputed only for a nonzero foreign amount; with zero the previous
                // rate stays.
                if (lastRow[COL_FOREIGN_AMOUNT].DecimalValue != 0)
                    lastRow[COL_EXCHANGE_RATE].Value = TzFormat.CalcRate(lastRow[COL_AMOUNT].DecimalValue, lastRow[COL_FOREIGN_AMOUNT].DecimalValue, 1, 1);
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
