/*
 * Shows the lines of a CSV file in a grid and lets the user map each CSV column to one of the
 * table's fields when the file has no header row. InitForm copies and sorts the table's fields,
 * hooks the grid events and calls FillGrid, which reads the file, adds a column with a combo box
 * of fields for each CSV position and fills read-only rows. The grid's new row is the mapping row:
 * each edit there narrows the other columns' lists so that a field is picked at most once, and
 * Apply turns on only when every column has a field. GetFields reads the chosen names back in
 * column order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace ATM
{
    public class TzFormCSVConfigure : PelriDor.TzForm
    {
        #region Private Members

        private System.ComponentModel.IContainer components;
        private TzGrid gridCSV;
        private PelriDor.TzButton btn_Apply;
        private PelriDor.TzButton btn_Cancel;
        /// <summary>
        /// Supplies the separator used to split each CSV line.
        /// </summary>
        private TAFParser parser;
        private TAFTableInfo tableInfo;
        private CSVFileInfo csvFileInfo;
        private TzTextBox tb_Info;
        private TzCheckBox chb_ShowAll;
        /// <summary>
        /// The table's fields in sorted order; every column's combo box list is built from it.
        /// </summary>
        private List<TAFFieldInfo> items;

        #endregion

        public TzFormCSVConfigure(TAFParser parser, TAFTableInfo tableInfo, CSVFileInfo csvFileInfo)
            :
            base(false, true)
        {
            // The fields are stored before InitForm runs because InitForm and FillGrid read
            // tableInfo, parser and csvFileInfo.
            this.parser = parser;
            this.tableInfo = tableInfo;
            this.csvFileInfo = csvFileInfo;
            this.InitForm();
        }

        #region TzForm Methods

        protected override void InitForm()
        {
            base.InitForm();

            this.InitializeComponent();

            this.btn_Apply.TextID = 520006;
            this.btn_Cancel.TextID = 520001;
            this.tb_Info.Text = TzLocalization.CreateText(157001, "The column header is missing in CSV file.{x}Please select names from the list foreach column to map CSV data.");
            this.chb_ShowAll.TextID = 157002;


            // The fields are copied into a separate list and sorted with TAFFieldInfo's default
            // comparer, so the combo lists show that order without reordering tableInfo.fields.
            this.items = new List<TAFFieldInfo>();
            foreach (TAFFieldInfo fieldInfo in this.tableInfo.fields)
            {
                this.items.Add(fieldInfo);
            }

            this.items.Sort();

            this.gridCSV.CanSearch = false;
            // Turns on the new row, which serves as the mapping row whose cells hold the chosen
            // fields; the designer sets this to false.
            this.gridCSV.CanAddNewRow = true;
            this.gridCSV.BeforeRowCreated += new RowBeforeEventHandler(gridCSV_BeforeRowCreated);
            this.gridCSV.AfterRowEdited += new RowAfterEditedEventHandler(gridCSV_AfterRowEdited);

            this.UpdateCaption();
            this.FillGrid();
        }

        private void FillGrid()
        {
            this.gridCSV.BeginUpdate();
            this.gridCSV.ClearRows();

            TextReader tr = null;
            int rowCount = 0;
            try {
                tr = new StreamReader(this.csvFileInfo.filePath, Encoding.Default);

                // Reads line by line while Peek reports a further character, and splits each line
                // with the parser's separator.
                while (tr.Peek() > 0) {
                    rowCount++;
                    string[] fields = TAFParser.SplitFields(tr.ReadLine(), this.parser.csvSeparator);

                    int gridColumns = this.gridCSV.Columns.Count;
                    int fieldsLength = fields.Length;
                    if (gridColumns < fieldsLength) {
                        // add columns in grid
                        for (int i = gridColumns; i < fieldsLength; i++) {
                            TzGridComboBox comboBox = new TzGridComboBox();
                            comboBox.Items.Add(string.Empty);
                            foreach (TAFFieldInfo fieldInfo in this.items) {
                                comboBox.Items.Add(fieldInfo);
                            }

                            TzColumn column = new TzColumn("column" + i.ToString(), "");
                            column.Width = 60;
                            column.EditControl = comboBox;

                            this.gridCSV.Columns.Add(column, -1);
                        }
                    }

                    TzRow row = this.gridCSV.NewRow();
                    // Data rows are read-only, so only the new row takes edits.
                    row.Editable = false;
                    for (int i = 0; i < fieldsLength; i++) {
                        string value = fields[i].Trim();
                        row[i].Value = value;

                        TzColumn column = this.gridCSV.Columns[i];
                        // The width grows to 8 pixels per character of the longest value: a
                        // 12-character value gives 96, which is wider than the starting 60.
                        if (value.Length * 8 > column.Width) {
                            column.Width = value.Length * 8;
                        }
                    }

                    this.gridCSV.Rows.Add(row);

                    // for better performance
                    if (!this.chb_ShowAll.Checked && rowCount > 100) {
                        break;
                    }
                }
            } finally {
                // The reader is closed even when reading or splitting throws.
                if (tr != null) {
                    tr.Close();
                    tr = null;
                }
            }
            
            this.gridCSV.EndUpdate();
        }

        private void gridCSV_AfterRowEdited(TzRow row, string columnName)
        {
            // Only edits to the mapping row change the combo lists.
            if (row != this.gridCSV.RowNew) {
                return;
            }

            // Collects the names of the fields already chosen in every column, including the
            // column just edited.
            List<string> fields = new List<string>();
            foreach (TzColumn columnField in this.gridCSV.Columns) {
                object value = row[columnField].Value;
                if (value is TAFFieldInfo) {
                    fields.Add(value.ToString());
                }
            }

            // Rebuilds each other column's list: a field stays if no column picked it or if it is
            // that column's own current choice. For example, with Amount chosen in column 0, the
            // lists of columns 1 and 2 lose Amount, while column 0's list is left as it was.
            // Fields are compared by their ToString text.
            foreach (TzColumn columnField in this.gridCSV.Columns) {
                if (columnField.Name == columnName) {
                    continue;
                }

                object value = row[columnField].Value;
                TAFFieldInfo fie = null;
                if (value is TAFFieldInfo) {
                    fie = value as TAFFieldInfo;
                }

                TzGridComboBox combobox = columnField.EditControl as TzGridComboBox;
                combobox.Items.Clear();
                combobox.Items.Add(string.Empty);
                foreach (TAFFieldInfo fieldInfo in this.items) {
                    if (!fields.Contains(fieldInfo.ToString()) || fieldInfo == fie) {
                        combobox.Items.Add(fieldInfo);
                    }
                }
            }

            List<string> allEditedFields = this.GetFields();
            // Apply turns on only when every column holds a field; with 4 columns and 3 of them
            // mapped, it stays disabled.
            this.btn_Apply.Enabled = (allEditedFields.Count == this.gridCSV.Columns.Count);
        }

        private void gridCSV_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
            // Cancels each row-creation request raised through this event; the new row is used
            // only to pick field names, which GetFields reads back.
            args.Cancel = true;
        }

        protected override void DoneForm()
        {
            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
        }

        protected override void OnLocalized()
        {
            base.OnLocalized();
            // The caption is rebuilt after a language change because it comes from localized text.
            this.UpdateCaption();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns the trimmed text of each mapping-row cell that holds a field, in column order.
        /// Unmapped columns are left out, so a count below the column count means the mapping is
        /// incomplete.
        /// </summary>
        public List<string> GetFields()
        {
            List<string> list = new List<string>();
            for (int i = 0; i < this.gridCSV.Columns.Count; i++)
            {
                TzColumn column = this.gridCSV.Columns[i];
                object value = this.gridCSV.RowNew[column].Value;
                if (value is TAFFieldInfo) {
                    list.Add(this.gridCSV.RowNew[column].StringTrimValue);
                }
            }
            return list;
        }

        private void UpdateCaption()
        {
            // Without table info, the caption falls back to the plain title with no table name.
            if (this.tableInfo != null)
            {
                this.Text = TzLocalization.CreateText(157000, "CSV Configure Table [{0}]", tableInfo.tafTableName);
            }
            else
            {
                this.Text = "CSV Configure";
            }
        }

        #endregion

        #region Designer generated code
        /// <summary>
        /// Apply and Cancel carry the DialogResults OK and Cancel and are the form's accept and
        /// cancel buttons, so either one closes the dialog with that result. Apply starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormCSVConfigure));
            this.gridCSV = new TzGrid();
            this.btn_Apply = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tb_Info = new PelriDor.TzTextBox();
            this.chb_ShowAll = new PelriDor.TzCheckBox();
            this.SuspendLayout();
            // 
            // gridCSV
            // 
            this.gridCSV.ActivateFirstCellOnEnter = true;
            this.gridCSV.AllowDelete = false;
            this.gridCSV.AllowDrop = true;
            this.gridCSV.AllowFiltering = true;
            this.gridCSV.AllowMultiSelect = false;
            this.gridCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridCSV.BackColor = System.Drawing.Color.White;
            this.gridCSV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridCSV.CanAddNewRow = false;
            this.gridCSV.CanSearch = true;
            this.gridCSV.ColumnBackColor = System.Drawing.Color.LightGray;
            this.gridCSV.ConfigActive = false;
            this.gridCSV.ConfirmDelete = false;
            this.gridCSV.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridCSV.FirstVisibleRowNumber = 0;
            this.gridCSV.LineColor = System.Drawing.Color.LightGray;
            this.gridCSV.Location = new System.Drawing.Point(12, 79);
            this.gridCSV.Name = "gridCSV";
            this.gridCSV.ReadOnly = false;
            this.gridCSV.RowsCount = 0;
            this.gridCSV.RowsCountToSendRequest = 5;
            this.gridCSV.Size = new System.Drawing.Size(568, 314);
            this.gridCSV.Sortable = false;
            this.gridCSV.TabIndex = 1;
            this.gridCSV.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.gridCSV.VirtualSorting = true;
            // 
            // btn_Apply
            // 
            this.btn_Apply.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btn_Apply.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Apply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Apply.Enabled = false;
            this.btn_Apply.Location = new System.Drawing.Point(345, 408);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new System.Drawing.Size(100, 23);
            this.btn_Apply.TabIndex = 2;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.TextID = 0;
            this.btn_Apply.TooltipText = "";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(470, 408);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(100, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // tb_Info
            // 
            this.tb_Info.AllowPaste = true;
            this.tb_Info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Info.Location = new System.Drawing.Point(12, 12);
            this.tb_Info.Multiline = true;
            this.tb_Info.Name = "tb_Info";
            this.tb_Info.ReadOnly = true;
            this.tb_Info.Size = new System.Drawing.Size(568, 48);
            this.tb_Info.TabIndex = 4;
            this.tb_Info.TabStop = false;
            this.tb_Info.Text = "The column header is missing in CSV file.\r\nPlease select names from the list for " +
                "each column to map CSV data.";
            // 
            // chb_ShowAll
            // 
            this.chb_ShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_ShowAll.AutoSize = true;
            this.chb_ShowAll.Location = new System.Drawing.Point(12, 408);
            this.chb_ShowAll.Name = "chb_ShowAll";
            this.chb_ShowAll.Size = new System.Drawing.Size(104, 18);
            this.chb_ShowAll.TabIndex = 5;
            this.chb_ShowAll.TabStop = false;
            this.chb_ShowAll.Text = "Show all records";
            this.chb_ShowAll.TextID = 0;
            this.chb_ShowAll.UseVisualStyleBackColor = true;
            this.chb_ShowAll.CheckedChanged += new System.EventHandler(this.chb_ShowAll_CheckedChanged);
            // 
            // TzFormCSVConfigure
            // 
            this.AcceptButton = this.btn_Apply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(592, 446);
            this.Controls.Add(this.chb_ShowAll);
            this.Controls.Add(this.tb_Info);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.gridCSV);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "TzFormCSVConfigure";
            this.NormalLocation = new System.Drawing.Point(15, 15);
            this.NormalSize = new System.Drawing.Size(600, 480);
            this.Text = "CSV Configure";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btn_Apply_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Re-reads the file so that FillGrid's row limit follows the checkbox.
        /// </summary>
        private void chb_ShowAll_CheckedChanged(object sender, EventArgs e)
        {
            this.FillGrid();
        }
    }
}
