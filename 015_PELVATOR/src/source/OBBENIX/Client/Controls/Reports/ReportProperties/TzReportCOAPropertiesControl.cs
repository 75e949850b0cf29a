/*
 * Builds and runs the options panel for chart-of-accounts reports, with one report-settings type
 * choosing which panels, checkboxes and cost-center pickers appear and where they sit. Fill loads
 * the first row of the saved filter (dtFilter) and lookup tables from a DataSet into the combos,
 * date ranges and checkboxes. GetTableReportFilter picks a filter class by report type, lets
 * FillReportFilter copy the controls back into it and returns its table. Changing the selected COA
 * rebuilds the view combo from a table copied during Fill, and the group-titles dialog edits two
 * five-entry lists that Fill loads and FillReportFilter writes out. For the financial-statement
 * type an embedded control fills the panel and also takes part in loading and saving.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;

using PelvaTor.Controls.Reports.ReportPropertiesControls.Custom;

using PelriDor;

using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// The report type passed to the constructor is fixed for the control's lifetime, and nearly
    /// every method branches on it, so a new type has to be handled in the constructor, Fill,
    /// GetTableReportFilter, FillReportFilter and Localization together.
    /// </summary>
    public class TzReportCOAPropertiesControl : TzBaseReportPropertiesControl
    {
        private TzCheckBox chb_ShowPercentagesInAccounts;
        private TzCheckBox chb_ShowQuorterBudget;
        private TzCheckBox chb_IncludeInactiveAccounts;
        private TzCheckBox chb_IncludeAccountCode;
        private TzLabel lbl_CostCenter7;
        private TzCostCenterButtonEdit be_CostCenter7;
        private TzLabel lbl_CostCenter6;
        private TzCostCenterButtonEdit be_CostCenter6;
        private TzLabel lbl_CostCenter5;
        private TzCostCenterButtonEdit be_CostCenter5;
        private TzLabel lbl_CostCenter4;
        private TzCostCenterButtonEdit be_CostCenter4;
        private TzLabel lbl_CostCenter3;
        private TzCostCenterButtonEdit be_CostCenter3;
        private TzLabel lbl_CostCenter2;
        private TzCostCenterButtonEdit be_CostCenter2;
        private TzLabel lbl_CostCenter1;
        private TzCostCenterButtonEdit be_CostCenter1;
        private Line line_costCenter;
        private TzCheckBox chb_IncPrevYear;
        /// <summary>
        /// Three date-range pickers for the fiscal year, the previous fiscal year and the budget
        /// period, each hosted in its own panel so the whole group can be hidden.
        /// </summary>
        private TzDatesFromTo dates_COA_Budget;
        private TzDatesFromTo dates_COA_PY;
        private TzDatesFromTo dates_COA_FY;
        private TzCheckBox chb_IncludeZeroBalanceAccounts;
        private TzCheckBox chb_IncludeInvisibleItems;
        private TzCheckBox chb_IncludeZeroCounters;
        private TzCheckBox chb_IncludeEmptyAccounts;
        private TzLabel lbl_COA;
        private TzComboBox cmb_COA;
        private TzComboBox cmb_AccountArea;
        private TzComboBox cmb_View;
        private TzLabel lbl_AccArea;
        private TzLabel lbl_View;
        private TzComboBox cmb_Budget;
        private TzLabel lbl_Budget;
        private Line line_Budget;
        private Line line_PFY;
        private Line line_FY;
        private Line line_COA;
        private TzCheckBox chb_IncludeZeroBalanceGroups;
        private TzPanel pnl_CostCenter;
        private TzPanel pnl_COA;
        private TzPanel pnl_FiscalYear;
        private TzPanel pnl_PrevFiscalYear;
        private TzPanel pnl_Budget;
        private TzPanel pnl_Main;
        /// <summary>
        /// Holds the option checkboxes and the group-titles button; for EnhancedBudgetExtract the
        /// first cost-center label and picker are moved in here as well.
        /// </summary>
        private TzPanel pnl_Diff;
        private TzButton btn_GroupTitles;
        /// <summary>
        /// Embedded editor shown only for the FinancialStatement type; it receives the COA choice,
        /// loads its part of the filter and writes its own settings into the saved table.
        /// </summary>
        private TzFinancialStatementControl control_FinancialStatement;
        private Panel pnl_FinancialStatement;
        private Line line_FinancialStatement_bottom;
        private Line line_FinancialStatement_top;
        private TzLocalizationString locAllAccountAreas;
        private TzLocalizationString locNoSpecialView;
        /// <summary>
        /// Copy of the CoaView table taken in Fill; cmb_COA_SelectedIndexChanged scans it for every
        /// COA change, so it must be set before any COA gets selected.
        /// </summary>
        private DataTable dtCoaView;
        /// <summary>
        /// View ID read from the saved filter; -1 is treated as "no preselected view", which makes
        /// the view combo fall back to its first entry.
        /// </summary>
        private int intCoaViewFID = -1;
        /// <summary>
        /// Each list holds five flags after Fill (titleBefore1..5 / titleAfter1..5); the dialog
        /// edits them in place and FillReportFilter reads indexes 0 to 4, so saving needs Fill to
        /// have run first.
        /// </summary>
        private List<bool> listGroupTitlesBefore = new List<bool>();
        private List<bool> listGroupTitlesAfter = new List<bool>();
        private TzCheckBox chb_Incl_Budget;
        private TzCheckBox chb_UseDiff;
        private TzCheckBox chb_UseFC;
        /// <summary>
        /// Cleared only by the constructor for EnhancedBudgetExtract and exposed through the
        /// ShowAdditionalTitle override.
        /// </summary>
        private bool showAdditionalTitle = true;
        protected override bool ShowAdditionalTitle
        {
            get { return this.showAdditionalTitle; }
        }
        /// <summary>
        /// True for any report type outside the seven listed. It decides whether the previous-year
        /// panel and checkbox are shown and whether Fill reads the PreviousFY table; for example
        /// TrialBalance gives false, StartingExpensesOperations gives true.
        /// </summary>
        private bool IsPreviousYear
        {
            get
            {
                return ( ReportSettings != TzReportSettingsType.BalanceSheet
                        && ReportSettings != TzReportSettingsType.CatalogCOA
                        && ReportSettings != TzReportSettingsType.AccountGroup
                        && ReportSettings != TzReportSettingsType.TrialBalance
                        && ReportSettings != TzReportSettingsType.CostCenterBudgetAndConsumption
                        && ReportSettings != TzReportSettingsType.EnhancedBudgetExtract
                        && ReportSettings != TzReportSettingsType.FinancialStatement);
            }
        }

        /// <summary>
        /// False only for BalanceSheet, CatalogCOA and FinancialStatement; it gates the fiscal-year
        /// panel and whether fiscal-year dates are loaded and saved.
        /// </summary>
        private bool IsFiscalYear
        {
            get
            {
                return ( ReportSettings != TzReportSettingsType.BalanceSheet
                        && ReportSettings != TzReportSettingsType.CatalogCOA
                        && ReportSettings != TzReportSettingsType.FinancialStatement);
            }
        }

        /// <summary>
        /// Order matters here: controls only exist after InitializeComponent, events are hooked
        /// before any value is loaded, layout is adjusted per type, and Localization runs last so
        /// it sees the final layout.
        /// </summary>
        public TzReportCOAPropertiesControl(TzReportSettingsType reportSettings) : base(reportSettings)
        {
            InitializeComponent();

            this.chb_IncPrevYear.CheckedChanged += new EventHandler(chb_IncPrevYear_CheckedChanged);
            this.cmb_COA.SelectedIndexChanged += new EventHandler(cmb_COA_SelectedIndexChanged);
            this.chb_Incl_Budget.CheckedChanged += new EventHandler(chb_Incl_Budget_CheckedChanged);

            // These two strings become the first item of the account-area and view combos; their
            // TextChanged handlers refresh the combos so the displayed text follows a language
            // change.
            locAllAccountAreas = new TzLocalizationString(93065, "All Account Areas");
            locAllAccountAreas.TextChanged += new EventHandler(str_TextChanged);

            locNoSpecialView = new TzLocalizationString(93064, "No Special View");
            locNoSpecialView.TextChanged += new EventHandler(locNoSpecialView_TextChanged);

            // AccountGroup reports may pick any date, while every other type keeps the fiscal-year
            // range inside the dtFYFrom/dtFYTo limits held by the base class.
            if ( this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                this.dates_COA_FY.MinValue = DateTime.MinValue;
                this.dates_COA_FY.MaxValue = DateTime.MaxValue;
            }
            else
            {
                this.dates_COA_FY.MinValue = this.dtFYFrom;
                this.dates_COA_FY.MaxValue = this.dtFYTo;
            }

            this.dates_COA_Budget.MinValue = this.dtFYFrom;
            this.dates_COA_Budget.MaxValue = this.dtFYTo;

            // The chained assignment gives the panel and its bottom line the same visibility.
            this.pnl_FiscalYear.Visible = this.line_FY.Visible = IsFiscalYear;
            this.pnl_PrevFiscalYear.Visible = IsPreviousYear;

            // The budget panel is hidden for the seven listed types; EnhancedBudgetExtract is not
            // among them, so it keeps the budget panel even though it later drops the fiscal-year
            // panel.
            this.pnl_Budget.Visible = ( ReportSettings != TzReportSettingsType.BalanceSheet
                                        && ReportSettings != TzReportSettingsType.CatalogCOA
                                        && ReportSettings != TzReportSettingsType.AccountGroup
                                        && ReportSettings != TzReportSettingsType.TrialBalance
                                        && ReportSettings != TzReportSettingsType.StartingExpensesOperations
                                        && ReportSettings != TzReportSettingsType.CostCenterBudgetAndConsumption
                                        && ReportSettings != TzReportSettingsType.FinancialStatement);

            // Cost-center labels 2 to 7 and pickers 2 to 7 are taken out of the tab order; label
            // and picker 1 keep their tab stop.
            this.lbl_CostCenter6.TabStop = this.lbl_CostCenter7.TabStop = false;
            this.lbl_CostCenter5.TabStop = this.lbl_CostCenter4.TabStop =
            this.lbl_CostCenter3.TabStop = this.lbl_CostCenter2.TabStop =
            this.be_CostCenter7.TabStop = this.be_CostCenter6.TabStop =
            this.be_CostCenter5.TabStop = this.be_CostCenter4.TabStop =
            this.be_CostCenter3.TabStop = this.be_CostCenter2.TabStop = false;

            // Only three types show the cost-center panel; EnhancedBudgetExtract does not, and
            // instead gets its single picker moved into pnl_Diff further down.
            pnl_CostCenter.Visible = ( reportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption
                                        || reportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter
                                        || reportSettings == TzReportSettingsType.AccountGroup);

            // These three types use only the first cost center, so rows 2 to 7 are hidden;
            // CostCenterBudgetAndConsumption is the only type that shows all seven.
            if ( reportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter
                || reportSettings == TzReportSettingsType.EnhancedBudgetExtract
                || reportSettings == TzReportSettingsType.AccountGroup )
            {
                this.lbl_CostCenter6.Visible = this.lbl_CostCenter7.Visible = false;
                this.lbl_CostCenter5.Visible = this.lbl_CostCenter4.Visible =
                this.lbl_CostCenter3.Visible = this.lbl_CostCenter2.Visible =
                this.be_CostCenter7.Visible = this.be_CostCenter6.Visible =
                this.be_CostCenter5.Visible = this.be_CostCenter4.Visible =
                this.be_CostCenter3.Visible = this.be_CostCenter2.Visible = false;
            }

            this.pnl_FinancialStatement.Visible = reportSettings == TzReportSettingsType.FinancialStatement;

            this.chb_IncPrevYear.Visible = IsPreviousYear;
            // The three zero-value checkboxes are hidden only for BalanceSheet.
            this.chb_IncludeZeroBalanceAccounts.Visible = this.chb_IncludeZeroBalanceGroups.Visible =
            this.chb_IncludeZeroCounters.Visible = !(ReportSettings == TzReportSettingsType.BalanceSheet);

            // Account code, empty accounts and percentages are hidden for BalanceSheet and
            // EnhancedBudgetExtract, matching Fill and FillReportFilter, which skip these values
            // for EnhancedBudgetExtract.
            this.chb_IncludeAccountCode.Visible = this.chb_IncludeEmptyAccounts.Visible =
            this.chb_ShowPercentagesInAccounts.Visible = ( ReportSettings != TzReportSettingsType.BalanceSheet
                                                            && ReportSettings != TzReportSettingsType.EnhancedBudgetExtract );

            // EnhancedBudgetExtract drops the fiscal-year block and the group-titles button, then
            // shrinks pnl_Main by the heights of both year panels (70 and 67 as laid out in
            // InitializeComponent) and regroups the checkboxes.
            if ( ReportSettings == TzReportSettingsType.EnhancedBudgetExtract )
            {
                this.pnl_FiscalYear.Visible = this.line_FY.Visible = this.line_PFY.Visible = this.btn_GroupTitles.Visible = this.showAdditionalTitle = false;
                this.pnl_Main.Height = this.pnl_Main.Height - this.pnl_PrevFiscalYear.Height;
                this.pnl_Main.Height = this.pnl_Main.Height - this.pnl_FiscalYear.Height;

                this.chb_ShowQuorterBudget.Visible = true;
                // Moves Invisible Items up to the row of the zero-balance-accounts box, and Zero
                // Balance Groups to the inactive-accounts row in the left column.
                this.chb_IncludeInvisibleItems.Top = this.chb_IncludeZeroBalanceAccounts.Top;

                this.chb_IncludeZeroBalanceGroups.Top = this.chb_IncludeInactiveAccounts.Top;
                this.chb_IncludeZeroBalanceGroups.Left = this.chb_IncludeInvisibleItems.Left;

                // The first cost-center label and picker are taken out of the hidden cost-center
                // panel and placed in pnl_Diff, so they stay visible for this type.
                this.pnl_CostCenter.Controls.Remove(this.lbl_CostCenter1);
                this.pnl_CostCenter.Controls.Remove(this.be_CostCenter1);
                this.pnl_Diff.Controls.Add(this.lbl_CostCenter1);
                this.pnl_Diff.Controls.Add(this.be_CostCenter1);

                // The label goes one row below the quarter-budget box. With the layout values,
                // Quarter Budget Top 51 and Zero Balance Groups Top 27 after the move above, the
                // label lands at 51 + (51 - 27 + 10) = 85.
                this.lbl_CostCenter1.Location = new System.Drawing.Point(this.chb_IncludeInvisibleItems.Left, 
                                                                         this.chb_ShowQuorterBudget.Top + (this.chb_ShowQuorterBudget.Top - this.chb_IncludeZeroBalanceGroups.Top + 10));
                // The picker lines up horizontally with the budget combo (Left 116) and vertically
                // with its label.
                this.be_CostCenter1.Location = new System.Drawing.Point(this.cmb_Budget.Left, this.lbl_CostCenter1.Top);

                this.pnl_Diff.Height = this.be_CostCenter1.Right + 5;
            }
            else if ( ReportSettings == TzReportSettingsType.BalanceSheet )
            {
                // BalanceSheet keeps only the invisible-items and inactive-accounts boxes, both
                // moved to the top row, and pulls the group-titles button up under them.
                this.chb_IncludeInvisibleItems.Top = 5;
                this.chb_IncludeInactiveAccounts.Top = 5;
                this.chb_ShowQuorterBudget.Visible = false;
                this.btn_GroupTitles.Top = 35;
            }
            else if ( ReportSettings == TzReportSettingsType.CatalogCOA || reportSettings == TzReportSettingsType.FinancialStatement )
            {
                this.cmb_AccountArea.Visible = this.lbl_AccArea.Visible = false;
                this.pnl_COA.Height -= 30;
            }
            else if ( ReportSettings == TzReportSettingsType.AccountGroup )
            {
                // AccountGroup shows its fiscal-year dates without the whole-period checkbox;
                // Localization also skips that checkbox label for this type.
                this.dates_COA_FY.SetWithoutCheckBox();
            }
            else if ( ReportSettings == TzReportSettingsType.EnhancedBudgetExtractNew )
            {
                this.pnl_Budget.Top = this.pnl_PrevFiscalYear.Bottom + 5;
                this.pnl_Diff.Top = this.pnl_Budget.Bottom + 5;
                this.pnl_Diff.Height = this.pnl_Diff.Height + 20;
                this.chb_UseFC.Visible = this.chb_Incl_Budget.Visible = this.chb_UseDiff.Visible = true;
                this.btn_GroupTitles.Top = this.btn_GroupTitles.Top + 20;
                this.dates_COA_Budget.Enabled = this.cmb_Budget.Enabled = this.chb_Incl_Budget.Checked;
            }

            // Each report type gets a fixed size; any type not listed, such as a plain COA report,
            // falls back to 475 x 580.
            this.Size = ReportSettings == TzReportSettingsType.EnhancedBudgetExtract ? new System.Drawing.Size(475, 425) :
                        ReportSettings == TzReportSettingsType.BalanceSheet ? new System.Drawing.Size(395, 270) :
                        ReportSettings == TzReportSettingsType.CatalogCOA ? new System.Drawing.Size(395, 310) :
                        ReportSettings == TzReportSettingsType.TrialBalance ? new System.Drawing.Size(475, 410) :
                        ReportSettings == TzReportSettingsType.StartingExpensesOperations ? new System.Drawing.Size(475, 480) :
                        ReportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption ? new System.Drawing.Size(800, 400) :
                        ReportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter ? new System.Drawing.Size(800, 580) :
                        ReportSettings == TzReportSettingsType.AccountGroup ? new System.Drawing.Size(800, 400) :
                        ReportSettings == TzReportSettingsType.FinancialStatement ? new System.Drawing.Size(840, 760) :
                        ReportSettings == TzReportSettingsType.EnhancedBudgetExtractNew ? new System.Drawing.Size(475, 600) :
                        new System.Drawing.Size(475, 580);

            // Docking is applied from the back of the z-order forward, so the edge-docked lines
            // are sent back to claim their strips first and the Fill-docked panel and control are
            // brought forward to take the space left. The base toolBar is swapped for the embedded
            // control's tool strip.
            if ( ReportSettings == TzReportSettingsType.FinancialStatement )
            {
                this.pnl_FinancialStatement.Dock = DockStyle.Fill;
                pnl_FinancialStatement.BringToFront();
                this.line_FinancialStatement_top.SendToBack();

                control_FinancialStatement.BringToFront();
                this.line_FinancialStatement_bottom.SendToBack();
                this.toolBar = control_FinancialStatement.ToolStrip;
            }
            this.Localization();
        }

        /// <summary>
        /// Refreshes the account-area combo so its "all" entry shows the new localized text.
        /// </summary>
        private void str_TextChanged(object sender, EventArgs e)
        {
            this.cmb_AccountArea.UpdateItems();
        }

        private void locNoSpecialView_TextChanged(object sender, EventArgs e)
        {
            this.cmb_View.UpdateItems();
        }

        /// <summary>
        /// The previous-year dates are editable only while their checkbox is ticked.
        /// </summary>
        private void chb_IncPrevYear_CheckedChanged(object sender, EventArgs e)
        {
            this.dates_COA_PY.Enabled = this.chb_IncPrevYear.Checked;
        }

        /// <summary>
        /// The budget combo and budget dates are editable only while Include Budget is ticked; the
        /// constructor sets the same state once for EnhancedBudgetExtractNew.
        /// </summary>
        private void chb_Incl_Budget_CheckedChanged(object sender, EventArgs e)
        {
            this.dates_COA_Budget.Enabled = this.cmb_Budget.Enabled = this.chb_Incl_Budget.Checked;
        }

        /// <summary>
        /// Rebuilds the view list for the chosen COA. Entry 0 is always "No Special View", followed
        /// by the CoaView rows whose coaFID equals the selected coaID, and the saved view is
        /// reselected if it is among them. If a saved view 12 belongs to COA 3 but COA 5 is chosen,
        /// view 12 is not listed, SelectedIndex stays -1 and is reset to 0.
        /// </summary>
        private void cmb_COA_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ( this.cmb_COA.SelectedIndex != -1 )
            {
                this.cmb_View.Items.Clear();
                this.cmb_View.Items.Add(this.locNoSpecialView);

                int coaIndex = ( (TzCOAInfo) this.cmb_COA.SelectedItem )["coaID"].IntValue;

                foreach ( DataRow dr in this.dtCoaView.Rows )
                {
                    TzCOAViewInfo tzCOAViewInfo = new TzCOAViewInfo();
                    tzCOAViewInfo.Import(this.dtCoaView, dr);
                    int coaFID = tzCOAViewInfo["coaFID"].IntValue;
                    int coaViewID = tzCOAViewInfo["coaViewID"].IntValue;

                    if ( coaIndex == coaFID )
                    {
                        this.cmb_View.Items.Add(tzCOAViewInfo);
                        if ( intCoaViewFID != -1 && coaViewID == this.intCoaViewFID )
                        {
                            this.cmb_View.SelectedItem = tzCOAViewInfo;
                        }
                    }
                }

                if ( this.intCoaViewFID == -1 || this.cmb_View.SelectedIndex == -1 )
                {
                    this.cmb_View.SelectedIndex = 0;
                }

                // The financial-statement editor is told the newly selected COA ID.
                if ( this.ReportSettings == TzReportSettingsType.FinancialStatement )
                {
                    this.control_FinancialStatement.SetCOA(coaIndex);
                }
            }
        }

        /// <summary>
        /// The dialog starts from the current lists and writes back into the same list objects only
        /// on OK, so Cancel leaves the earlier flags untouched.
        /// </summary>
        private void btn_GroupTitles_Click(object sender, EventArgs e)
        {
            using ( TzFormReportPropertiesCOAGroupTitles dialog = new TzFormReportPropertiesCOAGroupTitles() )
            {
                dialog.Load(this.listGroupTitlesBefore, this.listGroupTitlesAfter);
                if ( dialog.ShowDialog() == DialogResult.OK )
                {
                    dialog.Save(this.listGroupTitlesBefore, this.listGroupTitlesAfter);
                }
            }
        }

        /// <summary>
        /// Detaches the handlers hooked in the constructor and disposes the two localization
        /// strings. Setting the fields to null makes a second Dispose call skip them; base.Dispose
        /// runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( this.chb_IncPrevYear != null )
            {
                this.chb_IncPrevYear.CheckedChanged -= new EventHandler(this.chb_IncPrevYear_CheckedChanged);
            }

            if ( this.cmb_COA != null )
            {
                this.cmb_COA.SelectedIndexChanged -= new EventHandler(this.cmb_COA_SelectedIndexChanged);
            }

            if ( this.locAllAccountAreas != null )
            {
                this.locAllAccountAreas.TextChanged -= new EventHandler(this.str_TextChanged);
                this.locAllAccountAreas.Dispose();
                this.locAllAccountAreas = null;
            }

            if ( this.locNoSpecialView != null )
            {
                this.locNoSpecialView.TextChanged -= new EventHandler(this.locNoSpecialView_TextChanged);
                this.locNoSpecialView.Dispose();
                this.locNoSpecialView = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds one cost-center row to a picker as a code/name/project item and keeps the source
        /// row in Tag, where FillReportFilter reads the ccID back. The item is selected when its
        /// ccID equals defaultID; when no row matches, the picker keeps no selection.
        /// </summary>
        private void FillRow(TzDataRow row, TzCostCenterButtonEdit buttonEdit, int defaultID)
        {
            TzRow tzRow = buttonEdit.NewItem();
            tzRow["code"].Value = row[TzCostCenterFilter.code].StringTrimValue;
            tzRow["name"].Value = row[TzCostCenterFilter.description].StringTrimValue;
            tzRow["isProject"].Value = row[TzCostCenterFilter.isProject].BooleanValue;
            tzRow.Tag = row;

            buttonEdit.Items.Add(tzRow);

            if ( defaultID == row[TzCostCenterFilter.ccID].IntValue )
            {
                buttonEdit.SelectedItem = tzRow;
            }
        }

        /// <summary>
        /// Loads a saved filter into the controls. It reads dtFilter.Rows[0] after base.Fill, so
        /// the filter table must hold at least one row, and the DataSet must contain the Coa and
        /// CoaView tables plus the other tables each report type reads below.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            TzCOAReportFilterInfo tzCOAReportFilterInfo = new TzCOAReportFilterInfo();
            tzCOAReportFilterInfo.Import(this.dtFilter, this.dtFilter.Rows[0]);

            int coaFID = tzCOAReportFilterInfo["coaFID"].IntValue;
            this.intCoaViewFID = tzCOAReportFilterInfo["coaViewFID"].IntValue;
            int budgetFID = tzCOAReportFilterInfo["budgetFID"].IntValue;

            // Only EnhancedBudgetExtract stores a quarterBudget flag.
            if ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract )
            {
                this.chb_ShowQuorterBudget.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["quarterBudget"]);
            }

            // Both lists are cleared and refilled with exactly five flags (i runs 1 to 5). The
            // direct (Boolean) cast requires real bool values in these columns; a DBNull there
            // throws, unlike the Convert.ToBoolean reads used elsewhere.
            if ( this.ReportSettings != TzReportSettingsType.EnhancedBudgetExtract )
            {
                this.listGroupTitlesBefore.Clear();
                for ( int i = 1; i < 6; i++ )
                {
                    this.listGroupTitlesBefore.Add((Boolean) this.dtFilter.Rows[0]["titleBefore" + i]);
                }

                this.listGroupTitlesAfter.Clear();
                for ( int i = 1; i < 6; i++ )
                {
                    this.listGroupTitlesAfter.Add((Boolean) this.dtFilter.Rows[0]["titleAfter" + i]);
                }
            }

            DataTable dtCoa = ds.Tables["Coa"];
            // The view table is copied before the COA combo is filled, because selecting the saved
            // COA below fires cmb_COA_SelectedIndexChanged, which reads dtCoaView and
            // intCoaViewFID (set above).
            this.dtCoaView = ds.Tables["CoaView"].Copy();

            this.cmb_COA.Items.Clear();
            // Selecting the matching COA inside the loop rebuilds the view combo at once. If no
            // row matches coaFID, nothing is selected and the view combo is not rebuilt.
            foreach ( DataRow dr in dtCoa.Rows )
            {
                TzCOAInfo tzCOAInfo = new TzCOAInfo();
                tzCOAInfo.Import(dtCoa, dr);
                this.cmb_COA.Items.Add(tzCOAInfo);

                if ( coaFID == tzCOAInfo["coaID"].IntValue )
                {
                    this.cmb_COA.SelectedItem = tzCOAInfo;
                }
            }

            // Entry 0 of the account-area combo stands for all areas. A saved ID of -1 selects it;
            // a saved ID that matches no row leaves SelectedIndex at -1, and FillReportFilter then
            // writes no area.
            if ( this.ReportSettings != TzReportSettingsType.CatalogCOA && this.ReportSettings != TzReportSettingsType.FinancialStatement )
            {
                int accAreaFID = tzCOAReportFilterInfo["accAreaFID"].IntValue;
                DataTable dtAccountArea = ds.Tables["AccountArea"];

                this.cmb_AccountArea.Items.Clear();
                this.cmb_AccountArea.Items.Add(this.locAllAccountAreas);
                foreach ( DataRow dr in dtAccountArea.Rows )
                {
                    TzAccountAreaDataRow tzAccountAreaDataRow = new TzAccountAreaDataRow();
                    tzAccountAreaDataRow.Import(dr, false);
                    this.cmb_AccountArea.Items.Add(tzAccountAreaDataRow);

                    if ( accAreaFID != -1 && accAreaFID == tzAccountAreaDataRow["accAreaID"].IntValue )
                    {
                        this.cmb_AccountArea.SelectedItem = tzAccountAreaDataRow;
                    }
                }

                if ( accAreaFID == -1 )
                {
                    this.cmb_AccountArea.SelectedIndex = 0;
                }
            }

            // For AccountGroup the wholeProject flag sits in the fiscal-year picker's checkbox,
            // even though that checkbox is not shown for this type.
            if ( this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                this.dates_COA_FY.checkBox.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["wholeProject"]);
            }

            // The previous-year limits come from the first PreviousFY row and are stored in the
            // base fields before the picker's range is set, so the saved dates that follow are
            // applied within the new range.
            if ( IsPreviousYear )
            {
                DataTable dtPreviousFY = ds.Tables["PreviousFY"];
                this.dtPYFrom = Convert.ToDateTime(dtPreviousFY.Rows[0]["dateFrom"]);
                this.dtPYTo = Convert.ToDateTime(dtPreviousFY.Rows[0]["dateUntil"]);

                this.dates_COA_PY.MinValue = this.dtPYFrom;
                this.dates_COA_PY.MaxValue = this.dtPYTo;

                this.dates_COA_PY.DateFrom = tzCOAReportFilterInfo["prevDateFrom"].DateTimeValue;
                this.dates_COA_PY.DateTo = tzCOAReportFilterInfo["prevDateUntil"].DateTimeValue;

                this.chb_IncPrevYear.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["useForPreviousYear"]);
                // Enabling is set here directly as well, because CheckedChanged does not fire when
                // the loaded value equals the current one.
                this.dates_COA_PY.Enabled = this.chb_IncPrevYear.Checked;
            }

            // BalanceSheet skips this whole block; CatalogCOA skips the dates and budget but still
            // loads the zero-value checkboxes.
            if ( this.ReportSettings != TzReportSettingsType.BalanceSheet )
            {
                if ( this.ReportSettings != TzReportSettingsType.CatalogCOA )
                {
                    if ( IsFiscalYear )
                    {
                        this.dates_COA_FY.DateTo = tzCOAReportFilterInfo["dateUntil"].DateTimeValue;
                        this.dates_COA_FY.DateFrom = tzCOAReportFilterInfo["dateFrom"].DateTimeValue;
                    }

                    // Entry 0 of the budget combo is an empty string meaning no budget; it is
                    // selected when budgetFID matches no budget row, and FillReportFilter writes a
                    // BudgetFID only for entries past 0.
                    DataTable dtBudget = ds.Tables["Budget"];
                    this.cmb_Budget.Items.Clear();
                    this.cmb_Budget.Items.Add("");
                    foreach ( DataRow dr in dtBudget.Rows )
                    {
                        TzBudgetInfo tzBudgetInfo = new TzBudgetInfo();
                        tzBudgetInfo.Import(dtBudget, dr);
                        this.cmb_Budget.Items.Add(tzBudgetInfo);

                        if ( budgetFID == tzBudgetInfo["budgetID"].IntValue )
                        {
                            this.cmb_Budget.SelectedItem = tzBudgetInfo;
                        }
                    }

                    if ( this.cmb_Budget.SelectedIndex == -1 )
                    {
                        this.cmb_Budget.SelectedIndex = 0;
                    }

                    this.dates_COA_Budget.DateTo = tzCOAReportFilterInfo["budgetDateUntil"].DateTimeValue;
                    this.dates_COA_Budget.DateFrom = tzCOAReportFilterInfo["budgetDateFrom"].DateTimeValue;
                }

                if ( ReportSettings != TzReportSettingsType.EnhancedBudgetExtract )
                {
                    this.chb_IncludeEmptyAccounts.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclEmptyItem"]);
                    this.chb_IncludeAccountCode.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclAccountCode"]);
                }

                this.chb_IncludeZeroBalanceAccounts.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclZeroAccount"]);
                this.chb_IncludeZeroCounters.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclZeroCounterResult"]);
                this.chb_IncludeZeroBalanceGroups.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclZeroGroup"]);
            }

            // These two flags are loaded for every report type.
            this.chb_IncludeInvisibleItems.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["inclInvisibleItem"]);
            this.chb_IncludeInactiveAccounts.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["includeInactive"]);

            if ( this.ReportSettings != TzReportSettingsType.EnhancedBudgetExtract )
            {
                this.chb_ShowPercentagesInAccounts.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["showAccPercentage"]);
            }

            // Every cost-center row is offered in all seven pickers, each selecting its own saved
            // ID; one shared TzDataRow serves as the Tag for the seven items built from a row.
            if ( this.ReportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption )
            {
                int costCenter1 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter1"]);
                int costCenter2 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter2"]);
                int costCenter3 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter3"]);
                int costCenter4 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter4"]);
                int costCenter5 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter5"]);
                int costCenter6 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter6"]);
                int costCenter7 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter7"]);

                foreach ( DataRow dr in ds.Tables["CostCenter"].Rows )
                {
                    TzDataRow tzDataRow = new TzDataRow(TzTable.CostCenter);
                    tzDataRow.Import(dr, false);

                    this.FillRow(tzDataRow, this.be_CostCenter1, costCenter1);
                    this.FillRow(tzDataRow, this.be_CostCenter2, costCenter2);
                    this.FillRow(tzDataRow, this.be_CostCenter3, costCenter3);
                    this.FillRow(tzDataRow, this.be_CostCenter4, costCenter4);
                    this.FillRow(tzDataRow, this.be_CostCenter5, costCenter5);
                    this.FillRow(tzDataRow, this.be_CostCenter6, costCenter6);
                    this.FillRow(tzDataRow, this.be_CostCenter7, costCenter7);
                }
            }
            else if ( this.ReportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter || this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract
                || this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                int costCenter1 = Convert.ToInt32(this.dtFilter.Rows[0]["costCenter1"]);
                foreach ( DataRow dr in ds.Tables["CostCenter"].Rows )
                {
                    TzDataRow tzDataRow = new TzDataRow(TzTable.CostCenter);
                    tzDataRow.Import(dr, false);
                    this.FillRow(tzDataRow, this.be_CostCenter1, costCenter1);
                }
            }

            // The embedded editor loads its share of the filter together with the COATreeView
            // table and gets pnl_Main to work with.
            if ( this.ReportSettings == TzReportSettingsType.FinancialStatement )
            {
                control_FinancialStatement.LoadFilter(dtFilter, ds.Tables["COATreeView"], this.pnl_Main);
            }

            // Setting Include Budget here fires its handler when the value changes, which enables
            // or disables the budget selectors.
            if ( ReportSettings == TzReportSettingsType.EnhancedBudgetExtractNew )
            {
                this.chb_Incl_Budget.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["useForBudget"]);
                this.chb_UseDiff.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["useForDifference"]);
                this.chb_UseFC.Checked = Convert.ToBoolean(this.dtFilter.Rows[0]["useForFC"]);
            }
            this.changed = true;
        }

        /// <summary>
        /// Saving is handled by the base class, which can reach the GetTableReportFilter override
        /// below.
        /// </summary>
        public override DataSet Save()
        {
            return base.Save();
        }

        /// <summary>
        /// Picks the filter class for the report type; FinancialStatement and types with no branch
        /// here use the plain TzReportFilter_Coa. After the class is filled from the controls, the
        /// financial-statement editor adds its own settings to the returned table.
        /// </summary>
        protected override DataTable GetTableReportFilter()
        {
            TzReportFilter_Coa reportFilter;

            if ( this.ReportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption )
            {
                reportFilter = new TzReportFilter_Coa_CostCenter(this.ReportFilterID, this.filterName);
            }
            else if ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract )
            {
                reportFilter = new TzReportFilter_Coa_Budget(this.ReportFilterID, this.filterName);
            }
            else if ( this.ReportSettings == TzReportSettingsType.CatalogCOA )
            {
                reportFilter = new TzReportFilter_Coa_StartingBalance(this.ReportFilterID, this.filterName);
            }
            else if ( this.ReportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter
                        || this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                reportFilter = new TzReportFilter_Coa_WithCostCenter(this.ReportFilterID, this.filterName);
            } 
            else if ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtractNew )
            {
                reportFilter = new TzReportFilter_Coa_Generic(this.ReportFilterID, this.filterName);
            }
            else
            {
                reportFilter = new TzReportFilter_Coa(this.ReportFilterID, this.filterName);
            }

            this.FillReportFilter(reportFilter);

            DataTable dt = reportFilter.GetReportFilter();
            if ( this.ReportSettings == TzReportSettingsType.FinancialStatement )
            {
                control_FinancialStatement.SaveFilter(dt);
            }
            return dt;
        }

        /// <summary>
        /// Copies every control value into the filter. The cast to TzReportFilter_Coa holds for
        /// each object GetTableReportFilter creates, since all are assigned to a TzReportFilter_Coa
        /// variable there.
        /// </summary>
        protected override void FillReportFilter(TzReportFilter_Base reportFilter)
        {
            base.FillReportFilter(reportFilter);

            TzReportFilter_Coa tzReportFilter_Coa = (TzReportFilter_Coa) reportFilter;

            tzReportFilter_Coa.InclEmptyItem = this.chb_IncludeEmptyAccounts.Checked;
            tzReportFilter_Coa.InclAccountCode = this.chb_IncludeAccountCode.Checked;
            tzReportFilter_Coa.ShowAccPercentage = this.chb_ShowPercentagesInAccounts.Checked;
            // The whole-period flag always comes from the fiscal-year picker's checkbox, which is
            // where Fill puts wholeProject for AccountGroup.
            tzReportFilter_Coa.WholeProject = this.dates_COA_FY.checkBox.Checked;
            tzReportFilter_Coa.InclZeroGroup = this.chb_IncludeZeroBalanceGroups.Checked;
            tzReportFilter_Coa.InclZeroAccount = this.chb_IncludeZeroBalanceAccounts.Checked;
            tzReportFilter_Coa.InclZeroCounterResult = this.chb_IncludeZeroCounters.Checked;
            tzReportFilter_Coa.InclInvisibleItem = this.chb_IncludeInvisibleItems.Checked;

            tzReportFilter_Coa.UseForPreviousYear = this.chb_IncPrevYear.Checked;
            tzReportFilter_Coa.IncludeInactive = this.chb_IncludeInactiveAccounts.Checked;

            // Needs five entries in each title list, which Fill adds for every type but
            // EnhancedBudgetExtract.
            if ( this.ReportSettings != TzReportSettingsType.EnhancedBudgetExtract )
            {
                tzReportFilter_Coa.TitleBefore1 = this.listGroupTitlesBefore[0];
                tzReportFilter_Coa.TitleBefore2 = this.listGroupTitlesBefore[1];
                tzReportFilter_Coa.TitleBefore3 = this.listGroupTitlesBefore[2];
                tzReportFilter_Coa.TitleBefore4 = this.listGroupTitlesBefore[3];
                tzReportFilter_Coa.TitleBefore5 = this.listGroupTitlesBefore[4];

                tzReportFilter_Coa.TitleAfter1 = this.listGroupTitlesAfter[0];
                tzReportFilter_Coa.TitleAfter2 = this.listGroupTitlesAfter[1];
                tzReportFilter_Coa.TitleAfter3 = this.listGroupTitlesAfter[2];
                tzReportFilter_Coa.TitleAfter4 = this.listGroupTitlesAfter[3];
                tzReportFilter_Coa.TitleAfter5 = this.listGroupTitlesAfter[4];
            }

            // Budget dates are written for every type but CatalogCOA; EnhancedBudgetExtract also
            // skips the year dates. Previous-year dates are written whether or not Include
            // Previous Fiscal Year is ticked, with UseForPreviousYear carrying that choice.
            if ( this.ReportSettings != TzReportSettingsType.CatalogCOA )
            {
                tzReportFilter_Coa.BudgetDateFrom = this.dates_COA_Budget.DateFrom;
                tzReportFilter_Coa.BudgetDateUntil = this.dates_COA_Budget.DateTo;

                if ( this.ReportSettings != TzReportSettingsType.EnhancedBudgetExtract )
                {
                    if ( IsFiscalYear )
                    {
                        tzReportFilter_Coa.DateFrom = this.dates_COA_FY.DateFrom;
                        tzReportFilter_Coa.DateUntil = this.dates_COA_FY.DateTo;
                    }

                    tzReportFilter_Coa.PrevDateFrom = this.dates_COA_PY.DateFrom;
                    tzReportFilter_Coa.PrevDateUntil = this.dates_COA_PY.DateTo;
                }
            }

            if ( cmb_COA.SelectedIndex != -1 )
            {
                tzReportFilter_Coa.CoaFID = ( (TzCOAInfo) cmb_COA.SelectedItem )["coaID"].IntValue;
            }

            // Index 0 in the view, account-area and budget combos is the placeholder entry, so
            // only a real pick past index 0 sets an ID; otherwise the property keeps whatever the
            // filter's constructor gave it.
            if ( cmb_View.SelectedIndex > 0 )
            {
                tzReportFilter_Coa.CoaViewFID = ( (TzCOAViewInfo) cmb_View.SelectedItem )["coaViewID"].IntValue;
            }

            if ( cmb_AccountArea.SelectedIndex > 0 )
            {
                tzReportFilter_Coa.AccAreaFID = ( (TzAccountAreaDataRow) cmb_AccountArea.SelectedItem )["accAreaID"].IntValue;
            }

            if ( this.cmb_Budget.SelectedIndex > 0 )
            {
                tzReportFilter_Coa.BudgetFID = ( (TzBudgetInfo) this.cmb_Budget.SelectedItem )["budgetID"].IntValue;
            }

            // Cost center 1 is the ccID of the row stored in the picker's Tag by FillRow; an empty
            // picker leaves the filter's value unchanged.
            if ( this.ReportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption
                || this.ReportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter
                || this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract
                || this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                if ( this.be_CostCenter1.SelectedItem != null )
                {
                    ( (TzReportFilter_Coa_WithCostCenter) reportFilter ).CostCenter1
                    = ( this.be_CostCenter1.SelectedItem.Tag as TzDataRow )[TzCostCenterFilter.ccID].IntValue;
                }
            }

            if ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract )
            {
                ( (TzReportFilter_Coa_Budget) reportFilter ).QuarterBudget = this.chb_ShowQuorterBudget.Checked;
            }

            // Pickers 2 to 7 map to list_costCenter slots 0 to 5 in order; for example
            // be_CostCenter4 is l[2] and fills list_costCenter[2]. Empty pickers leave their slot
            // as constructed.
            if ( this.ReportSettings == TzReportSettingsType.CostCenterBudgetAndConsumption )
            {
                TzCostCenterButtonEdit[] array = new TzCostCenterButtonEdit[] { this.be_CostCenter2, this.be_CostCenter3, this.be_CostCenter4,
                                                                                this.be_CostCenter5, this.be_CostCenter6, this.be_CostCenter7 };

                List<TzCostCenterButtonEdit> l = new List<TzCostCenterButtonEdit>(array);
                for ( int i = 0; i < l.Count; i++ )
                {
                    if ( l[i].SelectedItem != null )
                    {
                        ( (TzReportFilter_Coa_CostCenter) reportFilter ).list_costCenter[i]
                         = ( l[i].SelectedItem.Tag as TzDataRow )[TzCostCenterFilter.ccID].IntValue;
                    }
                }
            }
            // These three flags exist only on the generic filter used for
            // EnhancedBudgetExtractNew.
            if ( ReportSettings == TzReportSettingsType.EnhancedBudgetExtractNew )
            {
                ((TzReportFilter_Coa_Generic)reportFilter).UseForBudget = this.chb_Incl_Budget.Checked;
                ((TzReportFilter_Coa_Generic)reportFilter).UseForDifference = this.chb_UseDiff.Checked;
                ((TzReportFilter_Coa_Generic)reportFilter).UseForFC = this.chb_UseFC.Checked;
            }
        }

        /// <summary>
        /// Assigns localization text IDs to every label, checkbox, date picker and button; three
        /// checkboxes take different IDs when the type is EnhancedBudgetExtract.
        /// </summary>
        public override void Localization()
        {
            base.Localization();
            chb_IncludeEmptyAccounts.TextID = 93010;               // COA - Include Empty Accounts
            chb_IncludeInvisibleItems.TextID = 93011;              // COA - Include Invisible Items
            chb_IncPrevYear.TextID = 93015;                        // COA - Include Previous Fiscal Year
            chb_IncludeAccountCode.TextID = 93097;                  // COA - Include Account Code
            chb_IncludeInactiveAccounts.TextID = 93099;             // COA - Include Inactive Accounts
            chb_ShowQuorterBudget.TextID = 93100;                 // COA - Show Quarter Budget
            chb_ShowPercentagesInAccounts.TextID = 93115;          // COA - Show Percentages in Accounts
            chb_IncludeZeroBalanceAccounts.TextID = ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract ? 93269 : 93013 );
            chb_IncludeZeroBalanceGroups.TextID = ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract ? 93270 : 93214 );
            chb_IncludeZeroCounters.TextID = ( this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract ? 93271 : 93014 );

            lbl_AccArea.TextID = 93022;                            // COA - Account Area
            lbl_Budget.TextID = 93024;                             // COA - Budget
            lbl_COA.TextID = 93026;                                // COA - COA
            lbl_View.TextID = 93036;                               // COA - View

            dates_COA_FY.DateFromLabelID = 93040;
            dates_COA_FY.DateToLabelID = 93041;
            // AccountGroup gets no whole-period label because the constructor removed that
            // checkbox from view.
            if ( this.ReportSettings != TzReportSettingsType.AccountGroup )
            {
                dates_COA_FY.CheckBoxLabelID = 93042;              // COA - Whole Fiscal Year
            }

            dates_COA_PY.DateFromLabelID = 93043;
            dates_COA_PY.DateToLabelID = 93044;
            dates_COA_PY.CheckBoxLabelID = 93045;                  // COA - Whole Previous Fiscal Year

            dates_COA_Budget.DateFromLabelID = 93046;
            dates_COA_Budget.DateToLabelID = 93047;
            dates_COA_Budget.CheckBoxLabelID = 93048;              // COA - Whole Fiscal Year

            // The first cost-center label gets one of three text IDs depending on the report type.
            if ( this.ReportSettings == TzReportSettingsType.StartingExpensesOperationsWithCostCenter || this.ReportSettings == TzReportSettingsType.EnhancedBudgetExtract )
            {
                lbl_CostCenter1.TextID = 93079;
            }
            else if ( this.ReportSettings == TzReportSettingsType.AccountGroup )
            {
                lbl_CostCenter1.TextID = 93202;
            }
            else
            {
                lbl_CostCenter1.TextID = 93080;
            }

            lbl_CostCenter2.TextID = 93081;           // Cost Center 2
            lbl_CostCenter3.TextID = 93082;           // Cost Center 3
            lbl_CostCenter4.TextID = 93083;           // Cost Center 4
            lbl_CostCenter5.TextID = 93084;           // Cost Center 5
            lbl_CostCenter6.TextID = 93085;           // Cost Center 6
            lbl_CostCenter7.TextID = 93086;           // Cost Center 7

            // All seven cost-center pickers share one button text ID.
            be_CostCenter1.ButtonTextID = 93280;
            be_CostCenter2.ButtonTextID = 93280;
            be_CostCenter3.ButtonTextID = 93280;
            be_CostCenter4.ButtonTextID = 93280;
            be_CostCenter5.ButtonTextID = 93280;
            be_CostCenter6.ButtonTextID = 93280;
            be_CostCenter7.ButtonTextID = 93280;

            this.btn_GroupTitles.TextID = 93116;               // COA - Group titles
            this.line_FinancialStatement_top.TextID = 93275;   // Financial Statement properties
        }

        /// <summary>
        /// Creates and lays out every control. Inside pnl_Main the five Top-docked panels stack in
        /// reverse order of adding, so COA sits at 0 (height 99), then fiscal year at 99 (67),
        /// previous year at 166 (70), budget at 236 (95) and options at 331 (130). In pnl_Fill the
        /// main, cost-center and financial-statement panels are docked Left side by side; the
        /// constructor later hides, moves or resizes them per type.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_ShowPercentagesInAccounts = new TzCheckBox();
            this.chb_ShowQuorterBudget = new TzCheckBox();
            this.chb_IncludeInactiveAccounts = new TzCheckBox();
            this.chb_IncludeAccountCode = new TzCheckBox();
            this.lbl_CostCenter7 = new TzLabel();
            this.be_CostCenter7 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter6 = new TzLabel();
            this.be_CostCenter6 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter5 = new TzLabel();
            this.be_CostCenter5 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter4 = new TzLabel();
            this.be_CostCenter4 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter3 = new TzLabel();
            this.be_CostCenter3 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter2 = new TzLabel();
            this.be_CostCenter2 = new TzCostCenterButtonEdit();
            this.lbl_CostCenter1 = new TzLabel();
            this.be_CostCenter1 = new TzCostCenterButtonEdit();
            this.line_costCenter = new Line();
            this.chb_IncPrevYear = new TzCheckBox();
            this.dates_COA_Budget = new TzDatesFromTo();
            this.dates_COA_PY = new TzDatesFromTo();
            this.dates_COA_FY = new TzDatesFromTo();
            this.chb_IncludeZeroBalanceAccounts = new TzCheckBox();
            this.chb_IncludeInvisibleItems = new TzCheckBox();
            this.chb_IncludeZeroCounters = new TzCheckBox();
            this.chb_IncludeEmptyAccounts = new TzCheckBox();
            this.lbl_COA = new TzLabel();
            this.cmb_COA = new TzComboBox();
            this.cmb_AccountArea = new TzComboBox();
            this.cmb_View = new TzComboBox();
            this.lbl_AccArea = new TzLabel();
            this.lbl_View = new TzLabel();
            this.cmb_Budget = new TzComboBox();
            this.lbl_Budget = new TzLabel();
            this.btn_GroupTitles = new TzButton();
            this.line_COA = new Line();
            this.line_FY = new Line();
            this.line_PFY = new Line();
            this.line_Budget = new Line();
            this.chb_IncludeZeroBalanceGroups = new TzCheckBox();
            this.pnl_CostCenter = new TzPanel();
            this.pnl_COA = new TzPanel();
            this.pnl_FiscalYear = new TzPanel();
            this.pnl_PrevFiscalYear = new TzPanel();
            this.pnl_Main = new TzPanel();
            this.pnl_Diff = new TzPanel();
            this.chb_UseDiff = new TzCheckBox();
            this.chb_UseFC = new TzCheckBox();
            this.pnl_Budget = new TzPanel();
            this.chb_Incl_Budget = new TzCheckBox();
            this.control_FinancialStatement = new TzFinancialStatementControl();
            this.pnl_FinancialStatement = new Panel();
            this.line_FinancialStatement_bottom = new Line();
            this.line_FinancialStatement_top = new Line();
            this.pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.de_StartPageNumber)).BeginInit();
            this.pnl_AdditionalTitle.SuspendLayout();
            this.pnl_CostCenter.SuspendLayout();
            this.pnl_COA.SuspendLayout();
            this.pnl_FiscalYear.SuspendLayout();
            this.pnl_PrevFiscalYear.SuspendLayout();
            this.pnl_Main.SuspendLayout();
            this.pnl_Diff.SuspendLayout();
            this.pnl_Budget.SuspendLayout();
            this.pnl_FinancialStatement.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.pnl_FinancialStatement);
            this.pnl_Fill.Controls.Add(this.pnl_CostCenter);
            this.pnl_Fill.Controls.Add(this.pnl_Main);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(776, 471);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_AdditionalTitle, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_Main, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_CostCenter, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_FinancialStatement, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(717, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(600, 10);
            // 
            // chb_ShowPercentagesInAccounts
            // 
            this.chb_ShowPercentagesInAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ShowPercentagesInAccounts.Location = new System.Drawing.Point(5, 75);
            this.chb_ShowPercentagesInAccounts.Name = "chb_ShowPercentagesInAccounts";
            this.chb_ShowPercentagesInAccounts.Size = new System.Drawing.Size(184, 24);
            this.chb_ShowPercentagesInAccounts.TabIndex = 77;
            this.chb_ShowPercentagesInAccounts.TabStop = false;
            this.chb_ShowPercentagesInAccounts.Text = "Show Percentages in Accounts";
            this.chb_ShowPercentagesInAccounts.TextID = 0;
            // 
            // chb_ShowQuorterBudget
            // 
            this.chb_ShowQuorterBudget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ShowQuorterBudget.Location = new System.Drawing.Point(5, 51);
            this.chb_ShowQuorterBudget.Name = "chb_ShowQuorterBudget";
            this.chb_ShowQuorterBudget.Size = new System.Drawing.Size(190, 24);
            this.chb_ShowQuorterBudget.TabIndex = 76;
            this.chb_ShowQuorterBudget.TabStop = false;
            this.chb_ShowQuorterBudget.Text = "Show Quarter Budget";
            this.chb_ShowQuorterBudget.TextID = 0;
            // 
            // chb_IncludeInactiveAccounts
            // 
            this.chb_IncludeInactiveAccounts.AutoSize = true;
            this.chb_IncludeInactiveAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeInactiveAccounts.Location = new System.Drawing.Point(208, 27);
            this.chb_IncludeInactiveAccounts.Name = "chb_IncludeInactiveAccounts";
            this.chb_IncludeInactiveAccounts.Size = new System.Drawing.Size(150, 18);
            this.chb_IncludeInactiveAccounts.TabIndex = 75;
            this.chb_IncludeInactiveAccounts.TabStop = false;
            this.chb_IncludeInactiveAccounts.Text = "Include Inactiv Accounts";
            this.chb_IncludeInactiveAccounts.TextID = 0;
            // 
            // chb_IncludeAccountCode
            // 
            this.chb_IncludeAccountCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeAccountCode.Location = new System.Drawing.Point(5, 27);
            this.chb_IncludeAccountCode.Name = "chb_IncludeAccountCode";
            this.chb_IncludeAccountCode.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeAccountCode.TabIndex = 74;
            this.chb_IncludeAccountCode.TabStop = false;
            this.chb_IncludeAccountCode.Text = "Include Account Code";
            this.chb_IncludeAccountCode.TextID = 0;
            // 
            // lbl_CostCenter7
            // 
            this.lbl_CostCenter7.AutoEllipsis = true;
            this.lbl_CostCenter7.Location = new System.Drawing.Point(20, 195);
            this.lbl_CostCenter7.Name = "lbl_CostCenter7";
            this.lbl_CostCenter7.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter7.TabIndex = 70;
            this.lbl_CostCenter7.Text = "Cost Center 7";
            this.lbl_CostCenter7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter7.TextID = 0;
            this.lbl_CostCenter7.TooltipText = "";
            // 
            // be_CostCenter7
            // 
            this.be_CostCenter7.ButtonText = "...";
            this.be_CostCenter7.ButtonWidth = 29;
            this.be_CostCenter7.ButtonWidthPercent = 23;
            this.be_CostCenter7.Caption = "Cost Centers";
            this.be_CostCenter7.DefaultColumnIndex = 0;
            this.be_CostCenter7.DefaultValue = null;
            this.be_CostCenter7.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter7.EditText = "";
            this.be_CostCenter7.FixedButton = false;
            this.be_CostCenter7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter7.IsBindingGrid = false;
            this.be_CostCenter7.Location = new System.Drawing.Point(186, 195);
            this.be_CostCenter7.Name = "be_CostCenter7";
            this.be_CostCenter7.ReadOnly = false;
            this.be_CostCenter7.Selectable = true;
            this.be_CostCenter7.SelectedItem = null;
            this.be_CostCenter7.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter7.TabIndex = 71;
            this.be_CostCenter7.UpdateDataHandler = null;
            this.be_CostCenter7.Value = null;
            // 
            // lbl_CostCenter6
            // 
            this.lbl_CostCenter6.AutoEllipsis = true;
            this.lbl_CostCenter6.Location = new System.Drawing.Point(20, 163);
            this.lbl_CostCenter6.Name = "lbl_CostCenter6";
            this.lbl_CostCenter6.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter6.TabIndex = 68;
            this.lbl_CostCenter6.Text = "Cost Center 6";
            this.lbl_CostCenter6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter6.TextID = 0;
            this.lbl_CostCenter6.TooltipText = "";
            // 
            // be_CostCenter6
            // 
            this.be_CostCenter6.ButtonText = "...";
            this.be_CostCenter6.ButtonWidth = 29;
            this.be_CostCenter6.ButtonWidthPercent = 23;
            this.be_CostCenter6.Caption = "Cost Centers";
            this.be_CostCenter6.DefaultColumnIndex = 0;
            this.be_CostCenter6.DefaultValue = null;
            this.be_CostCenter6.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter6.EditText = "";
            this.be_CostCenter6.FixedButton = false;
            this.be_CostCenter6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter6.IsBindingGrid = false;
            this.be_CostCenter6.Location = new System.Drawing.Point(186, 163);
            this.be_CostCenter6.Name = "be_CostCenter6";
            this.be_CostCenter6.ReadOnly = false;
            this.be_CostCenter6.Selectable = true;
            this.be_CostCenter6.SelectedItem = null;
            this.be_CostCenter6.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter6.TabIndex = 69;
            this.be_CostCenter6.UpdateDataHandler = null;
            this.be_CostCenter6.Value = null;
            // 
            // lbl_CostCenter5
            // 
            this.lbl_CostCenter5.AutoEllipsis = true;
            this.lbl_CostCenter5.Location = new System.Drawing.Point(20, 132);
            this.lbl_CostCenter5.Name = "lbl_CostCenter5";
            this.lbl_CostCenter5.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter5.TabIndex = 66;
            this.lbl_CostCenter5.Text = "Cost Center 5";
            this.lbl_CostCenter5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter5.TextID = 0;
            this.lbl_CostCenter5.TooltipText = "";
            // 
            // be_CostCenter5
            // 
            this.be_CostCenter5.ButtonText = "...";
            this.be_CostCenter5.ButtonWidth = 29;
            this.be_CostCenter5.ButtonWidthPercent = 23;
            this.be_CostCenter5.Caption = "Cost Centers";
            this.be_CostCenter5.DefaultColumnIndex = 0;
            this.be_CostCenter5.DefaultValue = null;
            this.be_CostCenter5.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter5.EditText = "";
            this.be_CostCenter5.FixedButton = false;
            this.be_CostCenter5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter5.IsBindingGrid = false;
            this.be_CostCenter5.Location = new System.Drawing.Point(186, 132);
            this.be_CostCenter5.Name = "be_CostCenter5";
            this.be_CostCenter5.ReadOnly = false;
            this.be_CostCenter5.Selectable = true;
            this.be_CostCenter5.SelectedItem = null;
            this.be_CostCenter5.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter5.TabIndex = 67;
            this.be_CostCenter5.UpdateDataHandler = null;
            this.be_CostCenter5.Value = null;
            // 
            // lbl_CostCenter4
            // 
            this.lbl_CostCenter4.AutoEllipsis = true;
            this.lbl_CostCenter4.Location = new System.Drawing.Point(20, 99);
            this.lbl_CostCenter4.Name = "lbl_CostCenter4";
            this.lbl_CostCenter4.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter4.TabIndex = 64;
            this.lbl_CostCenter4.Text = "Cost Center 4";
            this.lbl_CostCenter4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter4.TextID = 0;
            this.lbl_CostCenter4.TooltipText = "";
            // 
            // be_CostCenter4
            // 
            this.be_CostCenter4.ButtonText = "...";
            this.be_CostCenter4.ButtonWidth = 29;
            this.be_CostCenter4.ButtonWidthPercent = 23;
            this.be_CostCenter4.Caption = "Cost Centers";
            this.be_CostCenter4.DefaultColumnIndex = 0;
            this.be_CostCenter4.DefaultValue = null;
            this.be_CostCenter4.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter4.EditText = "";
            this.be_CostCenter4.FixedButton = false;
            this.be_CostCenter4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter4.IsBindingGrid = false;
            this.be_CostCenter4.Location = new System.Drawing.Point(186, 99);
            this.be_CostCenter4.Name = "be_CostCenter4";
            this.be_CostCenter4.ReadOnly = false;
            this.be_CostCenter4.Selectable = true;
            this.be_CostCenter4.SelectedItem = null;
            this.be_CostCenter4.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter4.TabIndex = 65;
            this.be_CostCenter4.UpdateDataHandler = null;
            this.be_CostCenter4.Value = null;
            // 
            // lbl_CostCenter3
            // 
            this.lbl_CostCenter3.AutoEllipsis = true;
            this.lbl_CostCenter3.Location = new System.Drawing.Point(20, 67);
            this.lbl_CostCenter3.Name = "lbl_CostCenter3";
            this.lbl_CostCenter3.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter3.TabIndex = 62;
            this.lbl_CostCenter3.Text = "Cost Center 3";
            this.lbl_CostCenter3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter3.TextID = 0;
            this.lbl_CostCenter3.TooltipText = "";
            // 
            // be_CostCenter3
            // 
            this.be_CostCenter3.ButtonText = "...";
            this.be_CostCenter3.ButtonWidth = 29;
            this.be_CostCenter3.ButtonWidthPercent = 23;
            this.be_CostCenter3.Caption = "Cost Centers";
            this.be_CostCenter3.DefaultColumnIndex = 0;
            this.be_CostCenter3.DefaultValue = null;
            this.be_CostCenter3.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter3.EditText = "";
            this.be_CostCenter3.FixedButton = false;
            this.be_CostCenter3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter3.IsBindingGrid = false;
            this.be_CostCenter3.Location = new System.Drawing.Point(186, 67);
            this.be_CostCenter3.Name = "be_CostCenter3";
            this.be_CostCenter3.ReadOnly = false;
            this.be_CostCenter3.Selectable = true;
            this.be_CostCenter3.SelectedItem = null;
            this.be_CostCenter3.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter3.TabIndex = 63;
            this.be_CostCenter3.UpdateDataHandler = null;
            this.be_CostCenter3.Value = null;
            // 
            // lbl_CostCenter2
            // 
            this.lbl_CostCenter2.AutoEllipsis = true;
            this.lbl_CostCenter2.Location = new System.Drawing.Point(20, 35);
            this.lbl_CostCenter2.Name = "lbl_CostCenter2";
            this.lbl_CostCenter2.Size = new System.Drawing.Size(160, 23);
            this.lbl_CostCenter2.TabIndex = 60;
            this.lbl_CostCenter2.Text = "Cost Center 2";
            this.lbl_CostCenter2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter2.TextID = 0;
            this.lbl_CostCenter2.TooltipText = "";
            // 
            // be_CostCenter2
            // 
            this.be_CostCenter2.ButtonText = "...";
            this.be_CostCenter2.ButtonWidth = 29;
            this.be_CostCenter2.ButtonWidthPercent = 23;
            this.be_CostCenter2.Caption = "Cost Centers";
            this.be_CostCenter2.DefaultColumnIndex = 0;
            this.be_CostCenter2.DefaultValue = null;
            this.be_CostCenter2.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter2.EditText = "";
            this.be_CostCenter2.FixedButton = false;
            this.be_CostCenter2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter2.IsBindingGrid = false;
            this.be_CostCenter2.Location = new System.Drawing.Point(186, 35);
            this.be_CostCenter2.Name = "be_CostCenter2";
            this.be_CostCenter2.ReadOnly = false;
            this.be_CostCenter2.Selectable = true;
            this.be_CostCenter2.SelectedItem = null;
            this.be_CostCenter2.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter2.TabIndex = 61;
            this.be_CostCenter2.UpdateDataHandler = null;
            this.be_CostCenter2.Value = null;
            // 
            // lbl_CostCenter1
            // 
            this.lbl_CostCenter1.AutoEllipsis = true;
            this.lbl_CostCenter1.AutoSize = true;
            this.lbl_CostCenter1.Location = new System.Drawing.Point(20, 3);
            this.lbl_CostCenter1.Name = "lbl_CostCenter1";
            this.lbl_CostCenter1.Size = new System.Drawing.Size(71, 13);
            this.lbl_CostCenter1.TabIndex = 58;
            this.lbl_CostCenter1.Text = "Cost Center 1";
            this.lbl_CostCenter1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_CostCenter1.TextID = 0;
            this.lbl_CostCenter1.TooltipText = "";
            // 
            // be_CostCenter1
            // 
            this.be_CostCenter1.ButtonText = "...";
            this.be_CostCenter1.ButtonWidth = 29;
            this.be_CostCenter1.ButtonWidthPercent = 23;
            this.be_CostCenter1.Caption = "Cost Centers";
            this.be_CostCenter1.DefaultColumnIndex = 0;
            this.be_CostCenter1.DefaultValue = null;
            this.be_CostCenter1.EditStyle = PelriDor.TzButtonEditStyle.DropDownList;
            this.be_CostCenter1.EditText = "";
            this.be_CostCenter1.FixedButton = false;
            this.be_CostCenter1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter1.IsBindingGrid = false;
            this.be_CostCenter1.Location = new System.Drawing.Point(186, 3);
            this.be_CostCenter1.Name = "be_CostCenter1";
            this.be_CostCenter1.ReadOnly = false;
            this.be_CostCenter1.Selectable = true;
            this.be_CostCenter1.SelectedItem = null;
            this.be_CostCenter1.Size = new System.Drawing.Size(128, 20);
            this.be_CostCenter1.TabIndex = 59;
            this.be_CostCenter1.UpdateDataHandler = null;
            this.be_CostCenter1.Value = null;
            // 
            // line_costCenter
            // 
            this.line_costCenter.Caption = "";
            this.line_costCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.line_costCenter.LineColor = System.Drawing.Color.Gray;
            this.line_costCenter.LineOrientation = PelriDor.LineOrientation.Vertical;
            this.line_costCenter.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_costCenter.LineWidth = 1;
            this.line_costCenter.Location = new System.Drawing.Point(0, 0);
            this.line_costCenter.Name = "line_costCenter";
            this.line_costCenter.Size = new System.Drawing.Size(14, 471);
            this.line_costCenter.TabIndex = 73;
            this.line_costCenter.TextID = 0;
            // 
            // chb_IncPrevYear
            // 
            this.chb_IncPrevYear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncPrevYear.Location = new System.Drawing.Point(192, 2);
            this.chb_IncPrevYear.Name = "chb_IncPrevYear";
            this.chb_IncPrevYear.Size = new System.Drawing.Size(240, 24);
            this.chb_IncPrevYear.TabIndex = 72;
            this.chb_IncPrevYear.TabStop = false;
            this.chb_IncPrevYear.Text = "Include Previous Fiscal Year";
            this.chb_IncPrevYear.TextID = 0;
            // 
            // dates_COA_Budget
            // 
            this.dates_COA_Budget.BackColor = System.Drawing.SystemColors.Control;
            this.dates_COA_Budget.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_COA_Budget.DateFYFrom = new System.DateTime(((long) (0)));
            this.dates_COA_Budget.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_Budget.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_COA_Budget.IsFiscalYear = false;
            this.dates_COA_Budget.Label = "Whole Fiscal Year";
            this.dates_COA_Budget.Location = new System.Drawing.Point(0, 33);
            this.dates_COA_Budget.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_Budget.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_COA_Budget.Name = "dates_COA_Budget";
            this.dates_COA_Budget.Size = new System.Drawing.Size(496, 64);
            this.dates_COA_Budget.TabIndex = 53;
            // 
            // dates_COA_PY
            // 
            this.dates_COA_PY.BackColor = System.Drawing.SystemColors.Control;
            this.dates_COA_PY.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_COA_PY.DateFYFrom = new System.DateTime(((long) (0)));
            this.dates_COA_PY.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_PY.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_COA_PY.IsFiscalYear = false;
            this.dates_COA_PY.Label = "Whole Previous Fiscal Year";
            this.dates_COA_PY.Location = new System.Drawing.Point(0, 2);
            this.dates_COA_PY.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_PY.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_COA_PY.Name = "dates_COA_PY";
            this.dates_COA_PY.Size = new System.Drawing.Size(496, 64);
            this.dates_COA_PY.TabIndex = 50;
            // 
            // dates_COA_FY
            // 
            this.dates_COA_FY.BackColor = System.Drawing.SystemColors.Control;
            this.dates_COA_FY.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_COA_FY.DateFYFrom = new System.DateTime(((long) (0)));
            this.dates_COA_FY.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_FY.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_COA_FY.IsFiscalYear = false;
            this.dates_COA_FY.Label = "Whole Fiscal Year";
            this.dates_COA_FY.Location = new System.Drawing.Point(-1, 0);
            this.dates_COA_FY.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_COA_FY.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_COA_FY.Name = "dates_COA_FY";
            this.dates_COA_FY.Size = new System.Drawing.Size(496, 64);
            this.dates_COA_FY.TabIndex = 49;
            // 
            // chb_IncludeZeroBalanceAccounts
            // 
            this.chb_IncludeZeroBalanceAccounts.AutoSize = true;
            this.chb_IncludeZeroBalanceAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceAccounts.Location = new System.Drawing.Point(208, 3);
            this.chb_IncludeZeroBalanceAccounts.Name = "chb_IncludeZeroBalanceAccounts";
            this.chb_IncludeZeroBalanceAccounts.Size = new System.Drawing.Size(182, 18);
            this.chb_IncludeZeroBalanceAccounts.TabIndex = 55;
            this.chb_IncludeZeroBalanceAccounts.TabStop = false;
            this.chb_IncludeZeroBalanceAccounts.Text = "Include Zero Balance Accounts";
            this.chb_IncludeZeroBalanceAccounts.TextID = 0;
            // 
            // chb_IncludeInvisibleItems
            // 
            this.chb_IncludeInvisibleItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeInvisibleItems.Location = new System.Drawing.Point(5, 51);
            this.chb_IncludeInvisibleItems.Name = "chb_IncludeInvisibleItems";
            this.chb_IncludeInvisibleItems.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeInvisibleItems.TabIndex = 56;
            this.chb_IncludeInvisibleItems.TabStop = false;
            this.chb_IncludeInvisibleItems.Text = "Include Invisible Items";
            this.chb_IncludeInvisibleItems.TextID = 0;
            // 
            // chb_IncludeZeroCounters
            // 
            this.chb_IncludeZeroCounters.AutoSize = true;
            this.chb_IncludeZeroCounters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroCounters.Location = new System.Drawing.Point(208, 51);
            this.chb_IncludeZeroCounters.Name = "chb_IncludeZeroCounters";
            this.chb_IncludeZeroCounters.Size = new System.Drawing.Size(177, 18);
            this.chb_IncludeZeroCounters.TabIndex = 57;
            this.chb_IncludeZeroCounters.TabStop = false;
            this.chb_IncludeZeroCounters.Text = "Include Zero Counters/Results";
            this.chb_IncludeZeroCounters.TextID = 0;
            // 
            // chb_IncludeEmptyAccounts
            // 
            this.chb_IncludeEmptyAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeEmptyAccounts.Location = new System.Drawing.Point(5, 3);
            this.chb_IncludeEmptyAccounts.Name = "chb_IncludeEmptyAccounts";
            this.chb_IncludeEmptyAccounts.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeEmptyAccounts.TabIndex = 54;
            this.chb_IncludeEmptyAccounts.TabStop = false;
            this.chb_IncludeEmptyAccounts.Text = "Include Empty Accounts";
            this.chb_IncludeEmptyAccounts.TextID = 0;
            // 
            // lbl_COA
            // 
            this.lbl_COA.AutoEllipsis = true;
            this.lbl_COA.AutoSize = true;
            this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_COA.Location = new System.Drawing.Point(3, 9);
            this.lbl_COA.Name = "lbl_COA";
            this.lbl_COA.Size = new System.Drawing.Size(29, 13);
            this.lbl_COA.TabIndex = 43;
            this.lbl_COA.Text = "COA";
            this.lbl_COA.TextID = 0;
            this.lbl_COA.TooltipText = "";
            // 
            // cmb_COA
            // 
            this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_COA.IsLocalizableItems = true;
            this.cmb_COA.Location = new System.Drawing.Point(116, 6);
            this.cmb_COA.Name = "cmb_COA";
            this.cmb_COA.Size = new System.Drawing.Size(248, 21);
            this.cmb_COA.TabIndex = 44;
            // 
            // cmb_AccountArea
            // 
            this.cmb_AccountArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_AccountArea.IsLocalizableItems = true;
            this.cmb_AccountArea.Location = new System.Drawing.Point(116, 68);
            this.cmb_AccountArea.Name = "cmb_AccountArea";
            this.cmb_AccountArea.Size = new System.Drawing.Size(248, 21);
            this.cmb_AccountArea.TabIndex = 48;
            // 
            // cmb_View
            // 
            this.cmb_View.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_View.IsLocalizableItems = true;
            this.cmb_View.Location = new System.Drawing.Point(116, 37);
            this.cmb_View.Name = "cmb_View";
            this.cmb_View.Size = new System.Drawing.Size(248, 21);
            this.cmb_View.TabIndex = 46;
            // 
            // lbl_AccArea
            // 
            this.lbl_AccArea.AutoEllipsis = true;
            this.lbl_AccArea.AutoSize = true;
            this.lbl_AccArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_AccArea.Location = new System.Drawing.Point(3, 72);
            this.lbl_AccArea.Name = "lbl_AccArea";
            this.lbl_AccArea.Size = new System.Drawing.Size(72, 13);
            this.lbl_AccArea.TabIndex = 47;
            this.lbl_AccArea.Text = "Account Area";
            this.lbl_AccArea.TextID = 0;
            this.lbl_AccArea.TooltipText = "";
            // 
            // lbl_View
            // 
            this.lbl_View.AutoEllipsis = true;
            this.lbl_View.AutoSize = true;
            this.lbl_View.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_View.Location = new System.Drawing.Point(3, 40);
            this.lbl_View.Name = "lbl_View";
            this.lbl_View.Size = new System.Drawing.Size(30, 13);
            this.lbl_View.TabIndex = 45;
            this.lbl_View.Text = "View";
            this.lbl_View.TextID = 0;
            this.lbl_View.TooltipText = "";
            // 
            // cmb_Budget
            // 
            this.cmb_Budget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Budget.IsLocalizableItems = true;
            this.cmb_Budget.Location = new System.Drawing.Point(116, 4);
            this.cmb_Budget.Name = "cmb_Budget";
            this.cmb_Budget.Size = new System.Drawing.Size(248, 21);
            this.cmb_Budget.TabIndex = 52;
            // 
            // lbl_Budget
            // 
            this.lbl_Budget.AutoEllipsis = true;
            this.lbl_Budget.AutoSize = true;
            this.lbl_Budget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_Budget.Location = new System.Drawing.Point(11, 7);
            this.lbl_Budget.Name = "lbl_Budget";
            this.lbl_Budget.Size = new System.Drawing.Size(41, 13);
            this.lbl_Budget.TabIndex = 51;
            this.lbl_Budget.Text = "Budget";
            this.lbl_Budget.TextID = 0;
            this.lbl_Budget.TooltipText = "";
            // 
            // btn_GroupTitles
            // 
            this.btn_GroupTitles.BackColor = System.Drawing.SystemColors.Control;
            this.btn_GroupTitles.Location = new System.Drawing.Point(208, 105);
            this.btn_GroupTitles.Name = "btn_GroupTitles";
            this.btn_GroupTitles.Size = new System.Drawing.Size(156, 23);
            this.btn_GroupTitles.TabIndex = 78;
            this.btn_GroupTitles.Text = "Group Titles";
            this.btn_GroupTitles.TextID = 0;
            this.btn_GroupTitles.TooltipText = "";
            this.btn_GroupTitles.UseVisualStyleBackColor = true;
            this.btn_GroupTitles.Click += new System.EventHandler(this.btn_GroupTitles_Click);
            // 
            // line_COA
            // 
            this.line_COA.Caption = "";
            this.line_COA.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line_COA.LineColor = System.Drawing.Color.Gray;
            this.line_COA.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_COA.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_COA.LineWidth = 1;
            this.line_COA.Location = new System.Drawing.Point(0, 89);
            this.line_COA.Name = "line_COA";
            this.line_COA.Size = new System.Drawing.Size(459, 10);
            this.line_COA.TabIndex = 79;
            this.line_COA.TextID = 0;
            // 
            // line_FY
            // 
            this.line_FY.Caption = "";
            this.line_FY.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line_FY.LineColor = System.Drawing.Color.Gray;
            this.line_FY.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_FY.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_FY.LineWidth = 1;
            this.line_FY.Location = new System.Drawing.Point(0, 57);
            this.line_FY.Name = "line_FY";
            this.line_FY.Size = new System.Drawing.Size(459, 10);
            this.line_FY.TabIndex = 80;
            this.line_FY.TextID = 0;
            // 
            // line_PFY
            // 
            this.line_PFY.Caption = "";
            this.line_PFY.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line_PFY.LineColor = System.Drawing.Color.Gray;
            this.line_PFY.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_PFY.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_PFY.LineWidth = 1;
            this.line_PFY.Location = new System.Drawing.Point(0, 60);
            this.line_PFY.Name = "line_PFY";
            this.line_PFY.Size = new System.Drawing.Size(459, 10);
            this.line_PFY.TabIndex = 81;
            this.line_PFY.TextID = 0;
            // 
            // line_Budget
            // 
            this.line_Budget.Caption = "";
            this.line_Budget.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.line_Budget.LineColor = System.Drawing.Color.Gray;
            this.line_Budget.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_Budget.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_Budget.LineWidth = 1;
            this.line_Budget.Location = new System.Drawing.Point(0, 91);
            this.line_Budget.Name = "line_Budget";
            this.line_Budget.Size = new System.Drawing.Size(459, 4);
            this.line_Budget.TabIndex = 82;
            this.line_Budget.TextID = 0;
            // 
            // chb_IncludeZeroBalanceGroups
            // 
            this.chb_IncludeZeroBalanceGroups.AutoSize = true;
            this.chb_IncludeZeroBalanceGroups.Checked = true;
            this.chb_IncludeZeroBalanceGroups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_IncludeZeroBalanceGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceGroups.Location = new System.Drawing.Point(208, 75);
            this.chb_IncludeZeroBalanceGroups.Name = "chb_IncludeZeroBalanceGroups";
            this.chb_IncludeZeroBalanceGroups.Size = new System.Drawing.Size(171, 18);
            this.chb_IncludeZeroBalanceGroups.TabIndex = 83;
            this.chb_IncludeZeroBalanceGroups.TabStop = false;
            this.chb_IncludeZeroBalanceGroups.Text = "Include Zero Balance Groups";
            this.chb_IncludeZeroBalanceGroups.TextID = 0;
            // 
            // pnl_CostCenter
            // 
            this.pnl_CostCenter.Controls.Add(this.line_costCenter);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter7);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter1);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter1);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter2);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter2);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter3);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter3);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter4);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter4);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter5);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter7);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter5);
            this.pnl_CostCenter.Controls.Add(this.be_CostCenter6);
            this.pnl_CostCenter.Controls.Add(this.lbl_CostCenter6);
            this.pnl_CostCenter.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_CostCenter.Location = new System.Drawing.Point(459, 0);
            this.pnl_CostCenter.Name = "pnl_CostCenter";
            this.pnl_CostCenter.Size = new System.Drawing.Size(319, 471);
            this.pnl_CostCenter.TabIndex = 84;
            // 
            // pnl_COA
            // 
            this.pnl_COA.Controls.Add(this.line_COA);
            this.pnl_COA.Controls.Add(this.cmb_AccountArea);
            this.pnl_COA.Controls.Add(this.lbl_View);
            this.pnl_COA.Controls.Add(this.lbl_AccArea);
            this.pnl_COA.Controls.Add(this.cmb_View);
            this.pnl_COA.Controls.Add(this.cmb_COA);
            this.pnl_COA.Controls.Add(this.lbl_COA);
            this.pnl_COA.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_COA.Location = new System.Drawing.Point(0, 0);
            this.pnl_COA.Name = "pnl_COA";
            this.pnl_COA.Size = new System.Drawing.Size(459, 99);
            this.pnl_COA.TabIndex = 85;
            // 
            // pnl_FiscalYear
            // 
            this.pnl_FiscalYear.Controls.Add(this.line_FY);
            this.pnl_FiscalYear.Controls.Add(this.dates_COA_FY);
            this.pnl_FiscalYear.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_FiscalYear.Location = new System.Drawing.Point(0, 99);
            this.pnl_FiscalYear.Name = "pnl_FiscalYear";
            this.pnl_FiscalYear.Size = new System.Drawing.Size(459, 67);
            this.pnl_FiscalYear.TabIndex = 86;
            // 
            // pnl_PrevFiscalYear
            // 
            this.pnl_PrevFiscalYear.Controls.Add(this.line_PFY);
            this.pnl_PrevFiscalYear.Controls.Add(this.chb_IncPrevYear);
            this.pnl_PrevFiscalYear.Controls.Add(this.dates_COA_PY);
            this.pnl_PrevFiscalYear.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_PrevFiscalYear.Location = new System.Drawing.Point(0, 166);
            this.pnl_PrevFiscalYear.Name = "pnl_PrevFiscalYear";
            this.pnl_PrevFiscalYear.Size = new System.Drawing.Size(459, 70);
            this.pnl_PrevFiscalYear.TabIndex = 87;
            // 
            // pnl_Main
            // 
            this.pnl_Main.Controls.Add(this.pnl_Diff);
            this.pnl_Main.Controls.Add(this.pnl_Budget);
            this.pnl_Main.Controls.Add(this.pnl_PrevFiscalYear);
            this.pnl_Main.Controls.Add(this.pnl_FiscalYear);
            this.pnl_Main.Controls.Add(this.pnl_COA);
            this.pnl_Main.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnl_Main.Location = new System.Drawing.Point(0, 0);
            this.pnl_Main.Name = "pnl_Main";
            this.pnl_Main.Size = new System.Drawing.Size(459, 471);
            this.pnl_Main.TabIndex = 88;
            // 
            // pnl_Diff
            // 
            this.pnl_Diff.Controls.Add(this.chb_UseDiff);
            this.pnl_Diff.Controls.Add(this.btn_GroupTitles);
            this.pnl_Diff.Controls.Add(this.chb_IncludeEmptyAccounts);
            this.pnl_Diff.Controls.Add(this.chb_IncludeZeroCounters);
            this.pnl_Diff.Controls.Add(this.chb_IncludeInvisibleItems);
            this.pnl_Diff.Controls.Add(this.chb_IncludeZeroBalanceGroups);
            this.pnl_Diff.Controls.Add(this.chb_IncludeZeroBalanceAccounts);
            this.pnl_Diff.Controls.Add(this.chb_IncludeAccountCode);
            this.pnl_Diff.Controls.Add(this.chb_ShowPercentagesInAccounts);
            this.pnl_Diff.Controls.Add(this.chb_IncludeInactiveAccounts);
            this.pnl_Diff.Controls.Add(this.chb_ShowQuorterBudget);
            this.pnl_Diff.Controls.Add(this.chb_UseFC);
            this.pnl_Diff.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Diff.Location = new System.Drawing.Point(0, 331);
            this.pnl_Diff.Name = "pnl_Diff";
            this.pnl_Diff.Size = new System.Drawing.Size(459, 130);
            this.pnl_Diff.TabIndex = 90;
            // 
            // chb_UseDiff
            // 
            this.chb_UseDiff.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_UseDiff.Location = new System.Drawing.Point(5, 98);
            this.chb_UseDiff.Name = "chb_UseDiff";
            this.chb_UseDiff.Size = new System.Drawing.Size(184, 24);
            this.chb_UseDiff.TabIndex = 84;
            this.chb_UseDiff.TabStop = false;
            this.chb_UseDiff.Text = "Include Difference";
            this.chb_UseDiff.TextID = 0;
            this.chb_UseDiff.Visible = false;
            // 
            // chb_UseFC
            // 
            this.chb_UseFC.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_UseFC.Location = new System.Drawing.Point(208, 98);
            this.chb_UseFC.Name = "chb_UseFC";
            this.chb_UseFC.Size = new System.Drawing.Size(184, 24);
            this.chb_UseFC.TabIndex = 85;
            this.chb_UseFC.TabStop = false;
            this.chb_UseFC.Text = "Include Foreign Currency";
            this.chb_UseFC.TextID = 0;
            this.chb_UseFC.Visible = false;
            // 
            // pnl_Budget
            // 
            this.pnl_Budget.Controls.Add(this.chb_Incl_Budget);
            this.pnl_Budget.Controls.Add(this.line_Budget);
            this.pnl_Budget.Controls.Add(this.dates_COA_Budget);
            this.pnl_Budget.Controls.Add(this.lbl_Budget);
            this.pnl_Budget.Controls.Add(this.cmb_Budget);
            this.pnl_Budget.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Budget.Location = new System.Drawing.Point(0, 236);
            this.pnl_Budget.Name = "pnl_Budget";
            this.pnl_Budget.Size = new System.Drawing.Size(459, 95);
            this.pnl_Budget.TabIndex = 89;
            // 
            // chb_Incl_Budget
            // 
            this.chb_Incl_Budget.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_Incl_Budget.Location = new System.Drawing.Point(192, 31);
            this.chb_Incl_Budget.Name = "chb_Incl_Budget";
            this.chb_Incl_Budget.Size = new System.Drawing.Size(240, 24);
            this.chb_Incl_Budget.TabIndex = 83;
            this.chb_Incl_Budget.TabStop = false;
            this.chb_Incl_Budget.Text = "Include Budget";
            this.chb_Incl_Budget.TextID = 0;
            this.chb_Incl_Budget.Visible = false;
            // 
            // control_FinancialStatement
            // 
            this.control_FinancialStatement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.control_FinancialStatement.Location = new System.Drawing.Point(0, 27);
            this.control_FinancialStatement.MinimumSize = new System.Drawing.Size(560, 360);
            this.control_FinancialStatement.Name = "control_FinancialStatement";
            this.control_FinancialStatement.Padding = new System.Windows.Forms.Padding(4);
            this.control_FinancialStatement.Size = new System.Drawing.Size(560, 434);
            this.control_FinancialStatement.TabIndex = 89;
            // 
            // pnl_FinancialStatement
            // 
            this.pnl_FinancialStatement.Controls.Add(this.control_FinancialStatement);
            this.pnl_FinancialStatement.Controls.Add(this.line_FinancialStatement_bottom);
            this.pnl_FinancialStatement.Controls.Add(this.line_FinancialStatement_top);
            this.pnl_FinancialStatement.Dock = DockStyle.Left;
            this.pnl_FinancialStatement.Location = new System.Drawing.Point(778, 0);
            this.pnl_FinancialStatement.Name = "pnl_FinancialStatement";
            this.pnl_FinancialStatement.Size = new System.Drawing.Size(200, 471);
            this.pnl_FinancialStatement.TabIndex = 74;
            // 
            // line_FinancialStatement_bottom
            // 
            this.line_FinancialStatement_bottom.Caption = "";
            this.line_FinancialStatement_bottom.Dock = DockStyle.Bottom;
            this.line_FinancialStatement_bottom.LineColor = System.Drawing.Color.Black;
            this.line_FinancialStatement_bottom.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_FinancialStatement_bottom.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_FinancialStatement_bottom.LineWidth = 1;
            this.line_FinancialStatement_bottom.Location = new System.Drawing.Point(0, 461);
            this.line_FinancialStatement_bottom.Name = "line_FinancialStatement_bottom";
            this.line_FinancialStatement_bottom.Size = new System.Drawing.Size(200, 10);
            this.line_FinancialStatement_bottom.TabIndex = 91;
            this.line_FinancialStatement_bottom.TextID = 0;
            // 
            // line_FinancialStatement_top
            // 
            this.line_FinancialStatement_top.Caption = "Financial Statement properties";
            this.line_FinancialStatement_top.Dock = DockStyle.Top;
            this.line_FinancialStatement_top.LineColor = System.Drawing.Color.Black;
            this.line_FinancialStatement_top.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line_FinancialStatement_top.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line_FinancialStatement_top.LineWidth = 1;
            this.line_FinancialStatement_top.Location = new System.Drawing.Point(0, 0);
            this.line_FinancialStatement_top.Name = "line_FinancialStatement_top";
            this.line_FinancialStatement_top.Size = new System.Drawing.Size(200, 27);
            this.line_FinancialStatement_top.TabIndex = 90;
            this.line_FinancialStatement_top.Text = "Financial Statement properties";
            this.line_FinancialStatement_top.TextID = 0;
            // 
            // TzReportCOAPropertiesControl
            // 
            this.Name = "TzReportCOAPropertiesControl";
            this.Size = new System.Drawing.Size(778, 500);
            this.pnl_Fill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.de_StartPageNumber)).EndInit();
            this.pnl_AdditionalTitle.ResumeLayout(false);
            this.pnl_AdditionalTitle.PerformLayout();
            this.pnl_CostCenter.ResumeLayout(false);
            this.pnl_CostCenter.PerformLayout();
            this.pnl_COA.ResumeLayout(false);
            this.pnl_COA.PerformLayout();
            this.pnl_FiscalYear.ResumeLayout(false);
            this.pnl_PrevFiscalYear.ResumeLayout(false);
            this.pnl_Main.ResumeLayout(false);
            this.pnl_Diff.ResumeLayout(false);
            this.pnl_Diff.PerformLayout();
            this.pnl_Budget.ResumeLayout(false);
            this.pnl_Budget.PerformLayout();
            this.pnl_FinancialStatement.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
