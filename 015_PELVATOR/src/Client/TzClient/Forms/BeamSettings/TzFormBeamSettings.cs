/*
 * Dialog that edits the Beam monitoring settings held in TzClient.Instance.LocalConfig.Beam and
 * lets the user mark import templates as monitored. InitForm copies the stored settings into the
 * controls and builds the template grid's columns, and OnShown then fills the grid from
 * TzClient.Instance.ImportTemplates. Monitor ON/OFF and the interval controls change only form
 * state, which DoneForm writes back into the settings object only when the dialog closes with OK.
 * Ticking a template's Is Monitored cell, by contrast, is sent to the server at once and applied
 * to the template only if the server accepts it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    /// <summary>
    /// Диалоговое окно настроек Beam.
    /// </summary>
    public class TzFormBeamSettings : TzForm
    {
        #region variables
        #region visual
        private IContainer      components           = null;
        private TzLabel         lbl_Interval         = null;
        private TzButton        btn_OK               = null;
        private TzButton        btn_Cancel           = null;
        private ComboBox        cb_PeriodKind        = null;
        private NumericUpDown   num_Interval         = null;
        private TzButton        btn_MonitorON        = null;
        private TzGroupBox      gb_ImportTemplates   = null;
        private TzGroupBox      gb_Options           = null;
        private TzCheckBox      chb_ShowDialog       = null;
        private TzButton        btn_CheckFolder      = null;
        #endregion
        /// <summary>
        /// Счетчик для блокировки событий
        /// </summary>
        private TzEventLocker   locker               = new TzEventLocker(true);
        /// <summary>
        /// Reference taken from the local config in InitForm; DoneForm writes into this same
        /// object, so nothing changes there before an OK close.
        /// </summary>
        private TzBeamSettings  beam                 = null;
        private TzButton        btn_MonitorOFF;
        private TzCheckBox      chb_AtStartObbenix;
        private TzGrid          gridTemplates;
#endregion

        #region properties
        /// <summary>
        /// Получить состояние монитора.
        /// </summary>
        private bool isActive                        = false;
        /// <summary>
        /// Set only by the Check Folder button, which also closes with OK, so a caller can read it
        /// afterwards to tell that close apart from a plain OK.
        /// </summary>
        public  bool isCheckFolder                   = false;
        #endregion

        #region constuctor
        public TzFormBeamSettings() :  base() { }
        #endregion

        #region methods
        #region public

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();

            // Lock and Unlock bracket the setup in try/finally, so the locker counter is released
            // even if loading the settings throws.
            locker.Lock();
            try
            {
                beam = TzClient.Instance.LocalConfig.Beam;

                isActive = beam.Active;

                // The ON and OFF buttons mirror isActive: exactly one is enabled, and both click
                // handlers keep that pairing.
                btn_MonitorON.Enabled               = !isActive;
                btn_MonitorOFF.Enabled              = isActive;

                chb_ShowDialog.Checked              = beam.AskUserWhenFilesDetected;

                // The designer's four items are replaced with three localized ones, and their
                // positions 0, 1 and 2 are what SelectedIndex maps to and from Period, so the
                // order SEC, MIN, HOUR must match the enum's values.
                cb_PeriodKind.Items.Clear();
                cb_PeriodKind.Items.Add(TzLocalization.GetEnumText(TzBeamTimePeriod.SEC));
                cb_PeriodKind.Items.Add(TzLocalization.GetEnumText(TzBeamTimePeriod.MIN));
                cb_PeriodKind.Items.Add(TzLocalization.GetEnumText(TzBeamTimePeriod.HOUR));

                // Interval 0 is shown as the At-start checkbox. With Interval 0, Checked goes from
                // false to true, the CheckedChanged handler sets num_Interval to 0, and
                // ValueChanged sets Checked to true again, which raises no further event.
                if (beam.Interval == 0)
                {
                    chb_AtStartObbenix.Checked = true;
                }
                else
                {
                    chb_AtStartObbenix.Checked = false;
                    // The NumericUpDown accepts only 0 to 1000, so a stored Interval outside that
                    // range makes this assignment throw. Setting it also runs
                    // num_Interval_ValueChanged, which keeps the checkbox unchecked.
                    num_Interval.Value = beam.Interval;
                }

                cb_PeriodKind.SelectedIndex      = (int)beam.Period;

                // Shared edit controls for the grid: the checkbox edits the use column, and the
                // button fills the edit column and runs btnEdit_Click.
                TzGridCheckBox tempChb = new TzGridCheckBox();
                TzGridButton tempBtn = new TzGridButton();
                tempBtn.Alignment = System.Drawing.StringAlignment.Center;
                tempBtn.Text = "...";
                tempBtn.Click += btnEdit_Click;

                // The column keys name, use, source, path and edit must match the keys FillData
                // writes into rows and the use case in gridTemplates_BeforeRowEdited. Only use and
                // edit are editable.
                List<TzColumn> cAr = new List<TzColumn>();
                TzColumn c = new TzColumn("name", "Template Name");
                c.AllowEdit = false;
                c.CaptionID = 298631;
                c.Width = 120;
                cAr.Add(c);
                c = new TzColumn("use", "Is Monitored");
                c.AllowEdit = true;
                c.CaptionID = 298632;
                c.Width = 80;
                c.EditControl = tempChb;
                cAr.Add(c);
                c = new TzColumn("source", "Import Source");
                c.AllowEdit = false;
                c.CaptionID = 298633;
                c.Width = 80;
                cAr.Add(c);
                c = new TzColumn("path", "Import Path");
                c.AllowEdit = false;
                c.CaptionID = 298634;
                c.Width = 240;
                cAr.Add(c);
                c = new TzColumn("edit", "Edit");
                c.AllowEdit = true;
                c.CaptionID = 298635;
                c.Width = 40;
                c.EditControl = tempBtn;
                cAr.Add(c);                

                // These run after InitializeComponent and override the designer's true values for
                // CanAddNewRow and AllowDelete, so the grid only lists existing templates.
                gridTemplates.CanAddNewRow = false;
                gridTemplates.AllowDelete = false;
                gridTemplates.Columns.AddRange(cAr.ToArray());
                gridTemplates.BeforeRowEdited += gridTemplates_BeforeRowEdited;
            }
            finally
            {
                locker.Unlock();
            }
        }

        protected override void DoneForm()
        {
            base.DoneForm();

            // Only an OK close copies the form state back, and Cancel leaves the settings object
            // as loaded. Interval and Period come from the controls, so a checked At-start box
            // stores Interval 0.
            if (DialogResult == DialogResult.OK)
            {
                beam.Time      = DateTime.Now;
                beam.Active             = isActive;
                beam.AskUserWhenFilesDetected      = chb_ShowDialog.Checked;
                beam.Interval      = ((int)num_Interval.Value);
                beam.Period        = (TzBeamTimePeriod)cb_PeriodKind.SelectedIndex;
            }
        }

        protected override void Localization()
        {
            base.Localization();

            TextID                               = 298608;
            lbl_Interval.TextID                  = 298610;
            gb_Options.TextID                    = 298619;
            chb_ShowDialog.TextID                = 298616;
            btn_MonitorOFF.TextID                = 298617;
            btn_MonitorON.TextID                 = 298618;
            btn_CheckFolder.TextID               = 298621;
            btn_OK.TextID                        = 520000;
            btn_Cancel.TextID                    = 520001;
            chb_AtStartObbenix.TextID              = 298628;
            gb_ImportTemplates.TextID            = 298636;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // FillData runs each time the form is shown and again after each template edit,
            // rebuilding the rows from the current template list.
            FillData();    
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Запонить дигалоговое окно значениями.
        /// </summary>
        public void FillData()
        {
            // The foreach casts every element to TzImportSettings, so the list must hold only that
            // type; entries whose IsClientDependent returns false are skipped.
            List<TzTemplateSettings> importTempls = TzClient.Instance.ImportTemplates;

            List<TzRow> selectedRows = new List<TzRow>();
            foreach (TzImportSettings s in importTempls)
            {
                if (s.IsClientDependent())
                {
                    // Each row keeps its settings object in Tag, which both grid handlers use to
                    // reach the template.
                    TzRow row = gridTemplates.NewRow();
                    row.Tag = s;
                    row["name"].Value = s.Name;
                    row["use"].Value = s.IsBeam;
                    row["source"].Value = s.ImportSource;
                    row["path"].Value = s.DataPath;
                    selectedRows.Add(row);
                }
            }

            // Rows are built first and then swapped in with one Clear and AddRange, so the grid is
            // replaced in a single step; an empty list leaves it empty.
            gridTemplates.Rows.Clear();
            gridTemplates.Rows.AddRange(selectedRows);
        }
        #endregion

        #region protected

        #region event
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Closing with OK triggers the write-back in DoneForm.
            DialogResult = DialogResult.OK;
        }
               
        private void btn_MonitorON_Click(object sender, EventArgs e)
        {
            isActive = true;
            btn_MonitorON.Enabled = false;
            btn_MonitorOFF.Enabled = true;
        }

        private void btn_MonitorOFF_Click(object sender, EventArgs e)
        {
            isActive = false;
            btn_MonitorON.Enabled = true;
            btn_MonitorOFF.Enabled = false;
        }

        private void btn_CheckFolder_Click(object sender, EventArgs e)
        {
            // This close is also OK, so DoneForm stores the current settings before the caller
            // sees isCheckFolder.
            isCheckFolder           = true;
            DialogResult            = DialogResult.OK;
        }
        
        private void chb_AtStartObbenix_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box forces interval 0, and unchecking restores 1, the lowest non-zero
            // value, so the two controls always agree on whether an interval is set.
            if (chb_AtStartObbenix.Checked)
            {
                num_Interval.Value = 0;
            }
            else
            {
                num_Interval.Value = 1;
            }
        }

        private void num_Interval_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the checkbox handler: 0 means at start, and anything else clears the box.
            // Setting Checked to its current value raises no event, which ends the back-and-forth.
            if (num_Interval.Value == 0)
            {
                chb_AtStartObbenix.Checked = true;
            }
            else
            {
                chb_AtStartObbenix.Checked = false;
            }
        }
        #endregion
        #endregion

        #region private

        #region events
        /// <summary>
        /// Событие на нажатие кнопки Edit в таблице импортируемых шаблонов.
        /// </summary>
        /// <param name="sender"> Кнопка</param>
        /// <param name="e"> Аргументы</param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Works on the grid's selected row and ignores rows without a Tag.
            TzRow row = gridTemplates.SelectedRow;

            if(row.Tag == null)
            {
                return;
            }

            TzImportSettings importSettings = row.Tag as TzImportSettings;

            // After this call returns, FillData rebuilds the rows from
            // TzClient.Instance.ImportTemplates, so any change made there shows in the grid.
            TzClient.Instance.Import(true, true, importSettings);

            FillData();            
        }

        /// <summary>
        /// Событие при изменение значения чекбокса — отслеживается ли данный шаблон.
        /// </summary>
        /// <param name="args">Аргументы</param>
        /// <param name="row">Редактируемая строка</param>
        /// <param name="columnName">Редактируемая колонка</param>
        private void gridTemplates_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
        {
            if(row.Tag == null)
            {
                return;
            }

            TzImportSettings data = row.Tag as TzImportSettings;

            // Only the use column is handled; edits to other columns pass with no action.
            switch (columnName)
            {
                case "use":
                    // Changes go to a clone, so the shown template stays untouched until the
                    // server accepts them; the GUID is copied so the request refers to the same
                    // template.
                    TzImportSettings newData = data.Clone() as TzImportSettings;

                    newData.GUID = data.GUID;
                    newData.IsBeam = row["use"].BoolValue;
                    // Rename-to-BAK follows the monitored flag: turning monitoring on turns it on,
                    // and turning it off turns it off.
                    newData.IsRenameFileToBAK = newData.IsBeam;

                    newData.Save();

                    using (TzQuery query = new TzQuery(TzCommand.TMPL_Change))
                    {
                        // The request carries one Templates row with the template's GUID, name,
                        // body and Import type, added as a table to the query's data set.
                        DataTable tempTable = new TzDataTable(TzTable.Templates).Export();
                        TzDataRow drTempl = new TzDataRow(TzTable.Templates);
                        drTempl.Guid = newData.GUID;

                        drTempl[TzTemplateSettingsFilter.Name].Value = newData.Name;
                        drTempl[TzTemplateSettingsFilter.Body].Value = newData.body;
                        drTempl[TzTemplateSettingsFilter.Type].Value = TzTemplateSettingsType.Import;

                        drTempl.ExportToDataRow(tempTable);

                        query.DS.Tables.Add(tempTable);

                        using (TzQuery rQuery = TzClient.Manager.ProcessQuery(query))
                        {
                            // On success the clone's values are copied into the original object
                            // held in the row's Tag, and the client's import and export settings
                            // are refreshed from the reply; on failure the edit is cancelled
                            // through args.Cancel.
                            if (rQuery.Result == TzCommandError.None)
                            {
                                newData.CopyTo(data);

                                TzClient.Instance.RefreshImportExportSettings(rQuery);
                            }
                            else
                            {
                                args.Cancel = true;
                            }
                        }
                    }
                    break;
            }
        }
        #endregion
        #region windows code
        /// <summary>
        /// Designer layout code. InitForm later replaces the combo items, grid columns and grid
        /// flags set here, and Localization assigns the captions' TextID keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Interval = new PelriDor.TzLabel();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.cb_PeriodKind = new System.Windows.Forms.ComboBox();
            this.num_Interval = new System.Windows.Forms.NumericUpDown();
            this.btn_MonitorON = new PelriDor.TzButton();
            this.gb_ImportTemplates = new PelriDor.TzGroupBox();
            this.gridTemplates = new PelriDor.TzGrid();
            this.gb_Options = new PelriDor.TzGroupBox();
            this.chb_AtStartObbenix = new PelriDor.TzCheckBox();
            this.btn_CheckFolder = new PelriDor.TzButton();
            this.chb_ShowDialog = new PelriDor.TzCheckBox();
            this.btn_MonitorOFF = new PelriDor.TzButton();
            ((System.ComponentModel.ISupportInitialize)(this.num_Interval)).BeginInit();
            this.gb_ImportTemplates.SuspendLayout();
            this.gb_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Interval
            // 
            this.lbl_Interval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Interval.AutoEllipsis = true;
            this.lbl_Interval.Location = new System.Drawing.Point(323, 13);
            this.lbl_Interval.Name = "lbl_Interval";
            this.lbl_Interval.Size = new System.Drawing.Size(123, 20);
            this.lbl_Interval.TabIndex = 1;
            this.lbl_Interval.Text = "Interval";
            this.lbl_Interval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_Interval.TextID = 0;
            this.lbl_Interval.TooltipText = "";
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(433, 337);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(88, 23);
            this.btn_OK.TabIndex = 11;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(527, 337);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
            this.btn_Cancel.TabIndex = 12;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // cb_PeriodKind
            // 
            this.cb_PeriodKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_PeriodKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_PeriodKind.FormattingEnabled = true;
            this.cb_PeriodKind.Items.AddRange(new object[] {
            "day",
            "hour",
            "min",
            "sec"});
            this.cb_PeriodKind.Location = new System.Drawing.Point(528, 13);
            this.cb_PeriodKind.Name = "cb_PeriodKind";
            this.cb_PeriodKind.Size = new System.Drawing.Size(63, 21);
            this.cb_PeriodKind.TabIndex = 3;
            // 
            // num_Interval
            // 
            this.num_Interval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.num_Interval.Location = new System.Drawing.Point(454, 13);
            this.num_Interval.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.num_Interval.Name = "num_Interval";
            this.num_Interval.Size = new System.Drawing.Size(68, 20);
            this.num_Interval.TabIndex = 2;
            this.num_Interval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num_Interval.ValueChanged += new System.EventHandler(this.num_Interval_ValueChanged);
            // 
            // btn_MonitorON
            // 
            this.btn_MonitorON.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_MonitorON.BackColor = System.Drawing.SystemColors.Control;
            this.btn_MonitorON.Location = new System.Drawing.Point(17, 337);
            this.btn_MonitorON.Name = "btn_MonitorON";
            this.btn_MonitorON.Size = new System.Drawing.Size(112, 23);
            this.btn_MonitorON.TabIndex = 9;
            this.btn_MonitorON.Text = "Monitor ON";
            this.btn_MonitorON.TextID = 0;
            this.btn_MonitorON.TooltipText = "";
            this.btn_MonitorON.UseVisualStyleBackColor = false;
            this.btn_MonitorON.Click += new System.EventHandler(this.btn_MonitorON_Click);
            // 
            // gb_ImportTemplates
            // 
            this.gb_ImportTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_ImportTemplates.Controls.Add(this.gridTemplates);
            this.gb_ImportTemplates.Location = new System.Drawing.Point(4, 4);
            this.gb_ImportTemplates.Name = "gb_FileExtentions";
            this.gb_ImportTemplates.Size = new System.Drawing.Size(618, 233);
            this.gb_ImportTemplates.TabIndex = 6;
            this.gb_ImportTemplates.TabStop = false;
            this.gb_ImportTemplates.Text = "Import Templates";
            // 
            // gridTemplates
            // 
            this.gridTemplates.ActivateFirstCellOnEnter = true;
            this.gridTemplates.AllowDelete = true;
            this.gridTemplates.AllowDrop = true;
            this.gridTemplates.AllowFiltering = true;
            this.gridTemplates.AllowMultiSelect = true;
            this.gridTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridTemplates.BackColor = System.Drawing.Color.White;
            this.gridTemplates.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridTemplates.CanAddNewRow = true;
            this.gridTemplates.CanSearch = false;
            this.gridTemplates.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridTemplates.ConfigActive = true;
            this.gridTemplates.ConfirmDelete = true;
            this.gridTemplates.CopyCellVisibleWhenCreateNewRow = false;
            this.gridTemplates.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridTemplates.DoNotShowCaptionCreateNewRow = false;
            this.gridTemplates.FirstVisibleRowNumber = 0;
            this.gridTemplates.LineColor = System.Drawing.Color.LightGray;
            this.gridTemplates.Location = new System.Drawing.Point(16, 19);
            this.gridTemplates.Name = "gridTemplates";
            this.gridTemplates.ReadOnly = false;
            this.gridTemplates.RowsCount = 0;
            this.gridTemplates.RowsCountToSendRequest = 5;
            this.gridTemplates.ShowExportExcel = true;
            this.gridTemplates.Size = new System.Drawing.Size(590, 208);
            this.gridTemplates.Sortable = true;
            this.gridTemplates.TabIndex = 0;
            this.gridTemplates.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridTemplates.VirtualSorting = false;
            // 
            // gb_Options
            // 
            this.gb_Options.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gb_Options.Controls.Add(this.chb_AtStartObbenix);
            this.gb_Options.Controls.Add(this.btn_CheckFolder);
            this.gb_Options.Controls.Add(this.chb_ShowDialog);
            this.gb_Options.Controls.Add(this.cb_PeriodKind);
            this.gb_Options.Controls.Add(this.lbl_Interval);
            this.gb_Options.Controls.Add(this.num_Interval);
            this.gb_Options.Location = new System.Drawing.Point(4, 243);
            this.gb_Options.Name = "gb_Options";
            this.gb_Options.Size = new System.Drawing.Size(618, 84);
            this.gb_Options.TabIndex = 8;
            this.gb_Options.TabStop = false;
            this.gb_Options.Text = "Options";
            // 
            // chb_AtStartObbenix
            // 
            this.chb_AtStartObbenix.Location = new System.Drawing.Point(16, 14);
            this.chb_AtStartObbenix.Name = "chb_AtStartObbenix";
            this.chb_AtStartObbenix.Size = new System.Drawing.Size(386, 20);
            this.chb_AtStartObbenix.TabIndex = 0;
            this.chb_AtStartObbenix.TabStop = false;
            this.chb_AtStartObbenix.Text = "At start of Obbenix";
            this.chb_AtStartObbenix.TextID = 0;
            this.chb_AtStartObbenix.UseVisualStyleBackColor = true;
            this.chb_AtStartObbenix.CheckedChanged += new System.EventHandler(this.chb_AtStartObbenix_CheckedChanged);
            // 
            // btn_CheckFolder
            // 
            this.btn_CheckFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CheckFolder.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CheckFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_CheckFolder.Location = new System.Drawing.Point(454, 49);
            this.btn_CheckFolder.Name = "btn_CheckFolder";
            this.btn_CheckFolder.Size = new System.Drawing.Size(113, 23);
            this.btn_CheckFolder.TabIndex = 7;
            this.btn_CheckFolder.Text = "Check Folder";
            this.btn_CheckFolder.TextID = 0;
            this.btn_CheckFolder.TooltipText = "";
            this.btn_CheckFolder.UseVisualStyleBackColor = true;
            this.btn_CheckFolder.Click += new System.EventHandler(this.btn_CheckFolder_Click);
            // 
            // chb_ShowDialog
            // 
            this.chb_ShowDialog.Location = new System.Drawing.Point(16, 40);
            this.chb_ShowDialog.Name = "chb_ShowDialog";
            this.chb_ShowDialog.Size = new System.Drawing.Size(386, 20);
            this.chb_ShowDialog.TabIndex = 4;
            this.chb_ShowDialog.TabStop = false;
            this.chb_ShowDialog.Text = "Ask User when new files detected";
            this.chb_ShowDialog.TextID = 0;
            this.chb_ShowDialog.UseVisualStyleBackColor = true;
            // 
            // btn_MonitorOFF
            // 
            this.btn_MonitorOFF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_MonitorOFF.BackColor = System.Drawing.SystemColors.Control;
            this.btn_MonitorOFF.Location = new System.Drawing.Point(135, 337);
            this.btn_MonitorOFF.Name = "btn_MonitorOFF";
            this.btn_MonitorOFF.Size = new System.Drawing.Size(112, 23);
            this.btn_MonitorOFF.TabIndex = 10;
            this.btn_MonitorOFF.Text = "Monitor OFF";
            this.btn_MonitorOFF.TextID = 0;
            this.btn_MonitorOFF.TooltipText = "";
            this.btn_MonitorOFF.UseVisualStyleBackColor = false;
            this.btn_MonitorOFF.Click += new System.EventHandler(this.btn_MonitorOFF_Click);
            // 
            // TzFormBeamSettings
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 366);
            this.Controls.Add(this.btn_MonitorOFF);
            this.Controls.Add(this.gb_Options);
            this.Controls.Add(this.gb_ImportTemplates);
            this.Controls.Add(this.btn_MonitorON);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "TzFormBeamSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Beam Settings";
            ((System.ComponentModel.ISupportInitialize)(this.num_Interval)).EndInit();
            this.gb_ImportTemplates.ResumeLayout(false);
            this.gb_Options.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #endregion
    }
}
