/*
 * Edits the filter settings of a multi-amount chart-of-accounts report: the chart, view and
 * account area, the inclusion flags, the group-title flags, and an ordered list of up to twelve
 * amount columns. Fill reads the first row of the base class's dtFilter into the combo boxes,
 * check boxes and grid, and keeps a copy of the incoming DataSet for the column edit dialogs. Save
 * takes the base DataSet and appends this control's fields to its ReportFilter row, with numbered
 * columns such as columnType1 and fiscalYearFID1 for each grid row. Difference columns hold
 * formulas that refer to other columns as "[n]", where n is the one-based grid position, so moving
 * or deleting a row rewrites those references through CheckFormulas. Fill must run before Save,
 * the Edit button and the Add menu, because they use the title lists and the DataSet copy that
 * Fill sets up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using static IxtaVik.TzCOAInfo;

namespace PelvaTor
{
    /// <summary>
    /// Every grid row holds three cells: "type" with a TzAmountColumnType, "value" with the
    /// matching TzMultiAmountValue subclass, and "edit" with a button. The code that writes "type"
    /// also writes the same object to the row's Tag.
    /// </summary>
    public class TzReportCOAMultiAmountPropertiesControl : TzBaseReportPropertiesControl
    {
        private TzLabel lbl_COA;
        private TzComboBox cmb_COA;
        private TzComboBox cmb_AccountArea;
        private TzComboBox cmb_View;
        private TzLabel lbl_AccArea;
        private TzCheckBox chb_ShowPercentagesInAccounts;
        private TzCheckBox chb_COA_IncluseInactive;
        private TzCheckBox chb_IncludeAccountCode;
        private TzCheckBox chb_IncludeZeroBalanceAccounts;
        private TzCheckBox chb_IncludeInvisibleItems;
        private TzCheckBox chb_IncludeZeroCounters;
        private TzCheckBox chb_IncludeEmptyAccounts;
        private TzCheckBox chb_IncludeZeroBalanceGroups;
        private TzLabel lbl_View;
        private TzLocalizationString locAllAccountAreas;
        private TzLocalizationString locNoSpecialView;
        private TzGrid grid;
        /// <summary>
        /// Rows of all chart views from the last Fill. cmb_COA_SelectedIndexChanged filters them by
        /// the selected chart each time it rebuilds cmb_View.
        /// </summary>
        private DataTable dtCoaView;
        /// <summary>
        /// View ID read from the filter in Fill, with -1 meaning none. Whenever the chart changes,
        /// cmb_View tries to select this ID and falls back to entry 0 when it is -1 or not among
        /// that chart's views.
        /// </summary>
        private int intCoaViewFID = -1;
        /// <summary>
        /// When true, comboBox_SelectedIndexChanged ignores type changes made in the grid.
        /// </summary>
        private bool lockCombobox = false;
        /// <summary>
        /// Holds one flag per group level, 1 to 5. Fill fills the list from titleBefore1..5, and
        /// Save writes it back under the same names. Save indexes entries 0 to 4, so the list must
        /// hold five items.
        /// </summary>
        private List<bool> listGroupTitlesBefore = new List<bool>();
        /// <summary>
        /// Same layout as the list above, for the titleAfter1..5 flags.
        /// </summary>
        private List<bool> listGroupTitlesAfter = new List<bool>();
        private TzButton btn_Down;
        private TzButton btn_Up;
        private TzPopupButton btn_AddColumn;
        private TzButton btn_GroupTitles;
        /// <summary>
        /// Copy of the DataSet given to Fill. Each edit dialog receives a further copy, so changes
        /// made inside a dialog do not reach this one.
        /// </summary>
        private DataSet ds;

        /// <summary>
        /// Overridden to true. Save writes tb_AdditionalTitle into the additionalTitle column,
        /// adding that column if the base has not.
        /// </summary>
        protected override bool ShowAdditionalTitle
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The selectable column types depend on the report. A balance sheet offers BalanceHistory
        /// and Budget, any other setting offers CostCenter and CCBudget, and Difference is always
        /// offered. The same list feeds both the Add popup menu and the combo box that edits the
        /// grid's type cell, so the two offer the same choices.
        /// </summary>
        public TzReportCOAMultiAmountPropertiesControl(TzReportSettingsType reportSettings)
            : base(reportSettings)
        {
            InitializeComponent();

            // When Fill selects the stored chart, this event fires, and that is how cmb_View gets
            // its items.
            cmb_COA.SelectedIndexChanged += new EventHandler(cmb_COA_SelectedIndexChanged);

            Localization();

            // These two become entry 0 of cmb_AccountArea and cmb_View. Save treats index 0 as no
            // choice and leaves -1 in the filter.
            locAllAccountAreas = new TzLocalizationString(93065, "All Account Areas");
            locNoSpecialView = new TzLocalizationString(93064, "No Special View");

            //TzAmountColumnType list
            List<TzAmountReportColumnType> types = new List<TzAmountReportColumnType>();
            if (reportSettings == TzReportSettingsType.BalanceSheet)
            {
                types.Add(TzAmountReportColumnType.BalanceHistory);
                types.Add(TzAmountReportColumnType.Budget);
            }
            else
            {
                types.Add(TzAmountReportColumnType.CostCenter);
                types.Add(TzAmountReportColumnType.CCBudget);
            }
            types.Add(TzAmountReportColumnType.Difference);

            // Each menu item carries its own TzAmountColumnType in Tag, which
            // btn_AddColumn_ItemClicked reads back.
            foreach (TzAmountReportColumnType actualType in types)
            {
                TzAmountColumnType columnType = new TzAmountColumnType(actualType);
                TzToolStripButton item = new TzToolStripButton(columnType.ToString());
                item.Tag = columnType;
                btn_AddColumn.Items.Add(item);
            }

            //Combobox in grid
            TzGridComboBox comboBox = new TzGridComboBox();
            // The combo items are new TzAmountColumnType objects, separate from the menu's.
            // comboBox_SelectedIndexChanged compares them with the row's type through Equals,
            // which matches on the enum value only.
            foreach (TzAmountReportColumnType columnType in types)
                comboBox.Items.Add(new TzAmountColumnType(columnType));
            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

            //The grid
            TzColumn column;
            column = new TzColumn("type", "Type");
            column.Width = 100;
            column.CaptionID = 96800;
            column.AllowSort = false;
            column.EditControl = comboBox;
            grid.Columns.Add(column);

            // The value cell is read-only. Its object changes only through the Edit dialog, a type
            // change in the combo, or a row move.
            column = new TzColumn("value", "Value");
            column.Width = 230;
            column.CaptionID = 96801;
            column.AllowSort = false;
            column.AllowEdit = false;
            grid.Columns.Add(column);

            TzGridButton button = new TzGridButton();
            button.Text = "Edit";
            button.LocalizationID = 96802;
            button.Click += new EventHandler(button_Click);
            // Button column. Each click opens the edit dialog for the selected row through
            // button_Click.
            column = new TzColumn("edit", "");
            column.Width = 60;
            column.AllowSort = false;
            column.EditControl = button;
            grid.Columns.Add(column);

            // Keeps Difference formulas pointing at the right columns when a row is deleted.
            grid.BeforeRowsDeleted += new RowsBeforeEventHandler(grid_BeforeRowsDeleted);

            //Images
            btn_Up.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.upArrow.jpg"));
            btn_Down.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.downArrow.jpg"));
            // Overrides the size that InitializeComponent set.
            Size = new Size(520, 590);
        }

        /// <summary>
        /// Expects dtFilter row 0 to hold titleBefore1..5, titleAfter1..5, the chart and
        /// account-area fields and the inclusion flags. The Boolean casts and Convert calls throw
        /// when one of these columns is missing or holds DBNull.
        /// </summary>
        public override void Fill(DataSet ds)
        {
            base.Fill(ds);
            listGroupTitlesBefore.Clear();
            for (int i = 1; i < 6; i++)
                listGroupTitlesBefore.Add((Boolean)dtFilter.Rows[0]["titleBefore" + i.ToString()]);
            listGroupTitlesAfter.Clear();
            for (int i = 1; i < 6; i++)
                listGroupTitlesAfter.Add((Boolean)dtFilter.Rows[0]["titleAfter" + i.ToString()]);

            TzCOAPeriodsReportFilterInfo filter = new TzCOAPeriodsReportFilterInfo();
            filter.Import(dtFilter, dtFilter.Rows[0]);

            int coaFID = filter["coaFID"].IntValue;
            // Stored before the chart loop below. Selecting the stored chart raises
            // cmb_COA_SelectedIndexChanged, which reads intCoaViewFID and dtCoaView to fill and
            // select cmb_View, so both must already be set.
            intCoaViewFID = filter["coaViewFID"].IntValue;

            //COAs
            DataTable dtCoa = ds.Tables["Coa"];
            dtCoaView = ds.Tables["CoaView"];
            cmb_COA.Items.Clear();

            foreach (DataRow row in dtCoa.Rows)
            {
                TzCOAInfo coaInfo = new TzCOAInfo();
                coaInfo.Import(dtCoa, row);
                cmb_COA.Items.Add(coaInfo);

                // If no chart matches coaFID, this loop selects nothing and raises no view
                // rebuild. Save then leaves coaFID at -1 unless the user picks a chart.
                if (coaFID == coaInfo["coaID"].IntValue)
                    cmb_COA.SelectedItem = coaInfo;
            }

            // -1 stands for all account areas, which is shown as entry 0.
            int accAreaID = filter["accAreaFID"].IntValue;

            DataTable dtAccArea = ds.Tables["AccountArea"];

            cmb_AccountArea.Items.Clear();
            cmb_AccountArea.Items.Add(locAllAccountAreas);
            foreach (DataRow row in dtAccArea.Rows)
            {
                TzAccountAreaDataRow dr = new TzAccountAreaDataRow();
                dr.Import(row, false);
                cmb_AccountArea.Items.Add(dr);

                // If a stored ID matches no row, this loop leaves the combo without a selection.
                // Save then writes -1, because SelectedIndex is not above 0.
                if (accAreaID != -1)
                {
                    if (accAreaID == dr["accAreaID"].IntValue)
                        cmb_AccountArea.SelectedItem = dr;
                }
            }

            if (accAreaID == -1)
                cmb_AccountArea.SelectedIndex = 0;

            // Convert.ToBoolean throws on DBNull, so each of these filter columns must carry a
            // value.
            chb_IncludeAccountCode.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclAccountCode"]);
            chb_IncludeEmptyAccounts.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclEmptyItem"]);
            chb_IncludeZeroBalanceAccounts.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclZeroAccount"]);
            chb_IncludeZeroCounters.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclZeroCounterResult"]);
            chb_IncludeZeroBalanceGroups.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclZeroGroup"]);
            chb_IncludeInvisibleItems.Checked = Convert.ToBoolean(dtFilter.Rows[0]["inclInvisibleItem"]);
            chb_COA_IncluseInactive.Checked = Convert.ToBoolean(dtFilter.Rows[0]["includeInactive"]);
            chb_ShowPercentagesInAccounts.Checked = Convert.ToBoolean(dtFilter.Rows[0]["showAccPercentage"]);

            // Reads amount columns 1 to 12 in order. The loop stops at the first missing
            // columnTypeN column, after column 12, or at the first column whose type is Column.
            // Example: when dtFilter has columnType1 to columnType3, as Save writes for three grid
            // rows, three rows are added and the loop exits when columnType4 is not found.
            int i_column = 1;
            String columnTypeName = "columnType" + i_column;
            grid.BeginUpdate();
            while ((i_column <= 12) && (dtFilter.Columns.Contains(columnTypeName)))
            {
                TzMultiAmountValue v = null;
                TzAmountReportColumnType type =
                    (TzAmountReportColumnType)Convert.ToInt32(dtFilter.Rows[0][columnTypeName]);

                if (type == TzAmountReportColumnType.Column)
                    break;

                // Each case reads only the numbered fields of its own type, the same names Save
                // writes for that type. For example, column 2 of type CCBudget reads columnFrom2,
                // columnTo2 and columnItemFID2.
                switch (type)
                {
                    case TzAmountReportColumnType.Budget:
                        v = new TzMultiAmountBudgetValue();
                        columnTypeName = "columnItemFID" + i_column;
                        ((TzMultiAmountBudgetValue)v).BudgetFID = Convert.ToInt32(dtFilter.Rows[0][columnTypeName]);
                        break;

                    case TzAmountReportColumnType.CostCenter:
                        v = new TzMultiAmountCostCenterValue();
                        columnTypeName = "columnFrom" + i_column;
                        ((TzMultiAmountCostCenterValue)v).CostCenterFrom =
                            Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                        columnTypeName = "columnTo" + i_column;
                        ((TzMultiAmountCostCenterValue)v).CostCenterTo =
                            Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                        break;
                    case TzAmountReportColumnType.CCBudget:
                        v = new TzMultiAmountCostCenterBudgetValue();
                        columnTypeName = "columnFrom" + i_column;
                        ((TzMultiAmountCostCenterBudgetValue)v).CostCenterFrom =
                            Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                        columnTypeName = "columnTo" + i_column;
                        ((TzMultiAmountCostCenterBudgetValue)v).CostCenterTo =
                            Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                        columnTypeName = "columnItemFID" + i_column;
                        ((TzMultiAmountCostCenterBudgetValue)v).BudgetFID = Convert.ToInt32(dtFilter.Rows[0][columnTypeName]);
                        break;

                    case TzAmountReportColumnType.Difference:
                        v = new TzMultiAmountDifferenceValue();
                        columnTypeName = "columnFormula" + i_column;
                        ((TzMultiAmountDifferenceValue)v).Formula = Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                        columnTypeName = "columnIsPercentage" + i_column;
                        ((TzMultiAmountDifferenceValue)v).Percentage =
                            Convert.ToBoolean(dtFilter.Rows[0][columnTypeName]);
                        break;

                    case TzAmountReportColumnType.BalanceHistory:
                        v = new TzMultiAmountBalanceValue();
                        columnTypeName = "columnIsCF" + i_column;
                        ((TzMultiAmountBalanceValue)v).BalanceCF =
                            Convert.ToBoolean(dtFilter.Rows[0][columnTypeName]);
                        break;
                    default:
                        break;
                }
                // These fields apply to every column type and are read after the type-specific
                // ones. columnTypeName is reused as the current field name and is reset to the
                // next columnTypeN at the end of the loop.
                columnTypeName = "columnInclCompare" + i_column;
                v.columnInclCompare = Convert.ToBoolean(dtFilter.Rows[0][columnTypeName]);
                columnTypeName = "fiscalYearFID" + i_column;
                v.FiscalYearFID = Convert.ToInt32(dtFilter.Rows[0][columnTypeName]);
                columnTypeName = "dateFromJoker" + i_column;
                // The two joker texts are trimmed of surrounding white space. The other strings
                // are kept as stored.
                v.DateFromJoker = Convert.ToString(dtFilter.Rows[0][columnTypeName]).Trim();
                columnTypeName = "dateUntilJoker" + i_column;
                v.DateToJoker = Convert.ToString(dtFilter.Rows[0][columnTypeName]).Trim();
                columnTypeName = "dateFrom" + i_column;
                v.DateFrom = Convert.ToDateTime(dtFilter.Rows[0][columnTypeName]);
                columnTypeName = "dateUntil" + i_column;
                v.DateTo = Convert.ToDateTime(dtFilter.Rows[0][columnTypeName]);
                columnTypeName = "columnBalanceTitle" + i_column;
                v.BalanceTitle = Convert.ToString(dtFilter.Rows[0][columnTypeName]);
                columnTypeName = "columnPLTitle" + i_column;
                v.PLTitle = Convert.ToString(dtFilter.Rows[0][columnTypeName]);

                TzAmountColumnType columnType = new TzAmountColumnType(type);

                TzRow row = grid.NewRow();
                // The same object goes into the type cell and the Tag, keeping the pairing that
                // the row-move and type-change code relies on.
                row["type"].Value = row.Tag = columnType;
                row["value"].Value = v;
                grid.Rows.Add(row);

                i_column++;
                columnTypeName = "columnType" + i_column;
            }
            grid.EndUpdate();

            // This snapshot feeds every later edit dialog, each of which gets its own copy of it.
            this.ds = ds.Copy();
        }

        /// <summary>
        /// Builds on row 0 of the ReportFilter table from base.Save and adds this control's fields
        /// as new columns. Only additionalTitle is checked for existence first; the other
        /// Columns.Add calls expect their names to be absent.
        /// </summary>
        public override DataSet Save()
        {
            DataSet saveds = base.Save();

            DataTable dt = saveds.Tables["ReportFilter"];

            // The three ID columns default to -1, the "none" value Fill reads back. The selection
            // checks below overwrite them only when a real entry is chosen.
            dt.Columns.Add("coaFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("coaViewFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("accAreaFID", typeof(int)).DefaultValue = -1;
            dt.Columns.Add("inclEmptyItem", typeof(bool));
            dt.Columns.Add("inclZeroGroup", typeof(bool));
            dt.Columns.Add("inclZeroAccount", typeof(bool));
            dt.Columns.Add("inclZeroCounterResult", typeof(bool));
            dt.Columns.Add("inclInvisibleItem", typeof(bool));
            dt.Columns.Add("inclAccountCode", typeof(bool));
            dt.Columns.Add("includeInactive", typeof(bool));
            dt.Columns.Add("showAccPercentage", typeof(bool));

            if (!dt.Columns.Contains("additionalTitle"))
                dt.Columns.Add("additionalTitle", typeof(string));

            dt.Columns.Add("titleBefore1", typeof(bool));
            dt.Columns.Add("titleBefore2", typeof(bool));
            dt.Columns.Add("titleBefore3", typeof(bool));
            dt.Columns.Add("titleBefore4", typeof(bool));
            dt.Columns.Add("titleBefore5", typeof(bool));
            dt.Columns.Add("titleAfter1", typeof(bool));
            dt.Columns.Add("titleAfter2", typeof(bool));
            dt.Columns.Add("titleAfter3", typeof(bool));
            dt.Columns.Add("titleAfter4", typeof(bool));
            dt.Columns.Add("titleAfter5", typeof(bool));

            DataRow row = dt.Rows[0];

            if (cmb_COA.SelectedIndex != -1)
                row["coaFID"] = ((TzCOAInfo)cmb_COA.SelectedItem)["coaID"].IntValue;
            // Index 0 of cmb_View and of cmb_AccountArea is the localized placeholder, so only an
            // entry above 0 is stored. The chart combo has no placeholder, so any selection
            // counts.
            if (cmb_View.SelectedIndex > 0)
                row["coaViewFID"] = ((TzCOAViewInfo)cmb_View.SelectedItem)["coaViewID"].IntValue;
            if (cmb_AccountArea.SelectedIndex > 0)
                row["accAreaFID"] = ((TzAccountAreaDataRow)cmb_AccountArea.SelectedItem)["accAreaID"].IntValue;
            row["inclAccountCode"] = chb_IncludeAccountCode.Checked;
            row["inclZeroGroup"] = chb_IncludeZeroBalanceGroups.Checked;
            row["inclEmptyItem"] = chb_IncludeEmptyAccounts.Checked;
            row["inclZeroAccount"] = chb_IncludeZeroBalanceAccounts.Checked;
            row["inclZeroCounterResult"] = chb_IncludeZeroCounters.Checked;
            row["inclInvisibleItem"] = chb_IncludeInvisibleItems.Checked;
            row["showAccPercentage"] = chb_ShowPercentagesInAccounts.Checked;
            row["includeInactive"] = chb_COA_IncluseInactive.Checked;

            row["additionalTitle"] = tb_AdditionalTitle.Text;

            // Writes the five before-flags and five after-flags. Fill loaded these lists, and the
            // group-titles dialog may have changed them since.
            for (int i = 1; i < 6; i++)
                row["titleBefore" + i.ToString()] = listGroupTitlesBefore[i - 1];
            for (int i = 1; i < 6; i++)
                row["titleAfter" + i.ToString()] = listGroupTitlesAfter[i - 1];

            // Writes one group of numbered columns per grid row, numbered from 1 in grid order,
            // which is the same numbering that "[n]" uses in Difference formulas. For row 1 of
            // type Budget it adds columnType1, fiscalYearFID1, dateFromJoker1, dateUntilJoker1,
            // dateFrom1, dateUntil1, columnBalanceTitle1, columnPLTitle1, columnInclCompare1 and
            // columnItemFID1.
            int rows = grid.Rows.Count;
            for (int i = 1; i <= rows; i++)
            {
                TzRow gridRow = grid.Rows[i - 1];
                TzAmountColumnType gridType = (TzAmountColumnType)gridRow["type"].Value;

                TzMultiAmountValue value = (TzMultiAmountValue)gridRow["value"].Value;

                String columnTypeName = "columnType" + i;
                dt.Columns.Add(columnTypeName, typeof(int));
                row[columnTypeName] = gridType.ColumnType;
                columnTypeName = "fiscalYearFID" + i;
                dt.Columns.Add(columnTypeName, typeof(int));
                row[columnTypeName] = value.FiscalYearFID;
                columnTypeName = "dateFromJoker" + i;
                dt.Columns.Add(columnTypeName, typeof(string));
                row[columnTypeName] = value.DateFromJoker;
                columnTypeName = "dateUntilJoker" + i;
                dt.Columns.Add(columnTypeName, typeof(string));
                row[columnTypeName] = value.DateToJoker;
                columnTypeName = "dateFrom" + i;
                dt.Columns.Add(columnTypeName, typeof(DateTime));
                row[columnTypeName] = value.DateFrom;
                columnTypeName = "dateUntil" + i;
                dt.Columns.Add(columnTypeName, typeof(DateTime));
                row[columnTypeName] = value.DateTo;
                columnTypeName = "columnBalanceTitle" + i;
                dt.Columns.Add(columnTypeName, typeof(string));
                row[columnTypeName] = value.BalanceTitle;
                columnTypeName = "columnPLTitle" + i;
                dt.Columns.Add(columnTypeName, typeof(string));
                row[columnTypeName] = value.PLTitle;
                columnTypeName = "columnInclCompare" + i;
                dt.Columns.Add(columnTypeName, typeof(bool));
                row[columnTypeName] = value.columnInclCompare;
                // Type-specific columns exist only for rows of that type. For example, columnFromN
                // is present only when row N is CostCenter or CCBudget, which matches what Fill
                // reads per type.
                switch (gridType.ColumnType)
                {
                    case TzAmountReportColumnType.Budget:
                        columnTypeName = "columnItemFID" + i;
                        dt.Columns.Add(columnTypeName, typeof(int));
                        row[columnTypeName] = ((TzMultiAmountBudgetValue)value).BudgetFID;
                        break;

                    case TzAmountReportColumnType.BalanceHistory:
                        columnTypeName = "columnIsCF" + i;
                        dt.Columns.Add(columnTypeName, typeof(bool));
                        row[columnTypeName] = ((TzMultiAmountBalanceValue)value).BalanceCF;
                        break;

                    case TzAmountReportColumnType.CostCenter:
                        columnTypeName = "columnFrom" + i;
                        dt.Columns.Add(columnTypeName, typeof(string));
                        row[columnTypeName] = ((TzMultiAmountCostCenterValue)value).CostCenterFrom;
                        columnTypeName = "columnTo" + i;
                        dt.Columns.Add(columnTypeName, typeof(string));
                        row[columnTypeName] = ((TzMultiAmountCostCenterValue)value).CostCenterTo;
                        break;
                    case TzAmountReportColumnType.CCBudget:
                        columnTypeName = "columnFrom" + i;
                        dt.Columns.Add(columnTypeName, typeof(string));
                        row[columnTypeName] = ((TzMultiAmountCostCenterBudgetValue)value).CostCenterFrom;
                        columnTypeName = "columnTo" + i;
                        dt.Columns.Add(columnTypeName, typeof(string));
                        row[columnTypeName] = ((TzMultiAmountCostCenterBudgetValue)value).CostCenterTo;
                        columnTypeName = "columnItemFID" + i;
                        dt.Columns.Add(columnTypeName, typeof(int));
                        row[columnTypeName] = ((TzMultiAmountCostCenterBudgetValue)value).BudgetFID;
                        break;
                    case TzAmountReportColumnType.Difference:
                        columnTypeName = "columnFormula" + i;
                        dt.Columns.Add(columnTypeName, typeof(string));
                        row[columnTypeName] = ((TzMultiAmountDifferenceValue)value).Formula;
                        columnTypeName = "columnIsPercentage" + i;
                        dt.Columns.Add(columnTypeName, typeof(bool));
                        row[columnTypeName] = ((TzMultiAmountDifferenceValue)value).Percentage;
                        break;
                }
            }

            return saveds;
        }

        /// <summary>
        /// Assigns localization text IDs to the labels, check boxes and buttons after the base
        /// class assigns its own. The constructor calls this right after InitializeComponent.
        /// </summary>
        public override void Localization()
        {
            base.Localization();

            lbl_AccArea.TextID = 93022;
            lbl_COA.TextID = 93026;
            lbl_View.TextID = 93036;
            chb_IncludeAccountCode.TextID = 93097;
            chb_COA_IncluseInactive.TextID = 93099;
            chb_ShowPercentagesInAccounts.TextID = 93115;
            chb_IncludeEmptyAccounts.TextID = 93010;
            chb_IncludeInvisibleItems.TextID = 93011;
            chb_IncludeZeroBalanceAccounts.TextID = 93013;
            chb_IncludeZeroCounters.TextID = 93014;
            btn_AddColumn.TextID = 96810;
            chb_IncludeZeroBalanceGroups.TextID = 93214;
            btn_GroupTitles.TextID = 93116;
        }

        /// <summary>
        /// Gives the selected row a blank value object of its type when its value cell is null, so
        /// the edit dialog has something to fill. Only Budget, BalanceHistory, CostCenter and
        /// Difference are covered; for any other type the cell is left as it is.
        /// </summary>
        private void CheckGridRowForEmptyValue()
        {
            if (grid.SelectedRow == null)
                return;

            TzAmountColumnType columnType = (TzAmountColumnType)grid.SelectedRow["type"].Value;
            if (grid.SelectedRow["value"].Value != null)
                return;

            switch (columnType.ColumnType)
            {
                case TzAmountReportColumnType.Budget:
                    grid.SelectedRow["value"].Value = new TzMultiAmountBudgetValue();
                    break;

                case TzAmountReportColumnType.BalanceHistory:
                    grid.SelectedRow["value"].Value = new TzMultiAmountBalanceValue();
                    break;

                case TzAmountReportColumnType.CostCenter:
                    grid.SelectedRow["value"].Value = new TzMultiAmountCostCenterValue();
                    break;
                case TzAmountReportColumnType.Difference:
                    grid.SelectedRow["value"].Value = new TzMultiAmountDifferenceValue();
                    break;
            }
        }

        /// <summary>
        /// Edits the selected row's value in TzFormReportMultiAmountEdit, which receives a fresh
        /// copy of ds and a report type derived from ReportSettings (balance sheet or chart
        /// results). The cell is replaced with the dialog's Value only when the dialog returns OK;
        /// otherwise the old object stays.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            if (grid.SelectedRow == null)
                return;

            CheckGridRowForEmptyValue();

            if (grid.SelectedRow["type"].Value == null)
                return;

            grid.BeginUpdate();
            TzMultiAmountValue value = (TzMultiAmountValue)grid.SelectedRow["value"].Value;
            // ShowDialog does not dispose the form, so the using block does.
            using (TzFormReportMultiAmountEdit frm = new TzFormReportMultiAmountEdit())
            {
                frm.Fill(value, ds.Copy(), this.ReportSettings == TzReportSettingsType.BalanceSheet ?
                    TzReportType.BalanceSheet : TzReportType.COAResults, false);
                if (frm.ShowDialog() == DialogResult.OK)
                    grid.SelectedRow["value"].Value = frm.Value;
            }
            grid.EndUpdate();
        }

        /// <summary>
        /// Runs when the type combo in the grid changes. Picking the type the row already has
        /// returns early and keeps its settings. Picking a different type replaces the value with a
        /// blank object of the new type, so the row's earlier settings are discarded.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedGridRow = grid.SelectedRow;
            if (selectedGridRow == null || lockCombobox)
                return;

            TzGridComboBox combobox = (TzGridComboBox)grid.Columns["type"].EditControl;
            TzAmountColumnType t = (TzAmountColumnType)combobox.SelectedItem;

            if (t == null)
                return;

            // Equals compares only the enum value, so a different TzAmountColumnType instance of
            // the same type counts as unchanged.
            if (grid.SelectedRow["type"].Value != null && t.Equals(grid.SelectedRow["type"].Value))
            {
                return;
            }

            switch (t.ColumnType)
            {
                case TzAmountReportColumnType.Budget:
                    grid.SelectedRow["value"].Value = new TzMultiAmountBudgetValue();
                    break;

                case TzAmountReportColumnType.CostCenter:
                    grid.SelectedRow["value"].Value = new TzMultiAmountCostCenterValue();
                    break;
                case TzAmountReportColumnType.CCBudget:
                    grid.SelectedRow["value"].Value = new TzMultiAmountCostCenterBudgetValue();
                    break;
                case TzAmountReportColumnType.Difference:
                    grid.SelectedRow["value"].Value = new TzMultiAmountDifferenceValue();
                    break;

                case TzAmountReportColumnType.BalanceHistory:
                    grid.SelectedRow["value"].Value = new TzMultiAmountBalanceValue();
                    break;
            }

            // Copies whatever the type cell now holds into Tag, the pairing the rest of the class
            // keeps.
            grid.SelectedRow.Tag = grid.SelectedRow["type"].Value;
        }

        /// <summary>
        /// Rebuilds cmb_View with the placeholder at index 0, followed by the views whose coaFID
        /// equals the selected chart's coaID. Example: with intCoaViewFID 7 and a chart owning
        /// views 5 and 7, the combo lists three entries and selects view 7. With -1, or when view 7
        /// belongs to another chart, entry 0 is selected.
        /// </summary>
        private void cmb_COA_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmb_COA.SelectedIndex != -1)
            {
                cmb_View.Items.Clear();
                cmb_View.Items.Add(locNoSpecialView);

                int actualFID = ((TzCOAInfo)cmb_COA.SelectedItem)["coaID"].IntValue;

                foreach (DataRow row in dtCoaView.Rows)
                {
                    TzCOAViewInfo info = new TzCOAViewInfo();
                    info.Import(dtCoaView, row);
                    int coaFID = info["coaFID"].IntValue;
                    int coaViewID = info["coaViewID"].IntValue;
                    if (actualFID == coaFID)
                    {
                        cmb_View.Items.Add(info);
                        if (intCoaViewFID != -1)
                        {
                            if (coaViewID == intCoaViewFID)
                                cmb_View.SelectedItem = info;
                        }
                    }
                }

                if ((intCoaViewFID == -1) || (cmb_View.SelectedIndex == -1))
                    cmb_View.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Up is enabled from the second row on and Down up to the next-to-last row; with no
        /// selection both are off. Example: with three rows and the row at index 2 selected, Up is
        /// on and Down is off.
        /// </summary>
        private void grid_SelectedIndexChanged(TzRow row)
        {
            bool up = (grid.SelectedRow != null) && (grid.Rows.IndexOf(grid.SelectedRow) > 0);
            bool down = (grid.SelectedRow != null) && (grid.Rows.IndexOf(grid.SelectedRow) != -1) &&
                        (grid.Rows.IndexOf(grid.SelectedRow) < (grid.Rows.Count - 1));

            btn_Up.Enabled = up;
            btn_Down.Enabled = down;
        }

        /// <summary>
        /// Builds the formula reference for a one-based column number; for example, 3 gives "[3]".
        /// </summary>
        private string GetSearchString(int index)
        {
            return "[" + index.ToString() + "]";
        }

        /// <summary>
        /// Returns the position within list, not within the string, of the number whose "[n]"
        /// appears earliest in value at or after startIndex, or -1 when none appears. Example: list
        /// {2, 3}, value "[3]-[2]" and start 0 give found positions 4 and 0, so the result is 1,
        /// meaning "[3]". Equal positions arise only from duplicate numbers, and then the first in
        /// list wins.
        /// </summary>
        private int IndexOfItemInString(int startIndex, List<int> list, string value)
        {
            List<int> foundIndices = new List<int>();
            foreach (int number in list)
            {
                // The closing bracket keeps "[1]" from matching inside "[12]".
                foundIndices.Add(value.IndexOf(GetSearchString(number), startIndex));
            }

            int retValue = -1;
            int minIndex = -1;
            for (int i = 0; i < foundIndices.Count; i++)
            {
                int index = foundIndices[i];
                if (index <= -1) continue;
                // Skips matches that are not closer than the current best. The minIndex != -1 test
                // lets the first real match set the best.
                if (index >= minIndex && minIndex != -1) continue;
                minIndex = index;
                retValue = i;
            }

            return retValue;
        }

        /// <summary>
        /// For every Difference row, renumbers "[n]" references in one left-to-right pass,
        /// replacing each list_indexesChanged[k] with list_indexesChangedTo[k]. When removedIndex
        /// is not -1, a formula that still refers to that column has its value and edit cells
        /// colored red before renumbering starts. Every row's type cell must be set, because it is
        /// cast and read without a check.
        /// </summary>
        private void CheckFormulas(List<int> list_indexesChanged, List<int> list_indexesChangedTo, int removedIndex)
        {
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                TzRow gridRow = grid.Rows[i];
                TzAmountColumnType gridType = (TzAmountColumnType)gridRow["type"].Value;
                if (gridType.ColumnType == TzAmountReportColumnType.Difference)
                {
                    TzMultiAmountDifferenceValue value = (TzMultiAmountDifferenceValue)gridRow["value"].Value;
                    if (removedIndex != -1)
                    {
                        string searchString = GetSearchString(removedIndex);
                        if (value.Formula.IndexOf(searchString, 0) != -1)
                        {
                            gridRow["value"].ForeColor = Color.Red;
                            gridRow["edit"].ForeColor = Color.Red;
                        }
                    }

                    // Each search starts after the last replacement, so new text is never matched
                    // again, which is what makes swaps work. Example: for {1, 2} → {2, 1} on
                    // "[1]-[2]", "[1]" at 0 becomes "[2]" and the search resumes at 3. Then "[2]"
                    // at 4 becomes "[1]", giving "[2]-[1]". Restarting at 0 would turn the first
                    // "[2]" back into "[1]".
                    int startIndex = 0;
                    int foundIndex = IndexOfItemInString(startIndex, list_indexesChanged, value.Formula);
                    while (foundIndex > -1)
                    {
                        string searchString = GetSearchString(list_indexesChanged[foundIndex]);
                        string replaceString = GetSearchString(list_indexesChangedTo[foundIndex]);
                        int indexFound = value.Formula.IndexOf(searchString, startIndex);
                        // Remove then Insert at the same position swaps the reference text in
                        // place, and the new text may be longer or shorter, such as "[9]" becoming
                        // "[10]".
                        value.Formula = value.Formula.Remove(indexFound, searchString.Length);
                        value.Formula = value.Formula.Insert(indexFound, replaceString);
                        startIndex = indexFound + replaceString.Length;

                        foundIndex = IndexOfItemInString(startIndex, list_indexesChanged, value.Formula);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the selected row's type, value and Tag with the row above, keeps the moved row
        /// selected, then swaps the formula references. The grid index is zero-based and references
        /// are one-based, so rows index-1 and index are columns index and index+1. Example: moving
        /// the third row (index 2) up swaps "[2]" and "[3]" in every formula.
        /// </summary>
        private void btn_Up_Click(object sender, EventArgs e)
        {
            if ((grid.SelectedRow == null) || (grid.Rows.IndexOf(grid.SelectedRow) < 1))
                return;

            grid.BeginUpdate();
            int index = grid.Rows.IndexOf(grid.SelectedRow);
            TzAmountColumnType type = (TzAmountColumnType)grid.Rows[index]["type"].Value;
            TzMultiAmountValue value = (TzMultiAmountValue)grid.Rows[index]["value"].Value;

            TzAmountColumnType type2 = (TzAmountColumnType)grid.Rows[index - 1]["type"].Value;
            TzMultiAmountValue value2 = (TzMultiAmountValue)grid.Rows[index - 1]["value"].Value;

            grid.Rows[index]["type"].Value = grid.Rows[index].Tag = type2;
            grid.Rows[index]["value"].Value = value2;

            grid.Rows[index - 1]["type"].Value = grid.Rows[index - 1].Tag = type;
            grid.Rows[index - 1]["value"].Value = value;

            grid.SelectedRow = grid.Rows[index - 1];

            List<int> list_indexesChanged = new List<int>(new[] { index, index + 1 });
            List<int> list_indexesChangedTo = new List<int>(new[] { index + 1, index });
            CheckFormulas(list_indexesChanged, list_indexesChangedTo, -1);

            grid.EndUpdate();
        }

        /// <summary>
        /// Mirrors btn_Up_Click, using the row below: rows index and index+1 are columns index+1
        /// and index+2. Example: moving the first row (index 0) down swaps "[1]" and "[2]" in every
        /// formula.
        /// </summary>
        private void btn_Down_Click(object sender, EventArgs e)
        {
            if ((grid.SelectedRow == null) || (grid.Rows.IndexOf(grid.SelectedRow) == -1) ||
                (grid.Rows.IndexOf(grid.SelectedRow) == (grid.Rows.Count - 1)))
                return;

            grid.BeginUpdate();
            int index = grid.Rows.IndexOf(grid.SelectedRow);
            TzAmountColumnType type = (TzAmountColumnType)grid.Rows[index]["type"].Value;
            TzMultiAmountValue value = (TzMultiAmountValue)grid.Rows[index]["value"].Value;

            TzAmountColumnType type2 = (TzAmountColumnType)grid.Rows[index + 1]["type"].Value;
            TzMultiAmountValue value2 = (TzMultiAmountValue)grid.Rows[index + 1]["value"].Value;

            grid.Rows[index]["type"].Value = grid.Rows[index].Tag = type2;
            grid.Rows[index]["value"].Value = value2;

            grid.Rows[index + 1]["type"].Value = grid.Rows[index + 1].Tag = type;
            grid.Rows[index + 1]["value"].Value = value;

            grid.SelectedRow = grid.Rows[index + 1];

            List<int> list_indexesChanged = new List<int>(new[] { index + 2, index + 1 });
            List<int> list_indexesChangedTo = new List<int>(new[] { index + 1, index + 2 });
            CheckFormulas(list_indexesChanged, list_indexesChangedTo, -1);

            grid.EndUpdate();
        }

        /// <summary>
        /// Cancels any delete that does not involve exactly one row. For a single row, index is its
        /// one-based column number. The row still counts in grid.Rows at this point, so every later
        /// column n is mapped to n-1. Example: with four rows, deleting the second gives index 2,
        /// maps "[3]" to "[2]" and "[4]" to "[3]", and first marks red any formula that still
        /// refers to "[2]".
        /// </summary>
        private void grid_BeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
        {
            if (rows.Length != 1)
            {
                args.Cancel = true;
                return;
            }

            int index = grid.Rows.IndexOf((TzRow)rows.GetValue(0)) + 1;
            List<int> list_indexesChanged = new List<int>();
            List<int> list_indexesChangedTo = new List<int>();
            for (int i = index; i < grid.Rows.Count; i++)
            {
                list_indexesChanged.Add(i + 1);
                list_indexesChangedTo.Add(i);
            }

            CheckFormulas(list_indexesChanged, list_indexesChangedTo, index);
        }

        /// <summary>
        /// Adds a column of the clicked menu type. A blank value of that type goes into the edit
        /// dialog, and a row carrying the dialog's Value is appended only when the user confirms
        /// with OK. New rows go at the end, so existing "[n]" references stay valid.
        /// </summary>
        private void btn_AddColumn_ItemClicked(ToolStripItem item)
        {
            TzAmountColumnType type = (TzAmountColumnType)item.Tag;
            // More than 11 rows means 12 are already present, the most Fill reads back, so a
            // warning is shown and nothing is added.
            if (grid.Rows.Count > 11)
            {
                MessageBox.Show((TzLocalization.CreateText(96804,
                        "There can not be more then 12 columns")),
                                (TzLocalization.CreateText(520040, "Warning")),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            TzMultiAmountValue value = null;
            switch (type.ColumnType)
            {
                case TzAmountReportColumnType.BalanceHistory:
                    value = new TzMultiAmountBalanceValue();
                    break;

                case TzAmountReportColumnType.Budget:
                    value = new TzMultiAmountBudgetValue();
                    break;

                case TzAmountReportColumnType.CostCenter:
                    value = new TzMultiAmountCostCenterValue();
                    break;
                case TzAmountReportColumnType.CCBudget:
                    value = new TzMultiAmountCostCenterBudgetValue();
                    break;
                case TzAmountReportColumnType.Difference:
                    value = new TzMultiAmountDifferenceValue();
                    break;
            }

            bool addRow = true;
            using (TzFormReportMultiAmountEdit frm = new TzFormReportMultiAmountEdit())
            {
                frm.Fill(value, ds.Copy(), ReportSettings == TzReportSettingsType.BalanceSheet ? TzReportType.BalanceSheet : TzReportType.COAResults, false);
                if (frm.ShowDialog() == DialogResult.OK)
                    value = frm.Value;
                else
                    addRow = false;
            }

            if (addRow)
            {
                TzRow row = grid.NewRow();
                row["type"].Value = row.Tag = type;
                row["value"].Value = value;
                grid.Rows.Add(row);
            }
        }

        /// <summary>
        /// Hands the two flag lists to TzFormReportPropertiesCOAGroupTitles. On OK, the dialog's
        /// Save receives the same list instances, and this control's Save later writes whatever
        /// those lists hold.
        /// </summary>
        private void btn_GroupTitles_Click(object sender, EventArgs e)
        {
            using (TzFormReportPropertiesCOAGroupTitles frm = new TzFormReportPropertiesCOAGroupTitles())
            {
                frm.Load(listGroupTitlesBefore, listGroupTitlesAfter);
                if (frm.ShowDialog() == DialogResult.OK)
                    frm.Save(listGroupTitlesBefore, listGroupTitlesAfter);
            }
        }

        /// <summary>
        /// Wraps a TzAmountReportColumnType so it displays as localized enum text in the Add menu
        /// and the grid's type combo. Two wrappers are equal when their enum values match.
        /// </summary>
        private class TzAmountColumnType
        {
            public TzAmountReportColumnType ColumnType;

            public TzAmountColumnType(TzAmountReportColumnType columnType)
                : base()
            {
                ColumnType = columnType;
            }

            public override string ToString()
            {
                return TzLocalization.GetEnumText(ColumnType);
            }

            public override bool Equals(Object obj)
            {
                if (obj == null)
                    return false;

                return (obj is TzAmountColumnType) && (((TzAmountColumnType)obj).ColumnType == ColumnType);
            }
        }

        /// <summary>
        /// Lays out the controls on the base panel pnl_Fill and wires events: the grid's
        /// SelectedIndexChanged, the Up, Down and group-title clicks, and the Add menu's
        /// ItemClicked. Up, Down and Add start disabled, and grid_SelectedIndexChanged later
        /// enables Up and Down.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_COA = new TzLabel();
            this.cmb_COA = new TzComboBox();
            this.cmb_AccountArea = new TzComboBox();
            this.cmb_View = new TzComboBox();
            this.lbl_AccArea = new TzLabel();
            this.lbl_View = new TzLabel();
            this.chb_ShowPercentagesInAccounts = new TzCheckBox();
            this.chb_COA_IncluseInactive = new TzCheckBox();
            this.chb_IncludeAccountCode = new TzCheckBox();
            this.chb_IncludeZeroBalanceAccounts = new TzCheckBox();
            this.chb_IncludeInvisibleItems = new TzCheckBox();
            this.chb_IncludeZeroCounters = new TzCheckBox();
            this.chb_IncludeEmptyAccounts = new TzCheckBox();
            this.grid = new TzGrid();
            this.btn_Up = new TzButton();
            this.btn_Down = new TzButton();
            this.btn_AddColumn = new TzPopupButton();
            this.btn_GroupTitles = new TzButton();
            this.chb_IncludeZeroBalanceGroups = new TzCheckBox();
            this.pnl_Fill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Fill
            // 
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroBalanceGroups);
            this.pnl_Fill.Controls.Add(this.btn_GroupTitles);
            this.pnl_Fill.Controls.Add(this.btn_AddColumn);
            this.pnl_Fill.Controls.Add(this.btn_Down);
            this.pnl_Fill.Controls.Add(this.btn_Up);
            this.pnl_Fill.Controls.Add(this.grid);
            this.pnl_Fill.Controls.Add(this.chb_ShowPercentagesInAccounts);
            this.pnl_Fill.Controls.Add(this.chb_COA_IncluseInactive);
            this.pnl_Fill.Controls.Add(this.chb_IncludeAccountCode);
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroBalanceAccounts);
            this.pnl_Fill.Controls.Add(this.chb_IncludeInvisibleItems);
            this.pnl_Fill.Controls.Add(this.chb_IncludeZeroCounters);
            this.pnl_Fill.Controls.Add(this.chb_IncludeEmptyAccounts);
            this.pnl_Fill.Controls.Add(this.lbl_COA);
            this.pnl_Fill.Controls.Add(this.cmb_COA);
            this.pnl_Fill.Controls.Add(this.cmb_AccountArea);
            this.pnl_Fill.Controls.Add(this.cmb_View);
            this.pnl_Fill.Controls.Add(this.lbl_AccArea);
            this.pnl_Fill.Controls.Add(this.lbl_View);
            this.pnl_Fill.Size = new System.Drawing.Size(583, 481);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_View, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_AccArea, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_View, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_AccountArea, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.cmb_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.lbl_COA, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeEmptyAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroCounters, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeInvisibleItems, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroBalanceAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeAccountCode, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_COA_IncluseInactive, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_ShowPercentagesInAccounts, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.grid, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_Up, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_Down, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_AddColumn, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.btn_GroupTitles, 0);
            this.pnl_Fill.Controls.SetChildIndex(this.chb_IncludeZeroBalanceGroups, 0);
            // 
            // de_StartPageNumber
            // 
            this.de_StartPageNumber.Location = new System.Drawing.Point(520, 8);
            // 
            // lbl_StartPageNumber
            // 
            this.lbl_StartPageNumber.Location = new System.Drawing.Point(403, 10);
            // 
            // lbl_COA
            // 
            this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_COA.Location = new System.Drawing.Point(7, 11);
            this.lbl_COA.Name = "lbl_COA";
            this.lbl_COA.Size = new System.Drawing.Size(100, 23);
            this.lbl_COA.TabIndex = 49;
            this.lbl_COA.Text = "COA";
            this.lbl_COA.TextID = ((int)(0));
            this.lbl_COA.TooltipText = "";
            // 
            // cmb_COA
            // 
            this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_COA.IsLocalizableItems = true;
            this.cmb_COA.Location = new System.Drawing.Point(119, 3);
            this.cmb_COA.Name = "cmb_COA";
            this.cmb_COA.Size = new System.Drawing.Size(248, 21);
            this.cmb_COA.TabIndex = 50;
            // 
            // cmb_AccountArea
            // 
            this.cmb_AccountArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_AccountArea.IsLocalizableItems = true;
            this.cmb_AccountArea.Location = new System.Drawing.Point(119, 67);
            this.cmb_AccountArea.Name = "cmb_AccountArea";
            this.cmb_AccountArea.Size = new System.Drawing.Size(248, 21);
            this.cmb_AccountArea.TabIndex = 54;
            // 
            // cmb_View
            // 
            this.cmb_View.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_View.IsLocalizableItems = true;
            this.cmb_View.Location = new System.Drawing.Point(119, 35);
            this.cmb_View.Name = "cmb_View";
            this.cmb_View.Size = new System.Drawing.Size(248, 21);
            this.cmb_View.TabIndex = 52;
            // 
            // lbl_AccArea
            // 
            this.lbl_AccArea.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_AccArea.Location = new System.Drawing.Point(7, 75);
            this.lbl_AccArea.Name = "lbl_AccArea";
            this.lbl_AccArea.Size = new System.Drawing.Size(100, 23);
            this.lbl_AccArea.TabIndex = 53;
            this.lbl_AccArea.Text = "Account Area";
            this.lbl_AccArea.TextID = ((int)(0));
            this.lbl_AccArea.TooltipText = "";
            // 
            // lbl_View
            // 
            this.lbl_View.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbl_View.Location = new System.Drawing.Point(7, 43);
            this.lbl_View.Name = "lbl_View";
            this.lbl_View.Size = new System.Drawing.Size(100, 23);
            this.lbl_View.TabIndex = 51;
            this.lbl_View.Text = "View";
            this.lbl_View.TextID = ((int)(0));
            this.lbl_View.TooltipText = "";
            // 
            // chb_ShowPercentagesInAccounts
            // 
            this.chb_ShowPercentagesInAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_ShowPercentagesInAccounts.Location = new System.Drawing.Point(14, 431);
            this.chb_ShowPercentagesInAccounts.Name = "chb_ShowPercentagesInAccounts";
            this.chb_ShowPercentagesInAccounts.Size = new System.Drawing.Size(184, 24);
            this.chb_ShowPercentagesInAccounts.TabIndex = 85;
            this.chb_ShowPercentagesInAccounts.TabStop = false;
            this.chb_ShowPercentagesInAccounts.Text = "Show Percentages in Accounts";
            this.chb_ShowPercentagesInAccounts.TextID = ((int)(0));
            // 
            // chb_COA_IncluseInactive
            // 
            this.chb_COA_IncluseInactive.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_COA_IncluseInactive.Location = new System.Drawing.Point(217, 383);
            this.chb_COA_IncluseInactive.Name = "chb_COA_IncluseInactive";
            this.chb_COA_IncluseInactive.Size = new System.Drawing.Size(184, 24);
            this.chb_COA_IncluseInactive.TabIndex = 83;
            this.chb_COA_IncluseInactive.TabStop = false;
            this.chb_COA_IncluseInactive.Text = "Include Inactiv Accounts";
            this.chb_COA_IncluseInactive.TextID = ((int)(0));
            // 
            // chb_IncludeAccountCode
            // 
            this.chb_IncludeAccountCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeAccountCode.Location = new System.Drawing.Point(14, 383);
            this.chb_IncludeAccountCode.Name = "chb_IncludeAccountCode";
            this.chb_IncludeAccountCode.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeAccountCode.TabIndex = 82;
            this.chb_IncludeAccountCode.TabStop = false;
            this.chb_IncludeAccountCode.Text = "Include Account Code";
            this.chb_IncludeAccountCode.TextID = ((int)(0));
            // 
            // chb_IncludeZeroBalanceAccounts
            // 
            this.chb_IncludeZeroBalanceAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceAccounts.Location = new System.Drawing.Point(217, 359);
            this.chb_IncludeZeroBalanceAccounts.Name = "chb_IncludeZeroBalanceAccounts";
            this.chb_IncludeZeroBalanceAccounts.Size = new System.Drawing.Size(184, 24);
            this.chb_IncludeZeroBalanceAccounts.TabIndex = 79;
            this.chb_IncludeZeroBalanceAccounts.TabStop = false;
            this.chb_IncludeZeroBalanceAccounts.Text = "Include Zero Balance Accounts";
            this.chb_IncludeZeroBalanceAccounts.TextID = ((int)(0));
            // 
            // chb_IncludeInvisibleItems
            // 
            this.chb_IncludeInvisibleItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeInvisibleItems.Location = new System.Drawing.Point(14, 407);
            this.chb_IncludeInvisibleItems.Name = "chb_IncludeInvisibleItems";
            this.chb_IncludeInvisibleItems.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeInvisibleItems.TabIndex = 80;
            this.chb_IncludeInvisibleItems.TabStop = false;
            this.chb_IncludeInvisibleItems.Text = "Include Invisible Items";
            this.chb_IncludeInvisibleItems.TextID = ((int)(0));
            // 
            // chb_IncludeZeroCounters
            // 
            this.chb_IncludeZeroCounters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroCounters.Location = new System.Drawing.Point(217, 407);
            this.chb_IncludeZeroCounters.Name = "chb_IncludeZeroCounters";
            this.chb_IncludeZeroCounters.Size = new System.Drawing.Size(184, 24);
            this.chb_IncludeZeroCounters.TabIndex = 81;
            this.chb_IncludeZeroCounters.TabStop = false;
            this.chb_IncludeZeroCounters.Text = "Include Zero Counters/Results";
            this.chb_IncludeZeroCounters.TextID = ((int)(0));
            // 
            // chb_IncludeEmptyAccounts
            // 
            this.chb_IncludeEmptyAccounts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeEmptyAccounts.Location = new System.Drawing.Point(14, 359);
            this.chb_IncludeEmptyAccounts.Name = "chb_IncludeEmptyAccounts";
            this.chb_IncludeEmptyAccounts.Size = new System.Drawing.Size(190, 24);
            this.chb_IncludeEmptyAccounts.TabIndex = 78;
            this.chb_IncludeEmptyAccounts.TabStop = false;
            this.chb_IncludeEmptyAccounts.Text = "Include Empty Accounts";
            this.chb_IncludeEmptyAccounts.TextID = ((int)(0));
            // 
            // grid
            // 
            this.grid.ActivateFirstCellOnEnter = true;
            this.grid.AllowDelete = true;
            this.grid.AllowDrop = true;
            this.grid.AllowFiltering = false;
            this.grid.AllowMultiSelect = false;
            this.grid.BackColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.CanAddNewRow = false;
            this.grid.CanSearch = false;
            this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
            this.grid.ConfigActive = true;
            this.grid.ConfirmDelete = true;
            this.grid.CopyCellVisibleWhenCreateNewRow = false;
            this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.grid.DoNotShowCaptionCreateNewRow = false;
            this.grid.FirstVisibleRowNumber = 0;
            this.grid.LineColor = System.Drawing.Color.LightGray;
            this.grid.Location = new System.Drawing.Point(14, 100);
            this.grid.Name = "grid";
            this.grid.ReadOnly = false;
            this.grid.RowsCount = 0;
            this.grid.RowsCountToSendRequest = 5;
            this.grid.ShowExportExcel = true;
            this.grid.Size = new System.Drawing.Size(452, 225);
            this.grid.Sortable = true;
            this.grid.TabIndex = 86;
            this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
            this.grid.VirtualSorting = false;
            this.grid.SelectedIndexChanged += new PelriDor.RowEventHandler(this.grid_SelectedIndexChanged);
            // 
            // btn_Up
            // 
            this.btn_Up.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Up.Enabled = false;
            this.btn_Up.Location = new System.Drawing.Point(473, 189);
            this.btn_Up.Name = "btn_Up";
            this.btn_Up.Size = new System.Drawing.Size(35, 23);
            this.btn_Up.TabIndex = 87;
            this.btn_Up.TextID = ((int)(0));
            this.btn_Up.TooltipText = "";
            this.btn_Up.UseVisualStyleBackColor = true;
            this.btn_Up.Click += new System.EventHandler(this.btn_Up_Click);
            // 
            // btn_Down
            // 
            this.btn_Down.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Down.Enabled = false;
            this.btn_Down.Location = new System.Drawing.Point(473, 218);
            this.btn_Down.Name = "btn_Down";
            this.btn_Down.Size = new System.Drawing.Size(35, 23);
            this.btn_Down.TabIndex = 88;
            this.btn_Down.TextID = ((int)(0));
            this.btn_Down.TooltipText = "";
            this.btn_Down.UseVisualStyleBackColor = true;
            this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
            // 
            // btn_AddColumn
            // 
            this.btn_AddColumn.BackColor = System.Drawing.SystemColors.Control;
            this.btn_AddColumn.Enabled = false;
            this.btn_AddColumn.Location = new System.Drawing.Point(356, 334);
            this.btn_AddColumn.Name = "btn_AddColumn";
            this.btn_AddColumn.Size = new System.Drawing.Size(110, 23);
            this.btn_AddColumn.TabIndex = 89;
            this.btn_AddColumn.Text = "Add Amount";
            this.btn_AddColumn.TextID = ((int)(0));
            this.btn_AddColumn.TooltipText = "";
            this.btn_AddColumn.UseVisualStyleBackColor = true;
            this.btn_AddColumn.ItemClicked += btn_AddColumn_ItemClicked;
            // 
            // btn_GroupTitles
            // 
            this.btn_GroupTitles.BackColor = System.Drawing.SystemColors.Control;
            this.btn_GroupTitles.Location = new System.Drawing.Point(304, 455);
            this.btn_GroupTitles.Name = "btn_GroupTitles";
            this.btn_GroupTitles.Size = new System.Drawing.Size(162, 23);
            this.btn_GroupTitles.TabIndex = 90;
            this.btn_GroupTitles.Text = "Group Titles";
            this.btn_GroupTitles.TextID = ((int)(0));
            this.btn_GroupTitles.TooltipText = "";
            this.btn_GroupTitles.UseVisualStyleBackColor = true;
            this.btn_GroupTitles.Click += new System.EventHandler(this.btn_GroupTitles_Click);
            // 
            // chb_IncludeZeroBalanceGroups
            // 
            this.chb_IncludeZeroBalanceGroups.Checked = true;
            this.chb_IncludeZeroBalanceGroups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chb_IncludeZeroBalanceGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chb_IncludeZeroBalanceGroups.Location = new System.Drawing.Point(217, 431);
            this.chb_IncludeZeroBalanceGroups.Name = "chb_IncludeZeroBalanceGroups";
            this.chb_IncludeZeroBalanceGroups.Size = new System.Drawing.Size(184, 24);
            this.chb_IncludeZeroBalanceGroups.TabIndex = 91;
            this.chb_IncludeZeroBalanceGroups.TabStop = false;
            this.chb_IncludeZeroBalanceGroups.Text = "Include Zero Balance Groups";
            this.chb_IncludeZeroBalanceGroups.TextID = ((int)(0));
            // 
            // TzReportCOAMultiAmountPropertiesControl
            // 
            this.Name = "TzReportCOAMultiAmountPropertiesControl";
            this.Size = new System.Drawing.Size(583, 516);
            this.pnl_Fill.ResumeLayout(false);
            this.pnl_Fill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.de_StartPageNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
