/*
 * A button-edit control for number ranges whose edit text holds a number. When focus leaves with
 * text that is not an integer, the control falls back to the first item and writes its current
 * number into the text. OnSelectedItemChanged records the selected row's ID in LastNumRangeID. The
 * picker dialog is a TzNumRangeButtonEditForm. Both import overloads build items from TzDataRow
 * through NewItem, and FillRow adds the current number, code and name cells.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Represents the new <see cref="TzNumRangeButtonEdit"/> class.
	/// </summary>
    public class TzNumRangeButtonEdit : TzButtonEdit
    {
        #region Members
        /// <summary>
        /// Holds -1 until an item is selected, then the ID of the latest selected row. Clearing the
        /// selection leaves the last ID in place.
        /// </summary>
        private int lastNumRangeID = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the ID of the last selected number range.
        /// </summary>
        public int LastNumRangeID
        {
            get { return lastNumRangeID; }
        }
        #endregion

        #region Constructor
        /// <summary>
		/// Initializes a new instance of <see cref="TzNumRangeButtonEdit"/> class.
		/// </summary>
        public TzNumRangeButtonEdit() 
            : base()
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// int.Parse only checks the text. Empty text, text like "12a" or a value above int range
        /// like "3000000000" throws and triggers the fallback. A valid integer leaves the text as
        /// typed.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            try
            {
                int i = int.Parse(this.EditText);
            }
            catch (Exception)
            {
                // With no items the invalid text stays; otherwise the first item is selected and
                // its trimmed current number becomes the text.
                if (Items.Count > 0)
                {
                    this.SelectedItem = (TzRow)Items[0];
                    TzDataRow dRow = (TzDataRow)SelectedItem.Tag;
                    this.EditText = dRow[TzNumRangeFilter.CURRENTNUMBER].StringTrimValue;
                }
            }

            // Called after the check in every case, so base focus handling sees the corrected
            // text.
            base.OnLostFocus(e);
        }

        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            // Button width and percent are set here because this class's InitializeComponent sets
            // only name and size.
            this.isUsualForm = false;
            this.AutoComplete = false;
            ButtonTextID = 101002;
            ButtonWidth = 100;
            ButtonWidthPercent = 45;
            CaptionID = 101003;

            BeginUpdate();
            Grid.Name = "NumRangeButtonEditGrid";
            
            Columns.Clear();

            // Columns are named through properties; FillRow fills cells by these names, so a
            // rename must change both.
            TzColumn col = new TzColumn();
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.Caption = "Current #";
            col.Name = "currNum";
            col.CaptionID = 101004;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 70;
            
            Columns.Add(col, -1);
            
            col = new TzColumn();
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.Caption = "Code";
            col.Name = "code";
            col.CaptionID = 101104;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 80;

            Columns.Add(col, -1);
            // Only the code column is registered for search.
            AddSearchColumn(col);

            col = new TzColumn();
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.Caption = "Name";
            col.Name = "name";
            col.CaptionID = 101005;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 120;
            
            Columns.Add(col, -1);

            EndUpdate();

            // Index 0 is the currNum column.
            DefaultColumnIndex = 0;
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }

        /// <summary>
        /// Passes this control as parent, so the dialog can preselect the row matching
        /// SelectedItem.
        /// </summary>
        protected override TzButtonEditForm CreateForm()
        {
            return new TzNumRangeButtonEditForm(this);
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            if (this.SelectedItem != null)
            {
                TzDataRow row = SelectedItem.Tag as TzDataRow;
                // Only updated when an item is selected; a null selection keeps the previous ID.
                this.lastNumRangeID = row.ID;
            }
        }

        /// <summary>
        /// A null table just empties the list; otherwise each DataRow is wrapped in a TzDataRow and
        /// turned into an item.
        /// </summary>
        public override void ImportFromTable(DataTable dt)
        {
            this.BeginUpdate();
            // Uses Items.Clear, unlike the other controls here, which call Clear().
            Items.Clear();
            if (dt != null)
            {
                System.Collections.Generic.List<TzRow> row = new System.Collections.Generic.List<TzRow>();
                foreach (DataRow dr in dt.Rows)
                {
                    TzDataRow dRow = new TzDataRow(dr);
                    TzRow itemRow = NewItem(dRow);
                    row.Add(itemRow);
                }
                Items.AddRange(row);
            }
            this.EndUpdate();
        }

        /// <summary>
        /// Same as the DataTable overload, but the rows are already TzDataRow.
        /// </summary>
        public override void ImportFromTable(TzDataTable dt)
        {
            this.BeginUpdate();
            Items.Clear();
            if (dt != null)
            {
                System.Collections.Generic.List<TzRow> row = new System.Collections.Generic.List<TzRow>();
                foreach (TzDataRow dRow in dt.Rows)
                {
                    TzRow itemRow = NewItem(dRow);
                    row.Add(itemRow);
                }
                Items.AddRange(row);
            }
            this.EndUpdate();
        }

        /// <summary>
        /// Base FillRow runs first, then the three number-range cells are set from untrimmed string
        /// values.
        /// </summary>
        protected override void FillRow(TzRow row, TzDataRow dataRow)
        {
            base.FillRow(row,  dataRow);
            
            row["currNum"].Value = dataRow[TzNumRangeFilter.CURRENTNUMBER].StringValue;
            row["code"].Value = dataRow[TzNumRangeFilter.CODE].StringValue;
            row["name"].Value = dataRow[TzNumRangeFilter.NAME].StringValue;
        }
        #endregion 
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // TzNumRangeButtonEdit
            // 
            this.Name = "TzNumRangeButtonEdit";
            this.Size = new System.Drawing.Size(224, 20);

        }
        #endregion
    }
}
