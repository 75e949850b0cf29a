/*
 * Edits the filter settings of a payables-by-cost-center report: a chart of accounts, a date
 * range, a cost center, a percent of addition and an equivalent currency. Fill reads the stored
 * choices from the first row of the filter table and loads the lookup tables "Coa", "CostCenter"
 * and "Currency" into the pickers, selecting the stored IDs. Save adds matching columns to the
 * "ReportFilter" table and writes the current choices back under the same keys. Each picker row
 * keeps its source data row in Tag, and Save reads the IDs from there.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
#endregion

namespace PelvaTor
{
  public class TzReportPayablesCostCenterPropertiesControl : TzBaseReportPropertiesControl
  {
    private TzLabel lbl_COA;
    private TzDatesFromTo dates_COA_FY;
  private TzLabel lbl_CostCenter;
  private TzCostCenterButtonEdit be_CostCenter;
  private TzButtonEdit be_Currency;
  private TzLabel lbl_EquivalentCurrency;
  private TzLabel lbl_PercentOfAddition;
  private TzTextBox tb_PercentOfAddition;
    private TzComboBox cmb_COA;

    ///<param name="reportSettings"></param>
    public TzReportPayablesCostCenterPropertiesControl(TzReportSettingsType reportSettings)
      : base(reportSettings) 
    {
      InitializeComponent();

      // This runs after InitializeComponent, so it replaces the designer's 1753–9999 limits with
      // the fiscal-year bounds instead of being overwritten by them.
      dates_COA_FY.MinValue = this.dtFYFrom;
      dates_COA_FY.MaxValue = this.dtFYTo;

    tb_PercentOfAddition.InputType = TzInputType.AmountPositive;

    // The column keys "code", "symbol", "name", "unit" and "rate" must match the keys Fill writes
    // into each currency item.
    TzColumn column = new TzColumn("code", "Code");
    column.Width = 70;
    column.CaptionID = 6700;
    be_Currency.Columns.Add(column);

    column = new TzColumn("symbol", "Symbol");
    column.Width = 70;
    column.CaptionID = 6701;
    be_Currency.Columns.Add(column);

    column = new TzColumn("name", "Name");
    column.Width = 140;
    column.CaptionID = 6702;
    be_Currency.Columns.Add(column);

    column = new TzColumn("unit", "Unit");
    column.Width = 70;
    column.CaptionID = 6703;
    be_Currency.Columns.Add(column);

    // The rate column is editable with a number editor whose default is 1.
    TzGridNumberEdit tzNumberEdit = new TzGridNumberEdit();
    tzNumberEdit.InputType = TzInputType.AmountVariable;
    tzNumberEdit.DefaultValue = 1;
    column = new TzColumn("rate", "Rate");
    column.Width = 70;
    column.CaptionID = 6704;
    column.EditControl = tzNumberEdit;
    be_Currency.Columns.Add(column);

    be_Currency.DefaultColumnIndex = 0;
    be_Currency.AddSearchColumn(be_Currency.Columns["code"]);

      // This replaces the 470x214 size set by InitializeComponent.
      Size = new Size(470, 290);
    }
  public override void Fill(DataSet ds)
  {
    base.Fill(ds);

    // Convert throws on DBNull, so the first filter row must hold every key read here.
    int coaID = Convert.ToInt32(dtFilter.Rows[0]["coaFID"]);
    this.dates_COA_FY.DateTo = Convert.ToDateTime(this.dtFilter.Rows[0]["dateUntil"]);
    this.dates_COA_FY.DateFrom = Convert.ToDateTime(this.dtFilter.Rows[0]["dateFrom"]);
    DataTable dt = ds.Tables["Coa"];

    this.cmb_COA.Items.Clear();

    // The combo is cleared first, so a second Fill does not duplicate entries; if several charts
    // share the stored ID, the last one stays selected.
    foreach (DataRow dr in dt.Rows)
    {
      TzCOAInfo tz = new TzCOAInfo();
      tz.Import(dt, dr);
      this.cmb_COA.Items.Add(tz);
      if (coaID == tz["coaID"].IntValue)
      {
        this.cmb_COA.SelectedItem = tz;
      }
    }

    // Cost centers
    int defaultID = Convert.ToInt32(dtFilter.Rows[0]["costCenterFID"]);
    // Each cost center is wrapped in a TzDataRow so FillRow can read it through TzCostCenterFilter
    // fields.
    foreach (DataRow dataRow in ds.Tables["CostCenter"].Rows)
    {
      TzDataRow row = new TzDataRow(TzTable.CostCenter);
      row.Import(dataRow, false);
      FillRow(row, defaultID);
    }

    decimal percentage = Convert.ToDecimal(dtFilter.Rows[0]["percentage"]);
    this.tb_PercentOfAddition.DecimalValue = percentage;

    // Currency
    int equivalentCurrencyID = Convert.ToInt32(dtFilter.Rows[0]["equivalentCurrencyFID"]);
    DataTable currencyDataTable = ds.Tables["Currency"];

    // Items are collected in a list and added in one AddRange between BeginUpdate and EndUpdate.
    // The stored currency is selected only once it is in Items, and nothing is selected when no
    // row has that ID.
    this.be_Currency.BeginUpdate();
    this.be_Currency.Items.Clear();
    List<TzRow> list = new List<TzRow>();
    TzRow defaultRow = null;
    foreach (DataRow dr in currencyDataTable.Rows)
    {
      TzCurrencyDataRow tzDataRow = new TzCurrencyDataRow();
      tzDataRow.Import(dr, false);

      TzRow row = this.be_Currency.NewItem();
      row["code"].Value = tzDataRow[TzCurrencyFilter.CurrencyCode].StringTrimValue;
      row["symbol"].Value = tzDataRow[TzCurrencyFilter.Symbol].StringTrimValue;
      row["name"].Value = tzDataRow[TzCurrencyFilter.Name].StringTrimValue;
      row["unit"].Value = tzDataRow[TzCurrencyFilter.Unit].StringTrimValue;
      row["rate"].Value = tzDataRow[TzCurrencyFilter.Rate].DecimalValue;
      // Save reads the currency ID back from this Tag.
      row.Tag = tzDataRow;
      if (tzDataRow.ID == equivalentCurrencyID)
      {
        defaultRow = row;
      }
      list.Add(row);
    }
    this.be_Currency.Items.AddRange(list);
    if (defaultRow != null)
    {
      this.be_Currency.SelectedItem = defaultRow;
    }
    this.be_Currency.EndUpdate();
  }

    /// <summary>
    /// Adds one cost center to the picker, keeps the source row in Tag for Save, and selects the
    /// item whose CostCenterID equals defaultID.
    /// </summary>
    private void FillRow(TzDataRow row, int defaultID)
    {
      TzRow cptRow = this.be_CostCenter.NewItem();
      cptRow["code"].Value = row[TzCostCenterFilter.CostCenterTag].StringTrimValue;
      cptRow["name"].Value = row[TzCostCenterFilter.Name].StringTrimValue;
      cptRow["isProject"].Value = row[TzCostCenterFilter.ProjectAssets].BooleanValue;
      cptRow.Tag = row;
      this.be_CostCenter.Items.Add(cptRow);

      if (defaultID == row[TzCostCenterFilter.CostCenterID].IntValue)
      {
        this.be_CostCenter.SelectedItem = cptRow;
      }
    }

    /// <summary>
    /// The column names here are the keys Fill reads, so saved settings can be read back.
    /// </summary>
    public override DataSet Save()
    {
      DataSet changedDataSet = base.Save();
      DataTable dtBasic = changedDataSet.Tables["ReportFilter"];
      dtBasic.Columns.Add("dateFrom", typeof(System.DateTime));
      dtBasic.Columns.Add("dateUntil", typeof(System.DateTime));
      dtBasic.Columns.Add("coaFID", typeof(int));
      // Cost center and currency fall back to a -1 default when nothing is selected, the same
      // value coaFID gets explicitly below.
      dtBasic.Columns.Add("costCenterFID", typeof(int)).DefaultValue = -1;
      dtBasic.Columns.Add("percentage", typeof(decimal));
      dtBasic.Columns.Add("equivalentCurrencyFID", typeof(int)).DefaultValue = -1;
      
      row["dateFrom"] = this.dates_COA_FY.DateFrom;
      row["dateUntil"] = this.dates_COA_FY.DateTo;
      if (this.be_CostCenter.SelectedItem != null)
      {
        row["costCenterFID"] = (this.be_CostCenter.SelectedItem.Tag as TzDataRow)[TzCostCenterFilter.CostCenterID].IntValue;
      }
      row["coaFID"] = this.cmb_COA.SelectedIndex != -1 ? (this.cmb_COA.SelectedItem as TzCOAInfo)["coaID"].IntValue : -1;
      row["percentage"] = this.tb_PercentOfAddition.DecimalValue;
      if (this.be_Currency.SelectedItem != null)
      {
        row["equivalentCurrencyFID"] = (this.be_Currency.SelectedItem.Tag as TzCurrencyDataRow).ID;
      }

      return changedDataSet;
    }

    public override void Localization()
    {
      base.Localization();

      lbl_COA.TextID = 93026;
      this.dates_COA_FY.CheckBoxLabelID = 93042;
      // Both button edits get ButtonTextID 0, and the currency caption ID replaces the designer's
      // -1.
      this.be_CostCenter.ButtonTextID = 0;
      this.lbl_CostCenter.TextID = 93249;
      this.lbl_EquivalentCurrency.TextID = 93250;
      this.be_Currency.ButtonTextID = 0;
      this.be_Currency.CaptionID = 93251;
      this.lbl_PercentOfAddition.TextID = 93252;
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lbl_COA = new PelriDor.TzLabel();
      this.cmb_COA = new PelriDor.TzComboBox();
      this.dates_COA_FY = new PelriDor.TzDatesFromTo();
      this.lbl_CostCenter = new PelriDor.TzLabel();
      this.be_CostCenter = new PelvaTor.TzCostCenterButtonEdit();
      this.be_Currency = new PelriDor.TzButtonEdit();
      this.lbl_EquivalentCurrency = new PelriDor.TzLabel();
      this.lbl_PercentOfAddition = new PelriDor.TzLabel();
      this.tb_PercentOfAddition = new PelriDor.TzTextBox();
      this.pnl_Fill.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnl_Fill
      // 
      this.pnl_Fill.Controls.Add(this.tb_PercentOfAddition);
      this.pnl_Fill.Controls.Add(this.lbl_PercentOfAddition);
      this.pnl_Fill.Controls.Add(this.lbl_EquivalentCurrency);
      this.pnl_Fill.Controls.Add(this.be_Currency);
      this.pnl_Fill.Controls.Add(this.lbl_CostCenter);
      this.pnl_Fill.Controls.Add(this.be_CostCenter);
      this.pnl_Fill.Controls.Add(this.dates_COA_FY);
      this.pnl_Fill.Controls.Add(this.lbl_COA);
      this.pnl_Fill.Controls.Add(this.cmb_COA);
      this.pnl_Fill.Size = new System.Drawing.Size(470, 179);
      // 
      // de_StartPageNumber
      // 
      this.de_StartPageNumber.Location = new System.Drawing.Point(412, 8);
      // 
      // lbl_StartPageNumber
      // 
      this.lbl_StartPageNumber.Location = new System.Drawing.Point(295, 10);
      // 
      // lbl_COA
      // 
      this.lbl_COA.AutoEllipsis = false;
      this.lbl_COA.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lbl_COA.Location = new System.Drawing.Point(3, 8);
      this.lbl_COA.Name = "lbl_COA";
      this.lbl_COA.Size = new System.Drawing.Size(125, 23);
      this.lbl_COA.TabIndex = 45;
      this.lbl_COA.Text = "COA";
      this.lbl_COA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_COA.TextID = 0;
      this.lbl_COA.TooltipText = "";
      // 
      // cmb_COA
      // 
      this.cmb_COA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_COA.IsLocalizableItems = true;
      this.cmb_COA.Location = new System.Drawing.Point(134, 5);
      this.cmb_COA.Name = "cmb_COA";
      this.cmb_COA.Size = new System.Drawing.Size(190, 21);
      this.cmb_COA.TabIndex = 46;
      // 
      // dates_COA_FY
      // 
      this.dates_COA_FY.BackColor = System.Drawing.SystemColors.Control;
      this.dates_COA_FY.DateFrom = new System.DateTime(2005, 3, 2, 11, 25, 47, 125);
      this.dates_COA_FY.DateTo = new System.DateTime(2005, 3, 2, 11, 26, 9, 437);
      this.dates_COA_FY.Label = "Whole Fiscal Year";
      this.dates_COA_FY.Location = new System.Drawing.Point(3, 107);
      this.dates_COA_FY.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
      this.dates_COA_FY.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dates_COA_FY.Name = "dates_COA_FY";
      this.dates_COA_FY.Size = new System.Drawing.Size(496, 64);
      this.dates_COA_FY.TabIndex = 50;
      // 
      // lbl_CostCenter
      // 
      this.lbl_CostCenter.AutoEllipsis = false;
      this.lbl_CostCenter.Location = new System.Drawing.Point(3, 31);
      this.lbl_CostCenter.Name = "lbl_CostCenter";
      this.lbl_CostCenter.Size = new System.Drawing.Size(125, 23);
      this.lbl_CostCenter.TabIndex = 60;
      this.lbl_CostCenter.Text = "Cost Center";
      this.lbl_CostCenter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_CostCenter.TextID = 0;
      this.lbl_CostCenter.TooltipText = "";
      // 
      // be_CostCenter
      // 
      this.be_CostCenter.ButtonText = "...";
      this.be_CostCenter.ButtonTextID = 101613;
      this.be_CostCenter.ButtonWidth = 29;
      this.be_CostCenter.ButtonWidthPercent = 13;
      this.be_CostCenter.Caption = "Cost Centers";
      this.be_CostCenter.CaptionID = 101614;
      this.be_CostCenter.DefaultColumnIndex = 0;
      this.be_CostCenter.DefaultValue = null;
      this.be_CostCenter.EditStyle = PelriDor.TzButtonEditStyle.Normal;
      this.be_CostCenter.EditText = "";
      this.be_CostCenter.FixedButton = true;
      this.be_CostCenter.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_CostCenter.IsBindingGrid = false;
      this.be_CostCenter.Location = new System.Drawing.Point(134, 31);
      this.be_CostCenter.Name = "be_CostCenter";
      this.be_CostCenter.ReadOnly = false;
      this.be_CostCenter.SelectedItem = null;
      this.be_CostCenter.Size = new System.Drawing.Size(190, 20);
      this.be_CostCenter.TabIndex = 61;
      this.be_CostCenter.UpdateDataHandler = null;
      this.be_CostCenter.Value = null;
      // 
      // be_Currency
      // 
      this.be_Currency.ButtonText = "...";
      this.be_Currency.ButtonTextID = 0;
      this.be_Currency.ButtonWidth = 29;
      this.be_Currency.ButtonWidthPercent = 15;
      this.be_Currency.Caption = "Currency";
      this.be_Currency.CaptionID = -1;
      this.be_Currency.DefaultColumnIndex = 0;
      this.be_Currency.DefaultValue = null;
      this.be_Currency.EditStyle = PelriDor.TzButtonEditStyle.Normal;
      this.be_Currency.EditText = "";
      this.be_Currency.FixedButton = false;
      this.be_Currency.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_Currency.IsBindingGrid = false;
      this.be_Currency.Location = new System.Drawing.Point(134, 57);
      this.be_Currency.Name = "be_Currency";
      this.be_Currency.ReadOnly = false;
      this.be_Currency.SelectedItem = null;
      this.be_Currency.Size = new System.Drawing.Size(190, 20);
      this.be_Currency.TabIndex = 62;
      this.be_Currency.UpdateDataHandler = null;
      this.be_Currency.Value = null;
      // 
      // lbl_EquivalentCurrency
      // 
      this.lbl_EquivalentCurrency.AutoEllipsis = false;
      this.lbl_EquivalentCurrency.Location = new System.Drawing.Point(3, 54);
      this.lbl_EquivalentCurrency.Name = "lbl_EquivalentCurrency";
      this.lbl_EquivalentCurrency.Size = new System.Drawing.Size(125, 23);
      this.lbl_EquivalentCurrency.TabIndex = 63;
      this.lbl_EquivalentCurrency.Text = "Equivalent currency";
      this.lbl_EquivalentCurrency.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_EquivalentCurrency.TextID = 0;
      this.lbl_EquivalentCurrency.TooltipText = "";
      // 
      // lbl_PercentOfAddition
      // 
      this.lbl_PercentOfAddition.AutoEllipsis = false;
      this.lbl_PercentOfAddition.Location = new System.Drawing.Point(3, 80);
      this.lbl_PercentOfAddition.Name = "lbl_PercentOfAddition";
      this.lbl_PercentOfAddition.Size = new System.Drawing.Size(199, 23);
      this.lbl_PercentOfAddition.TabIndex = 64;
      this.lbl_PercentOfAddition.Text = "Percent of addition";
      this.lbl_PercentOfAddition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_PercentOfAddition.TextID = 0;
      this.lbl_PercentOfAddition.TooltipText = "";
      // 
      // tb_PercentOfAddition
      // 
      this.tb_PercentOfAddition.AllowPaste = true;
      this.tb_PercentOfAddition.Location = new System.Drawing.Point(208, 81);
      this.tb_PercentOfAddition.Name = "tb_PercentOfAddition";
      this.tb_PercentOfAddition.Size = new System.Drawing.Size(116, 20);
      this.tb_PercentOfAddition.TabIndex = 65;
      this.tb_PercentOfAddition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // TzReportPayablesCostCenterPropertiesControl
      // 
      this.Name = "TzReportPayablesCostCenterPropertiesControl";
      this.Size = new System.Drawing.Size(470, 214);
      this.pnl_Fill.ResumeLayout(false);
      this.pnl_Fill.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
