/*
 * Shows a modal list of detected import files in a grid with a file column and an import checkbox
 * column, so the user can choose which ones to import. The ShowDialog overload that takes files
 * and settings fills the rows, sets the title and opens the form. Afterwards the caller reads
 * GetImportFiles for the checked rows. Grid edits and the Select All / Deselect All radio buttons
 * update each other, and an event locker keeps those updates from looping back. The two property
 * buttons close the dialog with Cancel but first set a public flag, so the caller must check the
 * flags to tell them apart from a real cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzFormBeamDialog : TzForm
    {

        #region | Private Fields |
        private System.ComponentModel.IContainer components;
        private PelriDor.TzGrid grid;
        private PelriDor.TzButton btn_Cancel;
        private PelriDor.TzButton btn_Continue;
        private PelriDor.TzButton btn_ImportProperties;
        /// <summary>
        /// While this is locked, both radio button handlers return early, which lets grid edits set
        /// the radio buttons without rewriting every row's checkbox.
        /// </summary>
        private readonly TzEventLocker locker = new TzEventLocker(true);
        private PelriDor.TzRadioButton rb_DeselectAll;
        private PelriDor.TzRadioButton rb_SelectAll;
        private PelriDor.TzButton btn_MonitorProperties;
        private SplitContainer splitContainer1;

        #endregion

        #region | Public Fields |
        /// <summary>
        /// Set by the Import Properties button just before the dialog closes with Cancel.
        /// </summary>
        public bool isShowImportProperties = false;
        /// <summary>
        /// Set by the Monitor Properties button just before the dialog closes with Cancel.
        /// </summary>
        public bool isShowMonitorProperties = false;
        #endregion

        /// <summary>
        /// Initializes a new instance of TzFormBeamDialog;
        /// </summary>
        public TzFormBeamDialog()
        {
        }

        protected override void InitForm()
        {
            base.InitForm();
            // Controls must exist before the columns below are added and before
            // CheckControlsVisibility reads splitContainer1.
            InitializeComponent();

            this.grid.BeginUpdate();

            var file = new TzColumn("file", "File");
            file.CaptionID = 298605;
            file.Width = 300;
            file.AllowEdit = false;
            this.grid.Columns.Add(file, -1);

            var import = new TzColumn("import", "Import");
            import.CaptionID = 298606;
            import.Width = 50;
            import.AllowEdit = true;
            import.EditControl = new TzGridCheckBox();
            this.grid.Columns.Add(import, -1);

            this.grid.EndUpdate(TzGridRedrawObjectType.None);
            // Subscribed after the columns exist, because the handler reads the "import" cell of
            // every row.
            this.grid.AfterRowEdited += new RowAfterEditedEventHandler(grid_AfterRowEdited);
            this.CheckControlsVisibility();
        }

        protected override void Localization()
        {
            base.Localization();

            this.btn_Continue.TextID = 298601;
            this.btn_Cancel.TextID = 298602;
            this.btn_MonitorProperties.TextID = 298603;
            this.btn_ImportProperties.Text = "Import properties";
            this.btn_ImportProperties.TextID = 298630;
            this.rb_SelectAll.TextID = 150175;
            this.rb_DeselectAll.TextID = 150176;
        }

        protected override void OnDebugModeChanged()
        {
            base.OnDebugModeChanged();
            // Collapses or shows the property buttons again when debug mode is switched while the
            // form is open.
            CheckControlsVisibility();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shows the TzFormBeamDialog;
        /// </summary>
        public DialogResult ShowDialog(Form ownerForm, List<TzImportFile> files, TzImportSettings settings)
        {
            var importKind = settings.ImportKind;
            List<TzRow> dirRows = new List<TzRow>();
            List<TzRow> defRows = new List<TzRow>();
            int filesCount = 0;

            foreach (TzImportFile file in files)
            {

                TzRow row = grid.NewRow();
                // Only the path is kept in the row, and GetImportFiles builds new TzImportFile
                // objects from it.
                row.Tag = file.path;
                string filesStr = null;
                var isFiles = file.isFiles;
                if (isFiles)
                {
                    // Each returned file adds one to the count and is joined by commas into one
                    // cell, so three files give 3 and "a.txt,b.txt,c.txt".
                    var reply = file.GetFiles();
                    foreach (var f in reply)
                    {
                        filesCount++;
                        filesStr = filesStr + (!String.IsNullOrEmpty(filesStr) ? "," : String.Empty) + Path.GetFileName(f);
                    }
                }
                else
                {
                    filesCount++;
                    filesStr = Path.GetFileName(file.path);
                }
                row["file"].Value = filesStr;
                // Every row starts checked, matching rb_SelectAll, which the designer sets to
                // checked.
                row["import"].Value = true;
                // Multi-file entries and existing directories both go to the first group, but only
                // directories get bold text.
                if (Directory.Exists(file.path) | isFiles)
                {
                    if (!isFiles)
                    {
                        row.font = new Font(this.grid.Font, FontStyle.Bold);
                    }
                    dirRows.Add(row);
                }
                else
                {
                    defRows.Add(row);
                }

            }

            grid.Rows.AddRange(dirRows);
            // Grouped rows come first, and each group keeps the input order.
            grid.Rows.AddRange(defRows);

            this.Text = TzLocalization.CreateText(298607, "Import '{0}': {1} new files detected", settings, filesCount);

            // Calls the base Form.ShowDialog(IWin32Window) overload, which blocks until a button
            // sets DialogResult.
            return ShowDialog(ownerForm);
        }

        public List<TzImportFile> GetImportFiles()
        {
            var files = new List<TzImportFile>();

            foreach (TzRow row in this.grid.Rows)
            {
                if (row["import"].BoolValue == true)
                {
                    var file = new TzImportFile();
                    file.path = (string)row.Tag;
                    // Each returned entry is stamped with the current client name, not the name
                    // from the original file object.
                    file.client = TzClient.Instance.Client.Name;
                    files.Add(file);
                }
            }

            return files;
        }

        private void CheckControlsVisibility()
        {
            // Panel1 holds the two property buttons, so they are visible only in debug mode.
            this.splitContainer1.Panel1Collapsed = !TzTypesSettings.isDebugMode;
        }

        private void Select(bool action)
        {
            grid.BeginUpdate();
            foreach (TzRow row in this.grid.Rows)
            {
                row["import"].Value = action;
            }
            grid.EndUpdate();
        }



        private void btn_BeamProperties_Click(object sender, EventArgs e)
        {
            isShowImportProperties = true;
            // Setting DialogResult closes the modal form, and the caller sees Cancel.
            DialogResult = DialogResult.Cancel;
        }
        private void btn_MonitorProperties_Click(object sender, EventArgs e)
        {
            this.isShowMonitorProperties = true;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Counts the checked rows after an edit. With 5 rows, 5 checked selects "Select All", 0
        /// checked selects "Deselect All", and 2 checked clears both. A grid with no rows matches
        /// the first case.
        /// </summary>
        private void grid_AfterRowEdited(TzRow row, String columnName)
        {
            if (columnName == "import")
            {
                List<TzImportFile> files = GetImportFiles();

                // Without the lock, setting Checked here would fire the radio button handlers and
                // overwrite the user's mix of checked rows. The finally block releases the lock
                // even if a setter throws.
                locker.Lock();
                try
                {

                    if (this.grid.Rows.Count == files.Count)
                    {
                        this.rb_DeselectAll.Checked = false;
                        this.rb_SelectAll.Checked = true;
                    }
                    else if (files.Count == 0)
                    {
                        this.rb_DeselectAll.Checked = true;
                        this.rb_SelectAll.Checked = false;
                    }
                    else
                    {
                        this.rb_DeselectAll.Checked = false;
                        this.rb_SelectAll.Checked = false;
                    }
                }
                finally
                {
                    locker.Unlock();
                }
            }
        }

        private void rb_SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked) return;
            Select(true);
        }

        private void rb_DeselectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (locker.Locked) return;
            Select(false);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// btn_Continue returns OK and btn_Cancel returns Cancel, and both are also bound to the
        /// Enter and Esc keys through AcceptButton and CancelButton. This method also wires the
        /// property button clicks and the radio button CheckedChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new PelriDor.TzGrid();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_Continue = new PelriDor.TzButton();
            this.btn_ImportProperties = new PelriDor.TzButton();
            this.rb_DeselectAll = new PelriDor.TzRadioButton();
            this.rb_SelectAll = new PelriDor.TzRadioButton();
            this.btn_MonitorProperties = new PelriDor.TzButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // grid
            //
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = false;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = false;
            this.grid.AllowMultiSelect = false;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.CanAddNewRow = false;
            this.grid.CanSearch = false;
            this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = false;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = System.Drawing.Color.LightGray;
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new System.Drawing.Size(456, 177);
            this.grid.Sortable = true;
            this.grid.TabIndex = 0;
            this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid.VirtualSorting = false;
            //
            // btn_Cancel
            //
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(368, 253);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(96, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            //
            // btn_Continue
            //
            this.btn_Continue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Continue.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Continue.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Continue.Location = new System.Drawing.Point(266, 253);
            this.btn_Continue.Name = "btn_Continue";
            this.btn_Continue.Size = new System.Drawing.Size(96, 23);
            this.btn_Continue.TabIndex = 2;
            this.btn_Continue.Text = "Continue";
            this.btn_Continue.TextID = 0;
            this.btn_Continue.TooltipText = "";
            this.btn_Continue.UseVisualStyleBackColor = true;
            //
            // btn_ImportProperties
            //
            this.btn_ImportProperties.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ImportProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_ImportProperties.Location = new System.Drawing.Point(3, 2);
            this.btn_ImportProperties.Name = "btn_ImportProperties";
            this.btn_ImportProperties.Size = new System.Drawing.Size(120, 24);
            this.btn_ImportProperties.TabIndex = 1;
            this.btn_ImportProperties.Text = "Import Properties";
            this.btn_ImportProperties.TextID = 0;
            this.btn_ImportProperties.TooltipText = "";
            this.btn_ImportProperties.UseVisualStyleBackColor = false;
            this.btn_ImportProperties.Click += new System.EventHandler(this.btn_BeamProperties_Click);
            //
            // rb_DeselectAll
            //
            this.rb_DeselectAll.Location = new System.Drawing.Point(4, 28);
            this.rb_DeselectAll.Name = "rb_DeselectAll";
            this.rb_DeselectAll.Size = new System.Drawing.Size(124, 18);
            this.rb_DeselectAll.TabIndex = 10;
            this.rb_DeselectAll.Text = "Deselect All";
            this.rb_DeselectAll.TextID = 0;
            this.rb_DeselectAll.UseVisualStyleBackColor = true;
            this.rb_DeselectAll.CheckedChanged += new System.EventHandler(this.rb_DeselectAll_CheckedChanged);
            //
            // rb_SelectAll
            //
            this.rb_SelectAll.Checked = true;
            this.rb_SelectAll.Location = new System.Drawing.Point(5, 4);
            this.rb_SelectAll.Name = "rb_SelectAll";
            this.rb_SelectAll.Size = new System.Drawing.Size(124, 24);
            this.rb_SelectAll.TabIndex = 9;
            this.rb_SelectAll.Text = "Select All";
            this.rb_SelectAll.TextID = 0;
            this.rb_SelectAll.UseVisualStyleBackColor = true;
            this.rb_SelectAll.CheckedChanged += new System.EventHandler(this.rb_SelectAll_CheckedChanged);
            //
            // btn_MonitorProperties
            //
            this.btn_MonitorProperties.BackColor = System.Drawing.SystemColors.Control;
            this.btn_MonitorProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_MonitorProperties.Location = new System.Drawing.Point(3, 32);
            this.btn_MonitorProperties.Name = "btn_MonitorProperties";
            this.btn_MonitorProperties.Size = new System.Drawing.Size(120, 24);
            this.btn_MonitorProperties.TabIndex = 11;
            this.btn_MonitorProperties.Text = "Monitor Properties";
            this.btn_MonitorProperties.TextID = 0;
            this.btn_MonitorProperties.TooltipText = "";
            this.btn_MonitorProperties.UseVisualStyleBackColor = false;
            this.btn_MonitorProperties.Click += new System.EventHandler(this.btn_MonitorProperties_Click);
            //
            // splitContainer1
            //
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 191);
            this.splitContainer1.Name = "splitContainer1";
            //
            // splitContainer1.Panel1
            //
            this.splitContainer1.Panel1.Controls.Add(this.btn_ImportProperties);
            this.splitContainer1.Panel1.Controls.Add(this.btn_MonitorProperties);
            //
            // splitContainer1.Panel2
            //
            this.splitContainer1.Panel2.Controls.Add(this.rb_SelectAll);
            this.splitContainer1.Panel2.Controls.Add(this.rb_DeselectAll);
            this.splitContainer1.Size = new System.Drawing.Size(456, 58);
            this.splitContainer1.SplitterDistance = 126;
            this.splitContainer1.TabIndex = 12;
            //
            // TzFormBeamDialog
            //
            this.AcceptButton = this.btn_Continue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(472, 283);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Continue);
            this.Controls.Add(this.grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 264);
            this.Name = "TzFormBeamDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New files detected";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }


}
