/*
 * A button-edit control for linked accounts with a code/name grid. InitControl replaces the base
 * columns with a centered code column and a name column, both searchable. ImportFromTable rebuilds
 * the items from a DataTable, wrapping each row in a TzLinkAccountInfo. The row shows that info's
 * trimmed code and name, and the info is stored in the row's Tag.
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
	/// Represents the new <see cref="TzLinkAccountButtonEdit"/> class.
	/// </summary>
    public class TzLinkAccountButtonEdit : TzButtonEdit
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="TzLinkAccountButtonEdit"/> class.
        /// </summary>
        public TzLinkAccountButtonEdit() 
            : base()
        {
        }
        #endregion

        #region Overrides
        protected override void InitControl()
        {
            base.InitControl();

            // Applied after base.InitControl, so these button, caption and size values override
            // base defaults.
            InitializeComponent();

            BeginUpdate();
            Grid.Name = "LinkAccountButtonEditGrid";

            // Removes base columns so only code and name remain.
            Columns.Clear();
            TzColumn col = new TzColumn("code", "Code");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 13502;

            Columns.Add(col, -1);
            // Code and name are both search columns.
            AddSearchColumn(col);
            
            col = new TzColumn("name", "Name");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            col.CaptionID = 13503;

            Columns.Add(col, -1);
            AddSearchColumn(col);

            EndUpdate();

            // Index 0 is the code column.
            DefaultColumnIndex = 0;
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }

        /// <summary>
        /// Replaces, not appends: Clear runs first, so an empty table leaves no items. Items are
        /// gathered and added with one AddRange between BeginUpdate and EndUpdate.
        /// </summary>
        public override void ImportFromTable(DataTable dt)
        {
            BeginUpdate();
            Clear();

            ArrayList al = new ArrayList();

            foreach(DataRow row in dt.Rows)
            {
                TzLinkAccountInfo info = new TzLinkAccountInfo();
                // Import gets both the table and the row, so it can look up values by the table's
                // columns.
                info.Import(dt, row);

                TzRow item = NewItem();
                item["code"].Value = info["code"].StringTrimValue;
                item["name"].Value = info["name"].StringTrimValue;
                // The Tag holds the full TzLinkAccountInfo for callers of the selected item.
                item.Tag = info;

                al.Add(item);
            }

            Items.AddRange(al);
            EndUpdate();
        }
        #endregion 
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonText = "Linked Acc...";
            this.ButtonWidth = 89;
            this.ButtonWidthPercent = 40;
            this.Caption = "Accounts";
            this.Name = "TzLinkAccountButtonEdit";
            this.Size = new System.Drawing.Size(224, 20);
        }
        #endregion
    }
}
