/*
 * Shows the money transactions of one money account over a chosen period in a read-only grid.
 * InitControl builds the designer controls, and InitMode then adds the grid and toolbar and hooks
 * the events. RefreshData calls GetMoneyInfo, which loads the accounts and periods from the server
 * and picks an account and a period while m_LockView is held. GetMoneyView then queries the
 * transactions for client.MoneyAccountID within the lastPeriodInfo range. Account edits are
 * debounced before ChangeMoneyAccount switches the account. Transaction saves and deletes, client
 * and fiscal-year changes, and finished synchronizations all reload the data. DoneMode undoes
 * InitMode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;
using AccountingSynchronization;

namespace PelvaTor.Action.GeneralLedger
{
/// <summary>
/// NavPane Money transaction general ledger mode pane.
/// </summary>
public partial class TzMoneyNavPane : TzNavPane
{
	/// <summary>
	/// Created in InitMode, then cancelled and disposed in DoneMode.
	/// </summary>
	private CancellationTokenSource _cts = null;
	#region Components

	private TzToolStrip toolbar = null;
	private TzToolStripButton tb_NewTransaction = null;
	private TzToolStripButton tsb_Syncronization = null;

	/// <summary>
	/// Built anew on each InitMode and disposed in DoneMode, so it is null whenever the mode is not
	/// active.
	/// </summary>
	private TzGridReadOnlyMoneyTransaction moneyGrid = null;

	#endregion Components

	#region Fields

	/// <summary>
	/// Holds the localized fiscal-year caption; its LocalizeString event calls RefreshPeriods to
	/// rename period item 0.
	/// </summary>
	private TzLocalizationString locFiscalYear = null;

	/// <summary>
	/// While locked, ChangeMoneyAccount returns false and the period handler skips its grid query,
	/// so changes made in code cause no extra server round trips.
	/// </summary>
	private readonly TzEventLocker m_LockView = new TzEventLocker();

	/// <summary>
	/// Last selected period or default period = fiscal year
	/// </summary>
	private TzPeriodInfo lastPeriodInfo = new TzPeriodInfo();

	/// <summary>
	/// True value for first time - to load last selcted period to period combobox from config.
	/// </summary>
	private bool loadLastPeriodFromConfig = true;

	/// <summary>
	/// Last selected month index (month - it's x, year - it's y)
	/// </summary>
	private int lastPeriodMonthIndex = -1;

	/// <summary>
	/// Identifies the newest account selection; a delayed handler proceeds only if it still
	/// matches.
	/// </summary>
	private Guid _selectedEventId = Guid.Empty;
	/// <summary>
	/// Guards _selectedEventId between the write made before the delay and the check made after it.
	/// </summary>
	private readonly object _syncRoot = new object();

	/// <summary />
	protected TzMoneyNavPane()
	{
	}

	/// <summary />
	public TzMoneyNavPane(UI ui)
		: base(ui, ModeActionEnum.MoneyTransactionMode, TzLicenseItemType.LE_Finance, TzAccessArea.MoneyTransactions, TzHelpTopic.TheMoneyTransactionMode)
	{
	}

	#endregion

	#region Init Control and Mode

	protected override void InitControl()
	{
		base.InitControl();

		// Creates cb_Period, be_Account and the labels, so it must run before anything below and
		// before InitMode touches them.
		InitializeComponent();
		locFiscalYear = new TzLocalizationString(520026, "Fiscal Year");
		locFiscalYear.LocalizeString += locFiscalYear_LocalizeString;

		be_Account.isMoney = true;

		if (client != null)
		{
			client.FileDragged += client_FileDragged;
		}
	}

	/// <summary>
	/// Undoes InitControl: it unhooks the drag and localization events and disposes the caption
	/// before the base cleanup runs.
	/// </summary>
	protected override void DoneControl()
	{
		if (client != null)
		{
			client.FileDragged -= client_FileDragged;
		}

		if (locFiscalYear != null)
		{
			locFiscalYear.LocalizeString -= locFiscalYear_LocalizeString;
			locFiscalYear.Dispose();
			locFiscalYear = null;
		}

		base.DoneControl();
	}

	protected override void Localization()
	{
		base.Localization();

		be_Account.ButtonTextID = TzLocalizationID.ID_ACCOUNTS;
		lbl_Period.TextID = TzLocalizationID.ID_PERIOD;
		lbl_Account.TextID = TzLocalizationID.ID_ACCOUNTS;
	}

	/// <summary>
	/// Runs on each mode activation. It relies on InitControl having created the designer controls,
	/// and it ends with a data load.
	/// </summary>
	protected override void InitMode()
	{
		base.InitMode();

		_cts = new CancellationTokenSource();

		moneyGrid = new TzGridReadOnlyMoneyTransaction() { Name = "grid_MoneyStatement" };

		#region Attach Events

		cb_Period.SelectedIndexChanged += lcb_Period_SelectedIndexChanged;
		be_Account.SelectedItemChanged += be_Account_SelectedItemChanged;
		be_Account.BeforeLeaved += be_Account_BeforeLeaved;

		if (client != null)
		{
			client.OnSaveTransaction += Manager_OnSaveTransaction;
			client.OnDeleteTransaction += Manager_OnDeleteTransaction;
		}

		// BeginUpdate and EndUpdate bracket the layout and saved-config setup so the grid applies
		// it in one pass.
		moneyGrid.BeginUpdate();

		moneyGrid.Dock = DockStyle.Fill;
		moneyGrid.Location = Point.Empty;
		moneyGrid.Size = Parent.DataPaneSize;

		moneyGrid.ClearFilters();
		moneyGrid.LoadConfig(false);
		moneyGrid.SetCaptionsDebitCredit();

		// Lets the grid ask for a reload, which re-queries the current account and period without
		// changing focus.
		moneyGrid.DataNeeded += moneyGrid_DataNeeded;

		moneyGrid.EndUpdate();

		tb_NewTransaction = new TzToolStripButton("New Transaction", tb_NewTransaction_OnClick);

		tb_NewTransaction.TextID = TzLocalizationID.ID_NEW_TRANSACTION;

		tsb_Syncronization = new TzToolStripButton("Accounting synchronization");
		// Stays disabled until be_Account_SelectedItemChanged sees an account with a positive ID.
		tsb_Syncronization.Enabled = false;

		TzLocalization.Localize(tsb_Syncronization, "ID_ACC_SYNC");
		// The sync form opens with Show and does not block, so the button is re-enabled as soon as
		// the form opens, not when synchronization ends.
		tsb_Syncronization.Click += (s, e) =>
		{
			tsb_Syncronization.Enabled = false;
			AccountingSynchronizationFromFile(null);
			tsb_Syncronization.Enabled = true;
		};

		toolbar = new TzToolStrip("Money Transaction") { Name = "ToolBar", TextID = TzLocalizationID.ID_MONEYTRANSACTIONS };
		toolbar.Items.Add(tb_NewTransaction);
		toolbar.Items.Add(new ToolStripSeparator());
		toolbar.Items.Add(tsb_Syncronization);

		#endregion

		Parent.AddBar(toolbar);

		Parent.DataControlAdd(moneyGrid);

		//Загружаем данные
		RefreshData();
	}

	/// <summary>
	/// Teardown order matters: the grid's config is saved while the grid still exists, and the grid
	/// is disposed only after it has been detached and its handlers removed.
	/// </summary>
	protected override void DoneMode()
	{
		if (_cts != null)
		{
			_cts.Cancel();
			_cts.Dispose();
			_cts = null;
		}

		if (toolbar != null)
		{
			Parent.RemoveBar(toolbar);
			toolbar.Dispose();
			toolbar = null;
		}

		if (moneyGrid != null)
		{
			Parent.DataControlRemove(moneyGrid);

			moneyGrid.DataNeeded -= moneyGrid_DataNeeded;

			moneyGrid.SaveConfig(false);
		}

		if (accSyncForm != null)
		{
			accSyncForm.Dispose();
			accSyncForm = null;
		}

		if (client != null)
		{
			client.OnSaveTransaction -= Manager_OnSaveTransaction;
			client.OnDeleteTransaction -= Manager_OnDeleteTransaction;
		}

		if (cb_Period != null)
		{
			cb_Period.SelectedIndexChanged -= lcb_Period_SelectedIndexChanged;
		}

		if (be_Account != null)
		{
			be_Account.SelectedItemChanged -= be_Account_SelectedItemChanged;
			be_Account.BeforeLeaved -= be_Account_BeforeLeaved;
		}

		if (moneyGrid != null)
		{
			moneyGrid.Dispose();
			moneyGrid = null;
		}

		base.DoneMode();
	}

	/// <summary>
	/// Enter in the account editor commits the account at once, skipping the 500 ms debounce;
	/// returning true consumes the key.
	/// </summary>
	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		if (keyData == Keys.Return && be_Account.Focused)
		{
			ChangeMoneyAccount();
			return true;
		}

		return base.ProcessCmdKey(ref msg, keyData);
	}

	/// <summary>
	/// Reloads for the new client. Disposing the sync form clears accSyncForm through its Disposed
	/// handler.
	/// </summary>
	protected override void OnClientChanged()
	{
		RefreshData();

		if (accSyncForm != null)
		{
			accSyncForm.Dispose();
		}
	}

	protected override void OnFiscalYearChanged()
	{
		RefreshData();
	}

	protected override List<ISpeedLink> GetLinks()
	{
		var items = base.GetLinks();
		items.Add(new UIPaneItemSubMode(this, ModeActionEnum.CreateMoneyTransaction, CreateMoneyTransaction));
		items.Add(new UIPaneItemSubMode(this, ModeActionEnum.AccountingSynchronization, () =>
			{
				AccountingSynchronizationFromFile(null);
			}));

		return items;
	}

	/// <summary>
	/// Makes the next GetMoneyInfo restore the period index saved in the new client's config
	/// instead of searching for the nearest month.
	/// </summary>
	protected override void OnBeforeClientChanged()
	{
		loadLastPeriodFromConfig = true;
		base.OnBeforeClientChanged();
	}
	#endregion

	#region FormAction

	/// <summary>
	/// Does nothing once the pane is done or when it is not selected. DateTime.MinValue means there
	/// is no document date, and a null moneyCode falls back to the code saved in the user config.
	/// </summary>
	public void RefreshData(Guid? selectedTransactionID = null, DateTime? docDate = null, string moneyCode = null)
	{
		if (isDone || !Selected)
		{
			return;
		}

		GetMoneyInfo(selectedTransactionID ?? Guid.Empty, docDate ?? DateTime.MinValue, moneyCode ?? client.UserClientCfg.MoneyAccCode);
	}

	/// <summary>
	/// Создать проводку кассовых документов (прихода/расхода).
	/// </summary>
	public void CreateMoneyTransaction()
	{
		// With no selection, an empty Account row is checked; an inactive account blocks the new
		// transaction with a message.
		TzDataRow currentAccount = be_Account.SelectedItem ?? new TzDataRow(TzTable.Account);

		if (currentAccount[TzAccountFilter.Inactive].BooleanValue)
		{
			MessageBox.Show(this,
				TzLocalization.GetEnumText(TzCommandError.ID_ACCOUNT_MONEY_INACTIVE),
				TzLocalization.CreateText(TzLocalizationID.ID_EDIT_TRANSACTION, "Edit Transaction"),
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			return;
		}

		client.FormTransaction.NewTransaction(TzTransactionEditorType.TransactionEditorMoney, TzTransactionType.Money);
	}

	/// <summary>
	/// Синхронизация бухучета из файла выписок
	/// </summary>
	/// <param name="fileName">Имя списка банковских операций.  Если <see langword="null"/>, тогда пользователь выбирает файл.</param>
	public void AccountingSynchronizationFromFile(string fileName)
	{
		// With no accounts loaded there is nothing to synchronize, so only a message is shown.
		if (be_Account.Count == 0)
		{
			MessageBox.Show(this,
				TzLocalization.GetEnumText(TzCommandError.ID_NOT_FOUND_DATA),
				TzLocalization.Localize("ID_ACC_SYNC"),
				MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk);
			return;
		}

		TzDataRow currentAccount = be_Account.SelectedItem ?? new TzDataRow(TzTable.Account);
		// Only one sync form is kept; any previous one is disposed before the new one is created.
		accSyncForm?.Dispose();
		accSyncForm = new FormAccountingSynchronization();
		accSyncForm.Owner = FindForm();
		accSyncForm.FilePath = fileName;
		accSyncForm.AccountCode = currentAccount[TzAccountFrnFilter.Code].StringTrimValue;
		accSyncForm.Synchronized += OnAccSyncFormSynchronized;
		// Clears the field when the form goes away, so other handlers stop touching a disposed
		// form.
		accSyncForm.Disposed += (s, args) => { accSyncForm = null; };
		accSyncForm.Show();
	}

	/// <summary>
	/// Обновление представления
	/// </summary>
	public void GetMoneyView(Guid selectedTransactionID, bool focusGrid)
	{
		// An account ID of zero or less means no account, so the grid is cleared without a query.
		if (client.MoneyAccountID <= 0)
		{
			moneyGrid.Clear();
			return;
		}

		using (TzQuery query = new TzQuery(this, TzCommand.ActionGetMoneyFrmView))
		{
			//Таблица параметров
			DataTable DataTableSearch = query.DS.Tables.Add("Search");

			DataTableSearch.Columns.Add("accountID", typeof(int));
			DataTableSearch.Columns.Add("dateFrom", typeof(DateTime));
			DataTableSearch.Columns.Add("dateUntil", typeof(DateTime));
			DataTableSearch.Columns.Add("onlyConfirmed", typeof(bool));

			DataRow dr = DataTableSearch.NewRow();

			dr["onlyConfirmed"] = true;
			dr["accountID"] = client.MoneyAccountID;
			dr["dateFrom"] = lastPeriodInfo["dateFrom"].DateTimeValue;
			dr["dateUntil"] = lastPeriodInfo["dateUntil"].DateTimeValue;

			DataTableSearch.Rows.Add(dr);

			using (TzQuery q = client.ProcessQuery(query))
			{
				// On a server error the grid keeps its previous rows and is not focused.
				if (q.Result == TzCommandError.NoError)
				{
					moneyGrid.Fill(q.DS, selectedTransactionID);

					if (focusGrid)
					{
						moneyGrid.Focus();
					}
				}
			}
		}
	}

	#endregion FormAction

	#region Private

	/// <summary>
	/// Сменить кассу для отображения
	/// </summary>
	private bool ChangeMoneyAccount()
	{
		// Returns true only when the account really changed and the view was reloaded. It returns
		// false while locked, and false when the selection already matches client.MoneyAccountID.
		if (m_LockView.Locked)
		{
			return false;
		}

		TzDataRow currentAccount = be_Account.SelectedItem ?? new TzDataRow(TzTable.Account);

		if (client.MoneyAccountID == currentAccount.ID)
		{
			return false;
		}

		// The focus state is read before the reload so edit focus can be given back to the account
		// editor if the reload took it away.
		bool HasFocus = be_Account.HasFocus;
		m_LockView.Lock();

		try
		{
			client.UserClientCfg.MoneyAccCode = currentAccount[TzAccountFrnFilter.Code].StringValue;
			client.MoneyAccountID = currentAccount.ID;
		}
		finally { m_LockView.Unlock(); }

		GetMoneyView(Guid.Empty, false);

		if (HasFocus && !be_Account.Focused)
		{
			be_Account.SetEditFocus();
		}

		return true;
	}

	/// <summary>
	/// Renames item 0, the fiscal-year entry, to the current localized text. It does so only when
	/// more than one period exists, and under the lock, so any selection event raised by
	/// UpdateItems skips the grid query.
	/// </summary>
	private void RefreshPeriods()
	{
		//Update default period
		if (cb_Period.Items.Count > 1)
		{
			m_LockView.Lock();
			TzPeriodInfo PeriodInfo = (TzPeriodInfo)cb_Period.Items[0];
			PeriodInfo["name"].Value = locFiscalYear.Text;

			cb_Period.UpdateItems();
			m_LockView.Unlock();
		}
	}

	/// <summary>
	/// Returns the server error without touching the controls. On success it fills both combos and
	/// then loads the grid with the new transaction focused.
	/// </summary>
	private TzCommandError GetMoneyInfo(Guid selectedTransactionID, DateTime docDate, string moneyCode)
	{
		TzCommandError res = TzCommandError.NoError;

		using (TzQuery query = new TzQuery(this, TzCommand.ActionGetMoneyFormInfo))
		{
			using (TzQuery q = client.ProcessQuery(query))
			{
				res = q.Result;
				if (res != TzCommandError.NoError)
				{
					return res;
				}

				DataTable moneyAccounts = q.DS.Tables["MoneyAccount"].Copy();
				moneyAccounts.TableName = "Account";

				DataTable periods = q.DS.Tables["Period"];

				m_LockView.Lock();

				try
				{
					be_Account.DataTable = moneyAccounts;
					// Account choice: first by the requested code, then by the current
					// MoneyAccountID, then the first row, else -1. Example: code not found, and ID
					// 7 found at position 2, gives index 2.
					int index = be_Account.FindIndex("code", moneyCode);

					if (index == -1)
					{
						int aindex = be_Account.FindID(client.MoneyAccountID);

						if (aindex == -1)
						{
							index = be_Account.Count > 0 ? 0 : -1;
						}
						else
						{
							index = aindex;
						}
					}

					be_Account.SelectedIndex = index;

					// Writes the chosen account back to the config and the client; with no
					// selection, an empty account row supplies the values.
					TzDataRow mainCashUnit = be_Account.SelectedItem ?? new TzAccountDataRow();
					client.UserClientCfg.MoneyAccCode = mainCashUnit[TzAccountFrnFilter.Code].StringTrimValue;
					client.MoneyAccountID = mainCashUnit.ID;

					cb_Period.Items.Clear();

					// lastPeriodIndex defaults to row 0. currentIndex is a large starting distance
					// in months that any real match beats.
					int lastPeriodIndex = 0; // default period dateFrom-dateUntil
					bool isCurrentPeriod = false;
					int currentIndex = 1000;
					int index1 = 0;

					foreach (DataRow row in periods.Rows)
					{
						//set period to "FiscalYear"
						if (row["name"].ToString() == @"FiscalYear")
						{
							row["name"] = TzLocalization.CreateToolTipText(302, "Fiscal Year");
						}

						TzPeriodInfo info = new TzPeriodInfo();
						info.Import(periods, row);
						index1 = cb_Period.Items.Add(info);

						// Runs only after the first load, only when a month was previously
						// remembered, and only for rows after row 0. It picks the period whose
						// start month is nearest the remembered one. Example: remembered 24279
						// (March 2023), with periods starting at 24278 and 24279, gives distances
						// 1 and 0, so the March period wins.
						if (!loadLastPeriodFromConfig && lastPeriodMonthIndex > 0 && index1 > 0 && !isCurrentPeriod)
						{
							int newCurrentIndex = Math.Abs(lastPeriodMonthIndex - info["dateFrom"].DateValue.Year * 12 - info["dateFrom"].DateValue.Month);
							if (newCurrentIndex < currentIndex)
							{
								lastPeriodIndex = index1;
								currentIndex = newCurrentIndex;
							}

							// A period that contains docDate overrides the nearest-month choice,
							// and isCurrentPeriod stops later rows from replacing it.
							if (docDate != DateTime.MinValue && lastPeriodMonthIndex > 0 &&
								docDate >= info["dateFrom"].DateValue && docDate <= info["dateUntil"].DateValue)
							{
								lastPeriodIndex = index1;
								isCurrentPeriod = true;
							}

						}
					}

					if (cb_Period.Items.Count > 0)
					{
						// On the first load the saved index is used only if it is in range;
						// otherwise the selection falls back to 0 below.
						if (loadLastPeriodFromConfig)
						{
							if (client.UserClientCfg.MoneyPeriodIndex >= 0 && client.UserClientCfg.MoneyPeriodIndex < cb_Period.Items.Count)
							{
								cb_Period.SelectedIndex = client.UserClientCfg.MoneyPeriodIndex;
							}

							loadLastPeriodFromConfig = false;
						}
						else
						{
							cb_Period.SelectedIndex = lastPeriodIndex;
						}

						if (cb_Period.SelectedIndex == -1)
						{
							cb_Period.SelectedIndex = 0;
						}
					}
				}
				finally { m_LockView.Unlock(); }

				// Both run after the lock is released, so the grid is queried once here and not by
				// each selection event raised above.
				RefreshPeriods();

				GetMoneyView(selectedTransactionID, true);
			}
		}

		return res;
	}

	#endregion

	#region Events

	private void tb_NewTransaction_OnClick(object sender, EventArgs e)
	{
		CreateMoneyTransaction();
	}

	void locFiscalYear_LocalizeString(object sender, TzLocalizeEventArgs args)
	{
		RefreshPeriods();
	}

	/// <summary>
	/// The labels update at once, but the account switch waits 500 ms. A newer selection or
	/// disposal in the meantime cancels this call, so quick scrolling through accounts sends only
	/// one query.
	/// </summary>
	async void be_Account_SelectedItemChanged(object sender, EventArgs args)
	{
		TzDataRow CurrentAccount = be_Account.SelectedItem ?? new TzDataRow(TzTable.Account);

		// The balance shows the Debit amount when StateDC is true and the Credit amount otherwise.
		string AccountBalance = TzFormat.ConvertCurrencyToString(CurrentAccount[TzAccountFrnFilter.StateDC].BooleanValue ? CurrentAccount[TzAccountFrnFilter.Debit].DecimalValue : CurrentAccount[TzAccountFrnFilter.Credit].DecimalValue);
		string AccountCurrencyCode = CurrentAccount[TzAccountFrnFilter.Currency].StringTrimValue;

		tsb_Syncronization.Enabled = CurrentAccount.ID > 0;

		lbl_AccountInfo.Text = CurrentAccount[TzAccountFrnFilter.Name].StringTrimValue;
		lbl_AccountBalance.Text = AccountCurrencyCode + " " + AccountBalance;

		if (accSyncForm != null)
		{
			accSyncForm.AccountCode = CurrentAccount[TzAccountFrnFilter.Code].StringTrimValue;
		}
		#region SELECTED EVENT HANDLING

		var tempId = Guid.NewGuid();

		lock (_syncRoot)
		{
			_selectedEventId = tempId;
		}

		await Task.Delay(500);

		lock (_syncRoot)
		{
			if (IsDisposed || tempId != _selectedEventId)
			{
				return;
			}
		}

		#endregion

		// When the account really switched and a sync form is open, the form reruns its sync for
		// the account code set above.
		if (ChangeMoneyAccount() && accSyncForm != null)
		{
			accSyncForm.SyncFromFile();
		}
	}

	/// <summary>
	/// Leaving the editor commits the current selection without waiting for the debounce.
	/// </summary>
	void be_Account_BeforeLeaved(object sender, EventArgs e)
	{
		ChangeMoneyAccount();
	}

	/// <summary>
	/// Remembers the selected period and its index in the config. Index 0 resets the remembered
	/// month to -1, which turns off the nearest-month search in GetMoneyInfo.
	/// </summary>
	void lcb_Period_SelectedIndexChanged(object sender, EventArgs args)
	{
		int index = cb_Period.SelectedIndex;

		if (index != -1)
		{
			lastPeriodInfo = cb_Period.SelectedItem as TzPeriodInfo;
			client.UserClientCfg.MoneyPeriodIndex = index;

			if (index == 0)
			{
				lastPeriodMonthIndex = -1;
			}
			else
			{
				// Months are counted from year zero: March 2023 gives 2023 * 12 + 3 = 24279.
				lastPeriodMonthIndex = lastPeriodInfo["dateFrom"].DateValue.Year * 12 + lastPeriodInfo["dateFrom"].DateValue.Month;
			}
		}
		else
		{
			lastPeriodInfo = new TzPeriodInfo();
		}

		if (m_LockView.Unlocked)
		{
			GetMoneyView(Guid.Empty, false);
		}
	}

	void moneyGrid_DataNeeded(object sender, EventArgs e)
	{
		GetMoneyView(Guid.Empty, false);
	}
	#endregion Events

	#region Manager Events

	/// <summary>
	/// Reacts only while visible. A money transaction always reloads the view with the saved
	/// transaction selected and docDate steering the period. Other types reload only when
	/// UserSettings is present and the previous transaction is already in the grid.
	/// </summary>
	private void Manager_OnSaveTransaction(TzQuery query)
	{
		if (Visible)
		{
			DataTable transactionTable = query.DS.Tables["Transaction"];
			TzTransactionType transactionType = (TzTransactionType)transactionTable.Rows[0]["transactionTypeFID"];
			TzTransactionEditorType transactionEditorType = (TzTransactionEditorType)transactionTable.Rows[0]["transactionEditorTypeFID"];

			if (transactionType != TzTransactionType.Money)
			{ //если источник операции импорт в бух. учет
				if (!query.DS.Tables.Contains("UserSettings"))
				{ // Только для подсчета
					return;
				}

				Guid previousId = (Guid)query.DS.Tables["userSettings"].Rows[0]["previousTransactionFID"];

				// Проверяем наличие в гриде предыдущую операцию
				bool exist = false;

				for (int i = 0; i < moneyGrid.DataSource.Count; i++)
				{
					if ((Guid)moneyGrid.DataSource[i]["transactionFID"] == previousId)
					{
						exist = true;
						break;
					}
				}

				if (!exist)
				{
					return;
				}
			}

			// Passes the saved row's ID and date, so GetMoneyInfo can pick the period that
			// contains it and the grid can select it.
			RefreshData((Guid)transactionTable.Rows[0]["transactionID"], (DateTime)transactionTable.Rows[0]["docDate"]);
		}
	}

	private void Manager_OnDeleteTransaction(TzQuery query)
	{
		if (Visible)
		{
			RefreshData();
		}
	}

	#endregion Manager Events

	#region File Drag

	/// <summary>
	/// Only the first dropped file is examined. A spreadsheet or CSV file, matched without regard
	/// to case, opens the sync form, but only when this pane ends up selected. The return value
	/// tells the caller whether the drop was handled.
	/// </summary>
	private bool client_FileDragged(string[] files)
	{
		var file = files[0];
		var ext = Path.GetExtension(file);

		if (TzIxtaVikHelper.EqualNoCase(ext, ".xls") || TzIxtaVikHelper.EqualNoCase(ext, ".xlsx") || TzIxtaVikHelper.EqualNoCase(ext, ".xlsm") || TzIxtaVikHelper.EqualNoCase(ext, ".csv"))
		{
			if (Parent.SelectedItem == null)
			{
				// When no pane is selected, Go is called, and the check below then decides whether
				// this pane can take the file.
				Go();
			}

			if (Parent.SelectedItem == this)
			{
				AccountingSynchronizationFromFile(file);
				return true;
			}
		}

		return false;
	}

	#endregion File Drag
	#region Synchronization

	/// <summary>
	/// Set by AccountingSynchronizationFromFile and cleared by the form's Disposed handler.
	/// </summary>
	private FormAccountingSynchronization accSyncForm = null;

	/// <summary>
	/// Reloads the accounts, periods and grid after the form reports a synchronization.
	/// </summary>
	void OnAccSyncFormSynchronized()
	{
		RefreshData();
	}
	#endregion
}
}
