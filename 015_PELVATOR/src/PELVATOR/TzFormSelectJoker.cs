/*
 * Shows a dialog listing the joker attributes of a given type in a read-only grid and returns the
 * code the user picks. The constructor stores the type, then InitForm builds the designer
 * controls, adds two unsortable columns and fills one row per attribute between BeginUpdate and
 * EndUpdate. The OK button, or a double-click on a selected row, closes the dialog with
 * DialogResult.OK, after which the caller reads Joker.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Dialog to select a joker from the list of available jokers.
    /// </summary>
    public class TzFormSelectJoker : TzForm
    {
        private Type _jokerType;
        private System.ComponentModel.IContainer components;
        private TzGrid grid_defaultText;
        private TzPanel tzPanel1;
        private TzButton btn_OK;
        private TzButton btn_Cancel;

        public TzFormSelectJoker(Type jokerType)
            : base(false, true)
        {
            // Must be set before InitForm, because InitForm reads it to fetch the attributes.
            _jokerType = jokerType;
            InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            // Called here rather than in the constructor, so the grid exists before columns are
            // added to it.
            InitializeComponent();

            grid_defaultText.BeginUpdate();

            // Column joker
            TzColumn colJoker = grid_defaultText.Columns.Add("joker", "Joker", 50);
            colJoker.CaptionID = 254029;    //G Joker
            colJoker.AllowSort = false;

            // Column description
            TzColumn col = grid_defaultText.Columns.Add("description", "Description", 350);
            col.AllowSort = false;
            col.CaptionID = 254030;         //G Description

            // Add rows into grid
            System.Collections.Generic.List<TzRow> rows = new System.Collections.Generic.List<TzRow>();
            foreach (TzJokerAttribute jokerRec in TzJokerManager.GetJokerAttributes(_jokerType))
            {
                TzRow row = grid_defaultText.NewRow();
                // These keys must match the column names passed to Columns.Add above; Joker reads
                // the "joker" key back.
                row["joker"].Value = jokerRec.Code;
                row["description"].Value = jokerRec.Description;
                rows.Add(row);
            }
            grid_defaultText.Rows.AddRange(rows);

            grid_defaultText.EndUpdate();
        }

        protected override void OnLocalized()
        {
            TextID = 254132;        //G Select joker
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;

            base.OnLocalized();
        }

        public string Joker
        {
            get
            {
                // Only SelectedRow is read, so with several rows selected one code is returned.
                if (grid_defaultText.SelectedRow != null)
                    return grid_defaultText.SelectedRow["joker"].StringTrimValue;
                return null;
            }
        }

        private void grid_defaultText_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no row selected leaves the dialog open.
            if (grid_defaultText.SelectedRow != null)
                this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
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

        private void InitializeComponent()
        {
            this.grid_defaultText = new TzGrid();
            this.tzPanel1 = new TzPanel();
            this.btn_OK = new TzButton();
            this.btn_Cancel = new TzButton();
            this.tzPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid_defaultText
            // 
            this.grid_defaultText.ActivateFirstCellOnEnter = true;
            this.grid_defaultText.AllowDelete = false;
            this.grid_defaultText.AllowDrop = true;
            this.grid_defaultText.AllowFiltering = false;
            this.grid_defaultText.AllowMultiSelect = true;
            this.grid_defaultText.BackColor = System.Drawing.Color.White;
            this.grid_defaultText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_defaultText.CanAddNewRow = false;
            this.grid_defaultText.CanSearch = false;
            this.grid_defaultText.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_defaultText.ConfigActive = true;
            this.grid_defaultText.ConfirmDelete = true;
            this.grid_defaultText.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_defaultText.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_defaultText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_defaultText.DoNotShowCaptionCreateNewRow = false;
            this.grid_defaultText.FirstVisibleRowNumber = 0;
            this.grid_defaultText.LineColor = System.Drawing.Color.LightGray;
            this.grid_defaultText.Location = new System.Drawing.Point(0, 0);
            this.grid_defaultText.Name = "grid_defaultText";
            this.grid_defaultText.ReadOnly = true;
            this.grid_defaultText.RowsCount = 0;
            this.grid_defaultText.RowsCountToSendRequest = 5;
            this.grid_defaultText.ShowExportExcel = true;
            this.grid_defaultText.Size = new System.Drawing.Size(612, 274);
            this.grid_defaultText.Sortable = true;
            this.grid_defaultText.TabIndex = 1;
            this.grid_defaultText.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_defaultText.VirtualSorting = false;
            this.grid_defaultText.DoubleClick += new System.EventHandler(this.grid_defaultText_DoubleClick);
            // 
            // tzPanel1
            // 
            this.tzPanel1.Controls.Add(this.btn_OK);
            this.tzPanel1.Controls.Add(this.btn_Cancel);
            this.tzPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tzPanel1.Location = new System.Drawing.Point(0, 274);
            this.tzPanel1.Name = "tzPanel1";
            this.tzPanel1.Size = new System.Drawing.Size(612, 57);
            this.tzPanel1.TabIndex = 2;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(429, 22);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(522, 22);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormSelectJoker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 331);
            this.Controls.Add(this.grid_defaultText);
            this.Controls.Add(this.tzPanel1);
            this.Name = "TzFormSelectJoker";
            this.Text = "Select Joker";
            this.tzPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
