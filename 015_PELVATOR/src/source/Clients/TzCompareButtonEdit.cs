/*
 * A button-edit control that lists compare entries in a code/name grid. InitControl replaces the
 * base columns with two searchable columns. ImportFromTable rebuilds the item list from a
 * DataTable, turning each row into a TzCOACompareInfo. The row shows that info's trimmed code and
 * name, and the info is kept in the row's Tag.
 */
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Represents the new <see cref="TzCompareButtonEdit"/> class.
	/// </summary>
    public class TzCompareButtonEdit : TzButtonEdit
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="TzCompareButtonEdit"/> class.
        /// </summary>
        public TzCompareButtonEdit() 
            : base()
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Replaces all items instead of appending; an empty table leaves the list empty. Rows are
        /// collected first and added in one AddRange inside BeginUpdate/EndUpdate.
        /// </summary>
        public override void ImportFromTable(DataTable dt)
        {
            BeginUpdate();
            Clear();

            ArrayList al = new ArrayList();

            foreach(DataRow row in dt.Rows)
            {
                TzCOACompareInfo info = new TzCOACompareInfo();
                // The table is passed along with the row, so the info can read the row by the
                // table's columns.
                info.Import(dt, row);

                TzRow item = NewItem();
                item["code"].Value = info["code"].StringTrimValue;
                item["name"].Value = info["name"].StringTrimValue;
                // Keeps the whole info object so callers can reach more than the two displayed
                // fields.
                item.Tag = info;

                al.Add(item);
            }

            Items.AddRange(al);
            EndUpdate();
        }

        protected override void InitControl()
        {
            base.InitControl();

            // Runs after base.InitControl, so the button text, widths and size here win over base
            // defaults.
            InitializeComponent();

            BeginUpdate();
            Grid.Name = "CompareButtonEditGrid";

            // Drops any columns the base set up before defining this control's two.
            Columns.Clear();
            TzColumn col = new TzColumn("code", "Code");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 80;
            col.CaptionID = 13702;

            Columns.Add(col, -1);
            // Both code and name are registered for searching.
            AddSearchColumn(col);
            
            col = new TzColumn("name", "Name");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            col.CaptionID = 13703;

            Columns.Add(col, -1);
            AddSearchColumn(col);

            EndUpdate();

            // Set after EndUpdate; index 0 is the code column.
            DefaultColumnIndex = 0;
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }
        #endregion 
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonText = "Compare";
            this.ButtonWidth = 70;
            this.ButtonWidthPercent = 40;
            this.DefaultColumnIndex = 0;
            this.Name = "TzCompareButtonEdit";
            this.Size = new System.Drawing.Size(176, 20);
        }
        #endregion
    }
}
