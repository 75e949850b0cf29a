/*
 * Runs the bank master-data grid: InitSchema defines the grid columns and creates the country
 * combo, and InitGrid builds the two reading-pane boxes. FillSchema loads the "Country" table into
 * that combo, and FillData then builds one grid row per "Bank" record, matching each record's
 * countryFID against the combo items. Country cells are therefore resolved only if FillSchema has
 * already filled the combo. Each grid row keeps its TzDataRow in Tag. NewRow and SaveRow send that
 * record to the server and copy the returned record back, and OnSelectedRowChanged mirrors it into
 * the pane.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  #region DATAVIEW METHODS

  public class TzBankDVManager: TzDataViewManager
  {
    #region GRID COMBOBOXES

    /// <summary>
    /// Created in InitSchema and filled in FillSchema; FillData reads its items to turn a bank's
    /// countryFID into the cell value, so it is null until InitSchema has run.
    /// </summary>
    private TzGridComboBox cmb_country;

    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Passes no UI and fixed edit mode to the base, and true rather than false as the last base
    /// argument, unlike the UI constructor below.
    /// </summary>
    public TzBankDVManager() : base(null, TzDataViewEnum.BankDataView,     TzDataViewMode.dvmEdit, TzDVStateEnum.dvsNonCashflow, false, true, true)
    {
    }

    public TzBankDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.BankDataView, mode, TzDVStateEnum.dvsNonCashflow, false, true, false)
    {
    }

    #endregion

    #region IMPLEMENTATION

    protected override void InitGrid()
    {
      // Base initialization runs first; the two boxes are then placed side by side, with the
      // second at x=226, i.e. 6 + width 200 + a 20-pixel gap.
      base.InitGrid();

      //init pane
      Pane.Name = "MD_Bank_ReadingPane";
      Pane.Caption = "";
      ReadingItem REI_SelectedRow = new ReadingItem();
      ReadingItem REI_BankInfo = new ReadingItem();
      REI_SelectedRow.Caption = "Selected Data";
        REI_SelectedRow.Height = 148;
      REI_SelectedRow.Location = new Point(6, 8);
      // This name is the key OnSelectedRowChanged uses in Pane.Items, so the two must be changed
      // together.
      REI_SelectedRow.Name = "Selected Data";
      // Sub-item keys repeat the grid column names and are looked up by the same strings in
      // OnSelectedRowChanged.
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("code", "Code"));
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("name", "Name"));
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("address", "Address"));
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("city", "CC Zip-City"));
      REI_SelectedRow.Width = 200;
      REI_SelectedRow.WidthCaption = 50;

      REI_BankInfo.Caption = "Banking Information";
        REI_BankInfo.Height = 108;
      REI_BankInfo.Location = new Point(226, 8);
      REI_BankInfo.Name = "Banking Information";
      REI_BankInfo.SubItems.Add(new ReadingSubItem("swift", "SWIFT"));
      REI_BankInfo.Width = 200;
      REI_BankInfo.WidthCaption = 50;

      Pane.Items.Add(REI_SelectedRow);
      Pane.Items.Add(REI_BankInfo);
    }

    protected override void InitSchema()
    {
      // Each column name added here ("code", "name", … "country") is the key FillData, NewRow and
      // SaveRow use to read and write row cells.
      base.InitSchema();

      //create a grid column for every data row field that should be displayed
      //(visible) and/ or editable
      TzColumn column;

      //Code
      column = new TzColumn("code", "Code");
      column.Width = 70;
      column.CaptionID = 7300;
      Schema.Add(TzBankDataView.dvBank_Code, column);

      //Name
      column = new TzColumn("name", "Name");
      column.Width = 180;
      column.CaptionID = 7301;
      Schema.Add(TzBankDataView.dvBank_Name, column);

      //Address
      column = new TzColumn("address", "Address");
      column.Width = 130;
      column.CaptionID = 7302;
      Schema.Add(TzBankDataView.dvBank_Address, column);

      //City
      column = new TzColumn("city", "CC Zip-City");
      column.Width = 100;
      column.CaptionID = 7304;
      Schema.Add(TzBankDataView.dvBank_City, column);

      //SWIFT
      column = new TzColumn("swift", "SWIFT");
      column.Width = 100;
      column.CaptionID = 7306;
      Schema.Add(TzBankDataView.dvBank_SWIFT, column);

      //Zip Code
      column = new TzColumn("zipCode", "ZIP Code");
      column.Width = 70;
      column.CaptionID = 7307;
      Schema.Add(TzBankDataView.dvBank_ZipCode, column);

      //Country combo
      cmb_country = new TzGridComboBox();
      // DropDown style lets the user type into the country cell as well as pick from the list.
      cmb_country.DropDownStyle = ComboBoxStyle.DropDown;
      column = new TzColumn("country", "Country");
      column.Width = 50;
      column.CaptionID = 7308;
      column.EditControl = cmb_country;
      Schema.Add(TzBankDataView.dvBank_Country, column);
    }
    public override TzQuery GetQuery()
    {
      return new TzQuery(this, TzCommand.cmdDV_Bank);
    }
    public override void FillSchema(DataSet ds)
    {
      // Expects the schema DataSet to contain a "Country" table; without it tblC is null and
      // reading Rows throws.
      base.FillSchema(ds);

      DataTable tblC = ds.Tables["Country"];

      cmb_country.Items.Clear();
      // An empty country row is added first so the combo offers a blank choice ahead of the real
      // countries.
      cmb_country.Items.Add(new TzCountryDataRow());
      foreach (DataRow dr in tblC.Rows)
      {
        TzCountryDataRow country = new TzCountryDataRow();
        country.Import(dr, false);
        cmb_country.Items.Add(country);
      }
    }
    public override void FillData(DataSet ds)
    {
      base.FillData(ds);

      DataTable tblB = ds.Tables["Bank"];

      // Rows are collected into a list and added with one AddRange between BeginUpdate and
      // EndUpdate, so the grid redraws once rather than once per bank.
      Grid.BeginUpdate();
      Grid.Rows.Clear();
      ArrayList rows = new ArrayList(tblB.Rows.Count);

      foreach (DataRow rBank in tblB.Rows)
      {
        TzDataRow bank = new TzDataRow(rBank);
        TzRow row = Grid.NewRow();

        row.Tag = bank;
        // Text cells hold trimmed strings, so a stored value like " ABC " is shown as "ABC".
        row["code"].Value = bank["code"].StringTrimValue;
        row["name"].Value = bank["name"].StringTrimValue;
        row["address"].Value = bank["address"].StringTrimValue;
        row["city"].Value = bank["city"].StringTrimValue;
        row["swift"].Value = bank["swift"].StringTrimValue;
        row["zipCode"].Value = bank["zipCode"].StringTrimValue;
        // Linear search per bank through the combo items; the first item whose cyFID equals
        // countryFID is used, and if none match the country cell is left unset.
        foreach (TzCountryDataRow co in cmb_country.Items)
        {
          if (co[TzCountryFilter.cyFID].IntValue == bank["countryFID"].IntValue)
          {
            row["country"].Value = co;
            break;
          }
        }
        rows.Add(row);
      }
      Grid.Rows.AddRange(rows);
      Grid.EndUpdate();

      Grid.SelectFirstRow();
    }
    /// <summary>
    /// Builds a new bank record from the entered cells, adding countryFID only when a country is
    /// chosen, and sends it with cmdAdd_Bank. A failed call cancels the grid event. On success, the
    /// row's Tag and text cells are replaced by the first record the server returns; the country
    /// cell is kept as entered. base.NewRow runs in both cases.
    /// </summary>
    public override void NewRow(GridEventArgs args, TzRow row)
    {
      TzDataRow bank = new TzBankDataRow();
      bank["code"].Value = row["code"].Value;
      bank["name"].Value = row["name"].Value;
      bank["address"].Value = row["address"].Value;
      bank["city"].Value = row["city"].Value;
      bank["swift"].Value = row["swift"].Value;
      bank["zipCode"].Value = row["zipCode"].Value;

      if (row["country"].Value != null)
      {
        TzCountryDataRow country = (TzCountryDataRow)row["country"].Value;
        bank["countryFID"].Value = country[TzCountryFilter.cyFID].IntValue;
      }

      TzQuery query = new TzQuery(this, TzCommand.cmdAdd_Bank);
      query.DS.Tables.Add(bank.ExportToDataTable());
      TzQuery result = TzClient.Manager.ProcessQuery(query);
      if (result.Result != TzCommandError.ceNoError)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tblBank = new TzDataTable(TzTable.tBank, result.DS);
        // Takes Rows[0], so a successful reply must contain at least one bank row.
        bank = new TzDataRow(tblBank.Rows[0], false);

        row.Tag = bank;
        row["code"].Value = bank["code"].Value;
        row["name"].Value = bank["name"].Value;
        row["address"].Value = bank["address"].Value;
        row["city"].Value = bank["city"].Value;
        row["swift"].Value = bank["swift"].Value;
        row["zipCode"].Value = bank["zipCode"].Value;
      }
      // Both queries are disposed whichever branch ran.
      query.Dispose();
      result.Dispose();

      base.NewRow(args, row);
    }
    /// <summary>
    /// Writes the edited cells back into the record held in Tag before sending it. Convert.ToString
    /// turns a null cell into "" before Trim, so an emptied cell is saved as an empty string. An
    /// empty country cell is sent as countryFID -1. columnName is not read; the whole record is
    /// sent, and the reply is handled as in NewRow.
    /// </summary>
    public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow bank = (TzDataRow)row.Tag;
      bank["code"].Value = Convert.ToString(row["code"].Value).Trim();
      bank["name"].Value = Convert.ToString(row["name"].Value).Trim();
      bank["address"].Value = Convert.ToString(row["address"].Value).Trim();
      bank["city"].Value = Convert.ToString(row["city"].Value).Trim();
      bank["swift"].Value = Convert.ToString(row["swift"].Value).Trim();
      bank["zipCode"].Value = Convert.ToString(row["zipCode"].Value).Trim();

      if (row["country"].Value != null)
      {
        TzCountryDataRow country = (TzCountryDataRow)row["country"].Value;
        bank["countryFID"].Value = country[TzCountryFilter.cyFID].IntValue;
      }
      else
        bank["countryFID"].Value = -1;

      TzQuery query = new TzQuery(this,TzCommand.cmdAdd_Bank);
      query.DS.Tables.Add(bank.ExportToDataTable());
      TzQuery result = TzClient.Manager.ProcessQuery(query);
      if (result.Result != TzCommandError.ceNoError)
      {
        args.Cancel = true;       
      }
      else
      {
        TzDataTable tblBank = new TzDataTable(TzTable.tBank, result.DS);
        bank = new TzDataRow(tblBank.Rows[0], false);

        row.Tag = bank;
        row["code"].Value = bank["code"].Value;
        row["name"].Value = bank["name"].Value;
        row["address"].Value = bank["address"].Value;
        row["city"].Value = bank["city"].Value;
        row["swift"].Value = bank["swift"].Value;
        row["zipCode"].Value = bank["zipCode"].Value;
      }
      query.Dispose();
      result.Dispose();
    }
    public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
    {
      // The result of RemoveRows becomes the cancel flag, and the base handler is then called
      // either way.
      args.Cancel = RemoveRows(rows, TzCommand.cmdDel_Bank);

      base.DeleteRows(args, rows);
    }
    /// <summary>
    /// For no row, the new-row line or the search line, an empty TzBankDataRow is shown, so the
    /// pane clears instead of reading a Tag those rows do not carry; the pane caption is the bank
    /// name.
    /// </summary>
    protected override void OnSelectedRowChanged(TzRow row)
    {
      TzDataRow currentRow;
      if (row != null && row != Grid.RowNew && row != Grid.RowSearch)
      {
        currentRow = (TzDataRow)row.Tag;

      }
      else
      {
        currentRow = new TzBankDataRow();
      }

      Pane.Caption = currentRow["name"].StringTrimValue;

      Pane.Items["Selected Data"].SubItems["code"].Value = currentRow["code"].StringTrimValue;
      Pane.Items["Selected Data"].SubItems["name"].Value = currentRow["name"].StringTrimValue;
      Pane.Items["Selected Data"].SubItems["address"].Value = currentRow["address"].StringTrimValue;
      Pane.Items["Selected Data"].SubItems["city"].Value = currentRow["city"].StringTrimValue;

      Pane.Items["Banking Information"].SubItems["swift"].Value = currentRow["swift"].StringTrimValue;
    }
    #endregion
  }

  #endregion
}
