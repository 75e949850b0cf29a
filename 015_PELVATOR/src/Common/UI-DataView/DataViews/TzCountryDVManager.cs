/*
 * Runs the country master-data grid on top of the ISO data-view base. The client's cfControlEn
 * flag decides whether the Code column is edited through a list of ISO codes and whether code
 * cells can be typed into. FillData fills the grid, refreshes that list, and may ask the user once
 * whether to turn ISO control on, storing the answer on the server. It then runs the ISO
 * conversion when control is on. Row creation and deletion refresh the code list through grid
 * events that are hooked in InitGrid and unhooked in DoneGrid. Edits, deletes and the single
 * default country each go to the server as queries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  #region DATAVIEW METHODS

  public class TzCountryDVManager: TzISODataViewManager
  {
    #region GRID CHECK BOX'S

    /// <summary>
    /// Edit control of the isDefault column; the column itself is not editable, and the default is
    /// changed through DefaultRow.
    /// </summary>
    TzGridRadioButton grb_Default;

    #endregion

    #region get custom ISO Code

    /// <summary>
    /// Created only when ISO control is on at InitSchema time and null otherwise, which is why
    /// RefreshCodeCombo checks it.
    /// </summary>
    TzGridComboBox cmb_ISOCodes;

    #endregion

    #region CONSTRUCTORS

    public TzCountryDVManager(UI ui, TzDataViewMode mode) : base(ui, TzDataViewEnum.CountryDataView, mode)
    {
    }

    #endregion

    #region IMPLEMENTATION

    protected override void InitControl(bool autoGetDataView)
    {
      // The converter is set before base initialization so it already exists when the base runs;
      // RefreshCodeCombo reads it later.
      converter = new TzCountryFileConverter();
      base.InitControl(autoGetDataView);
    }

    protected override void InitGrid()
    {
      base.InitGrid();

      //init pane
      Pane.Name = "MD_Country_ReadingPane";
      Pane.Caption = "";
      ReadingItem REI_SelectedRow = new ReadingItem();
      ReadingItem REI_ClientAccess = new ReadingItem();
      REI_SelectedRow.Caption = "Selected Data";
      REI_SelectedRow.Height = 84;
      // Second box sits at x=240, i.e. 20 + width 200 + a 20-pixel gap.
      REI_SelectedRow.Location = new Point(20, 48);
      REI_SelectedRow.Name = "Selected Data";
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("code", "Code"));
      REI_SelectedRow.SubItems.Add(new ReadingSubItem("name", "Name"));
      REI_SelectedRow.Width = 200;
      REI_SelectedRow.WidthCaption = 50;

      REI_ClientAccess.Caption = "Client-Country";
      REI_ClientAccess.Height = 84;
      REI_ClientAccess.Location = new Point(240, 48);
      REI_ClientAccess.Name = "Client-Country";
      REI_ClientAccess.SubItems.Add(new ReadingSubItem("code", "Code"));
      REI_ClientAccess.SubItems.Add(new ReadingSubItem("name", "Name"));
      REI_ClientAccess.Width = 200;
      REI_ClientAccess.WidthCaption = 50;

      Pane.Items.Add(REI_SelectedRow);
      Pane.Items.Add(REI_ClientAccess);

      //add event handlers
      Grid.AfterRowCreated += Grid_AfterRowCreated;
      // These handlers keep the ISO code list in step with the codes in the grid; DoneGrid removes
      // both before base cleanup.
      Grid.AfterRowsDeleted += Grid_AfterRowsDeleted;
    }
    protected override void DoneGrid()
    {
      //remove event handler
      Grid.AfterRowCreated -= Grid_AfterRowCreated;
      Grid.AfterRowsDeleted -= Grid_AfterRowsDeleted;

      base.DoneGrid();
    }
    protected override void InitSchema()
    {
      base.InitSchema();
      //create a grid column for every data row field that should be displayed
      //(visible) and/or editable
      TzColumn column;

      //Code
      column = new TzColumn("code", "Code");
      column.Width = 70;
      column.CaptionID = 6400;
      // The flag is read once, here: when it is on, Code gets a DropDownList combo, which allows
      // only listed items and no free text.
      if (TzClient.Instance.Client[TzClientFrnFilter.cfControlEn].BooleanValue)
      {
        cmb_ISOCodes = new TzGridComboBox();
        cmb_ISOCodes.DropDownStyle = ComboBoxStyle.DropDownList;
        column.EditControl = cmb_ISOCodes;
      }
      Schema.Add(TzCountryDataView.dvCountry_Code, column);

      //Name
      column = new TzColumn("name", "Name");
      column.Width = 200;
      column.CaptionID = 6401;
      Schema.Add(TzCountryDataView.dvCountry_Name, column);

      //isDefault
      grb_Default = new TzGridRadioButton();
      column = new TzColumn("isDefault", "Default");
      column.Width = 70;
      column.EditControl = grb_Default;
      column.CaptionID = 6402;
      column.AllowEdit = false;
      Schema.Add(TzCountryDataView.dvCountry_IsDefault, column);
    }

    public override TzQuery GetQuery()
    {
      return new TzQuery(this, TzCommand.cmdDV_Country);
    }

    public override void FillData(DataSet ds)
    {
      base.FillData(ds);
      DataTable tblCountry = ds.Tables["Country"];
      TzRow row = null;
      Grid.BeginUpdate();
      Grid.Rows.Clear();
      ArrayList rows = new ArrayList(tblCountry.Rows.Count);
      foreach (DataRow drCountry in tblCountry.Rows)
      {
        TzDataRow country = new TzDataRow(drCountry);

        row = Grid.NewRow();

        row.Tag = country;

        row["code"].Value = country[TzCountryFilter.cyCode].StringTrimValue;
        // Code cells can be typed into only while ISO control is off.
        row["code"].Editable = !TzClient.Instance.Client[TzClientFrnFilter.cfControlEn].BooleanValue;
        row["name"].Value = country[TzCountryFilter.cyName].StringTrimValue;

        row["isDefault"].Value = country[TzCountryFrnFilter.cyIsDefault].BooleanValue;

        rows.Add(row);
      }
      Grid.Rows.AddRange(rows);
      Grid.EndUpdate();

      Grid.SelectFirstRow();

      // Runs after the grid is filled because the list is built from the codes now in Grid.Rows.
      RefreshCodeCombo();

      // Asked only while AskUserForControlISOCodes is true; any answer other than Yes counts as
      // false.
      if (TzClient.ClientConfig.AskUserForControlISOCodes)
      {
      bool controlISOCode = false;

      if (MessageBox.Show(TzClient.MainForm, TzLocalization.CreateToolTipText(6403, "Do you want to automaticaly verify ISO codes in Master Data?"), TzLocalization.CreateText(6403, "Control ISO Codes"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
          controlISOCode = true;
        else
          controlISOCode = false;

        using (TzQuery query = new TzQuery(this, TzCommand.cmdControlISOCode))
        {
          // The answer is sent as a one-row "Client" table with a single bool column,
          // controlMDISO.
          DataTable tblControlISOCode = query.DS.Tables.Add("Client");

          tblControlISOCode.Columns.Add("controlMDISO", typeof(bool));

          DataRow controlISO = tblControlISOCode.NewRow();

          controlISO["controlMDISO"] = controlISOCode;

          tblControlISOCode.Rows.Add(controlISO);

          using (TzQuery result = TzClient.Manager.ProcessQuery(query))
          {
            // Only a successful reply clears the ask flag and stores the answer in cfControlEn;
            // after a failure the user is asked again on the next fill.
            if (result.Result == TzCommandError.ceNoError)
            {
              TzClient.ClientConfig.AskUserForControlISOCodes = false;
              TzClient.Instance.Client[TzClientFrnFilter.cfControlEn].Value = controlISOCode;
            }
          }
        }
      }

      // Read after the prompt, so a Yes given just now already triggers conversion in this same
      // fill; the code list was refreshed before the prompt.
      if (TzClient.Instance.Client[TzClientFrnFilter.cfControlEn].BooleanValue)
        ConvertMethod(tblCountry, TzTable.tCountry);
    }

    /// <summary>
    /// Sends only code and name with cmdAdd_XX; on success Tag and both cells are replaced by the
    /// first returned country record, and a failure cancels the event. base.NewRow runs either way.
    /// </summary>
    public override void NewRow(GridEventArgs args, TzRow row)
    {
      TzDataRow country = new TzCountryDataRow();
      country[TzCountryFilter.cyCode].Value = row["code"].Value;
      country[TzCountryFilter.cyName].Value = row["name"].Value;


      TzQuery query = new TzQuery(this, TzCommand.cmdAdd_XX);
      query.DS.Tables.Add(country.ExportToDataTable());
      TzQuery result = TzClient.Manager.ProcessQuery(query);
      if (result.Result != TzCommandError.ceNoError)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tblBank = new TzDataTable(TzTable.tCountry, result.DS);
        country = new TzDataRow(tblBank.Rows[0], false);

        row.Tag = country;

        row["code"].Value = country[TzCountryFilter.cyCode].Value;

        row["name"].Value = country[TzCountryFilter.cyName].Value;
      }
      query.Dispose();
      result.Dispose();

      base.NewRow(args, row);
    }
    /// <summary>
    /// Copies code and name unchanged, without trimming, into the record in Tag and resends it with
    /// cmdAdd_XX. isDefault is not sent and is changed only through DefaultRow. columnName is not
    /// read.
    /// </summary>
    public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow country = (TzDataRow)row.Tag;

      country[TzCountryFilter.cyCode].Value = row["code"].Value;

      country[TzCountryFilter.cyName].Value = row["name"].Value;



      TzQuery query = new TzQuery(this, TzCommand.cmdAdd_XX);

      query.DS.Tables.Add(country.ExportToDataTable());

      TzQuery result = TzClient.Manager.ProcessQuery(query);

      if (result.Result != TzCommandError.ceNoError)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tblCountry = new TzDataTable(TzTable.tCountry, result.DS);

        country = new TzDataRow(tblCountry.Rows[0], false);

        row.Tag = country;

        row["code"].Value = country[TzCountryFilter.cyCode].Value;

        row["name"].Value = country[TzCountryFilter.cyName].Value;
      }

      query.Dispose();

      result.Dispose();
    }
    /// <summary>
    /// Does nothing if the country is already default. Otherwise it sends its primary key in a
    /// one-row "IsDefault" table. Only on success does it clear the mark on every other row's
    /// record and cell before setting this one, so at most one row shows as default. For example,
    /// with A as default, choosing B leaves A false and B true. A failure cancels the event and
    /// changes nothing locally.
    /// </summary>
    public override void DefaultRow(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow country = (TzDataRow)row.Tag;
      if (!country[TzCountryFrnFilter.cyIsDefault].BooleanValue)
      {
        TzQuery query = new TzQuery(this, TzCommand.cmdSetDefault);
        DataTable tblDefault = query.DS.Tables.Add("IsDefault");
        tblDefault.Columns.Add("defEnum", Type.GetType("System.Int32"));
        tblDefault.Columns.Add("defTable", Type.GetType("System.Int32"));
        tblDefault.Columns.Add("defValue", Type.GetType("System.Int32"));

        DataRow newRow = tblDefault.NewRow();

        newRow["defEnum"] = (int)TzColumnEnum.ceIsDefault;//child value
        newRow["defTable"] = 47;//child table
        newRow["defValue"] = country.PKey.IntValue;//child pk
        tblDefault.Rows.Add(newRow);

        TzQuery result = TzClient.Manager.ProcessQuery(query);
        if (result.Result != TzCommandError.ceNoError)
        {
          args.Cancel = true;
        }
        else
        {
          foreach (TzRow r in Grid.Rows)
          {
            if (r != row)
            { 
              TzDataRow record = (TzDataRow)r.Tag;
              if (record[TzCountryFrnFilter.cyIsDefault].BooleanValue)
              {
                record[TzCountryFrnFilter.cyIsDefault].Value = false;
                r[columnName].Value = false;
              }
            }
          }
          row[columnName].Value = true;
          country[TzCountryFrnFilter.cyIsDefault].Value = true;
        }
        query.Dispose();
        result.Dispose();
      }
    }
    public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
    {
      // The result of RemoveRows becomes the cancel flag, and the base handler is then called
      // either way.
      args.Cancel = RemoveRows(rows, TzCommand.cmdDel_XX);

      base.DeleteRows(args, rows);
    }
    protected override void OnSelectedRowChanged(TzRow row)
    {
      TzDataRow currentRow;
      // The new-row and search lines and no selection show an empty country record, so their
      // missing Tag is never read.
      if (row != null && row != Grid.RowNew && row != Grid.RowSearch)
      {
        currentRow = (TzDataRow)row.Tag;
      }
      else
      {
        currentRow = new TzCountryDataRow();
      }

      // Caption joins code and name, e.g. "FR" and "France" give "FR - France".
      Pane.Caption = currentRow["code"].StringTrimValue + " - " + currentRow["name"].StringTrimValue;
      Pane.Items["Selected Data"].SubItems["code"].Value = currentRow["code"].StringTrimValue;
      Pane.Items["Selected Data"].SubItems["name"].Value = currentRow["name"].StringTrimValue;
    }

    /// <summary>
    /// Builds a one-column table of the codes currently in the grid and replaces the combo items
    /// with the codes the converter returns for it. Does nothing while ISO control is off, and
    /// skips the combo when it was never created.
    /// </summary>
    private void RefreshCodeCombo()
    {
      if (TzClient.Instance.Client[TzClientFrnFilter.cfControlEn].BooleanValue)
      {
        DataTable sourceTable = new DataTable();
        sourceTable.Columns.Add("code", typeof(string));

        foreach (TzRow row in Grid.Rows)
        {
          DataRow addRow = sourceTable.NewRow();
          addRow["code"] = row["code"].StringTrimValue;
          sourceTable.Rows.Add(addRow);
        }
        if (cmb_ISOCodes != null)
        {
          cmb_ISOCodes.Items.Clear();
          cmb_ISOCodes.Items.AddRange(converter.GetNewISOCodes(sourceTable).ToArray());
        }
      }
    }
    private void Grid_AfterRowsDeleted(TzRow[] rows)
    {
      RefreshCodeCombo();
    }
    private void Grid_AfterRowCreated(TzRow row)
    {
      RefreshCodeCombo();
    }
    #endregion
  }

  #endregion
}
