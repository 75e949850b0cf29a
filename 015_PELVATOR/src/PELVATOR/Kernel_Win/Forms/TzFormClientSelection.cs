/*
 * Modal dialog that lists clients in a read-only grid and hands back the one the user picks.
 * InitForm builds the designer controls and then the grid columns, several of them hidden, and
 * hooks the selection and double-click events. FillData must run after InitForm; it loads one row
 * per client and stores the client object in the row's Tag. OK is enabled only while the selected
 * row's Tag is a Client. Double-clicking such a row closes the dialog with OK, and SelectedClient
 * reads the Tag back. F3 jumps to the name cell of the grid's search row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using PelvaTor;

namespace PelvaTor
{
    public class TzFormClientSelection : TzForm
    {
        //declare class members
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These controls are created in InitializeComponent, called from InitForm, so they are
        /// null before that runs.
        /// </summary>
        private PelriDor.TzButton btn_OK;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzGrid gridClients;

        /// <summary>
        /// Deliberately empty: controls and columns are built in InitForm, not here.
        /// </summary>
        public TzFormClientSelection()
        {
            // required for win form designer support
        }

        /// <summary>
        /// Returns the Client stored in the selected row's Tag. With no row selected it returns a
        /// new, empty Client instead of null, so callers must tell an empty result apart by its
        /// contents.
        /// </summary>
        public DradaVel.Client SelectedClient
        {
            get 
            {
                if (gridClients.SelectedRow != null)
                    return gridClients.SelectedRow.Tag as DradaVel.Client;
                
                return new DradaVel.Client();
            }
        }

        /// <summary>
        /// base.InitForm runs first, then the designer controls are created; columns can only be
        /// added once gridClients exists.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            // Each column key given here must match the key FillData writes to. Columns appear in
            // the order they are added.
            PelriDor.TzColumn col = new PelriDor.TzColumn("code", "Client#");
            col.Width = 50;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Code;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("name", "Name");
            col.Width = 130;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Name;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("currencyCode", "Curr.");
            col.Width = 30;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.CrncyCode;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("countryCode", "Country");
            col.Width = 70;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.ENS_CountryCode;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("zip", "ZIP");
            col.Width = 50;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.ZIP;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("city", "City");
            col.Width = 70;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.City;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("vatNumber", "VAT Num.");
            col.Width = 60;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.VatNum;
            this.gridClients.Columns.Add(col, -1);

            // Check-box edit controls display the boolean cells, and date pickers display the
            // DateTime cells.
            PelriDor.TzGridCheckBox gcc_vatRequired = new PelriDor.TzGridCheckBox();
            col = new PelriDor.TzColumn("vatRequired", "VAT Required");
            col.Width = 60;
            col.EditControl = gcc_vatRequired;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.VATRequired;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridCheckBox gcc_vatSimplefied = new PelriDor.TzGridCheckBox();
            col = new PelriDor.TzColumn("vatSimplefied", "VAT Simplefied");
            col.Width = 60;
            col.EditControl = gcc_vatSimplefied;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.VATSimplefied;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("locXMLBackupState", "Include in Backup");
            col.Width = 100;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.XMLBackupState;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridDatePicker gdc_backupTS = new PelriDor.TzGridDatePicker();
            col = new PelriDor.TzColumn("backupTS", "Backup TS");
            col.Width = 70;
            col.EditControl = gdc_backupTS;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.BackupTimestamp;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridDatePicker gdc_lastTimestamp = new PelriDor.TzGridDatePicker();
            col = new PelriDor.TzColumn("lastTimestamp", "Last Timestamp");
            col.Width = 70;
            col.EditControl = gdc_lastTimestamp;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.EDIT_LastTimestamp;
            this.gridClients.Columns.Add(col, -1);

            // Columns from here on are hidden by default, except creationDate, which is added
            // visible at the end.
            col = new PelriDor.TzColumn("languageCode", "Language");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Language;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("street", "Address");
            col.Width = 180;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Street;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("telephone", "Telephone");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Telephone;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("person", "Person");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.AD_Person;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("remarks", "Remarks");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.ENS_Remarks;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridCheckBox gcc_isTemlate = new PelriDor.TzGridCheckBox();
            col = new PelriDor.TzColumn("isTemplate", "Is Template");
            col.Width = 90;
            col.Visible = false;
            col.EditControl = gcc_isTemlate;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.IsTemplate;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridDatePicker glc_modifyDate = new PelriDor.TzGridDatePicker();
            col = new PelriDor.TzColumn("modifyDate", "ModifyDate");
            col.Width = 80;
            col.EditControl = glc_modifyDate;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.ModifyDate;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("userName", "UserName");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.UserName;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            col = new PelriDor.TzColumn("buildNumber", "Build#");
            col.Width = 80;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Build;
            col.Visible = false;
            this.gridClients.Columns.Add(col, -1);

            PelriDor.TzGridDatePicker gdc_creationDate = new PelriDor.TzGridDatePicker();
            col = new PelriDor.TzColumn("creationDate", "Creation Date");
            col.Width = 70;
            col.EditControl = gdc_creationDate;
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.CreationDate;
            this.gridClients.Columns.Add(col, -1);

            // Attached here rather than in InitializeComponent, which hooks no grid events.
            gridClients.SelectedIndexChanged += new PelriDor.RowEventHandler(gridClients_SelectedIndexChanged);
            gridClients.MouseDoubleClicked += new EventHandler(gridClients_MouseDoubleClicked);
        }

        protected override void Localization()
        {
            base.Localization();

            // Localized texts replace the designer's fixed captions when localization runs.
            this.TextID = (int)IxtaVik.TzLanguageIDs.Client_Selection;
            this.btn_OK.TextID = (int)IxtaVik.TzLanguageIDs.BtnOk;
            this.btn_Cancel.TextID = (int)IxtaVik.TzLanguageIDs.BtnCancel;
        }

        /// <summary>
        /// Focuses the grid once the form is visible, so arrow keys and Enter act on the list
        /// straight away.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            gridClients.Focus();
        }

        /// <summary>
        /// Handles F3 before the focused control sees it. It activates the "name" cell of the
        /// grid's search row and returns true to mark the key as consumed; every other key goes to
        /// the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F3)
            {
                gridClients.ActivateCell(this.gridClients.RowSearch["name"], false);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Data Filling
        /// <summary>
        /// Replaces any existing rows with one row per client; clients must not be null. All rows
        /// are built first and added in one AddRange between BeginUpdate and EndUpdate. For an
        /// empty list no row is selected, so this method leaves OK as it was.
        /// </summary>
        public void FillData(List<DradaVel.Client> clients)
        {
            gridClients.BeginUpdate();

            gridClients.ClearRows();
            List<PelriDor.TzRow> rowList = new List<PelriDor.TzRow>();
            foreach (DradaVel.Client client in clients)
            {
                PelriDor.TzRow row = this.gridClients.NewRow();
                // The Tag is the link back to the client object, read by SelectedClient, the
                // selection handler and the double-click handler. Editable false keeps the grid
                // from changing the row.
                row.Tag = client;
                row.Editable = false;
                row["code"].Value = client[IxtaVik.TzClientFilter.Code].StringTrimValue;
                row["name"].Value = client[IxtaVik.TzClientFilter.Name].StringTrimValue;
                row["countryCode"].Value = client[IxtaVik.TzClientFrnFilter.CountryCode].StringTrimValue;
                row["languageCode"].Value = client[IxtaVik.TzClientFrnFilter.LanguageCode].StringTrimValue;
                row["currencyCode"].Value = client[IxtaVik.TzClientFrnFilter.CurrencyCode].StringTrimValue;
                row["city"].Value = client[IxtaVik.TzClientFilter.City].StringTrimValue;
                row["zip"].Value = client[IxtaVik.TzClientFilter.PostalCode].StringTrimValue;
                row["street"].Value = client[IxtaVik.TzClientFilter.Address].StringTrimValue;
                row["telephone"].Value = client[IxtaVik.TzClientFilter.Telephone].StringTrimValue;
                row["person"].Value = client[IxtaVik.TzClientFilter.Person].StringTrimValue;
                row["remarks"].Value = client[IxtaVik.TzClientFilter.Remarks].StringTrimValue;
                row["vatNumber"].Value = client[IxtaVik.TzClientFilter.VatNumber].StringTrimValue;
                row["vatRequired"].Value = client[IxtaVik.TzClientFilter.VatRequired].BooleanValue;
                row["vatSimplefied"].Value = client[IxtaVik.TzClientFilter.VatSimplefied].BooleanValue;
                row["backupTS"].Value = client[IxtaVik.TzClientFilter.BackupTimestamp].DateTimeValue;
                row["lastTimestamp"].Value = client[IxtaVik.TzClientFilter.LastTimestamp].DateTimeValue;
                row["isTemplate"].Value = client[IxtaVik.TzClientFilter.IsTemplate].BooleanValue;
                row["modifyDate"].Value = client[IxtaVik.TzClientFilter.ModifyDate].DateTimeValue;
                row["userName"].Value = client[IxtaVik.TzClientFrnFilter.UserName].StringValue;
                row["creationDate"].Value = client[IxtaVik.TzClientFilter.CreationDate].DateTimeValue;
                // The stored integer is cast to the backup-state enum and shown as localized text
                // instead of a number.
                row["locXMLBackupState"].Value = IxtaVik.TzLocalization.GetEnumText((IxtaVik.TzXMLBackupState)client[IxtaVik.TzClientFilter.XMLBackupState].IntValue, false);
                // Dates at or before SqlDateTime.MinValue, such as DateTime.MinValue for an unset
                // value, are hidden rather than shown as a meaningless date.
                if (row["backupTS"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    row["backupTS"].Visible = false;
                }
                if (row["lastTimestamp"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    row["lastTimestamp"].Visible = false;
                }

                if (row["creationDate"].DateValue <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    row["creationDate"].Visible = false;
                }
                row["buildNumber"].Value = client[IxtaVik.TzClientFilter.BuildNumber].StringTrimValue;
                // A build number whose trimmed text equals TzVersion.MinVersion is hidden the same
                // way as the empty dates.
                if (row["buildNumber"].StringTrimValue == IxtaVik.TzVersion.MinVersion.ToString())
                {
                    row["buildNumber"].Visible = false;
                }
                rowList.Add(row);
            }
            this.gridClients.Rows.AddRange(rowList);

            gridClients.EndUpdate();

            // Selects the first row so a choice is already made; OK's state follows the
            // SelectedIndexChanged handler.
            if (gridClients.Rows.Count > 0)
            {
                this.gridClients.SelectedRow = gridClients.Rows[0];
            }
        }
        #endregion

        #region Grid & other events
        /// <summary>
        /// OK is enabled only for a non-null row whose Tag is a Client, so an empty selection can't
        /// confirm the dialog.
        /// </summary>
        private void gridClients_SelectedIndexChanged(PelriDor.TzRow row)
        {
            this.btn_OK.Enabled = (row != null && row.Tag is DradaVel.Client);
        }

        /// <summary>
        /// Applies the same check as the selection handler. Setting DialogResult on a form shown
        /// with ShowDialog closes it with OK, just as the OK button does.
        /// </summary>
        private void gridClients_MouseDoubleClicked(object sender, EventArgs e)
        {
            if (gridClients.SelectedRow != null && gridClients.SelectedRow.Tag is DradaVel.Client)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region Clean up any resources being used.
        /// <summary>
        /// Disposes the components container only on explicit disposal and only if it was created,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.gridClients = new PelriDor.TzGrid();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(352, 342);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(112, 24);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(470, 342);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(112, 24);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // gridClients
            // 
            this.gridClients.ActivateFirstCellOnEnter = false;
            this.gridClients.AllowDelete = false;
            this.gridClients.AllowDrop = true;
            this.gridClients.AllowFiltering = true;
            this.gridClients.AllowMultiSelect = false;
            this.gridClients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridClients.BackColor = System.Drawing.Color.White;
            this.gridClients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridClients.CanAddNewRow = false;
            this.gridClients.CanSearch = true;
            this.gridClients.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridClients.ConfigActive = true;
            this.gridClients.ConfirmDelete = true;
            this.gridClients.CopyCellVisibleWhenCreateNewRow = false;
            this.gridClients.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridClients.DoNotShowCaptionCreateNewRow = false;
            this.gridClients.FirstVisibleRowNumber = 0;
            this.gridClients.LineColor = System.Drawing.Color.LightGray;
            this.gridClients.Location = new System.Drawing.Point(12, 3);
            this.gridClients.Name = "gridClients";
            this.gridClients.ReadOnly = false;
            this.gridClients.RowsCount = 0;
            this.gridClients.RowsCountToSendRequest = 5;
            this.gridClients.ShowExportExcel = true;
            this.gridClients.Size = new System.Drawing.Size(570, 331);
            this.gridClients.Sortable = true;
            this.gridClients.TabIndex = 0;
            this.gridClients.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridClients.VirtualSorting = false;
            // 
            // TzFormClientSelection
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(594, 376);
            this.Controls.Add(this.gridClients);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TzFormClientSelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Client Selection";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
