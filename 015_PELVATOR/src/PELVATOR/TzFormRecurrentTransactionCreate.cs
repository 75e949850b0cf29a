/*
 * Previews recurrent transactions for one execution date in an editable grid and, on OK, sends the
 * generated transactions, back-postings, links and postings to the server in one query. Fill loads
 * the number ranges, recurrent transactions, their postings and the default texts from a DataSet.
 * It then adds one grid row per posting, followed by a linked back-posting copy of each, and calls
 * RecalculatePostings to fill amounts, texts, document groups and document numbers. Each grid row
 * carries its posting in Tag, and each posting carries its back-posting flag in Tag and its
 * partner in LinkTag. Control events re-run RecalculatePostings, and btn_OK_Click calls Save,
 * which reads the values that RecalculatePostings wrote.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
  /// <summary>
  /// Summary description for TzFormRecurrentTransactionCreate.
  /// </summary>
  public class TzFormRecurrentTransactionCreate : TzForm
	{
    private TzButton btn_OK;
    private TzButton btn_Cancel;
		private System.Windows.Forms.Panel pnl_Top;
    private TzGrid grid;
    private TzLabel lbl_DocGroup;
    public  TzTextBox tb_DocGroup;
    private TzNumRangeButtonEdit be_NumberRange;
    private TzButton btn_Deselect;
    private TzButton btn_Select;
    private System.Windows.Forms.Panel pnl_Bottom;
    public TzCheckBox chb_UseText;
    private TzGroupBox gb_RecurrentPostings;
    public TzRadioButton rb_swapSign;
    public TzRadioButton rb_swapDebitCredit;
    private TzGroupBox gb_Backpostings;
    public TzTextBox tb_DocGroupBackpostings;
    private TzLabel lbl_Backpostings_DocGroup;
    public TzCheckBox chb_UseText_Backpostings;
    private TzLabel lbl_DocNum;
    /// <summary>
    /// Set to true only at the end of Fill. Until then RecalculatePostings returns at once, so
    /// change events raised during InitializeComponent or while settings are loaded do nothing on
    /// an empty grid.
    /// </summary>
    private bool isLoaded = false;
    private TzButton btn_DefaultTexts;
    /// <summary>
    /// Serves as the document date of original rows and, plus one day, of back-posting rows. It is
    /// also the reference date passed to GetAmount and GetPostings.
    /// </summary>
    public DateTime ExecutionDate { get; set; } // Used with recurrent transaction execution.
    /// <summary>
    /// Chooses the period type for amount calculation: Day when true, Month otherwise, both in
    /// RecalculatePostings and in Save.
    /// </summary>
    public Boolean DailyRounding { get; set; }

    /// <summary>
    /// Number-range rows whose fiscal year differs from the client's current one, keyed by trimmed
    /// code. When the selected range's code appears here, back-posting groups are numbered from
    /// this row's NextNumber instead of the typed number.
    /// </summary>
    private Dictionary<String, TzDataRow> dictNextNums = new Dictionary <String,TzDataRow>();
    /// <summary>
    /// Every recurrent transaction mapped to its postings in DataSet order. The key order sets the
    /// grid's row order in Fill, and Save rebuilds the postings table from these lists.
    /// </summary>
    private Dictionary<TzRecurrentTransactionDataRow, List<TzRecurrentPostingDataRow>> ht_Transaction_Postings = new Dictionary<TzRecurrentTransactionDataRow, List<TzRecurrentPostingDataRow>>();
    /// <summary>
    /// Lookup from a transaction GUID to its row. The indexer throws KeyNotFoundException for an
    /// unknown ID, so every posting must reference a transaction loaded in Fill.
    /// </summary>
    private Dictionary<Guid, TzRecurrentTransactionDataRow> ht_TransactionID_Transaction = new Dictionary<Guid, TzRecurrentTransactionDataRow>();
    /// <summary>
    /// Template text for original postings, taken from the DefaultText row with textIndex 1 or from
    /// the default-texts dialog. Empty until one of these sets it.
    /// </summary>
    private String AutomaticPostingText { get; set; }
    /// <summary>
    /// Template text for back-postings, taken from the DefaultText row with textIndex 2 or from the
    /// default-texts dialog.
    /// </summary>
    private String BackPostingText { get; set; }
    public TzFormRecurrentTransactionCreate()
    {
    }

    /// <summary>
    /// Builds the grid columns inside BeginUpdate/EndUpdate, then loads the saved grid
    /// configuration and the dialog settings. Column keys such as "checked", "docNum" and
    /// "debitGrossAmount" are the names that every other method uses to read and write cells.
    /// </summary>
    protected override void InitForm()
    {
      base.InitForm();

      InitializeComponent();
      this.AutomaticPostingText = String.Empty;
      this.BackPostingText = String.Empty;

      be_NumberRange.AutoComplete = false;


      grid.BeginUpdate();

      TzColumn tzColumn;

      // The "checked" column is the selection flag. Save, SelectAll and grid_AfterRowEdited read
      // it, and it and "text" are the only columns created with AllowEdit true.
      TzGridCheckBox tzGridCheckBox;
      tzGridCheckBox = new TzGridCheckBox();
      tzColumn = new TzColumn("checked", "");
      tzColumn.Width = 30;
      tzColumn.AllowEdit = true;
      tzColumn.EditControl = tzGridCheckBox;
      grid.Columns.Add(tzColumn);

      TzGridNumberEdit docTzGridNumberEdit;
      docTzGridNumberEdit = new TzGridNumberEdit();
      docTzGridNumberEdit.InputType = TzInputType.Integer;

      tzColumn = new TzColumn("docNum", "Doc.#");
      tzColumn.EditControl = docTzGridNumberEdit;
      tzColumn.Width = 50;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.AllowSort = true;
      tzColumn.CaptionID = 34601;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("docDate", "D.-Date");
      tzColumn.Width = 70;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      tzColumn.EditControl = new TzGridDatePicker();
      tzColumn.CaptionID = 34602;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("docType", "Doc.-Grp");
      tzColumn.Width = 20;
      tzColumn.AllowEdit = false;
      tzColumn.AllowEdit = false;
      tzColumn.CaptionID = 34600;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("accountCode", "Acc");
      tzColumn.Width = 50;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      tzColumn.CaptionID = 34603;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("contraAccount", "C/Acc");
      tzColumn.Width = 50;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      tzColumn.CaptionID = 34604;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("text", "Text");
      tzColumn.Width = 140;
      tzColumn.AllowEdit = true;
      tzColumn.CaptionID = 34605;
      grid.Columns.Add(tzColumn);

      TzGridNumberEdit dtZGridNumberEdit;
      dtZGridNumberEdit = new TzGridNumberEdit();
      dtZGridNumberEdit.IsShowZero = true;
      dtZGridNumberEdit.InputType = TzInputType.Money;

      tzColumn = new TzColumn("debitGrossAmount", "Debit");
      tzColumn.Width = 60; tzColumn.AllowEdit = false;
      tzColumn.EditControl = dtZGridNumberEdit;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.CaptionID = 34606;
      grid.Columns.Add(tzColumn);

      TzGridNumberEdit crTzGridNumberEdit;
      crTzGridNumberEdit = new TzGridNumberEdit();
      crTzGridNumberEdit.IsShowZero = true;
      crTzGridNumberEdit.InputType = TzInputType.Money;

      tzColumn = new TzColumn("creditGrossAmount", "Credit");
      tzColumn.Width = 60; tzColumn.AllowEdit = false;
      tzColumn.EditControl = crTzGridNumberEdit;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.CaptionID = 34607;
      grid.Columns.Add(tzColumn);

      TzGridNumberEdit fcAmountTzGridNumberEdit;
      fcAmountTzGridNumberEdit = new TzGridNumberEdit();
      fcAmountTzGridNumberEdit.IsShowZero = true;
      fcAmountTzGridNumberEdit.InputType = TzInputType.Money;

      tzColumn = new TzColumn("fcAmount", "FC Amount");
      tzColumn.Width = 60;
      tzColumn.AllowEdit = false;
      tzColumn.EditControl = fcAmountTzGridNumberEdit;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.CaptionID = 258003;
      // The column is hidden here. CreateNewGridRow shows the fcAmount and exchangeRate cells only
      // on rows in a foreign currency.
      tzColumn.Visible = false;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("currencyCode", "Curr.");
      tzColumn.Width = 50;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      tzColumn.CaptionID = 34611;
      grid.Columns.Add(tzColumn);

      TzGridNumberEdit exchangeRateTzGridNumberEdit;
      exchangeRateTzGridNumberEdit = new TzGridNumberEdit();
      exchangeRateTzGridNumberEdit.IsShowZero = true;
      exchangeRateTzGridNumberEdit.InputType = TzInputType.Rate;

      tzColumn = new TzColumn("exchangeRate", "Ex.-Rate");
      tzColumn.Width = 60; tzColumn.AllowEdit = false;
      tzColumn.EditControl = exchangeRateTzGridNumberEdit;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.CaptionID = 34613;
      tzColumn.Visible = false;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("costCenterCode", "CC#");
      tzColumn.Width = 60;
      tzColumn.AllowEdit = false;
      tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      tzColumn.CaptionID = 34618;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("invoiceNum", "Invoice#");
      tzColumn.Width = 80;
      tzColumn.AllowEdit = false;
      tzColumn.CaptionID = 35706;
      tzColumn.Visible = true;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("freeInvoiceNum", "Free #");
      tzColumn.Width = 80;
      tzColumn.AllowEdit = false;
      tzColumn.CaptionID = 46515;
      tzColumn.Visible = true;
      grid.Columns.Add(tzColumn);

      tzColumn = new TzColumn("transactionPersonRoleFID", "Source");
      tzColumn.Width = 100;
      tzColumn.AllowEdit = false;
      tzColumn.CaptionID = 35707;
      tzColumn.Visible = true;
      grid.Columns.Add(tzColumn);
      
     

      // This overrides the designer's ReadOnly = true so that the checkbox and text cells can be
      // edited.
      grid.ReadOnly = false;

      // Runs after every column exists and before EndUpdate.
      grid.LoadConfig(false);

      grid.EndUpdate();

      // Ties the grid's select-all behaviour to the selection column.
      grid.SelectAllColumn = grid.Columns["checked"];

      // Runs while isLoaded is still false, so change events raised by loading settings do not
      // trigger a recalculation.
      TzClient.ClientConfig.RecurrentTransactionSettings.Load(this);
    }

    /// <summary>
    /// Removes and disposes the grid before the base cleanup. Setting the field to null makes a
    /// second call skip this block.
    /// </summary>
    protected override void DoneForm()
    {
      if (grid != null)
      {
        this.Controls.Remove(grid);

        grid.Dispose();
        grid = null;
      }

      base.DoneForm();
    }

    protected override void Localization()
    {
      base.Localization();

      this.TextID                       = 35850;
      this.lbl_DocNum.TextID            = 117208;
      this.chb_UseText.TextID           = 117214;
      this.chb_UseText_Backpostings.TextID = 117214;
      this.lbl_DocGroup.TextID          = 117207;
      this.lbl_Backpostings_DocGroup.TextID   = 117207;
      this.btn_Select.TextID            = 117209;
      this.btn_Deselect.TextID          = 117210;
      this.gb_Backpostings.TextID       = 118406;
      this.gb_RecurrentPostings.TextID  = 35856;
      this.rb_swapDebitCredit.TextID    = 117202;
      this.rb_swapSign.TextID           = 117203;
      this.btn_DefaultTexts.TextID      = 117215;
      this.btn_OK.TextID                = 51530;
      this.btn_Cancel.TextID            = 51529;
    }

    /// <summary>
    /// Loads the "NumRange", "RecurrentTransaction", "RecurrentPosting" and "DefaultText" tables,
    /// builds the grid, then runs the first recalculation with autoCheck. Call it once per form:
    /// the two transaction dictionaries are not cleared, and Add throws on a transaction that is
    /// already present.
    /// </summary>
    public void Fill(System.Data.DataSet ds, DateTime executionDate, Boolean dailyRounding = false)
    {
      this.ExecutionDate = executionDate;
      this.DailyRounding = dailyRounding;

      System.Data.DataTable dtNumRanges = ds.Tables["NumRange"];

      this.dictNextNums.Clear();
      TzDataTable dtEditNumbers = new TzDataTable(TzTable.NumRange);
      
      for (int i = 0; i < dtNumRanges.Rows.Count; i++)
      {        
        System.Data.DataRow drEditNumber = dtNumRanges.Rows[i];

        TzDataRow row = new TzDataRow(drEditNumber);

        // Ranges of the client's current fiscal year go to the selector. All others go to
        // dictNextNums, where Add throws if two of them share a trimmed code.
        if ((int)drEditNumber["fiscalYearFID"] != TzClient.Instance.Client.FiscalYear.ID)
        {
          this.dictNextNums.Add(row[TzNumRangeFilter.CodeTrimmed].StringTrimValue, row);
        }
        else
        {
          dtEditNumbers.Rows.Add(row);
        }
      }

      // Only current-year ranges are offered to the user.
      this.be_NumberRange.ImportFromTable(dtEditNumbers);

      foreach (TzRow o in be_NumberRange.Items)
      {
        // Auf den Standard editnumber (hinterlegt im numberrange) stellen
        if ((o.Tag as TzDataRow)[TzNumRangeFrnFilter.IsStandard].BooleanValue)
        {
          be_NumberRange.SelectedItem = o;
          break;
        }
      }
      // Wenn noch kein Standard gefunden die Erste Editnumber auswählen.
      if (be_NumberRange.SelectedItem==null)
      {
        // Items[0] requires at least one current-year range. With none, this line throws and the
        // form cannot be filled.
        be_NumberRange.SelectedItem = be_NumberRange.Items[0];
      }

      // DataSet TzRecurrentTransaction
      foreach (System.Data.DataRow row in ds.Tables["RecurrentTransaction"].Rows)
      {
        TzRecurrentTransactionDataRow tzRow = new TzRecurrentTransactionDataRow();
        tzRow.Import(row, false);

        // Each transaction gets an empty list first, so the posting loop below can append to it. A
        // transaction without postings remains a key but produces no grid rows.
        this.ht_Transaction_Postings.Add(tzRow, new List<TzRecurrentPostingDataRow>());

        Guid transactionID = tzRow[TzRecurrentTransactionFilter.TransactionID].GuidValue;

        this.ht_TransactionID_Transaction.Add(transactionID, tzRow);
      }

      // DataSet TzRecurrentPosting
      foreach (System.Data.DataRow row in ds.Tables["RecurrentPosting"].Rows)
      {
        TzRecurrentPostingDataRow tzRow = new TzRecurrentPostingDataRow();
        tzRow.Import(row, false);

        // A posting whose TransactionID has no matching transaction row makes this indexer throw.
        TzRecurrentTransactionDataRow transaction = this.ht_TransactionID_Transaction[tzRow[TzRecurrentPostingFilter.TransactionID].GuidValue];

        this.ht_Transaction_Postings[transaction].Add(tzRow);
      }

      foreach (System.Data.DataRow row in ds.Tables["DefaultText"].Rows)
      {
        // Only indexes 1 and 2 are used. A later row with the same index overwrites an earlier
        // one.
        Int32 textIndex = Convert.ToInt32(row["textIndex"]);
        String text = Convert.ToString(row["text"]).Trim(); ;

        if(textIndex == 1){
          this.AutomaticPostingText = text;
        } else if (textIndex == 2) {
          this.BackPostingText = text;
        }
      }



      this.grid.BeginUpdate();

      foreach (TzColumn c in this.grid.Columns)
      {
        // Makes every cell of the search row editable. grid_AfterRowEdited ignores edits made in
        // that row.
        this.grid.RowSearch[c].Editable = true;
      }


      // Rows are added per transaction as all originals, then all back copies, for example [T1
      // orig, T1 orig, T1 back, T1 back, T2 orig, ...]. RecalculatePostings depends on this
      // contiguous order to detect where each numbered group starts.
      foreach (TzRecurrentTransactionDataRow transaction in this.ht_Transaction_Postings.Keys)
      {
        List<TzRecurrentPostingDataRow> backPostingsToAdd = new List<TzRecurrentPostingDataRow>();

        //Originalbuchungen
        foreach (TzRecurrentPostingDataRow posting in this.ht_Transaction_Postings[transaction])
        {
          // The back copy is imported from the original, and the two are linked both ways via
          // LinkTag. grid_AfterRowEdited and Save follow this link.
          TzRecurrentPostingDataRow backPosting = new TzRecurrentPostingDataRow();
          backPosting.Import(posting);

          backPosting.LinkTag = posting;
          posting.LinkTag = backPosting;

          backPostingsToAdd.Add(backPosting);

          // Rows of the DefaultPostings class get a light grey background (235,235,235); rows of
          // any other class are white.
          Color rowColor = posting[TzRecurrentPostingFilter.PostingClassFID].IntValue != (Int32)TzRecurrentPostingClass.DefaultPostings ? Color.FromArgb(255, 255, 255) : Color.FromArgb(235, 235, 235);

          var row = CreateNewGridRow(posting, rowColor, false);

          this.grid.Rows.Add(row);

        }
        //Rückläufer
        foreach (TzRecurrentPostingDataRow posting in backPostingsToAdd)
        {
          Color rowColor = posting[TzRecurrentPostingFilter.PostingClassFID].IntValue != (Int32)TzRecurrentPostingClass.DefaultPostings ? Color.FromArgb(255, 255, 255) : Color.FromArgb(235, 235, 235);

          var row = CreateNewGridRow(posting, rowColor, true);

          this.grid.Rows.Add(row);
        }


      }

      this.grid.EndUpdate();

      this.isLoaded = true;

      // The first pass uses autoCheck, so rows start checked only where the calculated amount is
      // above zero.
      RecalculatePostings(true);

    }

    /// <summary>
    /// Creates one grid row for a posting with static values such as accounts, currency and invoice
    /// numbers; RecalculatePostings fills amounts and numbers later. Document columns appear only
    /// for DefaultPostings-class rows, and the checkbox appears only on such rows that are not back
    /// copies. The back flag goes into posting.Tag as a boxed Boolean that RecalculatePostings and
    /// Save cast back.
    /// </summary>
    private TzRow CreateNewGridRow(TzRecurrentPostingDataRow posting, Color backColor, Boolean isBackPosting){
      bool docColumnsVisible = posting[TzRecurrentPostingFilter.PostingClassFID].IntValue == (Int32)TzRecurrentPostingClass.DefaultPostings;
      
      TzRow row = grid.NewRow();
      
      row.BackColor = backColor;

      row["checked"].Value = true;
      row["docDate"].Value = this.ExecutionDate;
      row["accountCode"].Value = posting[TzRecurrentPostingFrnFilter.AccountCodeTrimmed].StringTrimValue;

      row["exchangeRate"].Value = posting[TzRecurrentPostingFilter.ExchangeRate].DecimalValue;

      // A row counts as foreign currency when CurrencyFID is neither -1 nor the client's local
      // currency. For example, -1 or the local currency ID keeps fcAmount and exchangeRate hidden.
      Boolean isFCCurrency = posting[TzRecurrentPostingFrnFilter.CurrencyFID].IntValue != -1 && posting[TzRecurrentPostingFrnFilter.CurrencyFID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.LocalCurrencyFID].IntValue;

      row["fcAmount"].Visible = isFCCurrency;
      row["exchangeRate"].Visible = isFCCurrency;
      
      row["contraAccount"].Value = posting[TzRecurrentPostingFrnFilter.ContraFinancialAccountCodeTrimmed].StringTrimValue;
      row["text"].Value = posting[TzRecurrentPostingFilter.TextTrimmed].StringTrimValue;
      row["currencyCode"].Value = posting[TzRecurrentPostingFrnFilter.CurrencyCodeTrimmed].StringTrimValue;
      row["costCenterCode"].Value = posting[TzRecurrentPostingFrnFilter.CostCenterCode].StringTrimValue;
      // InvoiceNum -1 marks a posting without an invoice, and both invoice cells stay empty.
      if (posting[TzRecurrentPostingFrnFilter.InvoiceNum].IntValue != -1)
      {
        row["invoiceNum"].Value = posting[TzRecurrentPostingFrnFilter.InvoiceNum].StringTrimValue;
        row["freeInvoiceNum"].Value = posting[TzRecurrentPostingFrnFilter.FreeInvoiceNum].StringTrimValue;
      }

      TzPersonRole tzPersonRole = (TzPersonRole)posting[TzRecurrentPostingFrnFilter.TransactionPersonRoleFID].IntValue;
      // Payable shows the creditor text, Receivable the debitor text, and any other role the
      // general ledger text.
      row["transactionPersonRoleFID"].Value = tzPersonRole == TzPersonRole.Payable ? TzLocalization.CreateText(35709, "Creditor") : tzPersonRole == TzPersonRole.Receivable ? TzLocalization.CreateText(35708, "Debitor") : TzLocalization.CreateText(35710, "General Ledger");
      row["transactionPersonRoleFID"].Visible = posting[TzRecurrentPostingFilter.PostingClassFID].IntValue == (Int32)TzRecurrentPostingClass.DefaultPostings;

      row["docType"].Visible = docColumnsVisible;
      row["docNum"].Visible  = docColumnsVisible;
      row["docDate"].Visible = docColumnsVisible;

      // This chained assignment sets Visible and Editable to the same value.
      row["checked"].Visible = row["checked"].Editable = docColumnsVisible && !isBackPosting;
      row["docDate"].Editable = docColumnsVisible;

      posting.Tag = isBackPosting;
      row.Tag = posting;

      return row;
    }

    /// <summary>
    /// Recomputes the display of every grid row from its posting: text, document group and date,
    /// prorated amounts, accounts, colours, and a document number for the first row of each group.
    /// With autoCheck true, each row's check is reset to whether its amount is above zero. With
    /// false, the user's current checks are kept. Leaving a field or changing a checkbox calls it
    /// with false; the swap radio buttons call it with true.
    /// </summary>
    private void RecalculatePostings(Boolean autoCheck = true)
		{
			if (!this.isLoaded) 
				return;
      
      grid.BeginUpdate();
			
      try
			{
        //Documentgruppe.
        String tb_DocGroup = this.tb_DocGroup.Text.Trim();
        String tb_DocGroupBackpostings = this.tb_DocGroupBackpostings.Text.Trim();

        bool isFirstPosting = false;
				bool isStandardPosting = false;

				bool swapDebitCredit = this.rb_swapDebitCredit.Checked;

        // EditNumber auf dem sich alle Posting-Änderungen berechnen
        TzDataRow tzEditNumber = this.be_NumberRange.SelectedItem.Tag as TzDataRow;
        TzDataRow fttempEditNumberDataRow = tzEditNumber;
        String tempEditNumberCodeFilterTrim = tzEditNumber[TzNumRangeFilter.CodeTrimmed].StringTrimValue;

        Int32 createNextDocNum = -1;
        Int32 createNextFreetextDocNum = -1;

        // Int32.TryParse writes 0 when the text is not a number, replacing the -1. For example,
        // text "1005" numbers the first checked group 1005, the next 1006.
        Int32.TryParse(this.be_NumberRange.EditText.Trim(), out createNextDocNum);

        // If the selected range's code also exists for another fiscal year, back-posting groups
        // draw numbers from that range's NextNumber and record that range's ID.
        if (this.dictNextNums.Count > 0 && this.dictNextNums.ContainsKey(tempEditNumberCodeFilterTrim))
        {
          fttempEditNumberDataRow = this.dictNextNums[tempEditNumberCodeFilterTrim];
          createNextFreetextDocNum = fttempEditNumberDataRow[TzNumRangeFilter.NextNumber].IntValue;
        }

				Guid transactionIDCheck = Guid.Empty;
				Boolean selectedCheck = true;
        TzPeriodType periodType = DailyRounding ? TzPeriodType.Day : TzPeriodType.Month;      

        TzRecurrentTransaction tzRecurrentTransaction = null;

        List<TzRow> currentTransactionRows = new List<TzRow>();

        for (Int32 i = 0; i < grid.Rows.Count; i++)
				{
					TzRow currentRow = grid.Rows[i];					
          TzRecurrentPostingDataRow tzPosting = (TzRecurrentPostingDataRow)currentRow.Tag;
					Boolean isBackPosting = (Boolean)tzPosting.Tag;

          Guid transactionID = tzPosting[TzRecurrentPostingFilter.TransactionID].GuidValue;

          TzRecurrentTransactionDataRow transaction =  this.ht_TransactionID_Transaction[transactionID];

          // A new group starts when the transaction changes or when rows switch between originals
          // and back copies. For rows [T1 orig, T1 orig, T1 back, T1 back, T2 orig], groups start
          // at the first, third and fifth rows.
          if (transactionID != transactionIDCheck || selectedCheck != isBackPosting)
          {
            isFirstPosting = true;

            transactionIDCheck = transactionID;
            selectedCheck = isBackPosting;

            currentTransactionRows.Clear();

            try
						{
							// Built from the first posting of the group, using its date window and
							// execution date and the transaction's rounding type and mode. All
							// rows of the group use it for proration.
							tzRecurrentTransaction = new TzRecurrentTransaction(tzPosting[TzRecurrentPostingFrnFilter.FromDate].DateValue
                , tzPosting[TzRecurrentPostingFrnFilter.ToDate].DateValue
                , tzPosting[TzRecurrentPostingFrnFilter.ExecutionDate].DateValue
                , transaction[TzRecurrentTransactionFilter.RoundingTypeFID].IntValue
                , transaction[TzRecurrentTransactionFilter.RoundingModeFID].IntValue);
            }
						catch
						{
            }
					}

          currentTransactionRows.Add(currentRow);


          // When the matching "use default text" box is checked, the template is filled from the
          // posting through PreparePostingForJoker. Otherwise the posting's stored text is shown,
          // and grid_AfterRowEdited keeps that text in step with user edits.
          if (isBackPosting ? this.chb_UseText_Backpostings.Checked : this.chb_UseText.Checked)
          {            
            currentRow["text"].Value = TzJokerManager.GetString(isBackPosting ? BackPostingText : AutomaticPostingText, typeof(TzRecurrectTransactionJokers), PreparePostingForJoker(tzPosting));
          }
          else
          {
            currentRow["text"].Value = tzPosting[TzRecurrentPostingFilter.TextTrimmed].StringTrimValue;
          }


          currentRow["docType"].Value = isBackPosting ? tb_DocGroupBackpostings : tb_DocGroup;
          // Back-posting rows are dated one day after the execution date, matching the date Save
          // gives the back transaction.
          currentRow["docDate"].Value = isBackPosting ? ExecutionDate.AddDays(1) :ExecutionDate; 

          Decimal amount = tzPosting[TzRecurrentPostingFilter.Amount].DecimalValue;
          Decimal fcAmount = tzPosting[TzRecurrentPostingFilter.FCAmount].DecimalValue;
          Decimal exchangeRate = tzPosting[TzRecurrentPostingFilter.ExchangeRate].DecimalValue;

          Boolean isDebit = tzPosting[TzRecurrentPostingFilter.DebitCreditFlag].BooleanValue; //true = Debit; false = Credit
          
          try
          {
            // With a rate other than 1, the foreign amount is prorated and then converted to the
            // local amount. With rate 1, the local amount is prorated and copied to fcAmount.
            // GetAmount receives isDebit by ref, so every later step uses the side it returns.
            if (exchangeRate != 1)
            {
              fcAmount = tzRecurrentTransaction.GetAmount(fcAmount, ExecutionDate, periodType, ref isDebit);
              amount = TzFormat.CalcAmount(fcAmount, exchangeRate, 1, true);
              
            }
            else
            {
              amount = tzRecurrentTransaction.GetAmount(amount, ExecutionDate, periodType, ref isDebit);
              fcAmount = amount;
            }

            // For a DefaultPostings row, the account column shows the transaction's debit or
            // credit account according to the side, and isStandardPosting remembers that side. A
            // following row of another class whose side differs gets the opposite transaction
            // account as contra account.
            if (tzPosting[TzRecurrentPostingFilter.PostingClassFID].IntValue == (Int32)TzRecurrentPostingClass.DefaultPostings)
            {
              currentRow["accountCode"].Value = isDebit ? transaction[TzRecurrentTransactionFrnFilter.DebitAccountCodeTrimmed].StringTrimValue : transaction[TzRecurrentTransactionFrnFilter.CreditAccountCodeTrimmed].StringTrimValue;
              
              //Die Standardbuchung hat die Sollbuchung an erster Stelle, daher ist hier die isDebit Flag als DebitCreditFlag zu nehmen
              isStandardPosting = isDebit;
            }
            else
            {
              if(isDebit != isStandardPosting)
              {
                currentRow["contraAccount"].Value = !isDebit ? transaction[TzRecurrentTransactionFrnFilter.DebitAccountCodeTrimmed].StringTrimValue : transaction[TzRecurrentTransactionFrnFilter.CreditAccountCodeTrimmed].StringTrimValue;
              }
            }
          }
          catch
          {
          }

          Boolean postingChange = currentRow["checked"].BoolValue;

          // With autoCheck, a zero or negative amount unchecks the row and locks its checkbox. For
          // example, an amount of 0 leaves the row grey and unchecked.
          if (autoCheck)
          {
            postingChange = amount > 0;            

            currentRow["checked"].Value = postingChange;
            currentRow["checked"].Editable = postingChange;
          }

          // Unchecked rows are drawn in grey across every column.
          Color isSelectColor = postingChange ? Color.Black : Color.Gray;

          foreach (TzColumn currentColumn in grid.Columns)
          {
            currentRow[currentColumn].ForeColor = isSelectColor;
          }

          Decimal debitAmount = isDebit ? amount : 0;
          Decimal creditAmount = !isDebit ? amount : 0;

       
          // A back row shows the reversal in one of two ways. For an original debit of 100 with
          // swapDebitCredit, the credit column shows 100 and is the visible one. In swap-sign
          // mode, the debit column shows -100 in red and the credit column holds 0.
          if (isBackPosting)
          {
            if((isDebit && !swapDebitCredit) || (!isDebit && swapDebitCredit)){
              currentRow["debitGrossAmount"].Visible = true;
              currentRow["creditGrossAmount"].Visible = false;
            } else {
              currentRow["debitGrossAmount"].Visible = false;
              currentRow["creditGrossAmount"].Visible = true;
            }

            currentRow["debitGrossAmount"].Value = (swapDebitCredit ? creditAmount : -debitAmount);
            currentRow["creditGrossAmount"].Value = (swapDebitCredit ? debitAmount: -creditAmount );
          }
          else
          {
            if (isDebit)
            {
              currentRow["debitGrossAmount"].Visible = true;
              currentRow["creditGrossAmount"].Visible = false;
            }
            else
            {
              currentRow["debitGrossAmount"].Visible = false;
              currentRow["creditGrossAmount"].Visible = true;
            }

            currentRow["debitGrossAmount"].Value = debitAmount;
            currentRow["creditGrossAmount"].Value = creditAmount;
          }
         
          
          // Residual-amount postings have their amounts drawn grey whatever their sign. Other rows
          // are blue for zero or above and red below zero.
          Boolean isCreditAndDebit = tzPosting[TzRecurrentPostingFilter.PostingTypeFID].IntValue == (Int32)TzPostingType.RemainingAmountResidualPosting;

          
          currentRow["fcAmount"].Value = fcAmount;

          currentRow["debitGrossAmount"].ForeColor = isCreditAndDebit ? Color.Gray : Convert.ToDecimal(currentRow["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
          currentRow["creditGrossAmount"].ForeColor = isCreditAndDebit ? Color.Gray : Convert.ToDecimal(currentRow["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;

					// Only the first row of a group gets a document number, written both into the
					// cell and into the posting, where Save reads it. Only checked groups consume
					// a number. For example, starting at 1005 with T1 original checked, T1 back
					// checked and T2 original unchecked, the groups get 1005, 1006 and -1.
					if (isFirstPosting)
					{
						isFirstPosting = false;

						if (currentRow["checked"].BoolValue)
						{
              currentRow["docNum"].Visible = true;

              if (isBackPosting && createNextFreetextDocNum != -1)
							{              
                  tzPosting[TzRecurrentPostingFrnFilter.EditNumberFID].Value = fttempEditNumberDataRow.ID;

                  currentRow["docNum"].Value = createNextFreetextDocNum;
                  tzPosting[TzRecurrentPostingFrnFilter.DocNum].Value = createNextFreetextDocNum;

                  createNextFreetextDocNum++;
							}
							else
							{                
                  tzPosting[TzRecurrentPostingFrnFilter.EditNumberFID].Value = tzEditNumber.ID;

                  currentRow["docNum"].Value = createNextDocNum;                
                  tzPosting[TzRecurrentPostingFrnFilter.DocNum].Value = createNextDocNum;

                  createNextDocNum++;
							}
						}
            else
            {
              tzPosting[TzRecurrentPostingFrnFilter.EditNumberFID].Value = -1;

              tzPosting[TzRecurrentPostingFrnFilter.DocNum].Value = -1;
              currentRow["docNum"].Value = -1;
              currentRow["docNum"].Visible = false;
            }
          }
         
        }
      }
			finally
			{
				// EndUpdate runs in finally, so an exception does not leave the grid in update
				// mode.
				grid.EndUpdate();
			}
    }

    /// <summary>
    /// Generates transactions for every checked original row of the DefaultPostings class and sends
    /// them in one query. Each such row gets a new transaction GUID, its postings rebuilt by
    /// GetPostings, a Transaction row and a link to the recurrent transaction. When a back-posting
    /// applies, it also gets a back transaction dated one day later with reversed postings and a
    /// TransactionLink row. Returns true only when the server answers OK.
    /// </summary>
    private Boolean Save()
    {
      Boolean isCreated = false;

      String tb_DocGroupBackpostings = this.tb_DocGroupBackpostings.Text.Trim();

      TzPeriodType periodType = DailyRounding ? TzPeriodType.Day : TzPeriodType.Month;
      using (TzQuery tzQuery = new TzQuery(this, TzCommand.CreateRecurrentTransaction))
      {
        Dictionary<Int32,String >exceptionMessages = new Dictionary<Int32,string>();

        TzDataTable dataTablePostingLink = new TzDataTable(TzTable.RecurrentTransactionLink);

        foreach (TzRow row in grid.Rows)
        {
          TzRecurrentPostingDataRow posting = (TzRecurrentPostingDataRow)row.Tag;

          // The back flag in posting.Tag excludes back copies, so they produce output only through
          // their original.
          if (row["checked"].BoolValue && posting[TzRecurrentPostingFilter.PostingClassFID].IntValue == (Int32)TzRecurrentPostingClass.DefaultPostings && !(Boolean)posting.Tag)
          {
            Boolean hasBackPosting = false;

            Guid selectedTransactionID = posting[TzRecurrentPostingFilter.TransactionID].GuidValue;
            
            // hasBackPosting becomes true as soon as any other checked row shares the transaction
            // ID. That row may be a back copy or another posting of the same transaction.
            foreach (TzRow r in grid.Rows)
            {
              if (r != row && r["checked"].BoolValue && ((TzRecurrentPostingDataRow)r.Tag)[TzRecurrentPostingFilter.TransactionID].GuidValue == selectedTransactionID)
              {
                hasBackPosting = Convert.ToBoolean(r["checked"].Value);
                break;
              }
            }

            Guid transactionID = Guid.NewGuid();

            TzRecurrentTransactionDataRow transaction = this.ht_TransactionID_Transaction[selectedTransactionID];

            TzDataTable dtRecurrentPosting = new TzDataTable(TzTable.RecurrentPosting);

            // The table receives the original postings only; back copies live solely in the grid.
            foreach (TzRecurrentPostingDataRow tzRecurrentPostingDataRow in this.ht_Transaction_Postings[transaction])
            {
              dtRecurrentPosting.Rows.Add(tzRecurrentPostingDataRow);
            }

            TzDataTable postings = null;
            
            try
            {
              postings = new TzRecurrentTransaction(transaction, dtRecurrentPosting).GetPostings(ExecutionDate, periodType);
            }
            catch (TzCommandErrorException tzCommandErrorException)
            {
              // A failure is recorded under the row's document number, and continue skips only
              // this transaction, so the remaining rows are still processed.
              Int32 docNum = Convert.ToInt32(row["docNum"].Value);
              exceptionMessages.Add(docNum, TzLocalization.GetEnumText(tzCommandErrorException.CommandError));
              continue;
            }
            catch (Exception exception)
            {
              Int32 docNum = Convert.ToInt32(row["docNum"].Value);
              exceptionMessages[docNum] = exception.Message;
              continue;
            }

            TzTransactionInfo tzTransactionInfo = new TzTransactionInfo();

            tzTransactionInfo["transactionID"].Value = transactionID;
            // The range ID and document number come from what RecalculatePostings wrote into the
            // posting and the row for this group.
            tzTransactionInfo["numRangeFID"].Value = posting[TzRecurrentPostingFrnFilter.EditNumberFID].IntValue;  // Es wird bereits auf true EditIDs gearbeitet, siehe edit und Grid.
            tzTransactionInfo["transactionTypeFID"].Value = (Int32)TzTransactionType.Recurrent;
            tzTransactionInfo["docType"].Value = Convert.ToString(row["docType"].Value);
            tzTransactionInfo["docNum"].Value = (Int32)row["docNum"].IntValue;
            tzTransactionInfo["docDate"].Value = Convert.ToDateTime(row["docDate"].Value);
            tzTransactionInfo["isConfirmed"].Value = true;

            // The Transaction table is created on first use from the info's own schema, so the
            // query holds only the tables that are actually needed.
            if (!tzQuery.DS.Tables.Contains("Transaction"))
            {
              tzQuery.DS.Tables.Add(tzTransactionInfo.CreateDataTable("Transaction"));
            }

            TzDataRow recurrentTransactionLinkRow = dataTablePostingLink.NewRow();

            dataTablePostingLink.Rows.Add(recurrentTransactionLinkRow);

            // Records which recurrent transaction produced the new transaction; this table is
            // appended to the query just before sending.
            recurrentTransactionLinkRow[TzRecurrentTransactionLinkFilter.PostingID].Value = posting[TzRecurrentPostingFilter.TransactionID].GuidValue;
            recurrentTransactionLinkRow[TzRecurrentTransactionLinkFilter.TransactionFID].Value = transactionID;

            tzQuery.DS.Tables["Transaction"].Rows.Add(tzTransactionInfo.Export(tzQuery.DS.Tables["Transaction"]));

            Guid backPostingID = Guid.NewGuid();

            if (hasBackPosting)
            {
              TzRecurrentPostingDataRow backPosting = posting.LinkTag as TzRecurrentPostingDataRow;

              TzTransactionInfo tzBackTransactionInfo = new TzTransactionInfo();

              // The back transaction starts as a copy of the original's info. Then its ID, range,
              // document number and group are replaced, and its date is moved one day later.
              tzTransactionInfo.CopyTo(tzBackTransactionInfo);

              tzBackTransactionInfo["transactionID"].Value = backPostingID;
              tzBackTransactionInfo["numRangeFID"].Value    = backPosting[TzRecurrentPostingFrnFilter.EditNumberFID].IntValue; // Es wird bereits auf true EditIDs gearbeitet, siehe edit und Grid.

              tzBackTransactionInfo["docDate"].Value    = tzBackTransactionInfo["docDate"].DateTimeValue.AddDays(1);
              tzBackTransactionInfo["docNum"].Value     = backPosting[TzRecurrentPostingFrnFilter.DocNum].IntValue;
              tzBackTransactionInfo["docType"].Value    = tb_DocGroupBackpostings;


              tzQuery.DS.Tables["Transaction"].Rows.Add(tzBackTransactionInfo.Export(tzQuery.DS.Tables["Transaction"]));


              // The TransactionLink row connects the original transaction (origin) with its back
              // transaction (linked).
              if (!tzQuery.DS.Tables.Contains("TransactionLink"))
              {
                tzQuery.DS.Tables.Add(new TzTransactionLinkDataRow().CreateTableSchema());
              }

              System.Data.DataRow transactionLinkRow = tzQuery.DS.Tables["TransactionLink"].NewRow();

              transactionLinkRow["originTransactionFID"] = transactionID;
              transactionLinkRow["linkedTransactionFID"] = backPostingID;

              tzQuery.DS.Tables["TransactionLink"].Rows.Add(transactionLinkRow);
            }
           
            // Each generated posting is exported with the new transaction ID. The Posting table
            // schema is taken from the first row.
            foreach (TzDataRow tzRow in postings.Rows)
            {
              if (!tzQuery.DS.Tables.Contains("Posting"))
              {
                tzQuery.DS.Tables.Add(tzRow.CreateTableSchema());
              }

              String text;

              if (this.chb_UseText.Checked)
              {
                text = TzJokerManager.GetString(AutomaticPostingText, typeof(TzRecurrectTransactionJokers), PreparePostingForJoker(tzRow));
              }
              else
              {
                text = tzRow[TzPostingFilter.TextTrimmed].StringTrimValue;
              }

              // HasContraPosting, PostingClassFID: in diesem Schema keine Spalten der Buchung (die Rückbuchung verknüpft RecurrentTransactionLink)
              tzRow[TzPostingFilter.TransactionFID].Value = transactionID;

              tzRow.ExportToDataRow(tzQuery.DS.Tables["Posting"])["text"] = text;
            }

            if (hasBackPosting)
            {
              // The same generated rows are reused for the back transaction. Each gets its
              // debit/credit flag flipped or its amount negated, matching the preview, and then
              // the back transaction ID before it is exported again.
              foreach (TzDataRow tzRow in postings.Rows)
              {
                String backtext;

                if (this.chb_UseText_Backpostings.Checked)
                {
                  backtext = TzJokerManager.GetString(BackPostingText, typeof(TzRecurrectTransactionJokers) , PreparePostingForJoker(tzRow));
                }
                else
                {
                  // Without a template, the back text comes from the recurrent posting held in the
                  // generated row's Tag.
                  backtext = (tzRow.Tag as TzRecurrentPostingDataRow)[TzRecurrentPostingFilter.TextTrimmed].StringTrimValue;
                }


                if (this.rb_swapDebitCredit.Checked)
                {
                  tzRow[TzPostingFilter.DebitCreditFlag].Value = !tzRow[TzPostingFilter.DebitCreditFlag].BooleanValue;
                }
                else
                {
                  tzRow[TzPostingFilter.Amount].Value = -tzRow[TzPostingFilter.Amount].DecimalValue;
                }


                // HasContraPosting, PostingClassFID: in diesem Schema keine Spalten der Buchung
                tzRow[TzPostingFilter.TransactionFID].Value = backPostingID;

                tzRow.ExportToDataRow(tzQuery.DS.Tables["Posting"])["text"] = backtext;
              }
            }
          }
        }

        // All collected failures are listed as "document number, two spaces, message", one per
        // line, before the remaining transactions are sent.
        if (exceptionMessages.Count > 0)
        {
          String erroString = String.Empty;

          foreach (Int32 s in exceptionMessages.Keys)
          {
            erroString = erroString + s.ToString() + "  " + exceptionMessages[s];
            erroString += Environment.NewLine;
          }
          System.Windows.Forms.MessageBox.Show(erroString, TzLocalization.CreateText(520042, "Error generating transactions"));
        }

        // The query is sent only if at least one table was added, which means at least one
        // transaction was generated.
        if (tzQuery.DS.Tables.Count > 0)
        {
          tzQuery.DS.Tables.Add(dataTablePostingLink.ExportPrimary());

          TzQuery query = TzClient.Manager.ProcessQuery(tzQuery);

          if (query.Result == TzCommandError.OK)
          {
            isCreated = true;
          }

          query.Dispose();
        }
      }

      return isCreated;
    }

    /// <summary>
    /// Sets every row's check to the given value. When selecting, a row stays checked only if its
    /// visible amount cell is above zero. For example, a back row showing -100 in the debit column
    /// in swap-sign mode ends up unchecked.
    /// </summary>
    private void SelectAll(Boolean value)
    {
      grid.BeginUpdate();

      foreach (TzRow row in grid.Rows)
      {
        row["checked"].Value = value;
        TzRecurrentPostingDataRow tzPosting = (TzRecurrentPostingDataRow)row.Tag;

        if (value)
        {
          Decimal amount = row["debitGrossAmount"].Visible ? Convert.ToDecimal(row["debitGrossAmount"].Value) : Convert.ToDecimal(row["creditGrossAmount"].Value) ;
          row["checked"].Value = amount > 0;
        }
      }

      grid.EndUpdate();
   }

    /// <summary>
    /// Exports the posting to a one-row table for template filling. An invoiceNum or partyNum of -1
    /// becomes DBNull, so the template receives no value instead of the -1 marker. Both columns
    /// must exist in the exported table, and when not null they must hold Int32.
    /// </summary>
    private System.Data.DataRow PreparePostingForJoker(TzDataRow sourcePosting)
    {
      System.Data.DataRow joker = sourcePosting.ExportToDataTable().Rows[0];

      if (!joker.IsNull("invoiceNum") && (Int32)joker["invoiceNum"] == -1)
      {
        joker["invoiceNum"] = DBNull.Value;
      }
      if (!joker.IsNull("partyNum") && (Int32)joker["partyNum"] == -1)
      {
        joker["partyNum"] = DBNull.Value;
      }

      return joker;
    }

    /// <summary>
    /// The dialog closes with OK, and settings are saved, only when Save reports success. Otherwise
    /// the form stays open.
    /// </summary>
    private void btn_OK_Click(object sender, EventArgs e)
    {     
			if (this.Save())
			{
        TzClient.ClientConfig.RecurrentTransactionSettings.Save(this);
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		} 
   
    private void btn_Select_Click(object sender, EventArgs e)
    {
      this.SelectAll(true);
    }

    private void btn_Deselect_Click(object sender, EventArgs e)
    {
      this.SelectAll(false);
    }

    private void chb_UseText_CheckedChanged(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    private void be_NumRange_SelectedItemChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// A text edit is written back into the posting so that later recalculations without a template
    /// keep it. A check change spreads to every row of the same transaction, originals and back
    /// copies alike, and then recalculates without autoCheck so the user's choice stands. For
    /// example, unchecking T1 clears the number of both T1 groups and shifts later numbers down.
    /// </summary>
    private void grid_AfterRowEdited(TzRow row, string columnName)
    {
			if (row == grid.RowSearch)
				return;

      TzRecurrentPostingDataRow posting = (TzRecurrentPostingDataRow)row.Tag;

      if (columnName == "text" ) {
        posting[TzRecurrentPostingFilter.TextTrimmed].Value = Convert.ToString(row["text"].Value);
        return;
      }

      if (columnName == "checked")
      {
        Boolean checkedValue = Convert.ToBoolean(row["checked"].Value);
			
        HashSet<Guid> checkedKeys = new HashSet<Guid>();

        Guid records = posting[TzRecurrentPostingFilter.TransactionID].GuidValue;

        foreach (TzRow r in grid.Rows)
        {
          if (r["checked"].Visible)
          {
				    TzRecurrentPostingDataRow recordCheckRow = (TzRecurrentPostingDataRow)r.Tag;

				    if (recordCheckRow[TzRecurrentPostingFilter.TransactionID].GuidValue == records)
				    {
					    checkedKeys.Add(records);
					    // Also adds the transaction ID of the row's LinkTag partner, so the back
					    // copies are covered as well.
					    checkedKeys.Add((recordCheckRow.LinkTag as TzRecurrentPostingDataRow)[TzRecurrentPostingFilter.TransactionID].GuidValue);
				    }
          }
        }
      
        this.grid.BeginUpdate();

        foreach (TzRow r in grid.Rows)
        {
          TzRecurrentPostingDataRow recordCheckRow2 = (TzRecurrentPostingDataRow)r.Tag;

          if(checkedKeys.Contains(recordCheckRow2[TzRecurrentPostingFilter.TransactionID].GuidValue))
          {
				    r["checked"].Value = checkedValue;
      		}
        }

        this.grid.EndUpdate();

        this.RecalculatePostings(false);
      }

    }

    private void tb_DocGroup_Leave(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    private void be_NumRange_Leave(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    /// <summary>
    /// Changing the reversal mode recalculates with autoCheck, which resets every row's check from
    /// its amount.
    /// </summary>
    private void rb_swapDebitCredit_CheckedChanged(object sender, EventArgs e)
    {
      this.RecalculatePostings(true);
    }

    private void rb_swapSign_CheckedChanged(object sender, EventArgs e)
    {
      this.RecalculatePostings(true);
    }

    private void tb_DocGroupBackpostings_Leave(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    private void chb_UseText_Backpostings_CheckedChanged(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    private void tb_TextBackpostings_Leave(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    private void tb_Text_Leave(object sender, EventArgs e)
    {
      this.RecalculatePostings(false);
    }

    /// <summary>
    /// Opens the defaults dialog for recurrent-posting templates. On OK it adopts both texts and
    /// refreshes the grid without changing the checks.
    /// </summary>
    private void btn_DefaultTexts_Click(object sender, EventArgs e)
    {
      using (TzFormDefaults frm = new TzFormDefaults())
      {
        frm.Mode         = FormDefaultsMode.JOKER;
        frm.JokerType    = TzJokerFormType.RecurrentPostings;
        

        if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
        {
          this.AutomaticPostingText = frm.AutomaticPostingText;
          this.BackPostingText = frm.BackPostingText;

          this.RecalculatePostings(false);
        }
      }
        
    }
    #region Vom Designer erstellter Code
    /// <summary>
    /// Designer layout: the document groups start as "a" and "t", swap debit/credit is preselected,
    /// and the Select/Deselect buttons are hidden.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnl_Bottom = new System.Windows.Forms.Panel();
      this.btn_Deselect = new PelriDor.TzButton();
      this.btn_Select = new PelriDor.TzButton();
      this.btn_Cancel = new PelriDor.TzButton();
      this.btn_OK = new PelriDor.TzButton();
      this.pnl_Top = new System.Windows.Forms.Panel();
      this.rb_swapSign = new PelriDor.TzRadioButton();
      this.btn_DefaultTexts = new PelriDor.TzButton();
      this.rb_swapDebitCredit = new PelriDor.TzRadioButton();
      this.lbl_DocNum = new PelriDor.TzLabel();
      this.gb_Backpostings = new PelriDor.TzGroupBox();
      this.tb_DocGroupBackpostings = new PelriDor.TzTextBox();
      this.lbl_Backpostings_DocGroup = new PelriDor.TzLabel();
      this.chb_UseText_Backpostings = new PelriDor.TzCheckBox();
      this.gb_RecurrentPostings = new PelriDor.TzGroupBox();
      this.tb_DocGroup = new PelriDor.TzTextBox();
      this.lbl_DocGroup = new PelriDor.TzLabel();
      this.chb_UseText = new PelriDor.TzCheckBox();
      this.be_NumberRange = new PelvaTor.TzNumRangeButtonEdit();
      this.grid = new PelriDor.TzGrid();
      this.pnl_Bottom.SuspendLayout();
      this.pnl_Top.SuspendLayout();
      this.gb_Backpostings.SuspendLayout();
      this.gb_RecurrentPostings.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnl_Bottom
      // 
      this.pnl_Bottom.Controls.Add(this.btn_Deselect);
      this.pnl_Bottom.Controls.Add(this.btn_Select);
      this.pnl_Bottom.Controls.Add(this.btn_Cancel);
      this.pnl_Bottom.Controls.Add(this.btn_OK);
      this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.pnl_Bottom.Location = new System.Drawing.Point(0, 396);
      this.pnl_Bottom.Name = "pnl_Bottom";
      this.pnl_Bottom.Size = new System.Drawing.Size(784, 45);
      this.pnl_Bottom.TabIndex = 2;
      // 
      // btn_Deselect
      // 
      this.btn_Deselect.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Deselect.Location = new System.Drawing.Point(124, 10);
      this.btn_Deselect.Name = "btn_Deselect";
      this.btn_Deselect.Size = new System.Drawing.Size(104, 23);
      this.btn_Deselect.TabIndex = 1;
      this.btn_Deselect.Text = "Deselect All";
      this.btn_Deselect.TextID = 0;
      this.btn_Deselect.TooltipText = "";
      this.btn_Deselect.UseVisualStyleBackColor = true;
      this.btn_Deselect.Visible = false;
      this.btn_Deselect.Click += new System.EventHandler(this.btn_Deselect_Click);
      // 
      // btn_Select
      // 
      this.btn_Select.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Select.Location = new System.Drawing.Point(12, 10);
      this.btn_Select.Name = "btn_Select";
      this.btn_Select.Size = new System.Drawing.Size(104, 23);
      this.btn_Select.TabIndex = 0;
      this.btn_Select.Text = "Select All";
      this.btn_Select.TextID = 0;
      this.btn_Select.TooltipText = "";
      this.btn_Select.UseVisualStyleBackColor = true;
      this.btn_Select.Visible = false;
      this.btn_Select.Click += new System.EventHandler(this.btn_Select_Click);
      // 
      // btn_Cancel
      // 
      this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
      this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btn_Cancel.Location = new System.Drawing.Point(668, 10);
      this.btn_Cancel.Name = "btn_Cancel";
      this.btn_Cancel.Size = new System.Drawing.Size(104, 23);
      this.btn_Cancel.TabIndex = 3;
      this.btn_Cancel.Text = "Cancel";
      this.btn_Cancel.TextID = 0;
      this.btn_Cancel.TooltipText = "";
      this.btn_Cancel.UseVisualStyleBackColor = true;
      // 
      // btn_OK
      // 
      this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
      this.btn_OK.Location = new System.Drawing.Point(558, 10);
      this.btn_OK.Name = "btn_OK";
      this.btn_OK.Size = new System.Drawing.Size(104, 23);
      this.btn_OK.TabIndex = 2;
      this.btn_OK.Text = "OK";
      this.btn_OK.TextID = 0;
      this.btn_OK.TooltipText = "";
      this.btn_OK.UseVisualStyleBackColor = true;
      this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
      // 
      // pnl_Top
      // 
      this.pnl_Top.Controls.Add(this.rb_swapSign);
      this.pnl_Top.Controls.Add(this.btn_DefaultTexts);
      this.pnl_Top.Controls.Add(this.rb_swapDebitCredit);
      this.pnl_Top.Controls.Add(this.lbl_DocNum);
      this.pnl_Top.Controls.Add(this.gb_Backpostings);
      this.pnl_Top.Controls.Add(this.gb_RecurrentPostings);
      this.pnl_Top.Controls.Add(this.be_NumberRange);
      this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnl_Top.Location = new System.Drawing.Point(0, 0);
      this.pnl_Top.Name = "pnl_Top";
      this.pnl_Top.Size = new System.Drawing.Size(784, 83);
      this.pnl_Top.TabIndex = 0;
      // 
      // rb_swapSign
      // 
      this.rb_swapSign.Location = new System.Drawing.Point(608, 43);
      this.rb_swapSign.Name = "rb_swapSign";
      this.rb_swapSign.Size = new System.Drawing.Size(132, 18);
      this.rb_swapSign.TabIndex = 6;
      this.rb_swapSign.Text = "Swap sign";
      this.rb_swapSign.TextID = 0;
      this.rb_swapSign.UseVisualStyleBackColor = true;
      this.rb_swapSign.CheckedChanged += new System.EventHandler(this.rb_swapSign_CheckedChanged);
      // 
      // btn_DefaultTexts
      // 
      this.btn_DefaultTexts.BackColor = System.Drawing.SystemColors.Control;
      this.btn_DefaultTexts.Location = new System.Drawing.Point(12, 51);
      this.btn_DefaultTexts.Name = "btn_DefaultTexts";
      this.btn_DefaultTexts.Size = new System.Drawing.Size(165, 23);
      this.btn_DefaultTexts.TabIndex = 2;
      this.btn_DefaultTexts.Text = "Default Texts";
      this.btn_DefaultTexts.TextID = 0;
      this.btn_DefaultTexts.TooltipText = "";
      this.btn_DefaultTexts.UseVisualStyleBackColor = true;
      this.btn_DefaultTexts.Click += new System.EventHandler(this.btn_DefaultTexts_Click);
      // 
      // rb_swapDebitCredit
      // 
      this.rb_swapDebitCredit.Checked = true;
      this.rb_swapDebitCredit.Location = new System.Drawing.Point(608, 21);
      this.rb_swapDebitCredit.Name = "rb_swapDebitCredit";
      this.rb_swapDebitCredit.Size = new System.Drawing.Size(132, 18);
      this.rb_swapDebitCredit.TabIndex = 5;
      this.rb_swapDebitCredit.Text = "Swap debit/credit";
      this.rb_swapDebitCredit.TextID = 0;
      this.rb_swapDebitCredit.UseVisualStyleBackColor = true;
      this.rb_swapDebitCredit.CheckedChanged += new System.EventHandler(this.rb_swapDebitCredit_CheckedChanged);
      // 
      // lbl_DocNum
      // 
      this.lbl_DocNum.AutoEllipsis = true;
      this.lbl_DocNum.AutoSize = true;
      this.lbl_DocNum.Location = new System.Drawing.Point(12, 5);
      this.lbl_DocNum.Name = "lbl_DocNum";
      this.lbl_DocNum.Size = new System.Drawing.Size(40, 13);
      this.lbl_DocNum.TabIndex = 0;
      this.lbl_DocNum.Text = "Doc. #";
      this.lbl_DocNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_DocNum.TextID = 0;
      this.lbl_DocNum.TooltipText = "";
      // 
      // gb_Backpostings
      // 
      this.gb_Backpostings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gb_Backpostings.Controls.Add(this.tb_DocGroupBackpostings);
      this.gb_Backpostings.Controls.Add(this.lbl_Backpostings_DocGroup);
      this.gb_Backpostings.Controls.Add(this.chb_UseText_Backpostings);
      this.gb_Backpostings.Location = new System.Drawing.Point(388, 5);
      this.gb_Backpostings.Name = "gb_Backpostings";
      this.gb_Backpostings.Size = new System.Drawing.Size(229, 64);
      this.gb_Backpostings.TabIndex = 4;
      this.gb_Backpostings.TabStop = false;
      this.gb_Backpostings.Text = "Backpostings";
      // 
      // tb_DocGroupBackpostings
      // 
      this.tb_DocGroupBackpostings.AllowPaste = true;
      this.tb_DocGroupBackpostings.Location = new System.Drawing.Point(121, 20);
      this.tb_DocGroupBackpostings.Name = "tb_DocGroupBackpostings";
      this.tb_DocGroupBackpostings.Size = new System.Drawing.Size(64, 20);
      this.tb_DocGroupBackpostings.TabIndex = 1;
      this.tb_DocGroupBackpostings.Text = "t";
      this.tb_DocGroupBackpostings.Leave += new System.EventHandler(this.tb_DocGroupBackpostings_Leave);
      // 
      // lbl_Backpostings_DocGroup
      // 
      this.lbl_Backpostings_DocGroup.AutoEllipsis = true;
      this.lbl_Backpostings_DocGroup.Location = new System.Drawing.Point(10, 16);
      this.lbl_Backpostings_DocGroup.Name = "lbl_Backpostings_DocGroup";
      this.lbl_Backpostings_DocGroup.Size = new System.Drawing.Size(105, 27);
      this.lbl_Backpostings_DocGroup.TabIndex = 0;
      this.lbl_Backpostings_DocGroup.Text = "Doc. Group";
      this.lbl_Backpostings_DocGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_Backpostings_DocGroup.TextID = 0;
      this.lbl_Backpostings_DocGroup.TooltipText = "";
      // 
      // chb_UseText_Backpostings
      // 
      this.chb_UseText_Backpostings.Location = new System.Drawing.Point(13, 46);
      this.chb_UseText_Backpostings.Name = "chb_UseText_Backpostings";
      this.chb_UseText_Backpostings.Size = new System.Drawing.Size(201, 18);
      this.chb_UseText_Backpostings.TabIndex = 2;
      this.chb_UseText_Backpostings.TabStop = false;
      this.chb_UseText_Backpostings.Text = "Use default text";
      this.chb_UseText_Backpostings.TextID = 0;
      this.chb_UseText_Backpostings.UseVisualStyleBackColor = true;
      this.chb_UseText_Backpostings.CheckedChanged += new System.EventHandler(this.chb_UseText_Backpostings_CheckedChanged);
      // 
      // gb_RecurrentPostings
      // 
      this.gb_RecurrentPostings.Controls.Add(this.tb_DocGroup);
      this.gb_RecurrentPostings.Controls.Add(this.lbl_DocGroup);
      this.gb_RecurrentPostings.Controls.Add(this.chb_UseText);
      this.gb_RecurrentPostings.Location = new System.Drawing.Point(183, 5);
      this.gb_RecurrentPostings.Name = "gb_RecurrentPostings";
      this.gb_RecurrentPostings.Size = new System.Drawing.Size(189, 64);
      this.gb_RecurrentPostings.TabIndex = 3;
      this.gb_RecurrentPostings.TabStop = false;
      this.gb_RecurrentPostings.Text = "Recurrent postings";
      // 
      // tb_DocGroup
      // 
      this.tb_DocGroup.AllowPaste = true;
      this.tb_DocGroup.Location = new System.Drawing.Point(111, 20);
      this.tb_DocGroup.Name = "tb_DocGroup";
      this.tb_DocGroup.Size = new System.Drawing.Size(65, 20);
      this.tb_DocGroup.TabIndex = 1;
      this.tb_DocGroup.Text = "a";
      this.tb_DocGroup.Leave += new System.EventHandler(this.tb_DocGroup_Leave);
      // 
      // lbl_DocGroup
      // 
      this.lbl_DocGroup.AutoEllipsis = true;
      this.lbl_DocGroup.Location = new System.Drawing.Point(6, 16);
      this.lbl_DocGroup.Name = "lbl_DocGroup";
      this.lbl_DocGroup.Size = new System.Drawing.Size(99, 27);
      this.lbl_DocGroup.TabIndex = 0;
      this.lbl_DocGroup.Text = "Doc. Group";
      this.lbl_DocGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbl_DocGroup.TextID = 0;
      this.lbl_DocGroup.TooltipText = "";
      // 
      // chb_UseText
      // 
      this.chb_UseText.Location = new System.Drawing.Point(9, 46);
      this.chb_UseText.Name = "chb_UseText";
      this.chb_UseText.Size = new System.Drawing.Size(203, 18);
      this.chb_UseText.TabIndex = 2;
      this.chb_UseText.TabStop = false;
      this.chb_UseText.Text = "Use default text";
      this.chb_UseText.TextID = 0;
      this.chb_UseText.UseVisualStyleBackColor = true;
      this.chb_UseText.CheckedChanged += new System.EventHandler(this.chb_UseText_CheckedChanged);
      // 
      // be_NumberRange
      // 
      this.be_NumberRange.ButtonText = "...";
      this.be_NumberRange.ButtonWidth = 32;
      this.be_NumberRange.ButtonWidthPercent = 20;
      this.be_NumberRange.Caption = "TzForm";
      this.be_NumberRange.DefaultColumnIndex = 0;
      this.be_NumberRange.DefaultValue = null;
      this.be_NumberRange.EditStyle = PelriDor.TzButtonEditStyle.List;
      this.be_NumberRange.EditText = "";
      this.be_NumberRange.FixedButton = false;
      this.be_NumberRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.be_NumberRange.IsBindingGrid = false;
      this.be_NumberRange.Location = new System.Drawing.Point(15, 25);
      this.be_NumberRange.Name = "be_NumberRange";
      this.be_NumberRange.ReadOnly = false;
      this.be_NumberRange.Selectable = true;
      this.be_NumberRange.SelectedItem = null;
      this.be_NumberRange.Size = new System.Drawing.Size(162, 20);
      this.be_NumberRange.TabIndex = 1;
      this.be_NumberRange.UpdateDataHandler = null;
      this.be_NumberRange.Value = null;
      this.be_NumberRange.SelectedItemChanged += new System.EventHandler(this.be_NumRange_SelectedItemChanged);
      this.be_NumberRange.Leave += new System.EventHandler(this.be_NumRange_Leave);
      // 
      // grid
      // 
      this.grid.ActivateFirstCellOnEnter = true;
      this.grid.AllowDelete = false;
      this.grid.AllowDrop = true;
      this.grid.AllowFiltering = true;
      this.grid.AllowMultiSelect = true;
      this.grid.BackColor = System.Drawing.Color.White;
      this.grid.CanAddNewRow = false;
      this.grid.CanSearch = true;
      this.grid.ColumnBackColor = System.Drawing.Color.LightGray;
      this.grid.ConfigActive = true;
      this.grid.ConfirmDelete = true;
      this.grid.CopyCellVisibleWhenCreateNewRow = false;
      this.grid.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grid.DoNotShowCaptionCreateNewRow = false;
      this.grid.FirstVisibleRowNumber = 0;
      this.grid.LineColor = System.Drawing.Color.LightGray;
      this.grid.Location = new System.Drawing.Point(0, 83);
      this.grid.Name = "grid";
      this.grid.ReadOnly = true;
      this.grid.RowsCount = 0;
      this.grid.RowsCountToSendRequest = 5;
      this.grid.ShowExportExcel = true;
      this.grid.Size = new System.Drawing.Size(784, 313);
      this.grid.Sortable = true;
      this.grid.TabIndex = 1;
      this.grid.UnFocusedSelectedColor = System.Drawing.Color.Gray;
      this.grid.VirtualSorting = false;
      this.grid.AfterRowEdited += new PelriDor.RowAfterEditedEventHandler(this.grid_AfterRowEdited);
      // 
      // TzFormRecurrentTransactionCreate
      // 
      this.AcceptButton = this.btn_OK;
      this.CancelButton = this.btn_Cancel;
      this.ClientSize = new System.Drawing.Size(784, 441);
      this.Controls.Add(this.grid);
      this.Controls.Add(this.pnl_Top);
      this.Controls.Add(this.pnl_Bottom);
      this.MinimumSize = new System.Drawing.Size(800, 480);
      this.Name = "TzFormRecurrentTransactionCreate";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Recurrent Transactions";
      this.pnl_Bottom.ResumeLayout(false);
      this.pnl_Top.ResumeLayout(false);
      this.pnl_Top.PerformLayout();
      this.gb_Backpostings.ResumeLayout(false);
      this.gb_Backpostings.PerformLayout();
      this.gb_RecurrentPostings.ResumeLayout(false);
      this.gb_RecurrentPostings.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

  }
}  
