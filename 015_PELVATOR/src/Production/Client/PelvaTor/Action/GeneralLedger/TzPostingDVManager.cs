namespace PelvaTor
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;
  using PelriDor;
  using IxtaVik;

  /// <summary>
  /// Datenansicht der Buchungen (TzDataViewEnum.Posting) für das Hauptbuch (TzGeneralLedgerNavPane) und die Bilanz
  /// (TzBalanceSheetNavPane): der Server liefert die Buchungen nach den Kriterien der Ansicht (CMD_TRANSACTIONS_GET,
  /// Tabelle Posting). Die Liste öffnet den Beleg der gewählten Buchung im Buchungsfenster und legt neue Belege der
  /// Arten an, die die Seite mit SetItems vorgibt.
  /// </summary>
  public class TzPostingDVManager : TzTransactionDVManager
  {
    #region Fields

    /// <summary>Menüeintrag "Neue Buchung" der Liste mit einem Eintrag je Belegart (SetItems).</summary>
    private TzMenuItem mi_NewTransaction;

    #endregion

    #region Constructor

    public TzPostingDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState = TzDVStateEnum.None, bool hasPreviewPane = false, bool autoGetDataView = true)
      : base(ui, TzDataViewEnum.Posting, mode, initState, hasPreviewPane, autoGetDataView)
    {
    }

    #endregion

    #region Properties

    protected override string TableDataName
    {
      get { return "Posting"; }
    }

    #endregion

    #region Life cycle

    protected override void InitControl(bool autoGetDataView)
    {
      base.InitControl(autoGetDataView);
      if (netClient != null)
      {
        netClient.OnSaveTransaction += OnSaveTransaction;
        netClient.OnDeleteTransaction += OnDeleteTransaction;
      }
    }

    protected override void DoneControl()
    {
      if (netClient != null)
      {
        netClient.OnSaveTransaction -= OnSaveTransaction;
        netClient.OnDeleteTransaction -= OnDeleteTransaction;
      }
      base.DoneControl();
    }

    #endregion

    #region Schema

    /// <summary>Die Spalten der Liste zu den Feldern der Ansicht (Namen wie die Spalten der Tabelle Posting des Servers).</summary>
    protected override void InitSchema()
    {
      base.InitSchema();

      Schema.Add(TzPostingDataView.docNum, new TzColumn("docNum", "Doc.#") { AllowEdit = false, Width = 50, CaptionID = 35001, EditControl = NumberEdit(TzInputType.Long), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.docDate, new TzColumn("docDate", "D.-Date") { AllowEdit = false, Width = 70, CaptionID = 35000, EditControl = new TzGridDatePicker() });
      Schema.Add(TzPostingDataView.accountCode, new TzColumn("accountCode", "Acc") { AllowEdit = false, Width = 60, CaptionID = 103210, TextAlign = HorizontalAlignment.Center });
      Schema.Add(TzPostingDataView.contraAccount, new TzColumn("contraAccount", "C/Acc") { AllowEdit = false, Width = 60, CaptionID = 35003, TextAlign = HorizontalAlignment.Center });
      Schema.Add(TzPostingDataView.text, new TzColumn("text", "Text") { AllowEdit = false, Width = 245, CaptionID = 35002 });
      Schema.Add(TzPostingDataView.debitDisplayAmount, new TzColumn("debitDisplayAmount", "Debit") { AllowEdit = false, Width = 85, CaptionID = 35004, EditControl = NumberEdit(TzInputType.Decimal), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.creditDisplayAmount, new TzColumn("creditDisplayAmount", "Credit") { AllowEdit = false, Width = 85, CaptionID = 35005, EditControl = NumberEdit(TzInputType.Decimal), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.vatAmount, new TzColumn("vatAmount", "VAT Amount") { AllowEdit = false, Width = 80, CaptionID = 35006, EditControl = NumberEdit(TzInputType.Decimal), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.vatCode, new TzColumn("vatCode", "VAT Code") { AllowEdit = false, Width = 60, CaptionID = 35007 });
      Schema.Add(TzPostingDataView.currencyCode, new TzColumn("currencyCode", "Curr.") { AllowEdit = false, Width = 40, CaptionID = 35009, TextAlign = HorizontalAlignment.Center });
      Schema.Add(TzPostingDataView.grossFcAmount, new TzColumn("grossFcAmount", "F.-Amount") { AllowEdit = false, Width = 80, CaptionID = 35010, EditControl = NumberEdit(TzInputType.Decimal), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.exchangeRate, new TzColumn("exchangeRate", "Ex.-Rate") { AllowEdit = false, Width = 60, CaptionID = 35011, EditControl = NumberEdit(TzInputType.ExchangeRate), TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.costCenterCode, new TzColumn("costCenterCode", "CC#") { AllowEdit = false, Width = 50, CaptionID = 34618 });
      Schema.Add(TzPostingDataView.partyNum, new TzColumn("partyNum", "Party#") { AllowEdit = false, Width = 50, CaptionID = 35014, TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.invoiceNum, new TzColumn("invoiceNum", "Invoice#") { AllowEdit = false, Width = 50, CaptionID = 35016, TextAlign = HorizontalAlignment.Right });
      Schema.Add(TzPostingDataView.freeCode, new TzColumn("freeCode", "Free Code") { AllowEdit = false, Width = 60, CaptionID = 34619 });
      Schema.Add(TzPostingDataView.userName, new TzColumn("userName", "User") { AllowEdit = false, Width = 60, CaptionID = 34620 });
      Schema.Add(TzPostingDataView.modifyDate, new TzColumn("modifyDate", "Modify Date") { AllowEdit = false, Width = 70, CaptionID = 34621, EditControl = new TzGridDatePicker() });
    }

    private static TzGridNumberEdit NumberEdit(TzInputType inputType)
    {
      TzGridNumberEdit edit = new TzGridNumberEdit();
      edit.InputType = inputType;
      return edit;
    }

    #endregion

    #region Grid

    protected override void InitGrid()
    {
      base.InitGrid();
      Grid.CanAddNewRow = false;

      TzMenuItem miProperties = new TzMenuItem("Open Transaction", new EventHandler(grid_Properties));
      miProperties.TextID = 35018;
      Grid.AddMenuItem(miProperties, TzContextMenuItemEnabled.Row, null);
    }

    /// <summary>
    /// Die Belegarten, die die Liste neu anlegen kann: je Eintrag der Belegarten (TzTransactionTypeItems) mit einer der
    /// Masken editorTypes ein Eintrag unter "Neue Buchung" im Kontextmenü der Liste.
    /// </summary>
    public void SetItems(TzTransactionEditorType[] editorTypes)
    {
      if (Grid == null)
        return;
      if (mi_NewTransaction == null)
      {
        mi_NewTransaction = new TzMenuItem("New Transaction");
        mi_NewTransaction.TextID = 34101;
        Grid.AddMenuItem(mi_NewTransaction, TzContextMenuItemEnabled.Always, null);
      }
      mi_NewTransaction.DropDownItems.Clear();
      List<TzTransactionEditorType> types = new List<TzTransactionEditorType>(editorTypes);
      using (TzTransactionTypeItems items = new TzTransactionTypeItems())
      {
        foreach (TzTransactionTypeItem item in items)
        {
          if (!types.Contains(item.TransactionEditorType))
            continue;
          TzMenuItem mi = new TzMenuItem();
          mi.Text = item.Text;
          mi.TextID = item.LocalizationID;
          mi.Tag = item;
          mi.Click += mi_NewTransaction_Click;
          mi_NewTransaction.DropDownItems.Add(mi);
        }
      }
    }

    #endregion

    #region Queries

    public override TzQuery GetQuery()
    {
      return new TzQuery(this, TzCommand.GetTransactions);
    }

    protected override ArrayList GetGridRows(DataTable dt, ref TzRow foundRow)
    {
      ArrayList newRows = new ArrayList();
      if (dt == null)
        return newRows;

      foreach (DataRow existingRow in dt.Rows)
      {
        TzPostingDataRow posting = new TzPostingDataRow(existingRow);
        TzRow newRow = Grid.NewRow();
        newRow.Tag = posting;

        foreach (DataColumn column in dt.Columns)
        {
          if (Grid.Columns.Contains(column.ColumnName) && existingRow[column] != DBNull.Value)
          {
            newRow[column.ColumnName].Value = existingRow[column];
            if (existingRow[column] is decimal)
              newRow[column.ColumnName].ForeColor = (decimal)existingRow[column] < 0 ? Color.Red : Color.Blue;
          }
        }

        if (lastTransactionID != Guid.Empty && posting[TzPostingFilter.transactionFID].GuidValue == lastTransactionID && foundRow == null)
          foundRow = newRow;

        newRows.Add(newRow);
      }
      return newRows;
    }

    /// <summary>Die Zeilen der zuvor geänderten Belege (alle Buchungen eines Belegs).</summary>
    protected override ArrayList GetRowsToRemove()
    {
      ArrayList rowsToRemove = new ArrayList();
      ArrayList previousEntriesList = DataView.GetPreviousEntriesList();
      foreach (TzRow row in Grid.Rows)
      {
        TzDataRow posting = row.Tag as TzDataRow;
        if (posting != null && previousEntriesList.IndexOf(posting[TzPostingFilter.transactionFID].GuidValue) != -1)
          rowsToRemove.Add(row);
      }
      return rowsToRemove;
    }

    #endregion

    #region Other public methods

    /// <summary>Öffnet den Beleg der gewählten Buchung in der Maske seiner Art.</summary>
    public override void ShowProperties()
    {
      TzRow row = Grid.SelectedRow;
      TzDataRow posting = row == null ? null : row.Tag as TzDataRow;
      if (posting == null || netClient == null)
        return;

      Guid transactionID = posting[TzPostingFilter.transactionFID].GuidValue;
      if (transactionID == Guid.Empty)
        return;

      TzTransactionType transactionType = (TzTransactionType)posting[TzPostingFrnFilter.transactionTypeFID].IntValue;
      TzTransactionEditorType editorType = EditorType(transactionType, posting[TzPostingFrnFilter.personRoleFID].IntValue);
      if (editorType == TzTransactionEditorType.None)
        return;

      TzTransactionForm form = netClient.FormTransaction;
      form.SetOwner(m_UI);
      form.PostingID = posting[TzPostingFilter.postingID].GuidValue;
      form.GetTransaction(editorType, transactionType, transactionID);
    }

    /// <summary>
    /// Maske eines Belegs: einfache und Sammelbuchung; Rechnung und Zahlung nach der Personenrolle (Debitor: Verkauf,
    /// sonst Einkauf); Zahlung ohne Personenrolle: Kassabuch.
    /// </summary>
    private static TzTransactionEditorType EditorType(TzTransactionType transactionType, int personRoleFID)
    {
      bool isDebtor = personRoleFID == (int)TzPersonRole.DebtorPerson;
      switch (transactionType)
      {
        case TzTransactionType.Simple:
          return TzTransactionEditorType.SimpleTransaction;
        case TzTransactionType.Compound:
          return TzTransactionEditorType.CompoundTransaction;
        case TzTransactionType.Invoice:
          return isDebtor ? TzTransactionEditorType.SalesInvoice : TzTransactionEditorType.PurchaseInvoice;
        case TzTransactionType.Payment:
          if (personRoleFID == -1)
            return TzTransactionEditorType.MoneyTransaction;
          return isDebtor ? TzTransactionEditorType.DebtorPayment : TzTransactionEditorType.CreditorPayment;
        default:
          return TzTransactionEditorType.None;
      }
    }

    #endregion

    #region Events

    private void OnDeleteTransaction(TzQuery query)
    {
      if (Grid != null && Grid.InvokeRequired)
        Grid.Invoke(new System.Action<bool>(GetDataView), false);
      else if (Grid != null)
        GetDataView(false);
    }

    private void grid_Properties(object sender, EventArgs args)
    {
      ShowProperties();
    }

    private void mi_NewTransaction_Click(object sender, EventArgs args)
    {
      TzTransactionTypeItem item = (sender as TzMenuItem).Tag as TzTransactionTypeItem;
      if (item != null && netClient != null)
      {
        netClient.FormTransaction.SetOwner(m_UI);
        netClient.FormTransaction.NewTransaction(item);
      }
    }

    #endregion
  }
}
