/*
 * Shows invoices for one person role in a grid, loads them from the server with a filter, and
 * opens either the selected invoice or a new one in a transaction form. Init defines the columns
 * and then calls GetInvoices, which sends a one-row filter table through TzClient.Manager and
 * passes the result to FillData to rebuild every row. m_transactionID records which invoice to
 * reselect across reloads: RefreshData stores the current selection and OnSaveTransction stores
 * the transaction just saved. InitControl and DoneControl add and remove the fiscal-year refresh,
 * and the context menu and the F5 key use the same load path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using IxtaVik;
using TelbeNix;
using PelriDor;

namespace PelvaTor
{
	public class TzGridInvoice : TzGrid
	{
		#region Member variables

		/// <summary>
		/// Chooses both the role sent in the filter by GetInvoices and the editor type used to open
		/// invoices; it must be Creditor or Debtor before any invoice form is opened.
		/// </summary>
		private TzPersonRole m_PersonRole;

		#endregion

		#region Public properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzPersonRole PersonRole
		{
			get { return m_PersonRole; }
			set { m_PersonRole = value; }
		}

		/// <summary>
		/// Sent as openStatus by GetInvoices and also picks the sort column there; it starts as
		/// Open.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzInvoiceSelectEnum InvoiceFilter
		{
			get;
			set;
		} = TzInvoiceSelectEnum.Open;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TzTransactionEditorType TransactionEditorType
		{
			// Maps the role to an editor type; any role other than Creditor or Debtor throws, so
			// NewInvoice and GetInvoice fail until PersonRole is set to one of those.
			get
			{
				switch (PersonRole)
				{
					case TzPersonRole.Creditor:
						return TzTransactionEditorType.Invoice_Creditor;

					case TzPersonRole.Debtor:
						return TzTransactionEditorType.Invoice_Debtor;

					default:
						throw new Exception("Wrong Person Role");
				}
			}
		}

		#endregion

		/// <summary>
		/// Guid of the invoice that FillData should select after the next reload; with Guid.Empty,
		/// FillData falls back to the last row unless some row carries that Guid.
		/// </summary>
		private Guid m_transactionID = Guid.Empty;

		/// <summary>
		/// Passed unchanged as currencyFID in the filter row and starts as -1; set it before Init,
		/// because Init loads data at once.
		/// </summary>
		public int CurrencyFID
		{
			get;
			set;
		} = -1;

		#region Constructors

		public TzGridInvoice()
		{
		}

		#endregion

		#region TzGrid implementation

		protected override void InitControl()
		{
			base.InitControl();
			InitializeComponent();
			// Without a client manager only the base setup and component init run, so no menu
			// items are added and there is no fiscal-year subscription; DoneControl's matching
			// guard then skips the unsubscribe.
			if (TzClient.Manager == null)
				return;

			CanAddNewRow = false;
            this.ReadOnly = false;

            //
			// popup menu
			//
			TzMenuItem item = new TzMenuItem("Open Invoice", new EventHandler(this.grid_Properties));
			item.TextID = 46517;
			item.Image = Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico"));
			this.AddMenuItem(item, TzContextMenuItemEnabled.DefaultEnabled);
			TzMenuItem miCut = new TzMenuItem("New", new EventHandler(this.grid_New));
			miCut.TextID = 46516;
			this.AddMenuItem(miCut, TzContextMenuItemEnabled.DefaultAndMultiEnabled);

            if (TzClient.Manager != null)
            {
                // FiscalYearChanged is reached through the type name, so the subscription lives
                // outside this grid; DoneControl must remove it, or the handler keeps the grid
                // reachable and keeps reloading it.
                TzClient.FiscalYearChanged += TzClient_FiscalYearChanged;
            }
        }

		protected override void DoneControl()
		{
			base.DoneControl();

            if (TzClient.Manager != null)
            {
                TzClient.FiscalYearChanged -= TzClient_FiscalYearChanged;
            }
        }

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F5 reloads while keeping the current selection; returning false reports the key to
			// WinForms as not handled, and the base handler is not called for it.
			if (keyData == Keys.F5)
			{
				RefreshData();
				return false;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows)
		{
			base.OnBeforeRowsDeleted(args, rows);
			// Cancelling stops the grid from removing the rows itself. Instead, the deletion goes
			// to the client as one batch of invoice Guids taken from each row's tag, and the rows
			// stay in the grid here.
			args.Cancel = true;

            var invoiceFIDs = new List<Guid>();
			foreach (TzRow row in rows)
			{
				Guid invoiceID = (row.Tag as TzInvoiceDataRow)["invoiceID"].GuidValue;
                invoiceFIDs.Add(invoiceID);
			}
            TzClient.Instance.DeleteTransactions(invoiceFIDs);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Call once per grid, because each call appends another full set of columns. PersonRole
        /// and CurrencyFID should already be set, since the final GetInvoices reads them. In
        /// ChooseInvoiceMode.ESRPayments the party, pay term, account and payslip columns are
        /// shown; in any other mode they are hidden.
        /// </summary>
        public void Init(string gridName, ChooseInvoiceMode mode, TzInvoiceSelectEnum invoiceFilter)
		{
			//
			// settings
			//
			this.Name = gridName;
			InvoiceFilter = invoiceFilter;

			//
			// columns
			//
			TzGridNumberEdit nee = new TzGridNumberEdit();
			nee.InputType = TzInputType.Integer;
			// The column keys given here must match the keys FillData writes into, because each
			// row cell is looked up by this exact string.
			TzColumn defColumn = new TzColumn("invoiceNum", "Invoice#");
			defColumn.EditControl = nee;
			defColumn.Width = 60;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.CaptionID = 46500;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("freeInvoiceNum", "Free #");
			defColumn.Width = 60;
			defColumn.AllowEdit = false;
			defColumn.CaptionID = 46515;
			this.Columns.Add(defColumn, -1);
			// Hidden after being added, in every mode, yet FillData still fills it.
			defColumn.Visible = false;

			defColumn = new TzColumn("partyShortName", "Party");
			defColumn.AllowEdit = false;
			defColumn.Width = 80;
			defColumn.CaptionID = 46501;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("partyName", "Party Name");
			defColumn.AllowEdit = false;
			defColumn.Width = 120;
			defColumn.CaptionID = 46579;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("partyNum", "Party#");
			defColumn.AllowEdit = false;
			defColumn.Width = 60;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.CaptionID = 46502;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("freePartyNum", "Free Code");
			defColumn.AllowEdit = false;
			defColumn.Width = 60;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.CaptionID = 46567;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

            TzGridDatePicker dpInvoice = new TzGridDatePicker();
            defColumn = new TzColumn("invoiceDate", "Date");
            defColumn.AllowEdit = false;
            defColumn.Width = 70;
            defColumn.EditControl = dpInvoice;
            defColumn.CaptionID = 46503; 
            this.Columns.Add(defColumn, -1);

            TzGridDatePicker dpDue = new TzGridDatePicker();
            defColumn = new TzColumn("dueDate", "DueDate");
			defColumn.Width = 70;
			defColumn.AllowEdit = false;
			defColumn.EditControl = dpDue;
			defColumn.CaptionID = 46504;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("payTermCode", "PayTerm");
			defColumn.Width = 70;
			defColumn.AllowEdit = false;
			defColumn.CaptionID = 46505;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("accountCode", "Acc.");
			defColumn.Width = 70;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Center;
			defColumn.CaptionID = 46506;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("text", "Text");
			defColumn.Width = 180;
			defColumn.AllowEdit = false;
			defColumn.CaptionID = 46507;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("currencyCode", "Curr.");
			defColumn.Width = 50;
			defColumn.AllowEdit = false;
			defColumn.CaptionID = 46508;
			this.Columns.Add(defColumn, -1);

			TzGridNumberEdit nee2 = new TzGridNumberEdit();
			nee2.InputType = TzInputType.SignedDecimal;
			defColumn = new TzColumn("totalAmount", "Amount");
			defColumn.Width = 80;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.EditControl = nee2;
			defColumn.CaptionID = 46509; 
			this.Columns.Add(defColumn, -1);

			TzGridNumberEdit nee3 = new TzGridNumberEdit();
			nee3.InputType = TzInputType.SignedDecimal;
			defColumn = new TzColumn("totalAmountFC", "AmountFC");
			defColumn.Width = 80;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.EditControl = nee3;
			defColumn.CaptionID = 46510;
			this.Columns.Add(defColumn, -1);

			TzGridNumberEdit nereture = new TzGridNumberEdit();
			nereture.InputType = TzInputType.Rate;
			defColumn = new TzColumn("exchangeRate", "Exch. Rate");
			defColumn.Width = 80;
			defColumn.AllowEdit = false;
			defColumn.EditControl = nereture;
			defColumn.CaptionID = 46513;
			this.Columns.Add(defColumn, -1);

			TzGridNumberEdit nee4 = new TzGridNumberEdit();
			nee4.InputType = TzInputType.SignedDecimal;
			defColumn = new TzColumn("balance", "Open");
			defColumn.Width = 80;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.EditControl = nee4;
			defColumn.CaptionID = 46511;
			this.Columns.Add(defColumn, -1);

			TzGridNumberEdit nee5 = new TzGridNumberEdit();
			nee5.InputType = TzInputType.SignedDecimal;
			defColumn = new TzColumn("balanceFC", "OpenFC");
			defColumn.Width = 80;
			defColumn.AllowEdit = false;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.EditControl = nee5;
			defColumn.CaptionID = 46512;
			this.Columns.Add(defColumn, -1);

			// FillData hides this cell in each row whose run number is zero or less.
			defColumn = new TzColumn("inPaymentRunNum", "In PaymentRun#");
			defColumn.AllowEdit = false;
			defColumn.Width = 60;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.CaptionID = 46580;
			this.Columns.Add(defColumn, -1);

			defColumn = new TzColumn("payslipCode", "Payslip Code");
			defColumn.AllowEdit = false;
			defColumn.Width = 60;
			defColumn.TextAlign = HorizontalAlignment.Right;
			defColumn.CaptionID = 46568;
			defColumn.Visible = mode == ChooseInvoiceMode.ESRPayments;
			this.Columns.Add(defColumn, -1);

			// Loads data at the end, so the grid is filled as soon as Init returns.
			GetInvoices();
		}

		public void NewInvoice()
		{
			// The form is created for the hosting form; the save callback makes a save reload this
			// grid and select the saved invoice.
			TzTransactionForm frm = TzTransactionForm.Create(FindForm());
			frm.SaveTransactionCallback = OnSaveTransction;
			frm.NewTransaction(TransactionEditorType, TzTransactionType.Invoice);
		}

		public void GetInvoices()
		{
			using (TzQuery query = new TzQuery(this, TzCommand.GetInvoices))
			{
				// The server reads its criteria from a one-row table named InvoiceFilter added to
				// the query's dataset, so these column names must be the ones the command expects.
				DataTable t = query.DS.Tables.Add("InvoiceFilter");
				t.Columns.Add("openStatus", typeof(int));
				t.Columns.Add("personRoleFID", typeof(int));
				t.Columns.Add("withParty", typeof(bool));
				t.Columns.Add("currencyFID", typeof(int));
				t.Columns.Add("orderColumn", typeof(int));

				DataRow r = t.NewRow();
				r["openStatus"] = (int)InvoiceFilter;
				r["personRoleFID"] = PersonRole;
				r["withParty"] = true;
				r["currencyFID"] = CurrencyFID;
				// Sort column: 13 when the filter is Open, 8 for any other filter.
				r["orderColumn"] = InvoiceFilter == TzInvoiceSelectEnum.Open ? 13 : 8;
				t.Rows.Add(r);
				// The using blocks dispose both the request and the response queries; FillData
				// must finish reading the response before the inner block ends.
				using (TzQuery resultQuery = TzClient.Manager.ProcessQuery(query))
				{
					FillData(resultQuery);
				}
			}
		}

		public void ShowProperties()
		{
			// Nothing happens when no row is selected or when its tag is not an invoice row.
			TzInvoiceDataRow tag = SelectedRow?.Tag as TzInvoiceDataRow;
			if (tag != null)
				GetInvoice(tag.Guid);
		}

		/// <summary>
		/// Scans rows in order and selects the first one whose invoice Guid matches; returns false
		/// and leaves the selection unchanged when none does.
		/// </summary>
		public bool SelectInvoiceByFID(Guid invoiceFID)
		{
			bool ok = false;
			foreach (TzRow row in Rows)
			{
				TzInvoiceDataRow tag = row.Tag as TzInvoiceDataRow;
				if (tag.Guid == invoiceFID)
				{
					SelectedRow = row;
					ok = true;
					break;
				}
			}
			return ok;
		}

		/// <summary>
		/// Matches both the party number and the open foreign-currency balance exactly, e.g. party
		/// 1042 with 250.00 matches only a row with that number and a balance equal to 250.00. The
		/// first such row wins, so two invoices of one party with equal balances can't be told
		/// apart.
		/// </summary>
		public bool SelectInvoiceByPartyNumAndBalanceFC(int partyNum, decimal balanceFC)
		{
			bool ok = false;
			foreach (TzRow row in Rows)
			{
				TzInvoiceDataRow tag = row.Tag as TzInvoiceDataRow;
				if(tag[TzInvoiceFrnFilter.PartyNum].IntValue == partyNum && tag[TzInvoiceFrnFilter.BalanceFC].DecimalValue == balanceFC)
				{
					SelectedRow = row;
					ok = true;
					break;
				}
			}
			return ok;
		}

		#endregion

		#region Private methods

		private void SaveTransactionFID()
		{
			TzInvoiceDataRow tag = SelectedRow?.Tag as TzInvoiceDataRow;
			// Records the current selection so the next FillData can restore it; with no selection
			// it records Guid.Empty.
			m_transactionID = tag == null ? Guid.Empty : tag.Guid;
        }

        private void RefreshData()
		{
            // The order matters: the selection must be captured before GetInvoices clears the
            // rows.
            SaveTransactionFID();
            GetInvoices();
		}

		private void GetInvoice(Guid invoiceID)
		{
			TzTransactionForm frm = TzTransactionForm.Create(FindForm());
			if (frm != null)
			{
				frm.SaveTransactionCallback = OnSaveTransction;
				// Opens the existing invoice by its Guid with FillAction.None; saving in the form
				// triggers OnSaveTransction, just as it does for a new invoice.
				frm.GetTransaction(TransactionEditorType, TzTransactionType.Invoice, invoiceID, null, FillAction.None);
			}
		}

		private void FillData(TzQuery query)
		{
            // BeginUpdate and EndUpdate bracket the rebuild, and the finally block ends the update
            // even when filling throws.
            BeginUpdate();
            try
            {
                DataTable invoiceTable = query.DS.Tables["Invoice"];
                // All old rows are removed before the new ones are built, so each load replaces
                // the grid's content completely.
                ClearRows();

                TzRow focusRow = null;
                List<TzRow> rows = new List<TzRow>();
                foreach (DataRow row in invoiceTable.Rows)
                {
                    TzRow nr = NewRow();
                    TzInvoiceDataRow idr = new TzInvoiceDataRow(row);
                    nr["invoiceNum"].Value = idr[TzInvoiceFilter.InvoiceNum].Value;
                    nr["partyName"].Value = idr[TzInvoiceFrnFilter.PartyName].Value;
                    nr["partyShortName"].Value = idr[TzInvoiceFrnFilter.PartyShortName].Value;
                    nr["partyNum"].Value = idr[TzInvoiceFrnFilter.PartyNum].Value;
                    nr["invoiceDate"].Value = idr[TzInvoiceFilter.InvoiceDate].Value;
                    nr["dueDate"].Value = idr[TzInvoiceFilter.DueDate].Value;
                    nr["text"].Value = idr[TzInvoiceFilter.Text].Value;
                    nr["totalAmount"].Value = idr[TzInvoiceFilter.TotalAmount].Value;
                    nr["totalAmountFC"].Value = idr[TzInvoiceFilter.TotalAmountFC].Value;
                    nr["balance"].Value = idr[TzInvoiceFrnFilter.Balance].Value;
                    nr["balanceFC"].Value = idr[TzInvoiceFrnFilter.BalanceFC].Value;
                    nr["accountCode"].Value = idr[TzInvoiceFrnFilter.AccountCode].Value;
                    nr["payTermCode"].Value = idr[TzInvoiceFrnFilter.PayTermCode].Value;
                    nr["currencyCode"].Value = idr[TzInvoiceFrnFilter.CurrencyCode].Value;
                    nr["exchangeRate"].Value = idr[TzInvoiceFilter.ExchangeRate].Value;
                    nr["inPaymentRunNum"].Value = idr[TzInvoiceFrnFilter.InPaymentRunNum].Value;
                    nr["freeInvoiceNum"].Value = idr[TzInvoiceFilter.FreeInvoiceNum].Value;
                    nr["freePartyNum"].Value = idr[TzInvoiceFrnFilter.FreePartyNum].Value;
                    nr["payslipCode"].Value = idr[TzInvoiceFilter.PaySlipCode].Value;
                    // The tag keeps the whole invoice data row, which selection, deletion and
                    // opening read later.
                    nr.Tag = idr;

                    // Amounts of zero or more show in blue and negative ones in red, e.g. a
                    // balance of 0 is blue and -12.50 is red.
                    nr["totalAmount"].ForeColor = (idr[TzInvoiceFilter.TotalAmount].DecimalValue >= 0 ? Color.Blue : Color.Red);
                    nr["totalAmountFC"].ForeColor = (idr[TzInvoiceFilter.TotalAmountFC].DecimalValue >= 0 ? Color.Blue : Color.Red);
                    nr["balance"].ForeColor = (idr[TzInvoiceFrnFilter.Balance].DecimalValue >= 0 ? Color.Blue : Color.Red);
                    nr["balanceFC"].ForeColor = (idr[TzInvoiceFrnFilter.BalanceFC].DecimalValue >= 0 ? Color.Blue : Color.Red);
                    // Foreign-currency cells are shown only when the rate differs from 1, e.g. a
                    // rate of 1.0 hides exchangeRate, totalAmountFC and balanceFC for that row,
                    // while 0.95 shows them.
                    if (idr[TzInvoiceFilter.ExchangeRate].DecimalValue != 1)
                    {
                        nr["exchangeRate"].Visible = true;
                        nr["totalAmountFC"].Visible = true;
                        nr["balanceFC"].Visible = true;
                    }
                    else
                    {
                        nr["exchangeRate"].Visible = false;
                        nr["totalAmountFC"].Visible = false;
                        nr["balanceFC"].Visible = false;
                    }

                    // A payment run number of 0 or less hides that cell; a positive number leaves
                    // the cell as it is.
                    if (idr[TzInvoiceFrnFilter.InPaymentRunNum].IntValue <= 0)
                    {
                        nr["inPaymentRunNum"].Visible = false;
                    }

                    // Remembers the row to reselect; if several rows matched, the last one would
                    // win.
                    if (m_transactionID == idr.Guid)
                    {
                        focusRow = nr;
                    }
                    rows.Add(nr);
                }
                // The rows are added in one call after all of them are built.
                Rows.AddRange(rows);

                //
                // focus
                //
                if (focusRow == null && Rows.Count > 0)
                {
                    this.Focus();
                    focusRow = Rows[Rows.Count - 1];
                }
                SelectedRow = focusRow;
            }
            finally
            {
                EndUpdate();
            }
        }

		#endregion

		#region Member events

		private void grid_New(Object sender, EventArgs args)
		{
			NewInvoice();
		}

		private void grid_Properties(Object sender, EventArgs args)
		{
			ShowProperties();
		}

		private void TzClient_FiscalYearChanged(object sender, EventArgs e)
		{
			RefreshData();
		}

		private bool OnSaveTransction(TzTransactionForm form, TzQuery query)
		{
			// The previously remembered Guid is cleared first, so without a UserSettings table
			// FillData falls back to the last row.
			m_transactionID = Guid.Empty;

			DataTable userTable = query.DS.Tables["UserSettings"];
			if (userTable != null)
			{
				// The saved transaction's Guid is read from the first row of UserSettings and
				// decides the selection after the reload.
				DataRow r = userTable.Rows[0];
				m_transactionID = (Guid)r["lastTransactionFID"];
			}
			GetInvoices();
			return true;
		}

		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
		}

		#endregion
	}
}
