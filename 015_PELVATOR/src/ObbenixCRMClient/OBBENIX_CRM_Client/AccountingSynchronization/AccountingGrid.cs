using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using PelriDor;
using PelvaTor;
using PelvaTor.Reconciliation;
using IxtaVik;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace AccountingSynchronization
{
    /// <summary>
    /// Buchungen der Kontensynchronisation (AccountingSynchronizationControl): die gelesenen Buchungen einer Datei bzw.
    /// eines CAMT-Auszugs, nach der Vorschau des Servers mit der gefundenen Buchung (Beleg) und den Befunden.
    /// Konto, MWST-Code und Text lassen sich ändern, Buchungen lassen sich weglassen (löschen); nach einer Änderung
    /// braucht es eine neue Vorschau (IsPreviewMode, PreviewNeeded).
    /// </summary>
    public class AccountingGrid : BindingGrid, IPostingsPreviewControl
    {
        #region Spalten

        private const string ColIndex = "index";
        private const string ColDate = "date";
        private const string ColAccount = "accountCode";
        private const string ColVat = "vatCode";
        private const string ColText = "text";
        private const string ColDebit = "debit";
        private const string ColCredit = "credit";
        private const string ColCurrency = "currencyCode";
        private const string ColFcAmount = "fcAmount";
        private const string ColBalance = "balance";
        private const string ColDocNum = "docNum";
        private const string ColErrors = "errors";

        #endregion
        #region Felder

        private List<ParsedPosting> _postings = new List<ParsedPosting>();
        private bool _isPreviewMode = true;
        private bool _hasChanges;

        #endregion

        /// <summary>Eine Änderung der Buchungen verlangt eine neue Vorschau des Servers</summary>
        public event Action PreviewNeeded;
        /// <summary>Die Buchungen sind geprüft (Vorschau des Servers): der nächste Schritt synchronisiert</summary>
        public event Action SynchronizationNeeded;
        /// <summary>Geänderte Buchungen (noch nicht geprüft) bzw. wieder keine</summary>
        public event Action<bool> HasChangesChanged;

        public AccountingGrid()
        {
            CanAddNewRow = false;
        }

        #region IPostingsPreviewControl

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICamtReportRepository CamtReportRepository { get; private set; }

        /// <summary>
        /// True: die Buchungen sind noch nicht vom Server geprüft (gelesen oder geändert); false: sie sind das Ergebnis
        /// der Vorschau (SynchronizationPosting).
        /// </summary>
        [DefaultValue(true)]
        public bool IsPreviewMode
        {
            get { return _isPreviewMode; }
            set { _isPreviewMode = value; }
        }

        /// <summary>Konten zur Wahl in der Spalte Konto (Spalten code, name); null: freie Eingabe</summary>
        [Browsable(false), DefaultValue(null)]
        public DataTable Accounts { get; set; }

        /// <summary>MWST-Codes zur Wahl in der Spalte MWST (Spalten code, rate); null: freie Eingabe</summary>
        [Browsable(false), DefaultValue(null)]
        public DataTable VatCodes { get; set; }

        /// <summary>Die Buchungen, wie sie das Gitter zeigt (mit den Änderungen, ohne die gelöschten)</summary>
        public IEnumerable<ParsedPosting> GetPostings()
        {
            return _postings.ToList();
        }

        /// <summary>Auszüge der Bank (CAMT) für die Buchungen; das Gitter zeigt in beiden Arten dasselbe</summary>
        public void InitPreviewControl(ICamtReportRepository camtReportRepository, SyncManagerMode mode)
        {
            CamtReportRepository = camtReportRepository;
        }

        /// <summary>
        /// Zeigt Buchungen: gelesene (ParsedPosting, noch zu prüfen) oder geprüfte (SynchronizationPosting)
        /// </summary>
        public void SetPostings<T>(IEnumerable<T> postings, string accountCode, TzClient clientManager)
            where T : ParsedPosting
        {
            _postings = (postings ?? Enumerable.Empty<T>()).Cast<ParsedPosting>().ToList();

            if (clientManager != null)
            {
                if (Accounts == null)
                {
                    Accounts = SyncManager.LoadAccounts(clientManager);
                }
                if (VatCodes == null)
                {
                    VatCodes = SyncManager.LoadVatCodes(clientManager);
                }
            }

            DataTable = CreateTable(_postings);

            IsPreviewMode = !_postings.All(p => p is SynchronizationPosting);
            SetHasChanges(false);
            if (!IsPreviewMode)
            {
                SynchronizationNeeded?.Invoke();
            }
        }

        #endregion
        #region Änderungen

        /// <summary>Geänderte Buchungen, die der Server noch nicht geprüft hat</summary>
        [Browsable(false)]
        public bool HasChanges
        {
            get { return _hasChanges; }
        }

        private void SetHasChanges(bool hasChanges)
        {
            if (_hasChanges != hasChanges)
            {
                _hasChanges = hasChanges;
                HasChangesChanged?.Invoke(hasChanges);
            }
        }

        private void Changed()
        {
            IsPreviewMode = true;
            SetHasChanges(true);
            PreviewNeeded?.Invoke();
        }

        #endregion
        #region Gitter

        private static DataTable CreateTable(IList<ParsedPosting> postings)
        {
            DataTable table = new DataTable("Postings");
            table.Columns.Add(ColIndex, typeof(int));
            table.Columns.Add(ColDate, typeof(DateTime));
            table.Columns.Add(ColAccount, typeof(string));
            table.Columns.Add(ColVat, typeof(string));
            table.Columns.Add(ColText, typeof(string));
            table.Columns.Add(ColDebit, typeof(decimal));
            table.Columns.Add(ColCredit, typeof(decimal));
            table.Columns.Add(ColCurrency, typeof(string));
            table.Columns.Add(ColFcAmount, typeof(decimal));
            table.Columns.Add(ColBalance, typeof(decimal));
            table.Columns.Add(ColDocNum, typeof(int));
            table.Columns.Add(ColErrors, typeof(string));

            for (int i = 0; i < postings.Count; i++)
            {
                ParsedPosting p = postings[i];
                SynchronizationPosting sp = p as SynchronizationPosting;
                DataRow row = table.NewRow();
                row[ColIndex] = i;
                row[ColDate] = p.Date;
                row[ColAccount] = p.AccountCode ?? string.Empty;
                row[ColVat] = p.VatCode ?? string.Empty;
                row[ColText] = p.Text ?? string.Empty;
                row[ColDebit] = p.IsDebit ? (object)p.Amount : DBNull.Value;
                row[ColCredit] = p.IsDebit ? DBNull.Value : (object)p.Amount;
                row[ColCurrency] = p.CurrencyCode ?? string.Empty;
                row[ColFcAmount] = p.FcAmount.HasValue ? (object)p.FcAmount.Value : DBNull.Value;
                row[ColBalance] = p.Balance.HasValue ? (object)p.Balance.Value : DBNull.Value;
                row[ColDocNum] = sp != null && sp.DocNum.HasValue ? (object)sp.DocNum.Value : DBNull.Value;
                row[ColErrors] = sp != null && sp.PostingErrors != null && sp.PostingErrors.Length > 0
                    ? string.Join("; ", sp.PostingErrors.Select(e => e.Localize()))
                    : string.Empty;
                table.Rows.Add(row);
            }
            return table;
        }

        protected override DataColumn[] GetDataColumns()
        {
            return base.GetDataColumns().Where(c => c.ColumnName != ColIndex).ToArray();
        }

        protected override bool DefineColumn(TzColumn column, Type type)
        {
            base.DefineColumn(column, type);
            column.Caption = TzLocalization.LocalizeDef("ID_AccountingGrid_" + column.Name, column.Name);
            column.AllowEdit = column.Name == ColAccount || column.Name == ColVat || column.Name == ColText;

            if (column.Name == ColAccount && Accounts != null)
            {
                column.EditControl = CreateComboBox(Accounts);
            }
            else if (column.Name == ColVat && VatCodes != null)
            {
                column.EditControl = CreateComboBox(VatCodes);
            }
            else if (column.AllowEdit)
            {
                column.EditControl = new TzGridEdit();
            }
            return true;
        }

        private static TzGridComboBox CreateComboBox(DataTable codes)
        {
            TzGridComboBox comboBox = new TzGridComboBox();
            comboBox.Items.Add(string.Empty);
            foreach (DataRow row in codes.Rows)
            {
                comboBox.Items.Add(Convert.ToString(row["code"]));
            }
            return comboBox;
        }

        protected override void OnBeforeFillRow(TzRow row, DataRow dr)
        {
            base.OnBeforeFillRow(row, dr);
            row.Tag = _postings[(int)dr[ColIndex]];
        }

        protected override void FillCellValue(TzColumn column, TzRow row, TzCell cell, object value)
        {
            base.FillCellValue(column, row, cell, value);
            cell.Editable = column.AllowEdit;
            if (column.Name == ColErrors && !string.IsNullOrEmpty(value as string))
            {
                cell.ForeColor = Color.Red;
            }
        }

        protected override void OnBeforeRowCreated(ref GridEventArgs args, TzRow row)
        {
            // neue Buchungen entstehen nur aus der Datei bzw. dem Auszug
            args.Cancel = true;
            base.OnBeforeRowCreated(ref args, row);
        }

        protected override void OnAfterRowEdited(TzRow row, string columnName)
        {
            base.OnAfterRowEdited(row, columnName);

            ParsedPosting posting = row.Tag as ParsedPosting;
            if (posting == null)
            {
                return;
            }

            string value = row[columnName].StringTrimValue;
            switch (columnName)
            {
                case ColAccount:
                    posting.AccountCode = value;
                    break;
                case ColVat:
                    posting.VatCode = value;
                    break;
                case ColText:
                    posting.Text = value;
                    break;
                default:
                    return;
            }
            Changed();
        }

        protected override void OnAfterRowsDeleted(TzRow[] rows)
        {
            base.OnAfterRowsDeleted(rows);

            bool removed = false;
            foreach (TzRow row in rows)
            {
                removed |= row.Tag is ParsedPosting posting && _postings.Remove(posting);
            }
            if (removed)
            {
                Changed();
            }
        }

        #endregion
    }
}
