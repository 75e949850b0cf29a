/*
 * Lets the user map each column of an imported sheet to an import column type, and edits the
 * import object's name-to-type dictionary in place. The constructor that takes the import object
 * fills the grid with one row per sheet column and sets a label naming the sheet and its target
 * budget or cost center. Activating an "importAs" cell refills its combo box with the possible
 * types, minus those already assigned to other sheet columns. Each edit adds, replaces or removes
 * one dictionary entry, and OK stays enabled only while import.IsCorrect holds.
 */
using System.Data.Common;
using System.Windows.Forms;
using System;
using System.Data;
using System.Collections.Generic;
using PelriDor;

namespace PelvaTor
{
    public class TzFormBudgetImportColumnsCorrespondance : TzForm
    {
        private Panel3D pnl_Bottom;
        private TzButton btn_OK;
        private TzLabel lbl_ColumnsCorrespondance_State;
        private TzGrid grid_ColumnsCorrespondance;
        private TzButton btn_Cancel;

        /// <summary>
        /// Shared state for every handler: edits go straight into its dictionary as they are made,
        /// not when OK is pressed.
        /// </summary>
        TzImportClass import;

        /// <summary>
        /// Chains to this() first so the two grid columns exist before rows are filled; import must
        /// be non-null.
        /// </summary>
        internal TzFormBudgetImportColumnsCorrespondance(TzImportClass import)
            : this()
        {
            this.import = import;
            FillImportToSetColumnsCorrespondance();
        }

        /// <summary>
        /// The "importAs" combo box starts empty; its items are supplied on demand in
        /// CellActivated.
        /// </summary>
        public TzFormBudgetImportColumnsCorrespondance()
        {
            InitializeComponent();

            TzColumn col = new TzColumn("sheetColumn", "Sheet column");
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.Sheet_Column;
            col.Width = 100;
            col.AllowEdit = false;
            this.grid_ColumnsCorrespondance.Columns.Add(col, -1);
            col = new TzColumn("importAs", "Import as");
            col.CaptionID = (int)IxtaVik.TzLanguageIDs.ImportAs;
            col.Width = 150;
            col.EditControl = new TzGridComboBox();
            this.grid_ColumnsCorrespondance.Columns.Add(col, -1);
        }

        protected override void Localization()
        {
            base.Localization();

            this.TextID = (int)IxtaVik.TzLanguageIDs.SetColumns;
            this.btn_OK.TextID = (int)IxtaVik.TzLanguageIDs.Ok;
            this.btn_Cancel.TextID = (int)IxtaVik.TzLanguageIDs.Cancel;
        }

        void FillImportToSetColumnsCorrespondance()
        {
            // Budget imports name the budget info, and all others name the cost center's trimmed
            // code.
            lbl_ColumnsCorrespondance_State.Text = import.isBudget ?
                IxtaVik.TzLocalization.CreateText((int)IxtaVik.TzLanguageIDs.BudgetImportInfo, "Sheet {0} importing to budget {1}", import.dt.TableName, import.budgetInfo.ToString()) :
                IxtaVik.TzLocalization.CreateText((int)IxtaVik.TzLanguageIDs.CostCenterImportInfo, "Sheet {0} importing to costCenter {1}", import.dt.TableName, import.costCenter[IxtaVik.TzCostCenterFilter.Code].StringTrimValue);

            grid_ColumnsCorrespondance.BeginUpdate();
            grid_ColumnsCorrespondance.Rows.Clear();
            foreach (DataColumn dc in import.dt.Columns)
            {
                TzRow row = grid_ColumnsCorrespondance.NewRow();
                row["sheetColumn"].Value = dc.ColumnName;
                // A sheet column with no entry in the dictionary gets a null cell, so the combo
                // shows nothing selected.
                row["importAs"].Value = import.ht_columnName_columnValue.ContainsKey(dc.ColumnName) ? import.ht_columnName_columnValue[dc.ColumnName] : null;
                grid_ColumnsCorrespondance.Rows.Add(row);
            }
            grid_ColumnsCorrespondance.EndUpdate();

            // Reflects any mappings that were already in the dictionary before the dialog opened.
            CheckOkEnabled();
        }

        void CheckOkEnabled()
        {
            btn_OK.Enabled = import.IsCorrect;
        }

        private void grid_ColumnsCorrespondance_CellActivated(TzCell cell, TzColumn column)
        {
            if (column.Name == "importAs")
            {
                TzRow selectedRow = grid_ColumnsCorrespondance.SelectedRow;
                if (selectedRow == null)
                    return;
                string sheetColumn = selectedRow["sheetColumn"].StringTrimValue;
                // Works on a copy so the static list is left unchanged. Example: possible types A,
                // B, C with sheet column X already mapped to B; activating row Y offers A and C,
                // while activating row X still offers A, B and C because a row's own mapping is
                // kept.
                List<TzColumnTypeValue> possibleColumnTypes = new List<TzColumnTypeValue>();
                possibleColumnTypes.AddRange(TzImportClass.list_possibleColumnTypes);
                foreach (var columnName in import.ht_columnName_columnValue.Keys)
                {
                    if (sheetColumn != columnName)
                    {
                        possibleColumnTypes.Remove(import.ht_columnName_columnValue[columnName]);
                    }
                }
                TzGridComboBox gcb = (TzGridComboBox)column.EditControl;

                // Compares the new list with the combo's current items, in order, and rebuilds the
                // items only when they differ.
                bool equal = false;
                if (possibleColumnTypes.Count == gcb.Items.Count)
                {
                    equal = true;
                    for (int i = 0; i < possibleColumnTypes.Count; i++)
                    {
                        if (!possibleColumnTypes[i].Equals(gcb.Items[i]))
                        {
                            equal = false;
                            break;
                        }
                    }
                }
                if (!equal)
                {
                    gcb.Items.Clear();
                    if (possibleColumnTypes.Count > 0)
                    {
                        gcb.Items.AddRange(possibleColumnTypes.ToArray());
                    }
                }
            }
        }

        private void grid_ColumnsCorrespondance_AfterRowEdited(TzRow row, string columnName)
        {
            if (columnName == "importAs")
            {
                // A value whose ColumnType is Unknown means "no mapping" for this sheet column.
                TzColumnTypeValue columnTypeValue = (TzColumnTypeValue)row[columnName].Value;
                string sheetColumn = row["sheetColumn"].StringTrimValue;


                // Unknown removes an existing mapping and is ignored when there is none. Any other
                // type overwrites or adds the entry, so each sheet column holds at most one
                // mapping.
                if (import.ht_columnName_columnValue.ContainsKey(sheetColumn) && columnTypeValue.ColumnType == ColumnType.Unknown)
                {
                    import.ht_columnName_columnValue.Remove(sheetColumn);
                }
                else if (columnTypeValue.ColumnType != ColumnType.Unknown)
                {
                    if (import.ht_columnName_columnValue.ContainsKey(sheetColumn))
                    {
                        import.ht_columnName_columnValue[sheetColumn] = columnTypeValue;
                    }
                    else
                    {
                        import.ht_columnName_columnValue.Add(sheetColumn, columnTypeValue);
                    }
                }

                CheckOkEnabled();
            }
        }

        #region InitializeComponent
        /// <summary>
        /// Docked layout: the grid is added to Controls first, so it is docked last and fills the
        /// space left between the top label and the bottom panel. OK and Cancel carry DialogResult
        /// values, and AcceptButton and CancelButton map Enter and Escape to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_ColumnsCorrespondance_State = new TzLabel();
            this.grid_ColumnsCorrespondance = new TzGrid();
            this.pnl_Bottom = new Panel3D();
            this.btn_OK = new TzButton();
            this.btn_Cancel = new TzButton();

            ((System.ComponentModel.ISupportInitialize)(this.grid_ColumnsCorrespondance)).BeginInit();
            this.pnl_Bottom.SuspendLayout();
            this.SuspendLayout();

            // 
            // lbl_ColumnsCorrespondance_State
            // 
            this.lbl_ColumnsCorrespondance_State.AutoEllipsis = true;
            this.lbl_ColumnsCorrespondance_State.AutoSize = true;
            this.lbl_ColumnsCorrespondance_State.Dock = DockStyle.Top;
            this.lbl_ColumnsCorrespondance_State.Location = new System.Drawing.Point(3, 6);
            this.lbl_ColumnsCorrespondance_State.Name = "lbl_ColumnsCorrespondance_State";
            this.lbl_ColumnsCorrespondance_State.Padding = new Padding(3);
            this.lbl_ColumnsCorrespondance_State.Size = new System.Drawing.Size(244, 19);
            this.lbl_ColumnsCorrespondance_State.TabIndex = 17;
            this.lbl_ColumnsCorrespondance_State.Text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
            this.lbl_ColumnsCorrespondance_State.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ColumnsCorrespondance_State.TextID = 0;
            this.lbl_ColumnsCorrespondance_State.TooltipText = "";
            // 
            // grid_ColumnsCorrespondance
            // 
            this.grid_ColumnsCorrespondance.ActivateFirstCellOnEnter = true;
            this.grid_ColumnsCorrespondance.AllowDelete = false;
            this.grid_ColumnsCorrespondance.AllowDrop = true;
            this.grid_ColumnsCorrespondance.AllowFiltering = true;
            this.grid_ColumnsCorrespondance.AllowMultiSelect = true;
            this.grid_ColumnsCorrespondance.BackColor = System.Drawing.Color.White;
            this.grid_ColumnsCorrespondance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.grid_ColumnsCorrespondance.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid_ColumnsCorrespondance.CanAddNewRow = false;
            this.grid_ColumnsCorrespondance.CanSearch = false;
            this.grid_ColumnsCorrespondance.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_ColumnsCorrespondance.ConfigActive = true;
            this.grid_ColumnsCorrespondance.ConfirmDelete = true;
            this.grid_ColumnsCorrespondance.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_ColumnsCorrespondance.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_ColumnsCorrespondance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid_ColumnsCorrespondance.DoNotShowCaptionCreateNewRow = false;
            this.grid_ColumnsCorrespondance.FirstVisibleRowNumber = 0;
            this.grid_ColumnsCorrespondance.LineColor = System.Drawing.Color.LightGray;
            this.grid_ColumnsCorrespondance.Location = new System.Drawing.Point(3, 25);
            this.grid_ColumnsCorrespondance.Name = "grid_ColumnsCorrespondance";
            this.grid_ColumnsCorrespondance.ReadOnly = false;
            this.grid_ColumnsCorrespondance.RowsCount = 0;
            this.grid_ColumnsCorrespondance.RowsCountToSendRequest = 5;
            this.grid_ColumnsCorrespondance.ShowExportExcel = true;
            this.grid_ColumnsCorrespondance.Size = new System.Drawing.Size(472, 407);
            this.grid_ColumnsCorrespondance.Sortable = true;
            this.grid_ColumnsCorrespondance.TabIndex = 16;
            this.grid_ColumnsCorrespondance.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_ColumnsCorrespondance.VirtualSorting = false;
            this.grid_ColumnsCorrespondance.AfterRowEdited += new RowAfterEditedEventHandler(this.grid_ColumnsCorrespondance_AfterRowEdited);
            this.grid_ColumnsCorrespondance.CellActivated += new CellColumnEventHandler(this.grid_ColumnsCorrespondance_CellActivated);
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Controls.Add(this.btn_Cancel);
            this.pnl_Bottom.Dock = DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(3, 432);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(472, 34);
            this.pnl_Bottom.TabIndex = 1;
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(304, 6);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "Ok";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(385, 6);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormBudgetImportColumnsCorrespondance
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(478, 469);
            this.Controls.Add(this.grid_ColumnsCorrespondance);
            this.Controls.Add(this.lbl_ColumnsCorrespondance_State);
            this.Controls.Add(this.pnl_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TzFormBudgetImportColumnsCorrespondance";
            this.Padding = new Padding(3, 6, 3, 3);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Set columns correspondance";
            ((System.ComponentModel.ISupportInitialize)(this.grid_ColumnsCorrespondance)).EndInit();
            this.pnl_Bottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
