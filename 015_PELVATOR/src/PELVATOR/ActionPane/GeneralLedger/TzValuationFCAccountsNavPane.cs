/*
 * Shows FC accounts and, for payment accounts, their open invoices in a grid with booked, FC and
 * recalculated balances. From the rows the user ticks it builds the valuation postings.
 * GetValuationAccounts queries the backend and FillGrid turns the result into rows, each tagged
 * with a TzValuationAccountInfo. ValuateByOptions then ticks rows according to the side-panel
 * check boxes, and RecalculateSumm keeps an optional "sum of selected invoices" row under each
 * payment account. GetPostings converts ticked rows into postings through CreatePostings and hands
 * them to a separate form. While the shared locker is locked, the control handlers return early,
 * so code can change the controls without starting reloads or re-ticking rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using IxtaVik;
using PelriDor;

namespace PelvaTor.Action.GeneralLedger
{
	/// <summary>
	/// Navigation pane that adds a grid to the parent's data area and a toolbar with a Valuate
	/// button. InitMode creates both and DoneMode removes them.
	/// </summary>
	public class TzValuationFCAccountsNavPane : TzNavPane
	{
		#region Fields

		private TzToolStrip toolbar;
		private TzToolStripButton btn_Valuate;
		private TzDateTimePicker dtp_ValuationDate;
		private TzCheckBox chb_GLAccounts;
		private TzCheckBox chb_DebtorAccounts;
		private TzCheckBox chb_DebtorBackpostings;
		private TzCheckBox chb_CreditorAccounts;
		private TzCheckBox chb_CreditorBackpostings;
		private TzCheckBox chb_GLBackpostings;
		private TzCheckBox chb_UseLowValueMethod;
		private Line line1;
		private Line line2;
		private TzLabel lbl_ValuationDate;
		private TzGrid Grid;
		private TzAccountButtonEdit be_Account;
		private bool useLowValue;
		private TzCheckBox chb_UseDailyRates;
		/// <summary>
		/// Daily-rates flag confirmed by the last successful backend response;
		/// GetValuationAccounts(bool) sends it again on reloads.
		/// </summary>
		private bool lastUseDailyRates;
		private TzFormValuationFCAccounts formValuationFCAccounts;
		/// <summary>
		/// While locked, every check-box and date-picker handler and Grid_AfterRowEdited return at
		/// once, so changes made by code trigger no reload and no re-valuation.
		/// </summary>
		private TzEventLocker locker = new TzEventLocker(true, null);
		/// <summary>
		/// Filter flags that ValuateByOptions overwrites. FillGrid reads the values from before its
		/// closing ValuateByOptions call, and GetPostings reads the backposting flags.
		/// </summary>
		private bool glAccounts = true;
		private bool DebtorAccounts = true;
		private bool CreditorAccounts = true;
		private bool withGLBackpostings = true;
		private bool withDebtorBackpostings = true;
		private bool withCreditorBackPostings = true;
		/// <summary>
		/// When true, the request carries no ValuationInfo table, so the backend chooses date and
		/// rate mode, and the response is copied into the date picker and daily-rates box.
		/// </summary>
		private bool isFirstTime = true;
		/// <summary>
		/// Date returned by the backend. Main postings use it and back postings use the following
		/// day.
		/// </summary>
		private DateTime lastValuationDate = DateTime.Today;
		/// <summary>
		/// Numeric columns that sum rows total up and that are compared against the account row to
		/// decide whether a sum row is shown.
		/// </summary>
		private List<string> list_columnNamesDecimal = new List<string>(new[] { "balanceFC", "calBalance", "balance", "difference" });

		#endregion


		#region Constructor

		/// <summary>
		/// Passes this pane's mode, license item, access area and help topic to the base pane.
		/// </summary>
		public TzValuationFCAccountsNavPane(UI ui) : base(ui, ModeActionEnum.ValuationMode, (TzLicenseItemType.BankStatement), (TzAccessArea.Backposting), (TzHelpTopic.FCAccountValuation))
		{
		}

		#endregion


		#region Override Methods

		protected override void InitControl()
		{
			base.InitControl();
			// Creates the side-panel controls that Localization, LoadConfig and the handlers work
			// on.
			InitializeComponent();
		}

		protected override void Localization()
		{
			base.Localization();

			chb_UseDailyRates.TextID = 117951;
			chb_UseLowValueMethod.TextID = 117900;
			lbl_ValuationDate.TextID = 118400;
			chb_GLAccounts.TextID = 118402;
			chb_DebtorAccounts.TextID = 118403;
			chb_CreditorAccounts.TextID = 118404;
			// All three backposting boxes share one text ID, so they show the same caption.
			chb_GLBackpostings.TextID = 118401;
			chb_DebtorBackpostings.TextID = 118401;
			chb_CreditorBackpostings.TextID = 118401;
		}

		protected override void InitMode()
		{
			base.InitMode();

			// Held for the whole setup, so check boxes filled by LoadConfig and the first load do
			// not fire their handlers.
			locker.Lock();

			LoadConfig();

			Grid = new TzGrid();
			Grid.BeginUpdate();
			Grid.AllowFiltering = false;
			Grid.AllowDelete = false;
			Grid.CanAddNewRow = false;
			Grid.Dock = DockStyle.Fill;
			Grid.Location = new Point(0, 0);
			Grid.Size = Parent.DataPaneSize;
			Grid.Name = "dg_ValuationFCAccounts";
			Grid.RowsCountChanged += new EventHandler(Grid_RowsCountChanged);

			Parent.DataControlAdd(Grid);

			// Columns must exist before Grid.LoadConfig restores the saved layout onto them.
			InitGrid();
			Grid.LoadConfig();
			Grid.EndUpdate();

			// Create toolbar
			toolbar = new TzToolStrip("Valuation FC Accounts");
			toolbar.Name = "ToolBarValuationFCAccounts";
			toolbar.TextID = 34007;

			// buttons
			btn_Valuate = new TzToolStripButton("Valuate");
			btn_Valuate.TextID = 34108;
			btn_Valuate.Click += new System.EventHandler(btn_Valuate_Click);

			toolbar.Items.Add(btn_Valuate);
			Parent.AddBar(toolbar);

			dataViewManager = new TzValuationDVManager();
			// First load: no date is sent, and the picker is set from the response.
			GetValuationAccounts(true);

			locker.Unlock();

			// Subscribed only after the first load. From then on, every processed insert of
			// valuation postings reloads the grid.
			client.QueryProcessed += new QueryEventHandler(client_QueryProcessed);
		}

		protected override void DoneMode()
		{
			// Unsubscribed first, so a query finishing during teardown cannot reload a grid that
			// is being removed.
			client.QueryProcessed -= client_QueryProcessed;
			base.DoneMode();

			// Layout is saved while the grid still has its columns, before it leaves the data
			// area.
			Grid.SaveConfig();
			Parent.DataControlRemove(Grid, false);
			Grid.RowsCountChanged -= new EventHandler(Grid_RowsCountChanged);

			if (dataViewManager != null)
			{
				dataViewManager.Dispose();
				dataViewManager = null;
			}

			Parent.RemoveBar(toolbar);
			toolbar.Dispose();

			SaveConfig();
		}

		protected override void OnBeforeClientChanged()
		{
			base.OnBeforeClientChanged();
			// Saves the outgoing client's check-box settings. OnClientChanged then loads the new
			// client's.
			SaveConfig();
		}

		protected override void OnClientChanged()
		{
			base.OnClientChanged();
			LoadConfig();
			// Reloads as a first load, so the valuation date and picker range are reset for the
			// new client.
			GetValuationAccounts(true);
		}

		protected override void OnFiscalYearChanged()
		{
			base.OnFiscalYearChanged();
			// First-load mode again, so the picker's bounds follow the new fiscal year's DateFrom
			// and DateUntil.
			GetValuationAccounts(true);
		}

		protected override List<ISpeedLink> GetLinks()
		{
			List<ISpeedLink> links = base.GetLinks();
			// Adds a speed link for this sub-mode. GoToMode handles it by starting the valuation.
			links.Add(new UIPaneItemSubMode(this, ModeActionEnum.ValuateFCAccounts));
			return links;
		}

		public override bool GoToMode(UIPaneItemSubMode subMode)
		{
			if (!base.GoToMode(subMode))
			{
				return false;
			}
			// Runs only when the base pane accepted the mode switch.
			if ((ModeActionEnum)subMode.ActionEnum == ModeActionEnum.ValuateFCAccounts)
			{
				ValuateFCAccounts();
			}
			return true;
		}

		#endregion


		#region Init objects

		/// <summary>
		/// Defines the grid columns. Their names are the keys FillRow, FillGrid, RecalculateSumm,
		/// ValuateByOptions and GetPostings read and write, so renaming one means changing all of
		/// them. Only "checked" and "fcAccount" can be edited.
		/// </summary>
		private void InitGrid()
		{
			TzColumn column = null;

			column = new TzColumn("checked", "");
			column.Width = 40;
			column.EditControl = new TzGridCheckBox();
			column.AllowEdit = true;
			column.AllowSort = false;
			Grid.Columns.Add(column);
			// Ticking the header of this column fires SelectAllClicked, which leads to
			// RecalculateSum.
			Grid.SelectAllColumn = column;

			column = new TzColumn("accountCode", "Code");
			column.Width = 60;
			column.AllowEdit = false;
			column.CaptionID = 117901;
			column.AllowSort = false;
			Grid.Columns.Add(column);

			column = new TzColumn("accountName", "Name");
			column.Width = 90;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117902;
			Grid.Columns.Add(column);

			column = new TzColumn("CurrencyCode", "Curr.");
			column.Width = 60;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117903;
			Grid.Columns.Add(column);

			var be_CurrRate = new TzGridNumberEdit { InputType = TzInputType.AmountTransactionCurrency };

			column = new TzColumn("CurrencyRate", "Rate");
			column.Width = 50;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117904;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = be_CurrRate;
			Grid.Columns.Add(column);


			// One editor instance serves all four amount columns.
			var be_Amount = new TzGridNumberEdit { InputType = TzInputType.Amount };

			column = new TzColumn("balanceFC", "Balance FC");
			column.Width = 85;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117906;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = be_Amount;
			Grid.Columns.Add(column);

			column = new TzColumn("balance", "Balance");
			column.Width = 85;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117905;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = be_Amount;
			Grid.Columns.Add(column);

			column = new TzColumn("calBalance", "Calc. Balance");
			column.Width = 85;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117907;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = be_Amount;
			Grid.Columns.Add(column);

			column = new TzColumn("difference", "Diff.");
			column.Width = 85;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.CaptionID = 117908;
			column.TextAlign = HorizontalAlignment.Right;
			column.EditControl = be_Amount;
			Grid.Columns.Add(column);

			// Editor for the difference account. Its item list is filled from the backend's
			// Account table on each load, and SetCurrencyAccount searches that list.
			be_Account = new TzAccountButtonEdit();
			be_Account.ButtonText = "...";
			be_Account.EditStyle = TzButtonEditStyle.List;
			be_Account.ButtonWidthPercent = 25;

			column = new TzColumn("fcAccount", "Diff. Account");
			column.Width = 80;
			column.AllowSort = false;
			column.CaptionID = 117910;
			column.EditControl = be_Account;
			Grid.Columns.Add(column);

			// The invoice columns start hidden. FillGrid fills them only on invoice rows.
			column = new TzColumn("invoiceNum", "Inv. #");
			column.Width = 60;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.Visible = false;
			column.CaptionID = 117911;
			Grid.Columns.Add(column);

			column = new TzColumn("freeInvoiceNum", "Free #");
			column.Width = 80;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.Visible = false;
			column.CaptionID = 46515;
			Grid.Columns.Add(column);

			column = new TzColumn("invoiceText", "Inv. Text");
			column.Width = 120;
			column.AllowEdit = false;
			column.AllowSort = false;
			column.Visible = false;
			column.CaptionID = 117912;
			Grid.Columns.Add(column);

			Grid.AfterRowEdited += new RowAfterEditedEventHandler(Grid_AfterRowEdited);
			Grid.SelectAllClicked += new System.Action<bool>(Grid_SelectAllClicked);
		}

		/// <summary>
		/// Walks the grid and recalculates each invoice group once. It calls RecalculateSumm for
		/// the first invoice row whose parent differs from the last parent seen, which relies on a
		/// group's invoices being next to each other. For rows A, A-inv1, A-inv2, B, B-inv1 it runs
		/// for A-inv1 and B-inv1 only. Account rows have a null tag and sum rows a string tag, so
		/// neither matches the pattern.
		/// </summary>
		private void RecalculateSum()
		{
			Grid.BeginUpdate();
			try
			{
				TzValuationAccountInfo rootAccountRow = null;
				for (int i = 0; i < Grid.Rows.Count; i++)
				{
					TzRow row = Grid.Rows[i];
					if (row.Tag is TzValuationAccountInfo info)
					{
						// A group is recognised by info.parent.subRows, which FillGrid sets only
						// for payment accounts.
						if (info.parent != null && info.parent.subRows != null && !ReferenceEquals(info.parent, rootAccountRow))
						{
							rootAccountRow = info.parent;
							RecalculateSumm(info);
						}
					}
				}
			}
			finally
			{
				Grid.EndUpdate();
			}
		}

		/// <summary>
		/// subRows holds the account row at index 0, the sum row at index 1 and the invoice rows
		/// after them. The sum row is rebuilt from the ticked invoices only. It is shown under the
		/// account row when at least one invoice is ticked and the totals differ from the account
		/// row; otherwise it is removed. Example: account balance 300 with invoices of 100 and 200.
		/// Ticking both gives 300, so the row is hidden. Ticking only the 100 shows a sum row of
		/// 100.
		/// </summary>
		private void RecalculateSumm(TzValuationAccountInfo info)
		{
			Grid.BeginUpdate();
			try
			{
				TzRow accountRow = info.parent.subRows[0];
				TzRow sumRow = info.parent.subRows[1];

				bool isPresent = Grid.Rows.Contains(sumRow);

				bool isCalcedSum = true;
				bool hasCheckedElements = false;

				foreach (string columnName in list_columnNamesDecimal)
				{
					// Reset before summing, so totals from an earlier call or from FillGrid never
					// carry over.
					sumRow[columnName].Value = 0;
				}

				foreach (TzRow row in info.parent.subRows)
				{
					// The account row is part of subRows but its "checked" stays false in
					// FillGrid, so only invoice rows add to the totals.
					if (!ReferenceEquals(row, sumRow))
					{
						if (row["checked"].BoolValue)
						{
							if (!hasCheckedElements)
							{
								hasCheckedElements = true;
							}
							foreach (string columnName in list_columnNamesDecimal)
							{
								decimal result = sumRow[columnName].DecimalValue + row[columnName].DecimalValue;
								sumRow[columnName].Value = result;
							}
						}
					}
				}

				foreach (string columnName in list_columnNamesDecimal)
				{
					// All four columns must match for the selection to count as the full account.
					// One difference is enough to show the row.
					if (sumRow[columnName].DecimalValue != accountRow[columnName].DecimalValue)
					{
						isCalcedSum = false;
						break;
					}
				}

				if (isPresent)
				{
					if (isCalcedSum || !hasCheckedElements)
					{
						Grid.Rows.Remove(sumRow);
						return;
					}
				}

				if (!isPresent && !isCalcedSum && hasCheckedElements)
				{
					int index = Grid.Rows.IndexOf(accountRow);
					// Inserted directly below the account row, above its invoices.
					Grid.Rows.InsertAt(index + 1, new List<TzRow> { sumRow });
				}

			}
			finally
			{
				Grid.ControlLostFocus(withUpdate: false);
				Grid.EndUpdate();
			}
		}

		/// <summary>
		/// Takes a snapshot of postings from the current ticks before showing the form. Only one
		/// form exists at a time: a second call activates the open form and refills it with the new
		/// postings.
		/// </summary>
		public async void ValuateFCAccounts()
		{
			var postings = GetPostings();

			if (formValuationFCAccounts == null)
			{
				formValuationFCAccounts = new TzFormValuationFCAccounts();
				formValuationFCAccounts.Owner = FindForm();
				// The Disposed handler clears the field, so the next call creates a new form.
				formValuationFCAccounts.Disposed += formValuationFCAccounts_Disposed;
			}
			else
			{
				formValuationFCAccounts.Activate();
			}
			await formValuationFCAccounts.FillAsync(postings);
		}
		#endregion


		#region Filters

		/// <summary>
		/// Valuate FC Accounts using the selected options
		/// </summary>
		public void ValuateByOptions(bool glAccounts, bool DebtorAccounts, bool CreditorAccounts, bool withGLBackpostings, bool withDebtorBackpostings, bool withCreditorBackPostings, bool useLowValue)
		{
			// Stored so GetPostings later knows which roles get back postings.
			this.glAccounts = glAccounts;
			this.DebtorAccounts = DebtorAccounts;
			this.CreditorAccounts = CreditorAccounts;

			this.withGLBackpostings = withGLBackpostings;
			this.withDebtorBackpostings = withDebtorBackpostings;
			this.withCreditorBackPostings = withCreditorBackPostings;

			this.useLowValue = useLowValue;

			Grid.BeginUpdate();
			try
			{
				foreach (TzRow row in Grid.Rows)
				{
					decimal difference = Convert.ToDecimal(row["difference"].Value);
					decimal balance = Convert.ToDecimal(row["balance"].Value);

					// Rows with zero difference, a null tag or a difference account whose key is
					// -1 keep their current tick.
					if (difference != 0 && row.Tag != null && ((row["fcAccount"].Value as TzAccountDataRow)).PKey.IntValue != -1)
					{
						TzValuationAccountInfo info = (TzValuationAccountInfo)row.Tag;

						// Person role picks which filter flag applies. A row whose role's flag is
						// off is unticked.
						if (info.PersonRole == TzPersonRole.General && glAccounts ||
							info.PersonRole == TzPersonRole.Debtor && DebtorAccounts ||
							info.PersonRole == TzPersonRole.Creditor && CreditorAccounts)
						{
							// Low-value method ticks only negative differences. A difference of
							// -12.50 is ticked and one of 8.00 is unticked.
							if (useLowValue)
							{
								row["checked"].Value = difference < 0 ? true : false;
							}
							else
							{
								row["checked"].Value = true;
							}
						}
						else
						{
							row["checked"].Value = false;
						}
					}
				}
				// Ticks changed in bulk, so every sum row is brought up to date.
				RecalculateSum();
			}
			finally
			{
				Grid.EndUpdate();
			}
		}
		#endregion


		#region Backend Connections

		/// <summary>
		/// Reloads with the last date and rate mode the backend returned. isFirstTime decides
		/// whether they are actually sent.
		/// </summary>
		public void GetValuationAccounts(bool isFirstTime)
		{
			this.isFirstTime = isFirstTime;
			GetValuationAccounts(lastValuationDate, lastUseDailyRates);
		}

		/// <summary>
		/// Sends the date and rate flag in a one-row ValuationInfo table, unless this is a first
		/// load. The response must always contain a ValuationInfo row, whose values become the new
		/// last date and flag.
		/// </summary>
		public void GetValuationAccounts(DateTime valuationDate, bool useDailyRates)
		{
			using (TzQuery query = new TzQuery(this, TzCommand.ValuationGetFCAccounts))
			{
				if (!isFirstTime)
				{
					DataTable dtValuationInfo = query.DS.Tables.Add("ValuationInfo");
					dtValuationInfo.Columns.Add("valuationDate", typeof(DateTime));
					dtValuationInfo.Columns.Add("useDailyRates", typeof(bool));
					DataRow newRow = dtValuationInfo.NewRow();
					newRow["valuationDate"] = valuationDate;
					newRow["useDailyRates"] = useDailyRates;
					dtValuationInfo.Rows.Add(newRow);
				}

				using (TzQuery result = TzClient.Manager.ProcessQuery(query))
				{
					// If the query fails, the grid, the last values and isFirstTime all stay as
					// they were.
					if (result.Result == TzCommandError.NoError)
					{
						Grid.BeginUpdate();
						// Existing rows are dropped, so each load rebuilds every group from
						// scratch.
						Grid.Rows.Clear();

						DataTable dtValuationInfo = result.DS.Tables["ValuationInfo"];
						lastValuationDate = Convert.ToDateTime(dtValuationInfo.Rows[0]["valuationDate"]);
						lastUseDailyRates = Convert.ToBoolean(dtValuationInfo.Rows[0]["useDailyRates"]);

						if (isFirstTime)
						{
							// Locked so setting the picker and daily-rates box does not fire their
							// handlers, which would start another query.
							locker.Lock();
							// The picker is limited to the current fiscal year's range.
							dtp_ValuationDate.MinValue = TzClient.Instance.FiscalYear.DateFrom;
							dtp_ValuationDate.MaxValue = TzClient.Instance.FiscalYear.DateUntil;

							dtp_ValuationDate.Value = lastValuationDate;
							chb_UseDailyRates.Checked = lastUseDailyRates;
							locker.Unlock();
						}

						DataTable dtAccounts = result.DS.Tables["Account"];
						DataTable dtValuationAccounts = result.DS.Tables["ValuationAccount"];
						DataTable dtValuationInvoices = result.DS.Tables["ValuationInvoices"];

						// Must happen before FillGrid, because SetCurrencyAccount looks accounts
						// up in this list.
						be_Account.ImportFromTable(dtAccounts);

						FillGrid(dtValuationAccounts, dtValuationInvoices);

						Grid.EndUpdate();

						// From here on, reloads send the user's date and rate flag.
						isFirstTime = false;
					}
				}
			}
		}
		/// <summary>
		/// Builds a row with the four amounts. The sign of the difference depends on the account
		/// type: assets and liabilities use calBalance − balance, all others use balance −
		/// calBalance. For calBalance 1,050 and balance 1,000 the first gives 50 and the second
		/// gives -50. A zero difference makes the row's tick read-only.
		/// </summary>
		private TzRow FillRow(DataRow row, bool isAssets)
		{
			TzRow newRow = Grid.NewRow();

			decimal balanceFC = Convert.ToDecimal(row["balanceFC"]);
			decimal calBalance = Convert.ToDecimal(row["calBalance"]);
			decimal balance = Convert.ToDecimal(row["balance"]);
			decimal difference = isAssets ? calBalance - balance : balance - calBalance;

			newRow["balanceFC"].Value = balanceFC;
			newRow["calBalance"].Value = calBalance;
			newRow["balance"].Value = balance;
			newRow["difference"].Value = difference;

			if (difference == 0)
			{
				newRow["checked"].Editable = false;
			}

			return newRow;
		}

		/// <summary>
		/// Linear search of the editor's accounts by ID. On a match the account goes into fcAccount
		/// and the code turns black. With no match, fcAccount keeps its value and the code turns
		/// red to flag the missing account.
		/// </summary>
		private bool SetCurrencyAccount(TzRow row, int accountID)
		{
			foreach (TzRow item in be_Account.Items)
			{
				TzAccountDataRow accountRow = item.Tag as TzAccountDataRow;
				if (accountRow[TzAccountFilter.AccountID].IntValue == accountID)
				{
					row["fcAccount"].Value = accountRow;
					row["accountCode"].ForeColor = Color.Black;
					return true;
				}
			}

			row["accountCode"].ForeColor = Color.Red;
			return false;
		}

		/// <summary>
		/// Builds the grid in three passes. Accounts come first: non-payment accounts are added at
		/// once, while each payment account gets a shaded row and a hidden sum row, both grouped by
		/// account ID. Invoices are then attached to their group, and their amounts are added into
		/// the group's sum row. Last, each group is written out as account row, then sum row, then
		/// invoices. The sum row is skipped when its totals equal the account row's.
		/// </summary>
		private void FillGrid(DataTable dtValuationAccounts, DataTable dtValuationInvoices)
		{
			Grid.BeginUpdate();
			var accountGroupRows = new Dictionary<int, KeyValuePair<TzRow, List<TzRow>>>();

			foreach (DataRow acccount in dtValuationAccounts.Rows)
			{
				bool isPaymentAccount = Convert.ToBoolean(acccount["isPaymentAccount"]);
				int accountID = Convert.ToInt32(acccount["accountID"]);
				string accountCode = Convert.ToString(acccount["code"]);
				decimal currRate = Convert.ToDecimal(acccount["CurrencyRate"]);
				TzAccountTypeEnum accType = (TzAccountTypeEnum)Convert.ToInt32(acccount["accTypeFID"]);
				int currencyAccount = Convert.ToInt32(acccount["currencyAccountFID"]);

				var accountInfo = new TzValuationAccountInfo();
				accountInfo.CurrencyAccountFID = currencyAccount;
				accountInfo.AccountFID = accountID;
				accountInfo.AccountCode = accountCode;
				accountInfo.CurrencyRate = currRate;
				// Assets and liabilities share one difference sign in FillRow. Invoices take over
				// the flag from their account.
				accountInfo.isAssets = accType == TzAccountTypeEnum.Assets ||
									   accType == TzAccountTypeEnum.Liabilities;

				TzRow row = FillRow(acccount, accountInfo.isAssets);
				row.Tag = accountInfo;

				row["accountCode"].Value = accountCode;
				row["accountName"].Value = Convert.ToString(acccount["name"]);
				row["CurrencyCode"].Value = Convert.ToString(acccount["CurrencyCode"]);
				row["CurrencyRate"].Value = currRate;

				if (!isPaymentAccount)
				{
					SetCurrencyAccount(row, currencyAccount);
				}
				else
				{
					row["fcAccount"].Editable = false;
				}

				row["checked"].Value = false;
				// Preselects a non-payment account only if its difference is non-zero, it has a
				// currency account and the GL filter is on.
				if ((row["checked"].Editable) && currencyAccount != -1 && !isPaymentAccount && glAccounts)
				{
					row["checked"].Value = true;
				}

				if (row["checked"].Editable)
				{
					// Payment-account rows cannot be ticked themselves. Their invoices are ticked
					// instead.
					row["checked"].Editable = !isPaymentAccount;
				}

				if (!isPaymentAccount && !row["checked"].Editable)
				{
					// A non-payment row with zero difference loses its tag. ValuateByOptions,
					// GetPostings and Grid_AfterRowEdited all skip rows without a tag.
					row.Tag = null;
				}

				if (!isPaymentAccount)
				{
					Grid.Rows.Add(row);
					continue;
				}

				row.BackColor = Color.FromArgb(235, 235, 235);
				TzRow sumRow = Grid.NewRow();
				sumRow.Tag = "SUM";
				sumRow["checked"].Editable = false;
				sumRow["checked"].Visible = false;
				sumRow["accountName"].Value = TzLocalization.CreateText(117952, "Sum of selected invoices");
				sumRow["CurrencyRate"].Visible = false;
				sumRow["accountName"].ForeColor = Color.Gray;
				foreach (string columnName in list_columnNamesDecimal)
				{
					sumRow[columnName].ForeColor = Color.Gray;
				}

				accountInfo.subRows = new List<TzRow> { row, sumRow };

				var kvpPair = new KeyValuePair<TzRow, List<TzRow>>(sumRow, accountInfo.subRows);
				// Dictionary.Add throws if the account table lists the same payment account ID
				// twice.
				accountGroupRows.Add(accountID, kvpPair);
			}


			foreach (DataRow invoice in dtValuationInvoices.Rows)
			{
				int accountID = Convert.ToInt32(invoice["accountFID"]);

				if (!accountGroupRows.ContainsKey(accountID))
				{
					// An invoice whose accountFID is not a payment account from the first table
					// aborts the whole fill.
					throw new Exception("Contact developers - invoice without validation account");
				}

				var rootRow = accountGroupRows[accountID].Value[0];
				// Once a payment account has at least one invoice, its check box is hidden.
				rootRow["checked"].Visible = false;

				var rootAccountInfo = (TzValuationAccountInfo)rootRow.Tag;
				var newAccountInfo = new TzValuationAccountInfo();

				// The direct casts need the column to hold exactly int or Guid. The other fields
				// go through Convert.
				newAccountInfo.CurrencyAccountFID = (int)invoice["currencyAccountFID"];
				newAccountInfo.AccountFID = rootAccountInfo.AccountFID;
				newAccountInfo.AccountCode = rootAccountInfo.AccountCode;
				newAccountInfo.isAssets = rootAccountInfo.isAssets;
				newAccountInfo.InvoiceID = (Guid)invoice["InvoiceID"];
				newAccountInfo.PersonRole = (TzPersonRole)Convert.ToInt32(invoice["personRoleFID"]);
				newAccountInfo.CurrencyRate = rootAccountInfo.CurrencyRate;
				newAccountInfo.parent = rootAccountInfo;
				newAccountInfo.partyNum = Convert.ToInt32(invoice["partyNum"]);
				newAccountInfo.partyName = Convert.ToString(invoice["partyName"]);
				newAccountInfo.partyShortName = Convert.ToString(invoice["partyShortName"]);
				newAccountInfo.invoiceText = Convert.ToString(invoice["text"]);
				newAccountInfo.invoiceNum = Convert.ToInt32(invoice["invoiceNum"]);
				newAccountInfo.freeInvoiceNum = Convert.ToString(invoice["freeInvoiceNum"]);

				// Cost-center split stored as a serialized list. An empty string gives an empty
				// list, so CreatePostings adds no split rows.
				var rates = Convert.ToString(invoice["costCenterRates"]);
				if (!string.IsNullOrEmpty(rates))
				{
					newAccountInfo.CostCenterRates = ObbenixObjectSerializer.Instance.Deserialize<List<CostCenterRate>>(rates);
				}
				else
				{
					newAccountInfo.CostCenterRates = new List<CostCenterRate>();
				}

				var row = FillRow(invoice, rootAccountInfo.isAssets);
				decimal difference = Convert.ToDecimal(row["difference"].Value);

				// Zero or negative invoice numbers leave the cell empty. Only the free number is
				// always shown.
				if (newAccountInfo.invoiceNum > 0)
				{
					row["invoiceNum"].Value = newAccountInfo.invoiceNum;
				}

				row["freeInvoiceNum"].Value = newAccountInfo.freeInvoiceNum;
				row["invoiceText"].Value = newAccountInfo.invoiceText;
				row["CurrencyCode"].Visible = false;
				row["CurrencyRate"].Visible = false;

				// An invoice with no currency account (-1) keeps the default fcAccount and starts
				// unticked. Otherwise it is preselected when its difference is non-zero and the
				// filter for its role is on.
				if (newAccountInfo.CurrencyAccountFID != -1)
				{
					SetCurrencyAccount(row, newAccountInfo.CurrencyAccountFID);

					if (difference != 0 && row["checked"].Editable)
					{
						if ((newAccountInfo.PersonRole == TzPersonRole.Debtor && DebtorAccounts) ||
							(newAccountInfo.PersonRole == TzPersonRole.Creditor && CreditorAccounts))
						{
							row["checked"].Value = true;
						}
					}
				}

				row.Tag = newAccountInfo;
				foreach (string columnName in list_columnNamesDecimal)
				{
					// Adds every invoice, ticked or not, into the group's sum row. The third pass
					// compares that full total with the account row. RecalculateSumm later
					// replaces it with the ticked-only total.
					accountGroupRows[accountID].Key[columnName].Value = accountGroupRows[accountID].Key[columnName].DecimalValue + row[columnName].DecimalValue;
				}
				accountGroupRows[accountID].Value.Add(row);
			}

			foreach (int keyAccount in accountGroupRows.Keys)
			{
				var grp = accountGroupRows[keyAccount];
				foreach (TzRow row in grp.Value)
				{
					// Index 1 of a group is its sum row.
					if (accountGroupRows[keyAccount].Value.IndexOf(row) == 1)
					{
						bool isCalcedSum = true;
						foreach (string columnName in list_columnNamesDecimal)
						{
							if (row[columnName].DecimalValue != accountGroupRows[keyAccount].Value[0][columnName].DecimalValue)
							{
								isCalcedSum = false;
								break;
							}
						}

						if (isCalcedSum)
						{
							continue;
						}
					}
					Grid.Rows.Add(row);

					if (accountGroupRows[keyAccount].Value.IndexOf(row) == 0)
					{
						// The account row's tag is cleared after it is added, so the row is
						// skipped as a posting source. Its info object is still reachable through
						// each invoice's parent.
						row.Tag = null;
					}
				}
			}

			Grid.EndUpdate();

			// Applies the current side-panel filters to the new rows, which also refreshes the sum
			// rows.
			ValuateByOptions(
						chb_GLAccounts.Checked,
						chb_DebtorAccounts.Checked,
						chb_CreditorAccounts.Checked,
						chb_GLBackpostings.Checked,
						chb_DebtorBackpostings.Checked,
						chb_CreditorBackpostings.Checked,
						chb_UseLowValueMethod.Checked
					);
		}

		/// <summary>
		/// Turns every ticked row with a non-zero difference, a difference account and a tag into
		/// one balanced transaction. The difference account is posted on one side and the valued
		/// account on the other, each with optional cost-center lines. Example: a difference of -20
		/// debits the difference account 20 and credits the valued account 20, both dated
		/// lastValuationDate. If back postings are enabled for the row's role, a second transaction
		/// reverses it on the next day.
		/// </summary>
		public List<TzPostingDataRow> GetPostings()
		{
			List<TzPostingDataRow> postings = new List<TzPostingDataRow>();

			string financialAccount = TzClient.Instance.Client[TzClientFrnFilter.ValuationFinancialAccount].StringTrimValue;

			foreach (TzRow row in Grid.Rows)
			{
				bool isChecked = System.Convert.ToBoolean(row["checked"].Value);
				decimal difference = Convert.ToDecimal(row["difference"].Value);
				int faccountFID = (row["fcAccount"].Value as TzAccountDataRow).PKey.IntValue;

				if (isChecked && difference != 0 && faccountFID != -1 && row.Tag != null)
				{
					TzValuationAccountInfo info = (TzValuationAccountInfo)row.Tag;
					TzAccountDataRow fcAccount = row["fcAccount"].Value as TzAccountDataRow;

					TzValuationAccountInfo contraAccount = new TzValuationAccountInfo();
					contraAccount.AccountFID = faccountFID;
					contraAccount.AccountCode = fcAccount[TzAccountFrnFilter.Code].StringTrimValue;
					contraAccount.invoiceText = info.invoiceText;

					// The difference account gets a single cost-center line for the full amount
					// (rate -1) only when it has a cost center and its Accredit flag is set.
					// Otherwise the invoice's own rates are used.
					if (fcAccount[TzAccountFilter.CostCenterFID].IntValue != -1 && fcAccount[TzAccountFilter.Accredit].BooleanValue)
					{
						contraAccount.CostCenterRates = new List<CostCenterRate>()
						{
							new CostCenterRate()
							{
								CostCenterFID = fcAccount[TzAccountFilter.CostCenterFID].IntValue,
								Code = fcAccount[TzAccountFrnFilter.Swift].StringTrimValue,
								Rate =  -1,
							}
						};
					}

					Guid TransactionID = Guid.NewGuid();

					// The sign of the difference decides the side of the difference account. The
					// valued account gets the opposite side.
					bool isDebit = difference < 0 ? true : false;
					decimal amount = Math.Abs(difference);

					bool addBackPosting =
						(info.PersonRole == TzPersonRole.General && withGLBackpostings) ||
						(info.PersonRole == TzPersonRole.Creditor && withCreditorBackPostings) ||
						(info.PersonRole == TzPersonRole.Debtor && withDebtorBackpostings);

					List<TzPostingDataRow> mainPostings = CreatePostings(TransactionID, 1, lastValuationDate, contraAccount, info, isDebit, amount, contraAccount.CostCenterRates ?? info.CostCenterRates);
					// Numbering continues after the first set, so posting indices stay unique
					// within the transaction.
					mainPostings.AddRange(CreatePostings(TransactionID, mainPostings.Count + 1, lastValuationDate, info, contraAccount, !isDebit, amount, null));

					postings.AddRange(mainPostings);

					if (addBackPosting)
					{
						Guid backTransactionId = Guid.NewGuid();

						// The Select runs when AddRange enumerates it, once per main posting. Each
						// main posting in the list is changed in place: it is marked closing and
						// tagged with its reversal, and the reversal is tagged back with it.
						var backPostings = mainPostings.Select(p =>
						{
							p[TzPostingFilter.IsClosing].Value = true;

							TzPostingDataRow backPosting = new TzPostingDataRow();
							// The copy keeps account, amount, index and cost center. Only the
							// transaction, the sides and the date are changed after it.
							p.CopyTo(backPosting);
							backPosting[TzPostingFilter.TransactionID].Value = backTransactionId;
							backPosting[TzPostingFilter.IsDebit].Value = !p[TzPostingFilter.IsDebit].BooleanValue;
							backPosting[TzPostingFrnFilter.Debit].Value = p[TzPostingFrnFilter.Credit].Value;
							backPosting[TzPostingFrnFilter.Credit].Value = p[TzPostingFrnFilter.Debit].Value;
							backPosting[TzPostingFrnFilter.Date].Value = lastValuationDate.AddDays(1);
							p.Tag = new TzValuationPostingInfo(null, backPosting);
							backPosting.Tag = new TzValuationPostingInfo(p, null);
							return backPosting;
						});

						postings.AddRange(backPostings);
					}
				}
			}

			return postings;
		}

		/// <summary>
		/// Creates the main posting and then one copy per cost-center rate, numbering them from
		/// postingIndex onward. A rate of -1 takes the full amount. Other rates take
		/// CalcConvertion(amount × rate), except the last rate, which takes what remains so the
		/// split adds up to the amount exactly. If the first two of three rates yield 33.33 each
		/// from 100, the third gets 33.34. A null or empty rate list gives only the main posting.
		/// </summary>
		private List<TzPostingDataRow> CreatePostings(Guid TransactionID, int postingIndex, DateTime date,
			TzValuationAccountInfo accountInfo,
			TzValuationAccountInfo contraAccountInfo,
			bool isDebit, decimal amount, List<CostCenterRate> costCenterRates)
		{
			List<TzPostingDataRow> postings = new List<TzPostingDataRow>();

			var posting = new TzPostingDataRow();
			postings.Add(posting);

			posting[TzPostingFilter.PostingIndex].Value = postingIndex++;
			posting[TzPostingFilter.TransactionID].Value = TransactionID;
			posting[TzPostingFilter.AccountFID].Value = accountInfo.AccountFID;
			posting[TzPostingFilter.ContraAccountFID].Value = contraAccountInfo.AccountFID;
			posting[TzPostingFrnFilter.AccountCode].Value = accountInfo.AccountCode;
			posting[TzPostingFrnFilter.ContraAccountCode].Value = contraAccountInfo.AccountCode;
			posting[TzPostingFrnFilter.Debit].Value = isDebit ? amount : 0;
			posting[TzPostingFrnFilter.Credit].Value = isDebit ? 0 : amount;
			posting[TzPostingFilter.Amount].Value = amount;
			posting[TzPostingFilter.IsDebit].Value = isDebit;
			posting[TzPostingFrnFilter.Date].Value = date;
			posting[TzPostingFrnFilter.FinancialAccount].Value = TzClient.Instance.Client[TzClientFrnFilter.ValuationFinancialAccount].StringTrimValue;
			posting[TzPostingFrnFilter.PartyNum].Value = accountInfo.partyNum;
			posting[TzPostingFrnFilter.PartyName].Value = accountInfo.partyName;
			posting[TzPostingFrnFilter.PartyShortName].Value = accountInfo.partyShortName;
			posting[TzPostingFrnFilter.InvoiceNum].Value = accountInfo.invoiceNum;
			posting[TzPostingFrnFilter.FreeInvoiceNum].Value = accountInfo.freeInvoiceNum;

			posting[TzPostingFilter.Text].Value = posting[TzPostingFrnFilter.Text].Value =
				accountInfo.invoiceText;

			// Only debtor and creditor postings carry the invoice ID.
			if (accountInfo.PersonRole != TzPersonRole.General)
			{
				posting[TzPostingFilter.ParentPersonID].Value = accountInfo.InvoiceID;
			}

			posting[TzPostingFilter.CurrencyRate].Value = accountInfo.CurrencyRate;

			decimal remain = amount;

			posting.Tag = new TzValuationPostingInfo(null, null);

			// The null-conditional makes the condition false for a null list, so the loop is
			// skipped.
			for (int i = 0; i < costCenterRates?.Count; i++)
			{
				CostCenterRate rate = costCenterRates[i];

				var costCenterPosting = new TzPostingDataRow();
				posting.CopyTo(costCenterPosting);

				decimal curAmount = amount;

				if (rate.Rate != -1)
				{
					curAmount = (i == costCenterRates.Count - 1) ? remain : TzFormat.CalcConvertion((amount * rate.Rate), false);
				}

				// Subtracted for every line, including the last and rate -1 lines. Only the value
				// before the last line is ever read.
				remain -= curAmount;

				costCenterPosting[TzPostingFilter.PostingIndex].Value = postingIndex++;
				costCenterPosting[TzPostingFilter.CostCenterFID].Value = rate.CostCenterFID;
				costCenterPosting[TzPostingFrnFilter.CostCenterCode].Value = rate.Code;
				costCenterPosting[TzPostingFilter.Amount].Value = curAmount;
				costCenterPosting[TzPostingFrnFilter.Debit].Value = isDebit ? curAmount : 0;
				costCenterPosting[TzPostingFrnFilter.Credit].Value = isDebit ? 0 : curAmount;
				costCenterPosting[TzPostingFilter.RecPartFID].Value = 8;
				costCenterPosting.Tag = new TzValuationPostingInfo(null, null);


				postings.Add(costCenterPosting);
			}
			return postings;
		}
		#endregion


		#region Support Methods

		private void Grid_RowsCountChanged(object sender, EventArgs e)
		{
			UpdateStatusBar();
		}

		/// <summary>
		/// Render rows count information
		/// </summary>
		private void UpdateStatusBar()
		{
			// Skipped while the UI is not available.
			if (TzClient.Instance.UI != null)
			{
				TzClient.Instance.UI.SetRowsCount(Grid.Rows.Count);
			}
		}

		private void LoadConfig()
		{
			// Locked so setting the check boxes here does not re-run ValuateByOptions on the grid.
			locker.Lock();
			if (TzClient.ClientConfig != null)
			{
				chb_CreditorAccounts.Checked = TzClient.ClientConfig.ValuationCreditorAccounts;
				chb_CreditorBackpostings.Checked = TzClient.ClientConfig.ValuationCreditorBackpostings;
				chb_GLAccounts.Checked = TzClient.ClientConfig.ValuationGLAccounts;
				chb_GLBackpostings.Checked = TzClient.ClientConfig.ValuationGLBackpostings;
				chb_DebtorAccounts.Checked = TzClient.ClientConfig.ValuationDebtorAccounts;
				chb_UseLowValueMethod.Checked = TzClient.ClientConfig.ValuationUseLowValueMethod;
				chb_DebtorBackpostings.Checked = TzClient.ClientConfig.ValuationDebtorBackpostings;
			}
			locker.Unlock();
		}

		private void SaveConfig()
		{
			// Without a client configuration nothing is saved. LoadConfig likewise leaves the
			// designer defaults in place.
			if (TzClient.ClientConfig != null)
			{
				TzClient.ClientConfig.ValuationCreditorAccounts = chb_CreditorAccounts.Checked;
				TzClient.ClientConfig.ValuationCreditorBackpostings = chb_CreditorBackpostings.Checked;
				TzClient.ClientConfig.ValuationGLAccounts = chb_GLAccounts.Checked;
				TzClient.ClientConfig.ValuationGLBackpostings = chb_GLBackpostings.Checked;
				TzClient.ClientConfig.ValuationDebtorAccounts = chb_DebtorAccounts.Checked;
				TzClient.ClientConfig.ValuationUseLowValueMethod = chb_UseLowValueMethod.Checked;
				TzClient.ClientConfig.ValuationDebtorBackpostings = chb_DebtorBackpostings.Checked;
			}
		}

		private void client_QueryProcessed(TzQuery query)
		{
			// Ignores queries that finish after the pane is done.
			if (isDone)
			{
				return;
			}

			switch (query.Cmd)
			{
				case TzCommand.ValuationInsertFCAccounts:
					{
						// After postings are inserted, the grid reloads with the last date and
						// flag, without resetting the picker.
						GetValuationAccounts(false);
						break;
					}
			}
		}

		private void formValuationFCAccounts_Disposed(object sender, EventArgs e)
		{
			// Clearing the field lets ValuateFCAccounts create a new form next time.
			formValuationFCAccounts.Disposed -= formValuationFCAccounts_Disposed;
			formValuationFCAccounts = null;
		}

		private void Grid_SelectAllClicked(bool selectedAll)
		{
			RecalculateSum();
		}

		private void Grid_AfterRowEdited(TzRow row, string columnName)
		{
			// Skipped while locked and for rows without a tag, such as account rows of payment
			// groups and zero-difference rows.
			if (locker.Locked || row.Tag == null)
				return;

			if (columnName == "checked")
			{
				var info = row.Tag as TzValuationAccountInfo;
				if (info.parent != null && info.parent.subRows != null)
				{
					// Ticking or unticking an invoice updates its group's sum row.
					RecalculateSumm(info);
				}
			}
			else if(columnName == "fcAccount")
			{
				var account = row["fcAccount"].Value as TzAccountDataRow;

				// A cleared account or one with ID -1 turns the code red, as SetCurrencyAccount
				// does when no account is found.
				row["accountCode"].ForeColor = (account == null || account.ID == -1) ? Color.Red : Color.Black;
			}

		}
		#endregion


		#region Events

		private void btn_Valuate_Click(object sender, System.EventArgs e)
		{
			ValuateFCAccounts();
		}

		private void chb_UseDailyRates_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}
			// A change in rate mode needs new amounts from the backend. The grid is reloaded, not
			// just re-ticked.
			GetValuationAccounts(dtp_ValuationDate.Value, chb_UseDailyRates.Checked);
		}

		private void chb_UseLowValueMethod_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			// A filter change re-ticks every qualifying row, which overwrites any manual ticks on
			// those rows.
			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
			
		}

		private void chb_GLAccounts_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}

		private void chb_DebtorAccounts_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}

		private void chb_CreditorAccounts_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}

		private void dtp_ValuationDate_ValueChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			// A date change reloads from the backend, using the picker's TempDate.
			GetValuationAccounts(dtp_ValuationDate.TempDate, chb_UseDailyRates.Checked);
		}

		private void chb_GLBackpostings_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			// The backposting boxes also go through ValuateByOptions so that GetPostings sees the
			// new flags. This also re-applies the row ticks.
			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}

		private void chb_DebtorBackpostings_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}

		private void chb_CreditorBackpostings_CheckedChanged(object sender, EventArgs e)
		{
			if (locker.Locked)
			{
				return;
			}

			ValuateByOptions(
					chb_GLAccounts.Checked,
					chb_DebtorAccounts.Checked,
					chb_CreditorAccounts.Checked,
					chb_GLBackpostings.Checked,
					chb_DebtorBackpostings.Checked,
					chb_CreditorBackpostings.Checked,
					chb_UseLowValueMethod.Checked
				);
		}
		#endregion


		#region Component Designer generated code

		/// <summary>
		/// Creates the side-panel controls and connects their change handlers. LoadConfig
		/// overwrites the designer's checked states for the options it stores, and the first load
		/// replaces the date and range set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.chb_UseLowValueMethod = new PelriDor.TzCheckBox();
			this.lbl_ValuationDate = new PelriDor.TzLabel();
			this.dtp_ValuationDate = new PelriDor.TzDateTimePicker();
			this.chb_GLAccounts = new PelriDor.TzCheckBox();
			this.chb_DebtorAccounts = new PelriDor.TzCheckBox();
			this.chb_DebtorBackpostings = new PelriDor.TzCheckBox();
			this.chb_CreditorAccounts = new PelriDor.TzCheckBox();
			this.chb_CreditorBackpostings = new PelriDor.TzCheckBox();
			this.chb_GLBackpostings = new PelriDor.TzCheckBox();
			this.line1 = new PelriDor.Line();
			this.line2 = new PelriDor.Line();
			this.chb_UseDailyRates = new PelriDor.TzCheckBox();
			this.m_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add(this.chb_UseDailyRates);
			this.m_Panel.Controls.Add(this.line2);
			this.m_Panel.Controls.Add(this.line1);
			this.m_Panel.Controls.Add(this.chb_GLBackpostings);
			this.m_Panel.Controls.Add(this.chb_CreditorBackpostings);
			this.m_Panel.Controls.Add(this.chb_CreditorAccounts);
			this.m_Panel.Controls.Add(this.chb_DebtorBackpostings);
			this.m_Panel.Controls.Add(this.chb_DebtorAccounts);
			this.m_Panel.Controls.Add(this.chb_GLAccounts);
			this.m_Panel.Controls.Add(this.dtp_ValuationDate);
			this.m_Panel.Controls.Add(this.lbl_ValuationDate);
			this.m_Panel.Controls.Add(this.chb_UseLowValueMethod);
			this.m_Panel.Size = new System.Drawing.Size(176, 286);
			// 
			// chb_UseLowValueMethod
			// 
			this.chb_UseLowValueMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_UseLowValueMethod.Location = new System.Drawing.Point(6, 241);
			this.chb_UseLowValueMethod.Name = "chb_UseLowValueMethod";
			this.chb_UseLowValueMethod.Size = new System.Drawing.Size(167, 18);
			this.chb_UseLowValueMethod.TabIndex = 8;
			this.chb_UseLowValueMethod.TabStop = false;
			this.chb_UseLowValueMethod.Text = "Use low value method";
			this.chb_UseLowValueMethod.TextID = 0;
			this.chb_UseLowValueMethod.UseVisualStyleBackColor = true;
			this.chb_UseLowValueMethod.CheckedChanged += new System.EventHandler(this.chb_UseLowValueMethod_CheckedChanged);
			// 
			// lbl_ValuationDate
			// 
			this.lbl_ValuationDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_ValuationDate.AutoEllipsis = true;
			this.lbl_ValuationDate.Location = new System.Drawing.Point(3, 0);
			this.lbl_ValuationDate.Name = "lbl_ValuationDate";
			this.lbl_ValuationDate.Size = new System.Drawing.Size(170, 24);
			this.lbl_ValuationDate.TabIndex = 0;
			this.lbl_ValuationDate.Text = "Valuation date";
			this.lbl_ValuationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbl_ValuationDate.TextID = 0;
			this.lbl_ValuationDate.TooltipText = "";
			// 
			// dtp_ValuationDate
			// 
			this.dtp_ValuationDate.Location = new System.Drawing.Point(6, 27);
			this.dtp_ValuationDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_ValuationDate.MinValue = new System.DateTime(((long)(0)));
			this.dtp_ValuationDate.Name = "dtp_ValuationDate";
			this.dtp_ValuationDate.ReadOnly = false;
			this.dtp_ValuationDate.Size = new System.Drawing.Size(107, 22);
			this.dtp_ValuationDate.TabIndex = 1;
			this.dtp_ValuationDate.Value = new System.DateTime(2007, 1, 31, 0, 0, 0, 0);
			this.dtp_ValuationDate.ValueChanged += new System.EventHandler(this.dtp_ValuationDate_ValueChanged);
			// 
			// chb_GLAccounts
			// 
			this.chb_GLAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_GLAccounts.Checked = true;
			this.chb_GLAccounts.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_GLAccounts.Location = new System.Drawing.Point(6, 69);
			this.chb_GLAccounts.Name = "chb_GLAccounts";
			this.chb_GLAccounts.Size = new System.Drawing.Size(167, 18);
			this.chb_GLAccounts.TabIndex = 2;
			this.chb_GLAccounts.TabStop = false;
			this.chb_GLAccounts.Text = "General ledger accounts";
			this.chb_GLAccounts.TextID = 0;
			this.chb_GLAccounts.UseVisualStyleBackColor = true;
			this.chb_GLAccounts.CheckedChanged += new System.EventHandler(this.chb_GLAccounts_CheckedChanged);
			// 
			// chb_DebtorAccounts
			// 
			this.chb_DebtorAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_DebtorAccounts.Checked = true;
			this.chb_DebtorAccounts.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_DebtorAccounts.Location = new System.Drawing.Point(6, 114);
			this.chb_DebtorAccounts.Name = "chb_DebtorAccounts";
			this.chb_DebtorAccounts.Size = new System.Drawing.Size(167, 18);
			this.chb_DebtorAccounts.TabIndex = 4;
			this.chb_DebtorAccounts.TabStop = false;
			this.chb_DebtorAccounts.Text = " Debtor accounts";
			this.chb_DebtorAccounts.TextID = 0;
			this.chb_DebtorAccounts.UseVisualStyleBackColor = true;
			this.chb_DebtorAccounts.CheckedChanged += new System.EventHandler(this.chb_DebtorAccounts_CheckedChanged);
			// 
			// chb_DebtorBackpostings
			// 
			this.chb_DebtorBackpostings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_DebtorBackpostings.Checked = true;
			this.chb_DebtorBackpostings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_DebtorBackpostings.Location = new System.Drawing.Point(17, 137);
			this.chb_DebtorBackpostings.Name = "chb_DebtorBackpostings";
			this.chb_DebtorBackpostings.Size = new System.Drawing.Size(156, 18);
			this.chb_DebtorBackpostings.TabIndex = 5;
			this.chb_DebtorBackpostings.TabStop = false;
			this.chb_DebtorBackpostings.Text = "With backpostings";
			this.chb_DebtorBackpostings.TextID = 0;
			this.chb_DebtorBackpostings.UseVisualStyleBackColor = true;
			this.chb_DebtorBackpostings.CheckedChanged += new System.EventHandler(this.chb_DebtorBackpostings_CheckedChanged);
			// 
			// chb_CreditorAccounts
			// 
			this.chb_CreditorAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_CreditorAccounts.Checked = true;
			this.chb_CreditorAccounts.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_CreditorAccounts.Location = new System.Drawing.Point(6, 160);
			this.chb_CreditorAccounts.Name = "chb_CreditorAccounts";
			this.chb_CreditorAccounts.Size = new System.Drawing.Size(167, 18);
			this.chb_CreditorAccounts.TabIndex = 6;
			this.chb_CreditorAccounts.TabStop = false;
			this.chb_CreditorAccounts.Text = "Creditor accounts";
			this.chb_CreditorAccounts.TextID = 0;
			this.chb_CreditorAccounts.UseVisualStyleBackColor = true;
			this.chb_CreditorAccounts.CheckedChanged += new System.EventHandler(this.chb_CreditorAccounts_CheckedChanged);
			// 
			// chb_CreditorBackpostings
			// 
			this.chb_CreditorBackpostings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_CreditorBackpostings.Checked = true;
			this.chb_CreditorBackpostings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_CreditorBackpostings.Location = new System.Drawing.Point(17, 183);
			this.chb_CreditorBackpostings.Name = "chb_CreditorBackpostings";
			this.chb_CreditorBackpostings.Size = new System.Drawing.Size(156, 18);
			this.chb_CreditorBackpostings.TabIndex = 7;
			this.chb_CreditorBackpostings.TabStop = false;
			this.chb_CreditorBackpostings.Text = "With backpostings";
			this.chb_CreditorBackpostings.TextID = 0;
			this.chb_CreditorBackpostings.UseVisualStyleBackColor = true;
			this.chb_CreditorBackpostings.CheckedChanged += new System.EventHandler(this.chb_CreditorBackpostings_CheckedChanged);
			// 
			// chb_GLBackpostings
			// 
			this.chb_GLBackpostings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_GLBackpostings.Checked = true;
			this.chb_GLBackpostings.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chb_GLBackpostings.Location = new System.Drawing.Point(17, 92);
			this.chb_GLBackpostings.Name = "chb_GLBackpostings";
			this.chb_GLBackpostings.Size = new System.Drawing.Size(156, 18);
			this.chb_GLBackpostings.TabIndex = 3;
			this.chb_GLBackpostings.TabStop = false;
			this.chb_GLBackpostings.Text = "With backpostings";
			this.chb_GLBackpostings.TextID = 0;
			this.chb_GLBackpostings.UseVisualStyleBackColor = true;
			this.chb_GLBackpostings.CheckedChanged += new System.EventHandler(this.chb_GLBackpostings_CheckedChanged);
			// 
			// line1
			// 
			this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.line1.Caption = "";
			this.line1.LineColor = System.Drawing.Color.Black;
			this.line1.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line1.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line1.LineWidth = 1;
			this.line1.Location = new System.Drawing.Point(5, 207);
			this.line1.Name = "line1";
			this.line1.Size = new System.Drawing.Size(168, 10);
			this.line1.TabIndex = 9;
			this.line1.TextID = 0;
			// 
			// line2
			// 
			this.line2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.line2.Caption = "";
			this.line2.LineColor = System.Drawing.Color.Black;
			this.line2.LineOrientation = PelriDor.LineOrientation.Horizontal;
			this.line2.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line2.LineWidth = 1;
			this.line2.Location = new System.Drawing.Point(5, 55);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(168, 10);
			this.line2.TabIndex = 10;
			this.line2.TextID = 0;
			// 
			// chb_UseDailyRates
			// 
			this.chb_UseDailyRates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chb_UseDailyRates.Location = new System.Drawing.Point(6, 217);
			this.chb_UseDailyRates.Name = "chb_UseDailyRates";
			this.chb_UseDailyRates.Size = new System.Drawing.Size(167, 18);
			this.chb_UseDailyRates.TabIndex = 11;
			this.chb_UseDailyRates.TabStop = false;
			this.chb_UseDailyRates.Text = "Use daily rates";
			this.chb_UseDailyRates.TextID = 0;
			this.chb_UseDailyRates.UseVisualStyleBackColor = true;
			this.chb_UseDailyRates.CheckedChanged += new System.EventHandler(this.chb_UseDailyRates_CheckedChanged);
			// 
			// TzValuationFCAccountsNavPane
			// 
			this.Name = "TzValuationFCAccountsNavPane";
			this.Size = new System.Drawing.Size(180, 308);
			this.Controls.SetChildIndex(this.m_Panel, 0);
			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
