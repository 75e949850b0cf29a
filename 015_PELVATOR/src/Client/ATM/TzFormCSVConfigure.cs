//---------------------------------------------------------------------------
// TzFormCSVConfigure.cs
//---------------------------------------------------------------------------
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using IxtaVik;
using PelriDor;

namespace ATM {

	/***********************************************************************
	* Формы данных
	***********************************************************************/
	public class TzFormCSVConfigure : TzForm {
		/// <summary>
		/// Lets the user map the columns of a headerless CSV file onto the fields of a table.
		/// FillGrid reads the file into read-only grid rows and adds one column per CSV field, each
		/// edited through a combo box listing the table's sorted fields; the grid's new row serves
		/// as the mapping row. Each edit of that row makes the choices exclusive across columns and
		/// enables Apply once every column has a field, after which GetFields reads the chosen
		/// names in column order.
		/// </summary>
		private TzGrid gridCSV;
        private TzButton btn_Apply;
        private TzButton btn_Cancel;
        private IContainer components;

		private TAFParser parser;
		private TAFTableInfo tableInfo;
        private CSVFileInfo csvFileInfo;
        private TzTextBox tb_Info;
        private TzCheckBox chb_ShowAll;

        /// <summary>
        /// Table fields sorted once in InitForm; every combo list is built from this list, so all
        /// columns offer the fields in the same order.
        /// </summary>
        private List<TAFFieldInfo> items;


        public TzFormCSVConfigure(TAFParser parser, TAFTableInfo tableInfo, CSVFileInfo csvFileInfo) : base(false, true) {
            this.parser = parser;
            this.tableInfo = tableInfo;
            this.csvFileInfo = csvFileInfo;
            this.InitForm();
        }


		/* Методы TzForm **********************************************************************/
		protected override void InitForm()
		{
			base.InitForm();
			InitializeComponent();

            // локализация
            btn_Apply.TextID = 520006;
            btn_Cancel.TextID = 520001;

            tb_Info.Text = TzLocalization.CreateText(157001, "The column header is missing in CSV file.{x}Please select names from the list foreach column to map CSV data.");
            chb_ShowAll.TextID = 157002;


            this.items = new List<TAFFieldInfo>();

            foreach(TAFFieldInfo fieldInfo in tableInfo.fields) {
                this.items.Add(fieldInfo);
            }

            this.items.Sort();

            // Grid options
            this.gridCSV.CanSearch = false;
            // These override the designer settings: searching is turned off and the new row is
            // shown, because that row is where the mappings are picked.
            this.gridCSV.CanAddNewRow = true;

            this.gridCSV.BeforeRowCreated += new RowBeforeEventHandler(gridCSV_BeforeRowCreated);
            this.gridCSV.AfterRowEdited += new RowAfterEditedEventHandler(gridCSV_AfterRowEdited);

            this.UpdateCaption();

            this.FillGrid();
        }


        /// <summary>
        /// Reloads the rows from the CSV file. Columns are added when a line has more fields than
        /// the grid has columns and are never removed, so a line with fewer fields fills only its
        /// leading cells.
        /// </summary>
        private void FillGrid()
        {
            this.gridCSV.BeginUpdate();
            this.gridCSV.ClearRows();

            TextReader sr = null;
            int rowNumber = 0;

            try {
                sr = new StreamReader(this.csvFileInfo.filePath, Encoding.Default);

                while (sr.Peek() > 0) {
                    rowNumber++;

                    string[] row = TAFParser.SplitFields(sr.ReadLine(), this.parser.csvSeparator);

                    int columns = this.gridCSV.Columns.Count;
                    int fields = row.Length;

                    // Grows the grid to the widest line seen so far; with 3 columns and a 5-field
                    // line, column3 and column4 are added, each 60 wide with its own list of an
                    // empty entry followed by all fields.
                    if (columns < fields) {
                        for (int i = columns; i < fields; i++) {
                            var comboBox = new TzGridComboBox();

                            // The empty first entry lets a column be left or set back to unmapped.
                            comboBox.Items.Add(string.Empty);

                            foreach (var item in this.items) { comboBox.Items.Add(item); }

                            var cMapping = new TzColumn(string.Format("column{0}", i), "");
                            cMapping.Width = 60;
                            cMapping.EditControl = comboBox;

                            this.gridCSV.Columns.Add(cMapping);
                        }
                    }


                    var newRow = this.gridCSV.NewRow();
                    newRow.Editable = false;

                    for (int i = 0; i < fields; i++) {
                        string text = row[i].Trim();

                        newRow[i].Value = text;

                        var Col = this.gridCSV.Columns[i];

                        // Widens a column to 8 pixels per character of the trimmed text, so a
                        // 10-character value raises a 60-wide column to 80; columns never shrink
                        // here.
                        if (text.Length * 8 > Col.Width) {
                            Col.Width = text.Length * 8;
                        }
                    }

                    this.gridCSV.Rows.Add(newRow);

                    // Without Show all, loading stops after the line that takes the count past
                    // 100, so at most 101 lines are shown.
                    if (!this.chb_ShowAll.Checked && rowNumber > 100) { break; }

                }
            } finally {
                if (sr != null) { sr.Close(); }

                sr = null;
            }

            this.gridCSV.EndUpdate();
        }

        /// <summary>
        /// Reacts only to edits of the mapping row. It collects the names of all chosen fields,
        /// then rebuilds each other column's list as the empty entry, the fields chosen nowhere,
        /// and that column's own current choice; the edited column's list is left as it is.
        /// </summary>
        private void gridCSV_AfterRowEdited(TzRow row, string columnName)
        {
            if (row != this.gridCSV.RowNew) { return; }

            var selected = new List<string>();

            foreach (TzColumn column in this.gridCSV.Columns) {
                var val = row[column].Value;

                // Fields are compared by their ToString text, so two fields with the same text
                // count as one.
                if (val is TAFFieldInfo) {
                    selected.Add(val.ToString());
                }
            }

            foreach (TzColumn column in this.gridCSV.Columns) {
                if (column.Name == columnName) { continue; }

                var val = row[column].Value;

                TAFFieldInfo taf = null;

                if (val is TAFFieldInfo) {
                    taf = val as TAFFieldInfo;
                }

                var comboBox = column.EditControl as TzGridComboBox;

                comboBox.Items.Clear();
                comboBox.Items.Add(string.Empty);

                foreach (var item in this.items) {
                    if (!selected.Contains(item.ToString()) || item == taf) {
                        comboBox.Items.Add(item);
                    }
                }
            }


            var fieldList = this.GetFields();

            // Apply is enabled only when every column is mapped; with 3 columns and 2 mapped, 2 !=
            // 3 keeps it disabled.
            this.btn_Apply.Enabled = (fieldList.Count == this.gridCSV.Columns.Count);
        }


        /// <summary>
        /// Cancels each row creation the grid raises this event for, so entries made in the mapping
        /// row are not turned into data rows.
        /// </summary>
        private void gridCSV_BeforeRowCreated(GridEventArgs args, TzRow row)
        {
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

            // Rebuilds the caption after a language change, since UpdateCaption uses localized
            // text.
            UpdateCaption();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}


        /* Вспомогательные методы *************/
        public List<String> GetFields()
        {
            // Collects the trimmed names chosen in the mapping row, in column order; unmapped
            // columns are skipped, so the list is shorter than the column count until every column
            // is mapped.
            List<String> result = new List<string>();

            for (int c = 0; c < this.gridCSV.Columns.Count; c++) {
                var column = this.gridCSV.Columns[c];

                if (this.gridCSV.RowNew[column].Value is TAFFieldInfo) {
                    result.Add(this.gridCSV.RowNew[column].StringTrimValue);
                }
            }

            return result;
        }


        #region Windows Form Designer generated code
        private void UpdateCaption()
		{
            if (this.tableInfo != null) {
                this.Text = TzLocalization.CreateText(157000, "CSV Configure Table [{0}]", this.tableInfo.tafTableName);
            } else {
                this.Text = "CSV Configure";
            }
        }


		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TzFormCSVConfigure));
            this.gridCSV = new PelriDor.TzGrid();
            this.btn_Apply = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tb_Info = new PelriDor.TzTextBox();
            this.chb_ShowAll = new PelriDor.TzCheckBox();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.gridCSV.ActivateFirstCellOnEnter = true;
            this.gridCSV.AllowDelete = false;
            this.gridCSV.AllowDrop = true;
            this.gridCSV.AllowFiltering = true;
            this.gridCSV.AllowMultiSelect = false;
            this.gridCSV.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            this.gridCSV.BackColor = Color.White;
            this.gridCSV.BorderStyle = BorderStyle.FixedSingle;
            this.gridCSV.CanAddNewRow = false;
            this.gridCSV.CanSearch = true;
            this.gridCSV.ColumnBackColor = Color.LightGray;
            this.gridCSV.ConfigActive = false;
            this.gridCSV.ConfirmDelete = false;
            this.gridCSV.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.gridCSV.FirstVisibleRowNumber = 0;
            this.gridCSV.LineColor = Color.LightGray;
            this.gridCSV.Location = new Point(12, 79);
            this.gridCSV.Name = "gridCSV";
            this.gridCSV.ReadOnly = false;
            this.gridCSV.RowsCount = 0;
            this.gridCSV.RowsCountToSendRequest = 5;
            this.gridCSV.Size = new Size(568, 314);
            this.gridCSV.Sortable = false;
            this.gridCSV.TabIndex = 1;
            this.gridCSV.UnFocusedSelectedColor = Color.Gray;
            this.gridCSV.VirtualSorting = true;
            // 
            // btn_Apply
            // 
            this.btn_Apply.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Apply.BackColor = SystemColors.Control;
            this.btn_Apply.DialogResult = DialogResult.OK;
            this.btn_Apply.Enabled = false;
            this.btn_Apply.Location = new Point(345, 408);
            this.btn_Apply.Name = "btn_Apply";
            this.btn_Apply.Size = new Size(100, 23);
            this.btn_Apply.TabIndex = 2;
            this.btn_Apply.Text = "Apply";
            this.btn_Apply.TextID = 0;
            this.btn_Apply.TooltipText = "";
            this.btn_Apply.UseVisualStyleBackColor = true;
            this.btn_Apply.Click += new System.EventHandler(this.btn_Apply_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btn_Cancel.BackColor = SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(470, 408);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(100, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // tb_Info
            // 
            this.tb_Info.AllowPaste = true;
            this.tb_Info.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tb_Info.Location = new Point(12, 12);
            this.tb_Info.Multiline = true;
            this.tb_Info.Name = "tb_Info";
            this.tb_Info.ReadOnly = true;
            this.tb_Info.Size = new Size(568, 48);
            this.tb_Info.TabIndex = 4;
            this.tb_Info.TabStop = false;
            this.tb_Info.Text = "The column header is missing in CSV file.\r\nPlease select names from the list for" +
    " each column to map CSV data.";
            // 
            // chb_ShowAll
            // 
            this.chb_ShowAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.chb_ShowAll.AutoSize = true;
            this.chb_ShowAll.Location = new Point(12, 408);
            this.chb_ShowAll.Name = "chb_ShowAll";
            this.chb_ShowAll.Size = new Size(104, 18);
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
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(592, 446);
            this.Controls.Add(this.chb_ShowAll);
            this.Controls.Add(this.tb_Info);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Apply);
            this.Controls.Add(this.gridCSV);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(600, 480);
            this.Name = "TzFormCSVConfigure";
            this.NormalLocation = new Point(15, 15);
            this.NormalSize = new Size(600, 480);
            this.Text = "CSV Configure";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btn_Apply_Click(object sender, EventArgs e)
        {
        }

        private void chb_ShowAll_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads from the start of the file, so toggling switches between the first 101 lines
            // and the whole file.
            this.FillGrid();
        }

    }
}
