/*
 * Edits the settings of an account statement report in three variants chosen by ReportSettings:
 * plain, cost center and budget. Fill loads a saved filter and the Account, Coa and either
 * CostCenter or Budget tables of a DataSet into the controls. GetTableReportFilter and
 * FillReportFilter read the controls back into a filter object of the same variant. Account ranges
 * live in grid_Accounts as from/to pairs of account rows and are stored as two index-aligned
 * serialized string arrays. BeforeSave first moves a from/to pair that was picked but not added
 * into the grid, so it is still saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TelneZa;
using PelvaTor;
using PelriDor;
using IxtaVik;
// TzDataRow und TzUtils gibt es auch in TelneZa: hier die des IxtaVik (Zeilen der Datenansichten, Serialisierung)
using TzDataRow = IxtaVik.TzDataRow;
using TzUtils = IxtaVik.TzUtils;

namespace PelvaTor
{
    /// <summary>
    /// The variant is fixed at construction; Fill, GetTableReportFilter and FillReportFilter each
    /// branch on ReportSettings, and their casts depend on those branches picking the same filter
    /// class.
    /// </summary>
    public class TzReportAccStatementPropertiesControl : TzBaseReportPropertiesControl
    {
        TzCheckBox chb_AccStatement_IncludeInactive;
        TzCheckBox chb_AllAccounts;
        TzCheckBox chb_AccStatementSuppressInvisiblePostings;
        TzCheckBox chb_AccStatementSuppressDetails;
        TzCheckBox chb_AccStatementIncludeEmptyAccounts;
        TzCheckBox chb_AccStatementNewPagePerAccount;
        TzLabel lbl_COA;
        TzComboBox cmb_COA;
        TzDatesFromTo dates_AccountStatement;
        TzCheckBox chb_useDCPresentation;
        TzCheckBox chb_IncludeCCpostings;
        TzCostCenterButtonEdit be_CostCenter;
        /// <summary>
        /// Each row holds a "from" and a "to" cell whose values are account data rows taken from
        /// be_Account.Items, or null when that side is open.
        /// </summary>
        TzGrid grid_Accounts;
        TzButton btn_AddAccountsFromTo;
        TzAccountButtonEdit be_AccountTo;
        TzAccountButtonEdit be_AccountFrom;
        System.Windows.Forms.Panel pnl_Budget;
        TzComboBox cmb_Budget;
        TzLabel lbl_Budget;
        /// <summary>
        /// Not placed on the panel: it serves as the edit control for both grid columns, and after
        /// Fill its Items are the lookup table that turns an account code into the data row stored
        /// in a grid cell.
        /// </summary>
        TzAccountButtonEdit be_Account;

        public TzReportAccStatementPropertiesControl(
            TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            chb_AllAccounts.CheckedChanged += new EventHandler(chb_AllAccounts_CheckedChanged);
            be_AccountFrom.Leave += new EventHandler(be_AccountFrom_Leave);

            // Runs after InitializeComponent so the text IDs replace the zero IDs the designer
            // assigns.
            Localization();

            // The fiscal-year bounds come from fields of the base class, replacing the designer's
            // open-ended range.
            dates_AccountStatement.IsFiscalYear = true;
            dates_AccountStatement.DateFYFrom = dtFYFrom;
            dates_AccountStatement.DateFYTo = dtFYTo;


            be_Account = new TzAccountButtonEdit();
            be_Account.Caption = "Accounts";
            be_Account.EditStyle = TzButtonEditStyle.ListExpand;
            be_Account.ButtonWidth = 20;
            be_Account.ButtonText = "...";
            be_Account.FixedButton = true;

            TzColumn col = new TzColumn("from", "Account code from");
            col.Width = 200;
            col.EditControl = be_Account;
            col.CaptionID = 93259;
            grid_Accounts.Columns.Add(col);

            col = new TzColumn("to", "Account code to");
            col.Width = 200;
            col.EditControl = be_Account;
            col.CaptionID = 93260;
            grid_Accounts.Columns.Add(col);

            grid_Accounts.BorderStyle = BorderStyle.FixedSingle;

            // The base height is 435; the cost center and budget variants each add 5, giving 440.
            // The plain variant keeps the CC postings checkbox and shows neither extra control.
            int height = 435;
            if (ReportSettings == TzReportSettingsType.AccountStatementCC)
            {
                chb_IncludeCCpostings.Visible = false;
                be_CostCenter.Visible = true;
                height += 5;
            }
            else if (ReportSettings == TzReportSettingsType.AccountStatementBudget)
            {
                chb_IncludeCCpostings.Visible = false;
                pnl_Budget.Visible = true;
                height += 5;
            }

            Size = new System.Drawing.Size(525, height);

            // CheckedChanged fires only on a change, so the handler is called once by hand to
            // bring the grid and editors in line with the designer's Checked = true state.
            chb_AllAccounts_CheckedChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the item in the "to" editor whose data row has the same ID as the current "from"
        /// selection, or null if nothing is selected or nothing matches. The two editors keep
        /// separate item lists, so items are matched by ID and not by reference.
        /// </summary>
        TzRow SearchForTheSameRowInFrom()
        {
            if (be_AccountFrom.SelectedItem == null)
                return null;

            TzDataRow dr = (TzDataRow)be_AccountFrom.SelectedItem.Tag;

            foreach (TzRow row in be_AccountTo.Items)
            {
                if (((TzDataRow)row.Tag).ID == dr.ID)
                    return row;
            }

            return null;
        }

        /// <summary>
        /// When the user leaves "from" with "to" still empty, "to" defaults to the same account.
        /// The pending pair then covers a single account.
        /// </summary>
        void be_AccountFrom_Leave(object sender, EventArgs e)
        {
            if (be_AccountTo.SelectedItem == null && be_AccountFrom.SelectedItem != null)
                be_AccountTo.SelectedItem = SearchForTheSameRowInFrom();
        }

        /// <summary>
        /// While "All accounts" is checked, neither the grid nor the from/to editors can be edited.
        /// </summary>
        void chb_AllAccounts_CheckedChanged(object sender, EventArgs e)
        {
            grid_Accounts.Enabled = !chb_AllAccounts.Checked;
            be_AccountFrom.Enabled = be_AccountTo.Enabled = !chb_AllAccounts.Checked;
        }

        /// <summary>
        /// Adds one grid row built from the selected from/to accounts. The cells must hold rows
        /// from be_Account.Items, not the editors' own items, so the trimmed codes are looked up
        /// there. For example, from "1000" and an empty "to" give a row whose "to" cell stays null.
        /// </summary>
        private void btn_AddAccountsFromTo_Click(object sender, EventArgs e)
        {
            if (be_AccountFrom.SelectedItem == null && be_AccountTo.SelectedItem == null)
                return;

            TzDataRow fromDr = null;
            TzDataRow toDr = null;

            string fromCode = be_AccountFrom.SelectedItem == null ? string.Empty :
                    ((TzDataRow)be_AccountFrom.SelectedItem.Tag)[TzAccountFrnFilter.Code].StringTrimValue;
            string toCode = be_AccountTo.SelectedItem == null ? string.Empty :
                    ((TzDataRow)be_AccountTo.SelectedItem.Tag)[TzAccountFrnFilter.Code].StringTrimValue;

            foreach (TzRow item in be_Account.Items)
            {
                if (Convert.ToString(item["code"].Value) == fromCode)
                    fromDr = (TzDataRow)item.Tag;

                if (Convert.ToString(item["code"].Value) == toCode)
                    toDr = (TzDataRow)item.Tag;

                // Stops early once both sides are found; if a code has no match, the whole list is
                // scanned.
                if (fromDr != null && toDr != null)
                    break;
            }


            TzRow newRow = grid_Accounts.NewRow();
            if (fromDr != null)
                newRow["from"].Value = fromDr;

            if (toDr != null)
                newRow["to"].Value = toDr;

            grid_Accounts.Rows.Add(newRow);
        }

        /// <summary>
        /// Called before saving. If ranges are in use and a from/to pair is pending, that pair is
        /// added unless a grid row already has the same two codes. For example, with From 1000, To
        /// 1999 and a grid row (1000, 1999), nothing is added.
        /// </summary>
        public override void BeforeSave()
        {
            if (chb_AllAccounts.Checked)
                return;

            if (be_AccountFrom.SelectedItem == null && be_AccountTo.SelectedItem == null)
                return;

            string fromCode = be_AccountFrom.SelectedItem == null ? string.Empty :
                ((TzDataRow)be_AccountFrom.SelectedItem.Tag)[TzAccountFrnFilter.Code].StringTrimValue;
            string toCode = be_AccountTo.SelectedItem == null ? string.Empty :
                ((TzDataRow)be_AccountTo.SelectedItem.Tag)[TzAccountFrnFilter.Code].StringTrimValue;

            bool existRow = false;
            foreach (TzRow item in grid_Accounts.Rows)
            {
                string fromCode1 = string.Empty;
                string toCode1 = string.Empty;

                if (item["from"].Value != null)
                    fromCode1 = ((TzDataRow)item["from"].Value)[TzAccountFrnFilter.Code].StringValue;

                if (item["to"].Value != null)
                    toCode1 = ((TzDataRow)item["to"].Value)[TzAccountFrnFilter.Code].StringValue;

                // A null grid cell counts as an empty code, so the pair (1000, none) matches a row
                // whose "to" cell is null.
                if (fromCode == fromCode1 && toCode == toCode1)
                {
                    existRow = true;
                    break;
                }
            }


            if (!existRow)
                btn_AddAccountsFromTo_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the saved filter (dtFilter from the base) into a filter of the variant's class,
        /// then fills the controls. The DataSet must contain the Account and Coa tables, plus
        /// CostCenter or Budget for those variants.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);

            TzReportFilter_AccountStatementBase reportFilter = 
                ReportSettings == TzReportSettingsType.AccountStatementBudget
                    ? (TzReportFilter_AccountStatementBase)new TzReportFilter_AccountStatement_Budget(ReportFilterID, filterName)
                    : ReportSettings == TzReportSettingsType.AccountStatementCC
                        ? new TzReportFilter_AccountStatement_CostCenter(ReportFilterID, filterName)
                        : new TzReportFilter_AccountStatement(ReportFilterID, filterName);
            reportFilter.SetReportFilter(dtFilter);

            dates_AccountStatement.DateTo = reportFilter.DateUntil;
            dates_AccountStatement.DateFrom = reportFilter.DateFrom;
            chb_AccStatement_IncludeInactive.Checked = reportFilter.IncludeInactive;
            chb_AccStatementIncludeEmptyAccounts.Checked = reportFilter.IncludeEmptyItem;
            chb_AccStatementNewPagePerAccount.Checked = reportFilter.NewPagePerAccount;
            chb_AccStatementSuppressDetails.Checked = reportFilter.SuppressDetail;
            chb_AccStatementSuppressInvisiblePostings.Checked = reportFilter.SuppressInvisible;
            chb_useDCPresentation.Checked = reportFilter.UseDCPresentation;


            // These casts hold because the filter built above is of the class matching
            // ReportSettings.
            if (ReportSettings == TzReportSettingsType.AccountStatement)
                chb_IncludeCCpostings.Checked = ((TzReportFilter_AccountStatement)reportFilter).IncludeCCPostings;
            else if (ReportSettings == TzReportSettingsType.AccountStatementCC)
            {
                DataTable dtCostCenter = ds.Tables["CostCenter"];

                string costCode = ((TzReportFilter_AccountStatement_CostCenter)reportFilter).CostCenterCode;
                // The items are collected first and added in one AddRange call. The saved cost
                // center is then selected by comparing codes.
                ArrayList list = new ArrayList();
                foreach (DataRow dr in dtCostCenter.Rows)
                {
                    TzCostCenterDataRow costDr = new TzCostCenterDataRow();
                    costDr.Import(dr, false);

                    TzRow costRow = be_CostCenter.NewItem();
                    costRow.Tag = costDr;
                    costRow["code"].Value = costDr[TzCostCenterFilter.Code].StringValue;
                    costRow["name"].Value = costDr[TzCostCenterFilter.Name].StringValue;
                    costRow["isProject"].Value = costDr[TzCostCenterFilter.IsProject].BooleanValue;

                    list.Add(costRow);
                }

                be_CostCenter.Items.AddRange(list);

                foreach (TzRow item in be_CostCenter.Items)
                {
                    if (Convert.ToString(item["code"].Value) == costCode)
                    {
                        be_CostCenter.SelectedItem = item;
                        break;
                    }
                } 
            }
            else if (ReportSettings == TzReportSettingsType.AccountStatementBudget)
            {
                DataTable dtBudget = ds.Tables["Budget"];

                int budgetID = ((TzReportFilter_AccountStatement_Budget)reportFilter).BudgetFID;

                // The empty first entry stands for "no budget". It is index 0, which
                // FillReportFilter treats as nothing chosen.
                cmb_Budget.Items.Add("");
                foreach (DataRow dr in dtBudget.Rows)
                {
                    TzBudgetInfo budgetInfo = new TzBudgetInfo();
                    budgetInfo.Import(dtBudget, dr);
                    cmb_Budget.Items.Add(budgetInfo);
                    if (budgetID == budgetInfo["budgetID"].IntValue)
                        cmb_Budget.SelectedItem = budgetInfo;
                }

                // A stored BudgetFID of -1 selects the empty entry. Any other ID that matches no
                // row leaves the selection unchanged.
                if (budgetID == -1)
                    cmb_Budget.SelectedIndex = 0;
            }


            DataTable dt1 = ds.Tables["Account"];

            // be_Account must be filled before the loop below, because the saved codes are
            // resolved against its items.
            be_Account.ImportFromTable(dt1);
            be_AccountFrom.ImportFromTable(dt1);
            be_AccountTo.ImportFromTable(dt1);

            // The two arrays are paired by index, and entries beyond the shorter length are
            // ignored. For example, from ["1000", ""] and to ["1999", "2500"] give the rows (1000,
            // 1999) and (none, 2500).
            string[] fromCodes = TzUtils.DeserializeStrings(reportFilter.AccCodeFrom);
            string[] toCodes = TzUtils.DeserializeStrings(reportFilter.AccCodeTo);

            for (int i = 0; i < Math.Min(fromCodes.Length, toCodes.Length); i++)
            {
                string fromCode = fromCodes[i];
                string toCode = toCodes[i];

                if (fromCode == string.Empty && toCode == string.Empty)
                    continue;

                TzDataRow fromDr = null;
                TzDataRow toDr = null;
                foreach (TzRow item in be_Account.Items)
                {
                    if (Convert.ToString(item["code"].Value) == fromCode)
                        fromDr = (TzDataRow)item.Tag;

                    if (Convert.ToString(item["code"].Value) == toCode)
                        toDr = (TzDataRow)item.Tag;

                    if (fromDr != null && toDr != null)
                        break;
                }

                // A pair whose codes both match no current account is dropped, not shown as an
                // empty row.
                if (fromDr == null && toDr == null)
                    continue;


                TzRow newRow = grid_Accounts.NewRow();

                if (fromDr != null)
                    newRow["from"].Value = fromDr;

                if (toDr != null)
                    newRow["to"].Value = toDr;

                grid_Accounts.Rows.Add(newRow);
            }

            // "All accounts" is not stored in the filter, so after Fill it is always unchecked.
            // Setting it raises CheckedChanged, which enables the grid and editors.
            chb_AllAccounts.Checked = false;

            int coaFID = Convert.ToInt32(reportFilter.CoaFID);

            DataTable dt = ds.Tables["Coa"];

            cmb_COA.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                TzCOAInfo coaInfo = new TzCOAInfo();
                coaInfo.Import(dt, dr);
                cmb_COA.Items.Add(coaInfo);
                // If no chart matches the stored ID, SelectedIndex stays -1 and saving writes
                // CoaFID -1.
                if (coaFID == coaInfo["coaID"].IntValue)
                    cmb_COA.SelectedItem = coaInfo;
            }

            // Sets the base class flag named changed.
            changed = true;
        }

        /// <summary>
        /// Builds a fresh filter of the variant's class, copies the control values into it and
        /// returns its table form. The class choice must match the one in Fill and the casts in
        /// FillReportFilter.
        /// </summary>
        protected override DataTable GetTableReportFilter()
        {
            TzReportFilter_AccountStatementBase reportFilter =
                ReportSettings == TzReportSettingsType.AccountStatementBudget
                    ? (TzReportFilter_AccountStatementBase)new TzReportFilter_AccountStatement_Budget(ReportFilterID, filterName)
                    : ReportSettings == TzReportSettingsType.AccountStatementCC
                        ? new TzReportFilter_AccountStatement_CostCenter(ReportFilterID, filterName)
                        : new TzReportFilter_AccountStatement(ReportFilterID, filterName);
            FillReportFilter(reportFilter);

            return reportFilter.GetReportFilter();
        }

        /// <summary>
        /// The parameter must be an account statement filter of the class matching ReportSettings,
        /// or the casts below throw.
        /// </summary>
        protected override void FillReportFilter(TzReportFilter_Base reportFilter)
        {
            base.FillReportFilter(reportFilter);

            TzReportFilter_AccountStatementBase reportFilter1 = (TzReportFilter_AccountStatementBase)reportFilter;

            reportFilter1.DateFrom = dates_AccountStatement.DateFrom;
            reportFilter1.DateUntil = dates_AccountStatement.DateTo;
            reportFilter1.IncludeEmptyItem = chb_AccStatementIncludeEmptyAccounts.Checked;
            reportFilter1.NewPagePerAccount = chb_AccStatementNewPagePerAccount.Checked;
            reportFilter1.UseDCPresentation = chb_useDCPresentation.Checked;
            reportFilter1.SuppressDetail = chb_AccStatementSuppressDetails.Checked;
            reportFilter1.SuppressInvisible = chb_AccStatementSuppressInvisiblePostings.Checked;
            reportFilter1.IncludeInactive = chb_AccStatement_IncludeInactive.Checked;
            reportFilter1.CoaFID = cmb_COA.SelectedIndex != -1 ? ((TzCOAInfo)cmb_COA.SelectedItem)["coaID"].IntValue : -1;

            // When "All accounts" is checked, AccCodeFrom and AccCodeTo are not assigned and keep
            // whatever the filter object already holds.
            if (!chb_AllAccounts.Checked)
            {
                List<string> froms = new List<string>();
                List<string> tos = new List<string>();
                foreach (TzRow row in grid_Accounts.Rows)
                {
                    string fromCode = string.Empty;
                    string toCode = string.Empty;

                    if (row["from"].Value != null)
                        fromCode = ((TzDataRow)row["from"].Value)[TzAccountFrnFilter.Code].StringValue;
                    
                    if (row["to"].Value != null)
                        toCode = ((TzDataRow)row["to"].Value)[TzAccountFrnFilter.Code].StringValue;

                    // Rows with both sides empty are skipped. Both lists still gain one entry per
                    // kept row, so index i pairs the same range. For example, rows (1000, 1999)
                    // and (none, 2500) give froms ["1000", ""] and tos ["1999", "2500"].
                    if (fromCode != string.Empty || toCode != string.Empty)
                    {
                        froms.Add(fromCode);
                        tos.Add(toCode);
                    }
                }

                reportFilter1.AccCodeFrom = TzUtils.SerializeStrings(froms.ToArray());
                reportFilter1.AccCodeTo = TzUtils.SerializeStrings(tos.ToArray());
            }



            if (ReportSettings == TzReportSettingsType.AccountStatement)
                ((TzReportFilter_AccountStatement)reportFilter1).IncludeCCPostings = chb_IncludeCCpostings.Checked;
            else if (ReportSettings == TzReportSettingsType.AccountStatementCC)
            {
                // With no cost center selected, CostCenterCode keeps the value the filter object
                // already has.
                if (be_CostCenter.SelectedItem != null)
                    ((TzReportFilter_AccountStatement_CostCenter)reportFilter1).CostCenterCode = 
                        be_CostCenter.SelectedItem["code"].StringTrimValue;
            }
            else if (ReportSettings == TzReportSettingsType.AccountStatementBudget)
            {
                // Index 0 is the empty entry, so only a real budget overwrites BudgetFID.
                if (cmb_Budget.SelectedIndex > 0)
                    ((TzReportFilter_AccountStatement_Budget)reportFilter1).BudgetFID =
                        ((TzBudgetInfo)cmb_Budget.SelectedItem).ID.IntValue;
            }
        }

        /// <summary>
        /// Calls base.Localization first, then assigns the resource text IDs for this control's own
        /// captions. Both account editors share one caption ID.
        /// </summary>
        public override void Localization()
        {
            base.Localization();

            chb_AccStatementIncludeEmptyAccounts.TextID = 93005;
            chb_AccStatementNewPagePerAccount.TextID = 93006;
            chb_AccStatementSuppressDetails.TextID = 93007;
            chb_AccStatementSuppressInvisiblePostings.TextID = 93008;
            chb_useDCPresentation.TextID = 93248;
            dates_AccountStatement.DateFromLabelID = 93049;
            dates_AccountStatement.DateToLabelID = 93050;
            dates_AccountStatement.CheckBoxLabelID = 93051;
            chb_AllAccounts.TextID = 93089;
            be_AccountFrom.ButtonTextID = 93090;
            be_AccountTo.ButtonTextID = 93091;
            be_AccountFrom.CaptionID = be_AccountTo.CaptionID = 103001;
            chb_AccStatement_IncludeInactive.TextID = 93099;
            chb_IncludeCCpostings.TextID = 93257;
            lbl_COA.TextID = 93026;
            be_CostCenter.ButtonTextID = 21607; // Cost center
            btn_AddAccountsFromTo.TextID = 93262;
            lbl_Budget.TextID = 93268;
        }

        /// <summary>
        /// "From" gets focus only when the range editors are enabled, that is when "All accounts"
        /// is unchecked.
        /// </summary>
        public override void OnShown()
        {
            base.OnShown();

            if (be_AccountFrom.Enabled)
                be_AccountFrom.Focus();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: "All accounts" starts checked, and the cost center editor, the budget
        /// panel and the D/C checkbox start hidden. The constructor shows the cost center editor or
        /// the budget panel in place of the CC postings checkbox, since the three occupy roughly
        /// the same spot near the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.chb_AccStatement_IncludeInactive = new PelriDor.TzCheckBox();
            this.chb_AllAccounts = new PelriDor.TzCheckBox();
            this.chb_AccStatementSuppressInvisiblePostings = new PelriDor.TzCheckBox();
            this.chb_AccStatementSuppressDetails = new PelriDor.TzCheckBox();
            this.chb_AccStatementIncludeEmptyAccounts = new PelriDor.TzCheckBox();
            this.chb_AccStatementNewPagePerAccount = new PelriDor.TzCheckBox();
            this.dates_AccountStatement = new PelriDor.TzDatesFromTo();
            this.lbl_COA = new PelriDor.TzLabel();
            this.cmb_COA = new PelriDor.TzComboBox();
            this.chb_useDCPresentation = new PelriDor.TzCheckBox();
            this.chb_IncludeCCpostings = new PelriDor.TzCheckBox();
            this.be_CostCenter = new PelvaTor.TzCostCenterButtonEdit();
            this.grid_Accounts = new PelriDor.TzGrid();
            this.be_AccountFrom = new PelvaTor.TzAccountButtonEdit();
            this.be_AccountTo = new PelvaTor.TzAccountButtonEdit();
            this.btn_AddAccountsFromTo = new PelriDor.TzButton();
            this.pnl_Budget = new System.Windows.Forms.Panel();
            this.cmb_Budget = new PelriDor.TzComboBox();
            this.lbl_Budget = new PelriDor.TzLabel();
            this.pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
            this.pnl_Budget.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.btn_AddAccountsFromTo);
            this.pnl_Fill.Controls.Add(this.be_AccountTo);
            this.pnl_Fill.Controls.Add(this.be_AccountFrom);
            this.pnl_Fill.Controls.Add(this.grid_Accounts);
            this.pnl_Fill.Controls.Add(this.be_CostCenter);
            this.pnl_Fill.Controls.Add(this.chb_IncludeCCpostings);
            this.pnl_Fill.Controls.Add(this.lbl_COA);
            this.pnl_Fill.Controls.Add(this.cmb_COA);
            this.pnl_Fill.Controls.Add(this.chb_useDCPresentation);
            this.pnl_Fill.Controls.Add(this.chb_AccStatement_IncludeInactive);
            this.pnl_Fill.Controls.Add(this.chb_AllAccounts);
            this.pnl_Fill.Controls.Add(this.chb_AccStatementIncludeEmptyAccounts);
            this.pnl_Fill.Controls.Add(this.chb_AccStatementNewPagePerAccount);
            this.pnl_Fill.Controls.Add(this.chb_AccStatementSuppressInvisiblePostings);
            this.pnl_Fill.Controls.Add(this.chb_AccStatementSuppressDetails);
            this.pnl_Fill.Controls.Add(this.dates_AccountStatement);
            this.pnl_Fill.Controls.Add(this.pnl_Budget);
            this.pnl_Fill.Location = new System.Drawing.Point(0, 29);
            this.pnl_Fill.Size = new System.Drawing.Size(564, 321);
            this.pnl_Fill.Controls.SetChildIndex(this.pnl_Budget, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.dates_AccountStatement, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AccStatementSuppressDetails, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AccStatementSuppressInvisiblePostings, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AccStatementNewPagePerAccount, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AccStatementIncludeEmptyAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AllAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_AccStatement_IncludeInactive, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_useDCPresentation, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeCCpostings, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.be_CostCenter, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.grid_Accounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.be_AccountFrom, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.be_AccountTo, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_AddAccountsFromTo, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(509, 9);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(392, 11);
            // 
            // chb_AccStatement_IncludeInactive
            // 
            this.chb_AccStatement_IncludeInactive.AutoSize = true;
            this.chb_AccStatement_IncludeInactive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AccStatement_IncludeInactive.Location = new System.Drawing.Point(13, 277);
            this.chb_AccStatement_IncludeInactive.Name = "chb_AccStatement_IncludeInactive";
            this.chb_AccStatement_IncludeInactive.Size = new System.Drawing.Size(150, 18);
            this.chb_AccStatement_IncludeInactive.TabIndex = 50;
            this.chb_AccStatement_IncludeInactive.TabStop = false;
            this.chb_AccStatement_IncludeInactive.Text = "Include Inactiv Accounts";
            this.chb_AccStatement_IncludeInactive.TextID = 0;
            // 
            // chb_AllAccounts
            // 
            this.chb_AllAccounts.Checked = true;
            this.chb_AllAccounts.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_AllAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AllAccounts.Location = new System.Drawing.Point(13, 89);
            this.chb_AllAccounts.Name = "chb_AllAccounts";
            this.chb_AllAccounts.Size = new System.Drawing.Size(556, 24);
            this.chb_AllAccounts.TabIndex = 43;
            this.chb_AllAccounts.TabStop = false;
            this.chb_AllAccounts.Text = "All Accounts";
            this.chb_AllAccounts.TextID = 0;
            // 
            // chb_AccStatementSuppressInvisiblePostings
            // 
            this.chb_AccStatementSuppressInvisiblePostings.AutoSize = true;
            this.chb_AccStatementSuppressInvisiblePostings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AccStatementSuppressInvisiblePostings.Location = new System.Drawing.Point(283, 223);
            this.chb_AccStatementSuppressInvisiblePostings.Name = "chb_AccStatementSuppressInvisiblePostings";
            this.chb_AccStatementSuppressInvisiblePostings.Size = new System.Drawing.Size(160, 18);
            this.chb_AccStatementSuppressInvisiblePostings.TabIndex = 49;
            this.chb_AccStatementSuppressInvisiblePostings.TabStop = false;
            this.chb_AccStatementSuppressInvisiblePostings.Text = "Suppress Invisible Postings";
            this.chb_AccStatementSuppressInvisiblePostings.TextID = 0;
            // 
            // chb_AccStatementSuppressDetails
            // 
            this.chb_AccStatementSuppressDetails.AutoSize = true;
            this.chb_AccStatementSuppressDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AccStatementSuppressDetails.Location = new System.Drawing.Point(283, 250);
            this.chb_AccStatementSuppressDetails.Name = "chb_AccStatementSuppressDetails";
            this.chb_AccStatementSuppressDetails.Size = new System.Drawing.Size(165, 18);
            this.chb_AccStatementSuppressDetails.TabIndex = 48;
            this.chb_AccStatementSuppressDetails.TabStop = false;
            this.chb_AccStatementSuppressDetails.Text = "Suppress Details in Reports ";
            this.chb_AccStatementSuppressDetails.TextID = 0;
            // 
            // chb_AccStatementIncludeEmptyAccounts
            // 
            this.chb_AccStatementIncludeEmptyAccounts.AutoSize = true;
            this.chb_AccStatementIncludeEmptyAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AccStatementIncludeEmptyAccounts.Location = new System.Drawing.Point(13, 250);
            this.chb_AccStatementIncludeEmptyAccounts.Name = "chb_AccStatementIncludeEmptyAccounts";
            this.chb_AccStatementIncludeEmptyAccounts.Size = new System.Drawing.Size(147, 18);
            this.chb_AccStatementIncludeEmptyAccounts.TabIndex = 47;
            this.chb_AccStatementIncludeEmptyAccounts.TabStop = false;
            this.chb_AccStatementIncludeEmptyAccounts.Text = "Include Empty Accounts";
            this.chb_AccStatementIncludeEmptyAccounts.TextID = 0;
            // 
            // chb_AccStatementNewPagePerAccount
            // 
            this.chb_AccStatementNewPagePerAccount.AutoSize = true;
            this.chb_AccStatementNewPagePerAccount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_AccStatementNewPagePerAccount.Location = new System.Drawing.Point(13, 223);
            this.chb_AccStatementNewPagePerAccount.Name = "chb_AccStatementNewPagePerAccount";
            this.chb_AccStatementNewPagePerAccount.Size = new System.Drawing.Size(143, 18);
            this.chb_AccStatementNewPagePerAccount.TabIndex = 46;
            this.chb_AccStatementNewPagePerAccount.TabStop = false;
            this.chb_AccStatementNewPagePerAccount.Text = "New Page per Account";
            this.chb_AccStatementNewPagePerAccount.TextID = 0;
            // 
            // dates_AccountStatement
            // 
            this.dates_AccountStatement.BackColor = System.Drawing.SystemColors.Control;
            this.dates_AccountStatement.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
            this.dates_AccountStatement.DateFYFrom = new System.DateTime(((long)(0)));
            this.dates_AccountStatement.DateFYTo = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_AccountStatement.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
            this.dates_AccountStatement.IsFiscalYear = false;
            this.dates_AccountStatement.Label = "Whole Fiscal Year";
            this.dates_AccountStatement.Location = new System.Drawing.Point(1, 25);
            this.dates_AccountStatement.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            this.dates_AccountStatement.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dates_AccountStatement.Name = "dates_AccountStatement";
            this.dates_AccountStatement.Size = new System.Drawing.Size(570, 64);
            this.dates_AccountStatement.TabIndex = 42;
            // 
            // lbl_COA
            // 
            this.lbl_COA.AutoEllipsis = true;
            this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_COA.Location = new System.Drawing.Point(13, 4);
            this.lbl_COA.Name = "lbl_COA";
            this.lbl_COA.Size = new System.Drawing.Size(100, 23);
            this.lbl_COA.TabIndex = 51;
            this.lbl_COA.Text = "COA";
            this.lbl_COA.TextID = 0;
            this.lbl_COA.TooltipText = "";
            // 
            // cmb_COA
            // 
            this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_COA.IsLocalizableItems = true;
            this.cmb_COA.Location = new System.Drawing.Point(119, 1);
            this.cmb_COA.Name = "cmb_COA";
            this.cmb_COA.Size = new System.Drawing.Size(248, 21);
            this.cmb_COA.TabIndex = 52;
            // 
            // chb_useDCPresentation
            // 
            this.chb_useDCPresentation.AutoSize = true;
            this.chb_useDCPresentation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_useDCPresentation.Location = new System.Drawing.Point(283, 277);
            this.chb_useDCPresentation.Name = "chb_useDCPresentation";
            this.chb_useDCPresentation.Size = new System.Drawing.Size(193, 18);
            this.chb_useDCPresentation.TabIndex = 53;
            this.chb_useDCPresentation.TabStop = false;
            this.chb_useDCPresentation.Text = "Use D/C Presentation for Balance";
            this.chb_useDCPresentation.TextID = 0;
            this.chb_useDCPresentation.Visible = false;
            // 
            // chb_IncludeCCpostings
            // 
            this.chb_IncludeCCpostings.AutoSize = true;
            this.chb_IncludeCCpostings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeCCpostings.Location = new System.Drawing.Point(13, 304);
            this.chb_IncludeCCpostings.Name = "chb_IncludeCCpostings";
            this.chb_IncludeCCpostings.Size = new System.Drawing.Size(126, 18);
            this.chb_IncludeCCpostings.TabIndex = 54;
            this.chb_IncludeCCpostings.TabStop = false;
            this.chb_IncludeCCpostings.Text = "Include CC postings";
            this.chb_IncludeCCpostings.TextID = 0;
            // 
            // be_CostCenter
            // 
            this.be_CostCenter.ButtonText = "Cost Center";
            this.be_CostCenter.ButtonWidth = 99;
            this.be_CostCenter.ButtonWidthPercent = 60;
            this.be_CostCenter.Caption = "Accounts";
            this.be_CostCenter.DefaultColumnIndex = 0;
            this.be_CostCenter.DefaultValue = null;
            this.be_CostCenter.EditStyle = PelriDor.TzButtonEditStyle.Simple;
            this.be_CostCenter.EditText = "";
            this.be_CostCenter.FixedButton = false;
            this.be_CostCenter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_CostCenter.IsBindingGrid = false;
            this.be_CostCenter.Location = new System.Drawing.Point(25, 304);
            this.be_CostCenter.Name = "be_CostCenter";
            this.be_CostCenter.ReadOnly = false;
            this.be_CostCenter.Selectable = true;
            this.be_CostCenter.SelectedItem = null;
            this.be_CostCenter.Size = new System.Drawing.Size(165, 20);
            this.be_CostCenter.TabIndex = 55;
            this.be_CostCenter.UpdateDataHandler = null;
            this.be_CostCenter.Value = null;
            this.be_CostCenter.Visible = false;
            // 
            // grid_Accounts
            // 
            this.grid_Accounts.ActivateFirstCellOnEnter = true;
            this.grid_Accounts.AllowDelete = true;
            this.grid_Accounts.AllowDrop = true;
            this.grid_Accounts.AllowFiltering = false;
            this.grid_Accounts.AllowMultiSelect = false;
            this.grid_Accounts.BackColor = System.Drawing.Color.White;
            this.grid_Accounts.CanAddNewRow = false;
            this.grid_Accounts.CanSearch = false;
            this.grid_Accounts.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid_Accounts.ConfigActive = true;
            this.grid_Accounts.ConfirmDelete = true;
            this.grid_Accounts.CopyCellVisibleWhenCreateNewRow = false;
            this.grid_Accounts.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid_Accounts.DoNotShowCaptionCreateNewRow = false;
            this.grid_Accounts.FirstVisibleRowNumber = 0;
            this.grid_Accounts.LineColor = System.Drawing.Color.LightGray;
            this.grid_Accounts.Location = new System.Drawing.Point(25, 142);
            this.grid_Accounts.Name = "grid_Accounts";
            this.grid_Accounts.ReadOnly = false;
            this.grid_Accounts.RowsCount = 0;
            this.grid_Accounts.RowsCountToSendRequest = 5;
            this.grid_Accounts.ShowExportExcel = true;
            this.grid_Accounts.Size = new System.Drawing.Size(461, 75);
            this.grid_Accounts.Sortable = true;
            this.grid_Accounts.TabIndex = 56;
            this.grid_Accounts.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid_Accounts.VirtualSorting = false;
            // 
            // be_AccountFrom
            // 
            this.be_AccountFrom.ButtonText = "Account from";
            this.be_AccountFrom.ButtonWidth = 91;
            this.be_AccountFrom.ButtonWidthPercent = 60;
            this.be_AccountFrom.Caption = "Accounts";
            this.be_AccountFrom.DefaultColumnIndex = 0;
            this.be_AccountFrom.DefaultValue = null;
            this.be_AccountFrom.EditStyle = PelriDor.TzButtonEditStyle.Simple;
            this.be_AccountFrom.EditText = "";
            this.be_AccountFrom.FixedButton = false;
            this.be_AccountFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_AccountFrom.IsBindingGrid = false;
            this.be_AccountFrom.Location = new System.Drawing.Point(25, 114);
            this.be_AccountFrom.Name = "be_AccountFrom";
            this.be_AccountFrom.ReadOnly = false;
            this.be_AccountFrom.Selectable = true;
            this.be_AccountFrom.SelectedItem = null;
            this.be_AccountFrom.Size = new System.Drawing.Size(153, 22);
            this.be_AccountFrom.TabIndex = 57;
            this.be_AccountFrom.UpdateDataHandler = null;
            this.be_AccountFrom.Value = null;
            // 
            // be_AccountTo
            // 
            this.be_AccountTo.ButtonText = "Account to";
            this.be_AccountTo.ButtonWidth = 91;
            this.be_AccountTo.ButtonWidthPercent = 60;
            this.be_AccountTo.Caption = "Accounts";
            this.be_AccountTo.DefaultColumnIndex = 0;
            this.be_AccountTo.DefaultValue = null;
            this.be_AccountTo.EditStyle = PelriDor.TzButtonEditStyle.Simple;
            this.be_AccountTo.EditText = "";
            this.be_AccountTo.FixedButton = false;
            this.be_AccountTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.be_AccountTo.IsBindingGrid = false;
            this.be_AccountTo.Location = new System.Drawing.Point(205, 114);
            this.be_AccountTo.Name = "be_AccountTo";
            this.be_AccountTo.ReadOnly = false;
            this.be_AccountTo.Selectable = true;
            this.be_AccountTo.SelectedItem = null;
            this.be_AccountTo.Size = new System.Drawing.Size(153, 22);
            this.be_AccountTo.TabIndex = 58;
            this.be_AccountTo.UpdateDataHandler = null;
            this.be_AccountTo.Value = null;
            // 
            // btn_AddAccountsFromTo
            // 
            this.btn_AddAccountsFromTo.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddAccountsFromTo.Location = new System.Drawing.Point(411, 113);
            this.btn_AddAccountsFromTo.Name = "btn_AddAccountsFromTo";
            this.btn_AddAccountsFromTo.Size = new System.Drawing.Size(75, 23);
            this.btn_AddAccountsFromTo.TabIndex = 59;
            this.btn_AddAccountsFromTo.Text = "Add";
            this.btn_AddAccountsFromTo.TextID = 0;
            this.btn_AddAccountsFromTo.TooltipText = "";
            this.btn_AddAccountsFromTo.UseVisualStyleBackColor = false;
            this.btn_AddAccountsFromTo.Click += new System.EventHandler(this.btn_AddAccountsFromTo_Click);
            // 
            // pnl_Budget
            // 
            this.pnl_Budget.Controls.Add(this.cmb_Budget);
            this.pnl_Budget.Controls.Add(this.lbl_Budget);
            this.pnl_Budget.Location = new System.Drawing.Point(6, 297);
            this.pnl_Budget.Name = "pnl_Budget";
            this.pnl_Budget.Size = new System.Drawing.Size(376, 28);
            this.pnl_Budget.TabIndex = 60;
            this.pnl_Budget.Visible = false;
            // 
            // cmb_Budget
            // 
            this.cmb_Budget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Budget.FormattingEnabled = true;
            this.cmb_Budget.IsLocalizableItems = true;
            this.cmb_Budget.Location = new System.Drawing.Point(113, 4);
            this.cmb_Budget.Name = "cmb_Budget";
            this.cmb_Budget.Size = new System.Drawing.Size(248, 21);
            this.cmb_Budget.TabIndex = 1;
            // 
            // lbl_Budget
            // 
            this.lbl_Budget.AutoEllipsis = true;
            this.lbl_Budget.AutoSize = true;
            this.lbl_Budget.Location = new System.Drawing.Point(3, 7);
            this.lbl_Budget.Name = "lbl_Budget";
            this.lbl_Budget.Size = new System.Drawing.Size(41, 13);
            this.lbl_Budget.TabIndex = 0;
            this.lbl_Budget.Text = "Budget";
            this.lbl_Budget.TextID = 0;
            this.lbl_Budget.TooltipText = "";
            // 
            // TzReportAccStatementPropertiesControl
            // 
            this.Name = "TzReportAccStatementPropertiesControl";
            this.Size = new System.Drawing.Size(564, 352);
            this.pnl_Fill.ResumeLayout(false);
            this.pnl_Fill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
            this.pnl_Budget.ResumeLayout(false);
            this.pnl_Budget.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
