/*
 * Edits the settings of a chart-of-accounts report that compares up to three periods, moving them
 * between a saved report filter and the controls. Fill imports the filter from the base class's
 * dtFilter row, fills the combo boxes from the DataSet, and restores each saved choice. Selecting
 * a COA or a fiscal year raises a handler that rebuilds the dependent view or budget list, so Fill
 * must load dtCoaView, intCoaViewFID and list_Budget before it makes those selections.
 * FillReportFilter reads the controls back into a TzReportFilter_Coa_Periods, and
 * GetTableReportFilter turns that into a table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    public class TzReportCOAPeriodsPropertiesControl : TzBaseReportPropertiesControl
    {
        /// <summary>
        /// Saved view ID taken from the filter in Fill; -1 means no view. The COA handler reads it
        /// on every COA change to reselect that view if the new COA owns it.
        /// </summary>
        int intCoaViewFID = -1;

        /// <summary>
        /// Every budget from the AllBudgets table, across all fiscal years; the fiscal-year
        /// handlers copy from it only the budgets of the chosen year.
        /// </summary>
        List<TzBudgetDataRow> list_Budget = new List<TzBudgetDataRow>();

        /// <summary>
        /// Five group-title flags each, filled from titleBefore1..5 and titleAfter1..5 in Fill,
        /// edited in place by the group-titles dialog and written out by index 0..4 in
        /// FillReportFilter.
        /// </summary>
        List<bool> listGroupTitlesBefore = new List<bool>();
        List<bool> listGroupTitlesAfter = new List<bool>();

        #region Form Fields

        private TzDatesFromTo dates_Period1;
        private TzLabel lbl_COA;
        private TzComboBox cmb_COA;
        private TzComboBox cmb_AccountArea;
        private TzComboBox cmb_View;
        private TzLabel lbl_AccArea;
        private TzLabel lbl_View;
        private TzComboBox cmb_FiscalYear3;
        private TzLabel lbl_FiscalYear3;
        private TzComboBox cmb_FiscalYear2;
        private TzLabel lbl_FiscalYear2;
        private TzComboBox cmb_FiscalYear1;
        private TzLabel lbl_FiscalYear1;
        private TzComboBox cmb_Budget3;
        private TzComboBox cmb_Budget2;
        private TzComboBox cmb_Budget1;
        private TzPanel pnl_Period1;
        private Line line1;
        private TzCheckBox chb_BalanceCF1;
        private TzRadioButton rb_Budget1;
        private TzRadioButton rb_balance1;
        private TzPanel pnl_Period3;
        private Line line3;
        private TzCheckBox chb_BalanceCF3;
        private TzRadioButton rb_Budget3;
        private TzRadioButton rb_balance3;
        private TzDatesFromTo dates_Period3;
        private TzPanel pnl_Period2;
        private Line line2;
        private TzCheckBox chb_BalanceCF2;
        private TzRadioButton rb_Budget2;
        private TzRadioButton rb_balance2;
        private TzDatesFromTo dates_Period2;
        private TzCheckBox chb_ShowPercentagesInAccounts;
        private TzCheckBox chb_COA_IncluseInactive;
        private TzCheckBox chb_IncludeAccountCode;
        private TzCheckBox chb_IncludeZeroBalanceAccounts;
        private TzCheckBox chb_IncludeInvisibleItems;
        private TzCheckBox chb_IncludeZeroCounters;
        private TzCheckBox chb_IncludeEmptyAccounts;
        private TzButton btn_GroupTitles;
        private TzLocalizationString locAllAccountAreas;
        private TzLocalizationString locNoSpecialView;
        /// <summary>
        /// Kept from Fill so that cmb_COA_SelectedIndexChanged can filter views by the selected COA
        /// without the DataSet.
        /// </summary>
        private DataTable dtCoaView;
        private TzCheckBox chb_IncludeZeroBalanceGroups;
        #endregion

        protected override bool ShowAdditionalTitle
        {
            get { return true; }
        }

        /// <summary>
        /// The COA handler is attached here rather than in InitializeComponent. The two localized
        /// strings are created before Fill runs, which puts them at index 0 of the view and
        /// account-area combos.
        /// </summary>
        public TzReportCOAPeriodsPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            dates_Period1.SetCheckBoxLeft(250);
            dates_Period2.SetCheckBoxLeft(250);
            dates_Period3.SetCheckBoxLeft(250);

            cmb_COA.SelectedIndexChanged += new EventHandler(cmb_COA_SelectedIndexChanged);

            this.Localization();
            locAllAccountAreas = new TzLocalizationString(93065, "All Account Areas", null);
            locNoSpecialView = new TzLocalizationString(93064, "No Special View", null);

            // Replaces the 496x635 size set in InitializeComponent.
            this.Size = new System.Drawing.Size(500, 720);
        }

        /// <summary>
        /// Expects the DataSet tables Coa, CoaView, AccountArea, AllBudgets and AllFiscalYears, and
        /// a first filter row in dtFilter. The order of steps matters because setting a
        /// SelectedItem fires handlers that read fields filled earlier.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            TzCOAPeriodsReportFilterInfo reportFilter = new TzCOAPeriodsReportFilterInfo();
            reportFilter.Import(dtFilter, dtFilter.Rows[0]);
            int intCoaFid = reportFilter["coaFID"].IntValue;
            // Must be set before the COA loop below, because selecting the saved COA runs
            // cmb_COA_SelectedIndexChanged, which reads this field and dtCoaView.
            intCoaViewFID = reportFilter["coaViewFID"].IntValue;

            DataTable dt1 = ds.Tables["Coa"];
            dtCoaView = ds.Tables["CoaView"];

            cmb_COA.Items.Clear();

            foreach (DataRow dr in dt1.Rows)
            {
                TzCOAInfo coaInfo = new TzCOAInfo();
                coaInfo.Import(dt1, dr);

                cmb_COA.Items.Add(coaInfo);

                if (intCoaFid == coaInfo["coaID"].IntValue)
                {
                    // Raises SelectedIndexChanged, which rebuilds cmb_View for this COA and
                    // restores the saved view.
                    cmb_COA.SelectedItem = coaInfo;
                }
            }


            // A value of -1 means all account areas, which is the localized entry at index 0. For
            // example, with items [All, area 7, area 9] and a saved 9, the loop selects index 2.
            // FillReportFilter maps index 2 back to 9 and index 0 back to -1.
            int accAreaFid = reportFilter["accAreaFID"].IntValue;

            DataTable dtAccountAreas = ds.Tables["AccountArea"];
            cmb_AccountArea.Items.Clear();
            cmb_AccountArea.Items.Add(locAllAccountAreas);	// Keep always first!
            foreach (DataRow drAccArea in dtAccountAreas.Rows)
            {
                TzAccountAreaDataRow dr = new TzAccountAreaDataRow();
                dr.Import(drAccArea, false);
                cmb_AccountArea.Items.Add(dr);

                if (accAreaFid != -1 && accAreaFid == dr["accAreaID"].IntValue)
                    cmb_AccountArea.SelectedItem = dr;

            }
            if (accAreaFid == -1)
                cmb_AccountArea.SelectedIndex = 0;

            // The budget list has to be complete before the fiscal years are selected below,
            // because each fiscal-year handler fills its budget combo from it.
            list_Budget.Clear();
            DataTable dt2 = ds.Tables["AllBudgets"];
            foreach (DataRow dr in dt2.Rows)
            {
                TzBudgetDataRow budgetDr = new TzBudgetDataRow();
                budgetDr.Import(dr, false);
                list_Budget.Add(budgetDr);
            }


            int first = reportFilter["firstFiscalYearFID"].IntValue;
            int second = reportFilter["secondFiscalYearFID"].IntValue;
            int third = reportFilter["thirdFiscalYearFID"].IntValue;

            DataTable dt3 = ds.Tables["AllFiscalYears"];
            // Renames the table before the rows are wrapped in TzFiscalYearDataRow. The same row
            // object is added to all three combos.
            dt3.TableName = "FiscalYear";
            foreach (DataRow dr in dt3.Rows)
            {
                TzFiscalYearDataRow drr = new TzFiscalYearDataRow(dr);
                cmb_FiscalYear1.Items.Add(drr);
                if (drr.ID == first)
                {
                    // Raises cmb_FiscalYear1_SelectedIndexChanged, which sets the date range and
                    // refills cmb_Budget1. The same happens for the second and third combos.
                    cmb_FiscalYear1.SelectedItem = drr;
                }

                cmb_FiscalYear2.Items.Add(drr);
                if (drr.ID == second)
                {
                    cmb_FiscalYear2.SelectedItem = drr;
                }

                cmb_FiscalYear3.Items.Add(drr);
                if (drr.ID == third)
                {
                    cmb_FiscalYear3.SelectedItem = drr;
                }
            }

            // When the saved ID matched no year, the first year is selected, which still runs the
            // handler and fills that period's budgets.
            if (cmb_FiscalYear1.SelectedIndex == -1)
                cmb_FiscalYear1.SelectedIndex = 0;
            if (cmb_FiscalYear2.SelectedIndex == -1)
                cmb_FiscalYear2.SelectedIndex = 0;
            if (cmb_FiscalYear3.SelectedIndex == -1)
                cmb_FiscalYear3.SelectedIndex = 0;


            listGroupTitlesBefore.Clear();
            for (int i = 1; i < 6; i++)
            {
                // The casts need each titleBefore/titleAfter column to hold a bool. The lists are
                // cleared first so that a repeated Fill does not append a second set of five.
                listGroupTitlesBefore.Add((bool)dtFilter.Rows[0]["titleBefore" + i.ToString()]);
            }
            listGroupTitlesAfter.Clear();
            for (int i = 1; i < 6; i++)
            {
                listGroupTitlesAfter.Add((bool)dtFilter.Rows[0]["titleAfter" + i.ToString()]);
            }


            // The saved dates are applied after the fiscal-year handlers have set each period's
            // min/max range and toggled its checkbox, so they are the last values written.
            dates_Period1.DateTo = reportFilter["dateUntil1"].DateTimeValue;
            dates_Period1.DateFrom = reportFilter["dateFrom1"].DateTimeValue;

            dates_Period2.DateTo = reportFilter["dateUntil2"].DateTimeValue;
            dates_Period2.DateFrom = reportFilter["dateFrom2"].DateTimeValue;

            dates_Period3.DateTo = reportFilter["dateUntil3"].DateTimeValue;
            dates_Period3.DateFrom = reportFilter["dateFrom3"].DateTimeValue;

            int budget1 = reportFilter["firstBudgetFID"].IntValue;
            int budget2 = reportFilter["secondBudgetFID"].IntValue;
            int budget3 = reportFilter["thirdBudgetFID"].IntValue;

            // The budget combos now hold only the budgets of the selected fiscal year, each with
            // index 0 selected by the handler. A saved budget ID replaces that default only if it
            // belongs to the year; otherwise the first budget stays selected.
            if (budget1 != -1)
            {
                foreach (TzBudgetDataRow drr in cmb_Budget1.Items)
                {
                    if (drr.ID == budget1)
                    {
                        cmb_Budget1.SelectedItem = drr;
                        break;
                    }
                }
            }
            if (budget2 != -1)
            {
                foreach (TzBudgetDataRow drr in cmb_Budget2.Items)
                {
                    if (drr.ID == budget2)
                    {
                        cmb_Budget2.SelectedItem = drr;
                        break;
                    }
                }
            }
            if (budget3 != -1)
            {
                foreach (TzBudgetDataRow drr in cmb_Budget3.Items)
                {
                    if (drr.ID == budget3)
                    {
                        cmb_Budget3.SelectedItem = drr;
                        break;
                    }
                }
            }


            bool isBalance1 = reportFilter["isBalance1"].BooleanValue;
            bool isBalance2 = reportFilter["isBalance2"].BooleanValue;
            bool isBalance3 = reportFilter["isBalance3"].BooleanValue;

            // Balance is forced when the period's fiscal year has no budgets, matching the
            // handler, which disables the Budget radio in that case.
            if (isBalance1 || (cmb_Budget1.Items.Count == 0))
                rb_balance1.Checked = true;
            else
                rb_Budget1.Checked = true;


            if (isBalance2 || (cmb_Budget2.Items.Count == 0))
                rb_balance2.Checked = true;
            else
                rb_Budget2.Checked = true;


            if (isBalance3 || (cmb_Budget3.Items.Count == 0))
                rb_balance3.Checked = true;
            else
                rb_Budget3.Checked = true;


            chb_BalanceCF1.Checked = reportFilter["isBalanceCF1"].BooleanValue;
            chb_BalanceCF2.Checked = reportFilter["isBalanceCF2"].BooleanValue;
            chb_BalanceCF3.Checked = reportFilter["isBalanceCF3"].BooleanValue;

            chb_IncludeAccountCode.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclAccountCode"]);
            chb_IncludeEmptyAccounts.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclEmptyItem"]);
            chb_IncludeZeroBalanceAccounts.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclZeroAccount"]);
            chb_IncludeZeroCounters.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclZeroCounterResult"]);
            chb_IncludeInvisibleItems.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclInvisibleItem"]);
            chb_COA_IncluseInactive.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["includeInactive"]);
            chb_ShowPercentagesInAccounts.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["showAccPercentage"]);
            chb_IncludeZeroBalanceGroups.Checked = System.Convert.ToBoolean(dtFilter.Rows[0]["inclZeroGroup"]);

            // Sets the base class's changed flag after all controls have been loaded.
            changed = true;
        }


        /// <summary>
        /// Builds a filter for the current ReportFilterID and filterName, copies the control values
        /// into it, and returns its table form.
        /// </summary>
        protected override DataTable GetTableReportFilter()
        {
            TzReportFilter_Coa_Periods reportFilter = new TzReportFilter_Coa_Periods(this.ReportFilterID, filterName);
            this.FillReportFilter(reportFilter);

            return reportFilter.GetReportFilter();
        }


        /// <summary>
        /// Reverses Fill: each combo selection becomes an ID, with -1 for no selection or for a
        /// placeholder entry at index 0.
        /// </summary>
        protected override void FillReportFilter(TzReportFilter_Base reportFilter)
        {
            base.FillReportFilter(reportFilter);

            TzReportFilter_Coa_Periods tempReportFilter = (TzReportFilter_Coa_Periods)reportFilter;

            int coaFid = -1;
            if (cmb_COA.SelectedIndex != -1)
            {
                coaFid = ((TzCOAInfo)cmb_COA.SelectedItem)["coaID"].IntValue;
            }

            int coaViewFid = -1;
            // Index 0 is the "No Special View" entry, so only index 1 and above gives a real view
            // ID.
            if (cmb_View.SelectedIndex > 0)
            {
                coaViewFid = ((TzCOAViewInfo)cmb_View.SelectedItem)["coaViewID"].IntValue;
            }

            int accAreaFid = -1;
            if (cmb_AccountArea.SelectedIndex > 0)
            {
                accAreaFid = ((TzAccountAreaDataRow)cmb_AccountArea.SelectedItem)["accAreaID"].IntValue;
            }

            tempReportFilter.CoaFID = coaFid;
            tempReportFilter.CoaViewFID = coaViewFid;
            tempReportFilter.AccAreaFID = accAreaFid;

            int firstFiscalFID = -1;
            if (cmb_FiscalYear1.SelectedIndex != -1)
            {
                firstFiscalFID = ((TzFiscalYearDataRow)cmb_FiscalYear1.SelectedItem).ID;
            }
            int secondFiscalFID = -1;
            if (cmb_FiscalYear2.SelectedIndex != -1)
            {
                secondFiscalFID = ((TzFiscalYearDataRow)cmb_FiscalYear2.SelectedItem).ID;
            }
            int thirdFiscalFId = -1;
            if (cmb_FiscalYear3.SelectedIndex != -1)
            {
                thirdFiscalFId = ((TzFiscalYearDataRow)cmb_FiscalYear3.SelectedItem).ID;
            }

            tempReportFilter.FirstFiscalYearFID = firstFiscalFID;
            tempReportFilter.SecondFiscalYearFID = secondFiscalFID;
            tempReportFilter.ThirdFiscalYearFID = thirdFiscalFId;

            // The lists always hold five entries after Fill, which matches indices 0 to 4.
            tempReportFilter.TitleBefore1 = (bool)listGroupTitlesBefore[0];
            tempReportFilter.TitleBefore2 = (bool)listGroupTitlesBefore[1];
            tempReportFilter.TitleBefore3 = (bool)listGroupTitlesBefore[2];
            tempReportFilter.TitleBefore4 = (bool)listGroupTitlesBefore[3];
            tempReportFilter.TitleBefore5 = (bool)listGroupTitlesBefore[4];
            tempReportFilter.TitleAfter1 = (bool)listGroupTitlesAfter[0];
            tempReportFilter.TitleAfter2 = (bool)listGroupTitlesAfter[1];
            tempReportFilter.TitleAfter3 = (bool)listGroupTitlesAfter[2];
            tempReportFilter.TitleAfter4 = (bool)listGroupTitlesAfter[3];
            tempReportFilter.TitleAfter5 = (bool)listGroupTitlesAfter[4];

            tempReportFilter.DateFrom1 = dates_Period1.DateFrom;
            tempReportFilter.DateUntil1 = dates_Period1.DateTo;
            tempReportFilter.DateFrom2 = dates_Period2.DateFrom;
            tempReportFilter.DateUntil2 = dates_Period2.DateTo;
            tempReportFilter.DateFrom3 = dates_Period3.DateFrom;
            tempReportFilter.DateUntil3 = dates_Period3.DateTo;

            tempReportFilter.IsBalance1 = rb_balance1.Checked;
            tempReportFilter.IsBalance2 = rb_balance2.Checked;
            tempReportFilter.IsBalance3 = rb_balance3.Checked;


            // Each period writes either its carry-forward flag or its budget ID, never both. The
            // property for the other choice is left as the filter object holds it. No budget ID is
            // written when the Budget radio is checked but its combo has no selection.
            if (rb_balance1.Checked)
            {
                tempReportFilter.IsBalanceCF1 = chb_BalanceCF1.Checked;
            }
            else
            {
                if (cmb_Budget1.SelectedIndex != -1)
                {
                    TzBudgetDataRow budget = (TzBudgetDataRow)cmb_Budget1.SelectedItem;
                    tempReportFilter.FirstBudgetFID = budget.ID;
                }
            }

            if (rb_balance2.Checked)
            {
                tempReportFilter.IsBalanceCF2 = chb_BalanceCF2.Checked;
            }
            else
            {
                if (cmb_Budget2.SelectedIndex != -1)
                {
                    TzBudgetDataRow budget = (TzBudgetDataRow)cmb_Budget2.SelectedItem;
                    tempReportFilter.SecondBudgetFID = budget.ID;
                }
            }

            if (rb_balance3.Checked)
            {
                tempReportFilter.IsBalanceCF3 = chb_BalanceCF3.Checked;
            }
            else
            {
                if (cmb_Budget3.SelectedIndex != -1)
                {
                    TzBudgetDataRow budget = (TzBudgetDataRow)cmb_Budget3.SelectedItem;
                    tempReportFilter.ThirdBudgetFID = budget.ID;
                }
            }


            tempReportFilter.InclAccountCode = chb_IncludeAccountCode.Checked;
            tempReportFilter.InclEmptyItem = chb_IncludeEmptyAccounts.Checked;
            tempReportFilter.InclZeroAccount = chb_IncludeZeroBalanceAccounts.Checked;
            tempReportFilter.InclZeroCounterResult = chb_IncludeZeroCounters.Checked;
            tempReportFilter.InclInvisibleItem = chb_IncludeInvisibleItems.Checked;
            tempReportFilter.ShowAccPercentage = chb_ShowPercentagesInAccounts.Checked;
            tempReportFilter.IncludeInactive = chb_COA_IncluseInactive.Checked;
            tempReportFilter.InclZeroGroup = chb_IncludeZeroBalanceGroups.Checked;
        }


        /// <summary>
        /// Assigns localization text IDs. The three period panels share their labels, radios and
        /// date captions, and only the line captions differ per period.
        /// </summary>
        public override void Localization()
        {
            base.Localization();

            lbl_AccArea.TextID = 93022;

            lbl_COA.TextID = 93026;

            lbl_View.TextID = 93036;


            this.dates_Period1.DateFromLabelID = 93040;
            this.dates_Period1.DateToLabelID = 93041;
            this.dates_Period1.CheckBoxLabelID = 93042;

            this.dates_Period2.DateFromLabelID = 93040;
            this.dates_Period2.DateToLabelID = 93041;
            this.dates_Period2.CheckBoxLabelID = 93042;

            this.dates_Period3.DateFromLabelID = 93040;
            this.dates_Period3.DateToLabelID = 93041;
            this.dates_Period3.CheckBoxLabelID = 93042;

            lbl_FiscalYear1.TextID = 93172;
            lbl_FiscalYear2.TextID = 93172;
            lbl_FiscalYear3.TextID = 93172;

            rb_balance1.TextID = 93173;
            rb_balance2.TextID = 93173;
            rb_balance3.TextID = 93173;

            rb_Budget1.TextID = 93174;
            rb_Budget2.TextID = 93174;
            rb_Budget3.TextID = 93174;

            chb_BalanceCF1.TextID = 93175;
            chb_BalanceCF2.TextID = 93175;
            chb_BalanceCF3.TextID = 93175;

            line1.TextID = 93176;
            line2.TextID = 93177;
            line3.TextID = 93178;

            chb_IncludeAccountCode.TextID = 93097;
            chb_COA_IncluseInactive.TextID = 93099;
            chb_ShowPercentagesInAccounts.TextID = 93115;
            chb_IncludeEmptyAccounts.TextID = 93010;
            chb_IncludeInvisibleItems.TextID = 93011;
            chb_IncludeZeroBalanceAccounts.TextID = 93013;
            chb_IncludeZeroCounters.TextID = 93014;
            chb_IncludeZeroBalanceGroups.TextID = 93214;


            btn_GroupTitles.TextID = 93116;
        }

        #region Control Event Handlers
        /// <summary>
        /// Rebuilds the view list for the selected COA: the "No Special View" entry first, then
        /// each CoaView row whose coaFID equals the COA's ID. For example, with views (COA 2, view
        /// 11) and (COA 5, view 12) and COA 2 selected, the list becomes [No Special View, 11].
        /// Nothing happens when no COA is selected.
        /// </summary>
        private void cmb_COA_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmb_COA.SelectedIndex != -1)
            {
                cmb_View.Items.Clear();
                cmb_View.Items.Add(locNoSpecialView);	// Keep always first!

                int coaFid = ((TzCOAInfo)cmb_COA.SelectedItem)["coaID"].IntValue;

                foreach (DataRow dr in dtCoaView.Rows)
                {
                    TzCOAViewInfo coaViewInfo = new TzCOAViewInfo();
                    coaViewInfo.Import(dtCoaView, dr);

                    int intIsForCoa = coaViewInfo["coaFID"].IntValue;
                    int intCoaViewFid = coaViewInfo["coaViewID"].IntValue;

                    if (coaFid == intIsForCoa)
                    {
                        cmb_View.Items.Add(coaViewInfo);

                        // Reselects the view saved in the filter. This also applies when the user
                        // later switches to another COA that owns the same view ID.
                        if (intCoaViewFID != -1 && intCoaViewFid == intCoaViewFID)
                        {
                            cmb_View.SelectedItem = coaViewInfo;
                        }
                    }
                }

                // Falls back to "No Special View" when no view was saved or the saved one does not
                // belong to this COA.
                if (intCoaViewFID == -1 || cmb_View.SelectedIndex == -1)
                    cmb_View.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Clears the budgets first. A missing fiscal year disables the whole period and returns.
        /// Otherwise the date range is limited to the year's open and close dates, and the budget
        /// list is refilled with budgets whose FiscalYearFID equals the year's ID.
        /// </summary>
        private void cmb_FiscalYear1_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmb_Budget1.Items.Clear();

            if (cmb_FiscalYear1.SelectedIndex == -1)
            {
                chb_BalanceCF1.Enabled = cmb_Budget1.Enabled = rb_Budget1.Enabled = rb_balance1.Enabled = dates_Period1.Enabled = false;
                return;
            }
            else
                rb_Budget1.Enabled = rb_balance1.Enabled = dates_Period1.Enabled = true;

            // Matches the sub-controls to whichever radio is currently checked, as
            // rb_balanceBudget1_CheckedChanged does.
            chb_BalanceCF1.Enabled = rb_balance1.Checked;
            cmb_Budget1.Enabled = rb_Budget1.Checked;

            // The date checkbox is cleared before the new min/max is set and checked again
            // afterwards.
            dates_Period1.checkBox.Checked = false;

            TzFiscalYearDataRow fiscalyearDataRow = (TzFiscalYearDataRow)cmb_FiscalYear1.SelectedItem;

            dates_Period1.MinValue = fiscalyearDataRow[TzFiscalYearFilter.DateOpen].DateTimeValue;
            dates_Period1.MaxValue = fiscalyearDataRow[TzFiscalYearFilter.DateClose].DateTimeValue;

            dates_Period1.checkBox.Checked = true;

            foreach (TzBudgetDataRow budgetDataRow in list_Budget)
            {
                if (budgetDataRow[TzBudgetFilter.FiscalYearFID].IntValue == fiscalyearDataRow.ID)
                {
                    cmb_Budget1.Items.Add(budgetDataRow);
                }
            }

            // For example, if list_Budget holds budgets for years 3, 3 and 4 and year 3 is chosen,
            // two budgets are listed and the first is selected. For a year with no budgets,
            // Balance is forced and Budget is disabled.
            if (cmb_Budget1.Items.Count > 0)
            {
                rb_Budget1.Enabled = true;
                cmb_Budget1.SelectedIndex = 0;
            }
            else
            {
                // Checking this radio fires rb_balanceBudget1_CheckedChanged, which enables the
                // carry-forward box and disables the budget combo.
                rb_balance1.Checked = true;
                rb_Budget1.Enabled = false;
            }
        }
        /// <summary>
        /// Same steps as the period 1 handler, applied to period 2's controls.
        /// </summary>
        private void cmb_FiscalYear2_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmb_Budget2.Items.Clear();

            if (cmb_FiscalYear2.SelectedIndex == -1)
            {
                chb_BalanceCF2.Enabled = cmb_Budget2.Enabled = rb_Budget2.Enabled = rb_balance2.Enabled = dates_Period2.Enabled = false;
                return;
            }
            else
                rb_Budget2.Enabled = rb_balance2.Enabled = dates_Period2.Enabled = true;

            chb_BalanceCF2.Enabled = rb_balance2.Checked;
            cmb_Budget2.Enabled = rb_Budget2.Checked;

            dates_Period2.checkBox.Checked = false;

            TzFiscalYearDataRow fiscalyearDataRow = (TzFiscalYearDataRow)cmb_FiscalYear2.SelectedItem;

            dates_Period2.MinValue = fiscalyearDataRow[TzFiscalYearFilter.DateOpen].DateTimeValue;
            dates_Period2.MaxValue = fiscalyearDataRow[TzFiscalYearFilter.DateClose].DateTimeValue;

            dates_Period2.checkBox.Checked = true;

            foreach (TzBudgetDataRow budgetDataRow in list_Budget)
            {
                if (budgetDataRow[TzBudgetFilter.FiscalYearFID].IntValue == fiscalyearDataRow.ID)
                {
                    cmb_Budget2.Items.Add(budgetDataRow);
                }
            }

            if (cmb_Budget2.Items.Count > 0)
            {
                rb_Budget2.Enabled = true;
                cmb_Budget2.SelectedIndex = 0;
            }
            else
            {
                rb_balance2.Checked = true;
                rb_Budget2.Enabled = false;
            }
        }
        /// <summary>
        /// Same steps as the period 1 handler, applied to period 3's controls.
        /// </summary>
        private void cmb_FiscalYear3_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmb_Budget3.Items.Clear();

            if (cmb_FiscalYear3.SelectedIndex == -1)
            {
                chb_BalanceCF3.Enabled = cmb_Budget3.Enabled = rb_Budget3.Enabled = rb_balance3.Enabled = dates_Period3.Enabled = false;
                return;
            }
            else
                rb_Budget3.Enabled = rb_balance3.Enabled = dates_Period3.Enabled = true;

            chb_BalanceCF3.Enabled = rb_balance3.Checked;
            cmb_Budget3.Enabled = rb_Budget3.Checked;

            dates_Period3.checkBox.Checked = false;

            TzFiscalYearDataRow fiscalyearDataRow = (TzFiscalYearDataRow)cmb_FiscalYear3.SelectedItem;

            dates_Period3.MinValue = fiscalyearDataRow[TzFiscalYearFilter.DateOpen].DateTimeValue;
            dates_Period3.MaxValue = fiscalyearDataRow[TzFiscalYearFilter.DateClose].DateTimeValue;

            dates_Period3.checkBox.Checked = true;

            foreach (TzBudgetDataRow budgetDataRow in list_Budget)
            {
                if (budgetDataRow[TzBudgetFilter.FiscalYearFID].IntValue == fiscalyearDataRow.ID)
                {
                    cmb_Budget3.Items.Add(budgetDataRow);
                }
            }

            if (cmb_Budget3.Items.Count > 0)
            {
                rb_Budget3.Enabled = true;
                cmb_Budget3.SelectedIndex = 0;
            }
            else
            {
                rb_balance3.Checked = true;
                rb_Budget3.Enabled = false;
            }
        }

        /// <summary>
        /// Both radios of period 1 use this handler, so it runs on either change. It reads only the
        /// Balance radio: Balance enables the carry-forward box, and Budget enables the budget
        /// combo.
        /// </summary>
        private void rb_balanceBudget1_CheckedChanged(object sender, EventArgs e)
        {
            bool value = rb_balance1.Checked;
            chb_BalanceCF1.Enabled = value;
            cmb_Budget1.Enabled = !value;
        }
        private void rb_balanceBudget2_CheckedChanged(object sender, EventArgs e)
        {
            bool value = rb_balance2.Checked;
            chb_BalanceCF2.Enabled = value;
            cmb_Budget2.Enabled = !value;
        }
        private void rb_balanceBudget3_CheckedChanged(object sender, EventArgs e)
        {
            bool value = rb_balance3.Checked;
            chb_BalanceCF3.Enabled = value;
            cmb_Budget3.Enabled = !value;
        }

        /// <summary>
        /// The dialog edits the two shared title lists. Its values are copied back only on OK, so
        /// Cancel leaves them as they were. The dialog is disposed when the using block ends.
        /// </summary>
        private void btn_GroupTitles_Click(object sender, EventArgs e)
        {
            using (TzFormReportPropertiesCOAGroupTitles dlg = new TzFormReportPropertiesCOAGroupTitles())
            {
                dlg.Load(listGroupTitlesBefore, listGroupTitlesAfter);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    dlg.Save(listGroupTitlesBefore, listGroupTitlesAfter);
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dates_Period1 = new PelriDor.TzDatesFromTo();
            this.lbl_COA = new PelriDor.TzLabel();
            this.cmb_COA = new PelriDor.TzComboBox();
            this.cmb_AccountArea = new PelriDor.TzComboBox();
            this.cmb_View = new PelriDor.TzComboBox();
            this.lbl_AccArea = new PelriDor.TzLabel();
            this.lbl_View = new PelriDor.TzLabel();
            this.cmb_FiscalYear1 = new PelriDor.TzComboBox();
            this.lbl_FiscalYear1 = new PelriDor.TzLabel();
            this.cmb_FiscalYear2 = new PelriDor.TzComboBox();
            this.lbl_FiscalYear2 = new PelriDor.TzLabel();
            this.cmb_FiscalYear3 = new PelriDor.TzComboBox();
            this.lbl_FiscalYear3 = new PelriDor.TzLabel();
            this.cmb_Budget1 = new PelriDor.TzComboBox();
            this.cmb_Budget2 = new PelriDor.TzComboBox();
            this.cmb_Budget3 = new PelriDor.TzComboBox();
            this.line1 = new PelriDor.Line();
            this.chb_BalanceCF1 = new PelriDor.TzCheckBox();
            this.rb_balance1 = new PelriDor.TzRadioButton();
            this.rb_Budget1 = new PelriDor.TzRadioButton();
            this.pnl_Period1 = new PelriDor.TzPanel();
            this.pnl_Period2 = new PelriDor.TzPanel();
            this.line2 = new PelriDor.Line();
            this.chb_BalanceCF2 = new PelriDor.TzCheckBox();
            this.rb_Budget2 = new PelriDor.TzRadioButton();
            this.rb_balance2 = new PelriDor.TzRadioButton();
            this.dates_Period2 = new PelriDor.TzDatesFromTo();
            this.pnl_Period3 = new PelriDor.TzPanel();
            this.line3 = new PelriDor.Line();
            this.chb_BalanceCF3 = new PelriDor.TzCheckBox();
            this.rb_Budget3 = new PelriDor.TzRadioButton();
            this.rb_balance3 = new PelriDor.TzRadioButton();
            this.dates_Period3 = new PelriDor.TzDatesFromTo();
            this.chb_ShowPercentagesInAccounts = new PelriDor.TzCheckBox();
            this.chb_COA_IncluseInactive = new PelriDor.TzCheckBox();
            this.chb_IncludeAccountCode = new PelriDor.TzCheckBox();
            this.chb_IncludeZeroBalanceAccounts = new PelriDor.TzCheckBox();
            this.chb_IncludeInvisibleItems = new PelriDor.TzCheckBox();
            this.chb_IncludeZeroCounters = new PelriDor.TzCheckBox();
            this.chb_IncludeEmptyAccounts = new PelriDor.TzCheckBox();
            this.btn_GroupTitles = new PelriDor.TzButton();
            this.chb_IncludeZeroBalanceGroups = new PelriDor.TzCheckBox();
            this.pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
            this.pnl_Period1.SuspendLayout();
            this.pnl_Period2.SuspendLayout();
            this.pnl_Period3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroBalanceGroups);
            this.pnl_Fill.Controls.Add(this.btn_GroupTitles);
            this.pnl_Fill.Controls.Add(this.chb_ShowPercentagesInAccounts);
            this.pnl_Fill.Controls.Add(this.chb_COA_IncluseInactive);
            this.pnl_Fill.Controls.Add(this.chb_IncludeAccountCode);
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroBalanceAccounts);
            this.pnl_Fill.Controls.Add(this.chb_IncludeInvisibleItems);
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroCounters);
            this.pnl_Fill.Controls.Add(this.chb_IncludeEmptyAccounts);
            this.pnl_Fill.Controls.Add(this.pnl_Period3);
            this.pnl_Fill.Controls.Add(this.pnl_Period2);
            this.pnl_Fill.Controls.Add(this.pnl_Period1);
            this.pnl_Fill.Controls.Add(this.lbl_COA);
            this.pnl_Fill.Controls.Add(this.cmb_COA);
            this.pnl_Fill.Controls.Add(this.cmb_AccountArea);
            this.pnl_Fill.Controls.Add(this.cmb_View);
            this.pnl_Fill.Controls.Add(this.lbl_AccArea);
            this.pnl_Fill.Controls.Add(this.lbl_View);
            this.pnl_Fill.Size = new System.Drawing.Size(493, 600);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_View, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_AccArea, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_View, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_AccountArea, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_Period1, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_Period2, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_Period3, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeEmptyAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroCounters, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeInvisibleItems, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroBalanceAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeAccountCode, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_COA_IncluseInactive, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_ShowPercentagesInAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_GroupTitles, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroBalanceGroups, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(434, 9);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(317, 11);
            // 
            // dates_Period1
            // 
            this.dates_Period1.BackColor = System.Drawing.SystemColors.Control;
            this.dates_Period1.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_Period1.DateFYFrom = new System.DateTime(0L);
            this.dates_Period1.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period1.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_Period1.IsFiscalYear = false;
            this.dates_Period1.Label = "Whole Fiscal Year";
            this.dates_Period1.Location = new System.Drawing.Point(16, 18);
            this.dates_Period1.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period1.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_Period1.Name = "dates_Period1";
            this.dates_Period1.Size = new System.Drawing.Size(496, 64);
            this.dates_Period1.TabIndex = 56;
            // 
            // lbl_COA
            // 
            this.lbl_COA.AutoEllipsis = true;
            this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_COA.Location = new System.Drawing.Point(19, 6);
            this.lbl_COA.Name = "lbl_COA";
            this.lbl_COA.Size = new System.Drawing.Size(100, 23);
            this.lbl_COA.TabIndex = 50;
            this.lbl_COA.Text = "COA";
            this.lbl_COA.TextID = 0;
            this.lbl_COA.TooltipText = "";
            // 
            // cmb_COA
            // 
            this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_COA.IsLocalizableItems = true;
            this.cmb_COA.Location = new System.Drawing.Point(131, 3);
            this.cmb_COA.Name = "cmb_COA";
            this.cmb_COA.Size = new System.Drawing.Size(248, 21);
            this.cmb_COA.TabIndex = 51;
            // 
            // cmb_AccountArea
            // 
            this.cmb_AccountArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_AccountArea.IsLocalizableItems = true;
            this.cmb_AccountArea.Location = new System.Drawing.Point(131, 57);
            this.cmb_AccountArea.Name = "cmb_AccountArea";
            this.cmb_AccountArea.Size = new System.Drawing.Size(248, 21);
            this.cmb_AccountArea.TabIndex = 55;
            // 
            // cmb_View
            // 
            this.cmb_View.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_View.IsLocalizableItems = true;
            this.cmb_View.Location = new System.Drawing.Point(131, 30);
            this.cmb_View.Name = "cmb_View";
            this.cmb_View.Size = new System.Drawing.Size(248, 21);
            this.cmb_View.TabIndex = 53;
            // 
            // lbl_AccArea
            // 
            this.lbl_AccArea.AutoEllipsis = true;
            this.lbl_AccArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_AccArea.Location = new System.Drawing.Point(19, 60);
            this.lbl_AccArea.Name = "lbl_AccArea";
            this.lbl_AccArea.Size = new System.Drawing.Size(100, 23);
            this.lbl_AccArea.TabIndex = 54;
            this.lbl_AccArea.Text = "Account Area";
            this.lbl_AccArea.TextID = 0;
            this.lbl_AccArea.TooltipText = "";
            // 
            // lbl_View
            // 
            this.lbl_View.AutoEllipsis = true;
            this.lbl_View.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_View.Location = new System.Drawing.Point(19, 33);
            this.lbl_View.Name = "lbl_View";
            this.lbl_View.Size = new System.Drawing.Size(100, 23);
            this.lbl_View.TabIndex = 52;
            this.lbl_View.Text = "View";
            this.lbl_View.TextID = 0;
            this.lbl_View.TooltipText = "";
            // 
            // cmb_FiscalYear1
            // 
            this.cmb_FiscalYear1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FiscalYear1.IsLocalizableItems = true;
            this.cmb_FiscalYear1.Location = new System.Drawing.Point(128, 19);
            this.cmb_FiscalYear1.Name = "cmb_FiscalYear1";
            this.cmb_FiscalYear1.Size = new System.Drawing.Size(96, 21);
            this.cmb_FiscalYear1.TabIndex = 60;
            this.cmb_FiscalYear1.SelectedIndexChanged += new System.EventHandler(this.cmb_FiscalYear1_SelectedIndexChanged);
            // 
            // lbl_FiscalYear1
            // 
            this.lbl_FiscalYear1.AutoEllipsis = true;
            this.lbl_FiscalYear1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_FiscalYear1.Location = new System.Drawing.Point(26, 22);
            this.lbl_FiscalYear1.Name = "lbl_FiscalYear1";
            this.lbl_FiscalYear1.Size = new System.Drawing.Size(100, 23);
            this.lbl_FiscalYear1.TabIndex = 59;
            this.lbl_FiscalYear1.Text = "Fiscal Year";
            this.lbl_FiscalYear1.TextID = 0;
            this.lbl_FiscalYear1.TooltipText = "";
            // 
            // cmb_FiscalYear2
            // 
            this.cmb_FiscalYear2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FiscalYear2.IsLocalizableItems = true;
            this.cmb_FiscalYear2.Location = new System.Drawing.Point(128, 19);
            this.cmb_FiscalYear2.Name = "cmb_FiscalYear2";
            this.cmb_FiscalYear2.Size = new System.Drawing.Size(96, 21);
            this.cmb_FiscalYear2.TabIndex = 62;
            this.cmb_FiscalYear2.SelectedIndexChanged += new System.EventHandler(this.cmb_FiscalYear2_SelectedIndexChanged);
            // 
            // lbl_FiscalYear2
            // 
            this.lbl_FiscalYear2.AutoEllipsis = true;
            this.lbl_FiscalYear2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_FiscalYear2.Location = new System.Drawing.Point(26, 22);
            this.lbl_FiscalYear2.Name = "lbl_FiscalYear2";
            this.lbl_FiscalYear2.Size = new System.Drawing.Size(100, 23);
            this.lbl_FiscalYear2.TabIndex = 61;
            this.lbl_FiscalYear2.Text = "Fiscal Year";
            this.lbl_FiscalYear2.TextID = 0;
            this.lbl_FiscalYear2.TooltipText = "";
            // 
            // cmb_FiscalYear3
            // 
            this.cmb_FiscalYear3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_FiscalYear3.IsLocalizableItems = true;
            this.cmb_FiscalYear3.Location = new System.Drawing.Point(128, 19);
            this.cmb_FiscalYear3.Name = "cmb_FiscalYear3";
            this.cmb_FiscalYear3.Size = new System.Drawing.Size(96, 21);
            this.cmb_FiscalYear3.TabIndex = 64;
            this.cmb_FiscalYear3.SelectedIndexChanged += new System.EventHandler(this.cmb_FiscalYear3_SelectedIndexChanged);
            // 
            // lbl_FiscalYear3
            // 
            this.lbl_FiscalYear3.AutoEllipsis = true;
            this.lbl_FiscalYear3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_FiscalYear3.Location = new System.Drawing.Point(26, 22);
            this.lbl_FiscalYear3.Name = "lbl_FiscalYear3";
            this.lbl_FiscalYear3.Size = new System.Drawing.Size(100, 23);
            this.lbl_FiscalYear3.TabIndex = 63;
            this.lbl_FiscalYear3.Text = "Fiscal Year";
            this.lbl_FiscalYear3.TextID = 0;
            this.lbl_FiscalYear3.TooltipText = "";
            // 
            // cmb_Budget1
            // 
            this.cmb_Budget1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Budget1.Enabled = false;
            this.cmb_Budget1.IsLocalizableItems = true;
            this.cmb_Budget1.Location = new System.Drawing.Point(128, 105);
            this.cmb_Budget1.Name = "cmb_Budget1";
            this.cmb_Budget1.Size = new System.Drawing.Size(209, 21);
            this.cmb_Budget1.TabIndex = 66;
            // 
            // cmb_Budget2
            // 
            this.cmb_Budget2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Budget2.Enabled = false;
            this.cmb_Budget2.IsLocalizableItems = true;
            this.cmb_Budget2.Location = new System.Drawing.Point(128, 104);
            this.cmb_Budget2.Name = "cmb_Budget2";
            this.cmb_Budget2.Size = new System.Drawing.Size(209, 21);
            this.cmb_Budget2.TabIndex = 68;
            // 
            // cmb_Budget3
            // 
            this.cmb_Budget3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Budget3.Enabled = false;
            this.cmb_Budget3.IsLocalizableItems = true;
            this.cmb_Budget3.Location = new System.Drawing.Point(128, 101);
            this.cmb_Budget3.Name = "cmb_Budget3";
            this.cmb_Budget3.Size = new System.Drawing.Size(209, 21);
            this.cmb_Budget3.TabIndex = 70;
            // 
            // line1
            // 
            this.line1.Caption = "Period 1";
            this.line1.ForeColor = System.Drawing.Color.Blue;
            this.line1.LineColor = System.Drawing.Color.LightGray;
            this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line1.LineWidth = 1;
            this.line1.Location = new System.Drawing.Point(3, 3);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(460, 10);
            this.line1.TabIndex = 71;
            this.line1.Text = "Period 1";
            this.line1.TextID = 0;
            // 
            // chb_BalanceCF1
            // 
            this.chb_BalanceCF1.AutoSize = true;
            this.chb_BalanceCF1.Location = new System.Drawing.Point(128, 84);
            this.chb_BalanceCF1.Name = "chb_BalanceCF1";
            this.chb_BalanceCF1.Size = new System.Drawing.Size(81, 17);
            this.chb_BalanceCF1.TabIndex = 72;
            this.chb_BalanceCF1.TabStop = false;
            this.chb_BalanceCF1.Text = "Balance CF";
            this.chb_BalanceCF1.TextID = 0;
            this.chb_BalanceCF1.UseVisualStyleBackColor = true;
            // 
            // rb_balance1
            // 
            this.rb_balance1.AutoSize = true;
            this.rb_balance1.Checked = true;
            this.rb_balance1.Location = new System.Drawing.Point(3, 83);
            this.rb_balance1.Name = "rb_balance1";
            this.rb_balance1.Size = new System.Drawing.Size(64, 17);
            this.rb_balance1.TabIndex = 73;
            this.rb_balance1.Text = "Balance";
            this.rb_balance1.TextID = 0;
            this.rb_balance1.UseVisualStyleBackColor = true;
            this.rb_balance1.CheckedChanged += new System.EventHandler(this.rb_balanceBudget1_CheckedChanged);
            // 
            // rb_Budget1
            // 
            this.rb_Budget1.AutoSize = true;
            this.rb_Budget1.Location = new System.Drawing.Point(3, 106);
            this.rb_Budget1.Name = "rb_Budget1";
            this.rb_Budget1.Size = new System.Drawing.Size(59, 17);
            this.rb_Budget1.TabIndex = 74;
            this.rb_Budget1.Text = "Budget";
            this.rb_Budget1.TextID = 0;
            this.rb_Budget1.UseVisualStyleBackColor = true;
            this.rb_Budget1.CheckedChanged += new System.EventHandler(this.rb_balanceBudget1_CheckedChanged);
            // 
            // pnl_Period1
            // 
            this.pnl_Period1.Controls.Add(this.line1);
            this.pnl_Period1.Controls.Add(this.chb_BalanceCF1);
            this.pnl_Period1.Controls.Add(this.rb_Budget1);
            this.pnl_Period1.Controls.Add(this.rb_balance1);
            this.pnl_Period1.Controls.Add(this.cmb_Budget1);
            this.pnl_Period1.Controls.Add(this.lbl_FiscalYear1);
            this.pnl_Period1.Controls.Add(this.cmb_FiscalYear1);
            this.pnl_Period1.Controls.Add(this.dates_Period1);
            this.pnl_Period1.Location = new System.Drawing.Point(3, 83);
            this.pnl_Period1.Name = "pnl_Period1";
            this.pnl_Period1.Size = new System.Drawing.Size(474, 129);
            this.pnl_Period1.TabIndex = 75;
            // 
            // pnl_Period2
            // 
            this.pnl_Period2.Controls.Add(this.line2);
            this.pnl_Period2.Controls.Add(this.chb_BalanceCF2);
            this.pnl_Period2.Controls.Add(this.rb_Budget2);
            this.pnl_Period2.Controls.Add(this.rb_balance2);
            this.pnl_Period2.Controls.Add(this.cmb_Budget2);
            this.pnl_Period2.Controls.Add(this.cmb_FiscalYear2);
            this.pnl_Period2.Controls.Add(this.lbl_FiscalYear2);
            this.pnl_Period2.Controls.Add(this.dates_Period2);
            this.pnl_Period2.Location = new System.Drawing.Point(3, 213);
            this.pnl_Period2.Name = "pnl_Period2";
            this.pnl_Period2.Size = new System.Drawing.Size(474, 128);
            this.pnl_Period2.TabIndex = 76;
            // 
            // line2
            // 
            this.line2.Caption = "Period 2";
            this.line2.ForeColor = System.Drawing.Color.Blue;
            this.line2.LineColor = System.Drawing.Color.LightGray;
            this.line2.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line2.LineWidth = 1;
            this.line2.Location = new System.Drawing.Point(3, 3);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(460, 10);
            this.line2.TabIndex = 71;
            this.line2.Text = "Period 2";
            this.line2.TextID = 0;
            // 
            // chb_BalanceCF2
            // 
            this.chb_BalanceCF2.AutoSize = true;
            this.chb_BalanceCF2.Location = new System.Drawing.Point(128, 83);
            this.chb_BalanceCF2.Name = "chb_BalanceCF2";
            this.chb_BalanceCF2.Size = new System.Drawing.Size(81, 17);
            this.chb_BalanceCF2.TabIndex = 72;
            this.chb_BalanceCF2.TabStop = false;
            this.chb_BalanceCF2.Text = "Balance CF";
            this.chb_BalanceCF2.TextID = 0;
            this.chb_BalanceCF2.UseVisualStyleBackColor = true;
            // 
            // rb_Budget2
            // 
            this.rb_Budget2.AutoSize = true;
            this.rb_Budget2.Location = new System.Drawing.Point(3, 105);
            this.rb_Budget2.Name = "rb_Budget2";
            this.rb_Budget2.Size = new System.Drawing.Size(59, 17);
            this.rb_Budget2.TabIndex = 74;
            this.rb_Budget2.Text = "Budget";
            this.rb_Budget2.TextID = 0;
            this.rb_Budget2.UseVisualStyleBackColor = true;
            this.rb_Budget2.CheckedChanged += new System.EventHandler(this.rb_balanceBudget2_CheckedChanged);
            // 
            // rb_balance2
            // 
            this.rb_balance2.AutoSize = true;
            this.rb_balance2.Checked = true;
            this.rb_balance2.Location = new System.Drawing.Point(3, 82);
            this.rb_balance2.Name = "rb_balance2";
            this.rb_balance2.Size = new System.Drawing.Size(64, 17);
            this.rb_balance2.TabIndex = 73;
            this.rb_balance2.Text = "Balance";
            this.rb_balance2.TextID = 0;
            this.rb_balance2.UseVisualStyleBackColor = true;
            this.rb_balance2.CheckedChanged += new System.EventHandler(this.rb_balanceBudget2_CheckedChanged);
            // 
            // dates_Period2
            // 
            this.dates_Period2.BackColor = System.Drawing.SystemColors.Control;
            this.dates_Period2.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_Period2.DateFYFrom = new System.DateTime(0L);
            this.dates_Period2.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period2.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_Period2.IsFiscalYear = false;
            this.dates_Period2.Label = "Whole Fiscal Year";
            this.dates_Period2.Location = new System.Drawing.Point(16, 19);
            this.dates_Period2.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period2.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_Period2.Name = "dates_Period2";
            this.dates_Period2.Size = new System.Drawing.Size(496, 64);
            this.dates_Period2.TabIndex = 56;
            // 
            // pnl_Period3
            // 
            this.pnl_Period3.Controls.Add(this.line3);
            this.pnl_Period3.Controls.Add(this.chb_BalanceCF3);
            this.pnl_Period3.Controls.Add(this.rb_Budget3);
            this.pnl_Period3.Controls.Add(this.cmb_Budget3);
            this.pnl_Period3.Controls.Add(this.rb_balance3);
            this.pnl_Period3.Controls.Add(this.cmb_FiscalYear3);
            this.pnl_Period3.Controls.Add(this.lbl_FiscalYear3);
            this.pnl_Period3.Controls.Add(this.dates_Period3);
            this.pnl_Period3.Location = new System.Drawing.Point(3, 342);
            this.pnl_Period3.Name = "pnl_Period3";
            this.pnl_Period3.Size = new System.Drawing.Size(474, 125);
            this.pnl_Period3.TabIndex = 77;
            // 
            // line3
            // 
            this.line3.Caption = "Period 3";
            this.line3.ForeColor = System.Drawing.Color.Blue;
            this.line3.LineColor = System.Drawing.Color.LightGray;
            this.line3.LineOrientation = PelriDor.LineOrientation.Horizontal;
            this.line3.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.line3.LineWidth = 1;
            this.line3.Location = new System.Drawing.Point(3, 3);
            this.line3.Name = "line3";
            this.line3.Size = new System.Drawing.Size(460, 10);
            this.line3.TabIndex = 71;
            this.line3.Text = "Period 3";
            this.line3.TextID = 0;
            // 
            // chb_BalanceCF3
            // 
            this.chb_BalanceCF3.AutoSize = true;
            this.chb_BalanceCF3.Location = new System.Drawing.Point(128, 80);
            this.chb_BalanceCF3.Name = "chb_BalanceCF3";
            this.chb_BalanceCF3.Size = new System.Drawing.Size(81, 17);
            this.chb_BalanceCF3.TabIndex = 72;
            this.chb_BalanceCF3.TabStop = false;
            this.chb_BalanceCF3.Text = "Balance CF";
            this.chb_BalanceCF3.TextID = 0;
            this.chb_BalanceCF3.UseVisualStyleBackColor = true;
            // 
            // rb_Budget3
            // 
            this.rb_Budget3.AutoSize = true;
            this.rb_Budget3.Location = new System.Drawing.Point(3, 102);
            this.rb_Budget3.Name = "rb_Budget3";
            this.rb_Budget3.Size = new System.Drawing.Size(59, 17);
            this.rb_Budget3.TabIndex = 74;
            this.rb_Budget3.Text = "Budget";
            this.rb_Budget3.TextID = 0;
            this.rb_Budget3.UseVisualStyleBackColor = true;
            this.rb_Budget3.CheckedChanged += new System.EventHandler(this.rb_balanceBudget3_CheckedChanged);
            // 
            // rb_balance3
            // 
            this.rb_balance3.AutoSize = true;
            this.rb_balance3.Checked = true;
            this.rb_balance3.Location = new System.Drawing.Point(3, 79);
            this.rb_balance3.Name = "rb_balance3";
            this.rb_balance3.Size = new System.Drawing.Size(64, 17);
            this.rb_balance3.TabIndex = 73;
            this.rb_balance3.Text = "Balance";
            this.rb_balance3.TextID = 0;
            this.rb_balance3.UseVisualStyleBackColor = true;
            this.rb_balance3.CheckedChanged += new System.EventHandler(this.rb_balanceBudget3_CheckedChanged);
            // 
            // dates_Period3
            // 
            this.dates_Period3.BackColor = System.Drawing.SystemColors.Control;
            this.dates_Period3.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_Period3.DateFYFrom = new System.DateTime(0L);
            this.dates_Period3.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period3.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_Period3.IsFiscalYear = false;
            this.dates_Period3.Label = "Whole Fiscal Year";
            this.dates_Period3.Location = new System.Drawing.Point(16, 19);
            this.dates_Period3.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_Period3.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_Period3.Name = "dates_Period3";
            this.dates_Period3.Size = new System.Drawing.Size(496, 64);
            this.dates_Period3.TabIndex = 56;
            // 
            // chb_ShowPercentagesInAccounts
            // 
            this.chb_ShowPercentagesInAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ShowPercentagesInAccounts.Location = new System.Drawing.Point(4, 547);
            this.chb_ShowPercentagesInAccounts.Name = "chb_ShowPercentagesInAccounts";
            this.chb_ShowPercentagesInAccounts.Size = new System.Drawing.Size(184, 24);
            this.chb_ShowPercentagesInAccounts.TabIndex = 85;
            this.chb_ShowPercentagesInAccounts.TabStop = false;
            this.chb_ShowPercentagesInAccounts.Text = "Show Percentages in Accounts";
            this.chb_ShowPercentagesInAccounts.TextID = 0;
            // 
            // chb_COA_IncluseInactive
            // 
            this.chb_COA_IncluseInactive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_COA_IncluseInactive.Location = new System.Drawing.Point(207, 499);
            this.chb_COA_IncluseInactive.Name = "chb_COA_IncluseInactive";
            this.chb_COA_IncluseInactive.Size = new System.Drawing.Size(184, 24);
            this.chb_COA_IncluseInactive.TabIndex = 83;
            this.chb_COA_IncluseInactive.TabStop = false;
            this.chb_COA_IncluseInactive.Text = "Include Inactiv Accounts";
            this.chb_COA_IncluseInactive.TextID = 0;
            // 
            // chb_IncludeAccountCode
            // 
            this.chb_IncludeAccountCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeAccountCode.Location = new System.Drawing.Point(4, 499);
            this.chb_IncludeAccountCode.Name = "chb_IncludeAccountCode";
            this.chb_IncludeAccountCode.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeAccountCode.TabIndex = 82;
            this.chb_IncludeAccountCode.TabStop = false;
            this.chb_IncludeAccountCode.Text = "Include Account Code";
            this.chb_IncludeAccountCode.TextID = 0;
            // 
            // chb_IncludeZeroBalanceAccounts
            // 
            this.chb_IncludeZeroBalanceAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceAccounts.Location = new System.Drawing.Point(207, 475);
            this.chb_IncludeZeroBalanceAccounts.Name = "chb_IncludeZeroBalanceAccounts";
            this.chb_IncludeZeroBalanceAccounts.Size = new System.Drawing.Size(184, 24);
            this.chb_IncludeZeroBalanceAccounts.TabIndex = 79;
            this.chb_IncludeZeroBalanceAccounts.TabStop = false;
            this.chb_IncludeZeroBalanceAccounts.Text = "Include Zero Balance Accounts";
            this.chb_IncludeZeroBalanceAccounts.TextID = 0;
            // 
            // chb_IncludeInvisibleItems
            // 
            this.chb_IncludeInvisibleItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeInvisibleItems.Location = new System.Drawing.Point(4, 523);
            this.chb_IncludeInvisibleItems.Name = "chb_IncludeInvisibleItems";
            this.chb_IncludeInvisibleItems.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeInvisibleItems.TabIndex = 80;
            this.chb_IncludeInvisibleItems.TabStop = false;
            this.chb_IncludeInvisibleItems.Text = "Include Invisible Items";
            this.chb_IncludeInvisibleItems.TextID = 0;
            // 
            // chb_IncludeZeroCounters
            // 
            this.chb_IncludeZeroCounters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroCounters.Location = new System.Drawing.Point(207, 523);
            this.chb_IncludeZeroCounters.Name = "chb_IncludeZeroCounters";
            this.chb_IncludeZeroCounters.Size = new System.Drawing.Size(184, 24);
            this.chb_IncludeZeroCounters.TabIndex = 81;
            this.chb_IncludeZeroCounters.TabStop = false;
            this.chb_IncludeZeroCounters.Text = "Include Zero Counters/Results";
            this.chb_IncludeZeroCounters.TextID = 0;
            // 
            // chb_IncludeEmptyAccounts
            // 
            this.chb_IncludeEmptyAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeEmptyAccounts.Location = new System.Drawing.Point(4, 475);
            this.chb_IncludeEmptyAccounts.Name = "chb_IncludeEmptyAccounts";
            this.chb_IncludeEmptyAccounts.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeEmptyAccounts.TabIndex = 78;
            this.chb_IncludeEmptyAccounts.TabStop = false;
            this.chb_IncludeEmptyAccounts.Text = "Include Empty Accounts";
            this.chb_IncludeEmptyAccounts.TextID = 0;
            // 
            // btn_GroupTitles
            // 
            this.btn_GroupTitles.BackColor = System.Drawing.SystemColors.Control;
            this.btn_GroupTitles.Location = new System.Drawing.Point(207, 568);
            this.btn_GroupTitles.Name = "btn_GroupTitles";
            this.btn_GroupTitles.Size = new System.Drawing.Size(162, 23);
            this.btn_GroupTitles.TabIndex = 79;
            this.btn_GroupTitles.Text = "Group Titles";
            this.btn_GroupTitles.TextID = 0;
            this.btn_GroupTitles.TooltipText = "";
            this.btn_GroupTitles.UseVisualStyleBackColor = true;
            this.btn_GroupTitles.Click += new System.EventHandler(this.btn_GroupTitles_Click);
            // 
            // chb_IncludeZeroBalanceGroups
            // 
            this.chb_IncludeZeroBalanceGroups.AutoSize = true;
            this.chb_IncludeZeroBalanceGroups.Checked = true;
            this.chb_IncludeZeroBalanceGroups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_IncludeZeroBalanceGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceGroups.Location = new System.Drawing.Point(207, 547);
            this.chb_IncludeZeroBalanceGroups.Name = "chb_IncludeZeroBalanceGroups";
            this.chb_IncludeZeroBalanceGroups.Size = new System.Drawing.Size(171, 18);
            this.chb_IncludeZeroBalanceGroups.TabIndex = 92;
            this.chb_IncludeZeroBalanceGroups.TabStop = false;
            this.chb_IncludeZeroBalanceGroups.Text = "Include Zero Balance Groups";
            this.chb_IncludeZeroBalanceGroups.TextID = 0;
            // 
            // TzReportCOAPeriodsPropertiesControl
            // 
            this.Name = "TzReportCOAPeriodsPropertiesControl";
            this.Size = new System.Drawing.Size(496, 635);
            this.pnl_Fill.ResumeLayout(false);
            this.pnl_Fill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
            this.pnl_Period1.ResumeLayout(false);
            this.pnl_Period1.PerformLayout();
            this.pnl_Period2.ResumeLayout(false);
            this.pnl_Period2.PerformLayout();
            this.pnl_Period3.ResumeLayout(false);
            this.pnl_Period3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
