/*
 * Shows receivables or payables invoices in a grid, with the postings of the selected invoice in a
 * detail grid, and starts invoice actions through the transaction form and server queries: new,
 * clone, open, pay, accrue, credit note, export and delete. GetGridRows turns each server row into
 * a grid row whose Tag holds a TzInvoiceDataRow, and the other handlers read that Tag back. The
 * grid reloads when an invoice, manual payment or payment run is saved, when a payment is deleted
 * in the detail grid, and after a successful GetInvoice query. ShowProperties and PayInvoices set
 * lastTransactionID, and GetGridRows matches it so the caller can find that row again after a
 * reload. InitControl and DoneControl must stay paired, because each event subscription made in
 * one is removed in the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using TelbeNix;
using System.Drawing;

namespace PelvaTor
{
  /// <summary>
  /// Derived classes must supply the editor types; TransactionEditorType equal to VCInvoice selects
  /// the authorization columns, receipt refunds and the receivables DMS settings, and any other
  /// value selects the reminder columns, payment refunds and the payables settings.
  /// </summary>
  public abstract class TzInvoiceDVManager : TzTransactionDVManager
  {
    /// <summary>
    /// Stays Patient until InitControl runs; OnSelectedRowChanged then treats it as neither
    /// customer nor supplier and captions the pane with the plain invoice number.
    /// </summary>
    private TzPersonRole role = TzPersonRole.Patient;
    /// <summary>
    /// Created in InitControl and released in DoneControl, which also saves its configuration.
    /// </summary>
    private TzGridInvoiceDetail gridDetail;
    protected TzGridComboBox gcb_Currency;
    protected TzAccountButtonEdit gbe_Account;
    protected TzMenuItem mi_PayInvoices;
    private TzMenuItem mi_OpenLinkedDocument;
    private TzMenuItem mi_OpenLastPayment;
    private TzMenuItem mi_Accrue;
    /// <summary>
    /// Recalculated after every RefreshDataView and after rows are deleted; both checks allow it to
    /// stay null.
    /// </summary>
    public TzGridSummaryBox summaryBox;
    protected TzMenuItem mi_PrintInvoice;

    public TzInvoiceDVManager(UI ui, TzDataViewEnum dvEnum, TzDataViewMode mode, TzDVStateEnum initState = TzDVStateEnum.dvsNone,
      bool autoGetDataView = true)
      : base(ui, dvEnum, mode, initState, true, autoGetDataView)
    {
    }

    protected override string LastTransactionColumnName
    {
      get { return "lastInvoiceFID"; }
    }

    protected override string PreviousTransactionColumnName
    {
      get { return "previousInvoiceFID"; }
    }

    protected override int StaticViewLocalizationFID
    {
      get { return 258500; }
    }

    public abstract TzTransactionEditorType TransactionEditorType { get; }
    public abstract TzTransactionEditorType PrepaymentEditorType { get; }
    public abstract TzDataViewItem IsOpenItem { get; }

    protected override string TableDataName
    {
      get { return "Invoice"; }
    }


    protected override void InitControl(bool autoGetDataView)
    {
      // The detail grid and role are assigned before base.InitControl runs, so they are already
      // set when the base setup starts.
      useLast = false;
      gridDetail = new TzGridInvoiceDetail();
      gridDetail.LoadConfig(false);
      subControl = gridDetail;
      gridDetail.OnPaymentDelete += new EventHandler(gridDetail_OnPaymentDelete);
      // Only deReceivablesInvoice yields Customer; every other data view enum, payables included,
      // yields Supplier.
      role = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? TzPersonRole.Customer : TzPersonRole.Supplier;
      base.InitControl(autoGetDataView);
      if (netClient != null)
      {
        // An invoice save goes to the base OnSaveTransaction, while both payment saves go to
        // OnSavePayment, which reloads the grid without the flag GetDataView(true) gets after
        // GetInvoice.
        netClient.OnSaveInvoice += new QueryEventHandler(OnSaveTransaction);
        netClient.OnSaveManualPayment += new QueryEventHandler(OnSavePayment);
        netClient.OnSavePaymentRun += new QueryEventHandler(OnSavePayment);
      }
    }

    protected override void DoneControl()
    {
      if (gridDetail != null)
      {
        // Removing a new delegate instance still detaches the handler added in InitControl,
        // because delegates compare equal by target and method.
        gridDetail.OnPaymentDelete -= new EventHandler(gridDetail_OnPaymentDelete);
        gridDetail.SaveConfig(false);
        gridDetail = null;
      }
      if (netClient != null)
      {
        netClient.OnSaveInvoice -= new QueryEventHandler(OnSaveTransaction);
        netClient.OnSaveManualPayment -= new QueryEventHandler(OnSavePayment);
        netClient.OnSavePaymentRun -= new QueryEventHandler(OnSavePayment);
      }
      base.DoneControl();
    }

    protected override void DoneGrid()
    {
      if (Grid != null)
      {
        Grid.AfterRowsDeleted -= new RowsEventHandler(Grid_AfterRowsDeleted);
        Grid.BeforeMouseRightButtonDown -= new MouseEventHandler(Grid_BeforeMouseRightButtonDown);
      }
      base.DoneGrid();
    }

    protected override void InitExportMenu(TzMenuItem mi_Export)
    {
      base.InitExportMenu(mi_Export);
      TzMenuItem mi_CustomExport = new TzMenuItem("Custom Export", new EventHandler(mi_CustomExport_Click));
      mi_CustomExport.TextID = 46584;
      mi_Export.DropDownItems.Add(mi_CustomExport);
    }

    protected override void InitSchema()
    {
      base.InitSchema();
      gbe_Account = new TzAccountButtonEdit();
      gbe_Account.Caption = "Accounts";
      gbe_Account.ButtonText = "...";
      gbe_Account.ButtonWidth = 20;
      gbe_Account.FixedButton = true;

      gcb_Currency = new TzGridComboBox();
    }

    protected override void OnLoadGridConfig()
    {
      base.OnLoadGridConfig();
      if (Grid.Columns.Contains("hasDocument"))
      {
        TzColumn col = Grid.Columns["hasDocument"];
        // Widths of 26 or more are kept, so the hasDocument column is never narrower than 26 after
        // the grid configuration loads.
        if (col.Width < 26)
        {
          col.Width = 26;
        }
      }
    }

    public override void InitDVState()
    {
      // When useState is false the base class decides the state; otherwise m_state picks one of
      // three filter presets, and any other state only marks the view Saved.
      if (useState)
      {
        switch (m_state)
        {
          case TzDVStateEnum.dvsDrawing:
            m_dataView.State = TzDataViewState.Editing;
            // The IsOpen item comes from the receivables or payables data view to match m_dvEnum;
            // the same choice repeats in each case below.
            TzDataViewItem temp = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? m_dataView[TzReceivablesInvoiceDataView.IsOpen] : m_dataView[TzPayablesInvoiceDataView.IsOpen];
            temp.CriteriaField.SingleValue = null;
            temp.CriteriaField.FirstValue = null;
            temp.CriteriaField.LastValue = ">/>/>";
            break;

          case TzDVStateEnum.dvsDrawn:
            m_dataView.State = TzDataViewState.Filtered;
            TzDataViewItem temp2 = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? m_dataView[TzReceivablesInvoiceDataView.IsOpen] : m_dataView[TzPayablesInvoiceDataView.IsOpen];
            temp2.CriteriaField.SingleValue = null;
            temp2.CriteriaField.FirstValue = null;
            temp2.CriteriaField.LastValue = ">/>/>";
            TzDataViewItem omitDeletedItem2 = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? m_dataView[TzReceivablesInvoiceDataView.OmitDeletedRows] : m_dataView[TzPayablesInvoiceDataView.OmitDeletedRows];
            // The drawn preset also sets OmitDeletedRows to true, while the reduced preset clears
            // it to null and sets both bounds of the IsOpen range.
            omitDeletedItem2.CriteriaField.SingleValue = true;
            break;

          case TzDVStateEnum.dvsReduced:
            m_dataView.State = TzDataViewState.Filtered;
            TzDataViewItem temp3 = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? m_dataView[TzReceivablesInvoiceDataView.IsOpen] : m_dataView[TzPayablesInvoiceDataView.IsOpen];
            temp3.CriteriaField.SingleValue = null;
            temp3.CriteriaField.FirstValue = "</</<";
            temp3.CriteriaField.LastValue = ">/>/>";
            TzDataViewItem omitDeletedItem3 = m_dvEnum == TzDataViewEnum.deReceivablesInvoice ? m_dataView[TzReceivablesInvoiceDataView.OmitDeletedRows] : m_dataView[TzPayablesInvoiceDataView.OmitDeletedRows];
            omitDeletedItem3.CriteriaField.SingleValue = null;
            break;

          default:
            m_dataView.State = TzDataViewState.Saved;
            break;
        }
      }
      else
      {
        base.InitDVState();
      }
    }

    protected override ArrayList GetRowsToRemove()
    {
      ArrayList rowsToRemove = new ArrayList();
      // A row is removed when its invoice GUID is in the previous entries list; IndexOf compares
      // the boxed Guid values by Equals, so equal GUIDs match even as separate objects.
      ArrayList previousEntriesList = DataView.GetPreviousEntriesList();
      foreach (TzRow row in Grid.Rows)
      {
        TzInvoiceDataRow invoiceRow = (TzInvoiceDataRow)row.Tag;
        if (previousEntriesList.IndexOf(invoiceRow.Guid) != -1)
        {
          rowsToRemove.Add(row);
        }
      }
      return rowsToRemove;
    }

    protected override void OnSelectedRowChanged(TzRow row)
    {
      base.OnSelectedRowChanged(row);
      // Postings are only loaded while the preview pane is visible, so hidden previews cost no
      // query.
      if (GridPane != null && GridPane.PreviewVisible)
      {
        if (row != null && row.Tag != null)
        {
          TzDataRow invoiceRow = (TzDataRow)row.Tag;
          // The free invoice number is shown when the client option for the current role is on,
          // RNrn for customers and LNrn for suppliers; otherwise the regular invoice number is
          // used.
          if ((netClient.Client[TzClientFrnFilter.FreierRNrnZeigen].BooleanValue && (role == TzPersonRole.Customer)) ||
              (netClient.Client[TzClientFrnFilter.FreierLNrnZeigen].BooleanValue && (role == TzPersonRole.Supplier)))
          {
            string colName = Grid.Columns["freeInvoiceNum"].Caption;
            Pane.Caption = TzLocalization.CreateText(27515, "Postings of Selected Invoice") + ": [" +
              colName + " = '" + invoiceRow[TzInvoiceFilter.FreieRNrnLNr_BelegNummer].StringValue + "']";
          }
          else
          {
            string colName = Grid.Columns["invoiceNum"].Caption;
            Pane.Caption = TzLocalization.CreateText(27515, "Postings of Selected Invoice") + ": [" +
              colName + " = '" + invoiceRow[TzInvoiceFilter.RNrnLNrnBelegNr].StringValue + "']";
          }
          // Loads the detail grid with the postings for this invoice's GUID; with no row or Tag
          // the detail grid is emptied instead.
          gridDetail.GetPostings(invoiceRow.Guid);
        }
        else
        {
          Pane.Caption = TzLocalization.CreateText(27515, "Postings of Selected Invoice");
          gridDetail.ClearRows();
        }
      }
      if (mi_PrintInvoice != null)
      {
        // The handler is always removed before it may be added again, so repeated selection
        // changes never stack handlers, and a print item that has sub-items keeps none.
        mi_PrintInvoice.Click -= new EventHandler(mi_PrintInvoice_Click);
        if (mi_PrintInvoice.DropDownItems.Count == 0)
        {
          mi_PrintInvoice.Click += new EventHandler(mi_PrintInvoice_Click);
        }
      }
    }

    protected override ArrayList GetGridRows(DataTable dt, ref TzRow foundRow)
    {
      // Every DataTable row produces exactly one grid row, so the list is sized to the table row
      // count up front.
      ArrayList gridRows = new ArrayList(dt.Rows.Count);
      foreach (DataRow invoice in dt.Rows)
      {
        TzRow row = Grid.NewRow();
        TzInvoiceDataRow invoiceRow = new TzInvoiceDataRow();
        invoiceRow.Import(invoice, false);
        row["invoiceNum"].Value = invoiceRow[TzInvoiceFilter.RNrnLNrnBelegNr].Value;
        row["partyShortName"].Value = invoiceRow[TzInvoiceFrnFilter.KundeLFrn_LieferantKurzname].Value;
        row["partyName"].Value = invoiceRow[TzInvoiceFrnFilter.KundeLFrn_LieferantName].Value;
        row["partyNum"].Value = invoiceRow[TzInvoiceFrnFilter.KundeLFrn_LieferantNr].Value;
        row["freePartyNum"].Value = invoiceRow[TzInvoiceFrnFilter.KundeLFrn_LieferantNrFrei].Value;
        row["invoiceDate"].Value = invoiceRow[TzInvoiceFilter.RNrnBelegDatum].Value;
        row["dueDate"].Value = invoiceRow[TzInvoiceFilter.FaelligkeitDatum].Value;
        row["text"].Value = invoiceRow[TzInvoiceFilter.Text].StringTrimValue;
        row["totalAmount"].Value = invoiceRow[TzInvoiceFilter.GesamtBetragFW].Value;
        row["totalAmountFC"].Value = invoiceRow[TzInvoiceFilter.GesamtBetragBW].Value;
        row["balance"].Value = invoiceRow[TzInvoiceFrnFilter.SaldoFW].Value;
        row["balanceFC"].Value = invoiceRow[TzInvoiceFrnFilter.SaldoBW].Value;
        row["notConfirmedBalance"].Value = invoiceRow[TzInvoiceFrnFilter.SaldoUnbestaetigtFW].Value;
        row["notConfirmedBalanceFC"].Value = invoiceRow[TzInvoiceFrnFilter.SaldoUnbestaetigtBW].Value;
        row["accountCode"].Value = invoiceRow[TzInvoiceFrnFilter.SachkontoStammCode].Value;
        row["payTermCode"].Value = invoiceRow[TzInvoiceFrnFilter.ZahlungsBedStammCode].Value;
        row["currencyCode"].Value = invoiceRow[TzInvoiceFrnFilter.WaehrungStammCode].Value;
        row["exchangeRate"].Value = invoiceRow[TzInvoiceFilter.WaehrungsKurs].Value;
        row["inPaymentRunNum"].Value = invoiceRow[TzInvoiceFrnFilter.SelektionNr].Value;
        row["docNum"].Value = invoiceRow[TzInvoiceFrnFilter.Belegnummer].Value;
        row["freeInvoiceNum"].Value = invoiceRow[TzInvoiceFilter.FreieRNrnLNr_BelegNummer].Value;
        row["modifyDate"].Value = invoiceRow[TzInvoiceFilter.AenderungsDatumZeit].Value;
        row["userName"].Value = invoiceRow[TzInvoiceFrnFilter.UserName].Value;
        row["barCode"].Value = invoiceRow[TzInvoiceFilter.Strichcode].Value;
        row["payslipCode"].Value = invoiceRow[TzInvoiceFilter.ECZahlscheinCode].Value;
        row["remarks"].Value = invoiceRow[TzInvoiceFilter.Bemerkung].Value;
        row["isDeleted"].Value = invoiceRow[TzInvoiceFilter.Geloescht].Value;
        row["lastPaymentDate"].Value = invoiceRow[TzInvoiceFrnFilter.LetzteZahlungsDatum].Value;
        row["hasAccrual"].Value = invoiceRow[TzInvoiceFrnFilter.HatRxP].Value;
        row["hasValuation"].Value = invoiceRow[TzInvoiceFrnFilter.HatBewertung].Value;
        row["isConfirmed"].Value = invoiceRow[TzInvoiceFrnFilter.IstBestaetigt].Value;
        // Only the icon's visibility changes here; the hasDocument cell gets no value.
        row["hasDocument"].Visible = invoiceRow[TzInvoiceFilter.HatDMSDokument].BooleanValue;

        if (TransactionEditorType == TzTransactionEditorType.VCInvoice)
        {
          row["isAuthorized"].Value = invoiceRow[TzInvoiceFilter.IstFreigegeben].Value;
          row["authorizerName"].Value = invoiceRow[TzInvoiceFrnFilter.FreigeberName].Value;
        }
        else // Mahnung
        {
          row["currentReminder"].Value = invoiceRow[TzInvoiceFrnFilter.LetzteMahnungNr].Value;
          row["lastReminderDate"].Value = invoiceRow[TzInvoiceFrnFilter.LetztesMahnungsDatum].Value;
          row["noReminders"].Value = invoiceRow[TzInvoiceFilter.KeineMahnungErstellen].Value;
          // SqlDateTime.MinValue marks a missing reminder date, so the cell is hidden instead of
          // showing that minimum date; lastPaymentDate is handled the same way below.
          if (invoiceRow[TzInvoiceFrnFilter.LetztesMahnungsDatum].DateTimeValue == SqlDateTime.MinValue)
          {
            row["lastReminderDate"].Visible = false;
          }
        }

        row.Tag = invoiceRow;
        // Negative amounts show in red, while zero and positive amounts show in blue, for each of
        // the six amount columns.
        row["totalAmount"].ForeColor = invoiceRow[TzInvoiceFilter.GesamtBetragFW].DecimalValue < 0 ? Color.Red : Color.Blue;
        row["totalAmountFC"].ForeColor = invoiceRow[TzInvoiceFilter.GesamtBetragBW].DecimalValue < 0 ? Color.Red : Color.Blue;
        row["balance"].ForeColor = invoiceRow[TzInvoiceFrnFilter.SaldoFW].DecimalValue < 0 ? Color.Red : Color.Blue;
        row["balanceFC"].ForeColor = invoiceRow[TzInvoiceFrnFilter.SaldoBW].DecimalValue < 0 ? Color.Red : Color.Blue;
        row["notConfirmedBalance"].ForeColor = invoiceRow[TzInvoiceFrnFilter.SaldoUnbestaetigtFW].DecimalValue < 0 ? Color.Red : Color.Blue;
        row["notConfirmedBalanceFC"].ForeColor = invoiceRow[TzInvoiceFrnFilter.SaldoUnbestaetigtBW].DecimalValue < 0 ? Color.Red : Color.Blue;

        // Foreign currency columns are shown only when the invoice currency FID differs from the
        // client currency FID; for example, an invoice in FID 2 with client currency FID 1 shows
        // the exchange rate and FC amounts.
        if (invoiceRow[TzInvoiceFrnFilter.Waehrung_FID].IntValue != TzClient.Instance.Client["currencyFID"].IntValue)
        {
          row["exchangeRate"].Visible = true;
          row["totalAmountFC"].Visible = true;
          row["balanceFC"].Visible = true;
          row["notConfirmedBalanceFC"].Visible = true;
        }
        else
        {
          row["exchangeRate"].Visible = false;
          row["totalAmountFC"].Visible = false;
          row["balanceFC"].Visible = false;
          row["notConfirmedBalanceFC"].Visible = false;
        }
        // Zero or negative numbers hide the payment run and document number cells, so only real
        // numbers are displayed.
        if (invoiceRow[TzInvoiceFrnFilter.SelektionNr].IntValue <= 0)
        {
          row["inPaymentRunNum"].Visible = false;
        }
        if (invoiceRow[TzInvoiceFrnFilter.Belegnummer].IntValue <= 0)
        {
          row["docNum"].Visible = false;
        }

        // If several rows carried the same GUID, the last one would be returned through foundRow.
        if (lastTransactionID == invoiceRow.Guid)
        {
          foundRow = row;
        }

        if (invoiceRow[TzInvoiceFrnFilter.LetzteZahlungsDatum].DateTimeValue == SqlDateTime.MinValue)
        {
          row["lastPaymentDate"].Visible = false;
        }

        gridRows.Add(row);
      }
      return gridRows;
    }

    protected override void Grid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      // The base handler runs first; Ctrl+D clones, Ctrl+O opens, Ctrl+P prints only when a print
      // item exists, and Ctrl+N creates a new invoice.
      base.Grid_PreviewKeyDown(sender, e);
      if (e.KeyData == (Keys.Control | Keys.D))
      {
        CloneInvoice();
      }
      else if (e.KeyData == (Keys.Control | Keys.O))
      {
        ShowProperties();
      }
      else if (e.KeyData == (Keys.Control | Keys.P))
      {
        if (mi_PrintInvoice != null)
        {
          mi_PrintInvoice.PerformClick();
        }
      }
      else if (e.KeyData == (Keys.Control | Keys.N))
      {
        NewInvoice();
      }
    }

    protected override void OnQueryProcessed(TzQuery query)
    {
      base.OnQueryProcessed(query);
      // Failed queries stop after the base handling, so a failed GetInvoice never triggers a
      // reload.
      if (query.Result != TzCommandError.Success)
      {
        return;
      }
      switch (query.Cmd)
      {
        case TzCommand.GetInvoice:
          GetDataView(true);
          break;
        default:
          break;
      }
    }

    protected virtual void OnGridBeforeMouseRightButtonDown()
    {
      // Checks the selection before the context menu opens: accrual is allowed only when no
      // selected invoice already has an accrual, and paying only when every selected row has the
      // same RNrnLNrfw_ID.
      bool accrual = false;
      bool allowMultyPayment = true;
      // -1 marks that no row has been read yet, so the first row never clears allowMultyPayment;
      // IDs 3, 3 keep it true, while 3, 4 set it false at the second row.
      int tmpInoviceId = -1, invoiceId;
      foreach (TzRow row in Grid.SelectedRows)
      {
        TzDataRow invoiceRow = (TzInvoiceDataRow)row.Tag;
        invoiceId = invoiceRow[TzInvoiceFilter.RNrnLNrfw_ID].IntValue;
        if (allowMultyPayment && tmpInoviceId != -1)
        {
          if (tmpInoviceId != invoiceId)
          {
            allowMultyPayment = false;
          }
        }
        if (invoiceRow[TzInvoiceFrnFilter.HatRxP].BooleanValue)
        {
          accrual = true;
        }
        tmpInoviceId = invoiceId;
      }

      // With nothing selected the loop does not run, so both items end up enabled.
      mi_Accrue.Enabled = !accrual;
      mi_PayInvoices.Enabled = allowMultyPayment;
    }

    public override void FillSchema(DataSet ds)
    {
      base.FillSchema(ds);
      TzDataTable tblAccount = new TzDataTable(ds.Tables["Account"]);
      TzDataTable tblCurrency = new TzDataTable(ds.Tables["Currency"]);
      gbe_Account.ImportFromTable(tblAccount);
      gbe_Account.Sort();
      gcb_Currency.Items.Clear();
      // The blank first entry puts an empty choice ahead of the trimmed currency short names from
      // the Currency table.
      gcb_Currency.Items.Add(string.Empty);
      foreach (TzDataRow row in tblCurrency.Rows)
      {
        gcb_Currency.Items.Add(row[TzCurrencyFilter.KurzBez_Waehrung].StringTrimValue);
      }
    }

    public override void ShowProperties()
    {
      TzRow row = Grid.SelectedRow;
      if (row != null && row.Tag != null)
      {
        TzInvoiceDataRow invoiceRow = row.Tag as TzInvoiceDataRow;
        // Stores the GUID before opening the editor, so the reload after saving can pass this row
        // back through foundRow in GetGridRows.
        lastTransactionID = invoiceRow.Guid;
        netClient.FormTransaction.GetInvoice(invoiceRow);
      }
    }

    public override TzQuery GetQuery()
    {
      return new TzQuery(this, TzCommand.GetInvoices);
    }

    public override void RefreshDataView(DataSet ds)
    {
      base.RefreshDataView(ds);
      if (summaryBox != null)
      {
        summaryBox.Recalculate();
      }
    }

    private void Grid_AfterRowsDeleted(TzRow[] rows)
    {
      if (summaryBox != null)
      {
        summaryBox.Recalculate();
      }
    }

    private void CloneInvoice()
    {
      if (Grid.SelectedRow != null && Grid.SelectedRow.Tag != null)
      {
        // The selected row's Tag GUID is cloned as a new Input transaction in the transaction
        // form.
        Guid rnrRID = ((TzInvoiceDataRow)(Grid.SelectedRow.Tag as TzInvoiceDataRow)).Guid;
        netClient.FormTransaction.CloneTransaction(rnrRID, TzTransactionType.Input);
      }
    }

    private void OnSavePayment(TzQuery query)
    {
      // Payment saves change balances, so the invoice list reloads with GetDataView(false).
      GetDataView(false);
    }

    public void NewInvoice()
    {
      netClient.FormTransaction.NewTransaction(TransactionEditorType, TzTransactionType.Input);
    }

    public void NewPrepayment()
    {
      netClient.FormTransaction.NewTransaction(PrepaymentEditorType, TzTransactionType.Input);
    }

    public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
    {
      // The server delete request covers all rows in one call; on failure args.Cancel keeps every
      // row in the grid.
      List<Guid> rnrRIDs = new List<Guid>();
      foreach (var row in rows)
      {
        TzDataRow invoiceRow = row.Tag as TzDataRow;
        rnrRIDs.Add(invoiceRow.Guid);
      }
      if (netClient.DeleteInvoices(rnrRIDs, null) != TzCommandError.Success)
      {
        args.Cancel = true;
      }
      else if (this is TzReceivablesInvoiceDVManager)
      {
        // When the AddPosten criterion exists with no single value, deleted rows stay in the grid:
        // removal is canceled and each row is marked deleted in both the grid cell and its data
        // row.
        if ((DataView[TzReceivablesInvoiceDataView.AddPosten].CriteriaField != null) &&
          (DataView[TzReceivablesInvoiceDataView.AddPosten].CriteriaField.SingleValue == null))
        {
          args.Cancel = true;
          Grid.BeginUpdate();
          foreach (var row in rows)
          {
            TzDataRow invoiceRow = (TzDataRow)row.Tag;
            // The chained assignment sets the data row flag to true first, then copies that value
            // into the grid cell.
            row["isDeleted"].Value = invoiceRow[TzInvoiceFilter.Geloescht].Value = true;
          }
          Grid.EndUpdate();
        }
      }
      else // TzPayablesInvoiceDVManager
      {
        if ((DataView[TzPayablesInvoiceDataView.AddPosten].CriteriaField != null) &&
          (DataView[TzPayablesInvoiceDataView.AddPosten].CriteriaField.SingleValue == null))
        {
          args.Cancel = true;
          Grid.BeginUpdate();
          foreach (var row in rows)
          {
            TzDataRow invoiceRow = (TzDataRow)row.Tag;
            row["isDeleted"].Value = invoiceRow[TzInvoiceFilter.Geloescht].Value = true;
          }
          Grid.EndUpdate();
        }
      }
      // The base class is always called, including when args.Cancel was set above.
      base.DeleteRows(args, rows);
    }

    private void grid_New(object sender, EventArgs args)
    {
      NewInvoice();
    }

    private void grid_NewPrepayment(object sender, EventArgs args)
    {
      NewPrepayment();
    }

    private void grid_Properties(object sender, EventArgs args)
    {
      ShowProperties();
    }

    private void mi_CloneInvoice_Click(object sender, EventArgs args)
    {
      CloneInvoice();
    }

    private void mi_SingleAccrual_Click(object sender, EventArgs args)
    {
      // Only the single selected invoice is passed to the single accrual dialog; the form is
      // disposed when the dialog returns.
      if (Grid.SelectedRow != null && Grid.SelectedRow.Tag != null)
      {
        TzInvoiceDataRow invoiceRow = Grid.SelectedRow.Tag as TzInvoiceDataRow;
        using (TzTransactionForm trForm = new TzTransactionForm(true))
        {
          trForm.SingleAccrualDialog(TzClient.MainForm, invoiceRow.Guid);
        }
      }
    }

    private void mi_PeriodicalAccrual_Click(object sender, EventArgs args)
    {
      // Rows without a Tag are skipped, and no dialog opens when none of the selected rows have
      // one.
      List<Guid> rnrRIDs = new List<Guid>();
      foreach (var row in Grid.SelectedRows)
      {
        if (row.Tag != null)
        {
          rnrRIDs.Add((row.Tag as TzInvoiceDataRow).Guid);
        }
      }
      if (rnrRIDs.Count > 0)
      {
        using (TzTransactionForm trForm = new TzTransactionForm(true))
        {
          trForm.PeriodicalAccrualDialog(TzClient.MainForm, rnrRIDs, Guid.Empty);
        }
      }
    }

    private void grid_CreateCreditNote(object sender, EventArgs args)
    {
      TzRow row = Grid.SelectedRow;
      // Nothing happens unless a tagged row is selected and both netClient and its transaction
      // form exist; the credit note is then started through the async call for the invoice GUID.
      if (row != null && row.Tag != null && netClient != null)
      {
        TzInvoiceDataRow invoiceRow = row.Tag as TzInvoiceDataRow;
        TzTransactionForm transactionForm = netClient.FormTransaction;
        if (transactionForm != null)
          transactionForm.CreateCreditNoteAsync(invoiceRow.Guid);
      }
    }

    private void PayInvoices()
    {
      using (TzQuery query = new TzQuery(this, TzCommand.PayInvoices))
      {
        TzTransactionForm trForm = netClient.FormTransaction;
        // Receivables invoices are paid with a receipt refund editor and all others with a payment
        // refund editor; the form's editor type is set before the query so the returned data fills
        // the right editor.
        TzTransactionEditorType editorType = (TransactionEditorType == TzTransactionEditorType.VCInvoice) ?
          TzTransactionEditorType.VCReceiptRefund : TzTransactionEditorType.VCPaymentRefund;
        trForm.TransactionEditorType = editorType;
        // The Transaction table holds one row whose withAdditionalData flag comes from the cache
        // of the chosen editor type.
        DataTable dtTr = query.DS.Tables.Add("Transaction");
        dtTr.Columns.Add("withAdditionalData", typeof(bool));
        DataRow trRow = dtTr.NewRow();
        trRow["withAdditionalData"] = netClient.GetCache(editorType).isNeedData;
        dtTr.Rows.Add(trRow);

        // One Invoice row is added per selected grid row, in selection order, each holding the
        // invoice GUID.
        DataTable dtInvoice = query.DS.Tables.Add("Invoice");
        dtInvoice.Columns.Add("invoiceID", typeof(Guid));
        TzRow[] rows = Grid.SelectedRows;
        foreach (TzRow row in rows)
	      {
          TzInvoiceDataRow invoiceRow = (TzInvoiceDataRow)row.Tag;
          dtInvoice.Rows.Add(invoiceRow.Guid);
        }
        // Selektiert die nächste Zeile nach dem Bezahlvorgang
        if (rows.Length != 0)
        {
          TzRow row = rows[rows.Length - 1];
          int index = Grid.Rows.IndexOf(row);
          // The search moves down from the last selected row, or up when that row is the last in
          // the grid; with 10 rows and the last selected at index 5 it checks 6, 7 and onward, and
          // at index 9 it checks 8, 7 and back toward 0.
          int i = (index == Grid.Rows.Count - 1) ? -1 : 1;
          while ((index + i >= 0) && (index + i <= Grid.Rows.Count - 1))
          {
            index += i;
            row = Grid.Rows[index];
            bool bExists = false;
            foreach (TzRow rw in rows)
              if (rw == row) { bExists = true; break; }
            // The first row not in the selection becomes lastTransactionID; if every row is
            // selected, lastTransactionID keeps its value.
            if (!bExists)
            {
              TzInvoiceDataRow invoiceRow = (TzInvoiceDataRow)row.Tag;
              lastTransactionID = invoiceRow.Guid;
              break;
            }
          }
        }

        using (TzQuery res = TzClient.Manager.ProcessQuery(query))
        {
          if (res.Result == TzCommandError.Success)
          {
            // The transaction form is filled only on success, with saving enabled; a failed query
            // leaves the form without this data.
            trForm.FillData(res.DS, true, FillAction.SaveEnabled);
          }
        }
      }
    }

    private void grid_PayInvoices(object sender, EventArgs args)
    {
      PayInvoices();
    }

    private void Grid_BeforeMouseRightButtonDown(object sender, MouseEventArgs e)
    {
      OnGridBeforeMouseRightButtonDown();
    }

    private void gridDetail_OnPaymentDelete(object sender, EventArgs e)
    {
      // Deleting a payment in the detail grid changes the invoice balances, so the list reloads.
      GetDataView(false);
    }

    private void mi_CustomExport_Click(object sender, EventArgs args)
    {
      CustomExport();
    }

    private void CustomExport()
    {
      using (TzQuery query = new TzQuery(TzCommand.SelectForCustomExport))
      {
        // The export query gets the current data view settings through PrepareDataSet, and a
        // failed query returns without showing the file dialog.
        DataView.PrepareDataSet(query.DS);
        using (TzQuery res = TzClient.Manager.ProcessQuery(query))
        {
          if (res.Result != TzCommandError.Success)
          {
            return;
          }
          try
          {
            using (SaveFileDialog sfDialog = new SaveFileDialog())
            {
              sfDialog.Title = TzLocalization.CreateText(150276, "Choose File");
              sfDialog.DefaultExt = "xml";
              sfDialog.Filter = TzLocalization.CreateText(150285, "xml files (*.xml)") + "|*.xml|" +
                                TzLocalization.CreateText(150286, "All files (*.*)") + "|*.*";

              if (sfDialog.ShowDialog() == DialogResult.OK)
              {
                int i = 0;
                // The index only advances when a table is kept, because RemoveAt shifts the later
                // tables down; for Invoice, X, Party it keeps Invoice, removes X, then finds Party
                // at index 1 and keeps it.
                while (i < res.DS.Tables.Count)
                {
                  if ((res.DS.Tables[i].TableName != "Invoice") &&
                    (res.DS.Tables[i].TableName != "Party"))
                  {
                    res.DS.Tables.RemoveAt(i);
                  }
                  else
                  {
                    i++;
                  }
                }
                using (TzFormExport form = new TzFormExport())
                {
                  form.Name = "FormExport";
                  // Only the Invoice and Party tables remain in the data set written to the chosen
                  // file.
                  form.CustomExport(sfDialog.FileName, res.DS, false);
                }
              }
            }
          }
          catch (Exception e)
          {
            // Any exception from the dialog, the table pruning or the export is shown in a message
            // box and not rethrown.
            MessageBox.Show(e.Message, TzLocalization.CreateText(46585, "Export error"),
              MessageBoxButtons.OK);
          }
        }
      }
    }

    private void mi_OpenPaymentRun_Click(object sender, EventArgs e)
    {
      if (Grid.SelectedRow == null || Grid.SelectedRow.Tag == null)
      {
        return;
      }
      Guid rnrRID = (Grid.SelectedRow.Tag as TzDataRow).Guid;
      using (TzQuery query = new TzQuery(TzCommand.GetPaymentRun))
      {
        // The request carries a single Invoice row holding the selected invoice's GUID.
        DataTable dt = query.DS.Tables.Add("Invoice");
        dt.Columns.Add("invoiceID", typeof(Guid));
        dt.Rows.Add(rnrRID);
        using (TzQuery res = netClient.ProcessQuery(query))
        {
          if (res.Result != TzCommandError.Success)
          {
            return;
          }
          // The first Transaction row's editor setting ID is cast to the editor type, and that
          // transaction opens in View mode.
          TzDataRow trRow = new TzDataRow(res.DS.Tables["Transaction"].Rows[0]);
          TzTransactionEditorType editorType = (TzTransactionEditorType)trRow[TzTransactionFrnFilter.EditorEinstellung_ID].IntValue;
          netClient.FormTransaction.GetTransaction(editorType, TzTransactionType.View, trRow.Guid, null, FillAction.None);
        }
      }
    }

    protected void btn_Open_Click(object sender, EventArgs e)
    {
      if (Grid.SelectedRow == null || Grid.SelectedRow.Tag == null)
      {
        return;
      }
      // The DMS settings follow the editor type: receivables settings for VCInvoice and payables
      // settings otherwise.
      IDMSClientSideDMSSettings dmsSettings = (TransactionEditorType == TzTransactionEditorType.VCInvoice) ?
        TzClient.ClientConfig.DMSManager.ReceivablesSettings as IDMSClientSideDMSSettings :
        TzClient.ClientConfig.DMSManager.PayablesSettings as IDMSClientSideDMSSettings;
      if (dmsSettings != null)
      {
        // When settings of that interface type exist, they handle the selected data row; otherwise
        // the image viewer opens the document for the invoice RID.
        dmsSettings.Handle(Grid.SelectedRow.Tag as TzDataRow);
      }
      else
      {
        Guid rnrRID = (Grid.SelectedRow.Tag as TzDataRow)[TzInvoiceFilter.RNrnLNr_RID].GuidValue;
        TzFormImageViewer.ShowDocument(Form.ActiveForm, netClient, rnrRID, true);
      }
    }

    private void Grid_SelectedIndexChanged(TzRow row)
    {
      // The linked document item needs a tagged selection with a DMS document, and the last
      // payment item needs a positive SelektionNr, the same test that shows the payment run number
      // cell.
      mi_OpenLinkedDocument.Enabled = ((Grid.SelectedRow != null) && (Grid.SelectedRow.Tag != null)) &&
        (Grid.SelectedRow.Tag as TzInvoiceDataRow)[TzInvoiceFilter.HatDMSDokument].BooleanValue;
      mi_OpenLastPayment.Enabled = ((Grid.SelectedRow != null) && (Grid.SelectedRow.Tag != null)) &&
        (Grid.SelectedRow.Tag as TzInvoiceDataRow)[TzInvoiceFrnFilter.SelektionNr].IntValue > 0;
    }

    /// <summary>
    /// Does nothing here; derived classes override it to print, and OnSelectedRowChanged attaches
    /// it only to a print item without sub-items.
    /// </summary>
    protected virtual void mi_PrintInvoice_Click(object sender, EventArgs args)
    { }

    private void mi_CreateStandingOrder_Click(object sender, EventArgs e)
    {
      // The pattern match leaves the method when Grid, the selection or the Tag is null, or when
      // the Tag is not an invoice row.
      if (Grid?.SelectedRow?.Tag is TzInvoiceDataRow invoiceRow)
      {
        TzFormStandingOrder.CreateStandingOrderFromInvoice(invoiceRow.Guid);
      }
    }
  }
}
