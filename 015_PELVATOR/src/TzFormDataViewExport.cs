/*
 * Implements a modal export dialog where the user sends data either to a file or to other clients
 * picked in a grid, and, for some export kinds, sets extra options. InitForm builds the grid,
 * fills it with every client except the current one, then adds an options control chosen by the
 * export kind. The mode radio buttons, the select/deselect radio buttons, the grid's "checked"
 * column and the file name box all drive each other through the event handlers, and each path ends
 * in CheckOKEnabled. After the dialog closes, the caller reads isFileExport, FileName,
 * list_ClientGuid and Options.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;

using IxtaVik;
using PelriDor;
using TelbeNix;
using DradaVel;

namespace PelvaTor
{
    /// <summary>
    /// Общая фома для экспорта
    /// </summary>
    public class TzFormDataViewExport : TzForm
    {
        private TzRadioButton rb_File;
        private TzRadioButton rb_Client;
        private TzTextBox tb_FileName;
        private TzButton btn_Cancel;
        private TzButton btn_OK;
        private TzGrid grid_Client;
        private TzRadioButton btn_SelectAll;
        private TzRadioButton btn_DeselectAll;
        private Line line;
        private Panel panelRB;
        private Panel panelMain;
        private Panel panelOKCancel;
        private Panel panelOptions;
        private TzButton btn_FileName;
        private Line line1;
        private Line line2;

        /// <summary>
        /// Export kind given to the constructor; InitForm uses it to pick the options control.
        /// </summary>
        private DataViewExportType dataViewType;
        /// <summary>
        /// The options control cast to its interface; it stays null when the export kind has no
        /// options control.
        /// </summary>
        private IDataViewExportOptions options; 

        public IDataViewExportOptions Options
        {
            get {
                // With no options control, callers get the shared default object instead of null.
                if (this.options == null)
                    return DefaultDataViewExportOptions.Instance;
                else
                    return this.options;
            }
        }

        /// <summary>
        /// Экспортять в файл
        /// </summary>
        public bool isFileExport
        {
            get { return rb_File.Checked; }
        }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            get { return tb_FileName.Text; }
            set { tb_FileName.Text = value; }
        }

        /// <summary>
        /// Выбранные для экспорта клиенты
        /// </summary>
        public List<Guid> list_ClientGuid
        {
            get
            {
                List<Guid> result = new List<Guid>();

                // In file mode the list holds exactly one element, Guid.Empty, so a caller can
                // tell file export from an empty client selection.
                if (rb_File.Checked)
                    result.Add(Guid.Empty);  // пустой гуид означает, что нужно экспортять в файл
                else
                {
                    foreach (TzRow row in grid_Client.Rows)
                    {
                        if ((bool)row["checked"].Value)
                        {
                            // The GUID is read from the data held in the row's Tag, not from a
                            // visible grid column.
                            TzDataRow data = (TzDataRow)row.Tag;
                            result.Add(data[TzClientFilter.ClientGUID].GuidValue);
                        }
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// Defaults to the Usual kind, which shows no options panel and starts in client mode.
        /// </summary>
        public TzFormDataViewExport()
            : this(DataViewExportType.Usual)
        { }

        public TzFormDataViewExport(DataViewExportType dataViewType)
            : base(false, true)
        {
            this.dataViewType = dataViewType;
            InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();

            InitializeComponent();
            InitGrid();

            // Read before the UI check so the current client can be left out of the list.
            int myClientID = TzClient.Instance.Client.ID;

            // заполняем грид клиентами 
            if (TzClient.Instance.UI != null)
            {
                // Rows are collected in a list and added in one AddRange inside
                // BeginUpdate/EndUpdate so the grid redraws once.
                grid_Client.BeginUpdate();
                
                List<TzRow> rows = new List<TzRow>();

                foreach (Client client in TzClient.Instance.Clients)
                {
                    if (client.ID == myClientID)
                        continue;

                    TzRow row = grid_Client.NewRow();

                    row["name"].Value = client.Name;
                    row["vatSimplified"].Value = client.VatSimplefied;
                    row["keyCurrency"].Value = client.CurrencyCode;

                    row.Tag = client;
                    rows.Add(row);
                }

                grid_Client.Rows.AddRange(rows);
                grid_Client.EndUpdate();
            }
            // создаем контрол с настройками
            UserControl control = null;
            switch (dataViewType) 
            { 
                case DataViewExportType.Party:
                    control = new TzPartyDataViewOptions();
                    break;

                case DataViewExportType.VAT:
                    control = new TzVatDataViewOptions();
                    break;

                case DataViewExportType.Transaction:
                    control = new TzTransactionDataViewOptions();
                    break;

                // Usual has no options control, so control stays null and the block below hides
                // the panel and line again; checking rb_Client runs rb_File_CheckedChanged, which
                // recomputes the OK state.
                case DataViewExportType.Usual:
                    this.panelOptions.Visible = false;
                    this.rb_Client.Checked = true;
                    break;
            }

            // если настроек нет - панель будем скрывать
            if (control == null)
            {                
                this.panelOptions.Visible = false;
                this.line.Visible = false;
                this.options = null;
            }
            else
            {
                this.panelOptions.Height = control.Height;
                control.Dock = DockStyle.Fill;
                this.panelOptions.Controls.Add(control);
                this.panelOptions.Visible = true;
                this.line.Visible = true;
                this.options = (IDataViewExportOptions)control;

                // The form's minimum height grows by the control's height; for example, a 41-pixel
                // control raises the minimum from 350 to 391.
                this.MinimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height + control.Height);
            }            
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = 259000; 

            rb_Client.TextID = 259001;
            rb_File.TextID = 259002;

            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001; 

            btn_SelectAll.TextID = 259005;
            btn_DeselectAll.TextID = 259006;
        }

        /// <summary>
        /// Отметить или снять отметку со всех клиентов в гриде
        /// </summary>
        private void SetGrid(bool value)
        {
            // Used by the file mode and select/deselect handlers; every row gets the same value,
            // and the OK state is not recomputed here.
            this.grid_Client.BeginUpdate();
            foreach (TzRow row in this.grid_Client.Rows)
                row["checked"].Value = value;
           
            this.grid_Client.EndUpdate();
        }

        /// <summary>
        /// Инициализация грида
        /// </summary>
        private void InitGrid()
        {
            // Only this column is editable; the other three set AllowEdit to false. Its key,
            // "checked", is also read by list_ClientGuid, CheckOKEnabled and SetGrid.
            TzColumn column = new TzColumn("checked", "");
            column.Width = 50; 
            column.EditControl = new TzGridCheckBox();            
            this.grid_Client.Columns.Add(column);

            column = new TzColumn("name", "Name");
            column.Width = 150;
            column.CaptionID = 259004; 
            column.AllowEdit = false;
            this.grid_Client.Columns.Add(column);

            column = new TzColumn("vatSimplified", "VAT simplified");
            column.Width = 150;
            column.EditControl = new TzGridCheckBox(); 
            column.CaptionID = 3013;
            column.AllowEdit = false;
            this.grid_Client.Columns.Add(column);

            column = new TzColumn("keyCurrency", "Key currency");
            column.Width = 150;            
            column.CaptionID = 3004;
            column.AllowEdit = false;
            this.grid_Client.Columns.Add(column);

            // Subscribed here, not in InitializeComponent, so the handler is attached after the
            // columns exist.
            this.grid_Client.AfterRowEdited += new RowAfterEditedEventHandler(grid_Client_AfterRowEdited);
        }

        /// <summary>
        /// Доступность кнопки ОК
        /// </summary>
        private void CheckOKEnabled()
        {
            bool anyRowChecked = false;
            foreach (TzRow row in grid_Client.Rows)
            {
                if ((bool)row["checked"].Value)
                    anyRowChecked = true;
            }

            // OK needs either file mode with a non-empty path or client mode with at least one
            // checked row; file mode with an empty path, or client mode with no row checked,
            // leaves it disabled.
            btn_OK.Enabled = (rb_File.Checked && tb_FileName.Text.Length > 0) || 
                             (rb_Client.Checked && anyRowChecked);
        }

        #region Generated code

        /// <summary>
        /// Starting state: rb_File is checked, btn_OK is disabled and tb_FileName is read-only, so
        /// a path gets in only through the browse dialog or the FileName setter.
        /// </summary>
        private void InitializeComponent()
        {
            this.rb_File = new PelriDor.TzRadioButton();
            this.rb_Client = new PelriDor.TzRadioButton();
            this.tb_FileName = new PelriDor.TzTextBox();
            this.btn_Cancel = new PelriDor.TzButton();
            this.btn_OK = new PelriDor.TzButton();
            this.btn_FileName = new PelriDor.TzButton();
            this.grid_Client = new PelriDor.TzGrid();
            this.btn_SelectAll = new PelriDor.TzRadioButton();
            this.btn_DeselectAll = new PelriDor.TzRadioButton();
            this.line = new PelriDor.Line();
            this.panelRB = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelOKCancel = new System.Windows.Forms.Panel();
            this.panelOptions = new System.Windows.Forms.Panel();
            this.line1 = new PelriDor.Line();
            this.line2 = new PelriDor.Line();
            this.panelRB.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelOKCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rb_File
            // 
            this.rb_File.AutoSize = true;
            this.rb_File.Checked = true;
            this.rb_File.Location = new System.Drawing.Point(7, 3);
            this.rb_File.Name = "rb_File";
            this.rb_File.Size = new System.Drawing.Size(41, 17);
            this.rb_File.TabIndex = 0;
            this.rb_File.Text = "File";
            this.rb_File.TextID = 0;
            this.rb_File.UseVisualStyleBackColor = true;
            this.rb_File.CheckedChanged += new System.EventHandler(this.rb_File_CheckedChanged);
            // 
            // rb_Client
            // 
            this.rb_Client.AutoSize = true;
            this.rb_Client.Location = new System.Drawing.Point(7, 60);
            this.rb_Client.Name = "rb_Client";
            this.rb_Client.Size = new System.Drawing.Size(51, 17);
            this.rb_Client.TabIndex = 3;
            this.rb_Client.Text = "Client";
            this.rb_Client.TextID = 0;
            this.rb_Client.UseVisualStyleBackColor = true;
            this.rb_Client.CheckedChanged += new System.EventHandler(this.rb_File_CheckedChanged);
            // 
            // tb_FileName
            // 
            this.tb_FileName.AllowPaste = true;
            this.tb_FileName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tb_FileName.BackColor = System.Drawing.SystemColors.Window;
            this.tb_FileName.Location = new System.Drawing.Point(7, 25);
            this.tb_FileName.Name = "tb_FileName";
            this.tb_FileName.ReadOnly = true;
            this.tb_FileName.Size = new System.Drawing.Size(312, 20);
            this.tb_FileName.TabIndex = 1;
            this.tb_FileName.TabStop = false;
            this.tb_FileName.TextChanged += new System.EventHandler(this.tb_FileName_TextChanged);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(268, 5);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(88, 23);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Enabled = false;
            this.btn_OK.Location = new System.Drawing.Point(174, 5);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(88, 23);
            this.btn_OK.TabIndex = 9;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = true;
            // 
            // btn_FileName
            // 
            this.btn_FileName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_FileName.BackColor = System.Drawing.SystemColors.Control;
            this.btn_FileName.Location = new System.Drawing.Point(325, 25);
            this.btn_FileName.Name = "btn_FileName";
            this.btn_FileName.Size = new System.Drawing.Size(29, 20);
            this.btn_FileName.TabIndex = 2;
            this.btn_FileName.Text = "...";
            this.btn_FileName.TextID = 0;
            this.btn_FileName.TooltipText = "";
            this.btn_FileName.UseVisualStyleBackColor = true;
            this.btn_FileName.Click += new System.EventHandler(this.btn_FileName_Click);
            // 
            // grid_Client
            // 
            this.grid_Client.ActivateFirstCellOnEnter = true;
            this.grid_Client.AllowDelete = false;
            this.grid_Client.AllowDrop = true;
            this.grid_Client.AllowFiltering = true;
            this.grid_Client.AllowMultiSelect = false;
            this.grid_Client.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.grid_Client.BackColor = System.Drawing.Color.White;
            this.grid_Client.BorderStyle = BorderStyle.FixedSingle;
            this.grid_Client.CanAddNewRow = false;
            this.grid_Client.CanSearch = true;
            this.grid_Client.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Client.ConfigActive = true;
            this.grid_Client.ConfirmDelete = false;
            this.grid_Client.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Client.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Client.DoNotShowCaptionCreateNewRow = false;
            this.grid_Client.FirstVisibleRowNumber = 0;
            this.grid_Client.LineColor = System.Drawing.Color.LightGray;
            this.grid_Client.Location = new System.Drawing.Point(7, 83);
            this.grid_Client.Name = "grid_Client";
            this.grid_Client.ReadOnly = false;
            this.grid_Client.RowsCount = 0;
            this.grid_Client.RowsCountToSendRequest = 5;
            this.grid_Client.ShowExportExcel = true;
            this.grid_Client.Size = new System.Drawing.Size(347, 102);
            this.grid_Client.Sortable = true;
            this.grid_Client.TabIndex = 4;
            this.grid_Client.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Client.VirtualSorting = false;
            // 
            // btn_SelectAll
            // 
            this.btn_SelectAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_SelectAll.Location = new System.Drawing.Point(137, 3);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Size = new System.Drawing.Size(100, 23);
            this.btn_SelectAll.TabIndex = 6;
            this.btn_SelectAll.Text = "Select";
            this.btn_SelectAll.TextID = 0;
            this.btn_SelectAll.UseVisualStyleBackColor = true;
            this.btn_SelectAll.CheckedChanged += new System.EventHandler(this.btn_Select_CheckedChanged);
            // 
            // btn_DeselectAll
            // 
            this.btn_DeselectAll.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_DeselectAll.Location = new System.Drawing.Point(243, 3);
            this.btn_DeselectAll.Name = "btn_DeselectAll";
            this.btn_DeselectAll.Size = new System.Drawing.Size(100, 23);
            this.btn_DeselectAll.TabIndex = 7;
            this.btn_DeselectAll.Text = "Deselect";
            this.btn_DeselectAll.TextID = 0;
            this.btn_DeselectAll.UseVisualStyleBackColor = true;
            this.btn_DeselectAll.CheckedChanged += new System.EventHandler(this.btn_Select_CheckedChanged);
            // 
            // line
            // 
            this.line.Caption = "";
            this.line.Dock = DockStyle.Bottom;
            this.line.LineColor = System.Drawing.Color.Black;
            this.line.LineOrientation = LineOrientation.Horizontal;
            this.line.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line.LineWidth = 1;
            this.line.Location = new System.Drawing.Point(0, 270);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(361, 10);
            this.line.TabIndex = 8;
            this.line.TextID = 0;
            // 
            // panelRB
            // 
            this.panelRB.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.panelRB.Controls.Add(this.btn_SelectAll);
            this.panelRB.Controls.Add(this.btn_DeselectAll);
            this.panelRB.Location = new System.Drawing.Point(7, 189);
            this.panelRB.Name = "panelRB";
            this.panelRB.Size = new System.Drawing.Size(346, 32);
            this.panelRB.TabIndex = 15;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.rb_File);
            this.panelMain.Controls.Add(this.grid_Client);
            this.panelMain.Controls.Add(this.rb_Client);
            this.panelMain.Controls.Add(this.panelRB);
            this.panelMain.Controls.Add(this.tb_FileName);
            this.panelMain.Controls.Add(this.btn_FileName);
            this.panelMain.Controls.Add(this.line1);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(361, 229);
            this.panelMain.TabIndex = 16;
            // 
            // panelOKCancel
            // 
            this.panelOKCancel.Controls.Add(this.btn_OK);
            this.panelOKCancel.Controls.Add(this.btn_Cancel);
            this.panelOKCancel.Dock = DockStyle.Bottom;
            this.panelOKCancel.Location = new System.Drawing.Point(0, 280);
            this.panelOKCancel.Name = "panelOKCancel";
            this.panelOKCancel.Size = new System.Drawing.Size(361, 36);
            this.panelOKCancel.TabIndex = 17;
            // 
            // panelOptions
            // 
            this.panelOptions.Dock = DockStyle.Bottom;
            this.panelOptions.Location = new System.Drawing.Point(0, 229);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(361, 41);
            this.panelOptions.TabIndex = 18;
            // 
            // line1
            // 
            this.line1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.line1.Caption = "";
            this.line1.LineColor = System.Drawing.Color.Black;
            this.line1.LineOrientation = LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(0, 45);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(361, 10);
            this.line1.TabIndex = 16;
            this.line1.TextID = 0;
            // 
            // line2
            // 
            this.line2.Caption = "";
            this.line2.Dock = DockStyle.Bottom;
            this.line2.LineColor = System.Drawing.Color.Black;
            this.line2.LineOrientation = LineOrientation.Horizontal;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(0, 219);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(361, 10);
            this.line2.TabIndex = 19;
            this.line2.TextID = 0;
            // 
            // TzFormDataViewExport
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(361, 316);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelOptions);            
            this.Controls.Add(this.line);
            this.Controls.Add(this.panelOKCancel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(377, 350);
            this.Name = "TzFormDataViewExport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export to";
            this.panelRB.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelOKCancel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Запрет экспорта файл - только в клиенты
        /// </summary>
        public void SetExportToOtherClientsOnly()
        {
            this.rb_Client.Enabled = true;

            this.rb_File.Visible = this.line1.Visible = this.rb_Client.Visible = this.btn_FileName.Visible = this.tb_FileName.Visible = false;
            // Moves the grid up to where rb_File sat and adds the freed space to its height; with
            // the designer layout the grid top is 83 and rb_File's top is 3, so the grid moves up
            // 80 and grows 80.
            int top = this.grid_Client.Top - this.rb_File.Top;
            this.grid_Client.Top -= top;
            this.grid_Client.Height += top;
        }

        #region Event handlers

        /// <summary>
        /// Any edit in the grid switches to client mode; setting rb_Client fires
        /// rb_File_CheckedChanged, which already recomputes the OK state.
        /// </summary>
        private void grid_Client_AfterRowEdited(TzRow row, string columnName)
        {
            // при изменении чекбокса включаем режим выбора грида            
            if (!rb_Client.Checked)
            {
                rb_Client.Checked = true;
            }

            if (columnName == "checked")
            {
                CheckOKEnabled();
            }
        }
        
        /// <summary>
        /// Shared by both mode radio buttons; each switch raises CheckedChanged on the one being
        /// cleared and the one being set, and the early return keeps only the second call.
        /// </summary>
        private void rb_File_CheckedChanged(object sender, EventArgs e)
        {
            if (!((TzRadioButton)sender).Checked)
                return;

            if (rb_File.Checked)
            {
                // Leaving client mode clears the Select radio and unchecks every row, so a later
                // return to client mode starts with nothing selected.
                this.btn_SelectAll.Checked = false;
                SetGrid(false);
            }

            CheckOKEnabled();
        }

        private void tb_FileName_TextChanged(object sender, EventArgs e)
        {
            CheckOKEnabled();
        }

        private void btn_FileName_Click(object sender, EventArgs e)
        {
            // Browsing for a file implies file mode, so the mode is switched before the dialog
            // opens.
            if (!rb_File.Checked)
            {
                rb_File.Checked = true;
            }
            
            using (SaveFileDialog dlg = new SaveFileDialog())
            {                
                string s = tb_FileName.Text.Trim();
                // An existing path pre-fills the dialog's folder and name; a blank box leaves the
                // dialog's own defaults.
                if (!string.IsNullOrEmpty(s))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(s);
                    dlg.FileName = Path.GetFileName(s);
                }
              
                dlg.Title = TzLocalization.CreateText(150276, "Choose File");
                dlg.DefaultExt = "xml";
                dlg.Filter = TzLocalization.CreateText(150285, "xml files (*.xml)") + "|*.xml|" + TzLocalization.CreateText(150286, "All files (*.*)") + "|*.*";

                if (dlg.ShowDialog(TzClient.MainForm) == DialogResult.OK)
                {
                    // Setting Text raises TextChanged, which re-evaluates the OK button.
                    tb_FileName.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Shared by the Select and Deselect radio buttons in panelRB. Select switches to client
        /// mode and checks every row; Deselect switches to file mode, which unchecks the rows
        /// through rb_File_CheckedChanged before SetGrid(false) does it again.
        /// </summary>
        private void btn_Select_CheckedChanged(Object sender, EventArgs e)
        {
            TzRadioButton rb = (TzRadioButton)sender;
            if (!rb.Checked)
                return;

            bool checkAll = (rb == btn_SelectAll);

            if (checkAll)
            {
                rb_Client.Checked = true;
            }
            else
            {
                this.rb_File.Checked = true;
            }
            
            SetGrid(checkAll);
            CheckOKEnabled();
        }
        #endregion
    }

    public static class DefaultDataViewExportOptions
    {
        /// <summary>
        /// One shared instance, returned by TzFormDataViewExport.Options whenever no options
        /// control was created.
        /// </summary>
        public static DataViewExportOptions Instance = new DataViewExportOptions();
    }

    public class DataViewExportOptions : IDataViewExportOptions
    {
        public bool checkCompatibility
        {
            get { return true; }
        }

        public System.DateTime date_vatFrom
        {
            // Evaluated on every read, so each access returns the current time rather than a fixed
            // value.
            get { return DateTime.Now; }
        }

        public IxtaVik.TzFilter ignoreFilter
        {
            get { return TzFilter.EmptyFilter; }
        }

        public IxtaVik.TzDocHandlingKind docHandlingKind
        {
            get { return TzDocHandlingKind.TakeToDeal; }
        }
    }
}
