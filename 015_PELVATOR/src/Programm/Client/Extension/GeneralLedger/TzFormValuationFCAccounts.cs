/*
 * Shows foreign-currency valuation postings in a grid, lets the user choose which transactions to
 * post, and sends the chosen ones to the server. FillAsync takes the posting rows, asks the server
 * for number ranges, default texts and free document numbers, builds one grid row per posting,
 * then calls RecalculatePostings. Most control changes call RecalculatePostings again, which sets
 * document numbers per transaction, row texts, and back-posting amounts derived from each parent
 * posting. OK runs SaveValuationAsync, which groups the checked rows by transaction ID and sends
 * them with the Valuation command. Every grid row's Tag must hold a TzPostingDataRow whose own Tag
 * is a TzValuationPostingInfo, because the handlers cast both without checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.Action.GeneralLedger;
using PelriDor;
using IxtaVik;
using Range = IxtaVik.Range<int>;

namespace PelvaTor
{
	public class TzFormValuationFCAccounts : TzForm
	{
		/// <summary>
		/// Joker template for valuation posting texts; filled from the server's DefaultText row
		/// with textIndex 1 or from the defaults dialog, and empty until then.
		/// </summary>
		string ValuationPostingText { get; set; }
		/// <summary>
		/// Joker template for back-posting texts; filled from the DefaultText row with textIndex 2
		/// or from the defaults dialog.
		/// </summary>
		string ValuationBackPostingText { get; set; }
		/// <summary>
		/// ID of the chosen number range, written into every transaction sent by
		/// SaveValuationAsync; -1 until FillAsync or a selection in be_NumberRange sets it.
		/// </summary>
		int _numRangeFID = -1;
		TzButton btn_OK;
		TzButton btn_Cancel;
		System.Windows.Forms.Panel pnl_Top;
		TzGrid grid;
		TzLabel lbl_DocGroup;
		public TzTextBox tb_DocGroup;
		private TzNumRangeButtonEdit be_NumberRange;
		System.Windows.Forms.Panel pnl_Bottom;
		public TzCheckBox chb_UseText;
		private TzGroupBox gb_ValuationPostings;
		public TzRadioButton rb_swapSign;
		public TzRadioButton rb_swapDebitCredit;
		private TzGroupBox gb_Backpostings;
		public TzTextBox tb_DocGroupBackpostings;
		private TzLabel lbl_Backpostings_DocGroup;
		public TzCheckBox chb_UseText_Backpostings;
		private TzButton btn_DefaultTexts;
		private TzLabel lbl_DocNum;

		/// <summary>
		/// Free document number ranges deserialized in FillAsync; GetDocNum walks them in list
		/// order. The grid only has rows after FillAsync has set this list, so RecalculatePostings
		/// never reaches GetDocNum before it exists.
		/// </summary>
		List<Range> listOfRanges = null;
		/// <summary>
		/// Postings from the last FillAsync call that passed them, kept so a later FillAsync(null,
		/// ...) rebuilds the same rows.
		/// </summary>
		List<TzPostingDataRow> _postings;

		public TzFormValuationFCAccounts()
		{
		}



		protected override void InitForm()
		{
			base.InitForm();

			this.InitializeComponent();

			this.ValuationPostingText = string.Empty;
			this.ValuationBackPostingText = string.Empty;
			this.be_NumberRange.AutoComplete = false;

			// Columns are added inside BeginUpdate/EndUpdate; their names are the keys used by
			// CreateNewGridRow, RecalculatePostings and SaveValuationAsync.
			this.grid.BeginUpdate();
			TzColumn tzColumn;
			TzGridCheckBox checkbox = new TzGridCheckBox();
			tzColumn = new TzColumn("checked", "");
			tzColumn.Width = 30;
			tzColumn.AllowEdit = true;
			tzColumn.EditControl = checkbox;
			this.grid.Columns.Add(tzColumn);
			// The checkbox column also serves as the grid's select-all column, whose header click
			// raises SelectAllClicked, handled by Grid_SelectAllClicked.
			this.grid.SelectAllColumn = tzColumn;
			TzGridNumberEdit editDocNum = new TzGridNumberEdit();
			editDocNum.InputType = TzInputType.zNumbers;
			tzColumn = new TzColumn("docNum", "Doc.#");
			tzColumn.EditControl = editDocNum;
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.AllowSort = true;
			tzColumn.CaptionID = 34601;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("docDate", "D.-Date");
			tzColumn.Width = 70;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.EditControl = new TzGridDatePicker();
			tzColumn.CaptionID = 34602;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("docType", "Doc.-Grp");
			tzColumn.Width = 20;
			tzColumn.AllowEdit = false;
			tzColumn.AllowEdit = false;
			tzColumn.CaptionID = 34600;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("accountCode", "Acc");
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.CaptionID = 34603;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("contraAccount", "C/Acc");
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.CaptionID = 34604;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("text", "Text");
			tzColumn.Width = 140;
			tzColumn.AllowEdit = true;
			tzColumn.CaptionID = 34605;
			this.grid.Columns.Add(tzColumn);
			// Despite the captions, RecalculatePostings puts AmountTC into the debit column and
			// NewConverted into the credit column, and shows only one of the two per row.
			TzGridNumberEdit editDebit = new TzGridNumberEdit();
			editDebit.IsShowZero = true;
			editDebit.InputType = TzInputType.zSignedDecFixed;
			tzColumn = new TzColumn("debitGrossAmount", "Debit");
			tzColumn.Width = 60;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = editDebit;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34606;
			this.grid.Columns.Add(tzColumn);
			TzGridNumberEdit editCredit = new TzGridNumberEdit();
			editCredit.IsShowZero = true;
			editCredit.InputType = TzInputType.zSignedDecFixed;
			tzColumn = new TzColumn("creditGrossAmount", "Credit");
			tzColumn.Width = 60;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = editCredit;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34607;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("currencyCode", "Curr.");
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.CaptionID = 34611;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("invoiceNum", "Invoice#");
			tzColumn.Width = 80;
			tzColumn.AllowEdit = false;
			tzColumn.CaptionID = 35706;
			tzColumn.Visible = true;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("freeInvoiceNum", "Free #");
			tzColumn.Width = 80;
			tzColumn.AllowEdit = false;
			tzColumn.CaptionID = 46515;
			tzColumn.Visible = true;
			this.grid.Columns.Add(tzColumn);
			tzColumn = new TzColumn("costCenterCode", "CC#");
			tzColumn.Width = 40;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34618;
			this.grid.Columns.Add(tzColumn);
			// The cost center column is added so its cells can hold values, but it is hidden.
			tzColumn.Visible = false;

			// The designer sets the grid read-only; it is switched to editable here so the
			// checkbox and text columns can be edited.
			this.grid.ReadOnly = false;
			// The stored grid configuration is loaded only after every column exists.
			this.grid.LoadConfig(false);
			this.grid.EndUpdate();

			grid.SelectAllClicked += Grid_SelectAllClicked;

			TzClient.ClientConfig.ValuationSettings.Load(this);
		}

		protected override void DoneForm()
		{
			base.DoneForm();
		}

		/// <summary>
		/// Both use-text checkboxes share one text ID, as do both doc-group labels.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();

			chb_UseText.TextID = 117214;
			chb_UseText_Backpostings.TextID = 117214;
			lbl_DocGroup.TextID = 117207;
			lbl_Backpostings_DocGroup.TextID = 117207;
			lbl_DocNum.TextID = 117208;
			this.TextID = 118405;
			gb_Backpostings.TextID = 118406;
			gb_ValuationPostings.TextID = 118407;
			rb_swapDebitCredit.TextID = 117202;
			rb_swapSign.TextID = 117203;
			btn_DefaultTexts.TextID = 117215;
			btn_OK.TextID = 51530;
			btn_Cancel.TextID = 51529;
		}

		/// <summary>
		/// Designer layout: number range, default-text button and the two group boxes sit in the
		/// top panel, the grid fills the middle, and OK and Cancel sit in the bottom panel. Every
		/// event handler except grid select-all is wired here. rb_swapDebitCredit starts checked,
		/// and both radio buttons share pnl_Top, so exactly one is checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.btn_Cancel = new TzButton();
			this.btn_OK = new TzButton();
			this.pnl_Top = new System.Windows.Forms.Panel();
			this.rb_swapSign = new TzRadioButton();
			this.lbl_DocNum = new TzLabel();
			this.rb_swapDebitCredit = new TzRadioButton();
			this.be_NumberRange = new TzNumRangeButtonEdit();
			this.btn_DefaultTexts = new TzButton();
			this.gb_Backpostings = new TzGroupBox();
			this.tb_DocGroupBackpostings = new TzTextBox();
			this.lbl_Backpostings_DocGroup = new TzLabel();
			this.chb_UseText_Backpostings = new TzCheckBox();
			this.gb_ValuationPostings = new TzGroupBox();
			this.tb_DocGroup = new TzTextBox();
			this.lbl_DocGroup = new TzLabel();
			this.chb_UseText = new TzCheckBox();
			this.grid = new TzGrid();
			this.pnl_Bottom.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.gb_Backpostings.SuspendLayout();
			this.gb_ValuationPostings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.SuspendLayout();
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 396);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(784, 45);
			this.pnl_Bottom.TabIndex = 2;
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
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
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
			this.pnl_Top.Controls.Add(this.lbl_DocNum);
			this.pnl_Top.Controls.Add(this.rb_swapDebitCredit);
			this.pnl_Top.Controls.Add(this.be_NumberRange);
			this.pnl_Top.Controls.Add(this.btn_DefaultTexts);
			this.pnl_Top.Controls.Add(this.gb_Backpostings);
			this.pnl_Top.Controls.Add(this.gb_ValuationPostings);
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
			this.rb_swapSign.Size = new System.Drawing.Size(155, 18);
			this.rb_swapSign.TabIndex = 5;
			this.rb_swapSign.Text = "Swap sign";
			this.rb_swapSign.TextID = 0;
			this.rb_swapSign.UseVisualStyleBackColor = true;
			this.rb_swapSign.CheckedChanged += new System.EventHandler(this.rb_swapSign_CheckedChanged);
			// 
			// lbl_DocNum
			// 
			this.lbl_DocNum.AutoEllipsis = true;
			this.lbl_DocNum.AutoSize = true;
			this.lbl_DocNum.Location = new System.Drawing.Point(12, 5);
			this.lbl_DocNum.Name = "lbl_DocNum";
			this.lbl_DocNum.Size = new System.Drawing.Size(40, 13);
			this.lbl_DocNum.TabIndex = 4;
			this.lbl_DocNum.Text = "Doc. #";
			this.lbl_DocNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_DocNum.TextID = 0;
			this.lbl_DocNum.TooltipText = "";
			// 
			// rb_swapDebitCredit
			// 
			this.rb_swapDebitCredit.Checked = true;
			this.rb_swapDebitCredit.Location = new System.Drawing.Point(608, 21);
			this.rb_swapDebitCredit.Name = "rb_swapDebitCredit";
			this.rb_swapDebitCredit.Size = new System.Drawing.Size(155, 18);
			this.rb_swapDebitCredit.TabIndex = 4;
			this.rb_swapDebitCredit.Text = "Swap debit/credit";
			this.rb_swapDebitCredit.TextID = 0;
			this.rb_swapDebitCredit.UseVisualStyleBackColor = true;
			this.rb_swapDebitCredit.CheckedChanged += new System.EventHandler(this.rb_swapDebitCredit_CheckedChanged);
			// 
			// be_NumberRange
			// 
			this.be_NumberRange.ButtonText = "...";
			this.be_NumberRange.ButtonWidth = 32;
			this.be_NumberRange.ButtonWidthPercent = 20;
			this.be_NumberRange.Caption = "TzForm";
			this.be_NumberRange.DefaultColumnIndex = 0;
			this.be_NumberRange.DefaultValue = null;
			this.be_NumberRange.EditStyle = TzButtonEditStyle.esList;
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
			this.be_NumberRange.TabIndex = 0;
			this.be_NumberRange.UpdateDataHandler = null;
			this.be_NumberRange.Value = null;
			this.be_NumberRange.SelectedItemChanged += new System.EventHandler(this.be_NumRange_SelectedItemChanged);
			this.be_NumberRange.Leave += new System.EventHandler(this.be_NumRange_Leave);
			// 
			// btn_DefaultTexts
			// 
			this.btn_DefaultTexts.BackColor = System.Drawing.SystemColors.Control;
			this.btn_DefaultTexts.Location = new System.Drawing.Point(12, 51);
			this.btn_DefaultTexts.Name = "btn_DefaultTexts";
			this.btn_DefaultTexts.Size = new System.Drawing.Size(165, 23);
			this.btn_DefaultTexts.TabIndex = 3;
			this.btn_DefaultTexts.Text = "Default Texts";
			this.btn_DefaultTexts.TextID = 0;
			this.btn_DefaultTexts.TooltipText = "";
			this.btn_DefaultTexts.UseVisualStyleBackColor = true;
			this.btn_DefaultTexts.Click += new System.EventHandler(this.btn_DefaultTexts_Click);
			// 
			// gb_Backpostings
			// 
			this.gb_Backpostings.Controls.Add(this.tb_DocGroupBackpostings);
			this.gb_Backpostings.Controls.Add(this.lbl_Backpostings_DocGroup);
			this.gb_Backpostings.Controls.Add(this.chb_UseText_Backpostings);
			this.gb_Backpostings.Location = new System.Drawing.Point(388, 5);
			this.gb_Backpostings.Name = "gb_Backpostings";
			this.gb_Backpostings.Size = new System.Drawing.Size(197, 64);
			this.gb_Backpostings.TabIndex = 2;
			this.gb_Backpostings.TabStop = false;
			this.gb_Backpostings.Text = "Backpostings";
			this.gb_Backpostings.TextID = 0;
			// 
			// tb_DocGroupBackpostings
			// 
			this.tb_DocGroupBackpostings.AllowPaste = true;
			this.tb_DocGroupBackpostings.Location = new System.Drawing.Point(121, 20);
			this.tb_DocGroupBackpostings.MaxLength = 4000;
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
			this.chb_UseText_Backpostings.Size = new System.Drawing.Size(208, 18);
			this.chb_UseText_Backpostings.TabIndex = 2;
			this.chb_UseText_Backpostings.TabStop = false;
			this.chb_UseText_Backpostings.Text = "Use default text";
			this.chb_UseText_Backpostings.TextID = 0;
			this.chb_UseText_Backpostings.UseVisualStyleBackColor = true;
			this.chb_UseText_Backpostings.CheckedChanged += new System.EventHandler(this.chb_UseText_Backpostings_CheckedChanged);
			// 
			// gb_ValuationPostings
			// 
			this.gb_ValuationPostings.Controls.Add(this.tb_DocGroup);
			this.gb_ValuationPostings.Controls.Add(this.lbl_DocGroup);
			this.gb_ValuationPostings.Controls.Add(this.chb_UseText);
			this.gb_ValuationPostings.Location = new System.Drawing.Point(183, 5);
			this.gb_ValuationPostings.Name = "gb_ValuationPostings";
			this.gb_ValuationPostings.Size = new System.Drawing.Size(189, 64);
			this.gb_ValuationPostings.TabIndex = 1;
			this.gb_ValuationPostings.TabStop = false;
			this.gb_ValuationPostings.Text = "Valuation postings";
			this.gb_ValuationPostings.TextID = 0;
			// 
			// tb_DocGroup
			// 
			this.tb_DocGroup.AllowPaste = true;
			this.tb_DocGroup.Location = new System.Drawing.Point(111, 20);
			this.tb_DocGroup.MaxLength = 4000;
			this.tb_DocGroup.Name = "tb_DocGroup";
			this.tb_DocGroup.Size = new System.Drawing.Size(65, 20);
			this.tb_DocGroup.TabIndex = 1;
			this.tb_DocGroup.Text = "v";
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
			this.chb_UseText.Size = new System.Drawing.Size(208, 18);
			this.chb_UseText.TabIndex = 2;
			this.chb_UseText.TabStop = false;
			this.chb_UseText.Text = "Use default text";
			this.chb_UseText.TextID = 0;
			this.chb_UseText.UseVisualStyleBackColor = true;
			this.chb_UseText.CheckedChanged += new System.EventHandler(this.chb_UseText_CheckedChanged);
			// 
			// grid
			// 
			this.grid.ActivateFirstCellOnEnter = true;
			this.grid.AllowDelete = false;
			this.grid.AllowDrop = true;
			this.grid.AllowFiltering = false;
			this.grid.AllowMultiSelect = true;
			this.grid.BackColor = System.Drawing.Color.White;
			this.grid.CanAddNewRow = false;
			this.grid.CanSearch = false;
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
			this.grid.AfterRowEdited += new RowAfterEditedEventHandler(this.grid_AfterRowEdited);
			// 
			// TzFormValuationFCAccounts
			// 
			this.ClientSize = new System.Drawing.Size(784, 441);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.pnl_Bottom);
			this.Controls.Add(this.pnl_Top);
			this.MinimumSize = new System.Drawing.Size(800, 480);
			this.Name = "TzFormValuationFCAccounts";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Valuation of FC Accounts";
			this.pnl_Bottom.ResumeLayout(false);
			this.pnl_Top.ResumeLayout(false);
			this.pnl_Top.PerformLayout();
			this.gb_Backpostings.ResumeLayout(false);
			this.gb_Backpostings.PerformLayout();
			this.gb_ValuationPostings.ResumeLayout(false);
			this.gb_ValuationPostings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fills a grid row from one posting. Amounts, doc number and doc type are left empty here
		/// because RecalculatePostings fills them.
		/// </summary>
		TzRow CreateNewGridRow(TzPostingDataRow posting, Color backColor, bool visibleCells, bool rowChecked = true)
		{
			TzRow row = this.grid.NewRow();
			row.Tag = posting;
			row["checked"].Value = rowChecked;
			row["docDate"].Value = posting[TzPostingFrnFilter.DocDate].DateTimeValue;
			row["contraAccount"].Value = posting[TzPostingFrnFilter.ContraAccountCode].StringTrimValue;
			row["accountCode"].Value = posting[TzPostingFrnFilter.AccountCode].StringTrimValue;
			row["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;
			row["currencyCode"].Value = posting[TzPostingFrnFilter.CurrencyTransCode].StringTrimValue;
			row["costCenterCode"].Value = posting[TzPostingFrnFilter.CostCenterCode].StringTrimValue;

			// An InvoiceNum of -1 marks a posting without an invoice, so both invoice cells are
			// hidden instead of showing -1.
			if (posting[TzPostingFrnFilter.InvoiceNum].IntValue == -1)
			{
				row["invoiceNum"].Visible = false;
				row["freeInvoiceNum"].Visible = false;
			}
			else
			{
				row["invoiceNum"].Visible = true;
				row["invoiceNum"].Value = posting[TzPostingFrnFilter.InvoiceNum].StringTrimValue;
				row["freeInvoiceNum"].Visible = true;
				row["freeInvoiceNum"].Value = posting[TzPostingFrnFilter.FreeInvoiceNum].StringTrimValue;
			}

			row.BackColor = backColor;
			// Only rows built with visibleCells true show doc type, number, date and checkbox.
			// SaveValuationAsync counts only visible checkboxes as selections and takes each
			// transaction's header from the row whose docDate is editable.
			row["docType"].Visible = visibleCells;
			row["docNum"].Visible = visibleCells;
			row["docDate"].Visible = visibleCells;
			row["checked"].Visible = visibleCells;
			row["checked"].Editable = visibleCells;
			row["docDate"].Editable = visibleCells;

			// Opening-transaction postings are greyed here; RecalculatePostings repeats this and
			// colours all other rows by sign.
			if (posting[TzPostingFilter.BalanceType].IntValue == (int)BalanceType.OpeningTransaction)
			{
				row["debitGrossAmount"].ForeColor = Color.Gray;
				row["creditGrossAmount"].ForeColor = Color.Gray;
				row["text"].ForeColor = Color.Gray;
			}

			row.Tag = posting;

			return row;
		}


		/// <summary>
		/// Gives TzJokerManager a DataRow built from the posting; -1 in invoiceNum or partyNum is
		/// turned into DBNull. The int casts require those columns to hold int values.
		/// </summary>
		private DataRow PreparePostingForJoker(TzDataRow sourcePosting)
		{
			DataRow result = sourcePosting.ExportToDataTable().Rows[0];

			//Hide joker {invoiceNum} if it is not set
			if(!result.IsNull("invoiceNum") && (int)result["invoiceNum"] == -1)
			{
				result["invoiceNum"] = DBNull.Value;
			}

			//Hide joker {partyNum} if it is not set
			if (!result.IsNull("partyNum") && (int)result["partyNum"] == -1)
			{
				result["partyNum"] = DBNull.Value;
			}

			return result;
		}

		/// <summary>
		/// Walks the grid rows in display order and recomputes doc numbers, texts and amounts for
		/// each row. Rows of one transaction must be adjacent, because a new number is taken every
		/// time the transaction ID changes. Example with number text "100" and rows A, A, B: the
		/// first A row gets GetDocNum(100) without an increment, the second A row keeps it, and B
		/// gets GetDocNum(101).
		/// </summary>
		void RecalculatePostings()
		{
			this.grid.BeginUpdate();
			string docGroup = this.tb_DocGroup.Text.Trim();
			string docGroupBackpostings = this.tb_DocGroupBackpostings.Text.Trim();
			bool swapDebitCredit = this.rb_swapDebitCredit.Checked;
			int docNum = -1;
			// An empty or non-numeric entry makes TryParse return 0, so numbering then starts from
			// GetDocNum(0).
			int.TryParse(this.be_NumberRange.EditText.Trim(), out docNum);
			Guid previousTransactionID = Guid.Empty;

			foreach (TzRow row in this.grid.Rows)
			{
				//Calculation of texts
				TzPostingDataRow posting = (TzPostingDataRow)row.Tag;
				TzValuationPostingInfo valuationPostingInfo = (TzValuationPostingInfo)posting.Tag;
				Guid currentTransactionID = posting[TzPostingFilter.TransactionID].GuidValue;

				if (currentTransactionID != previousTransactionID)
				{
					if (previousTransactionID != Guid.Empty)
					{
						docNum++;
					}
					previousTransactionID = currentTransactionID;
					docNum = GetDocNum(docNum);
				}

				// The checkbox matching the row kind decides whether the joker template is
				// rendered. Otherwise ValuationText is used, or posting Text if ValuationText is
				// empty, so a user edit, which grid_AfterRowEdited stores in Text, survives only
				// on that last path.
				if (valuationPostingInfo.IsBackPosting ? this.chb_UseText_Backpostings.Checked : this.chb_UseText.Checked)
					row["text"].Value = TzJokerManager.GetString(valuationPostingInfo.IsBackPosting ? ValuationBackPostingText : ValuationPostingText, typeof(TzValuationTransactionJokers), PreparePostingForJoker(posting));
				else
				{
					if (!string.IsNullOrEmpty(posting[TzPostingFrnFilter.ValuationText].StringTrimValue))
						row["text"].Value = posting[TzPostingFrnFilter.ValuationText].StringTrimValue;
					else
						row["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;
				}

				//Calculation of amounts
				if (valuationPostingInfo.IsBackPosting)
				{
					if (swapDebitCredit)
					{
						posting[TzPostingFilter.DebitCreditFX].Value = !valuationPostingInfo.ParentPosting[TzPostingFilter.DebitCreditFX].BooleanValue;
						posting[TzPostingFrnFilter.AmountTC].Value = valuationPostingInfo.ParentPosting[TzPostingFrnFilter.NewConverted].DecimalValue;
						posting[TzPostingFrnFilter.NewConverted].Value = valuationPostingInfo.ParentPosting[TzPostingFrnFilter.AmountTC].DecimalValue;
					}
					else
					{
						posting[TzPostingFilter.DebitCreditFX].Value = valuationPostingInfo.ParentPosting[TzPostingFilter.DebitCreditFX].BooleanValue;
						posting[TzPostingFrnFilter.AmountTC].Value = -valuationPostingInfo.ParentPosting[TzPostingFrnFilter.AmountTC].DecimalValue;
						posting[TzPostingFrnFilter.NewConverted].Value = -valuationPostingInfo.ParentPosting[TzPostingFrnFilter.NewConverted].DecimalValue;
					}
				}
				row["debitGrossAmount"].Value = posting[TzPostingFrnFilter.AmountTC].Value;
				row["creditGrossAmount"].Value = posting[TzPostingFrnFilter.NewConverted].Value;
				// Both cells hold values, but DebitCreditFX true shows only the debit cell and
				// false shows only the credit cell.
				row["debitGrossAmount"].Visible = posting[TzPostingFilter.DebitCreditFX].BooleanValue;
				row["creditGrossAmount"].Visible = !posting[TzPostingFilter.DebitCreditFX].BooleanValue;

				row["docNum"].Value = docNum;
				row["docType"].Value = valuationPostingInfo.IsBackPosting ? docGroupBackpostings : docGroup;
				row["docDate"].Value = posting[TzPostingFrnFilter.DocDate].DateTimeValue;

				if (posting[TzPostingFilter.BalanceType].IntValue == (int)BalanceType.OpeningTransaction)
				{
					row["debitGrossAmount"].ForeColor = Color.Gray;
					row["creditGrossAmount"].ForeColor = Color.Gray;
					row["text"].ForeColor = Color.Gray;
				}
				else
				{
					// A null cell value converts to 0 and is shown in blue; only negative amounts
					// turn red.
					row["debitGrossAmount"].ForeColor = Convert.ToDecimal(row["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
					row["creditGrossAmount"].ForeColor = Convert.ToDecimal(row["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
				}
			}

			this.grid.EndUpdate();
		}

		/// <summary>
		/// Returns docNum unchanged if a range contains it. Otherwise it returns the minimum of the
		/// first range in list order whose minimum is above docNum, or docNum itself if no range
		/// qualifies. Example with ranges 1–10 and 20–30: 5 gives 5, 12 gives 20, 40 gives 40.
		/// </summary>
		int GetDocNum(int docNum)
		{
			Range range = null;
			for (int i = 0; i < listOfRanges.Count; i++)
			{
				range = listOfRanges[i];
				if (range.ContainsValue(docNum))
					break;
				else
				{
					if (range.Minimum > docNum)
					{
						docNum = range.Minimum;
						break;
					}
				}
			}

			return docNum;
		}

		/// <summary>
		/// Loops only while the user agrees to resend after an IllegalValuation warning, and
		/// returns true only when the server reports 0. Each pass rebuilds the selection and the
		/// query from the grid.
		/// </summary>
		async Task<bool> SaveValuationAsync()
		{
			// выделенные проводки
			bool withWarnings = true;
			bool isRetry;
			do
			{
				isRetry = false;

				// A transaction counts as selected when any of its rows has a visible, checked
				// checkbox. All rows of that transaction are then sent, including rows whose
				// checkbox is hidden.
				HashSet<Guid> selectedTransactionIds = this.grid.Rows.Cast<TzRow>()
					.Where(r => r["checked"].Visible && Convert.ToBoolean(r["checked"].Value))
					.Select(r => (r.Tag as TzPostingDataRow)[TzPostingFilter.TransactionID].GuidValue)
					.ToHashSet();

				Dictionary<Guid, List<TzRow>> transactionsPostings = this.grid.Rows.Cast<TzRow>()
					.Where(r => selectedTransactionIds.Contains((r.Tag as TzPostingDataRow)[TzPostingFilter.TransactionID].GuidValue))
					.GroupBy(r => (r.Tag as TzPostingDataRow)[TzPostingFilter.TransactionID].GuidValue)
					.ToDictionary(r => r.Key, r => r.ToList());

				// установка флага бэкпроводки
				// (вынесена после создания transactionsPostings, чтобы пробежать единожды по проводкам)
				foreach (var transaction in transactionsPostings.Values.SelectMany(t => t))
				{
					TzPostingDataRow posting = (TzPostingDataRow)transaction.Tag;
					TzValuationPostingInfo part = posting.Tag as TzValuationPostingInfo;

					// Marks back postings, and postings whose back posting belongs to another
					// selected transaction.
					posting[TzPostingFilter.Backposting].Value = part.IsBackPosting || (part.HasBackPosting && transactionsPostings.ContainsKey(part.BackPosting[TzPostingFilter.TransactionID].GuidValue));
				}

				// With nothing selected, nothing is sent, and btn_OK_Click keeps the dialog open.
				if (transactionsPostings.Count == 0)
				{
					return false;
				}

				// отправка выбранных проводок на сервер
				using (TzQuery query = new TzQuery(this, TzCommand.Valuation))
				{
					// таблица-флаг с настройкой, нужно ли останавливать валютирование, если есть ошибки или нет
					var settings = query.DS.Tables.Add("ValuationSettings");
					settings.Columns.Add("withWarnings", typeof(bool));
					// Starts true; once the user accepts the IllegalValuation warning, the local
					// withWarnings carries false into the query rebuilt on the next pass.
					settings.Rows.Add(withWarnings);

					foreach (KeyValuePair<Guid, List<TzRow>> transaction in transactionsPostings)
					{
						// Always found, because selection needs a visible checkbox, and
						// CreateNewGridRow sets checkbox visibility and docDate editability from
						// the same flag; this row supplies the transaction's doc type, number and
						// date.
						TzRow accountPart = transaction.Value.First(r => r["docDate"].Editable);

                        TzTransactionInfo transactionInfo = new TzTransactionInfo();
                        transactionInfo["transactionID"].Value = transaction.Key;
                        transactionInfo["numRangeFID"].Value = _numRangeFID;
                        transactionInfo["transactionTypeFID"].Value = 1;
                        transactionInfo["docType"].Value = Convert.ToString(accountPart["docType"].Value);
                        transactionInfo["docNum"].Value = Convert.ToInt32(accountPart["docNum"].Value);
                        transactionInfo["docDate"].Value = Convert.ToDateTime(accountPart["docDate"].Value);
                        transactionInfo["isConfirmed"].Value = true; 
                        // The Transaction table is created from the first transaction's schema and
                        // receives one row per transaction.
                        if (!query.DS.Tables.Contains("Transaction"))
                            query.DS.Tables.Add(transactionInfo.CreateDataTable("Transaction"));
                        
                        query.DS.Tables["Transaction"].Rows.Add(transactionInfo.Export(query.DS.Tables["Transaction"]));

                        foreach (var postingRow in transaction.Value)
                        {
                            TzPostingDataRow posting = (TzPostingDataRow)postingRow.Tag;
                            // The grid text, which may be a rendered joker template, is copied
                            // into the posting before export so the server receives what the user
                            // sees.
                            posting[TzPostingFilter.Text].Value = Convert.ToString(postingRow["text"].Value);
                            if (!query.DS.Tables.Contains("Posting"))
                                query.DS.Tables.Add(posting.CreateTableSchema());

                            posting.ExportToDataRow(query.DS.Tables["Posting"], null, -1);
                        }
					}

					// Runs with NoEvents so client events are generated only after success. The
					// form may be closed while this is awaited, hence the IsDisposed check.
					using (TzQuery readQuery = await TzClient.Manager.TaskQuery(query, TzQueryExecuteOptions.Default.NoEvents))
					{
						if (IsDisposed)
							return false;

						if (readQuery.Result == 0)
						{
							TzClient.Manager.GenerateEvents(readQuery);
							return true;
						}

						if (readQuery.Result == TzCommandError.IllegalValuation)
						{
							if (MessageBox.Show(this, TzLocalization.GetEnumText(TzCommandError.IllegalValuation, false) + Environment.NewLine + TzLocalization.CreateText(510196, "Do you want to continue valuation?"),
								TzLocalization.GetEnumText(TzCommand.Valuation, false), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								query.DS.Tables["ValuationSettings"].Rows[0]["withWarnings"] = withWarnings = false;
								isRetry = true;
							}
						}
						else if (readQuery.Result == TzCommandError.PastDocNumber)
						{
							// After confirmation the grid is refilled with the same postings,
							// keeping only these transactions checked, so RecalculatePostings
							// assigns numbers again; false keeps the dialog open.
							if (MessageBox.Show(this, TzLocalization.GetEnumText(TzCommandError.PastDocNumber, false) + Environment.NewLine + TzLocalization.Localize("ID_REFRESH_DOC_NUMS_CONTINUE_VALUATION"),
								TzLocalization.GetEnumText(TzCommand.Valuation, false), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								await FillAsync(null, transactionsPostings.Keys.ToHashSet());
								return false;
							}
						}
						else
						{
							// Any other error is shown and the loop ends with false.
							readQuery.ShowMessage(this);
						}
					}
				}
			}
			while (isRetry);

			return false;
		}

		/// <summary>
		/// The first call must pass postings; later calls may pass null to reuse the stored list,
		/// and without either an ArgumentNullException is thrown. selectedTransactionIDs null
		/// checks every row.
		/// </summary>
		public async Task<bool> FillAsync(List<TzPostingDataRow> postings = null, HashSet<Guid> selectedTransactionIDs = null)
		{
			if (postings != null)
				_postings = postings;

			if (_postings == null)
				throw new ArgumentNullException("postings");

			DataSet ds = null;

			using (TzQuery query = new TzQuery(this, TzCommand.GetValuation))
			using (TzQuery readQuery = await TzClient.Manager.TaskQuery(query, null))
			{
				if (readQuery.Result != 0)
					return false;

				// Keeps the dataset alive after readQuery is disposed; the using(ds) block below
				// releases it.
				readQuery.AutoDisposingDS = false;
				ds = readQuery.DS;
			}

			// Stops if isDisposed is set once the server call returns, before any control is
			// touched.
			if (this.isDisposed)
				return false;

			using (ds)
			{
				// Numbers
				DataTable dt = ds.Tables["NumRange"];
				var numRangeRows = dt.AsEnumerable();
				be_NumberRange.ImportFromTable(dt);
				// The previous _numRangeFID is kept if the server still returns that range.
				// Otherwise the first range flagged isDefault is used, or 0 when none is flagged.
				if (_numRangeFID == -1 || !numRangeRows.Any(n => (int)n["numRangeID"] == _numRangeFID))
					_numRangeFID = numRangeRows.Where(n => (bool)n["isDefault"]).Select(n => (int)n["numRangeID"]).FirstOrDefault();

				// If no item matches _numRangeFID, the current selection is left as it is.
				foreach (TzRow row in be_NumberRange.Items)
				{
					if ((row.Tag as TzDataRow).ID == _numRangeFID)
					{
						be_NumberRange.SelectedItem = row;
						break;
					}
				}

				// Texts
				foreach (DataRow r in ds.Tables["DefaultText"].Rows)
				{
					int textIndex = Convert.ToInt32(r["textIndex"]);
					string text = Convert.ToString(r["text"]).Trim();
					if (textIndex == 1)
						this.ValuationPostingText = text;
					else if (textIndex == 2)
						this.ValuationBackPostingText = text;
				}

				//Numbers range
				string rangeString = ds.Tables["FreeNums"].Rows[0][0].ToString();
				ObbenixObjectSerializer serializer = new ObbenixObjectSerializer();
				listOfRanges = serializer.Deserialize(rangeString, typeof(List<Range>)) as List<Range>;
			}

			// Sets transaction part of grid
			List<TzRow> rows = new List<TzRow>();
			grid.BeginUpdate();
			try
			{
				this.grid.ClearRows();

				foreach (TzPostingDataRow posting in _postings)
				{
					// Postings whose Backposting value is 1 get visible doc cells and a checkbox
					// on a grey background; all other postings get a white row with those cells
					// hidden.
					bool visibleCells = posting[TzPostingFilter.Backposting].IntValue == 1;
					Color backColor;

					if (posting[TzPostingFilter.Backposting].IntValue != 1)
						backColor = Color.FromArgb(255, 255, 255);
					else
						backColor = Color.FromArgb(235, 235, 235);

					bool rowChecked = selectedTransactionIDs == null || selectedTransactionIDs.Contains(posting[TzPostingFilter.TransactionID].GuidValue);

					TzRow row = CreateNewGridRow(posting, backColor, visibleCells, rowChecked);
					rows.Add(row);
				}
				// Rows are built first and added in one call between BeginUpdate and EndUpdate;
				// finally ensures EndUpdate also runs if building a row throws.
				grid.Rows.AddRange(rows);
			}
			finally
			{
				grid.EndUpdate();
			}

			// Amounts, texts and numbers are filled only here, so the rows must be added first.
			// The form then shows or activates itself, so callers display it through FillAsync.
			RecalculatePostings();

			if (Visible)
				this.Activate();
			else
				this.Show();

			return true;
		}

		void btn_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Opens the defaults dialog in joker mode; only OK replaces both templates and re-renders
		/// the texts.
		/// </summary>
		void btn_DefaultTexts_Click(object sender, EventArgs e)
		{
			using (TzFormDefaults form = new TzFormDefaults())
			{
				form.Mode = FormDefaultsMode.JOKER;
				form.JokerType = TzJokerFormType.FrnCurrency;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.ValuationPostingText = form.ValuationPostingText;
					this.ValuationBackPostingText = form.ValuationBackPostingText;
					RecalculatePostings();
				}
			}
		}

		private void tb_Text_Leave(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		/// <summary>
		/// OK is disabled during the await so a second click cannot send the valuation twice.
		/// Settings are saved only after a successful post, DialogResult.None keeps the form open,
		/// and the button is re-enabled only if the form still exists.
		/// </summary>
		async void btn_OK_Click(object sender, EventArgs e)
		{
			this.btn_OK.Enabled = false;
			try
			{
				if (await SaveValuationAsync())
				{
					TzClient.ClientConfig.ValuationSettings.Save(this);

					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					this.DialogResult = DialogResult.None;
				}
			}
			finally
			{
				if (!this.IsDisposed)
					this.btn_OK.Enabled = true;
			}
		}

		private void chb_UseText_CheckedChanged(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		/// <summary>
		/// Only stores the ID sent with each transaction; doc numbers are recalculated when the
		/// control loses focus.
		/// </summary>
		private void be_NumRange_SelectedItemChanged(object sender, EventArgs e)
		{
			if (be_NumberRange.SelectedItem != null)
				_numRangeFID = (be_NumberRange.SelectedItem.Tag as TzDataRow).ID;
		}


		private void tb_DocGroup_Leave(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		private void be_NumRange_Leave(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		/// <summary>
		/// Sets every checkbox, including hidden ones, which SaveValuationAsync ignores.
		/// Back-posting checkboxes become editable only when everything is selected.
		/// </summary>
		void Grid_SelectAllClicked(bool selectAll)
		{
			grid.BeginUpdate();
			foreach (TzRow row in grid.Rows)
			{
				row["checked"].Value = selectAll;

				TzPostingDataRow posting = row.Tag as TzPostingDataRow;
				TzValuationPostingInfo postingInfo = posting.Tag as TzValuationPostingInfo;

				// конт. проводку можно выбрать только если выбран счет. проводка
				if (postingInfo.IsBackPosting)
				{
					row["checked"].Editable = selectAll;
				}
			}
			grid.EndUpdate();
		}

		/// <summary>
		/// Text edits are written into posting Text. Checking or unchecking a non-back posting
		/// makes the visible checkboxes of back postings whose parent has the same transaction ID
		/// editable or locked. Unchecking also clears those back postings, so one cannot stay
		/// selected without its parent.
		/// </summary>
		void grid_AfterRowEdited(TzRow row, string columnName)
		{
			TzPostingDataRow posting = (TzPostingDataRow)row.Tag;

			if (columnName == "text")
			{
				posting[TzPostingFilter.Text].Value = Convert.ToString(row[columnName].Value);
			}
			else if (columnName == "checked")
			{
				var selectedState = Convert.ToBoolean(row["checked"].Value);
				var postingInfo = (TzValuationPostingInfo)posting.Tag;

				if (!postingInfo.IsBackPosting)
				{
					// если отмечен счет. проводка, то соотв. конт. тоже можно отметить для редактирования
					grid.BeginUpdate();
					Guid transactionId = posting[TzPostingFilter.TransactionID].GuidValue;
					foreach (TzRow r in grid.Rows)
					{
						if (r != row && r["checked"].Visible)
						{
							var p = (TzValuationPostingInfo)((TzPostingDataRow)r.Tag).Tag;
							if (p.IsBackPosting && p.ParentPosting[TzPostingFilter.TransactionID].GuidValue == transactionId)
							{
								r["checked"].Editable = selectedState;
								if (!selectedState)
								{
									r["checked"].Value = false;
								}
							}
						}
					}
					grid.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Either radio button re-runs RecalculatePostings, which reads rb_swapDebitCredit to
		/// choose the back-posting branch.
		/// </summary>
		private void rb_swapDebitCredit_CheckedChanged(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		private void rb_swapSign_CheckedChanged(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		/// <summary>
		/// Doc-group text boxes affect only the docType column, applied when the box loses focus.
		/// </summary>
		private void tb_DocGroupBackpostings_Leave(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		private void chb_UseText_Backpostings_CheckedChanged(object sender, EventArgs e)
		{
			RecalculatePostings();
		}

		private void tb_TextBackpostings_Leave(object sender, EventArgs e)
		{
			RecalculatePostings();
		}
	}
}
