/*
 * A Windows Forms panel that edits the filter settings of a cost-center statement or project
 * statement report. Fill reads the first row of the inherited dtFilter table into a date range,
 * four option checkboxes and two cost-center pickers, and fills both pickers from the "CostCenter"
 * table. Save adds matching columns to the "ReportFilter" table and writes the control states into
 * the inherited filter row. Each override calls its base first. The "all cost centers" checkbox
 * and the pickers are kept in step by two handlers.
 */
using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using System.Collections;
using System.Data;

namespace PelvaTor
{
	public partial class TzReportCostCenterStatementPropertiesControl : TzBaseReportPropertiesControl
	{
        /// <summary>
        /// Lower and upper bounds of the cost-center range; a null selection on both means all cost
        /// centers.
        /// </summary>
        private TzCostCenterButtonEdit be_CostCenterTo;
        private TzCostCenterButtonEdit be_CostCenterFrom;
        private TzCheckBox chb_AllCostCenters;
        private TzCheckBox chb_CCStatementSuppressInvisiblePostings;
        private TzCheckBox chb_CCStatementSuppressDetails;
        private TzCheckBox chb_IncludeEmptyCostCenters;
        private TzCheckBox chb_CCstatementNewPagePerCC;
        private TzDatesFromTo dates_CostCenterStatement;

        /// <summary>
        /// Set only in the constructor, for ProjectStatement, and read by Localization, so it must
        /// be set before Localization runs.
        /// </summary>
        private bool isProject = false;

		public TzReportCostCenterStatementPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings)
		{
			InitializeComponent();
			chb_AllCostCenters.CheckedChanged +=new EventHandler(chb_AllCostCenters_CheckedChanged);
            // Only the From picker is hooked up, but its handler checks both pickers.
            be_CostCenterFrom.SelectedItemChanged += new EventHandler(be_CostCenterFrom_SelectedItemChanged);

            if (reportSettings == TzReportSettingsType.ProjectStatement)
            {
                // für ProjectStatement
                this.isProject = true;
                // Project statements show the date range without its checkbox and allow any date.
                this.dates_CostCenterStatement.SetWithoutCheckBox();
                this.dates_CostCenterStatement.MinValue = DateTime.MinValue;
                this.dates_CostCenterStatement.MaxValue = DateTime.MaxValue;
            }
            else
            {
                // für die restlichen
                this.dates_CostCenterStatement.MinValue = dtFYFrom;
                this.dates_CostCenterStatement.MaxValue = dtFYTo;
            }

            this.Size = new System.Drawing.Size(475, 370);

            // Runs after isProject is set, because Localization picks its label IDs from it.
            Localization();
        }
        #region event handlers

        private void chb_AllCostCenters_CheckedChanged(object sender, EventArgs e)
        {
            // Checking clears both pickers. Unchecking leaves them empty, so the user picks a
            // range.
            if (chb_AllCostCenters.Checked)
            {
                be_CostCenterFrom.SelectedItem = null;
                be_CostCenterTo.SelectedItem = null;
            }
        }
        private void be_CostCenterFrom_SelectedItemChanged(object sender, EventArgs e)
        {
            // True only when both pickers are empty. For example, clearing From while To still
            // holds a code leaves the checkbox unchecked.
            chb_AllCostCenters.Checked = (be_CostCenterTo.SelectedItem == null) && (be_CostCenterFrom.SelectedItem == null);
        }
        #endregion
        #region implementation
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            DataTable tblCostCenter = ds.Tables["CostCenter"];           

            if (this.ReportSettings == TzReportSettingsType.ProjectStatement)
            {
                // wholeProject is read back only for project statements, although Save writes it
                // for every report type.
                dates_CostCenterStatement.checkBox.Checked = Convert.ToBoolean(dtFilter.Rows[0]["wholeProject"]); 
            }
            
            // Convert.ToDateTime and Convert.ToBoolean throw on DBNull, so each of these filter
            // columns must hold a value.
            dates_CostCenterStatement.DateTo = Convert.ToDateTime(dtFilter.Rows[0]["dateUntil"]);
            dates_CostCenterStatement.DateFrom = Convert.ToDateTime(dtFilter.Rows[0]["dateFrom"]);            
            chb_IncludeEmptyCostCenters.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeEmpty"]); 
            chb_CCstatementNewPagePerCC.Checked = Convert.ToBoolean(dtFilter.Rows[0]["newPagePerCostCenter"]);
            // The withDetail column drives the suppress-details checkbox, and Save writes that
            // same checkbox back to withDetail.
            chb_CCStatementSuppressDetails.Checked = Convert.ToBoolean(dtFilter.Rows[0]["withDetail"]);  
            chb_CCStatementSuppressInvisiblePostings.Checked = Convert.ToBoolean(dtFilter.Rows[0]["suppressInvisible"]); 
            
            // Convert.ToString turns DBNull into an empty string, so a missing code counts as "no
            // bound" here.
            string codeFrom = Convert.ToString(dtFilter.Rows[0]["costCenterCodeFrom"]);
            string codeTo = Convert.ToString(dtFilter.Rows[0]["costCenterCodeTo"]);

            // All cost centers is assumed only when both stored codes are empty.
            chb_AllCostCenters.Checked = (codeFrom == string.Empty && codeTo == string.Empty);
            
            // fill combo
            be_CostCenterFrom.BeginUpdate();
            be_CostCenterTo.BeginUpdate();
            ArrayList arrFrom = new ArrayList();
            ArrayList arrTo = new ArrayList();
            // Each cost-center row is imported once. Each picker then gets its own item from its
            // own NewItem, and both items share the imported row as Tag.
            foreach (DataRow row in tblCostCenter.Rows)
            {
                TzCostCenterDataRow d = new TzCostCenterDataRow();
                d.Import(row, false);
                TzRow tempZRow = be_CostCenterFrom.NewItem();

                tempZRow.Tag = d;
                tempZRow["code"].Value = d[TzCostCenterFilter.CostCenterCode].StringValue;
                tempZRow["name"].Value = d[TzCostCenterFilter.CostCenterCodeAndName].StringValue;
                tempZRow["isProject"].Value = d[TzCostCenterFilter.IsProject].BooleanValue;
                                
                arrFrom.Add(tempZRow);
                tempZRow = be_CostCenterTo.NewItem();
                tempZRow.Tag = d;
                tempZRow["code"].Value = d[TzCostCenterFilter.CostCenterCode].StringValue;
                tempZRow["name"].Value = d[TzCostCenterFilter.CostCenterCodeAndName].StringValue;
                tempZRow["isProject"].Value = d[TzCostCenterFilter.IsProject].BooleanValue;
                arrTo.Add(tempZRow);

                
            }
            // Items are added in bulk between BeginUpdate and EndUpdate.
            be_CostCenterFrom.Items.AddRange(arrFrom);
            be_CostCenterTo.Items.AddRange(arrTo);
            be_CostCenterFrom.EndUpdate();
            be_CostCenterTo.EndUpdate();

            // Restores the range by matching on the code column, and the first match wins. If a
            // stored code has no match, that picker stays empty.
            if (!chb_AllCostCenters.Checked)
            {
                foreach (TzRow row in be_CostCenterFrom.Items)
                {
                    if (Convert.ToString(row["code"].Value) == codeFrom)
                    {
                        be_CostCenterFrom.SelectedItem = row;
                        break;
                    }
                }
                foreach (TzRow row in be_CostCenterTo.Items)
                {
                    if (Convert.ToString(row["code"].Value) == codeTo)
                    {
                        be_CostCenterTo.SelectedItem = row;
                        break;
                    }
                }
            }

            // prepaire to "remember" new changes
            changed = true;
        }
        public override DataSet Save()
        {
            DataSet ds =  base.Save();

            DataTable tbl =  ds.Tables["ReportFilter"];
            // These column names are the keys that Fill reads back.
            tbl.Columns.Add("wholeProject", typeof(bool));
            tbl.Columns.Add("dateFrom", typeof(DateTime));
            tbl.Columns.Add("dateUntil", typeof(DateTime));
            tbl.Columns.Add("newPagePerCostCenter", typeof(bool));
            tbl.Columns.Add("includeEmpty", typeof(bool));
            tbl.Columns.Add("withDetail", typeof(bool));
            tbl.Columns.Add("suppressInvisible", typeof(bool));
            // The code columns default to an empty string, the value Fill treats as "no bound".
            tbl.Columns.Add("costCenterCodeFrom", typeof(string)).DefaultValue = string.Empty;
            tbl.Columns.Add("costCenterCodeTo", typeof(string)).DefaultValue = string.Empty;
            
            // Written for every report type. Only the ProjectStatement path of Fill reads it.
            row["wholeProject"] = dates_CostCenterStatement.checkBox.Checked;
            row["dateFrom"] = dates_CostCenterStatement.DateFrom;
            row["dateUntil"] = dates_CostCenterStatement.DateTo;
            row["includeEmpty"] = chb_IncludeEmptyCostCenters.Checked;
            row["newPagePerCostCenter"] = chb_CCstatementNewPagePerCC.Checked;
            row["withDetail"] = chb_CCStatementSuppressDetails.Checked;
            row["suppressInvisible"] = chb_CCStatementSuppressInvisiblePostings.Checked;
         
            // A code is written only for a picker with a selection, so an empty picker leaves the
            // column without a code.
            if (be_CostCenterFrom.SelectedItem != null)
            {
                row["costCenterCodeFrom"] = be_CostCenterFrom.SelectedItem["code"].Value;
            }
            if (be_CostCenterTo.SelectedItem != null)
            {
                row["costCenterCodeTo"] = be_CostCenterTo.SelectedItem["code"].Value;
            }
            return ds;
        }

        public override void Localization()
        {
            base.Localization();
            // Project and other statements use different label IDs for the all checkbox, the
            // page-break checkbox and both pickers.
            if (this.isProject)
            {
                chb_AllCostCenters.TextID = 93203;
                chb_CCstatementNewPagePerCC.TextID = 93204;
                be_CostCenterFrom.ButtonTextID = 93205;
                be_CostCenterTo.ButtonTextID = 93206;
            }
            else
            {   
                chb_AllCostCenters.TextID = 93103;
                chb_CCstatementNewPagePerCC.TextID = 93104;
                be_CostCenterFrom.ButtonTextID = 93101;
                be_CostCenterTo.ButtonTextID = 93102;
                // The date checkbox label is set only outside project mode, because project mode
                // hides that checkbox with SetWithoutCheckBox.
                dates_CostCenterStatement.CheckBoxLabelID = 93039;
            }
            // These labels are the same in both modes.
            chb_CCStatementSuppressDetails.TextID = 93105;
            chb_CCStatementSuppressInvisiblePostings.TextID = 93106;
            chb_IncludeEmptyCostCenters.TextID = 93107;
            dates_CostCenterStatement.DateFromLabelID = 93037;
            dates_CostCenterStatement.DateToLabelID = 93038;
        }
        #endregion
    }
}
