/*
 * Shows and edits ZIP codes (country, ZIP, city) in a grid with a small reading pane. FillSchema
 * fills the country combo box from the Country table. GetQuery requests all ZIP codes without
 * parameters, and FillData turns each ZipCode row into a grid row that keeps its data row in Tag.
 * NewRow and SaveRow send the row with NewZipCode and, on success, replace Tag and the cells with
 * the row the server returns. OnSelectedRowChanged mirrors the selected Tag into the pane.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public class TzZipCodeDVManager : TzDataViewManager
  {
    /// <summary>
    /// Created in InitSchema and refilled on every FillSchema call.
    /// </summary>
    TzGridComboBox cmb_Country;

    public TzZipCodeDVManager(UI ui, TzDataViewMode mode)
      : base(ui, TzDataViewEnum.ZipCode, mode, TzDVStateEnum.dvfNone, false, true, false)
    {
    }

    protected override void InitGrid()
    {
      base.InitGrid();

      this.Pane.Name = "MD_ZIPCode_ReadingPane";
      this.Pane.Caption = "";

      ReadingItem itemFormData = new ReadingItem();

      itemFormData.Caption = "Selected Data";
      itemFormData.Height = 48;
      itemFormData.Location = new System.Drawing.Point(0, 0);
      itemFormData.Name = "Selected Data";
      itemFormData.Parent = null;
      itemFormData.SubItems.Add(new ReadingSubItem("Country", "Country"));
      itemFormData.SubItems.Add(new ReadingSubItem("ZIP", "ZIP"));
      itemFormData.SubItems.Add(new ReadingSubItem("City", "City"));
      itemFormData.Width = 200;
      itemFormData.WidthCaption = 50;

      this.Pane.Items.Add(itemFormData);
    }

    protected override void InitSchema()
    {
      base.InitSchema();

      TzColumn col;

      cmb_Country = new TzGridComboBox();

      col = new TzColumn("country", "Country");
      col.Width = 80;
      col.EditControl = cmb_Country;
      col.CaptionID = 10600;
      this.Schema.Add(TzZipCodeDataView.Country, col);

      col = new TzColumn("zip", "ZIP");
      col.Width = 80;
      col.CaptionID = 10601;
      this.Schema.Add(TzZipCodeDataView.ZIP, col);

      col = new TzColumn("city", "City");
      col.Width = 200;
      col.CaptionID = 10602;
      this.Schema.Add(TzZipCodeDataView.City, col);
    }

    public override void FillSchema(System.Data.DataSet ds)
    {
      base.FillSchema(ds);

      if (this.Grid != null)
      {
        DataTable schemaCtry = ds.Tables["Country"];

        // Clearing first keeps repeated FillSchema calls from duplicating entries; codes are
        // trimmed, so "DE " is listed as "DE".
        this.cmb_Country.Items.Clear();
        foreach (DataRow row in schemaCtry.Rows)
        {
          string cc = row["code"].ToString().Trim();
          this.cmb_Country.Items.Add(cc);
        }
      }
    }

    public override TzQuery GetQuery()
    {
      // Carries no parameter table, unlike the VAT view, which filters by period.
      TzQuery query = new TzQuery(this, TzCommand.SelectZipCode);

      return query;
    }

    public override void FillData(DataSet ds)
    {
      base.FillData(ds);

      this.Grid.BeginUpdate();
      this.Grid.ClearRows();

      // The rows are enumerated as TzDataRow and kept in Tag, and the grid shows trimmed values.
      TzDataTable dataTable = new TzDataTable(ds.Tables["ZipCode"]);
      ArrayList rows = new ArrayList(dataTable.Rows.Count);

      foreach (TzDataRow drow in dataTable.Rows)
      {
        TzRow gridrow = this.Grid.NewRow();
        gridrow.Tag = drow;
        gridrow["country"].Value = drow[TzZipCodeFilter.Country].StringTrimValue;
        gridrow["zip"].Value = drow[TzZipCodeFilter.ZIP].StringTrimValue;
        gridrow["city"].Value = drow[TzZipCodeFilter.City].StringTrimValue;

        rows.Add(gridrow);
      }

      this.Grid.Rows.AddRange(rows);
      this.Grid.EndUpdate();
      this.Grid.SelectFirstRow();
    }

    public override void NewRow(GridEventArgs args, TzRow row)
    {
      TzDataRow drow = new TzDataRow(TzTable.ZipCode);

      // Both NewRow and SaveRow send NewZipCode. Here the ID is -1, while SaveRow sends the ID
      // held in Tag, so in this code the ID is what tells the two requests apart.
      drow[TzZipCodeFilter.ID].Value = -1;
      drow[TzZipCodeFilter.Country].Value = row["country"].Value;
      drow[TzZipCodeFilter.ZIP].Value = row["zip"].Value;
      drow[TzZipCodeFilter.City].Value = row["city"].Value;

      TzQuery query = new TzQuery(this, TzCommand.NewZipCode);
      query.DS.Tables.Add(drow.ExportToDataTable());
      TzQuery result = TzClient.Manager.ProcessQuery(query);

      // A failed request cancels the insert; on success the returned first row becomes Tag, and
      // its values replace the cells.
      if (result.Result != TzCommandError.OK)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tb = new TzDataTable(TzTable.ZipCode, result.DS);
        drow = new TzDataRow(tb.Rows[0], false);

        row.Tag = drow;
        row["country"].Value = drow[TzZipCodeFilter.Country].Value;
        row["zip"].Value = drow[TzZipCodeFilter.ZIP].Value;
        row["city"].Value = drow[TzZipCodeFilter.City].Value;
      }

      query.Dispose();
      result.Dispose();

      base.NewRow(args, row);
    }

    public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
    {
      // The edits are written into the Tag row before the request is sent, so Tag must already
      // hold a TzDataRow from FillData or NewRow.
      TzDataRow drow = row.Tag as TzDataRow;
      drow[TzZipCodeFilter.Country].Value = row["country"].Value;
      drow[TzZipCodeFilter.ZIP].Value = row["zip"].Value;
      drow[TzZipCodeFilter.City].Value = row["city"].Value;

      TzQuery query = new TzQuery(this, TzCommand.NewZipCode);
      query.DS.Tables.Add(drow.ExportToDataTable());
      TzQuery result = TzClient.Manager.ProcessQuery(query);

      if (result.Result != TzCommandError.OK)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tb = new TzDataTable(TzTable.ZipCode, result.DS);
        drow = new TzDataRow(tb.Rows[0], false);

        row.Tag = drow;
        row["country"].Value = drow[TzZipCodeFilter.Country].Value;
        row["zip"].Value = drow[TzZipCodeFilter.ZIP].Value;
        row["city"].Value = drow[TzZipCodeFilter.City].Value;
      }

      query.Dispose();
      result.Dispose();
    }

    public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
    {
      // The result of RemoveRows becomes the cancel flag, and the base handler runs afterwards.
      args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeleteZipCode, null);

      base.DeleteRows(args, rows);
    }

    protected override void OnSelectedRowChanged(TzRow row)
    {
      // The new-row and search lines are treated like no selection, and every pane value is
      // cleared; the caption otherwise shows the trimmed ZIP.
      if (row != null && row != this.Grid.RowNew && row != this.Grid.RowSearch)
      {
        TzDataRow drow = row.Tag as TzDataRow;
        this.Pane.Caption = drow[TzZipCodeFilter.ZIP].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["Country"].Value = drow[TzZipCodeFilter.Country].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["ZIP"].Value = drow[TzZipCodeFilter.ZIP].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["City"].Value = drow[TzZipCodeFilter.City].StringTrimValue;
      }
      else
      {
        this.Pane.Caption = "";
        this.Pane.Items["Selected Data"].SubItems["Country"].Value = "";
        this.Pane.Items["Selected Data"].SubItems["ZIP"].Value = "";
        this.Pane.Items["Selected Data"].SubItems["City"].Value = "";
      }
    }
  }
}
