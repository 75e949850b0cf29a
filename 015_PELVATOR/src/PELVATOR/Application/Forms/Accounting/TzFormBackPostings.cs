/*
 * Builds a dialog that previews reversals of accounting postings and submits them with the
 * BackPostingsReverse command. Fill takes a DataSet with NumRange, Posting, optional VATNextPeriod
 * and optional Report tables. It moves each posting date forward one day, can remap VAT codes for
 * postings that land in the next VAT period, and adds one grid row per posting. Swap then writes
 * document numbers, text, document group and reversed amounts into both the grid and the source
 * DataRows, and runs again whenever a method, text, group or number-range control changes. OK
 * sends the checked rows through ReverseTransactions, and Print passes a filtered copy of the
 * stored DataSet to the report manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ATM;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
	public class TzFormBackPostings : TzForm
	{
		private TzButton     btn_OK;
		private TzButton     btn_Cancel;
		private Panel        pnl_Top;
		private TzGrid       grid_BackPostings;
		private TzGroupBox   gb_Text;
		public  TzRadioButton rb_useFollowing;
		public  TzRadioButton rb_useOrigin;
		private TzGroupBox   gb_Method;
		public  TzRadioButton rb_swapSign;
		public  TzRadioButton rb_swapDebitCredit;
		public  TzTextBox     tb_Text;
		private TzLabel      lbl_NumberRange;
		private TzLabel      lbl_DocGroup;
		public  TzTextBox     tb_DocGroup;
		private TzNumRangeButtonEdit be_NumberRange;
		private TzButton     btn_Deselect;
		private TzButton     btn_Select;
		private Panel        pnl_Bottom;
		protected TzPopupButton btn_Print;
		/// <summary>
		/// DataSet given to Fill, kept with its Report table removed; Swap's edits to its Posting
		/// rows show up here, and btn_Print_ItemClicked copies it.
		/// </summary>
		private DataSet ds;
		/// <summary>
		/// ID of the last number range picked in be_NumberRange; ReverseTransactions falls back to
		/// it when no item is selected.
		/// </summary>
		private Int32 lastSelectedNumRangeFID = -1;
		/// <summary>
		/// Maps each grid row's posting object to the DataRow it was imported from, so Swap can
		/// write the values it computes back into the DataSet.
		/// </summary>
		private Dictionary<TzPostingDataRow, DataRow> ht_posting = new Dictionary<TzPostingDataRow, DataRow>();
		/// <summary>
		/// Maps a posting's VAT ID to the next-period VAT ID the user chose for it; filled by Fill
		/// and sent by ReverseTransactions as the VATConvertion table.
		/// </summary>
		private Dictionary<Int32, Int32> ht_convertedVAT = new Dictionary<Int32, Int32>();
		/// <summary>
		/// Setting false checks rb_swapSign so that the other radio button in the group clears;
		/// reading returns whether debit/credit swapping is selected.
		/// </summary>
		public Boolean SwapDebitCredit { get { return this.rb_swapDebitCredit.Checked; } set { if (value) { this.rb_swapDebitCredit.Checked = true; } else  { this.rb_swapSign.Checked = true; } } }

		#region Forms methods
		public TzFormBackPostings() : base()
		{
			// Init adds grid columns to controls that InitializeComponent creates, so this order
			// matters.
			this.InitializeComponent();
			this.Init();
		}
		/// <summary>
		/// Fill must run before the dialog is used: Swap, ReverseTransactions and printing all read
		/// the grid rows and the stored ds that it sets up.
		/// </summary>
		public void Fill(DataSet ds)
		{
			DataTable tb_currentNumRange = ds.Tables["NumRange"];
			// Preselects the first number range flagged InUse; if none is flagged, nothing is
			// selected.
			this.be_NumberRange.ImportFromTable(tb_currentNumRange);
			foreach (TzRow item in this.be_NumberRange.Items)
			{
				if ((item.Tag as TzDataRow)[TzNumRangeFrnFilter.InUse].BooleanValue)
				{
					this.be_NumberRange.SelectedItem = item;
					break;
				}
			}

			// Finds the current VAT period in the client's list by start date, then takes the next
			// period's start date. If the current period is the last one, the date becomes
			// DateTime.MaxValue.Date and no posting can match it.
			Int32 VATPeriodIndex = -1;
			foreach (VATPeriod period in TzClient.Instance.VATPeriods)
			{
				if (period[TzVATPeriodFilter.DateFrom].DateValue == TzClient.Instance.VatPeriod[TzVATPeriodFilter.DateFrom].DateValue)
				{
					VATPeriodIndex = TzClient.Instance.VATPeriods.IndexOf(period);
					break;
				}
			}
			DateTime NextVATPeriodFrom = VATPeriodIndex != TzClient.Instance.VATPeriods.Count - 1 ? TzClient.Instance.VATPeriods[VATPeriodIndex + 1][TzVATPeriodFilter.DateFrom].DateValue : DateTime.MaxValue.Date;

			DataTable tb_NextPeriodVAT = ds.Tables["VATNextPeriod"];
			TzFormVATConversion form = null;
			Dictionary<Int32,String> NextPeriodVATCodes_ID_CODE = new Dictionary<Int32,String>();
			List<String> ExludedCodes = new List<String>();
			// Only when next-period VAT codes are supplied is a conversion dialog built; it lists
			// those codes for the user to pick from.
			if (tb_NextPeriodVAT != null)
			{
				foreach (DataRow row in tb_NextPeriodVAT.Rows)
				{
					Int32 vatID = Convert.ToInt32(row["vatID"]);
					String code = Convert.ToString(row["code"]).Trim();
					// Dictionary.Add throws if the table has the same vatID twice.
					NextPeriodVATCodes_ID_CODE.Add(vatID, code);
				}
				List<String> l = new List<String>();
				foreach (String code in NextPeriodVATCodes_ID_CODE.Values)
				{
					l.Add(code);
				}
				form = new TzFormVATConversion(l);
			}

			// askQuestion keeps the yes/no prompt to at most one per Fill; cancel holds the
			// answer, and Yes means VAT codes are to be converted.
			Boolean askQuestion = false;
			Boolean cancel = false;
			this.ht_convertedVAT.Clear();
			this.ht_posting.Clear();
			DataTable tb_posting = ds.Tables["Posting"];
			this.grid_BackPostings.BeginUpdate();
			foreach (DataRow row in tb_posting.Rows)
			{
				DateTime docDate = Convert.ToDateTime(row["docDate"]);
				// The date is moved forward one day in the source DataRow before Import, so both
				// the posting and the DataSet carry the shifted date. For example, 31 Mar becomes
				// 1 Apr.
				row["docDate"] = docDate.AddDays(1);

				// New posting from  row
				TzPostingDataRow posting = new TzPostingDataRow(); posting.Import(row);
				// Conversion only applies to VAT-bearing postings (VatID not -1) whose shifted
				// date is exactly the first day of the next VAT period.
				if (tb_NextPeriodVAT != null && posting[TzPostingFrnFilter.DocDate].DateValue == NextVATPeriodFrom && posting[TzPostingFilter.VatID].IntValue != -1)
				{
					if (askQuestion == false)
					{
						if (MessageBox.Show(TzLocalization.CreateText(117213, "There are backpostings in next VAT period. To convert VAT codes?"), TzLocalization.CreateText(500004, "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							cancel = true;
						}
						askQuestion = true;
					}
					if (cancel)
					{
						Int32 vatp_id = posting[TzPostingFilter.VatID].IntValue;
						String vatp_code = posting[TzPostingFrnFilter.VatCode].StringTrimValue;
						// The conversion dialog opens once per distinct VAT ID. A code the user
						// cancels goes into ExludedCodes, so that code is never offered again
						// during this Fill.
						if (!this.ht_convertedVAT.ContainsKey(vatp_id) && !ExludedCodes.Contains(vatp_code))
						{
							form.tb_From.Text = vatp_code;
							if (form.ShowDialog() == DialogResult.OK)
							{
								String convertIDCode = form.LastValue;
								Int32 vatIDConv = -1;
								// Reverse lookup from the chosen code text to its next-period VAT
								// ID; vatIDConv stays -1 when no code matches.
								foreach (Int32 key in NextPeriodVATCodes_ID_CODE.Keys)
								{
									if (NextPeriodVATCodes_ID_CODE[key] == convertIDCode)
									{
										vatIDConv = key;
										break;
									}
								}
								this.ht_convertedVAT.Add(vatp_id, vatIDConv);
							}
							else
							{
								ExludedCodes.Add(vatp_code);
							}
						}
						// This also applies to later postings with a VAT ID that was already
						// mapped, so every posting sharing that ID gets the same replacement ID
						// and code.
						if (ht_convertedVAT.ContainsKey(vatp_id))
						{
							Int32 vatOriginalID = ht_convertedVAT[vatp_id];
							String code = NextPeriodVATCodes_ID_CODE[vatOriginalID];
							posting[TzPostingFilter.VatID].Value = vatOriginalID;
							posting[TzPostingFrnFilter.VatCode].Value = code;
						}
					}
				}

				// Confirmed postings (Confirmed == 1) get a grey background and visible number,
				// date, group and checkbox cells. Unconfirmed ones stay white with those cells
				// hidden, which also keeps them out of reversal and printing.
				Boolean visibleCells = posting[TzPostingFilter.Confirmed].IntValue == 1;
				Color cellBackColor = posting[TzPostingFilter.Confirmed].IntValue != 1 ? Color.FromArgb(255, 255, 255) : Color.FromArgb(235, 235, 235);
				TzRow NewRow = CreateNewGridRow(posting, cellBackColor, visibleCells);
				this.grid_BackPostings.Rows.Add(NewRow);
				// Dictionary key is the posting instance; Swap looks up its source row through the
				// grid row's Tag.
				this.ht_posting.Add(posting, row);
			}
			this.grid_BackPostings.EndUpdate();

			// reports
			tb_posting = ds.Tables["Report"];
			// Each Report row becomes a menu item whose Tag holds the imported report info that
			// btn_Print_ItemClicked reads.
			this.btn_Print.Items.Clear();
			if (tb_posting != null && tb_posting.Rows.Count > 0)
			{
				foreach (DataRow row in tb_posting.Rows)
				{
					TzReportInfo reportInfo = new TzReportInfo(); reportInfo.Import(tb_posting, row);
					ToolStripMenuItem menuItem = new ToolStripMenuItem(reportInfo["name"].StringTrimValue);
					menuItem.Tag = reportInfo;
					this.btn_Print.Items.Add(menuItem);
				}
			}
			if (tb_posting != null)
			{
				// The Report table is removed before the DataSet is kept, so copies made for
				// printing contain only posting data.
				ds.Tables.Remove(tb_posting);
			}

			this.ds = ds;
			// Gives the newly filled rows their numbers, text and reversed amounts under the
			// current control settings.
			this.Swap();
		}
		/// <summary>
		/// Adds the grid columns once, keyed by the names that CreateNewGridRow and Swap use, then
		/// loads saved dialog settings.
		/// </summary>
		private void Init()
		{
			this.be_NumberRange.AutoComplete = false;
			this.be_NumberRange.IsUsualForm = true;

			this.grid_BackPostings.BeginUpdate();

			TzColumn column;
			TzGridCheckBox checkBox = new TzGridCheckBox();
			// Only the checkbox column is editable; the grid's ReadOnly flag is turned off at the
			// end of Init so these cells can be ticked.
			column = new TzColumn("checked", "");
			column.Width = 30;
			column.AllowEdit = true;
			column.EditControl = checkBox;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_DocNum = new TzGridNumberEdit(); numberEdit_DocNum.InputType = TzInputType.Integer;
			column = new TzColumn("docNum", "Doc.#");
			column.EditControl = numberEdit_DocNum;
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.AllowSort = true;
			column.CaptionID = 34601;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("docDate", "D.-Date");
			column.Width = 70;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.EditControl = new TzGridDatePicker();
			column.CaptionID = 34602;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("docType", "Doc.-Grp");
			column.Width = 20;
			column.AllowEdit = false;
			column.AllowEdit = false;
			column.CaptionID = 34600;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("accountCode", "Acc");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.CaptionID = 34603;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("contraAccount", "C/Acc");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.CaptionID = 34604;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("partyNum", "Party");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34614;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("partyName", "P.-Name");
			column.Width = 110;
			column.AllowEdit = false;
			column.CaptionID = 34615;
			// partyName, invoiceDate, costCenterCode, vatPercent, freeCode, userName and
			// modifyDate start as hidden columns.
			column.Visible = false;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("invoiceNum", "Inv.#");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34616;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("invoiceDate", "Inv.-Date");
			column.Width = 70;
			column.AllowEdit = false;
			column.Visible = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.CaptionID = 34617;
			column.EditControl = new TzGridDatePicker();
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("costCenterCode", "CC#");
			column.Width = 40;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Right;
			column.Visible = false;
			column.CaptionID = 34618;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("text", "Text");
			column.Width = 140;
			column.AllowEdit = false;
			column.CaptionID = 34605;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_debitAmount = new TzGridNumberEdit(); numberEdit_debitAmount.IsShowZero = true; numberEdit_debitAmount.InputType = TzInputType.GrossAmount;
			column = new TzColumn("debitGrossAmount", "Debit");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = numberEdit_debitAmount;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34606;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_creditAmount = new TzGridNumberEdit(); numberEdit_creditAmount.IsShowZero = true; numberEdit_creditAmount.InputType = TzInputType.GrossAmount;
			column = new TzColumn("creditGrossAmount", "Credit");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = numberEdit_creditAmount;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34607;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_vatAmount = new TzGridNumberEdit(); numberEdit_vatAmount.IsShowZero = true; numberEdit_vatAmount.InputType = TzInputType.GrossAmount;
			column = new TzColumn("vatAmount", "VAT Amount");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = numberEdit_vatAmount;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34608;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("vatCode", "VAT Code");
			column.Width = 60;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Left;
			column.CaptionID = 34609;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_VATPercent = new TzGridNumberEdit(); numberEdit_VATPercent.IsShowZero = true; numberEdit_VATPercent.InputType = TzInputType.Percent;
			column = new TzColumn("vatPercent", "VAT%");
			column.Width = 50;
			column.AllowEdit = false;
			column.Visible = false;
			column.EditControl = numberEdit_VATPercent;
			column.CaptionID = 34610;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("currencyCode", "Curr.");
			column.Width = 50;
			column.AllowEdit = false;
			column.TextAlign = HorizontalAlignment.Center;
			column.CaptionID = 34611;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_FCAmount = new TzGridNumberEdit(); numberEdit_FCAmount.IsShowZero = false; numberEdit_FCAmount.InputType = TzInputType.GrossAmount;
			column = new TzColumn("grossFcAmount", "F.-Amount");
			column.Width = 60;
			column.AllowEdit = false;
			column.EditControl = numberEdit_FCAmount;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34612;
			this.grid_BackPostings.Columns.Add(column);

			TzGridNumberEdit numberEdit_exRate = new TzGridNumberEdit(); numberEdit_exRate.IsShowZero = true; numberEdit_exRate.InputType = TzInputType.ExchangeRate;
			column = new TzColumn("exchangeRate", "Ex.-Rate");
			column.Width = 40;
			column.AllowEdit = false;
			column.EditControl = numberEdit_exRate;
			column.TextAlign = HorizontalAlignment.Right;
			column.CaptionID = 34613;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("freeCode", "Free");
			column.Width = 60;
			column.AllowEdit = false;
			column.CaptionID = 34619;
			column.Visible = false;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("userName", "User");
			column.Width = 60;
			column.AllowEdit = false;
			column.Visible = false;
			column.CaptionID = 34620;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("modifyDate", "Timestamp");
			column.Width = 70;
			column.AllowEdit = false;
			column.Visible = false;
			column.EditControl = new TzGridDatePicker();
			column.CaptionID = 34621;
			this.grid_BackPostings.Columns.Add(column);

			column = new TzColumn("isConfirmed", "Is Confirmed");
			column.Width = 70;
			column.AllowEdit = false;
			column.EditControl = new TzGridCheckBox();
			column.CaptionID = 34622;
			this.grid_BackPostings.Columns.Add(column);

			this.grid_BackPostings.ReadOnly = false;
			this.grid_BackPostings.EndUpdate();

			#region setting
			// Runs after the columns exist, so saved settings can apply to them; btn_OK_Click
			// saves settings with the matching Save call.
			TzClient.ClientConfig.BackPostingsSettings.Load(this);
			#endregion
		}
		/// <summary>
		/// Builds one grid row from a posting, initially checked. Cell groups are hidden when they
		/// don't apply: VAT cells when VatID is -1, foreign amount and rate when the currency
		/// equals the client currency, party and invoice cells when PartyID is empty.
		/// </summary>
		private TzRow CreateNewGridRow(TzPostingDataRow posting, Color backColor, Boolean visibleCells)
		{
			TzRow gridRow = this.grid_BackPostings.NewRow();
			gridRow.Tag = posting;
			gridRow["checked"].Value = Convert.ToBoolean(true);
			if (posting[TzPostingFilter.VatID].IntValue != -1)
			{
				gridRow["vatAmount"].Visible = true;
				gridRow["vatCode"].Visible = true;
				gridRow["vatPercent"].Visible = true;
			}
			else
			{
				gridRow["vatAmount"].Visible = false;
				gridRow["vatCode"].Visible = false;
				gridRow["vatPercent"].Visible = false;
			}

			if (posting[TzPostingFrnFilter.CurrencyID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.CurrencyID].IntValue)
			{
				gridRow["grossFcAmount"].Visible = true;
				gridRow["exchangeRate"].Visible = true;
			}
			else
			{
				gridRow["grossFcAmount"].Visible = false;
				gridRow["exchangeRate"].Visible = false;
			}
			if (posting[TzPostingFilter.PartyID].GuidValue != Guid.Empty)
			{
				gridRow["partyNum"].Visible = true;
				gridRow["partyName"].Visible = true;
				gridRow["invoiceNum"].Visible = true;
				gridRow["invoiceDate"].Visible = true;
			}
			else
			{
				gridRow["partyNum"].Visible = false;
				gridRow["partyName"].Visible = false;
				gridRow["invoiceNum"].Visible = false;
				gridRow["invoiceDate"].Visible = false;
			}

			gridRow["docDate"].Value = posting[TzPostingFrnFilter.DocDate].DateTimeValue;
			gridRow["accountCode"].Value = posting[TzPostingFrnFilter.AccountCode].StringTrimValue;
			gridRow["contraAccount"].Value = posting[TzPostingFrnFilter.ContraAccountCode].StringTrimValue;
			gridRow["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;
			gridRow["vatAmount"].Value = posting[TzPostingFilter.VatAmount].DecimalValue;
			gridRow["vatCode"].Value = posting[TzPostingFrnFilter.VatCode].StringTrimValue;
			gridRow["vatPercent"].Value = posting[TzPostingFilter.VatPercentage].DecimalValue;
			gridRow["currencyCode"].Value = posting[TzPostingFrnFilter.CurrencyCode].StringTrimValue;
			gridRow["exchangeRate"].Value = posting[TzPostingFilter.ExchangeRate].DecimalValue;
			gridRow["partyNum"].Value = posting[TzPostingFrnFilter.PartyNumber].StringTrimValue;
			gridRow["partyName"].Value = posting[TzPostingFrnFilter.SearchName].StringTrimValue;
			gridRow["invoiceNum"].Value = posting[TzPostingFrnFilter.InvoiceNumber].StringTrimValue;
			gridRow["invoiceDate"].Value = posting[TzPostingFrnFilter.InvoiceDate].DateTimeValue;
			gridRow["freeCode"].Value = posting[TzPostingFilter.FreeField1].StringTrimValue;
			gridRow["costCenterCode"].Value = posting[TzPostingFrnFilter.CostCenterCode].StringTrimValue;
			gridRow["userName"].Value = posting[TzPostingFrnFilter.UserName].StringTrimValue;
			gridRow["modifyDate"].Value = posting[TzPostingFrnFilter.ModifyDate].DateTimeValue;
			gridRow["isConfirmed"].Value = posting[TzPostingFrnFilter.IsConfirmed].BooleanValue;
			// VAT amount shows blue when zero or positive and red when negative; Swap repaints it
			// after reversing the sign.
			gridRow["vatAmount"].ForeColor = Convert.ToDecimal(gridRow["vatAmount"].Value) >= 0 ? Color.Blue : Color.Red;
			gridRow.BackColor = backColor;
			gridRow["docType"].Visible = visibleCells;
			gridRow["docNum"].Visible = visibleCells;
			gridRow["docDate"].Visible = visibleCells;
			// Hiding the checkbox also makes it uneditable; ReverseTransactions and printing skip
			// rows whose checkbox is not visible.
			gridRow["checked"].Visible = visibleCells;
			gridRow["checked"].Editable = visibleCells;

			return gridRow;
		}
		/// <summary>
		/// Recomputes every grid row from the posting values and the current controls, writing each
		/// result to the grid cell and to the matching DataRow in ds.
		/// </summary>
		private void Swap()
		{
			this.grid_BackPostings.BeginUpdate();

			Boolean swapDebitCredit = this.rb_swapDebitCredit.Checked;
			String docGroup = this.tb_DocGroup.Text.Trim();
			Int32 docNum = -1;

			// A failed parse leaves docNum at 0. After the decrement, an empty or non-numeric
			// entry, or 0, gives -1, and then document numbers are not written. For "100", docNum
			// starts at 99.
			Int32.TryParse(this.be_NumberRange.EditText.Trim(), out docNum);
			docNum--;
			Guid prevOriginalTransactionID = Guid.Empty;
			Boolean visibleCells = docNum != -1;
			foreach (TzRow row in this.grid_BackPostings.Rows)
			{
				TzPostingDataRow posting = (row.Tag as TzPostingDataRow);
				DataRow postingDataRow = this.ht_posting[posting];
				Guid transactionID = posting[TzPostingFilter.TransactionID].GuidValue;
				// The number goes up only when the transaction ID changes, so consecutive rows of
				// one transaction share a number. With a start of 100 and rows from transactions
				// A, A, B, the numbers are 100, 100, 101.
				if (transactionID != prevOriginalTransactionID)
				{
					prevOriginalTransactionID = transactionID;
					docNum++;
				}

				String text = this.rb_useOrigin.Checked ? posting[TzPostingFilter.Text].StringTrimValue : this.tb_Text.Text.Trim();
				row["text"].Value = text;
				postingDataRow["text"] = text;

				// The debit cell is shown when Sign is true and signs are being swapped, or when
				// Sign is false and debit/credit is being swapped; otherwise the credit cell is
				// shown.
				if ((posting[TzPostingFilter.Sign].BooleanValue && !swapDebitCredit) || (!posting[TzPostingFilter.Sign].BooleanValue && swapDebitCredit))
				{
					row["debitGrossAmount"].Visible = true;
					row["creditGrossAmount"].Visible = false;
				}
				else
				{
					row["debitGrossAmount"].Visible = false;
					row["creditGrossAmount"].Visible = true;
				}
				if (visibleCells)
				{
					row["docNum"].Value = docNum;
					postingDataRow["docNum"] = docNum;
				}
				row["docType"].Value = docGroup;
				postingDataRow["docType"] = docGroup;

				// Swapping debit/credit moves GrossAmount2 to debit and GrossAmount1 to credit,
				// keeping signs. Swapping sign keeps the sides and negates both. For GrossAmount1
				// = 100 and GrossAmount2 = 0, swap gives debit 0 and credit 100, while sign gives
				// debit -100 (red) and credit 0.
				Decimal tempValue1 = swapDebitCredit ? posting[TzPostingFrnFilter.GrossAmount2].DecimalValue : -posting[TzPostingFrnFilter.GrossAmount1].DecimalValue;
				row["debitGrossAmount"].Value = tempValue1;
				postingDataRow["debitGrossAmount"] = tempValue1;

				Decimal tempValue2 = swapDebitCredit ? posting[TzPostingFrnFilter.GrossAmount1].DecimalValue : -posting[TzPostingFrnFilter.GrossAmount2].DecimalValue;
				row["creditGrossAmount"].Value = tempValue2;
				postingDataRow["creditGrossAmount"] = tempValue2;

				// VAT and foreign amounts keep their sign under debit/credit swapping and are
				// negated under sign swapping.
				Decimal tempValue3 = swapDebitCredit ? posting[TzPostingFilter.VatAmount].DecimalValue : -posting[TzPostingFilter.VatAmount].DecimalValue;
				row["vatAmount"].Value = tempValue3;
				postingDataRow["vatAmount"] = tempValue3;

				Decimal tempValue4 = swapDebitCredit ? posting[TzPostingFrnFilter.GrossFCAmount].DecimalValue : -posting[TzPostingFrnFilter.GrossFCAmount].DecimalValue;
				row["grossFcAmount"].Value = tempValue4;
				postingDataRow["grossFcAmount"] = tempValue4;

				row["debitGrossAmount"].ForeColor = Convert.ToDecimal(row["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
				row["creditGrossAmount"].ForeColor = Convert.ToDecimal(row["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
				row["vatAmount"].ForeColor = Convert.ToDecimal(row["vatAmount"].Value) >= 0 ? Color.Blue : Color.Red;
				row["grossFcAmount"].ForeColor = Convert.ToDecimal(row["grossFcAmount"].Value) >= 0 ? Color.Blue : Color.Red;
			}
			this.grid_BackPostings.EndUpdate();
		}

		/// <summary>
		/// Sends the checked, visible rows as a BackPostingsReverse query. It returns true only
		/// when the server reports no error, and false when the number range text isn't an integer,
		/// nothing is checked, or the query fails or is declined.
		/// </summary>
		private Boolean ReverseTransactions()
		{
			Boolean swapDebitCredit = this.rb_swapDebitCredit.Checked;
			Boolean originText = this.rb_useOrigin.Checked;
			String text = this.tb_Text.Text.Trim();
			String docGroup = this.tb_DocGroup.Text.Trim();
			Int32 numRangeFID = -1;
			// Uses the selected range's ID, or the last one selected when the selection is empty;
			// this stays -1 if no range was ever selected.
			if (this.be_NumberRange.SelectedItem != null)
			{
				numRangeFID = (this.be_NumberRange.SelectedItem.Tag as TzDataRow).ID;
			}
			else
			{
				numRangeFID = this.lastSelectedNumRangeFID;
			}
			Int32 startDocNum;
			// Only checks that the start number parses. The document numbers sent are those Swap
			// already put in the grid cells.
			if (!Int32.TryParse(this.be_NumberRange.EditText.Trim(), out startDocNum))
			{
				return false;
			}

			List<TzRow> gridRows = new List<TzRow>();
			foreach (TzRow row in this.grid_BackPostings.Rows)
			{
				if (row["checked"].Visible && Convert.ToBoolean(row["checked"].Value))
				{
					gridRows.Add(row);
				}
			}
			if (gridRows.Count == 0)
			{
				return false;
			}
			else
			{
				using (TzQuery tzQuery = new TzQuery(this, TzCommand.BackPostingsReverse))
				{
					DataTable tb_transaction = tzQuery.DS.Tables.Add("Transaction");
					tb_transaction.Columns.Add("transactionID", typeof(Guid));
					tb_transaction.Columns.Add("docNum", typeof(Int32));
					tb_transaction.Columns.Add("numRangeFID", typeof(Int32));

					DataRow row = null;
					// One Transaction row is added per checked grid row, so a transaction with
					// several posting rows appears that many times with the same ID and number.
					foreach (TzRow gridRow in gridRows)
					{
						TzPostingDataRow posting = (gridRow.Tag as TzPostingDataRow);
						row = tb_transaction.NewRow();
						row["transactionID"] = posting[TzPostingFilter.TransactionID].GuidValue;
						row["docNum"] = Convert.ToInt32(gridRow["docNum"].Value);
						row["numRangeFID"] = numRangeFID;
						tb_transaction.Rows.Add(row);
					}

					// reverseFilter
					DataTable tb_reverseFilter = tzQuery.DS.Tables.Add("ReverseFilter");
					tb_reverseFilter.Columns.Add("swapDebit", typeof(Boolean));
					tb_reverseFilter.Columns.Add("useCustomText", typeof(Boolean));
					tb_reverseFilter.Columns.Add("customText", typeof(String));
					tb_reverseFilter.Columns.Add("docGroup", typeof(String));
					row = tb_reverseFilter.NewRow();
					row["swapDebit"] = swapDebitCredit;
					// The server flag is the inverse of rb_useOrigin: true means tb_Text replaces
					// each posting's own text.
					row["useCustomText"] = !originText;
					row["customText"] = text;
					row["docGroup"] = docGroup;
					tb_reverseFilter.Rows.Add(row);

					// VAT codes conversion
					if (this.ht_convertedVAT.Count > 0)
					{
						DataTable tb_vatConvertion = tzQuery.DS.Tables.Add("VATConvertion");
						tb_vatConvertion.Columns.Add("originalID", typeof(Int32));
						tb_vatConvertion.Columns.Add("convertionID", typeof(Int32));
						foreach (Int32 originalID in this.ht_convertedVAT.Keys)
						{
							tb_vatConvertion.Rows.Add(new Object[] { originalID, this.ht_convertedVAT[originalID] });
						}
					}

					Boolean again = false;
					// The query is resent only after the user agrees to override a closed fiscal
					// year or an out-of-range date; any other result ends the loop.
					do
					{
						using (TzQuery query = TzClient.Manager.ProcessQuery(tzQuery))
						{
							switch (query.Result)
							{
								case TzCommandError.None:
									return true;
								case TzCommandError.FiscalYearClosed:
									again = false;
									TzDataTable transactions = new TzDataTable(TzTable.Transaction, tzQuery.DS);
									// The Transaction table is read back from the query's DataSet.
									// If its first row doesn't allow editing, the error is shown
									// with no override offered.
									if (!transactions.Rows[0][TzTransactionFrnFilter.AllowEdit].BooleanValue)
									{
										query.ShowMessage();
										return false;
									}
									else
									{
										if (MessageBox.Show(this, TzLocalization.CreateToolTipText(520102, "Fiscal Year closed." +
											"{x}Do you really want to save?"), TzLocalization.CreateText(520102, "Save transactions"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
										{
											foreach (TzDataRow transaction in transactions.Rows)
											{
												// AllowEdit is cleared on every row and the table is
												// exported back into the DataSet in place of the old
												// one, then the loop sends the query again.
												transaction[TzTransactionFrnFilter.AllowEdit].Value = false;
											}
											tzQuery.DS.Tables.Remove("Transaction");
											transactions.ExportToDataSet(tzQuery.DS);
											again = true;
										}
										else
										{
											query.ShowMessage(this);
										}
									}
									break;
								case TzCommandError.DateBeyondRange:
									again = false;
									TzDataTable transactionsOutOfRange = new TzDataTable(TzTable.Transaction, tzQuery.DS);
									if (!transactionsOutOfRange.Rows[0][TzTransactionFrnFilter.AllowEdit].BooleanValue)
									{
										query.ShowMessage();
										return false;
									}
									else
									{
										again = false;
										if (MessageBox.Show(this, TzLocalization.CreateToolTipText(115000, "Date is beyond the range Post From/Until." +
											"{x}Do you really want to save?"), TzLocalization.CreateText(115000, "Save transaction"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
										{
											foreach (TzDataRow transaction in transactionsOutOfRange.Rows)
											{
												transaction[TzTransactionFrnFilter.AllowEdit].Value = false;
											}
											tzQuery.DS.Tables.Remove("Transaction");
											transactionsOutOfRange.ExportToDataSet(tzQuery.DS);
											again = true;
										}
										else
										{
											query.ShowMessage(this);
										}
									}
									break;
								// Any other error is shown and the loop ends, so the method
								// returns false.
								default:
									query.ShowMessage(this);
									break;

							}
						}
					}
					while (again == true);
				}
				return false;
			}
		}

		/// <summary>
		/// Sets every row's checkbox, including hidden ones on unconfirmed postings; those stay out
		/// of reversal and printing because of the visibility checks.
		/// </summary>
		private void SelectAll(Boolean value)
		{
			this.grid_BackPostings.BeginUpdate();
			foreach (TzRow row in this.grid_BackPostings.Rows)
			{
				row["checked"].Value = Convert.ToBoolean(value);
			}
			this.grid_BackPostings.EndUpdate();
		}
		#endregion

		#region Localization
		/// <summary>
		/// Maps the form caption, group boxes, radio buttons, labels and buttons to localization
		/// text IDs after the base class localizes.
		/// </summary>
		protected override void Localization()
		{
			base.Localization();

			this.be_NumberRange.CaptionID = 101003;
			this.be_NumberRange.ButtonTextID = 101002;

			this.TextID = 117200;

			this.gb_Method.TextID = 117201;
			this.rb_swapDebitCredit.TextID = 117202;
			this.rb_swapSign.TextID = 117203;

			this.gb_Text.TextID = 117204;
			this.rb_useOrigin.TextID = 117205;
			this.rb_useFollowing.TextID = 117206;

			this.lbl_DocGroup.TextID = 117207;
			this.lbl_NumberRange.TextID = 117208;

			this.btn_Select.TextID = 117209;
			this.btn_Deselect.TextID = 117210;

			this.btn_OK.TextID = 51530;
			this.btn_Cancel.TextID = 51529;
			this.btn_Print.TextID = 13939;
		}
		#endregion

		#region Window messages
		private void rb_useFollowing_CheckedChanged(object sender, EventArgs e)
		{
			// The custom text box is enabled only while "use following text" is selected; Swap
			// then switches the grid text between the original and the custom text.
			this.tb_Text.Enabled = this.rb_useFollowing.Checked;

			this.Swap();
		}
		private void rb_swapDebitCredit_CheckedChanged(object sender, EventArgs e)
		{
			this.Swap();
		}
		private void tb_Text_Leave(object sender, EventArgs e)
		{
			this.Swap();
		}
		#endregion

		#region Button messeges
		private void btn_OK_Click(object sender, EventArgs e)
		{
			// Settings are saved and the dialog closes with OK only after the reversal succeeds;
			// on failure the form stays open.
			if (this.ReverseTransactions())
			{
				TzClient.ClientConfig.BackPostingsSettings.Save(this);
				this.DialogResult = DialogResult.OK;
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

		private void be_NumRange_SelectedItemChanged(object sender, EventArgs e)
		{
			if (this.be_NumberRange.SelectedItem != null)
			{
				// Remembers the range ID so it is still available to ReverseTransactions if the
				// selection is later cleared.
				this.lastSelectedNumRangeFID = (this.be_NumberRange.SelectedItem.Tag as TzDataRow).ID;
			}
		}

		private void tb_DocGroup_Leave(object sender, EventArgs e)
		{
			this.Swap();
		}
		private void be_NumRange_Leave(object sender, EventArgs e)
		{
			this.Swap();
		}
		private void be_NumRange2_Leave(object sender, EventArgs e)
		{
			this.Swap();
		}
		/// <summary>
		/// Prints the chosen report with a copy of ds that keeps only the Posting rows whose
		/// transactionFID belongs to a checked, visible grid row. The copy means ds stays
		/// unchanged.
		/// </summary>
		private void btn_Print_ItemClicked(ToolStripItem item)
		{
			TzInfo reportInfo = (item.Tag as TzReportInfo);
			Guid reportID = reportInfo["reportID"].GuidValue;
			TzReportType type = (TzReportType)reportInfo["reportType"].IntValue;
			Boolean isArchive = false;

			DataSet tempDS = this.ds.Copy();
			List<Guid> GridPostingIDList = new List<Guid>();
			foreach (TzRow row in this.grid_BackPostings.Rows)
			{
				if (row["checked"].Visible && Convert.ToBoolean(row["checked"].Value))
				{
					TzPostingDataRow posting = (row.Tag as TzPostingDataRow);
					GridPostingIDList.Add(posting[TzPostingFilter.TransactionID].GuidValue);
				}
			}
			DataTable tb_postings = tempDS.Tables["Posting"];
			Int32 i = 0;
			// i only advances when a row is kept, because Remove shifts the next row into the
			// current index.
			while (i < tb_postings.Rows.Count)
			{
				DataRow row = tb_postings.Rows[i];
				Guid transactionFID = (Guid)row["transactionFID"];
				if (GridPostingIDList.Contains(transactionFID))
				{
					i++;
				}
				else
				{
					tb_postings.Rows.Remove(row);
				}
			}
			TzClient.ReportManager.PrintReport(reportID,
													 -1,
													 null,
													 null,
													 false,
													 null,
													 tempDS,
													 false,
													 isArchive,
													 type,
													 TzReportPrintFromSource.BackPostingsForm
			);
			return;
		}
		#endregion

		/// <summary>
		/// Creates and lays out the controls. Print starts disabled, the document group accepts at
		/// most two characters, and the defaults are debit/credit swapping with the original text,
		/// which leaves tb_Text disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnl_Bottom = new System.Windows.Forms.Panel();
			this.btn_Deselect = new PelriDor.TzButton();
			this.btn_Select = new PelriDor.TzButton();
			this.btn_Cancel = new PelriDor.TzButton();
			this.btn_OK = new PelriDor.TzButton();
			this.pnl_Top = new System.Windows.Forms.Panel();
			this.btn_Print = new PelriDor.TzPopupButton();
			this.be_NumberRange = new TzNumRangeButtonEdit();
			this.lbl_NumberRange = new PelriDor.TzLabel();
			this.lbl_DocGroup = new PelriDor.TzLabel();
			this.tb_DocGroup = new PelriDor.TzTextBox();
			this.gb_Text = new PelriDor.TzGroupBox();
			this.tb_Text = new PelriDor.TzTextBox();
			this.rb_useFollowing = new PelriDor.TzRadioButton();
			this.rb_useOrigin = new PelriDor.TzRadioButton();
			this.gb_Method = new PelriDor.TzGroupBox();
			this.rb_swapSign = new PelriDor.TzRadioButton();
			this.rb_swapDebitCredit = new PelriDor.TzRadioButton();
			this.grid_BackPostings = new PelriDor.TzGrid();
			this.pnl_Bottom.SuspendLayout();
			this.pnl_Top.SuspendLayout();
			this.gb_Text.SuspendLayout();
			this.gb_Method.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Bottom
			// 
			this.pnl_Bottom.Controls.Add(this.btn_Deselect);
			this.pnl_Bottom.Controls.Add(this.btn_Select);
			this.pnl_Bottom.Controls.Add(this.btn_Cancel);
			this.pnl_Bottom.Controls.Add(this.btn_OK);
			this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnl_Bottom.Location = new System.Drawing.Point(0, 405);
			this.pnl_Bottom.Name = "pnl_Bottom";
			this.pnl_Bottom.Size = new System.Drawing.Size(913, 45);
			this.pnl_Bottom.TabIndex = 0;
			// 
			// btn_Deselect
			// 
			this.btn_Deselect.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Deselect.Location = new System.Drawing.Point(93, 6);
			this.btn_Deselect.Name = "btn_Deselect";
			this.btn_Deselect.Size = new System.Drawing.Size(75, 23);
			this.btn_Deselect.TabIndex = 3;
			this.btn_Deselect.Text = "Deselect All";
			this.btn_Deselect.TextID = 0;
			this.btn_Deselect.TooltipText = "";
			this.btn_Deselect.UseVisualStyleBackColor = true;
			this.btn_Deselect.Click += new System.EventHandler(this.btn_Deselect_Click);
			// 
			// btn_Select
			// 
			this.btn_Select.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Select.Location = new System.Drawing.Point(12, 6);
			this.btn_Select.Name = "btn_Select";
			this.btn_Select.Size = new System.Drawing.Size(75, 23);
			this.btn_Select.TabIndex = 2;
			this.btn_Select.Text = "Select All";
			this.btn_Select.TextID = 0;
			this.btn_Select.TooltipText = "";
			this.btn_Select.UseVisualStyleBackColor = true;
			this.btn_Select.Click += new System.EventHandler(this.btn_Select_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(826, 10);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 1;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.TextID = 0;
			this.btn_Cancel.TooltipText = "";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
			this.btn_OK.Location = new System.Drawing.Point(744, 10);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "OK";
			this.btn_OK.TextID = 0;
			this.btn_OK.TooltipText = "";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// pnl_Top
			// 
			this.pnl_Top.Controls.Add(this.btn_Print);
			this.pnl_Top.Controls.Add(this.be_NumberRange);
			this.pnl_Top.Controls.Add(this.lbl_NumberRange);
			this.pnl_Top.Controls.Add(this.lbl_DocGroup);
			this.pnl_Top.Controls.Add(this.tb_DocGroup);
			this.pnl_Top.Controls.Add(this.gb_Text);
			this.pnl_Top.Controls.Add(this.gb_Method);
			this.pnl_Top.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_Top.Location = new System.Drawing.Point(0, 0);
			this.pnl_Top.Name = "pnl_Top";
			this.pnl_Top.Size = new System.Drawing.Size(913, 115);
			this.pnl_Top.TabIndex = 1;
			// 
			// btn_Print
			// 
			this.btn_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Print.BackColor = System.Drawing.SystemColors.Control;
			this.btn_Print.Enabled = false;
			this.btn_Print.Location = new System.Drawing.Point(797, 19);
			this.btn_Print.Name = "btn_Print";
			this.btn_Print.Size = new System.Drawing.Size(104, 23);
			this.btn_Print.TabIndex = 10;
			this.btn_Print.Text = "Print";
			this.btn_Print.TextID = 0;
			this.btn_Print.TooltipText = "";
			this.btn_Print.UseVisualStyleBackColor = true;
			this.btn_Print.ItemClicked += new PelriDor.TzPopupButton.ItemClickedEventHandler(this.btn_Print_ItemClicked);
			// 
			// be_NumberRange
			// 
			this.be_NumberRange.ButtonText = "...";
			this.be_NumberRange.ButtonWidth = 19;
			this.be_NumberRange.ButtonWidthPercent = 16;
			this.be_NumberRange.Caption = "TzForm";
			this.be_NumberRange.DefaultColumnIndex = 0;
			this.be_NumberRange.DefaultValue = null;
			this.be_NumberRange.EditStyle = PelriDor.TzButtonEditStyle.TextBoxReadOnly;
			this.be_NumberRange.EditText = "";
			this.be_NumberRange.FixedButton = false;
			this.be_NumberRange.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.be_NumberRange.IsBindingGrid = false;
			this.be_NumberRange.Location = new System.Drawing.Point(421, 70);
			this.be_NumberRange.Name = "be_NumberRange";
			this.be_NumberRange.ReadOnly = false;
			this.be_NumberRange.Selectable = true;
			this.be_NumberRange.SelectedItem = null;
			this.be_NumberRange.Size = new System.Drawing.Size(121, 20);
			this.be_NumberRange.TabIndex = 9;
			this.be_NumberRange.UpdateDataHandler = null;
			this.be_NumberRange.Value = null;
			this.be_NumberRange.SelectedItemChanged += new System.EventHandler(this.be_NumRange_SelectedItemChanged);
			this.be_NumberRange.Leave += new System.EventHandler(this.be_NumRange_Leave);
			// 
			// lbl_NumberRange
			// 
			this.lbl_NumberRange.AutoEllipsis = true;
			this.lbl_NumberRange.AutoSize = true;
			this.lbl_NumberRange.Location = new System.Drawing.Point(418, 51);
			this.lbl_NumberRange.Name = "lbl_NumberRange";
			this.lbl_NumberRange.Size = new System.Drawing.Size(79, 13);
			this.lbl_NumberRange.TabIndex = 7;
			this.lbl_NumberRange.Text = "Number Range";
			this.lbl_NumberRange.TextID = 0;
			this.lbl_NumberRange.TooltipText = "";
			// 
			// lbl_DocGroup
			// 
			this.lbl_DocGroup.AutoEllipsis = true;
			this.lbl_DocGroup.AutoSize = true;
			this.lbl_DocGroup.Location = new System.Drawing.Point(418, 3);
			this.lbl_DocGroup.Name = "lbl_DocGroup";
			this.lbl_DocGroup.Size = new System.Drawing.Size(62, 13);
			this.lbl_DocGroup.TabIndex = 6;
			this.lbl_DocGroup.Text = "Doc. Group";
			this.lbl_DocGroup.TextID = 0;
			this.lbl_DocGroup.TooltipText = "";
			// 
			// tb_DocGroup
			// 
			this.tb_DocGroup.AllowPaste = true;
			this.tb_DocGroup.Location = new System.Drawing.Point(421, 23);
			this.tb_DocGroup.MaxLength = 2;
			this.tb_DocGroup.Name = "tb_DocGroup";
			this.tb_DocGroup.Size = new System.Drawing.Size(121, 20);
			this.tb_DocGroup.TabIndex = 5;
			this.tb_DocGroup.Text = "t";
			this.tb_DocGroup.Leave += new System.EventHandler(this.tb_DocGroup_Leave);
			// 
			// gb_Text
			// 
			this.gb_Text.Controls.Add(this.tb_Text);
			this.gb_Text.Controls.Add(this.rb_useFollowing);
			this.gb_Text.Controls.Add(this.rb_useOrigin);
			this.gb_Text.Location = new System.Drawing.Point(209, 3);
			this.gb_Text.Name = "gb_Text";
			this.gb_Text.Size = new System.Drawing.Size(200, 100);
			this.gb_Text.TabIndex = 1;
			this.gb_Text.TabStop = false;
			this.gb_Text.Text = "Text";
			// 
			// tb_Text
			// 
			this.tb_Text.AllowPaste = true;
			this.tb_Text.Enabled = false;
			this.tb_Text.Location = new System.Drawing.Point(7, 67);
			this.tb_Text.Name = "tb_Text";
			this.tb_Text.Size = new System.Drawing.Size(187, 20);
			this.tb_Text.TabIndex = 4;
			this.tb_Text.Leave += new System.EventHandler(this.tb_Text_Leave);
			// 
			// rb_useFollowing
			// 
			this.rb_useFollowing.AutoSize = true;
			this.rb_useFollowing.Location = new System.Drawing.Point(6, 43);
			this.rb_useFollowing.Name = "rb_useFollowing";
			this.rb_useFollowing.Size = new System.Drawing.Size(108, 17);
			this.rb_useFollowing.TabIndex = 3;
			this.rb_useFollowing.Text = "Use following text";
			this.rb_useFollowing.TextID = 0;
			this.rb_useFollowing.UseVisualStyleBackColor = true;
			this.rb_useFollowing.CheckedChanged += new System.EventHandler(this.rb_useFollowing_CheckedChanged);
			// 
			// rb_useOrigin
			// 
			this.rb_useOrigin.AutoSize = true;
			this.rb_useOrigin.Checked = true;
			this.rb_useOrigin.Location = new System.Drawing.Point(6, 19);
			this.rb_useOrigin.Name = "rb_useOrigin";
			this.rb_useOrigin.Size = new System.Drawing.Size(72, 17);
			this.rb_useOrigin.TabIndex = 2;
			this.rb_useOrigin.TabStop = true;
			this.rb_useOrigin.Text = "Use origin";
			this.rb_useOrigin.TextID = 0;
			this.rb_useOrigin.UseVisualStyleBackColor = true;
			// 
			// gb_Method
			// 
			this.gb_Method.Controls.Add(this.rb_swapSign);
			this.gb_Method.Controls.Add(this.rb_swapDebitCredit);
			this.gb_Method.Location = new System.Drawing.Point(3, 3);
			this.gb_Method.Name = "gb_Method";
			this.gb_Method.Size = new System.Drawing.Size(200, 100);
			this.gb_Method.TabIndex = 0;
			this.gb_Method.TabStop = false;
			this.gb_Method.Text = "Method";
			// 
			// rb_swapSign
			// 
			this.rb_swapSign.AutoSize = true;
			this.rb_swapSign.Location = new System.Drawing.Point(7, 44);
			this.rb_swapSign.Name = "rb_swapSign";
			this.rb_swapSign.Size = new System.Drawing.Size(74, 17);
			this.rb_swapSign.TabIndex = 1;
			this.rb_swapSign.Text = "Swap sign";
			this.rb_swapSign.TextID = 0;
			this.rb_swapSign.UseVisualStyleBackColor = true;
			// 
			// rb_swapDebitCredit
			// 
			this.rb_swapDebitCredit.AutoSize = true;
			this.rb_swapDebitCredit.Checked = true;
			this.rb_swapDebitCredit.Location = new System.Drawing.Point(7, 20);
			this.rb_swapDebitCredit.Name = "rb_swapDebitCredit";
			this.rb_swapDebitCredit.Size = new System.Drawing.Size(109, 17);
			this.rb_swapDebitCredit.TabIndex = 0;
			this.rb_swapDebitCredit.TabStop = true;
			this.rb_swapDebitCredit.Text = "Swap debit/credit";
			this.rb_swapDebitCredit.TextID = 0;
			this.rb_swapDebitCredit.UseVisualStyleBackColor = true;
			this.rb_swapDebitCredit.CheckedChanged += new System.EventHandler(this.rb_swapDebitCredit_CheckedChanged);
			// 
			// grid_BackPostings
			// 
			this.grid_BackPostings.ActivateFirstCellOnEnter = true;
			this.grid_BackPostings.AllowDelete = false;
			this.grid_BackPostings.AllowDrop = true;
			this.grid_BackPostings.AllowFiltering = false;
			this.grid_BackPostings.AllowMultiSelect = true;
			this.grid_BackPostings.BackColor = System.Drawing.Color.White;
			this.grid_BackPostings.CanAddNewRow = false;
			this.grid_BackPostings.CanSearch = false;
			this.grid_BackPostings.ColumnBackColor = System.Drawing.Color.LightGray;
			this.grid_BackPostings.ConfigActive = true;
			this.grid_BackPostings.ConfirmDelete = true;
			this.grid_BackPostings.CopyCellVisibleWhenCreateNewRow = false;
			this.grid_BackPostings.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.grid_BackPostings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid_BackPostings.DoNotShowCaptionCreateNewRow = false;
			this.grid_BackPostings.FirstVisibleRowNumber = 0;
			this.grid_BackPostings.LineColor = System.Drawing.Color.LightGray;
			this.grid_BackPostings.Location = new System.Drawing.Point(0, 115);
			this.grid_BackPostings.Name = "grid_BackPostings";
			this.grid_BackPostings.ReadOnly = true;
			this.grid_BackPostings.RowsCount = 0;
			this.grid_BackPostings.RowsCountToSendRequest = 5;
			this.grid_BackPostings.ShowExportExcel = true;
			this.grid_BackPostings.Size = new System.Drawing.Size(913, 290);
			this.grid_BackPostings.Sortable = true;
			this.grid_BackPostings.TabIndex = 2;
			this.grid_BackPostings.UnFocusedSelectedColor = System.Drawing.Color.Gray;
			this.grid_BackPostings.VirtualSorting = false;
			// 
			// TzFormBackPostings
			// 
			this.ClientSize = new System.Drawing.Size(913, 450);
			this.Controls.Add(this.grid_BackPostings);
			this.Controls.Add(this.pnl_Top);
			this.Controls.Add(this.pnl_Bottom);
			this.MinimumSize = new System.Drawing.Size(558, 240);
			this.Name = "TzFormBackPostings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Back postings";
			this.pnl_Bottom.ResumeLayout(false);
			this.pnl_Top.ResumeLayout(false);
			this.pnl_Top.PerformLayout();
			this.gb_Text.ResumeLayout(false);
			this.gb_Text.PerformLayout();
			this.gb_Method.ResumeLayout(false);
			this.gb_Method.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
