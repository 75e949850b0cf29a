/*
 * Shows and edits the VAT codes of the client's current VAT period in a grid, with a reading pane
 * for the selected row. InitSchema creates the columns and the account editor. FillSchema loads
 * the account list into that editor. GetQuery asks for the codes of the current period, and
 * FillData turns the result into grid rows, resolving each account ID against the loaded accounts.
 * FillSchema must therefore have run before FillData, or every linked account counts as
 * unresolved. NewRow and SaveRow send a row to the server and write the returned row back, and two
 * TzClient events trigger a reload while the view is open.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
  public class TzVATDVManager : TzDataViewManager
  {
    /// <summary>
    /// Account editor for the "account" column; created in InitSchema, filled in FillSchema, and
    /// scanned linearly by FillData and NewRow to map an accountFID to an account row.
    /// </summary>
    TzAccountButtonEdit be_Account;

    public TzVATDVManager(UI ui, TzDataViewMode mode)
      : base(ui, TzDataViewEnum.VAT, mode, TzDVStateEnum.dvfNone, false, true, false)
    {
    }

    protected override void InitControl(bool autoGetDataView)
    {
      // These events belong to TzClient, not to this manager, so they hold a reference to it until
      // DoneControl detaches the same handlers; both are attached before the base may load data.
      TzClient.VATPeriodChanged += new System.EventHandler(this.TzClient_VATPeriodChanged);
      TzClient.Manager.OnMDSaveVATPeriod += new QueryEventHandler(this.Manager_OnMDSaveVATPeriod);

      base.InitControl(autoGetDataView);
    }

    protected override void DoneControl()
    {
      TzClient.VATPeriodChanged -= this.TzClient_VATPeriodChanged;
      TzClient.Manager.OnMDSaveVATPeriod -= this.Manager_OnMDSaveVATPeriod;

      base.DoneControl();
    }

    protected override void InitGrid()
    {
      base.InitGrid();

      // The Not Used column is read-only and computed from isUsed in FillData, so its cell is
      // hidden on the new-row line.
      this.Grid.RowNew["notUsed"].Visible = false;

      this.Pane.Name = "MD_VATCode_ReadingPane";
      this.Pane.Caption = "";

      // The sub-item names below are the keys OnSelectedRowChanged uses to write values, so
      // renaming one here means renaming it there too.
      ReadingItem itemFormData = new ReadingItem();
      ReadingItem itemFilter = new ReadingItem();

      itemFormData.Caption = "Selected Data";
      itemFormData.Height = 128;
      itemFormData.Location = new System.Drawing.Point(6, 8);
      itemFormData.Name = "Selected Data";
      itemFormData.SubItems.Add(new ReadingSubItem("Code", "Code"));
      itemFormData.SubItems.Add(new ReadingSubItem("Percentage", "Percentage"));
      itemFormData.SubItems.Add(new ReadingSubItem("Quota", "Quota"));
      itemFormData.SubItems.Add(new ReadingSubItem("Inclusive/Exclusive", "Inclusive/Exclusive"));
      itemFormData.Width = 220;
      itemFormData.WidthCaption = 50;

      itemFilter.Caption = "Valid Period";
      itemFilter.Height = 88;
      itemFilter.Location = new System.Drawing.Point(246, 8);
      itemFilter.Name = "Valid Period";
      itemFilter.SubItems.Add(new ReadingSubItem("Valid from", "Valid from"));
      itemFilter.SubItems.Add(new ReadingSubItem("Valid until", "Valid until"));
      itemFilter.Width = 200;
      itemFilter.WidthCaption = 50;

      this.Pane.Items.Add(itemFormData);
      this.Pane.Items.Add(itemFilter);
    }

    protected override void InitSchema()
    {
      base.InitSchema();

      TzColumn col;

      // Each column key ("code", "account", "rate", ...) is the name the grid row indexers use in
      // FillData, NewRow and SaveRow.
      col = new TzColumn("code", "Code");
      col.Width = 55;
      col.CaptionID = 10200;
      this.Schema.Add(TzVATDataView.VATCode, col);

      col = new TzColumn("description", "Description");
      col.Width = 411;
      col.CaptionID = 10206;
      this.Schema.Add(TzVATDataView.VATDescription, col);

      // List-style button editor whose items stay empty until FillSchema imports the Account
      // table.
      be_Account = new TzAccountButtonEdit();
      be_Account.Caption = "Accounts";
      be_Account.EditStyle = TzButtonEditStyle.List;
      be_Account.ButtonWidth = 20;
      be_Account.ButtonText = "...";
      be_Account.FixedButton = true;
      col = new TzColumn("account", "Account");
      col.Width = 50;
      col.EditControl = be_Account;
      col.CaptionID = 10201;
      this.Schema.Add(TzVATDataView.VATAccount, col);

      // Defaults to checked, so a new row starts as inclusive; OnSelectedRowChanged shows a true
      // isInclusive as "Inclusive".
      TzGridCheckBox cbck = new TzGridCheckBox();
      cbck.DefaultValue = true;
      col = new TzColumn("incl_excl", "Incl.");
      col.Width = 47;
      col.EditControl = cbck;
      col.CaptionID = 10202;
      this.Schema.Add(TzVATDataView.VATInclExcl, col);

      cbck = new TzGridCheckBox();
      cbck.DefaultValue = true;
      col = new TzColumn("isInputTax", "Input Tax");
      col.Width = 62;
      col.EditControl = cbck;
      col.CaptionID = 10205;
      this.Schema.Add(TzVATDataView.VATIsInputTax, col);

      // Rate takes a float and starts at 0; the quota column below starts at 100.
      TzGridNumberEdit tbed = new TzGridNumberEdit();
      tbed.DefaultValue = 0;
      tbed.InputType = TzInputType.Float;
      tbed.TextAlign = HorizontalAlignment.Right;
      col = new TzColumn("rate", "Rate");
      col.Width = 53;
      col.EditControl = tbed;
      col.TextAlign = HorizontalAlignment.Right;
      col.CaptionID = 10203;
      this.Schema.Add(TzVATDataView.VATRate, col);

      tbed = new TzGridNumberEdit();
      tbed.DefaultValue = 100;
      tbed.InputType = TzInputType.Quota;
      tbed.TextAlign = HorizontalAlignment.Right;
      col = new TzColumn("quote", "Quota");
      col.Width = 55;
      col.EditControl = tbed;
      col.TextAlign = HorizontalAlignment.Right;
      col.CaptionID = 10204;
      this.Schema.Add(TzVATDataView.VATQuote, col);

      // Read-only red checkbox; its value is the inverse of isUsed, so an unused code shows
      // checked.
      cbck = new TzGridCheckBox();
      cbck.DefaultValue = true;
      cbck.Red = true;
      cbck.ForeColor = System.Drawing.Color.Red;
      col = new TzColumn("notUsed", "Not Used");
      col.Width = 64;
      col.AllowEdit = false;
      col.EditControl = cbck;
      col.CaptionID = 10207;
      this.Schema.Add(TzVATDataView.VATNotUsed, col);
    }

    /// <summary>
    /// The new-row and search lines are treated like no selection, and the pane is cleared;
    /// otherwise the values come from the TzDataRow stored in the row's Tag.
    /// </summary>
    protected override void OnSelectedRowChanged(TzRow row)
    {
      if (row != null && row != this.Grid.RowNew && row != this.Grid.RowSearch)
      {
        TzDataRow drow = row.Tag as TzDataRow;
        this.Pane.Caption = drow["code"].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["Code"].Value = drow["code"].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["Percentage"].Value = drow["rate"].StringTrimValue;
        this.Pane.Items["Selected Data"].SubItems["Quota"].Value = drow["quote"].StringTrimValue;
        if (drow["isInclusive"].BooleanValue)
          this.Pane.Items["Selected Data"].SubItems["Inclusive/Exclusive"].Value = "Inclusive";
        else
          this.Pane.Items["Selected Data"].SubItems["Inclusive/Exclusive"].Value = "Exclusive";
      }
      else
      {
        this.Pane.Caption = "";
        this.Pane.Items["Selected Data"].SubItems["Code"].Value = "";
        this.Pane.Items["Selected Data"].SubItems["Percentage"].Value = "";
        this.Pane.Items["Selected Data"].SubItems["Quota"].Value = "";
        this.Pane.Items["Selected Data"].SubItems["Inclusive/Exclusive"].Value = "";
        this.Pane.Items["Valid Period"].SubItems["Valid from"].Value = "";
        this.Pane.Items["Valid Period"].SubItems["Valid until"].Value = "";
      }
    }

    /// <summary>
    /// Skipped when there is no grid; otherwise the editor gets the Account table and the new-row
    /// line starts with the editor's default account.
    /// </summary>
    public override void FillSchema(System.Data.DataSet ds)
    {
      base.FillSchema(ds);

      if (this.Grid != null)
      {
        DataTable tb = ds.Tables["Account"];
        be_Account.ImportFromTable(tb);

        Grid.RowNew["account"].Value = be_Account.DefaultValue;
      }
    }

    /// <summary>
    /// Sends one parameter table, named after the VATPeriod table, with a single row holding the
    /// current period ID; for period 7 the SelectVAT request carries vatPeriodFID = 7.
    /// </summary>
    public override TzQuery GetQuery()
    {
      string tbname = TzTableProvider.Instance.GetTableName(TzTable.VATPeriod);
      TzQuery query = new TzQuery(this, TzCommand.SelectVAT);
      DataTable tb = query.DS.Tables.Add(tbname);
      tb.Columns.Add("vatPeriodFID", typeof(int));

      DataRow tbrow = tb.NewRow();
      tbrow["vatPeriodFID"] = TzClient.Instance.VatPeriod.ID;
      tb.Rows.Add(tbrow);

      return query;
    }

    /// <summary>
    /// Rebuilds the grid from scratch inside BeginUpdate/EndUpdate and adds all rows in one
    /// AddRange call.
    /// </summary>
    public override void FillData(DataSet ds)
    {
      base.FillData(ds);

      this.Grid.BeginUpdate();
      this.Grid.ClearRows();

      string tbname = TzTableProvider.Instance.GetTableName(TzTable.VAT);
      DataTable tb = ds.Tables[tbname];

      ArrayList rows = new ArrayList(tb.Rows.Count);
      StringBuilder sb = new StringBuilder();

      // One placeholder account, named with the localized "ERROR" text, is shared by every VAT
      // code whose account ID is not found.
      TzAccountDataRow unknownAcc = new TzAccountDataRow();
      unknownAcc[TzAccountFrnFilter.Name].Value = TzLocalization.CreateText(10208, "ERROR");

      foreach (DataRow drow in tb.Rows)
      {
        TzDataRow row = new TzDataRow(drow);

        TzRow gridrow = this.Grid.NewRow();
        gridrow.Tag = row;

        gridrow["code"].Value = row["code"].StringTrimValue;
        gridrow["description"].Value = row["description"].StringTrimValue;
        gridrow["incl_excl"].Value = row["isInclusive"].Value;
        gridrow["isInputTax"].Value = row["isInputTax"].Value;
        gridrow["rate"].Value = row["rate"].Value;
        gridrow["quote"].Value = row["quote"].Value;
        gridrow["notUsed"].Value = !row["isUsed"].BooleanValue;

        TzAccountDataRow account = null;
        // An accountFID of -1 means no link, and the editor's default account is used. For
        // example, accountFID 12 with no loaded account of ID 12 gets the placeholder, a red cell
        // and one line in the error text.
        if (row["accountFID"].IntValue != -1)
        {
          foreach (TzRow grow in this.be_Account.Items)
          {
            TzAccountDataRow accrow = grow.Tag as TzAccountDataRow;
            if (accrow["accountID"].IntValue == row["accountFID"].IntValue)
            {
              account = accrow;
              break;
            }
          }

          if (account == null)
          {
            account = unknownAcc;
            sb.AppendLine(TzLocalization.CreateText(10209, "There is wrong link to account accountFID='{0}' of VAT code='{1}'", row["accountFID"].StringValue, row["code"].StringTrimValue));
            gridrow["account"].ForeColor = System.Drawing.Color.Red;
          }
        }
        else
        {
          account = this.be_Account.DefaultValue as TzAccountDataRow;
        }

        gridrow["account"].Value = account;

        rows.Add(gridrow);
      }

      this.Grid.Rows.AddRange(rows);
      this.Grid.EndUpdate();
      this.Grid.SelectFirstRow();

      // The collected lines are passed as the work-item state. They are shown after a short delay
      // on a pool thread and marshaled back through Grid.Invoke, because ShowErrors opens UI and
      // must run on the grid's thread.
      if (sb.Length > 0)
        System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object obj)
        {
          // waiting for control binding iteration
          System.Threading.Thread.Sleep(100);
          this.Grid.Invoke(new Action<string>(this.ShowErrors), obj);
        }), sb.ToString());
    }

    /// <summary>
    /// Copies the new-row cells plus the current period ID and the selected account's ID into a
    /// parameter row and sends NewVAT. On failure the insert is cancelled. On success, Tag and
    /// every cell are replaced with the first returned row, so the grid shows the server's values.
    /// </summary>
    public override void NewRow(GridEventArgs args, TzRow row)
    {
      TzVATDataRow params1 = new TzVATDataRow();
      params1[TzVATFilter.Code].Value = row["code"].Value;
      params1[TzVATFilter.Description].Value = row["description"].Value;
      params1[TzVATFilter.IsInclusive].Value = row["incl_excl"].Value;
      params1[TzVATFrnFilter.IsInputTax].Value = row["isInputTax"].Value;
      params1[TzVATFrnFilter.Rate].Value = row["rate"].Value;
      params1[TzVATFrnFilter.Quote].Value = row["quote"].Value;
      params1[TzVATFrnFilter.VatPeriodFID].Value = TzClient.Instance.VatPeriod.ID;
      TzAccountDataRow account = row["account"].Value as TzAccountDataRow;
      params1["accountFID"].Value = account["accountID"].IntValue;

      TzQuery query = new TzQuery(this, TzCommand.NewVAT);
      query.DS.Tables.Add(params1.ExportToFullDataTable());

      TzQuery result = TzClient.Manager.ProcessQuery(query);
      if (result.Result != TzCommandError.OK)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tb = new TzDataTable(TzTable.VATPeriod, result.DS);
        TzDataRow drow = new TzDataRow(tb.Rows[0], false);

        row.Tag = drow;

        TzAccountDataRow rowAccount = null;
        if (drow["accountFID"].IntValue != -1)
        {
          foreach (TzRow grow in this.be_Account.Items)
          {
            TzAccountDataRow accrow = grow.Tag as TzAccountDataRow;
            if (accrow["accountID"].IntValue == drow["accountFID"].IntValue)
            {
              rowAccount = accrow;
              break;
            }
          }

          // Unlike FillData, an account ID missing from the editor here raises an exception
          // instead of showing the placeholder.
          if (rowAccount == null)
          {
            throw new Exception("accountFID: " + drow["accountFID"].IntValue + " not found");
          }
        }
        else
        {
          rowAccount = this.be_Account.DefaultValue as TzAccountDataRow;
        }

        row["code"].Value = drow["code"].StringTrimValue;
        row["description"].Value = drow["description"].StringTrimValue;
        row["incl_excl"].Value = drow["isInclusive"].Value;
        row["isInputTax"].Value = drow["isInputTax"].Value;
        row["rate"].Value = drow["rate"].Value;
        row["quote"].Value = drow["quote"].Value;
        row["notUsed"].Value = !drow["isUsed"].BooleanValue;
        row["account"].Value = rowAccount;
      }

      // Both queries are disposed on either path, and the base handler runs even when the insert
      // was cancelled.
      query.Dispose();
      result.Dispose();

      base.NewRow(args, row);
    }

    /// <summary>
    /// Writes the edited cells into the TzDataRow already kept in Tag, so Tag must come from
    /// FillData or NewRow. It sends the same NewVAT command as an insert, and on success replaces
    /// Tag and refreshes code and description. Resetting the account colour clears the red marking
    /// set by FillData.
    /// </summary>
    public override void SaveRow(GridEventArgs args, TzRow row, string columnName)
    {
      TzDataRow drow = row.Tag as TzDataRow;
      drow[TzVATFilter.Code].Value = row["code"].Value;
      drow[TzVATFilter.Description].Value = row["description"].Value;
      drow[TzVATFilter.IsInclusive].Value = row["incl_excl"].Value;
      drow[TzVATFrnFilter.IsInputTax].Value = row["isInputTax"].Value;
      drow[TzVATFrnFilter.Rate].Value = row["rate"].Value;
      drow[TzVATFrnFilter.Quote].Value = row["quote"].Value;
      drow[TzVATFrnFilter.VatPeriodFID].Value = TzClient.Instance.VatPeriod.ID;
      TzAccountDataRow account = row["account"].Value as TzAccountDataRow;
      drow[TzVATFrnFilter.AccountFID].Value = account[TzAccountFilter.ID].IntValue;

      TzQuery query = new TzQuery(this, TzCommand.NewVAT);
      query.DS.Tables.Add(drow.ExportToFullDataTable());

      TzQuery result = TzClient.Manager.ProcessQuery(query);
      if (result.Result != TzCommandError.OK)
      {
        args.Cancel = true;
      }
      else
      {
        TzDataTable tb = new TzDataTable(TzTable.VATPeriod, result.DS);
        drow = new TzDataRow(tb.Rows[0], false);

        row.Tag = drow;

        // update grid row
        row["account"].ForeColor = System.Drawing.Color.Black;
        row["code"].Value = drow[TzVATFilter.Code].Value;
        row["description"].Value = drow[TzVATFilter.Description].Value;
      }

      query.Dispose();
      result.Dispose();
    }

    public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
    {
      // The result of RemoveRows becomes the cancel flag before the base handler runs.
      args.Cancel = TzDataViewManager.RemoveRows(rows, TzCommand.DeleteVAT, null);

      base.DeleteRows(args, rows);
    }

    //---------------------------------------------------------
    // Private methods
    //---------------------------------------------------------
    private void ShowErrors(string description)
    {
      // The title is the localized text of SelectVAT, and the body is the lines FillData
      // collected.
      TzFormException.ShowMessage(TzLocalization.GetEnumText(TzCommand.SelectVAT, false),
        description.ToString(), TzLocalization.CreateText(10210, "There is wrong link to account of VAT"));
    }

    private void TzClient_VATPeriodChanged(object sender, System.EventArgs e)
    {
      // Reloads through GetQuery, which reads the new period ID.
      this.GetDataView(false);
    }

    private void Manager_OnMDSaveVATPeriod(TzQuery query)
    {
      // Reloads only when the saved query carries no VATPeriod table or an empty one; a VATPeriod
      // table with one row causes no reload.
      DataTable tb = query.DS.Tables["VATPeriod"];
      if (tb == null || tb.Rows.Count == 0)
        this.GetDataView(false);
    }
  }
}
