/*
 * Shows the company licenses in a grid and lets the user add, update, rename, delete and inspect
 * them, with every change going through server queries sent by a TzBaseClientManager. RefreshData
 * must run first, because it stores the manager that every later query uses. Server rows become
 * TzCompanyLicenseInfo objects kept in each grid row's Tag, and the handlers read the license name
 * back from that Tag. New, single and bulk updates all go through SetLicense. SetLicense reads the
 * current license data, passes it to a license proxy by dialog or from the web, saves the result,
 * and then refreshes the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using PelvaTor;
using PelriDor;
using ObbenixSapi;
using IxtaVik;
 
namespace TelbeNix.UserManagement
{
    /// <summary>
    /// One instance serves one grid. The columns and menu items are built in the constructor, and
    /// the data arrives only through RefreshData.
    /// </summary>
    public class LicenseManagementControl : UserControl
    {
        /// <summary>
        /// Null until RefreshData is called, so the toolbar and menu actions depend on RefreshData
        /// having run at least once.
        /// </summary>
        TzBaseClientManager _manager;

        private IContainer components;
        private TzGrid grid_CompanyLicense;
        private TzToolStrip toolStrip;
        private TzToolStripButton tsb_NewLicense;
        private ToolStripSeparator toolStripSeparator1;
        private TzToolStripLabel tsl_BaseLicenseKey;
        private ToolStripTextBox tb_licenseKey;
        private ToolStripSeparator toolStripSeparator2;
        private TzToolStripButton tsb_UpdateAllLicenses;

        public LicenseManagementControl()
        {
            // This call is required by the designer.
            InitializeComponent();

            // Skips the runtime setup when hosted in the designer, so the designer does not get
            // the extra columns and handlers.
            if (this.DesignMode)
                return;

            // Column changes are batched between BeginUpdate and EndUpdate so the grid redraws
            // once.
            grid_CompanyLicense.BeginUpdate();
            grid_CompanyLicense.AllowDelete = true;
            // The constructor runs after InitializeComponent, so this overrides the designer's
            // ConfirmDelete = false and deletions prompt the user.
            grid_CompanyLicense.ConfirmDelete = true;
            // The server delete runs in this event, before the grid removes the rows, so a failed
            // delete can cancel the removal.
            grid_CompanyLicense.BeforeRowsDeleted += new RowsBeforeEventHandler(grid_CompanyLicense_BeforeRowsDeleted);
            grid_CompanyLicense.MouseDoubleClicked += new EventHandler(grid_CompanyLicense_MouseDoubleClicked);

            // The column keys ("license", "licenseCode", and so on) are used as string indexers in
            // FillCompanyLicenses, SetLicense and the rename and new handlers, so renaming a key
            // means changing all of those uses.
            TzColumn column = new TzColumn("license", "License");
            column.Width = 80;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.CaptionID = 200143;
            grid_CompanyLicense.Columns.Add(column, -1);

            column = new TzColumn("licenseCode", "License Code");
            column.Width = 80;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.CaptionID = 200154;
            grid_CompanyLicense.Columns.Add(column, -1);

            column = new TzColumn("companyName", "Company Name");
            column.Width = 120;
            column.AllowEdit = false;
            column.AllowResize = true;
            column.CaptionID = 200144;
            grid_CompanyLicense.Columns.Add(column, -1);

            column = new TzColumn("licensedUsers", "Licensed Users");
            column.Width = 80;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.CaptionID = 200145;
            grid_CompanyLicense.Columns.Add(column, -1);

            // One integer editor instance is shared by the used and free columns. Both columns
            // have AllowEdit = false.
            TzGridNumberEdit controlNumber = new TzGridNumberEdit();
            controlNumber.InputType = TzInputType.Integer;

            column = new TzColumn("usedLicenses", "Used Licenses");
            column.Width = 80;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.EditControl = controlNumber;
            column.CaptionID = 200146;
            grid_CompanyLicense.Columns.Add(column, -1);

            column = new TzColumn("freeLicenses", "Free Licenses");
            column.Width = 80;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.EditControl = controlNumber;
            column.CaptionID = 200147;
            grid_CompanyLicense.Columns.Add(column, -1);

            column = new TzColumn("date", "Date");
            column.Width = 70;
            column.AllowResize = true;
            column.AllowEdit = false;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 200148;
            grid_CompanyLicense.Columns.Add(column, -1);

            grid_CompanyLicense.EndUpdate();

            // TzContextMenuItemEnabled.OnRow is passed for both context items, and each handler
            // still returns early when no row is selected.
            TzMenuItem menuItem = new TzMenuItem("Update License", new EventHandler(mi_UpdateLicense_Click));
            menuItem.TextID = 200149;
            grid_CompanyLicense.AddMenuItem(menuItem, TzContextMenuItemEnabled.OnRow, null);

            menuItem = new TzMenuItem("Rename License", new EventHandler(mi_RenameLicense_Click));
            menuItem.TextID = 200156;
            grid_CompanyLicense.AddMenuItem(menuItem, TzContextMenuItemEnabled.OnRow, null);

            // The designer leaves these TextIDs at -1, so the localized text IDs are assigned here
            // at runtime.
            tsb_NewLicense.TextID = 200142;
            tsb_UpdateAllLicenses.TextID = 200158;
            tsl_BaseLicenseKey.TextID = 200162;
        }

        /// <summary>
        /// Stores the manager and requests GetCompanyLicenseInfo. If the result is not None, the
        /// grid is left exactly as it was and no message is shown.
        /// </summary>
        public void RefreshData(TzBaseClientManager manager)
        {
            _manager = manager;
            using (TzQuery readQuery = new TzQuery(this, TzCommand.GetCompanyLicenseInfo))
            {
                using (TzQuery resultQuery = _manager.ProcessQuery(readQuery))
                {
                    if (resultQuery.Result == TzCommandError.None)
                    {
                        FillCompanyLicenses(resultQuery);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds every grid row from the CompanyLicense table and then restores the previous
        /// selection by license name. It expects a LicenseInfo table with at least one row holding
        /// the license XML, from which the base license key is read.
        /// </summary>
        private void FillCompanyLicenses(TzQuery readQuery)
        {
            DataTable tableCompanyLicense = readQuery.DS.Tables["CompanyLicense"];
            // An empty string stands for no selection, and the check before the selection match
            // relies on it.
            string selectedLicenseName = "";
            if (grid_CompanyLicense.SelectedRow != null)
            {
                selectedLicenseName = (string)grid_CompanyLicense.SelectedRow["license"].Value;
            }

            TzRow selection = null;
            grid_CompanyLicense.Rows.Clear();
            // Rows are collected here and added in a single AddRange after the loop, instead of
            // one at a time.
            List<TzRow> rows = new List<TzRow>();
            foreach (DataRow row in tableCompanyLicense.Rows)
            {
                TzCompanyLicenseInfo info = new TzCompanyLicenseInfo();
                info.Import(tableCompanyLicense, row);

                TzRow gridRow = grid_CompanyLicense.NewRow();
                gridRow["license"].Value = info["licenseName"].StringTrimValue;
                gridRow["licenseCode"].Value = info["licenseCode"].StringTrimValue;
                gridRow["companyName"].Value = info["companyName"].StringTrimValue;
                gridRow["licensedUsers"].Value = info["usersCount"].IntValue;
                gridRow["usedLicenses"].Value = info["usedUsers"].IntValue;
                gridRow["freeLicenses"].Value = info["freeUsers"].IntValue;
                gridRow["date"].Value = info["expirationDate"].DateTimeValue;
                // An expiration equal to DateTime.MaxValue is still stored in the cell, but the
                // cell is hidden, so such licenses show an empty date.
                if (info["expirationDate"].DateTimeValue == DateTime.MaxValue)
                {
                    gridRow["date"].Visible = false;
                }
                // Handlers take the license name from this Tag object rather than from the visible
                // cell.
                gridRow.Tag = info;
                // Inactive licenses are marked only by a red license-code cell.
                if (!info["isActive"].BooleanValue)
                {
                    gridRow["licenseCode"].ForeColor = Color.Red;
                }

                // The selection is matched on the trimmed name. If two rows share a name, the last
                // match wins.
                if (selectedLicenseName != "" && selectedLicenseName == info["licenseName"].StringTrimValue)
                {
                    selection = gridRow;
                }
                rows.Add(gridRow);
            }
            grid_CompanyLicense.Rows.AddRange(rows);
            if (selection != null)
            {
                grid_CompanyLicense.SelectedRow = selection;
            }

            DataTable tableLicenseInfo = readQuery.DS.Tables["LicenseInfo"];
            // Only the first LicenseInfo row is read.
            string xmlString = Convert.ToString(tableLicenseInfo.Rows[0]["licenseXML"]);
            XmlDocument licenseXML = new XmlDocument();
            licenseXML.LoadXml(xmlString);
            // NodeValue returns an empty string when the path is missing, so the key box is simply
            // cleared in that case.
            tb_licenseKey.Text = NodeValue("/license/installation/licensekey", licenseXML);
            CheckCompanyLicensesForDuplication();
        }

        /// <summary>
        /// Returns the InnerText of the first node matching the XPath, or String.Empty when nothing
        /// matches.
        /// </summary>
        private String NodeValue(string path, XmlDocument xml)
        {
            string val = String.Empty;

            XmlNode node = xml.SelectSingleNode(path);
            if (node != null)
            {
                val = node.InnerText;
            }

            return val;
        }

        /// <summary>
        /// Warns once, at the first repeated license code. The set is case-insensitive and is
        /// seeded with this installation's own InstallCode, so a company code equal to it also
        /// counts. For example, with the codes "AB12" and then "ab12", the second one triggers the
        /// warning and the loop stops.
        /// </summary>
        private void CheckCompanyLicensesForDuplication()
        {
            HashSet<string> hashLicenseCodes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            hashLicenseCodes.Add(TzLicenseManager.LicenseInstance.InstallCode);

            foreach (TzRow row in grid_CompanyLicense.Rows)
            {
                string licenseCode = ((string)row["licenseCode"].Value).ToLower();
                if (hashLicenseCodes.Contains(licenseCode))
                {
                    MessageBox.Show(this, TzLocalization.CreateText(501431, "There are company licenses with same license code. Please remove duplication"),
                                    TzLocalization.CreateText(520040, "Warning"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
                hashLicenseCodes.Add(licenseCode);
            }
        }


        /// <summary>
        /// Runs three steps: it reads the current license data, calls the license proxy, and saves
        /// the result with SetCompanyLicense. It returns a localized success or error message, or
        /// an empty string when the first query fails. isNew creates and appends a row; otherwise
        /// gridRow must be the existing row to refresh. byDialog chooses between the interactive
        /// dialog and the web fetch.
        /// </summary>
        private string SetLicense(string licenseName, bool isNew, TzRow gridRow = null, bool byDialog = true)
        {
            string message = string.Empty;

            // The control's window handle is passed to the proxy as the owner window.
            Int32 ownerWindowHandle = this.Handle.ToInt32();

            using (TzQuery readQuery = new TzQuery(this, TzCommand.GetLicenseInfo))
            {
                // The request identifies the license by its name, placed in the companyName
                // column.
                DataTable q1tableLicenseInfo = readQuery.DS.Tables.Add("LicenseInfo");
                q1tableLicenseInfo.Columns.Add("companyName", typeof(string));
                DataRow row = q1tableLicenseInfo.NewRow();
                row["companyName"] = licenseName;
                q1tableLicenseInfo.Rows.Add(row);

                using (TzQuery resultQuery = _manager.ProcessQuery(readQuery))
                {
                    if (resultQuery.Result == TzCommandError.None)
                    {
                        DataTable q2tableLicenseInfo = resultQuery.DS.Tables["LicenseInfo"];
                        row = q2tableLicenseInfo.Rows[0];
                        // Both values are passed by ref, so the proxy call can change them.
                        // resultLicenseXml receives the new license XML that is saved later.
                        string paramSignature = Convert.ToString(row["connectionString"]);
                        string paramLicenseXml = Convert.ToString(row["licenseXML"]);
                        string resultLicenseXml = string.Empty;

                        int returnValue = 0;

                        // The proxy is disposed before the save query, and the only thing kept
                        // from it is returnValue.
                        using (TzLicenseProxyManager licenseManager =  new TzLicenseProxyManager())
                        {
                            if (byDialog)
                                returnValue = licenseManager.getLicenseDataByDialog(ownerWindowHandle, ref paramSignature, ref paramLicenseXml, ref resultLicenseXml);
                            else
                                returnValue = licenseManager.getLicenseDataFromWeb (ownerWindowHandle, ref paramSignature, ref paramLicenseXml, ref resultLicenseXml);

                            // Return codes 0, 1 and 2 show no error dialog. Any other code shows
                            // the proxy's error message, parented to the containing form.
                            if ((returnValue != 0) && (returnValue != 1) && (returnValue != 2)) // No mostrar misatge ni actualitzar si l'usuari ha cancelat o la actualitzaciÃ³ no s'ha realitzat
                                TzUtils.ShowLicenseErrorMessage(licenseManager, FindForm());
                        }

                        // Only code 0 leads to saving. Codes 1, 2 and the error codes all end in
                        // the "Error updating" message.
                        if (returnValue == 0)
                        {
                            // This is the same SetCompanyLicense command that rename uses. Here
                            // the request carries licenseXML instead of newCompanyName.
                            using (TzQuery q3readQuery = new TzQuery(this, TzCommand.SetCompanyLicense))
                            {
                                DataTable q3tableLicenseInfo = q3readQuery.DS.Tables.Add("LicenseInfo");
                                q3tableLicenseInfo.Columns.Add("licenseXML", typeof(string));
                                q3tableLicenseInfo.Columns.Add("companyName", typeof(string));
                                row = q3tableLicenseInfo.NewRow();
                                row["licenseXML"] = resultLicenseXml;
                                row["companyName"] = licenseName;
                                q3tableLicenseInfo.Rows.Add(row);

                                using (TzQuery q3resultQuery = _manager.ProcessQuery(q3readQuery))
                                {
                                    if (q3resultQuery.Result == TzCommandError.None)
                                    {
                                        // The save reply carries the refreshed CompanyLicense row,
                                        // and only its first row is read.
                                        DataTable q4tableLicenseInfo = q3resultQuery.DS.Tables["CompanyLicense"];
                                        row = q4tableLicenseInfo.Rows[0];

                                        TzCompanyLicenseInfo info = new TzCompanyLicenseInfo();
                                        info.Import(q4tableLicenseInfo, row);
                                        // A new row is created only here, after a successful save,
                                        // so a cancelled or failed new license never appears in
                                        // the grid.
                                        if (isNew)
                                        {
                                            gridRow = grid_CompanyLicense.NewRow();
                                        }

                                        gridRow["license"].Value = info["licenseName"].StringTrimValue;
                                        gridRow["licenseCode"].Value = info["licenseCode"].StringTrimValue;
                                        gridRow["companyName"].Value = info["companyName"].StringTrimValue;
                                        gridRow["licensedUsers"].Value = info["usersCount"].IntValue;
                                        gridRow["usedLicenses"].Value = info["usedUsers"].IntValue;
                                        gridRow["freeLicenses"].Value = info["freeUsers"].IntValue;
                                        gridRow["date"].Value = info["date"].DateTimeValue;
                                        // The Tag is replaced with the fresh info object, so later
                                        // handlers see the updated values.
                                        gridRow.Tag = info;
                                        // New rows are appended only after all their cells are
                                        // filled.
                                        if (isNew)
                                        {
                                            grid_CompanyLicense.Rows.Add(gridRow);
                                        }
                                        message = TzLocalization.CreateText(200159, "License {0} updated succesfully", licenseName);

                                        // Runs after every successful save, so during Update All
                                        // an existing duplicate shows its warning once for each
                                        // saved license.
                                        CheckCompanyLicensesForDuplication();
                                    }
                                    else
                                    {
                                        message = TzLocalization.CreateText(200160, "Error saving license {0} info to server", licenseName);
                                    }
                                }
                            }
                        }
                        else
                        {
                            message = TzLocalization.CreateText(200161, "Error updating license {0}", licenseName);
                        }
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Sends one DeleteCompanyLicense query with one name row per selected row. If the server
        /// fails, args.Cancel keeps the rows in the grid. The designer sets AllowMultiSelect to
        /// false.
        /// </summary>
        private void grid_CompanyLicense_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            using (TzQuery readQuery = new TzQuery(this, TzCommand.DeleteCompanyLicense))
            {
                DataTable eTableLicenseInfo = readQuery.DS.Tables.Add("LicenseInfo");
                eTableLicenseInfo.Columns.Add("companyName", typeof(string));
                foreach (TzRow row in grid_CompanyLicense.SelectedRows)
                {
                    TzCompanyLicenseInfo info = grid_CompanyLicense.SelectedRow.Tag as TzCompanyLicenseInfo;
                    eTableLicenseInfo.Rows.Add(new object[] { info["licenseName"].StringTrimValue });
                }

                using (TzQuery resultQuery = _manager.ProcessQuery(readQuery))
                {
                    if (resultQuery.Result != TzCommandError.None)
                    {
                        // Fail. Delete not performed.
                        args.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the license detail form modally for the selected row's license name, and does
        /// nothing when no row is selected.
        /// </summary>
        private void grid_CompanyLicense_MouseDoubleClicked(object sender, EventArgs e)
        {
            if (grid_CompanyLicense.SelectedRow == null)
                return;

            TzCompanyLicenseInfo info = grid_CompanyLicense.SelectedRow.Tag as TzCompanyLicenseInfo;

            using (TzFormLicenseInfo licenceInfoForm = new TzFormLicenseInfo(_manager, info["licenseName"].StringTrimValue))
            {
                licenceInfoForm.ShowDialog();
            }
        }

        /// <summary>
        /// Lets the user rename the selected license. The form receives the lowercased names of all
        /// current rows, and true is passed here where the new-license path passes false. The
        /// server is told the old name and the new name.
        /// </summary>
        private void mi_RenameLicense_Click(object sender, EventArgs args)
        {
            if (grid_CompanyLicense.SelectedRow == null)
                return;

            TzCompanyLicenseInfo info = grid_CompanyLicense.SelectedRow.Tag as TzCompanyLicenseInfo;
            string name = info["licenseName"].StringTrimValue;

            List<string> nameList = new List<string>();
            foreach (TzRow row in grid_CompanyLicense.Rows)
            {
                nameList.Add(((string)row["license"].Value).ToLower());
            }

            using (TzFormCompanyLicenseName editNameform = new TzFormCompanyLicenseName(nameList, true))
            {
                if (editNameform.ShowDialog() == DialogResult.OK)
                {
                    string newLicenseName = editNameform.LicenseName;

                    using (TzQuery readQuery = new TzQuery(this, TzCommand.SetCompanyLicense))
                    {
                        DataTable q1tableLicenseInfo = readQuery.DS.Tables.Add("LicenseInfo");
                        q1tableLicenseInfo.Columns.Add("companyName", typeof(string));
                        q1tableLicenseInfo.Columns.Add("newCompanyName", typeof(string));
                        DataRow row = q1tableLicenseInfo.NewRow();
                        row["companyName"] = name;
                        row["newCompanyName"] = newLicenseName;
                        q1tableLicenseInfo.Rows.Add(row);
                        
                        using (TzQuery resultQuery = _manager.ProcessQuery(readQuery))
                        {
                            // On success, only the Tag info and the visible cell are updated in
                            // place. There is no reload from the server, so any other server-side
                            // change stays hidden until RefreshData runs again.
                            if (resultQuery.Result == TzCommandError.None)
                            {
                                grid_CompanyLicense.BeginUpdate();
                                info["licenseName"].Value = newLicenseName;
                                grid_CompanyLicense.SelectedRow["license"].Value = newLicenseName;
                                grid_CompanyLicense.EndUpdate();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the selected license through the interactive dialog. The message returned by
        /// SetLicense is not shown.
        /// </summary>
        private void mi_UpdateLicense_Click(object sender, EventArgs args)
        {
            if (grid_CompanyLicense.SelectedRow == null)
                return;
            
            TzCompanyLicenseInfo info = grid_CompanyLicense.SelectedRow.Tag as TzCompanyLicenseInfo;
            SetLicense(info["licenseName"].StringTrimValue, false, grid_CompanyLicense.SelectedRow);

        }

        /// <summary>
        /// Collects the existing names, lowercased, for the name form. The license is created only
        /// if the user confirms, by calling SetLicense with isNew set and no row.
        /// </summary>
        private void tsb_NewLicense_Click(object sender, EventArgs e)
        {
            List <string> nameList = new List<string>();
            foreach (TzRow row in grid_CompanyLicense.Rows)
            {
                nameList.Add(((string)row["license"].Value).ToLower());
            }

            using (TzFormCompanyLicenseName editNameform = new TzFormCompanyLicenseName (nameList, false))
            {
                if (editNameform.ShowDialog() == DialogResult.OK)
                {
                    // No gridRow is passed, because SetLicense creates the row itself when isNew
                    // is true.
                    SetLicense(editNameform.LicenseName, true);
                }
            }
        }

        /// <summary>
        /// Updates every license from the web without any dialog, then writes one message line per
        /// row to a log file and opens it.
        /// </summary>
        private void tsb_UpdateAllLicenses_Click(object sender, EventArgs e)
        {
            if (grid_CompanyLicense.Rows.Count == 0)
                return;

            List<string> errors = new List<string>();

            // Licenses are processed one after another. Each row's message is added in order,
            // including empty strings for rows whose first query failed.
            foreach (TzRow row in grid_CompanyLicense.Rows)
            {
                TzCompanyLicenseInfo info = row.Tag as TzCompanyLicenseInfo;
                errors.Add(SetLicense(info["licenseName"].StringTrimValue, false, row, false));
            }

            #region - Mostrar Errors -
            TextWriter tw = null;
            // The path is <temp directory>\log.log. File.CreateText overwrites it on every run.
            string tempFile = string.Format("{0}\\{1}.log", TzTypesSettings.GetTempDirectory(), "log");
            // Any failure while writing is swallowed, and the writer is closed in finally whether
            // or not writing succeeded.
            try
            {
                tw = File.CreateText(tempFile);
                foreach (string error in errors)
                {
                    tw.WriteLine(error);
                }
            }
            catch { }
            finally
            {
                if (tw != null)
                    tw.Close();
            }

            // The log is opened in notepad.exe after the file is closed, so the editor sees the
            // complete contents.
            System.Diagnostics.Process.Start("notepad.exe", tempFile);
            #endregion
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills the area below the 25-pixel tool strip. The grid is
        /// added before the tool strip so that docking places the strip at the top.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseManagementControl));
            this.grid_CompanyLicense = new TzGrid();
            this.toolStrip = new TzToolStrip();
            this.tsb_NewLicense = new TzToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsl_BaseLicenseKey = new TzToolStripLabel();
            this.tb_licenseKey = new ToolStripTextBox();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsb_UpdateAllLicenses = new TzToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid_CompanyLicense
            // 
            this.grid_CompanyLicense.ActivateFirstCellOnEnter = true;
            this.grid_CompanyLicense.AllowDelete = true;
            this.grid_CompanyLicense.AllowDrop = true;
            this.grid_CompanyLicense.AllowFiltering = false;
            this.grid_CompanyLicense.AllowMultiSelect = false;
            this.grid_CompanyLicense.BackColor = Color.White;
            this.grid_CompanyLicense.BorderStyle = BorderStyle.FixedSingle;
            this.grid_CompanyLicense.CanAddNewRow = false;
            this.grid_CompanyLicense.CanSearch = false;
            this.grid_CompanyLicense.ColumnBackColor = Color.LightGray;
            this.grid_CompanyLicense.ConfigActive = true;
            this.grid_CompanyLicense.ConfirmDelete = false;
            this.grid_CompanyLicense.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_CompanyLicense.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_CompanyLicense.Dock = DockStyle.Fill;
            this.grid_CompanyLicense.DoNotShowCaptionCreateNewRow = false;
            this.grid_CompanyLicense.FirstVisibleRowNumber = 0;
            this.grid_CompanyLicense.LineColor = Color.LightGray;
            this.grid_CompanyLicense.Location = new Point(0, 25);
            this.grid_CompanyLicense.Name = "grid_CompanyLicense";
            this.grid_CompanyLicense.ReadOnly = false;
            this.grid_CompanyLicense.RowsCount = 0;
            this.grid_CompanyLicense.RowsCountToSendRequest = 5;
            this.grid_CompanyLicense.ShowExportExcel = true;
            this.grid_CompanyLicense.Size = new Size(744, 406);
            this.grid_CompanyLicense.Sortable = true;
            this.grid_CompanyLicense.TabIndex = 1;
            this.grid_CompanyLicense.UnFocusedSelectedColor = Color.Gray;
            this.grid_CompanyLicense.VirtualSorting = false;
            // 
            // toolStrip
            // 
            this.toolStrip.ConfigActive = true;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.tsb_NewLicense,
            this.toolStripSeparator1,
            this.tsl_BaseLicenseKey,
            this.tb_licenseKey,
            this.toolStripSeparator2,
            this.tsb_UpdateAllLicenses});
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "tzToolStrip1";
            this.toolStrip.Size = new Size(744, 25);
            this.toolStrip.TabIndex = 14;
            this.toolStrip.Text = "tzToolStrip1";
            this.toolStrip.TextID = -1;
            // 
            // tsb_NewLicense
            // 
            this.tsb_NewLicense.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsb_NewLicense.Image = (Image)resources.GetObject("tsb_NewLicense.Image");
            this.tsb_NewLicense.ImageTransparentColor = Color.Magenta;
            this.tsb_NewLicense.Name = "tsb_NewLicense";
            this.tsb_NewLicense.Size = new Size(74, 22);
            this.tsb_NewLicense.Text = "New license";
            this.tsb_NewLicense.TextID = -1;
            this.tsb_NewLicense.UseSelfToolTip = false;
            this.tsb_NewLicense.Click += new EventHandler(this.tsb_NewLicense_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // tsl_BaseLicenseKey
            // 
            this.tsl_BaseLicenseKey.Name = "tsl_BaseLicenseKey";
            this.tsl_BaseLicenseKey.Size = new Size(91, 22);
            this.tsl_BaseLicenseKey.Text = "Base license key";
            this.tsl_BaseLicenseKey.TextID = -1;
            // 
            // tb_licenseKey
            // 
            this.tb_licenseKey.Font = new Font("Segoe UI", 9F);
            this.tb_licenseKey.Name = "tb_licenseKey";
            this.tb_licenseKey.ReadOnly = true;
            this.tb_licenseKey.Size = new Size(100, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // tsb_UpdateAllLicenses
            // 
            this.tsb_UpdateAllLicenses.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsb_UpdateAllLicenses.Image = (Image)resources.GetObject("tsb_UpdateAllLicenses.Image");
            this.tsb_UpdateAllLicenses.ImageTransparentColor = Color.Magenta;
            this.tsb_UpdateAllLicenses.Name = "tsb_UpdateAllLicenses";
            this.tsb_UpdateAllLicenses.Size = new Size(108, 22);
            this.tsb_UpdateAllLicenses.Text = "Update all licenses";
            this.tsb_UpdateAllLicenses.TextID = -1;
            this.tsb_UpdateAllLicenses.UseSelfToolTip = false;
            this.tsb_UpdateAllLicenses.Click += new EventHandler(this.tsb_UpdateAllLicenses_Click);
            // 
            // LicenseManagementControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid_CompanyLicense);
            this.Controls.Add(this.toolStrip);
            this.Name = "LicenseManagementControl";
            this.Size = new Size(744, 431);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
