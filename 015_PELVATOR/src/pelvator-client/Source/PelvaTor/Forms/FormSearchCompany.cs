/*
 * Acts as a company picker dialog. Typing in the text box or pressing the online search button
 * runs SearchCompany, which queries MelroVikManager.GetCompanyByNameOrUID once the text has at
 * least five characters, loads the results into the read-only grid and preselects a matching row.
 * Each new search first calls CancelSearch, which cancels the previous token source and creates a
 * fresh one linked to the caller's token. A search whose captured token was cancelled drops its
 * results. OK copies the chosen row's company into SelectedCompany, and InitSearch must run before
 * the form is shown because it hooks the Shown event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TordaVo.Helpers;
using MelroVik.Client.Services.CompanyAddress.DTO;
using PelvaTor.Classes;
using PelvaTor.Controls;
using PelriDor;
using IxtaVik;
using CompanyDescription = PelvaTor.Classes.CompanyDescription;
using Utils = TordaVo.Core.Utils;

namespace PelvaTor.Forms
{
    public partial class FormSearchCompany : TzForm
    {
        #region Private fields

        /// <summary>
        /// Locked while SearchCompany writes to the text box, so tb_Company_TextChanged ignores
        /// that programmatic change instead of starting another search.
        /// </summary>
        private TzEventLocker _lockControls = new TzEventLocker();

        /// <summary>
        /// Results of the last search that was not cancelled; btn_OK_Click and SearchInGrid read
        /// companies from it.
        /// </summary>
        private CompanyDescription[] _companies;

        /// <summary>
        /// The array last given to the grid; FillGrid compares new results against it to avoid
        /// rebuilding an unchanged table.
        /// </summary>
        private CompanyDescription[] _companiesSaved = null;

        private CancellationTokenSource _cts = null;

        private CancellationToken _externalCancellationToken = CancellationToken.None;

        /// <summary>
        /// Replaced on every CancelSearch; SearchCompany captures it at its start, so a later
        /// CancelSearch marks that earlier search as stale.
        /// </summary>
        private CancellationToken _cancellationToken = CancellationToken.None;

        private static string COL_UID = "Uid";
        private static string COL_LEGALSEAT = "LegalSeat";
        private static string COL_STATUS = "Status";
        private static string COL_COMPANY_NAME = "CompanyName";

        #endregion

        #region Public methods

        public FormSearchCompany()
        {

        }

        public CompanyDescription SelectedCompany { get; set; }

        /// <summary>
        /// The external token is stored before CancelSearch so the new linked source observes it. A
        /// search on Shown is queued only for a given company or a name of five or more characters,
        /// so "Acme" opens an empty form.
        /// </summary>
        public void InitSearch(CompanyDescription companyDescription, string name, CancellationToken cancellationToken)
        {
            _externalCancellationToken = cancellationToken;
            CancelSearch();
            if (companyDescription != null || (!string.IsNullOrEmpty(name) && name.Length >= 5))
            {
                this.Shown += async (s, e) =>
                {
                    await SearchCompany(companyDescription, name, false);
                    tb_Company.SelectAll();
                };
            }
        }
        #endregion

        #region Private methods

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            // Creates the first token source; until then the token is None and searches could not
            // be cancelled.
            CancelSearch();

            dataGrid.BorderStyle = BorderStyle.FixedSingle;
            dataGrid.ReadOnly = true;
            dataGrid.AllowMultiSelect = false;
            dataGrid.AllowFiltering = true;
            dataGrid.CanSearch = true;
            dataGrid.CanAddNewRow = false;
            dataGrid.ReadOnly = true;
            // These lookups assume the table built by FillGrid contains all four columns.
            dataGrid.OnInitColumns += delegate
            {
                dataGrid.Columns[COL_UID].Caption = TzLocalization.Localize("ID_UID");
                dataGrid.Columns[COL_LEGALSEAT].Caption = TzLocalization.Localize("ID_LEGALSEAT");
                dataGrid.Columns[COL_COMPANY_NAME].Caption = TzLocalization.Localize("ID_COMPANY_NAME");
                dataGrid.Columns[COL_STATUS].Caption = TzLocalization.Localize("ID_STATUS");
                dataGrid.Columns[COL_STATUS].EditControl = new TzGridCheckBox();
            };
            // Converts the status value to a bool, so the check-box editor is checked only for
            // StatusType.Active.
            dataGrid.OnFillCellValue += delegate (TzColumn col, TzRow row, TzCell cell, object value)
            {
                if (col.Name == COL_STATUS)
                {
                    cell.Value = ((StatusType)value == StatusType.Active);
                }
            };
            dataGrid.SelectedIndexChanged += delegate (TzRow r)
            {
                btn_OK.Enabled = (dataGrid.SelectedRowIndex != -1);
            };
            // Loads an empty table so the grid has its columns before any search runs.
            FillGrid(null);
            tb_Company.TextChanged += tb_Company_TextChanged;
            tb_Company.GotFocus += tb_Company_GotFocus;
            tb_Company.LostFocus += tb_Company_LostFocus;
            btn_Cancel.Click += btn_Cancel_Click;
            btn_OK.Enabled = false;
            btn_OK.Click += btn_OK_Click;
        }

        protected override void Localization()
        {
            base.Localization();
            Text = TzLocalization.Localize("ID_SEARCH_COMPANY");
            TzLocalization.Localize(btn_Search);
            btn_OK.TextID = 520000; //OK
            btn_Cancel.TextID = 520001; //Cancel
        }

        private void tb_Company_LostFocus(object sender, EventArgs e)
        {
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
        }

        /// <summary>
        /// While typing, Enter and Escape stay in the text box instead of triggering OK or Cancel;
        /// tb_Company_LostFocus restores both.
        /// </summary>
        private void tb_Company_GotFocus(object sender, EventArgs e)
        {
            AcceptButton = null;
            CancelButton = null;
        }

        protected override void DoneForm()
        {
            CancelSearch(false);
            base.DoneForm();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            tb_Company.Focus();
        }

        /// <summary>
        /// Down arrow in the text box moves to the grid's first row, but only when there are rows.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (tb_Company.Focused && keyData == Keys.Down && dataGrid.RowsCount > 0)
            {
                dataGrid.Focus();
                dataGrid.SelectFirstRow();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Every edit cancels the running search and starts a new one; text shorter than five
        /// characters clears the grid.
        /// </summary>
        private async void tb_Company_TextChanged(object sender, EventArgs e)
        {
            if (_lockControls.Locked) return;
            CancelSearch();
            var text = tb_Company.Text.Trim();
            await SearchCompany(null, text, false);
        }

        /// <summary>
        /// Unlike typing, this search passes showMessage as true; the controls stay disabled while
        /// it awaits and are re-enabled only if the form still exists.
        /// </summary>
        private async void btn_Search_Click(object sender, EventArgs e)
        {
            var text = tb_Company.Text.Trim();
            btn_Search.Enabled = false;
            tb_Company.ReadOnly = true;
            try
            {
                await SearchCompany(null, text, true);
            }
            finally
            {
                if (!isDisposed)
                {
                    btn_Search.Enabled = true;
                    tb_Company.ReadOnly = false;
                }
            }
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Overrides the designer's DialogResult.OK so the dialog stays open when there is
            // nothing to pick.
            if (dataGrid.RowsCount == 0)
            {
                DialogResult = DialogResult.None;
                return;
            }
            if (dataGrid.SelectedRow != null)
            {
                var dr = dataGrid.SelectedRow.Tag as DataRow;
                SelectedCompany = (from c in _companies where c.Uid == dr[COL_UID].ToString() select c).FirstOrDefault();
            }
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DoneForm passes false so no new token source is left behind once the form closes.
        /// </summary>
        private void CancelSearch(bool reCreate = true)
        {
            if (_cts != null)
            {
                _cts.Cancel();
                _cts.Dispose();
                _cts = null;
            }
            if (reCreate)
            {
                _cts = CancellationTokenSource.CreateLinkedTokenSource(new[] { _externalCancellationToken });
                _cancellationToken = _cts.Token;
            }
        }

        private async Task SearchCompany(CompanyDescription company, string name, bool showMessage)
        {
            // Captured before any await; a search started later replaces _cancellationToken, and
            // this call then discards its results at the cancellation check.
            var token = _cancellationToken;
            _lockControls.Lock();
            try
            {
                SelectedCompany = company;
                if (tb_Company.Text.Trim() != name)
                {
                    tb_Company.Text = name;
                    tb_Company.Focus();
                }
            }
            finally
            {
                _lockControls.Unlock();
            }
            try
            {
                IEnumerable<CompanyDescription> companies = null;
                if (!string.IsNullOrEmpty(name) && name.Length >= 5)
                    companies = await MelroVikManager.GetCompanyByNameOrUID(name, showMessage, token, this);
                if (isDisposed || token.IsCancellationRequested) return;
                // A missing result becomes an empty array, so the grid is cleared rather than
                // keeping old rows.
                if (companies == null) companies = new CompanyDescription[0];
                _companies = companies.ToArray();
                FillGrid(_companies);
                SearchInGrid(company, name);
            }
            catch (Exception ex)
            {
                TzClient.LogException("FormSearchCompany.SearchCompany", ex);
                if (showMessage && !IsDisposed) MessageBox.Show(this, ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FillGrid(CompanyDescription[] data)
        {
            // SequenceEqual compares elements with their Equals, so an identical result set leaves
            // the current table untouched.
            if (data != null && _companiesSaved != null && data.SequenceEqual(_companiesSaved)) return;
            if (data == null) data = new CompanyDescription[0];
            _companiesSaved = data;
            dataGrid.DataTable = data.ToDataTable();
        }

        /// <summary>
        /// Selects the first row that matches: by Uid when a company is given, otherwise by a
        /// case-insensitive name comparison. With no match, SelectedCompany is cleared.
        /// </summary>
        private void SearchInGrid(CompanyDescription company, string name)
        {
            foreach (TzRow row in dataGrid.Rows)
            {
                if (company != null ? (row[COL_UID].StringTrimValue == company.Uid) : Utils.EqualNoCase(row[COL_COMPANY_NAME].StringTrimValue, name))
                {
                    dataGrid.SelectedRow = row;
                    dataGrid.ScrollToSelectedRow();
                    SelectedCompany = dataGrid.SelectedRowIndex == -1 ? null : _companies[dataGrid.SelectedRowIndex];
                    return;
                }
            }
            SelectedCompany = null;
        }
        #endregion
    }
}
