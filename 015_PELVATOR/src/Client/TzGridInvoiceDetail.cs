/*
 * Lists the postings of one invoice and of the transactions tied to it, one grid row per posting.
 * GetPostings stores the invoice id and defers a server query to the next Application.Idle, so
 * calls made in between lead to a single query. The asynchronous result comes back in
 * OnGetPostings, which rebuilds all rows. Each row's Tag is a TzDataRow, which OpenTransaction,
 * CheckIsPostingPayment and DeletePayment read back. Dispose sets a flag and unregisters
 * callbacks, so results that arrive late are ignored.
 */
namespace PelvaTor
{
	using System;
    using System.ComponentModel;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using PelriDor;
	using IxtaVik;

    public class TzGridInvoiceDetail : PelriDor.TzGrid
	{

		#region Private Data Members

		/// <summary>
		/// Set in Dispose and checked by the idle handler and the query callback, so neither
		/// touches a disposed grid.
		/// </summary>
		bool disposed = false;

		//ctx menu items
		TzMenuItem mi_OpenTransaction;
		TzMenuItem mi_DeletePayment;

		/// <summary>
		/// Taken from TzClient.Manager in InitGrid; used to send the postings query and to
		/// unregister callbacks in Dispose.
		/// </summary>
		TzClientManager netClient;

		#endregion

		#region Constructor

		public TzGridInvoiceDetail()
		{
			InitGrid();
		}

		#endregion

		#region New Implementation

		/// <summary>
		/// Re-declared only to hide the collection from designer serialization and the property
		/// browser; it returns the base collection unchanged.
		/// </summary>
		[IxtaVik.TzConfigItem]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public new TzColumnCollection Columns
		{
			get { return base.Columns; }
		}

		/// <summary>
		/// Raised after payments are deleted. When nobody handles it, the grid reloads its own
		/// postings instead.
		/// </summary>
		public event EventHandler OnPaymentDelete;

		#endregion

		#region Methods

		void InitGrid()
		{
			ActivateFirstCellOnEnter = true;
			AllowDelete = false;
			AllowDrop = true;
			AllowFiltering = false;
			AllowMultiSelect = false;
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			CanAddNewRow = false;
			CanSearch = false;
			ConfigActive = true;
			ConfirmDelete = false;
			CopyCellVisibleWhenCreateNewRow = false;
			DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			FirstVisibleRowNumber = 0;
			LineColor = Color.LightGray;
			Name = "gridInvoiceDetail";
			ReadOnly = false;
			Size = new System.Drawing.Size(600, 300);
			Sortable = true;
			VirtualSorting = false;

			// The column rebuild is bracketed by BeginUpdate and EndUpdate, and any existing
			// columns are cleared before adding.
			BeginUpdate();
			Columns.Clear();

			TzColumn tzColumn;

			//number column
			TzGridNumberEdit gridNumberEdit = new TzGridNumberEdit();
			gridNumberEdit.InputType = TzInputType.Integer;
			tzColumn = new TzColumn("docNum", "Doc.#");
			tzColumn.EditControl = gridNumberEdit;
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.AllowSort = false;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.AllowSort = true;
			tzColumn.CaptionID = 34601;
			Columns.Add(tzColumn);

			//date column
			tzColumn = new TzColumn("docDate", "D.-Date");
			tzColumn.Width = 70;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.EditControl = new TzGridDatePicker();
			tzColumn.CaptionID = 34602;
			tzColumn.AllowSort = false;
			Columns.Add(tzColumn);

			//account column
			tzColumn = new TzColumn("accountCode", "Acc");
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.AllowSort = false;
			tzColumn.CaptionID = 34603;
			Columns.Add(tzColumn);

			//contra account column
			tzColumn = new TzColumn("contraAccount", "C/Acc");
			tzColumn.Width = 50;
			tzColumn.AllowEdit = false;
			tzColumn.AllowSort = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.CaptionID = 34604;
			Columns.Add(tzColumn);

			//text column
			tzColumn = new TzColumn("text", "Text");
			tzColumn.Width = 140;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.CaptionID = 34605;
			Columns.Add(tzColumn);

			// Each amount column gets its own number editor. Debit, credit and VAT show zeros,
			// while net and foreign amounts do not; FillAmountCell also hides zero cells per row.
			TzGridNumberEdit gridNumberEdit2 = new TzGridNumberEdit();
			gridNumberEdit2.IsShowZero = true;
			gridNumberEdit2.InputType = TzInputType.Price;
			//detailDebit column
			tzColumn = new TzColumn("debitGrossAmount", "Debit");
			tzColumn.Width = 85;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = gridNumberEdit2;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34606;
			Columns.Add(tzColumn);

			TzGridNumberEdit gridNumberEdit3 = new TzGridNumberEdit();
			gridNumberEdit3.IsShowZero = true;
			gridNumberEdit3.InputType = TzInputType.Price;

			//detailCredit
			tzColumn = new TzColumn("creditGrossAmount", "Credit");
			tzColumn.Width = 85;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = gridNumberEdit3;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34607;
			Columns.Add(tzColumn);


			TzGridNumberEdit gridNumberEdit4 = new TzGridNumberEdit();
			gridNumberEdit4.IsShowZero = false;
			gridNumberEdit4.InputType = TzInputType.Price;

			tzColumn = new TzColumn("amount", "Net Amount");
			tzColumn.Width = 80;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = gridNumberEdit4;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.Visible = true;
			tzColumn.CaptionID = 103222;
			Columns.Add(tzColumn);

			TzGridNumberEdit gridNumberEdit5 = new TzGridNumberEdit();
			gridNumberEdit5.IsShowZero = true;
			gridNumberEdit5.InputType = TzInputType.Price;
			tzColumn = new TzColumn("vatAmount", "VAT Amount");
			tzColumn.AllowSort = false;
			tzColumn.Width = 60;
			tzColumn.AllowEdit = false;
			tzColumn.EditControl = gridNumberEdit5;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34608;
			Columns.Add(tzColumn);

			//tax code column
			tzColumn = new TzColumn("vatCode", "VAT Code");
			tzColumn.Width = 60;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Left;
			tzColumn.AllowSort = false;
			tzColumn.CaptionID = 34609;
			Columns.Add(tzColumn);

			//cost center column
			tzColumn = new TzColumn("costCenterCode", "Cost Center");
			tzColumn.Width = 60;
			tzColumn.AllowEdit = false;
			tzColumn.TextAlign = HorizontalAlignment.Left;
			tzColumn.AllowSort = false;
			tzColumn.CaptionID = 34678;
			Columns.Add(tzColumn);

			//currency column
			tzColumn = new TzColumn("currencyCode", "Curr.");
			tzColumn.Width = 50;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.Visible = false;
			tzColumn.TextAlign = HorizontalAlignment.Center;
			tzColumn.CaptionID = 34611;
			Columns.Add(tzColumn);

			TzGridNumberEdit gridNumberEdit6 = new TzGridNumberEdit();
			gridNumberEdit6.IsShowZero = false;
			gridNumberEdit6.InputType = TzInputType.Price;

			tzColumn = new TzColumn("grossFcAmount", "F.-Amount");
			tzColumn.Width = 60;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.Visible = false;
			tzColumn.EditControl = gridNumberEdit6;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34612;
			Columns.Add(tzColumn);

			TzGridNumberEdit gridNumberEdit7 = new TzGridNumberEdit();
			gridNumberEdit7.IsShowZero = false;
			gridNumberEdit7.InputType = TzInputType.ExchangeRate;

			tzColumn = new TzColumn("exchangeRate", "Ex.-Rate");
			tzColumn.Width = 40;
			tzColumn.AllowSort = false;
			tzColumn.AllowEdit = false;
			tzColumn.Visible = false;
			tzColumn.EditControl = gridNumberEdit7;
			tzColumn.TextAlign = HorizontalAlignment.Right;
			tzColumn.CaptionID = 34613;
			Columns.Add(tzColumn);

			EndUpdate();


			mi_OpenTransaction = new TzMenuItem("Open Transaction");
			mi_OpenTransaction.Click += new EventHandler(mi_OpenTransaction_Click);
			mi_OpenTransaction.TextID = 46521;
			mi_DeletePayment = new TzMenuItem("Delete Payment");
			mi_DeletePayment.Click += new EventHandler(mi_DeletePayment_Click);
			mi_DeletePayment.TextID = 46522;

			// These are the initial enable rules. Open Transaction is updated on selection change
			// and Delete Payment before each right click.
			AddMenuItem(mi_OpenTransaction, TzContextMenuItemEnabled.CompanyViewAccess);
			AddMenuItem(mi_DeletePayment, TzContextMenuItemEnabled.Always);

			netClient = TzClient.Manager;
		}

		void OpenTransaction()
		{
			if (SelectedRow != null)
			{
				// Picks the editor from the payment type and the client role, defaulting to the
				// incoming invoice editor. Outgoing with role Customer gives
				// FinIncomingCashPayment. BankSettlement with any other role gives
				// FinOutgoingBankSettlement. CreditCard gives the credit card editor whatever the
				// role, and any other type keeps the invoice editor.
				var row = (TzDataRow)SelectedRow.Tag;
				var trxType = (TzTransactionType)row[TzPostingFrnFilter.TransactionType].IntValue;
				var editorType = TzTransactionEditorType.FinIncomingInvoice;
				var role = (TzPersonRole)row[TzPostingFrnFilter.ClientCommercialRoleFID].IntValue;
				var pmtType = (TzPaymentTransactionType)row[TzPostingFrnFilter.PaymentTransactionType].IntValue;

				if (pmtType == TzPaymentTransactionType.Outgoing)
					editorType = role == TzPersonRole.Customer ? TzTransactionEditorType.FinIncomingCashPayment : TzTransactionEditorType.FinOutgoingCashPayment;
				else if (pmtType == TzPaymentTransactionType.BankSettlement)
					editorType = role == TzPersonRole.Customer ? TzTransactionEditorType.FinIncomingBankSettlement : TzTransactionEditorType.FinOutgoingBankSettlement;
				else if (pmtType == TzPaymentTransactionType.CreditCard)
					editorType = TzTransactionEditorType.FinIncomingCreditCardPayment;

				TzClient.TransactionForm.GetTransaction(editorType, trxType, row[TzPostingFilter.TransactionFID].GuidValue);
			}
		}

		/// <summary>
		/// True only when at least one row is selected, the grid holds at least one bank-settlement
		/// posting, and every selected row's transaction id belongs to such a posting. Example: the
		/// invoice is T1 and a settlement is T2; selecting a T1 row gives false, and selecting only
		/// T2 rows gives true. The test compares transaction ids, so any posting of T2 passes.
		/// </summary>
		bool CheckIsPostingPayment()
		{
			var selectedRows = SelectedRows;
			if (selectedRows.Length == 0)
				return false;
			// check whether the item is included in the payment.
			var paymentFIDs = new List<Guid>();
			foreach (TzRow row in Rows)
			{
				var rowData = (TzDataRow)row.Tag;
				Guid postingFID = (Guid)rowData[TzPostingFilter.TransactionFID].Value;
				if (rowData[TzPostingFrnFilter.PaymentTransactionType].IntValue == (int)TzPaymentTransactionType.BankSettlement && !paymentFIDs.Contains(postingFID))
					paymentFIDs.Add(postingFID);
			}
			if (paymentFIDs.Count == 0)
				return false;
			//check if selected rows are included in the payment.
			foreach (var row in selectedRows)
			{
				var rowData = (TzDataRow)row.Tag;
				Guid postingFID = (Guid)rowData[TzPostingFilter.TransactionFID].Value;
				if (!paymentFIDs.Contains(postingFID))
					return false;
			}
			return true;
		}

		void DeletePayment()
		{
			if (!CheckIsPostingPayment())
				return;

			// Several postings can share one transaction, so ids are de-duplicated before
			// deletion.
			var selectedRows = SelectedRows;
			var paymentFIDs = new List<Guid>();
			foreach (var row in selectedRows)
			{
				var rowData = (TzDataRow)row.Tag;
				Guid postingFID = (Guid)rowData[TzPostingFilter.TransactionFID].Value;
				if (!paymentFIDs.Contains(postingFID))
					paymentFIDs.Add(postingFID);
			}

			if (TzClient.Instance.DeleteTransactions(paymentFIDs) == TzCommandError.OK)
			{
				if (OnPaymentDelete != null)
					OnPaymentDelete(this, EventArgs.Empty);
				else
					GetPostings(invoiceFID);
			}
		}

		/// <summary>
		/// Query callback. It returns without a message when the grid is disposed or the query was
		/// aborted, shows the error for any other non-OK result, and otherwise rebuilds the rows
		/// from the Posting table.
		/// </summary>
		void OnGetPostings(TzQuery query)
		{
			TzCommandError cmdError = query.Result;

			if (disposed || cmdError == TzCommandError.Aborted)
				return;

			if (cmdError != TzCommandError.OK)
			{
				query.ShowMessage(this);
				return;
			}

			DataTable table = query.DS.Tables["Posting"];

			BeginUpdate();
			ClearRows();
			List<TzRow> gridRows = new List<TzRow>();

			// Seeded with the invoice id so the invoice's own postings start no group. The first
			// posting of each other transaction puts a border under the previous row, but only
			// once per id, so a transaction whose rows are split apart gets no second border.
			List<Guid> trxGuids = new List<Guid>();
			trxGuids.Add(invoiceFID);

			// Anzahl Buchungen je Beleg: die Belegnummer steht bei der Rechnung selbst nur, wenn sie eine Buchung hat
			Dictionary<Guid, int> transactionPostings = new Dictionary<Guid, int>();
			// TryGetValue leaves count at 0 for a new id, so each id ends with its number of
			// postings. Example: an invoice with 3 postings counts 3, so docNum and docDate are
			// hidden on those rows.
			foreach (DataRow row in table.Rows)
			{
				Guid trxGuid = new TzDataRow(row)[TzPostingFilter.TransactionFID].GuidValue;
				int count;
				transactionPostings.TryGetValue(trxGuid, out count);
				transactionPostings[trxGuid] = count + 1;
			}

			foreach (DataRow row in table.Rows)
			{
				TzRow gridRow = NewRow();

				var dataRow = new TzDataRow(row);
				gridRow.Tag = dataRow;

				decimal debitGross = dataRow[TzPostingFrnFilter.DebitGrossAmount].DecimalValue;
				decimal creditGross = dataRow[TzPostingFrnFilter.CreditGrossAmount].DecimalValue;
				decimal vatAmount = dataRow[TzPostingFilter.VatAmount].DecimalValue;
				decimal amount = dataRow[TzPostingFilter.Amount].DecimalValue;

				Guid transactionGuid = dataRow[TzPostingFilter.TransactionFID].GuidValue;
				if (!trxGuids.Contains(transactionGuid) && gridRows.Count > 0)
				{
					trxGuids.Add(transactionGuid);
					gridRows[gridRows.Count - 1].HasBorder = true;
				}

				FillAmountCell("debitGrossAmount", gridRow, debitGross);
				FillAmountCell("creditGrossAmount", gridRow, creditGross);
				FillAmountCell("vatAmount", gridRow, vatAmount);
				FillAmountCell("amount", gridRow, amount);

				// Rows whose payment type value is 8 get grey debit, credit and VAT text. This
				// must follow FillAmountCell, which sets red or blue.
				if (dataRow[TzPostingFrnFilter.PaymentTransactionType].IntValue == 8)
				{
					gridRow["debitGrossAmount"].ForeColor = System.Drawing.Color.Gray;
					gridRow["creditGrossAmount"].ForeColor = System.Drawing.Color.Gray;
					gridRow["vatAmount"].ForeColor = System.Drawing.Color.Gray;
				}

				int transactionRoleCount = transactionPostings[transactionGuid];

				gridRow["docNum"].Visible = (transactionRoleCount == 1) || (transactionGuid != invoiceFID);
				gridRow["docNum"].Value = dataRow[TzPostingFrnFilter.Number].IntValue;
				gridRow["docDate"].Value = dataRow[TzPostingFrnFilter.TransactionDate].DateValue;
				gridRow["docDate"].Visible = (transactionRoleCount == 1) || (transactionGuid != invoiceFID);
				gridRow["accountCode"].Value = dataRow[TzPostingFrnFilter.AccountCode].StringValue;
				gridRow["contraAccount"].Value = dataRow[TzPostingFrnFilter.ContraAccount].StringValue;
				gridRow["text"].Value = dataRow[TzPostingFilter.AccruedFinanceText].StringValue;

				gridRow["vatAmount"].Value = vatAmount;
				gridRow["vatCode"].Value = dataRow[TzPostingFrnFilter.VatCode].StringValue;
				gridRow["costCenterCode"].Value = dataRow[TzPostingFrnFilter.CostCenterCode].StringValue;
				gridRow["currencyCode"].Value = dataRow[TzPostingFrnFilter.ForeignCurrencyCode].StringValue;
				// Foreign currency cells are shown only when the posting's currency differs from
				// the client's currency.
				gridRow["exchangeRate"].Visible = dataRow[TzPostingFrnFilter.CurrencyFID].IntValue != netClient.Client.CurrencyFID;
				gridRow["grossFcAmount"].Visible = dataRow[TzPostingFrnFilter.CurrencyFID].IntValue != netClient.Client.CurrencyFID;
				gridRow["exchangeRate"].Value = dataRow[TzPostingFilter.ExchangeRate].StringValue;
				// Debit and credit are added together, so 0 and 120.50 show as 120.50.
				gridRow["grossFcAmount"].Value = dataRow[TzPostingFrnFilter.ForeignCurDebitAmount].DecimalValue + dataRow[TzPostingFrnFilter.ForeignCurCreditAmount].DecimalValue;

				gridRows.Add(gridRow);
			}
			Rows.AddRange(gridRows);
			EndUpdate();
		}

		/// <summary>
		/// Hides zero values and colours negatives red and others blue: -5 is visible in red, 0 is
		/// hidden.
		/// </summary>
		private void FillAmountCell(string columnName, TzRow gridRow, decimal value)
		{
			gridRow[columnName].Value = value;
			gridRow[columnName].Visible = (value != 0);
			gridRow[columnName].ForeColor = (value < 0 ? Color.Red : Color.Blue);
		}

		/// <summary>
		/// True while the idle handler is attached. Example: GetPostings(A) and then GetPostings(B)
		/// before idle send one query, for B.
		/// </summary>
		bool waitingIddle = false;
		void GetPostings_WhenIdle(object sender, EventArgs e)
		{
			// Detached first, so each request runs once even if the query fails.
			Application.Idle -= GetPostings_WhenIdle;
			waitingIddle = false;
			if (disposed)
				return;
			using (TzQuery query = new TzQuery(this, TzCommand.GetPostedJournalForInvoiceId))
			{
				// The query's only input is a Party table holding one row with the invoice id.
				DataTable tableParty = new DataTable("Party");
				tableParty.Columns.Add("invoiceID", typeof(Guid));
				DataRow row = tableParty.NewRow();
				row["invoiceID"] = invoiceFID;
				tableParty.Rows.Add(row);
				query.DS.Tables.Add(tableParty);

				// Asynchronous; rows are filled later in OnGetPostings.
				if ((object)netClient != null)
					netClient.QueryWithCallback(this, query, OnGetPostings, TzQueryExecuteOptions.Default);
			}
		}

		public void GetPostings(Guid invoiceID)
		{
			invoiceFID = invoiceID;
			if (waitingIddle) return;
			waitingIddle = true;
			Application.Idle += GetPostings_WhenIdle;
		}

		private Guid invoiceFID = Guid.Empty;
		#endregion

		#region Overrides

		/// <summary>
		/// The flag is set before callbacks are unregistered, so a result already in flight returns
		/// early.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			disposed = true;
			if (netClient != null)
				netClient.UnregisterCallbacks(this, null);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Open Transaction is enabled only when the selected row carries posting data.
		/// </summary>
		protected override void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			base.OnSelectedIndexChanged(sender, e);
			bool enabled = false;
			if (SelectedRow != null && SelectedRow.Tag != null)
				enabled = true;
			mi_OpenTransaction.Enabled = enabled;
		}

		/// <summary>
		/// A double-click opens the selected posting's transaction.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			OpenTransaction();
		}
		#endregion

		#region ContextMenu
		/// <summary>
		/// Re-checked right before the context menu opens, so it matches the current selection.
		/// </summary>
		protected override void OnBeforeRightMouseClick(MouseEventArgs e)
		{
			mi_DeletePayment.Enabled = CheckIsPostingPayment();
			base.OnBeforeRightMouseClick(e);
		}

		void mi_OpenTransaction_Click(object sender, EventArgs e)
		{
			OpenTransaction();
		}

		void mi_DeletePayment_Click(object sender, EventArgs e)
		{
			DeletePayment();
		}
		#endregion
	}
}
