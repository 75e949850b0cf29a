/*
 * Edits a recurring transaction template: a compound transaction with a begin and end date and two
 * counter accounts, an accrual account picked from creditor accounts and a deferral account picked
 * from debitor accounts. On load, FillTransaction stores the default accounts and fills both
 * account selectors. FillTransactionInfo then selects the accounts for the header, and
 * FillPostings turns stored recurrent postings into ordinary posting rows. Any stored row with
 * account -1 is treated as a counter posting that takes the currently selected account.
 * SaveTransaction writes the header and postings back, marking the counter postings with -1 again,
 * and OnSaveTransaction can schedule generation after the save. Changing a counter account or a
 * date is written back as a client default through SetDefault, and the matching counter posting is
 * re-applied.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using IxtaVik;

using PelriDor;

namespace PelvaTor
{
	public class TzRecurrentTransactionEditor : TzCompoundTransactionEditor
	{
		protected override string TransactionTableName => "RecurrentTransaction";

		protected override string PostingTableName => "RecurrentPosting";

		/// <summary>
		/// Off here, which matches LoadControlSettings hiding the VAT controls and FillTransaction
		/// clearing VATRequired.
		/// </summary>
		public override bool VATAutoDefault => false;

		/// <summary>
		/// Reads the ID of the row tagged on the selected accrual item, or -1 when nothing is
		/// selected. AllowAddEnabled and AllowSaveEnabled test for -1, and FillPostings substitutes
		/// this value for counter postings.
		/// </summary>
		private int AccountCreditFID
		{
			get
			{
				if (be_CreditAccount.SelectedItem != null)
					return (be_CreditAccount.SelectedItem.Tag as TzDataRow).ID;
				return -1;
			}
		}

		private int AccountDebitFID
		{
			get
			{
				if (be_DebitAccount.SelectedItem != null)
					return (be_DebitAccount.SelectedItem.Tag as TzDataRow).ID;
				return -1;
			}
		}

		/// <summary>
		/// Setting this raises the picker's ValueChanged, so unless controlLocker is locked the
		/// date is also written back as a client default.
		/// </summary>
		internal DateTime DateFrom 
		{
			get
			{
				return dtp_BeginDate.Value;
			}
			set
			{
				dtp_BeginDate.Value = value;
			}
		}
		
		internal DateTime DateUntil 
		{
			get
			{
				return dtp_EndDate.Value;
			}
			set
			{
				dtp_EndDate.Value = value;
			}
		}

		public override TzTransactionType TransactionType => TzTransactionType.ttRecurrentTransaction;

		/// <summary>
		/// The setter keeps the Save and generate button enabled exactly when Save is, so
		/// generation is never offered without a possible save.
		/// </summary>
		protected override bool SaveEnabled
		{
			get
			{
				return base.SaveEnabled;
			}
			set
			{
				base.SaveEnabled = value;
				tdb_SaveAndGenerate.Enabled = value;
			}
		}

		/// <summary>
		/// Header row for the template. It is filled by FillTransactionInfo and re-imported from
		/// the server reply in OnSaveTransaction. Its IsNew and generated flags gate AllowEdit, and
		/// its Guid is written as the foreign key of every saved posting.
		/// </summary>
		private TzRecurrentTransactionDataRow RecurrentTransaction = new TzRecurrentTransactionDataRow();
		
		public TzRecurrentTransactionEditor()
		{
		}

		public TzRecurrentTransactionEditor(TzTransactionForm form) : base (form)
		{
		}

		/// <summary>
		/// The fiscal-year dates go into the pickers before the four handlers are attached at the
		/// end, so these first assignments do not write client defaults.
		/// </summary>
		protected override void InitEditor()
		{
		    base.InitEditor();

			InitializeComponent();

			isTordaVoVisibility = false;
			isTemplateVisibility = false;

			DateTime dateFrom = this.client.FiscalYear.DateFrom;
			DateTime dateUntil = this.client.FiscalYear.DateUntil;
			dtp_BeginDate.Value = dateFrom;
			dtp_EndDate.Value = dateUntil;
			// No document number or number range is used for templates, so both controls are
			// hidden.
			lbl_DocNumber.Visible = false;
			be_NumberRange.Visible = false;

			be_CreditAccount.SelectedItemChanged += new EventHandler(be_CreditAccount_SelectedItemChanged);
			be_DebitAccount.SelectedItemChanged += new EventHandler(be_DebitAccount_SelectedItemChanged);
			dtp_EndDate.ValueChanged += new EventHandler(dtp_EndDate_ValueChanged);
			dtp_BeginDate.ValueChanged += new EventHandler(dtp_BeginDate_ValueChanged);
		}

		/// <summary>
		/// Detaches the same four handlers InitEditor attached. Removing through a new delegate
		/// works because delegate equality compares target and method.
		/// </summary>
		protected override void DoneEditor()
		{
			be_CreditAccount.SelectedItemChanged -= new EventHandler(be_CreditAccount_SelectedItemChanged);
			be_DebitAccount.SelectedItemChanged -= new EventHandler(be_DebitAccount_SelectedItemChanged);
			dtp_EndDate.ValueChanged -= new EventHandler(dtp_EndDate_ValueChanged);
			dtp_BeginDate.ValueChanged -= new EventHandler(dtp_BeginDate_ValueChanged);

			base.DoneEditor();
		}

		protected override void InitToolbar()
		{
			base.InitToolbar();

			// Localization sets this button's TextID, so it relies on InitToolbar having created
			// the button first.
			tdb_SaveAndGenerate = new TzToolStripButton("Save and generate");
			tdb_SaveAndGenerate.Click += new EventHandler(tdb_SaveAndGenerate_Click);
			TransactionForm.BarLeft.Items.Add(tdb_SaveAndGenerate);
		}

		protected override void DoneToolbar()
		{
			// The button is detached from the bar, disposed and nulled, so a later InitToolbar can
			// create a fresh one.
			TransactionForm.BarLeft.Items.Remove(tdb_SaveAndGenerate);
			if (tdb_SaveAndGenerate != null)
			{
				tdb_SaveAndGenerate.Dispose();
				tdb_SaveAndGenerate = null;
			}

			base.DoneToolbar();
		}

		/// <summary>
		/// Registers each control under a settings key and then applies the stored
		/// RecurrentControlSettings over these defaults. These settings are kept apart from other
		/// editors' settings and are written back by SaveControlSettings.
		/// </summary>
		protected override void LoadControlSettings()
		{
			csc.ClearItems();

			csc.AddItem(new TzControlSettingsItem(lbl_BeginDate.TextID, "BeginDate", dtp_BeginDate, true, false, true, lbl_BeginDate));
			csc.AddItem(new TzControlSettingsItem(lbl_EndDate.TextID, "EndDate", dtp_EndDate, true, false, true, lbl_EndDate));
			csc.AddItem(new TzControlSettingsItem(be_CreditAccount.ButtonTextID, "AccrualAcc", be_CreditAccount, true, false, true, (Control[])null));
			csc.AddItem(new TzControlSettingsItem(be_DebitAccount.ButtonTextID, "DeferralAcc", be_DebitAccount, true, false, true, (Control[])null));

			csc.AddItem(new TzControlSettingsItem(this.lbl_DocType.TextID, "DocType", this.tb_DocType, true, false, false, lbl_DocType));
			csc.AddItem(new TzControlSettingsItem(lbl_DocNumber.TextID, "DocNumber", be_NumberRange, true, false, true, lbl_DocNumber));
			csc.AddItem(new TzControlSettingsItem(lbl_Date.TextID, "DocDate", dtp_DocumentDate, true, true, true, lbl_Date));
			csc.AddItem(new TzControlSettingsItem(lbl_Text.TextID, "Text", tb_Text, true, true, true, lbl_Text));
			csc.AddItem(new TzControlSettingsItem(be_Account.ButtonTextID, "Account", be_Account, true, true, true));
			csc.AddItem(new TzControlSettingsItem(103311, "AmountFC", edit_FCAmount, true, true, true, lbl_AccountCurrency));
			csc.AddItem(new TzControlSettingsItem(103312, "Amount", edit_Amount, true, true, true, lbl_KeyCurrency));
			csc.AddItem(new TzControlSettingsItem(chb_ExchangeRate.TextID, "ExchangeRate", edit_ExchangeRate, true, true, true, chb_ExchangeRate));
			csc.AddItem(new TzControlSettingsItem(be_CostCenter.ButtonTextID, "CostCenter", be_CostCenter, false, false, false, tb_CostCenterName));
			csc.AddItem(new TzControlSettingsItem(this.lbl_Free.TextID, "Free", this.tb_Free, false, false, false, lbl_Free));
			csc.AddItem(new TzControlSettingsItem(this.lbl_BarCode.TextID, "BarCode", this.tb_BarCode, false, false, false, lbl_BarCode));
			csc.AddItem(new TzControlSettingsItem(103313, "AddUpdate", btn_AddUpdatePosting, true, false, true));
			csc.AddItem(new TzControlSettingsItem(btn_SaveTransaction.TextID, "Save", btn_SaveTransaction, true, false, true));

			if (TzClient.ClientConfig != null)
				csc.LoadConfig(TzClient.ClientConfig.RecurrentControlSettings);

			// Done after LoadConfig, so a stored configuration cannot leave the VAT controls
			// shown.
			be_VATCode.Visible = edit_VATAmount.Visible = panel_InclExcl.Visible = false;
		}

		protected override void SaveControlSettings()
		{
			if (TzClient.ClientConfig != null)
				TzClient.ClientConfig.RecurrentControlSettings = csc.SaveConfig();
		}
		
		protected override void Localization()
		{
			base.Localization();

			gb_Defaults.TextID		= 35801;
			lbl_BeginDate.TextID    = 35802;
			lbl_EndDate.TextID		= 35803;
			line_Accounts.TextID	= 35806;
			line_Dates.TextID		= 35807;
			be_CreditAccount.ButtonTextID = 35808;
			be_DebitAccount.ButtonTextID = 35809;
			tdb_SaveAndGenerate.TextID                 = 35810;
		}

		/// <summary>
		/// When the first posting is added, the counter posting is created before the user's
		/// posting. With an account chosen, the counter side is added first and the user's own
		/// posting follows through the base. Example: account X, Credit checked, amount 100: the
		/// deferral account is set with the flag true and stored as debitPosting, then X is
		/// restored with the opposite flag and the base adds it. Without an account, only the
		/// counter posting is added.
		/// </summary>
		protected override bool AddUpdatePosting(ref TzRow currRow)
		{
			if (!this.AllowEdit())
			{
				return false;
			}
			if (AddButtonState == TzButtonState.Add && this.Postings.Count == 0)
			{
				// The counter posting is built in the grid's main row, not in currRow, so currRow
				// stays free for the user's posting added afterwards.
				TzRow mainRow = this.dg_Postings.GetMainRow();
				bool inclusive = this.rb_Inclusive.Checked;
				TzDataRow account;
				if (this.be_Account.SelectedIndex != -1)
				{
					account = new TzDataRow(this.be_Account.SelectedRow);
					int selectedDataID = this.be_CostCenter.SelectedDataID;
					bool credit = this.rb_Credit.Checked;
					// The counter account is on the opposite side from the user's choice: Credit
					// checked takes the deferral account, otherwise the accrual account.
					int accountFID = credit ? this.AccountDebitFID : this.AccountCreditFID;
					this.SetAccountCode(accountFID);
					this.SetDebitCredit(credit);
					// Calls this class's override. With at most one posting present, its
					// rebalancing step (needing more than two postings) does not run.
					if (!this.OnAddUpdatePosting(ref mainRow))
					{
						return false;
					}
					if (credit)
					{
						this.debitPosting = (mainRow.Tag as TzDataRow);
					}
					else
					{
						this.creditPosting = (mainRow.Tag as TzDataRow);
					}
					// Restores the account, cost center and inclusive/exclusive choice captured
					// before SetAccountCode and SetDebitCredit replaced them, so the base adds the
					// user's own posting next.
					this.SetAccountCode(account.ID);
					this.SetCostCenter(selectedDataID, null);
					this.SetDebitCredit(!credit);
					this.SetInclExcl(inclusive);
				}
				else
				{
					// Without a selected account, only the counter posting is added, on the same
					// side as the radio button. Calling base.OnAddUpdatePosting skips this class's
					// rebalancing.
					bool debit = this.rb_Debit.Checked;
					int accountFID = debit ? this.AccountDebitFID : this.AccountCreditFID;
					this.SetAccountCode(accountFID);
					this.SetDebitCredit(debit);
					bool added = base.OnAddUpdatePosting(ref mainRow);
					if (added)
					{
						if (debit)
						{
							this.debitPosting = (mainRow.Tag as TzDataRow);
						}
						else
						{
							this.creditPosting = (mainRow.Tag as TzDataRow);
						}
					}
					return added;
				}
			}
			// Reached in update mode, once postings exist, or after the counter posting of the
			// selected-account branch.
			return base.AddUpdatePosting(ref currRow);
		}

		/// <summary>
		/// After an added posting, when more than two postings exist and the new one's reference
		/// FID is not 8, the first posting is rewritten to absorb the imbalance. Example with
		/// difference 0, a new debit amount of 30, and a first posting that is a debit with amount
		/// 100 and FC amount 80: the rate is 1.25, referenceAmount is 30 and the correction is 70.
		/// The amounts become 70 and the FC amounts 56.
		/// </summary>
		protected override bool OnAddUpdatePosting(ref TzRow currRow)
		{
			bool added = base.OnAddUpdatePosting(ref currRow);
			if (currRow == null)
			{
				return added;
			}
			TzDataRow posting = currRow.Tag as TzDataRow;
			if (this.m_ButtonState == TzCompoundTransactionEditor.TzButtonState.Add && this.Postings.Count > 2 && posting[TzPostingFilter.pfReferenceFID].IntValue != 8)
			{
				decimal difference = this.CalculateDifferency();
				TzDataRow firstPosting = (TzDataRow)this.Postings[0];
				// The rate comes from the first posting before it is changed, so its FC amounts
				// keep the same ratio to the amounts.
				decimal exchangeRate = firstPosting[TzPostingFrnFilter.pfrnReferenceAmount].DecimalValue / firstPosting[TzPostingFrnFilter.pfrnReferenceFCAmount].DecimalValue;
				int sign = this.PostingInfo[TzPostingFilter.pfDebitCredit].BooleanValue ? 1 : -1;
				decimal referenceAmount = difference + this.PostingInfo[TzPostingFrnFilter.pfrnReferenceAmount].DecimalValue * sign;
				// A credit first posting has the opposite sign, so the reference amount is negated
				// before the correction is taken.
				if (!firstPosting[TzPostingFilter.pfDebitCredit].BooleanValue)
				{
					referenceAmount *= -1m;
				}
				decimal correction = firstPosting[TzPostingFrnFilter.pfrnReferenceAmount].DecimalValue - referenceAmount;
				if (correction != 0m)
				{
					firstPosting[TzPostingFrnFilter.pfrnReferenceAmount].Value = correction;
					firstPosting[TzPostingFrnFilter.pfrnReferenceFCAmount].Value = correction / exchangeRate;
					firstPosting[TzPostingFilter.pfAmount].Value = correction;
					firstPosting[TzPostingFilter.pfFCAmount].Value = correction / exchangeRate;
					this.dg_Postings.BeginUpdate();
					// Assumes the first posting is shown in grid row 0. The row is redrawn inside
					// BeginUpdate/EndUpdate.
					this.FillGridRow(this.dg_Postings.Rows[0], firstPosting, create: true);
					this.dg_Postings.EndUpdate();
				}
			}
			return added;
		}

		/// <summary>
		/// For the first posting, the amount must exceed 0.01 in absolute value (0.01 itself is
		/// refused) and the opposite counter account must be chosen: Credit needs the deferral
		/// account, Debit needs the accrual account.
		/// </summary>
		protected override bool AllowAddEnabled()
		{
			if (this.Postings.Count == 0)
			{
			    return Math.Abs(edit_Amount.DecimalValue) > 0.01M && (rb_Credit.Checked && AccountDebitFID != -1 ||
			        rb_Debit.Checked && AccountCreditFID != -1);
			}
			return base.AllowAddEnabled();
		}

		/// <summary>
		/// Both counter accounts must be selected before the base rules are consulted.
		/// </summary>
		protected override bool AllowSaveEnabled()
		{
			bool result = false;
			if (this.AccountDebitFID == -1 || this.AccountCreditFID == -1)
			{
				result = false;
			}
			else
			{
				result = base.AllowSaveEnabled();
			}
			return result;
		}

		/// <summary>
		/// Grid row 0 holds the counter posting created first. Its account comes from the accrual
		/// or deferral selector, so the account selector is locked while it is updated.
		/// </summary>
		protected override void OnUpdateStateSet(bool isUpdateState)
		{
			base.OnUpdateStateSet(isUpdateState);

			if (isUpdateState && this.Postings.Count > 0 && this.dg_Postings.SelectedRow != null && this.dg_Postings.Rows.IndexOf(this.dg_Postings.SelectedRow) == 0)
			{
				this.be_Account.Enabled = false;
				this.CheckAllowAdd();
			}
		}

		protected override bool IsEditingFirstPostingInAutomaticTransactions()
		{
			return AddButtonState == TzButtonState.Update && 
				this.dg_Postings.SelectedRow != null && 
				this.dg_Postings.Rows.IndexOf(this.dg_Postings.SelectedRow) == 0;
		}

		/// <summary>
		/// Overridden with no action, so leaving the document date field triggers nothing here.
		/// </summary>
		protected override void OnDocDateLeaved()
		{
		}

		protected override void FillTransactionBeginDates()
		{
			DocumentDate = DateTime.Now;
		}

		/// <summary>
		/// Reads only the first row of dt. A new header gets today's date, the client's from and
		/// until dates, and the client's default accounts. A stored header uses its own accounts.
		/// SetAccounts can only select items already imported into the selectors by
		/// FillTransaction.
		/// </summary>
		protected override void FillTransactionInfo(DataTable dt)
		{
			RecurrentTransaction.Import(dt.Rows[0], false);
			
			bool isNew = RecurrentTransaction.IsNew;
			
			if (isNew)
			{
				// Stored as a short date string and read back at the DateValue line below.
				RecurrentTransaction["dateValue"].Value = DateTime.Today.ToShortDateString();
				RecurrentTransaction["dateFrom"].Value = this.client.Client[TzClientFrnFilter.cfrnFromDate].DateValue;
				RecurrentTransaction["dateUntil"].Value = this.client.Client[TzClientFrnFilter.cfrnUntilDate].DateValue;
				SetAccounts(this.client.Client[TzClientFrnFilter.cfrnDefAccrualAccountFID].IntValue, 
					this.client.Client[TzClientFrnFilter.cfrnDefDeferralAccountFID].IntValue);
			}
			else
			{
				SetAccounts(RecurrentTransaction["accrualAccountFID"].IntValue, 
					RecurrentTransaction["deferralAccountFID"].IntValue);
			}

			TransactionInfo["transactionID"].Value = RecurrentTransaction["recurrentTransactionID"].Value;
			TransactionInfo["docType"].Value = RecurrentTransaction["docType"].Value;
			DocumentDate = RecurrentTransaction["dateValue"].DateValue;
			// These setters raise the pickers' ValueChanged handlers. Unless controlLocker is
			// locked, they write client defaults even while IsDataLoading is set; only the
			// header-changed notification is skipped.
			DateFrom = RecurrentTransaction["dateFrom"].DateValue;
			DateUntil = RecurrentTransaction["dateUntil"].DateValue;
		}

		/// <summary>
		/// Both counter-posting references are cleared first, so they only point to rows created in
		/// this load.
		/// </summary>
		protected override void FillPostings(DataTable dt)
		{
			debitPosting = (creditPosting = null);
			foreach (DataRow dataRow in dt.Rows)
			{
				TzRecurrentPostingDataRow tzRecurrentPostingDataRow = new TzRecurrentPostingDataRow();
				tzRecurrentPostingDataRow.Import(dataRow, false);
				TzPostingDataRow tzPostingDataRow = new TzPostingDataRow();
				// MWST, Menge, Währung, Kontoart und die Beträge der Ausgabewährung: in diesem Schema keine Spalten der wiederkehrenden Buchung (sie bucht ohne MWST in der Währung des Kontos)
				tzPostingDataRow[TzPostingFilter.pfReferenceFID].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostReferenceFID].Value;
				tzPostingDataRow[TzPostingFilter.pfAccountCode].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostAccountCode].Value;
				tzPostingDataRow[TzPostingFilter.pfAmount].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostAmount].Value;
				tzPostingDataRow[TzPostingFilter.pfCostCenter].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostCostCenter].Value;
				tzPostingDataRow[TzPostingFrnFilter.pfrnReferenceAmount].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostAmount].Value;
				tzPostingDataRow[TzPostingFilter.pfFCAmount].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostFCAmount].Value;
				tzPostingDataRow[TzPostingFrnFilter.pfrnReferenceFCAmount].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostFCAmount].Value;
				tzPostingDataRow[TzPostingFilter.pfDebitCredit].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostDebitCredit].Value;
				tzPostingDataRow[TzPostingFilter.pfExchangeRate].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFilter.repostExchangeRate].Value;
				tzPostingDataRow[TzPostingFrnFilter.pfrnAccountName].Value = tzRecurrentPostingDataRow[TzRecurrentPostingFrnFilter.repostfrnAccountName].Value;
				int accountFID = tzPostingDataRow[TzPostingFilter.pfAccountCode].IntValue;
				// Example: a stored row with account -1 and the debit flag true becomes
				// debitPosting and gets the currently selected deferral account.
				if (accountFID == -1)
				{
					if (tzPostingDataRow[TzPostingFilter.pfDebitCredit].BooleanValue)
					{
						this.debitPosting = tzPostingDataRow;
						accountFID = this.AccountDebitFID;
					}
					else
					{
						this.creditPosting = tzPostingDataRow;
						accountFID = this.AccountCreditFID;
					}
					tzPostingDataRow[TzPostingFilter.pfAccountCode].Value = accountFID;
				}
				// The account name copied from the stored row above is replaced here by the name
				// from the account list, or by an empty value when the account is missing.
				TzDataRow account = this.GetAccount(accountFID);
				if (account == null)
				{
					account = new TzDataRow(TzTable.tAccount);
					// Konto nicht mehr vorhanden: ohne Kostenstelle
					tzPostingDataRow[TzPostingFilter.pfCostCenter].Value = -1;
				}
				tzPostingDataRow[TzPostingFrnFilter.pfrnAccountName].Value = account[TzAccountFrnFilter.afrnAccAccountName].StringTrimValue;
				tzPostingDataRow[TzPostingFrnFilter.pfrnAccountDescription].Value = account[TzAccountFrnFilter.afrnAccAccountDescriptions].StringTrimValue;
				tzPostingDataRow[TzPostingFrnFilter.pfrnVATCode].Value = account[TzAccountFrnFilter.afrnAccVATCode].StringTrimValue;
				Postings.Add(tzPostingDataRow);
			}
		}

		/// <summary>
		/// Resets the client's from and until dates and both pickers to the current fiscal year.
		/// Save and generate stays disabled until FillTransaction recomputes SaveEnabled.
		/// </summary>
		internal override void FillTransactionBegin()
		{
			base.FillTransactionBegin();

			DateTime dateFrom = this.client.FiscalYear.DateFrom;
			DateTime dateUntil = this.client.FiscalYear.DateUntil;
			this.client.Client[TzClientFrnFilter.cfrnFromDate].Value = dateFrom;
			this.client.Client[TzClientFrnFilter.cfrnUntilDate].Value = dateUntil;
			dtp_BeginDate.Value = dateFrom;
			dtp_EndDate.Value = dateUntil;
			// The document date may take any value the picker supports.
			base.DocumentDateMimimum = DateTimePicker.MinimumDateTime;
			base.DocumentDateMaximum = DateTimePicker.MaximumDateTime;
			tdb_SaveAndGenerate.Enabled = false;
		}

		/// <summary>
		/// The isDefault table, when present, must hold a row; its accounts become the client
		/// defaults read by FillTransactionInfo. The Account table fills the accrual selector with
		/// creditor accounts and the deferral selector with debitor accounts, before the base fill.
		/// </summary>
		internal override void FillTransaction(DataSet ds)
		{
			DataTable dataTable = ds.Tables["isDefault"];
			if (dataTable != null)
			{
				DataRow dataRow = dataTable.Rows[0];
				this.client.Client[TzClientFrnFilter.cfrnDefDeferralAccountFID].Value = Convert.ToInt32(dataRow["defDeferralAccountFID"]);
				this.client.Client[TzClientFrnFilter.cfrnDefAccrualAccountFID].Value = Convert.ToInt32(dataRow["defAccrualAccountFID"]);
			}
			dataTable = ds.Tables["Account"];
			if (dataTable != null)
			{
				this.be_CreditAccount.ImportFromTable(dataTable, TzAccountTypeEnum.chtCreditor);
				this.be_DebitAccount.ImportFromTable(dataTable, TzAccountTypeEnum.chtDebitor);
			}
			base.FillTransaction(ds);
			base.VATRequired = false;
			// Save starts enabled only when the header Guid is empty and both counter accounts
			// pass AllowSaveEnabled.
			this.SaveEnabled = (this.RecurrentTransaction.Guid == Guid.Empty && this.AllowSaveEnabled());
		}

		/// <summary>
		/// The accrual account is taken from be_CreditAccount and the deferral account from
		/// be_DebitAccount, matching the order SetAccounts uses on load.
		/// </summary>
		internal override void SaveTransaction()
		{
			if (!AllowEdit())
			{
				return;
			}
			using (TzQuery tzQuery = new TzQuery(this, TzCommand.cWriteRecurrentTransaction))
			{
				this.RecurrentTransaction["docType"].Value = this.tb_DocType.Text.Trim();
				this.RecurrentTransaction["dateValue"].Value = this.DocumentDate;
				this.RecurrentTransaction["accrualAccountFID"].Value = this.AccountCreditFID;
				this.RecurrentTransaction["deferralAccountFID"].Value = this.AccountDebitFID;
				this.RecurrentTransaction["dateFrom"].Value = this.DateFrom;
				this.RecurrentTransaction["dateUntil"].Value = this.DateUntil;
				
				tzQuery.DS.Tables.Add(RecurrentTransaction.ExportToDataTable());

				DataTable dataTable = (new TzRecurrentPostingDataRow()).CreateTableSchema(null);
				foreach (TzDataRow tzDataRow in this.Postings)
				{
					// Matched by reference. The in-memory counter postings are changed to -1 as
					// well, so FillPostings later substitutes whatever accounts the selectors
					// hold.
					if (tzDataRow == this.debitPosting || tzDataRow == this.creditPosting)
					{
						tzDataRow[TzPostingFilter.pfAccountCode].Value = -1;
					}
					tzDataRow.ExportToDataRow(dataTable, null, -1);
					// ExportToDataRow appends a row, so the last row is the one just exported. It
					// gets an empty posting ID and the header's Guid as parent.
					dataTable.Rows[dataTable.Rows.Count - 1]["recurrentPostingID"] = Guid.Empty;
					dataTable.Rows[dataTable.Rows.Count - 1]["recurrentTransactionFID"] = RecurrentTransaction.Guid;
				}
				tzQuery.DS.Tables.Add(dataTable);

				// über das Buchungsfenster: Meldung des Servers, TransactionSaved (Seite der wiederkehrenden Buchungen)
				// und der Dialog nach dem Speichern (PostSaveDialog: Abgrenzungen erzeugen)
				if (TransactionForm != null)
				{
					// When a form is present, the form handles the save, and the direct path below
					// is not used.
					TransactionForm.SaveTransaction(this, tzQuery);
					return;
				}

				// Direct path: success runs OnSaveTransaction, and failure re-enables Save so the
				// user can retry.
				using (TzQuery query = client.ProcessQuery(tzQuery))
				{
					if (query.Result == TzCommandError.Success)
						OnSaveTransaction(query);
					else
						SaveEnabled = true;
				}
			}
		}

		/// <summary>
		/// Re-imports the header from the reply, so its Guid is the saved one. For Save and
		/// generate, options come from client.RecurrentOptions or from a dialog, and generation
		/// runs later through PostSaveDialog. Cancelling the dialog still completes the base save
		/// handling but generates nothing.
		/// </summary>
		public override void OnSaveTransaction(TzQuery readQuery)
		{
			DataTable dataTable = readQuery.DS.Tables["RecurrentTransaction"];
			this.RecurrentTransaction.Import(dataTable.Rows[0], false);
			Guid recurrentTransactionGUID = this.RecurrentTransaction.Guid;
			if (this.saveEvent == TzTransactionEditor.SaveEvent.GenerateAccrualTransactions)
			{
				List<Guid> ids = new List<Guid>
				{
					recurrentTransactionGUID
				};
				bool dailyRounding = false;
				DateTime executionDate = DateTime.Today;
				if (client.RecurrentOptions != null)
				{
					dailyRounding = client.RecurrentOptions.DailyRounding;
					executionDate = client.RecurrentOptions.ExecutionDate;
				}
				else
				{
					using (GenerateRecurrentOptionsForm generateRecurrentOptionsForm = 
						new GenerateRecurrentOptionsForm())
					{
						generateRecurrentOptionsForm.Options.SetExecutionDate(this.client.FiscalYear);
						if (generateRecurrentOptionsForm.ShowDialog(this) != DialogResult.OK)
						{
							base.OnSaveTransaction(readQuery);
							return;
						}
						dailyRounding = generateRecurrentOptionsForm.Options.DailyRounding;
						executionDate = generateRecurrentOptionsForm.Options.ExecutionDate;
					}
				}
				
				// The closure captures the rounding flag, execution date and id list, so the
				// values chosen now are used when the form later invokes it.
				PostSaveDialog = delegate(TzTransactionForm f)
				{
					client.CreateRecurrentTransactionsDialog(dailyRounding, executionDate, ids, true);
				};
			}
			base.OnSaveTransaction(readQuery);
		}

		/// <summary>
		/// Looks up the account in be_Account's table by accountID and wraps the first match. It
		/// returns null for -1 or when there is no match.
		/// </summary>
		private TzDataRow GetAccount(int accountFID)
		{
			if (accountFID != -1)
			{
				DataRow[] array = this.be_Account.DataTable.Select(string.Format("[accountID]={0}", accountFID), "");
				if (array.Length != 0)
				{
					return new TzDataRow(array[0]);
				}
			}
			return null;
		}

		/// <summary>
		/// Selects the first item whose account FID matches in each selector. A missing FID leaves
		/// that selector unchanged.
		/// </summary>
		private void SetAccounts(int creditorAccountFID, int debtorAccountFID)
		{
			foreach (TzRow tzRow in this.be_CreditAccount.Items)
			{
				if ((tzRow.Tag as TzDataRow)[TzAccountFilter.afAccountFID].IntValue == creditorAccountFID)
				{
					this.be_CreditAccount.SelectedItem = tzRow;
					break;
				}
			}
			foreach (TzRow tzRow in this.be_DebitAccount.Items)
			{
				if ((tzRow.Tag as TzDataRow)[TzAccountFilter.afAccountFID].IntValue == debtorAccountFID)
				{
					this.be_DebitAccount.SelectedItem = tzRow;
					break;
				}
			}
		}

		/// <summary>
		/// Sends a one-row IsDefault table holding the table id, the filter as an int and the
		/// value. The value column takes the value's runtime type. Every account or date change
		/// calls this, so each change is a server round trip.
		/// </summary>
		private void SetDefault(TzTable table, Enum filter, object value)
		{
			using (TzQuery tzQuery = new TzQuery(this, TzCommand.cUpdateDefaultValue))
			{
				DataTable dataTable = tzQuery.DS.Tables.Add("IsDefault");
				dataTable.Columns.Add("defEnum", typeof(int));
				dataTable.Columns.Add("defTable", typeof(int));
				dataTable.Columns.Add("defValue", value.GetType());
				DataRow dataRow = dataTable.NewRow();
				dataRow["defTable"] = (int) table;
				dataRow["defEnum"] = Convert.ToInt32(filter);
				dataRow["defValue"] = value;
				dataTable.Rows.Add(dataRow);
				this.client.Query(tzQuery);
			}
		}

		/// <summary>
		/// New headers are always editable. Stored headers whose generated flag is set are refused
		/// with a message, and callers then abort.
		/// </summary>
		private bool AllowEdit()
		{
			if (!RecurrentTransaction.IsNew && RecurrentTransaction[TzRecurrentTransactionFrnFilter.rertrnIsGenerated].BooleanValue)
			{
				MessageBox.Show(TransactionForm,
					TzLocalization.CreateToolTipText(
						35811, 
						"Editing an already generated transaction not allowed"),
					TzLocalization.CreateText(
						35811, 
						"Edit transaction"),
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the chosen account as the client default, the deferral default for debit and the
		/// accrual default for credit. When a matching counter posting exists, it is found in the
		/// grid and re-applied through the Add/Update button in Update mode. Add and Save enabling
		/// are always recomputed afterwards.
		/// </summary>
		private void AccountProcessing(bool isDebit)
		{
			if (controlLocker.Locked)
			{
				return;
			}
			TzDataRow account = null;
			TzDataRow posting = isDebit ? this.debitPosting : this.creditPosting;
			TzAccountButtonEdit control = isDebit ? this.be_DebitAccount : this.be_CreditAccount;
			if (control.SelectedItem != null)
			{
				account = (control.SelectedItem.Tag as TzDataRow);
			}
			if (account != null)
			{
				int accountFID = account[TzAccountFilter.afAccountFID].IntValue;
				TzIsDefaultFilter filter = isDebit ? TzIsDefaultFilter.idefDefDeferralAccountFID : TzIsDefaultFilter.idefDefAccrualAccountFID;
				SetDefault(TzTable.tIsDefault, filter, accountFID);
				TzClientFrnFilter tzClientFrnFilter = isDebit ? TzClientFrnFilter.cfrnDefDeferralAccountFID : TzClientFrnFilter.cfrnDefAccrualAccountFID;
				this.client.Client[tzClientFrnFilter].Value = accountFID;
				if (posting != null)
				{
					foreach (TzRow tzRow in this.dg_Postings.Rows)
					{
						if (tzRow.Tag == posting)
						{
							this.dg_Postings.SelectedRow = tzRow;
							this.AddButtonState = TzCompoundTransactionEditor.TzButtonState.Update;
							this.be_Account.SelectedID = accountFID;
							this.btn_AddUpdatePosting.PerformClick();
							break;
						}
					}
				}
			}
			this.btn_AddUpdatePosting.Enabled = this.AllowAddEnabled();
			this.SaveEnabled = this.AllowSaveEnabled();
			control.Focus();
		}

		//
		// Controls
		//
        private TzGroupBox gb_Defaults;
		private Line line_Accounts;
		private TzAccountButtonEdit be_CreditAccount;
		private TzAccountButtonEdit be_DebitAccount;
		private Line line_Dates;
		private TzDateTimePicker dtp_EndDate;
		private TzDateTimePicker dtp_BeginDate;
		private TzLabel lbl_EndDate;
		private TzLabel lbl_BeginDate;
		/// <summary>
		/// Point to the counter postings within Postings. They are set by AddUpdatePosting and
		/// FillPostings and compared by reference in SaveTransaction and AccountProcessing.
		/// </summary>
		private TzDataRow creditPosting;
		private TzDataRow debitPosting;
        private TzToolStripButton tdb_SaveAndGenerate;

        /// <summary>
        /// Builds the Defaults group box with the date pickers and both counter-account selectors,
        /// docked at the top of panel1 and 68 pixels high, so the grid and header start at y=68.
        /// The SetChildIndex calls set the z-order, which decides how the docked controls share the
        /// panel.
        /// </summary>
        private void InitializeComponent()
		{
			this.gb_Defaults = new PelriDor.TzGroupBox();
			this.line_Accounts = new PelriDor.Line();
			this.be_DebitAccount = new PelvaTor.TzAccountButtonEdit();
			this.be_CreditAccount = new PelvaTor.TzAccountButtonEdit();
			this.line_Dates = new PelriDor.Line();
			this.dtp_EndDate = new PelriDor.TzDateTimePicker();
			this.dtp_BeginDate = new PelriDor.TzDateTimePicker();
			this.lbl_EndDate = new PelriDor.TzLabel();
			this.lbl_BeginDate = new PelriDor.TzLabel();
			this.panel_InclExcl.SuspendLayout();
			this.panel_DebitCredit.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.gb_Defaults.SuspendLayout();

			this.SuspendLayout();
			// 
			// dg_Postings
			// 
			this.dg_Postings.Location = new System.Drawing.Point(0, 68);
			this.dg_Postings.Size = new System.Drawing.Size(834, 85);
			// 
			// panelHeader
			// 
			this.panelHeader.Location = new System.Drawing.Point(0, 68);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gb_Defaults);
			this.panel1.Size = new System.Drawing.Size(834, 153);
			this.panel1.Controls.SetChildIndex(this.gb_Defaults, 0);
			this.panel1.Controls.SetChildIndex(this.panelHeader, 0);
			this.panel1.Controls.SetChildIndex(this.dg_Postings, 0);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(0, 153);
			// 
			// panel3
			// 
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			// 
			// gb_Defaults
			// 
			this.gb_Defaults.Controls.Add(this.line_Accounts);
			this.gb_Defaults.Controls.Add(this.be_DebitAccount);
			this.gb_Defaults.Controls.Add(this.be_CreditAccount);
			this.gb_Defaults.Controls.Add(this.line_Dates);
			this.gb_Defaults.Controls.Add(this.dtp_EndDate);
			this.gb_Defaults.Controls.Add(this.dtp_BeginDate);
			this.gb_Defaults.Controls.Add(this.lbl_EndDate);
			this.gb_Defaults.Controls.Add(this.lbl_BeginDate);
			this.gb_Defaults.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_Defaults.Location = new System.Drawing.Point(0, 0);
			this.gb_Defaults.Name = "gb_Defaults";
			this.gb_Defaults.Size = new System.Drawing.Size(834, 68);
			this.gb_Defaults.TabIndex = 3;
			this.gb_Defaults.TabStop = false;
			this.gb_Defaults.Text = "Defaults";
			// 
			// line_Accounts
			// 
			this.line_Accounts.Caption = "Accounts";
			this.line_Accounts.LineColor = System.Drawing.Color.RoyalBlue;
			this.line_Accounts.LineOrientation = PelriDor.LineOrientation.lnHorizontal;
			this.line_Accounts.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Accounts.LineWidth = 1;
			this.line_Accounts.Location = new System.Drawing.Point(469, 16);
			this.line_Accounts.Name = "line_Accounts";
			this.line_Accounts.Size = new System.Drawing.Size(355, 19);
			this.line_Accounts.TabIndex = 19;
			this.line_Accounts.Text = "Accounts";
			this.line_Accounts.TextID = 0;
			// 
			// be_DebitAccount
			// 
			this.be_DebitAccount.ButtonText = "Deferral";
			this.be_DebitAccount.ButtonTextID = 520075;
			this.be_DebitAccount.ButtonWidth = 99;
			this.be_DebitAccount.ButtonWidthPercent = 55;
			this.be_DebitAccount.Caption = "Accounts";
			this.be_DebitAccount.CaptionID = 520073;
			this.be_DebitAccount.DefaultColumnIndex = 0;
			this.be_DebitAccount.DefaultValue = null;
			this.be_DebitAccount.EditStyle = PelriDor.TzButtonEditStyle.besFull;
			this.be_DebitAccount.EditText = "";
			this.be_DebitAccount.FixedButton = false;
			this.be_DebitAccount.FlatStyle = FlatStyle.System;
			this.be_DebitAccount.IsBindingGrid = false;
			this.be_DebitAccount.Location = new System.Drawing.Point(645, 37);
			this.be_DebitAccount.Name = "be_DebitAccount";
			this.be_DebitAccount.ReadOnly = false;
			this.be_DebitAccount.Selectable = true;
			this.be_DebitAccount.SelectedItem = null;
			this.be_DebitAccount.Size = new System.Drawing.Size(180, 20);
			this.be_DebitAccount.TabIndex = 18;
			this.be_DebitAccount.UpdateDataHandler = null;
			this.be_DebitAccount.Value = null;
			// 
			// be_CreditAccount
			// 
			this.be_CreditAccount.ButtonText = "Accrual";
			this.be_CreditAccount.ButtonTextID = 520075;
			this.be_CreditAccount.ButtonWidth = 98;
			this.be_CreditAccount.ButtonWidthPercent = 58;
			this.be_CreditAccount.Caption = "Accounts";
			this.be_CreditAccount.CaptionID = 520073;
			this.be_CreditAccount.DefaultColumnIndex = 0;
			this.be_CreditAccount.DefaultValue = null;
			this.be_CreditAccount.EditStyle = PelriDor.TzButtonEditStyle.besFull;
			this.be_CreditAccount.EditText = "";
			this.be_CreditAccount.FixedButton = false;
			this.be_CreditAccount.FlatStyle = FlatStyle.System;
			this.be_CreditAccount.IsBindingGrid = false;
			this.be_CreditAccount.Location = new System.Drawing.Point(469, 37);
			this.be_CreditAccount.Name = "be_CreditAccount";
			this.be_CreditAccount.ReadOnly = false;
			this.be_CreditAccount.Selectable = true;
			this.be_CreditAccount.SelectedItem = null;
			this.be_CreditAccount.Size = new System.Drawing.Size(170, 20);
			this.be_CreditAccount.TabIndex = 17;
			this.be_CreditAccount.UpdateDataHandler = null;
			this.be_CreditAccount.Value = null;
			// 
			// line_Dates
			// 
			this.line_Dates.Caption = "Dates";
			this.line_Dates.LineColor = System.Drawing.Color.RoyalBlue;
			this.line_Dates.LineOrientation = PelriDor.LineOrientation.lnHorizontal;
			this.line_Dates.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.line_Dates.LineWidth = 1;
			this.line_Dates.Location = new System.Drawing.Point(13, 16);
			this.line_Dates.Name = "line_Dates";
			this.line_Dates.Size = new System.Drawing.Size(405, 19);
			this.line_Dates.TabIndex = 15;
			this.line_Dates.Text = "Dates";
			this.line_Dates.TextID = 0;
			// 
			// dtp_EndDate
			// 
			this.dtp_EndDate.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_EndDate.Location = new System.Drawing.Point(302, 37);
			this.dtp_EndDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_EndDate.MinValue = new System.DateTime(0);
			this.dtp_EndDate.Name = "dtp_EndDate";
			this.dtp_EndDate.ReadOnly = false;
			this.dtp_EndDate.Size = new System.Drawing.Size(118, 20);
			this.dtp_EndDate.TabIndex = 14;
			this.dtp_EndDate.Value = new System.DateTime(2007, 2, 28, 0, 0, 0, 0);
			// 
			// dtp_BeginDate
			// 
			this.dtp_BeginDate.AllowSetValueBeyondMinimumMaximumValues = false;
			this.dtp_BeginDate.Location = new System.Drawing.Point(91, 37);
			this.dtp_BeginDate.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
			this.dtp_BeginDate.MinValue = new System.DateTime(0);
			this.dtp_BeginDate.Name = "dtp_BeginDate";
			this.dtp_BeginDate.ReadOnly = false;
			this.dtp_BeginDate.Size = new System.Drawing.Size(118, 20);
			this.dtp_BeginDate.TabIndex = 13;
			this.dtp_BeginDate.Value = new System.DateTime(2007, 2, 28, 0, 0, 0, 0);
			// 
			// lbl_EndDate
			// 
			this.lbl_EndDate.AutoSize = true;
			this.lbl_EndDate.Location = new System.Drawing.Point(223, 41);
			this.lbl_EndDate.Name = "lbl_EndDate";
			this.lbl_EndDate.Size = new System.Drawing.Size(50, 13);
			this.lbl_EndDate.TabIndex = 6;
			this.lbl_EndDate.Text = "End date";
			this.lbl_EndDate.TextID = 0;
			this.lbl_EndDate.TooltipText = "";
			// 
			// lbl_BeginDate
			// 
			this.lbl_BeginDate.AutoSize = true;
			this.lbl_BeginDate.Location = new System.Drawing.Point(12, 41);
			this.lbl_BeginDate.Name = "lbl_BeginDate";
			this.lbl_BeginDate.Size = new System.Drawing.Size(58, 13);
			this.lbl_BeginDate.TabIndex = 3;
			this.lbl_BeginDate.Text = "Begin date";
			this.lbl_BeginDate.TextID = 0;
			this.lbl_BeginDate.TooltipText = "";
			// 
			// TzRecurrentTransactionEditor
			// 
			this.Name = "TzRecurrentTransactionEditor";
			this.Size = new System.Drawing.Size(834, 280);
			this.panel_InclExcl.ResumeLayout(false);
			this.panel_DebitCredit.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.gb_Defaults.ResumeLayout(false);
			this.gb_Defaults.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Does nothing while controlLocker is locked. Otherwise it stores the date in the client
		/// row and writes the default even during loading; only the header-changed notification
		/// waits until loading ends.
		/// </summary>
		private void dtp_BeginDate_ValueChanged(object sender, EventArgs e)
		{
			if (controlLocker.Locked)
			{
				return;
			}
			this.client.Client[TzClientFrnFilter.cfrnFromDate].Value = this.dtp_BeginDate.Value;
			this.SetDefault(TzTable.tIsDefault, TzIsDefaultFilter.idefRecurringFromDate, this.dtp_BeginDate.Value);
			if (IsDataLoading)
			{
				return;
			}
			OnTransactionHeaderChanged();
		}

		private void dtp_EndDate_ValueChanged(object sender, EventArgs e)
		{
			if (controlLocker.Locked)
			{
				return;
			}
			this.client.Client[TzClientFrnFilter.cfrnUntilDate].Value = this.dtp_EndDate.Value;
			this.SetDefault(TzTable.tIsDefault, TzIsDefaultFilter.idefRecurringUntilDate, this.dtp_EndDate.Value);
			if (IsDataLoading)
			{
				return;
			}
			OnTransactionHeaderChanged();
		}

		/// <summary>
		/// A credit selection passes false, so the accrual default and creditPosting are used.
		/// </summary>
		private void be_CreditAccount_SelectedItemChanged(object sender, EventArgs e)
		{
			this.AccountProcessing(false);
		}

		private void be_DebitAccount_SelectedItemChanged(object sender, EventArgs e)
		{
			this.AccountProcessing(true);
		}

        /// <summary>
        /// saveEvent is set before the Save click so that OnSaveTransaction sees
        /// GenerateAccrualTransactions and schedules generation.
        /// </summary>
        private void tdb_SaveAndGenerate_Click(object sender, EventArgs e)
        {
            saveEvent = TzTransactionEditor.SaveEvent.GenerateAccrualTransactions;
			if (this.SaveEnabled)
			{
				this.btn_SaveTransaction.PerformClick();
            }
        }
    }
}
