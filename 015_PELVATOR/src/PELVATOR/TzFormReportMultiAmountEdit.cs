/*
 * Edits one multi-amount report column in a dialog. Fill takes a TzMultiAmountValue and a DataSet
 * of budgets, cost centers and fiscal years, then shows, moves and fills the controls that
 * column's type needs. The Value getter writes the control state back into that same instance, so
 * the caller gets back the object it passed in. While the dialog is open, choosing a fiscal year
 * rebuilds the budget list and the date jokers. Choosing a start cost center copies that choice
 * into the end box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	public class TzFormReportMultiAmountEdit : TzForm
	{
		public TzFormReportMultiAmountEdit()
		{
			InitializeComponent();
			// The period's selectable range runs from the first fiscal year's start to the last
			// fiscal year's end. The two jokers are only defaults, and Fill or the year handler
			// may replace them.
			dates_Period.SetFiscalYear(TzClient.Instance.FiscalYears.First()[TzFiscalYearFilter.DateFrom].DateValue, TzClient.Instance.FiscalYears.Last()[TzFiscalYearFilter.DateTo].DateValue);
			dates_Period.DateFromJoker = "</</<";
			dates_Period.DateToJoker = ">/>/>";
			// This placeholder is the only budget offered when a balance-sheet column uses the
			// current or previous fiscal year entry rather than a specific year.
			defaultBudget[TzBudgetFilter.Code].Value = TzLocalization.CreateText(96816, "Default budget");
		}

		/// <summary>
		/// The column being edited. Fill replaces it, and the Value getter updates and returns it.
		/// </summary>
		private TzMultiAmountValue value = new TzMultiAmountValue();
		/// <summary>
		/// Holds every budget from the AllBudgets table, and the fiscal-year handler filters it by
		/// year.
		/// </summary>
		private List<TzBudgetDataRow> list_Budget = new List<TzBudgetDataRow>();
		private TzBudgetDataRow defaultBudget = new TzBudgetDataRow();

		internal TzMultiAmountValue Value
		{
			get
			{
				// In balance-sheet mode, indexes 0 and 1 are the current and previous year entries
				// that Fill adds, so FiscalYearFID stays -1 and only index 1 sets
				// IsPreviousFiscalYear. Otherwise the selected item is a real year row, so index 1
				// gives FID -1 with IsPrevious true, and index 3 gives the second listed year's
				// ID.
				if (value.ColumnType == TzAmountReportColumnType.BUDGET || value.ColumnType == TzAmountReportColumnType.COSTCENTERBUDGET)
				{
					value.FiscalYearFID = -1; //restore; juni 2008
					value.IsPreviousFiscalYear = false;
					if (this.isFromBalanceSheet
						&&
						cmb_FiscalYear.SelectedIndex < 2
						)
					{
						if (cmb_FiscalYear.SelectedIndex == 1)
						{
							value.IsPreviousFiscalYear = true;
						}
					}
					else if (cmb_FiscalYear.SelectedIndex >= 0)
					{
						value.FiscalYearFID = ((TzFiscalYearDataRow)cmb_FiscalYear.SelectedItem).ID;
					}
				}
				// Fill hides the period control for comparison columns, so their stored dates are
				// left untouched.
				if (value.ColumnType != TzAmountReportColumnType.COMPARE)
				{
					value.DateFromJoker = dates_Period.DateFromJoker;
					value.DateToJoker = dates_Period.DateToJoker;
					value.DateFrom = dates_Period.DateFrom;
					value.DateTo = dates_Period.DateTo;
				}
				value.BalanceTitle = tb_BalanceTitle.Text.Trim();
				value.PLTitle = tb_PLTitle.Text.Trim();
				// In balance-sheet mode Fill hides this checkbox, so its state is not saved.
				if (!this.isFromBalanceSheet)
				{
					value.columnInclCompare = chb_columnInclCompare.Checked;
				}
				// Each cast assumes the runtime subclass of value matches ColumnType; a mismatch
				// throws InvalidCastException.
				switch (value.ColumnType)
				{
					case TzAmountReportColumnType.COMPARE:
						((TzMultiAmountDifferenceValue)value).Formula = tb_Formula.Text.Trim();
						((TzMultiAmountDifferenceValue)value).Percentage = chb_Percentage.Checked;
						break;
					case TzAmountReportColumnType.BUDGET:
						{
							int fiscalyrbudgetFID = -1;
							string budget = "";
							// With no budget selected, BudgetFID stays -1 and the code stays
							// empty. A selected row whose ID is -1 also yields an empty code.
							if (cmb_Budget.SelectedIndex != -1)
							{
								TzBudgetDataRow row = cmb_Budget.SelectedItem as TzBudgetDataRow;
								fiscalyrbudgetFID = row.ID;
								budget = fiscalyrbudgetFID == -1 ? "" : row[TzBudgetFilter.Code].StringTrimValue;
							}
							((TzMultiAmountBudgetValue)value).BudgetFID = fiscalyrbudgetFID;
							((TzMultiAmountBudgetValue)value).Budget = budget;
						}
						break;
					case TzAmountReportColumnType.BALANCE:
						((TzMultiAmountBalanceValue)value).BalanceCF = chb_BalanceCF.Checked;
						break;
					case TzAmountReportColumnType.COSTCENTER:
						{
							int costCenterFromFID = -1;
							int costCenterToFID = -1;
							string costCenterFrom = "";
							string costCenterTo = "";
							// FillRow stores each cost-center item's source TzDataRow in its Tag.
							// An unset end of the range gives -1 and an empty code.
							if (be_CostCenterFrom.SelectedItem != null)
							{
								TzDataRow row = (TzDataRow)be_CostCenterFrom.SelectedItem.Tag;
								costCenterFromFID = row.ID;
								costCenterFrom = row[TzCostCenterFilter.Code].StringTrimValue;
							}
							if (be_CostCenterTo.SelectedItem != null)
							{
								TzDataRow row = (TzDataRow)be_CostCenterTo.SelectedItem.Tag;
								costCenterToFID = row.ID;
								costCenterTo = row[TzCostCenterFilter.Code].StringTrimValue;
							}
							((TzMultiAmountCostCenterValue)value).CostCenterFrom = costCenterFrom;
							((TzMultiAmountCostCenterValue)value).CostCenterFromFID = costCenterFromFID;
							((TzMultiAmountCostCenterValue)value).CostCenterTo = costCenterTo;
							((TzMultiAmountCostCenterValue)value).CostCenterToFID = costCenterToFID;
						}
						break;
					case TzAmountReportColumnType.COSTCENTERBUDGET:
						{
							int costCenterFromFID = -1;
							int costCenterToFID = -1;
							string costCenterFrom = "";
							string costCenterTo = "";
							int fiscalyrbudgetFID = -1;
							string budget = "";
							if (be_CostCenterFrom.SelectedItem != null)
							{
								TzDataRow row = (TzDataRow)be_CostCenterFrom.SelectedItem.Tag;
								costCenterFromFID = row.ID;
								costCenterFrom = row[TzCostCenterFilter.Code].StringTrimValue;
							}
							if (be_CostCenterTo.SelectedItem != null)
							{
								TzDataRow row = (TzDataRow)be_CostCenterTo.SelectedItem.Tag;
								costCenterToFID = row.ID;
								costCenterTo = row[TzCostCenterFilter.Code].StringTrimValue;
							}
							if (cmb_Budget.SelectedIndex != -1)
							{
								TzDataRow row = (TzDataRow)cmb_Budget.SelectedItem as TzBudgetDataRow;
								fiscalyrbudgetFID = row.ID;
								budget = row[TzBudgetFilter.Code].StringTrimValue;
							}

							((TzMultiAmountCostCenterBudgetValue)value).CostCenterFrom = costCenterFrom;
							((TzMultiAmountCostCenterBudgetValue)value).CostCenterFromFID = costCenterFromFID;
							((TzMultiAmountCostCenterBudgetValue)value).CostCenterTo = costCenterTo;
							((TzMultiAmountCostCenterBudgetValue)value).CostCenterToFID = costCenterToFID;
							((TzMultiAmountCostCenterBudgetValue)value).BudgetFID = fiscalyrbudgetFID;
							((TzMultiAmountCostCenterBudgetValue)value).BudgetCode = budget;
						}
						break;

				}
				return value;
			}
		}

		/// <summary>
		/// The steps run in a fixed order: layout, budgets, cost centers, fiscal years, then the
		/// remaining fields. Selecting a year runs the handler, which needs list_Budget and value
		/// already set. Calling Fill twice on one form would shift the controls twice.
		/// </summary>
		internal void Fill(TzMultiAmountValue value, DataSet ds, TzReportType reportType, bool isFromBalanceSheet)
		{
			this.reportType = reportType;
			this.isFromBalanceSheet = isFromBalanceSheet;
			if (isFromBalanceSheet)
			{
				// Widens the combo by 30 pixels in balance-sheet mode, which also lists the two
				// relative year entries.
				cmb_FiscalYear.Width = cmb_FiscalYear.Width + 30;
			}
			this.chb_columnInclCompare.Visible = !isFromBalanceSheet;
			this.value = value;
			switch (value.ColumnType)
			{
				case TzAmountReportColumnType.BUDGET:
					lbl_Budget.Visible = cmb_Budget.Visible = true;
					break;
				case TzAmountReportColumnType.BALANCE:
					lbl_FiscalYear.Visible = cmb_FiscalYear.Visible = false;
					chb_BalanceCF.Visible = true;
					// Hiding the fiscal-year row moves every control except OK and Cancel up 30.
					// Those two are bottom-anchored, so shrinking Height moves them as well.
					foreach (Control c in Controls)
					{
						if (c != btn_OK && c != btn_Cancel)
							c.Top = c.Top - 30;
					}
					Height = Height - 30;
					break;
				case TzAmountReportColumnType.COSTCENTER:
					lbl_FiscalYear.Visible = cmb_FiscalYear.Visible = false;
					lbl_CCfrom.Visible = lbl_CCto.Visible = be_CostCenterFrom.Visible = be_CostCenterTo.Visible = true;
					// The net effect is 30 pixels down, because the loop below moves it up 30: for
					// example, a Top of 81 becomes 141 and then 111.
					chb_columnInclCompare.Top = chb_columnInclCompare.Top + 60;
					foreach (Control c in Controls)
					{
						if (c != btn_OK && c != btn_Cancel)
							c.Top = c.Top - 30;
					}
					break;
				case TzAmountReportColumnType.COSTCENTERBUDGET:
					// Moves the cost-center and title rows down 30 to make room under the budget
					// row at 78, so the cost centers go from 78 to 108 and the titles from 111 to
					// 141.
					lbl_CCfrom.Top = lbl_CCfrom.Top + 30;
					lbl_CCto.Top = lbl_CCto.Top + 30;
					be_CostCenterFrom.Top = be_CostCenterFrom.Top + 30;
					be_CostCenterTo.Top = be_CostCenterTo.Top + 30;
					btn_BalanceTitle.Top = btn_BalanceTitle.Top + 30;
					btn_PLtitle.Top = btn_PLtitle.Top + 30;
					tb_BalanceTitle.Top = tb_BalanceTitle.Top + 30;
					tb_PLTitle.Top = tb_PLTitle.Top + 30;
					lbl_BalanceTitle.Top = lbl_BalanceTitle.Top + 30;
					lbl_PLTitle.Top = lbl_PLTitle.Top + 30;
					Height = Height + 30;
					lbl_Budget.Visible = cmb_Budget.Visible = true;
					lbl_CCfrom.Visible = lbl_CCto.Visible = be_CostCenterFrom.Visible = be_CostCenterTo.Visible = true;
					break;
				case TzAmountReportColumnType.COMPARE:
					// Moves the formula row into the space of the hidden fiscal-year and period
					// controls, so the label goes from 78 to 18, the box from 69 to 9, and the
					// titles from 111 to 51.
					lbl_Formula.Top = lbl_Formula.Top - 60;
					tb_Formula.Top = tb_Formula.Top - 60;
					tb_BalanceTitle.Top = tb_BalanceTitle.Top - 60;
					tb_PLTitle.Top = tb_PLTitle.Top - 60;
					lbl_BalanceTitle.Top = lbl_BalanceTitle.Top - 60;
					lbl_PLTitle.Top = lbl_PLTitle.Top - 60;
					Height = Height - 40;
					lbl_FiscalYear.Visible = cmb_FiscalYear.Visible = dates_Period.Visible = btn_BalanceTitle.Visible = btn_PLtitle.Visible = false;
					lbl_Formula.Visible = tb_Formula.Visible = chb_Percentage.Visible = true;
					break;
			}
			list_Budget.Clear();
			foreach (DataRow row in ds.Tables["AllBudgets"].Rows)
			{
				TzBudgetDataRow rowBudget = new TzBudgetDataRow();
				rowBudget.Import(row, false);
				list_Budget.Add(rowBudget);
			}
			// Bank reports get no cost-center items, and their CostCenter table is never read.
			if (reportType != TzReportType.BANK)
			{
				string costCenterFrom = "";
				string costCenterTo = "";
				if (value is TzMultiAmountCostCenterValue)
				{
					costCenterFrom = ((TzMultiAmountCostCenterValue)value).CostCenterFrom;
					costCenterTo = ((TzMultiAmountCostCenterValue)value).CostCenterTo;
				}
				else if (value is TzMultiAmountCostCenterBudgetValue)
				{
					costCenterFrom = ((TzMultiAmountCostCenterBudgetValue)value).CostCenterFrom;
					costCenterTo = ((TzMultiAmountCostCenterBudgetValue)value).CostCenterTo;
				}
				foreach (DataRow row in ds.Tables["CostCenter"].Rows)
				{
					TzDataRow rowCC = new TzDataRow(TzTable.CostCenter);
					rowCC.Import(row, false);
					// Each cost center is added to both boxes as the same TzDataRow object, which
					// the From handler relies on to find matching items.
					FillRow(rowCC, be_CostCenterFrom, costCenterFrom);
					FillRow(rowCC, be_CostCenterTo, costCenterTo);
				}
			}
			// order is importand
			if (value.ColumnType == TzAmountReportColumnType.BUDGET || value.ColumnType == TzAmountReportColumnType.COSTCENTERBUDGET)
			{
				DataTable tableAllYears = ds.Tables["AllFiscalYears"];
				// Renames the table inside the caller's DataSet, so afterwards it is no longer
				// found under AllFiscalYears.
				tableAllYears.TableName = "FiscalYear";
				cmb_FiscalYear.Items.Clear();
				// The two localized entries take indexes 0 and 1, so real years start at index 2.
				if (isFromBalanceSheet)
				{
					TzLocalizationString text = new TzLocalizationString(96817, "Current fiscal year");
					cmb_FiscalYear.Items.Add(text);
					text = new TzLocalizationString(96818, "Previous fiscal year");
					cmb_FiscalYear.Items.Add(text);
				}
				foreach (DataRow row in tableAllYears.Rows)
				{
					TzFiscalYearDataRow fiscalyr = new TzFiscalYearDataRow(row);
					cmb_FiscalYear.Items.Add(fiscalyr);
					if (value.FiscalYearFID == fiscalyr.ID)
					{
						// Each selection fires the SelectedIndexChanged handler, which rebuilds
						// the budget list from the stored BudgetFID.
						cmb_FiscalYear.SelectedItem = fiscalyr;
					}
				}
				if (isFromBalanceSheet)
				{
					if (cmb_FiscalYear.SelectedIndex == -1 && cmb_FiscalYear.Items.Count > 0)
					{
						// If no stored year matched, this falls back to index 2, the first real
						// fiscal year.
						cmb_FiscalYear.SelectedIndex = 2;
					}
					if (value.FiscalYearFID == -1)
					{
						// An FID of -1 means a relative year was stored, and it overrides the
						// fallback: index 1 for the previous year, 0 for the current one.
						cmb_FiscalYear.SelectedIndex = value.IsPreviousFiscalYear ? 1 : 0;
					}
				}
				else
				{
					if (cmb_FiscalYear.SelectedIndex == -1)
					{
						// Falls back to the client's current fiscal year. If no year matches,
						// nothing is selected and the budget combo keeps its designer setting of
						// disabled.
						foreach (TzFiscalYearDataRow row in cmb_FiscalYear.Items)
						{
							if (row.ID == TzClient.Instance.FiscalYear.ID)
							{
								cmb_FiscalYear.SelectedItem = row;
								break;
							}
						}
					}
				}
			}
			if (value is TzMultiAmountBalanceValue)
			{
				chb_BalanceCF.Checked = ((TzMultiAmountBalanceValue)value).BalanceCF;
			}
			else if (value is TzMultiAmountDifferenceValue)
			{
				chb_Percentage.Checked = ((TzMultiAmountDifferenceValue)value).Percentage;
				tb_Formula.Text = ((TzMultiAmountDifferenceValue)value).Formula;
			}
			// This runs after the year selection, so non-empty stored jokers override the ones the
			// handler derived. Empty ones keep them.
			if (value.DateFromJoker != string.Empty)
				dates_Period.DateFromJoker = value.DateFromJoker;
			if (value.DateToJoker != string.Empty)
				dates_Period.DateToJoker = value.DateToJoker;
			chb_columnInclCompare.Checked = value.columnInclCompare;
			tb_BalanceTitle.Text = value.BalanceTitle;
			tb_PLTitle.Text = value.PLTitle;
		}
		/// <summary>
		/// Adds one grid row to the box with code, name and flag, and keeps the source row in Tag
		/// for Value and the From handler. The row is selected only when defaultCode is non-empty
		/// and equals its code.
		/// </summary>
		void FillRow(TzDataRow row, TzCostCenterButtonEdit buttonEdit, string defaultCode)
		{
			TzRow newRow = buttonEdit.NewItem();
			newRow["code"].Value = row[TzCostCenterFilter.Code].StringTrimValue;
			newRow["name"].Value = row[TzCostCenterFilter.LongName].StringTrimValue;
			newRow["isProject"].Value = row[TzCostCenterFilter.IsItemFinMgmt].BooleanValue;
			newRow.Tag = row;
			buttonEdit.Items.Add(newRow);

			if (defaultCode != string.Empty && defaultCode == row[TzCostCenterFilter.Code].StringTrimValue)
			{
				buttonEdit.SelectedItem = newRow;
			}
		}
		
		private void cmb_FiscalYear1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The budget, period and balance controls are enabled only while a year is selected.
			this.chb_BalanceCF.Enabled = this.cmb_Budget.Enabled = this.dates_Period.Enabled = cmb_FiscalYear.SelectedIndex != -1;
			if (cmb_FiscalYear.SelectedIndex == -1)
			{
				return;
			}
			TzFiscalYearDataRow fiscalYear = null;
			// True only for the current or previous year entries in balance-sheet mode; in that
			// case fiscalYear stays null.
			bool isIntermediate = isFromBalanceSheet && cmb_FiscalYear.SelectedIndex < 2;
			bool isCurrYear = false;
			if (isFromBalanceSheet && cmb_FiscalYear.SelectedIndex < 2)
			{
				isCurrYear = (cmb_FiscalYear.SelectedIndex == 0);
			}
			else
			{
				fiscalYear = (TzFiscalYearDataRow)cmb_FiscalYear.SelectedItem;
				isCurrYear = fiscalYear.ID == TzClient.Instance.FiscalYear.ID;
			}
			// The relative entries keep their jokers, with "-1" appended for the previous year. A
			// real year uses its own start and end dates in short-date form.
			dates_Period.DateFromJoker = isFromBalanceSheet && isCurrYear? "</</<" : isFromBalanceSheet && cmb_FiscalYear.SelectedIndex == 1? "</</<-1" : fiscalYear[TzFiscalYearFilter.DateFrom].DateValue.ToString("d");
			dates_Period.DateToJoker = isFromBalanceSheet && isCurrYear? ">/>/>" : isFromBalanceSheet && cmb_FiscalYear.SelectedIndex == 1? ">/>/>-1" : fiscalYear[TzFiscalYearFilter.DateTo].DateValue.ToString("d");
			// For the relative entries the period is fixed by the joker, so the dates are locked.
			dates_Period.Enabled = !isIntermediate;
			int budgetFID = -1;
			if (value is TzMultiAmountBudgetValue)
			{
				budgetFID = ((TzMultiAmountBudgetValue)value).BudgetFID;
			}
			else if (value is TzMultiAmountCostCenterBudgetValue)
			{
				budgetFID = ((TzMultiAmountCostCenterBudgetValue)value).BudgetFID;
			}
			cmb_Budget.Items.Clear();
			// A relative entry offers only the placeholder budget. A real year offers only the
			// budgets whose FiscalYearFID equals its ID.
			if (isIntermediate)
			{
				cmb_Budget.Items.Add(defaultBudget);
			}
			else
			{
				foreach (TzBudgetDataRow item in list_Budget)
				{
					if (item[TzBudgetFilter.FiscalYearFID].IntValue == fiscalYear.ID)
					{
						cmb_Budget.Items.Add(item);
					}
					if (item.ID == budgetFID)
					{
						this.cmb_Budget.SelectedItem = item;
					}
				}
			}
			// If the stored budget was not found, the first budget in the list is selected.
			if (cmb_Budget.Items.Count > 0 && cmb_Budget.SelectedIndex == -1)
			{
				cmb_Budget.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Looks up the item in the To box whose Tag is the same row object, compared by reference,
		/// so a newly chosen range starts and ends at one cost center.
		/// </summary>
		private void be_CostCenterFrom_SelectedItemChanged(object sender, EventArgs e)
		{
			if (be_CostCenterFrom.SelectedItem != null)
			{
				TzDataRow row = (TzDataRow)be_CostCenterFrom.SelectedItem.Tag;
				foreach (TzRow item in be_CostCenterTo.Items)
				{
					if ((object)(TzDataRow)item.Tag == (object)row)
					{
						be_CostCenterTo.SelectedItem = item;
						return;
					}
				}
			}
		}

		#region Designer generated code
		private TzLabel lbl_FiscalYear;
		private TzComboBox cmb_FiscalYear;
		private TzButton btn_OK;
		private TzButton btn_Cancel;
		private TzCheckBox chb_BalanceCF;
		private TzComboBox cmb_Budget;
		private TzLabel lbl_Budget;
		private TzCostCenterButtonEdit be_CostCenterFrom;
		private TzCostCenterButtonEdit be_CostCenterTo;
		private TzLabel lbl_CCfrom;
		private TzLabel lbl_CCto;
		private TzDatesFromToJoker dates_Period;
		private TzTextBox tb_PLTitle;
		private TzTextBox tb_BalanceTitle;
		private TzLabel lbl_BalanceTitle;
		private TzLabel lbl_PLTitle;
		private TzLabel lbl_Formula;
		private TzTextBox tb_Formula;
		private TzButton btn_BalanceTitle;
		private TzButton btn_PLtitle;
		private TzCheckBox chb_Percentage;
		/// <summary>
		/// Passed to the alias picker so it can offer aliases for this report type.
		/// </summary>
		private TzReportType reportType;
		/// <summary>
		/// Switches the fiscal-year combo into the mode that offers the current and previous year
		/// entries.
		/// </summary>
		private bool isFromBalanceSheet;
		private TzCheckBox chb_columnInclCompare;

		/// <summary>
		/// Fill moves controls by fixed pixel amounts relative to these designer positions, so
		/// changing them here shifts every per-type layout.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl_FiscalYear = new PelriDor.TzLabel();
			this.cmb_FiscalYear = new PelriDor.TzComboBox();
			this.dates_Period = new PelriDor.TzDatesFromToJoker();
			this.btn_OK = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.chb_BalanceCF = new PelriDor.TzCheckBox();
			this.cmb_Budget = new PelriDor.TzComboBox();
			this.lbl_Budget = new PelriDor.TzLabel();
			this.be_CostCenterFrom = new PelvaTor.TzCostCenterButtonEdit();
			this.be_CostCenterTo = new PelvaTor.TzCostCenterButtonEdit();
			this.lbl_CCfrom = new PelriDor.TzLabel();
			this.lbl_CCto = new PelriDor.TzLabel();
			this.tb_PLTitle = new PelriDor.TzTextBox();
			this.tb_BalanceTitle = new PelriDor.TzTextBox();
			this.lbl_BalanceTitle = new PelriDor.TzLabel();
			this.lbl_PLTitle = new PelriDor.TzLabel();
			this.lbl_Formula = new PelriDor.TzLabel();
			this.tb_Formula = new PelriDor.TzTextBox();
			this.btn_BalanceTitle = new PelriDor.TzButton();
			this.btn_PLtitle = new PelriDor.TzButton();
			this.chb_Percentage = new PelriDor.TzCheckBox();
			this.chb_columnInclCompare = new PelriDor.TzCheckBox();
			this.SuspendLayout();
			// 
			// lbl_FiscalYear
			// 
			this.lbl_FiscalYear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_FiscalYear.Location = new System.Drawing.Point(9, 15);
			this.lbl_FiscalYear.Name = "lbl_FiscalYear";
			this.lbl_FiscalYear.Size = new System.Drawing.Size(100, 23);
			this.lbl_FiscalYear.TabIndex = 1;
			this.lbl_FiscalYear.Text = "Fiscal Year";
			this.lbl_FiscalYear.TextID = 0;
			this.lbl_FiscalYear.TooltipText = "";
			// 
			// cmb_FiscalYear
			// 
			this.cmb_FiscalYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_FiscalYear.IsLocalizableItems = true;
			this.cmb_FiscalYear.Location = new System.Drawing.Point(111, 12);
			this.cmb_FiscalYear.Name = "cmb_FiscalYear";
			this.cmb_FiscalYear.Size = new System.Drawing.Size(96, 21);
			this.cmb_FiscalYear.TabIndex = 2;
			this.cmb_FiscalYear.SelectedIndexChanged += new System.EventHandler(this.cmb_FiscalYear1_SelectedIndexChanged);
			// 
			// dates_Period
			// 
			this.dates_Period.BackColor = System.Drawing.Color.FromArgb(196, 218, 250);
			this.dates_Period.DateFromJoker = "2.3.2005";
			this.dates_Period.DateToJoker = "2.3.2005";
			this.dates_Period.Location = new System.Drawing.Point(-1, 12);
			this.dates_Period.Name = "dates_Period";
			this.dates_Period.Size = new System.Drawing.Size(496, 64);
			this.dates_Period.TabIndex = 0;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Location = new System.Drawing.Point(333, 141);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 16;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(415, 141);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 17;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// chb_BalanceCF
			// 
			this.chb_BalanceCF.AutoSize = true;
			this.chb_BalanceCF.Location = new System.Drawing.Point(12, 82);
			this.chb_BalanceCF.Name = "chb_BalanceCF";
			this.chb_BalanceCF.Size = new System.Drawing.Size(81, 17);
			this.chb_BalanceCF.TabIndex = 73;
			this.chb_BalanceCF.TabStop = false;
			this.chb_BalanceCF.Text = "Balance CF";
			this.chb_BalanceCF.TextID = 0;
			this.chb_BalanceCF.UseVisualStyleBackColor = true;
			this.chb_BalanceCF.Visible = false;
			// 
			// cmb_Budget
			// 
			this.cmb_Budget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Budget.Enabled = false;
			this.cmb_Budget.IsLocalizableItems = true;
			this.cmb_Budget.Location = new System.Drawing.Point(111, 78);
			this.cmb_Budget.Name = "cmb_Budget";
			this.cmb_Budget.Size = new System.Drawing.Size(209, 21);
			this.cmb_Budget.TabIndex = 74;
			this.cmb_Budget.Visible = false;
			// 
			// lbl_Budget
			// 
			this.lbl_Budget.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_Budget.Location = new System.Drawing.Point(9, 81);
			this.lbl_Budget.Name = "lbl_Budget";
			this.lbl_Budget.Size = new System.Drawing.Size(100, 23);
			this.lbl_Budget.TabIndex = 75;
			this.lbl_Budget.Text = "Budget";
			this.lbl_Budget.TextID = 0;
			this.lbl_Budget.TooltipText = "";
			this.lbl_Budget.Visible = false;
			// 
			// be_CostCenterFrom
			// 
			this.be_CostCenterFrom.ButtonText = "...";
			this.be_CostCenterFrom.ButtonTextID = 101613;
			this.be_CostCenterFrom.ButtonWidth = 29;
			this.be_CostCenterFrom.ButtonWidthPercent = 23;
			this.be_CostCenterFrom.Caption = "Cost Centers";
			this.be_CostCenterFrom.CaptionID = 101614;
			this.be_CostCenterFrom.DefaultColumnIndex = 0;
			this.be_CostCenterFrom.DefaultValue = null;
			this.be_CostCenterFrom.EditStyle = PelriDor.TzButtonEditStyle.DataGrid;
			this.be_CostCenterFrom.EditText = "";
			this.be_CostCenterFrom.FixedButton = false;
			this.be_CostCenterFrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_CostCenterFrom.IsBindingGrid = false;
			this.be_CostCenterFrom.Location = new System.Drawing.Point(111, 78);
			this.be_CostCenterFrom.Name = "be_CostCenterFrom";
			this.be_CostCenterFrom.ReadOnly = false;
			this.be_CostCenterFrom.Selectable = true;
			this.be_CostCenterFrom.SelectedItem = null;
			this.be_CostCenterFrom.Size = new System.Drawing.Size(128, 20);
			this.be_CostCenterFrom.TabIndex = 6;
			this.be_CostCenterFrom.UpdateDataHandler = null;
			this.be_CostCenterFrom.Value = null;
			this.be_CostCenterFrom.Visible = false;
			this.be_CostCenterFrom.SelectedItemChanged += new System.EventHandler(this.be_CostCenterFrom_SelectedItemChanged);
			// 
			// be_CostCenterTo
			// 
			this.be_CostCenterTo.ButtonText = "...";
			this.be_CostCenterTo.ButtonTextID = 101613;
			this.be_CostCenterTo.ButtonWidth = 29;
			this.be_CostCenterTo.ButtonWidthPercent = 23;
			this.be_CostCenterTo.Caption = "Cost Centers";
			this.be_CostCenterTo.CaptionID = 101614;
			this.be_CostCenterTo.DefaultColumnIndex = 0;
			this.be_CostCenterTo.DefaultValue = null;
			this.be_CostCenterTo.EditStyle = PelriDor.TzButtonEditStyle.DataGrid;
			this.be_CostCenterTo.EditText = "";
			this.be_CostCenterTo.FixedButton = false;
			this.be_CostCenterTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_CostCenterTo.IsBindingGrid = false;
			this.be_CostCenterTo.Location = new System.Drawing.Point(361, 78);
			this.be_CostCenterTo.Name = "be_CostCenterTo";
			this.be_CostCenterTo.ReadOnly = false;
			this.be_CostCenterTo.Selectable = true;
			this.be_CostCenterTo.SelectedItem = null;
			this.be_CostCenterTo.Size = new System.Drawing.Size(128, 20);
			this.be_CostCenterTo.TabIndex = 9;
			this.be_CostCenterTo.UpdateDataHandler = null;
			this.be_CostCenterTo.Value = null;
			this.be_CostCenterTo.Visible = false;
			// 
			// lbl_CCfrom
			// 
			this.lbl_CCfrom.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_CCfrom.Location = new System.Drawing.Point(9, 78);
			this.lbl_CCfrom.Name = "lbl_CCfrom";
			this.lbl_CCfrom.Size = new System.Drawing.Size(52, 23);
			this.lbl_CCfrom.TabIndex = 78;
			this.lbl_CCfrom.Text = "From";
			this.lbl_CCfrom.TextID = 0;
			this.lbl_CCfrom.TooltipText = "";
			this.lbl_CCfrom.Visible = false;
			// 
			// lbl_CCto
			// 
			this.lbl_CCto.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbl_CCto.Location = new System.Drawing.Point(310, 78);
			this.lbl_CCto.Name = "lbl_CCto";
			this.lbl_CCto.Size = new System.Drawing.Size(45, 23);
			this.lbl_CCto.TabIndex = 7;
			this.lbl_CCto.Text = "To";
			this.lbl_CCto.TextID = 0;
			this.lbl_CCto.TooltipText = "";
			this.lbl_CCto.Visible = false;
			// 
			// tb_PLTitle
			// 
			this.tb_PLTitle.AllowPaste = true;
			this.tb_PLTitle.Location = new System.Drawing.Point(333, 111);
			this.tb_PLTitle.Name = "tb_PLTitle";
			this.tb_PLTitle.Size = new System.Drawing.Size(128, 20);
			this.tb_PLTitle.TabIndex = 14;
			// 
			// tb_BalanceTitle
			// 
			this.tb_BalanceTitle.AllowPaste = true;
			this.tb_BalanceTitle.Location = new System.Drawing.Point(111, 111);
			this.tb_BalanceTitle.Name = "tb_BalanceTitle";
			this.tb_BalanceTitle.Size = new System.Drawing.Size(128, 20);
			this.tb_BalanceTitle.TabIndex = 11;
			// 
			// lbl_BalanceTitle
			// 
			this.lbl_BalanceTitle.AutoSize = true;
			this.lbl_BalanceTitle.Location = new System.Drawing.Point(9, 114);
			this.lbl_BalanceTitle.Name = "lbl_BalanceTitle";
			this.lbl_BalanceTitle.Size = new System.Drawing.Size(65, 13);
			this.lbl_BalanceTitle.TabIndex = 10;
			this.lbl_BalanceTitle.Text = "Balance title";
			this.lbl_BalanceTitle.TextID = 0;
			this.lbl_BalanceTitle.TooltipText = "";
			// 
			// lbl_PLTitle
			// 
			this.lbl_PLTitle.AutoSize = true;
			this.lbl_PLTitle.Location = new System.Drawing.Point(281, 115);
			this.lbl_PLTitle.Name = "lbl_PLTitle";
			this.lbl_PLTitle.Size = new System.Drawing.Size(39, 13);
			this.lbl_PLTitle.TabIndex = 13;
			this.lbl_PLTitle.Text = "PL title";
			this.lbl_PLTitle.TextID = 0;
			this.lbl_PLTitle.TooltipText = "";
			// 
			// lbl_Formula
			// 
			this.lbl_Formula.AutoSize = true;
			this.lbl_Formula.Location = new System.Drawing.Point(9, 78);
			this.lbl_Formula.Name = "lbl_Formula";
			this.lbl_Formula.Size = new System.Drawing.Size(44, 13);
			this.lbl_Formula.TabIndex = 3;
			this.lbl_Formula.Text = "Formula";
			this.lbl_Formula.TextID = 0;
			this.lbl_Formula.TooltipText = "";
			this.lbl_Formula.Visible = false;
			// 
			// tb_Formula
			// 
			this.tb_Formula.AllowPaste = true;
			this.tb_Formula.Location = new System.Drawing.Point(111, 69);
			this.tb_Formula.Name = "tb_Formula";
			this.tb_Formula.Size = new System.Drawing.Size(379, 20);
			this.tb_Formula.TabIndex = 5;
			this.tb_Formula.Visible = false;
			// 
			// btn_BalanceTitle
			// 
			this.btn_BalanceTitle.BackColor = System.Drawing.SystemColors.Control;
			this.btn_BalanceTitle.Location = new System.Drawing.Point(245, 109);
			this.btn_BalanceTitle.Name = "btn_BalanceTitle";
			this.btn_BalanceTitle.Size = new System.Drawing.Size(25, 23);
			this.btn_BalanceTitle.TabIndex = 12;
			this.btn_BalanceTitle.Text = "...";
			this.btn_BalanceTitle.TextID = 0;
			this.btn_BalanceTitle.TooltipText = "";
			this.btn_BalanceTitle.UseVisualStyleBackColor = true;
			this.btn_BalanceTitle.Click += new System.EventHandler(this.btn_BalanceTitle_Click);
			// 
			// btn_PLtitle
			// 
			this.btn_PLtitle.BackColor = System.Drawing.SystemColors.Control;
			this.btn_PLtitle.Location = new System.Drawing.Point(464, 109);
			this.btn_PLtitle.Name = "btn_PLtitle";
			this.btn_PLtitle.Size = new System.Drawing.Size(25, 23);
			this.btn_PLtitle.TabIndex = 15;
			this.btn_PLtitle.Text = "...";
			this.btn_PLtitle.TextID = 0;
			this.btn_PLtitle.TooltipText = "";
			this.btn_PLtitle.UseVisualStyleBackColor = true;
			this.btn_PLtitle.Click += new System.EventHandler(this.btn_PLtitle_Click);
			// 
			// chb_Percentage
			// 
			this.chb_Percentage.AutoSize = true;
			this.chb_Percentage.Location = new System.Drawing.Point(12, 81);
			this.chb_Percentage.Name = "chb_Percentage";
			this.chb_Percentage.Size = new System.Drawing.Size(81, 17);
			this.chb_Percentage.TabIndex = 4;
			this.chb_Percentage.TabStop = false;
			this.chb_Percentage.Text = "Percentage";
			this.chb_Percentage.TextID = 0;
			this.chb_Percentage.UseVisualStyleBackColor = true;
			this.chb_Percentage.Visible = false;
			// 
			// chb_columnInclCompare
			// 
			this.chb_columnInclCompare.AutoSize = true;
			this.chb_columnInclCompare.Location = new System.Drawing.Point(333, 81);
			this.chb_columnInclCompare.Name = "chb_columnInclCompare";
			this.chb_columnInclCompare.Size = new System.Drawing.Size(101, 17);
			this.chb_columnInclCompare.TabIndex = 8;
			this.chb_columnInclCompare.TabStop = false;
			this.chb_columnInclCompare.Text = "incl. Compare %";
			this.chb_columnInclCompare.TextID = 0;
			this.chb_columnInclCompare.UseVisualStyleBackColor = true;
			// 
			// TzFormReportMultiAmountEdit
			// 
			this.AcceptButton = this.btn_OK;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(502, 176);
			this.Controls.Add(this.chb_columnInclCompare);
			this.Controls.Add(this.chb_Percentage);
			this.Controls.Add(this.btn_PLtitle);
			this.Controls.Add(this.btn_BalanceTitle);
			this.Controls.Add(this.lbl_Formula);
			this.Controls.Add(this.tb_Formula);
			this.Controls.Add(this.lbl_PLTitle);
			this.Controls.Add(this.lbl_BalanceTitle);
			this.Controls.Add(this.tb_BalanceTitle);
			this.Controls.Add(this.tb_PLTitle);
			this.Controls.Add(this.lbl_CCto);
			this.Controls.Add(this.lbl_CCfrom);
			this.Controls.Add(this.be_CostCenterTo);
			this.Controls.Add(this.be_CostCenterFrom);
			this.Controls.Add(this.lbl_Budget);
			this.Controls.Add(this.cmb_Budget);
			this.Controls.Add(this.chb_BalanceCF);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.lbl_FiscalYear);
			this.Controls.Add(this.cmb_FiscalYear);
			this.Controls.Add(this.dates_Period);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TzFormReportMultiAmountEdit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void Localization()
		{
			TextID = 96809;
			btn_OK.TextID = 520000;//OK
			btn_Cancel.TextID = 520001;//Cancel
			this.dates_Period.DateFromLabelID = 93040;
			this.dates_Period.DateToLabelID = 93041;
			lbl_FiscalYear.TextID = 93172;
			lbl_Budget.TextID = 93174;
			chb_BalanceCF.TextID = 93175;
			// Replaces the designer text ID 101613 with a literal "..." on both cost-center
			// buttons.
			be_CostCenterFrom.ButtonTextID = be_CostCenterTo.ButtonTextID = 0;
			be_CostCenterFrom.ButtonText = be_CostCenterTo.ButtonText = "...";
			lbl_CCfrom.TextID = 96807;
			lbl_CCto.TextID = 96808;
			lbl_BalanceTitle.TextID = 96811;
			lbl_PLTitle.TextID = 96812;
			lbl_Formula.TextID = 96813;
			chb_Percentage.TextID = 96815;
			chb_columnInclCompare.TextID = 96819;
		}

		void btn_BalanceTitle_Click(object sender, EventArgs e)
		{
			// Opens the alias picker for this report type and inserts the chosen alias into the
			// balance title only when the user confirms with OK.
			using (TzFormDSStringAlias frm = new TzFormDSStringAlias(this.reportType))
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					AddAliasToTextBox(this.tb_BalanceTitle, frm.SelectedAlias);
				}
			}
		}

		void btn_PLtitle_Click(object sender, EventArgs e)
		{
			using (TzFormDSStringAlias frm = new TzFormDSStringAlias(this.reportType))
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					AddAliasToTextBox(this.tb_PLTitle, frm.SelectedAlias);
				}
			}
		}
		/// <summary>
		/// use local
		/// </summary>
		/// <param name="textBox"></param>
		/// <param name="alias"></param>
		/// zie ook TzFormReportColumnEdit
		void AddAliasToTextBox(TzTextBox textBox, TzDSStringAliasAttribute alias)
		{
			// Inserts a bracketed alias at the caret and leaves the caret just after it. For
			// example, with text "Total", the caret at 0 and LocName "X", the result is "[X]Total"
			// with the caret at 3.
			if (alias == null)
				return;

			int pos = textBox.SelectionStart; //the position of the cursor in the textBox, obtained through the SelectionStart property.
			int maxPos = textBox.Text.Length;
			// A caret at -1 or beyond the end appends the alias to the end of the text.
			if (pos == -1 || pos >= maxPos)
				pos = maxPos;
			string newValue = "";
			// LocName is preferred, then the first alias. If neither exists, an empty string is
			// inserted.
			if (alias.LocName != string.Empty)
				newValue = "[" + alias.LocName + "]";
			else if (alias.Aliases.Length > 0)
				newValue = "[" + alias.Aliases.GetValue(0) + "]";

			textBox.Text = textBox.Text.Insert(pos, newValue);
			textBox.Focus();
			textBox.SelectionStart = pos + newValue.Length;
			textBox.SelectionLength = 0;
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal dialog with OK, while Cancel closes through
			// its designer DialogResult.
			this.DialogResult = DialogResult.OK;
		}

		public override bool IsConfigActive
		{
			// Always returns false for this dialog.
			get { return false; }
		}
	}
}
