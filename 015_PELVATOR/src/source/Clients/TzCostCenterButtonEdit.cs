/*
 * A button-edit control for cost centers with code, name and project columns. InitControl applies
 * the designer values, then localized text IDs and the column set. Code and name are searchable;
 * the project flag is a read-only checkbox column.
 */
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Represents the new <see cref="TzCostCenterButtonEdit"/> class.
	/// </summary>
    public class TzCostCenterButtonEdit : TzButtonEdit
    {
        #region Constructor
        /// <summary>
		/// Initializes a new instance of <see cref="TzCostCenterButtonEdit"/> class.
		/// </summary>
        public TzCostCenterButtonEdit() 
            : base()
        {
        }
        #endregion

        #region Overrides
        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            // Assigned after InitializeComponent, so these IDs come after the literal "Cost
            // Centers" texts set there.
            ButtonTextID = 101613;
            CaptionID = 101614;

            BeginUpdate();
            Grid.Name = "CostCenterButtonEditGrid";

            // Clears any base columns before the three defined below are added.
            Columns.Clear();
            TzColumn col = new TzColumn("code", "Code");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 101615;

            Columns.Add(col, -1);
            AddSearchColumn(col);

            col = new TzColumn("name", "Name");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            col.CaptionID = 101616;

            Columns.Add(col, -1);
            AddSearchColumn(col);

            // Shown as a checkbox with AllowEdit false and not registered for search, unlike code
            // and name.
            col = new TzColumn("isProject", "Project");
            col.AllowEdit = false;
            col.AllowResize = true;
            col.AllowSort = true;
            col.Visible = true;
            col.EditControl = new TzGridCheckBox();
            col.Width = 60;
            col.CaptionID = 101715;
            
            Columns.Add(col, -1);
           
            EndUpdate();

            // Index 0 is the code column.
            DefaultColumnIndex = 0;
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }

        public override void ImportFromTable(DataTable dt)
        {
        }
        #endregion 
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonText = "Cost Centers...";
            this.ButtonWidth = 89;
            this.ButtonWidthPercent = 40;
            this.Caption = "Cost Centers";
            this.Name = "TzCostCenterButtonEdit";
            this.Size = new System.Drawing.Size(224, 20);
        }
        #endregion
    }
}
