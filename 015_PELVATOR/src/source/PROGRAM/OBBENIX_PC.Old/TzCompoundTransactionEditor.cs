/*
 * Loads, edits and saves a compound accounting transaction made of several postings.
 * FillTransaction fills the editor from a server data set, and FillTransactionEnd finishes that
 * load. SaveTransaction checks the postings and sends them in a query, and OnLoadPostings and
 * OnFillPostings move postings between the grid and a DradaVel.Transaction. SelectedRow fills the
 * input controls from the selected grid row, or prepares a new posting for the open difference
 * when no row is selected. In money-account mode, state is shared with the client configuration:
 * one-shot statement values are read from UserClientCfg and then reset. The text and account of
 * the last save are carried into the next new transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using DradaVel;


namespace PelvaTor
{
	public partial class TzCompoundTransactionEditor : TzTransactionEditor, ITemplateTransactionControl, IQFocusControl
	{
		#region ATransactionControl Members

		/// <summary>
		/// Holds lockGetAccPostings for the whole fill and releases it in finally.
		/// CheckToGetPostingsFromAccount runs only after the unlock, and only if the fill did not
		/// throw. The Costcenter, CostCenterMethod, Account and UserSettings tables are read
		/// without null checks, so the data set must contain them, and UserSettings must have at
		/// least one row.
		/// </summary>
		internal override void FillTransaction( DataSet ds )
		{
			lockGetAccPostings.Lock();
			try
			{
                base.FillTransaction( ds );

				DataTable dtTransaction = ds.Tables[ TransactionTableName ];
				DataTable dtPosting = ds.Tables[ PostingTableName ];
				DataTable dtCostCenter = ds.Tables[ "Costcenter" ];
				DataTable dtCostCenterMethod = ds.Tables[ "CostCenterMethod" ];
				DataTable dtNumRange = ds.Tables[ "NumRange" ];
				DataTable dtUserSettings = ds.Tables[ "UserSettings" ];
				DataTable dtAccount = ds.Tables[ "Account" ];
				DataTable dtLink = ds.Tables[ "TransactionLink" ];
                DataTable dtCurrency = ds.Tables[ "Currency" ];
                DataTable dtCurrencyRate = ds.Tables[ "CurrencyRate" ];

				if( dtLink != null && dtLink.Rows.Count > 0 )
				{
					// Only the first TransactionLink row is kept; an empty or missing table clears
					// the link, which later makes CheckTransactionLink block saving.
					dr_TransactionLink = new TzTransactionLinkDataRow();
					dr_TransactionLink.Import( dtLink.Rows[0], false);
				}
				else
				{
					dr_TransactionLink = null;
				}
				// nur die Anzeige der Verknüpfung nachführen
				LinkChanged( dr_TransactionLink != null, true );

				// A fresh cost-center row is exported into dtCostCenter before that table is
				// imported below, so it is also part of CostCenters and of be_CostCenter's table.
				TzDataRow dr_costcenter = new TzDataRow( TzTable.Costcenter );
				dr_costcenter.ExportToDataRow( dtCostCenter, null, 0 );

                this._dataContext.InitContext( dtAccount, dt_VAT, dtCostCenter, dtCostCenterMethod, dtCurrency,  dtCurrencyRate);

				if( dtTransaction != null && dtTransaction.Rows.Count == 1 )
				{
					FillTransactionInfo( dtTransaction );
				}

				VATVisible = csc.IsControlVisible( be_VATCode ) && VATRequired;
                this.OnVatVisibleChanged();


				be_NumberRange.ImportFromTable( dtNumRange );

				// Picks the first number range flagged as the usual form. IsUsualForm is set to
				// true when that range belongs to a fiscal year other than the client's current
				// one.
				foreach( TzRow row in be_NumberRange.Items )
				{
					TzDataRow drNumRange = row.Tag as TzDataRow;
					if( drNumRange[ TzNumRangeFrnFilter.NumRange_IsUsualForm].BooleanValue == true )
					{
						be_NumberRange.IsUsualForm = (drNumRange[ TzNumRangeFilter.NumRange_FiscalYearFID].IntValue != ( this.client.FiscalYear).ID);
						be_NumberRange.SelectedItem = row;
						break;
					}
				}

                // Refresh is locked while both account lists are rebuilt. Every account goes into
                // AllAccounts, and only those flagged as money accounts also go into
                // MoneyAccounts.
                AllAccounts.LockRefresh();
				AllAccounts.Clear();

                MoneyAccounts.LockRefresh();
				MoneyAccounts.Clear();

				foreach( DataRow row in dtAccount.Rows )
				{
					TzAccountDataRow dataRow = new TzAccountDataRow();
					dataRow.Import( row, false );

					AllAccounts.Add( dataRow );


                    if ( dataRow[TzAccountFilter.Account_IsMoneyAccount].BooleanValue)
                    {
                        MoneyAccounts.Add(dataRow);
                    }
				}

				MoneyAccounts.UnlockRefresh( true );
				AllAccounts.UnlockRefresh( true );

				FillAccounts( false );

				CostCenters.Clear();
				CostCenterMethods.Clear();

				foreach( DataRow row in dtCostCenter.Rows )
				{
					TzCostCenterDataRow dataRow = new TzCostCenterDataRow();
					dataRow.Import( row, false );

					CostCenters.Add( dataRow );
				}

				foreach( DataRow row in dtCostCenterMethod.Rows )
				{
					TzCostCenterMethodDataRow dataRow = new TzCostCenterMethodDataRow();
					dataRow.Import( row, false );

					CostCenterMethods.Add( dataRow );
				}

				be_CostCenter.DataTable = dtCostCenter;

				// The key currency ID and trimmed code come from the first user-settings row;
				// InvokeUpdate publishes the change.
				KeyCurrency.ID = (int)dtUserSettings.Rows[0]["keyCurrencyID"];
				KeyCurrency[TzCurrencyFilter.Currency_Code].Value = ((string)dtUserSettings.Rows[0]["keyCurrencyCode"]).Trim();
				KeyCurrency.InvokeUpdate();

				Postings.LockRefresh();
				Postings.Clear();

				if( dtPosting != null )
					FillPostings( dtPosting );

				Postings.UnlockRefresh( true );


				DataTable transactionReportsList = ds.Tables[ "TransactionReport" ];
				List< TzReportInfo > li = new List< TzReportInfo >();
				if( transactionReportsList != null )
				{
					foreach( DataRow row in transactionReportsList.Rows )
					{
						TzReportInfo t = new TzReportInfo();
						t.Import( transactionReportsList, row );
						li.Add( t );
					}
				}
				TransactionForm.FillListReports( li );

				// A non-empty Guid means a stored transaction. Its date bounds are widened to the
				// picker's full range, and its fields and number range are restored. The number is
				// shown only when it is greater than 0. A new transaction only receives the
				// Standard type.
				if( TransactionInfo.Guid != Guid.Empty )
				{
					DocumentDateMimimum = DateTimePicker.MinimumDateTime;
					DocumentDateMaximum = DateTimePicker.MaximumDateTime;

					tb_BarCode.Text = TransactionInfo[TzTransactionFilter.Transaction_BarCode].StringTrimValue;

					// Recurrent editors keep their own document date in both branches.
					if( this is TzRecurrentTransactionEditor == false )
						DocumentDate = TransactionInfo[ TzTransactionFilter.Transaction_DocumentDate].DateValue;

					tb_DocType.Text = TransactionInfo[ TzTransactionFilter.Transaction_DocumentType].StringValue;

					int numRangeFID = TransactionInfo[ TzTransactionFrnFilter.Transaction_NumRangeFID].IntValue;
					foreach( TzRow row in be_NumberRange.Items )
					{
						if( (row.Tag as TzDataRow).ID == numRangeFID )
						{
							be_NumberRange.SelectedItem = row;
							break;
						}
					}

					if( TransactionInfo[ TzTransactionFilter.Transaction_Number].IntValue > 0 )
						be_NumberRange.EditText = TransactionInfo[ TzTransactionFilter.Transaction_Number].StringValue;
				}
				else
				{
					if( this is TzRecurrentTransactionEditor == false )
						DocumentDate = TransactionInfo[ TzTransactionFilter.Transaction_DocumentDate].DateValue;

					TransactionInfo[ TzTransactionFilter.Transaction_Type].Value = TzTransactionType.Standard;
				}

				this.SaveEnabled = false;

				// In money-account mode, the account whose code matches the configured
				// MoneyAccCode is looked up. A locked account only produces a message; it is still
				// used.
				if( isMoneyEditor )
				{
					foreach( TzDataRow row in MoneyAccounts )
					{
						if( row[TzAccountFrnFilter.Account_Code].StringTrimValue == client.UserClientCfg.MoneyAccCode )
						{
							if( row[TzAccountFilter.Account_Lock].BooleanValue )
							{
                                MessageBox.Show( this,
                                    TzLocalization.GetEnumText( TzCommandError.AccountIsLocked, false ),
                                    TzLocalization.CreateText( 103315, "Edit Transaction" ),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk );
							}
							// client.MoneyAccountID is written while lockMoneyAccount is held, so
							// that assignment happens under the lock.
							lockMoneyAccount.Lock();
							this.client.MoneyAccountID = row.ID;
							lockMoneyAccount.Unlock();

							row.CopyTo( MoneyAccountInfo );

							// Currency controls appear only when the money account's currency
							// differs from the key currency. The rate is requested for the
							// document date, with the account's last stored rate passed as the
							// third argument.
							CurrencyControlsVisible = ( MoneyAccountInfo["currencyFID"].IntValue != KeyCurrency.ID );
							if( CurrencyControlsVisible )
							{
								lbl_AccountCurrency.Text = MoneyAccountInfo[TzAccountFrnFilter.Account_CurrencyCode].StringValue;
								edit_ExchangeRate.DecimalValue = this.client.GetCurrencyRate(
									lbl_AccountCurrency.Text,
									DocumentDate,
									MoneyAccountInfo[TzAccountFrnFilter.Account_LastCurrencyRate].DecimalValue );
							}
							break;
						}
					}
                    
					TransactionForm.UpdateCaption();

					// For a new transaction the money account is selected first, and the selection
					// is then reset with -1 while isMoneyAccLocked is true. The flag is raised
					// only for that second call.
					if( TransactionInfo.Guid == Guid.Empty )
					{
						SetAccountCode( MoneyAccountInfo.ID );

						isMoneyAccLocked = true;

						// lock the acccount
						SetAccountCode( -1 );

						isMoneyAccLocked = false;
					}

					// The statement date and amount are one-shot values, reset after use so they
					// apply to this fill only. Example: an amount of -250 checks Credit and enters
					// 250; an amount of +250 checks Debit.
					if( client.UserClientCfg.AccountStatementDate != DateTime.MinValue )
					{
						DocumentDate = client.UserClientCfg.AccountStatementDate;
						client.UserClientCfg.AccountStatementDate = DateTime.MinValue;
					}
					if( client.UserClientCfg.AccountStatementAmount != 0 )
					{
						rb_Credit.Checked = client.UserClientCfg.AccountStatementAmount < 0;
						rb_Debit.Checked = client.UserClientCfg.AccountStatementAmount >= 0;
						edit_Amount.DecimalValue = Math.Abs( client.UserClientCfg.AccountStatementAmount );
						client.UserClientCfg.AccountStatementAmount = 0;
					}
					if( client.UserClientCfg.AutoCloseTransaction )
					{
                        TransactionForm.generatedTransaction = true;
						client.UserClientCfg.AutoCloseTransaction = false;
					}
				}

				// oldText and oldAccountFID are set by SaveTransaction, so a new transaction
				// starts with the text and account of the posting last remembered there. An
				// account of -1 is skipped.
				if( TransactionInfo.Guid == Guid.Empty )
				{
					// on c/o get the last text values
					tb_Text.Text = this.oldText;
					if( this.oldAccountFID !=  -1 )
						this.SetAccountCode( this.oldAccountFID );
				}
			}
			finally
			{
				lockGetAccPostings.Unlock();
			}

			CheckToGetPostingsFromAccount();
		}

		/// <summary>
		/// When the action includes GuidReset or CloneTransaction, new Guids are assigned and the
		/// deleted state is cleared. The posting calculator is rebound on every call.
		/// CreateTemplate additionally saves the current date, document type and postings as a
		/// template.
		/// </summary>
		internal override void FillTransactionEnd( FillAction action )
		{
			base.FillTransactionEnd( action );

			// Kopie eines Belegs: neue Guids, und die Kopie ist nicht gelöscht
			if( (action & (FillAction.GuidReset | FillAction.CloneTransaction)) != 0 )
			{
				OnResetGuid();
				Undelete();
			}

			this.m_PostingCalculator.Bind();

			if( (action & FillAction.CreateTemplate) != 0 )
			{
				TransactionForm.TemplateManager.SaveTemplateFromCompoundTransaction( DocumentDate, tb_DocType.Text.Trim(), Postings );
			}
		}

		/// <summary>
		/// In template-writing mode with a subscriber, only the SaveTemplate event is raised.
		/// Otherwise any transaction link aborts the save before anything is checked or written.
		/// </summary>
		internal override void SaveTransaction()
		{
			if( this.templateWriting && SaveTemplate != null )
			{
				// save the template
				SaveTemplate( this, EventArgs.Empty );

				return;
			}

			if( CheckTransactionLink() == false )
				return;

			bool isWrongTransaction = false;

			List< int > lD = new List< int >();
			List< int > lC = new List< int >();

			// Account IDs of debit postings go into lC and all others into lD. Any ID present in
			// both lists sets isWrongTransaction. Example: account 1200 used once as debit and
			// once as credit triggers the Yes/No warning, and any answer other than Yes cancels
			// the save.
			foreach( TzDataRow dr_posting in Postings )
			{
				if ( dr_posting[ TzPostingFilter.Posting_IsDebit].BooleanValue)
					lC.Add(dr_posting[ TzPostingFilter.Posting_AccountFID].IntValue);
				else
					lD.Add(dr_posting[ TzPostingFilter.Posting_AccountFID].IntValue);
			}
			foreach (int i in lD)
			{
				foreach (int j in lC)
				{
					if (i == j)
					{
						isWrongTransaction = true;
						break;
					}
				}
			}

			if (isWrongTransaction)
			{
				if (MessageBox.Show(TzLocalization.CreateText( 100070, "You are using the same account for debit and credit postings. Do you really want to save this transaction?"),
					TzLocalization.CreateText( 520040, "Warning"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					return;
				}
			}

			// Header fields are copied from the controls into TransactionInfo before it is
			// exported into the query.
			TransactionInfo[ TzTransactionFrnFilter.Transaction_NumRangeFID].Value = this.be_NumberRange.LastNumRangeID;
			TransactionInfo[ TzTransactionFilter.Transaction_Number].Value = this.be_NumberRange.EditText.Trim();
			TransactionInfo[ TzTransactionFilter.Transaction_DocumentType].Value = this.tb_DocType.Text.Trim();
			TransactionInfo[ TzTransactionFilter.Transaction_DocumentDate].Value = this.DocumentDate;
			TransactionInfo[ TzTransactionFilter.Transaction_BarCode].Value = this.tb_BarCode.Text.Trim();
			// IsLocked: in diesem Schema keine Spalte des Belegs (gesperrt werden Konten und Perioden)

			TzCommand command = this.wasCreatedFromReport ?
				TzCommand._WritePostingsByReport :
				TzCommand.WritePostings;

			// The query is disposed when this block ends, so OnBeforeSaveTransaction must finish
			// its work with it inside the block.
			using( TzQuery query = new TzQuery( this, command ) )
			{
				DataTable dtTransaction = this.TransactionInfo.ExportToFullDataTable();
				query.DS.Tables.Add( dtTransaction );

				DataTable dtPosting = PostingInfo.CreateTableSchema();

				foreach( TzDataRow dr_posting in Postings )
				{
					// The text and account of the last posting (money editor) or of the first
					// posting (other editors) are remembered for the next new transaction in
					// FillTransaction.
					if( ( isMoneyEditor && Postings.IndexOf( dr_posting ) == Postings.Count - 1 ) ||
						( isMoneyEditor == false && Postings.IndexOf( dr_posting ) == 0 ) )
					{
						this.oldText = dr_posting[ TzPostingFilter.Posting_Text1].StringValue;
						this.oldAccountFID = dr_posting[ TzPostingFilter.Posting_AccountFID].IntValue;
					}
					// Every posting is stamped with the transaction Guid and a VatAccountFID of -1
					// before it is exported into the posting table.
					dr_posting[ TzPostingFilter.Posting_TransactionFID].Value = TransactionInfo.Guid;
					dr_posting[ TzPostingFilter.Posting_VatAccountFID].Value = -1;
					dr_posting.ExportToDataRow( dtPosting, null, -1 );
				}
				query.DS.Tables.Add( dtPosting );

				OnBeforeSaveTransaction( query );
			}
		}
        /// <summary>
        /// collect all postings from list in a loop
        /// </summary>
        /// <param name="transaction"></param>
		public override void OnFillPostings(DradaVel.Transaction transaction)
		{
			// Postings are built from the grid rows' tags in grid order, not from the Postings
			// list.
			base.OnFillPostings( transaction );

			foreach( TzRow row in dg_Postings.Rows )
			{
				DradaVel.Posting posting = new DradaVel.Posting();
				posting.Import( row.Tag as TzDataRow );
				transaction.AddPosting( posting );
			}
		}

		/// <summary>
		/// Replaces the grid and Postings with the transaction's postings. A null or empty
		/// transaction leaves the current postings untouched.
		/// </summary>
		public override void OnLoadPostings(DradaVel.Transaction transaction)
		{
			base.OnLoadPostings( transaction );

			if( transaction == null || transaction.Postings.Count == 0 )
			{
				return;
			}

			Postings.LockRefresh();
			Postings.Clear();
			TzRow rowToSelect = null;

			dg_Postings.BeginUpdate();
			dg_Postings.ClearRows();								// entferne alle Postings

			foreach( DradaVel.Posting posting in transaction.Postings )
			{
				Postings.Add( posting );

				#region Check country of origin and set currency rates

				// On the posting's side, a foreign amount is seeded with Amount only when both the
				// foreign and the original amount are zero. The original amount and the amount
				// including VAT both become Amount + VatAmount. Example: 100 + 8.10 gives 108.10.
				if( posting.IsDebit )
				{
					if( posting[TzPostingFrnFilter.Posting_FC_Debit].DecimalValue == 0 &&
						posting[TzPostingFrnFilter.Posting_OC_Debit].DecimalValue == 0 )
					{
						posting[TzPostingFrnFilter.Posting_FC_Debit].Value = posting.Amount;
					}

					posting[TzPostingFrnFilter.Posting_OC_Debit].Value =
					posting[TzPostingFrnFilter.Posting_Amount_Including_Vat].Value =
							posting[TzPostingFilter.Posting_Amount].DecimalValue +
							posting[TzPostingFilter.Posting_VatAmount].DecimalValue;
				}
				else
				{
					if( posting[TzPostingFrnFilter.Posting_FC_Credit].DecimalValue == 0 &&
						posting[TzPostingFrnFilter.Posting_OC_Credit].DecimalValue == 0 )
					{
						posting[TzPostingFrnFilter.Posting_FC_Credit].Value = posting.Amount;
					}

					posting[TzPostingFrnFilter.Posting_OC_Credit].Value =
					posting[TzPostingFrnFilter.Posting_Amount_Including_Vat].Value =
							posting[TzPostingFilter.Posting_Amount].DecimalValue +
							posting[TzPostingFilter.Posting_VatAmount].DecimalValue;
				}
				#endregion

				//account
				string accCode = posting[TzPostingFrnFilter.Posting_AccountCode].StringTrimValue;
				// A posting without an account FID but with a code gets its FID by looking the
				// code up in be_Account. A known FID then selects the account, which normalises
				// the code and copies the account's currency and unit. When there is no selected
				// item, an empty account row supplies these values.
				if( posting.AccountFID == -1 && !string.IsNullOrEmpty( accCode ) )
				{
					var r = this.be_Account.FindRow( "code", accCode );

					if( r != null )
						posting.AccountFID = (int)r["accountID"];
				}
				if( posting.AccountFID > 0 )
				{
					this.be_Account.SelectedID = posting.AccountFID;
					TzDataRow a = this.be_Account.SelectedItem ?? new TzAccountDataRow();
					accCode = a[TzAccountFrnFilter.Account_Code].StringTrimValue;
					posting[TzPostingFrnFilter.Posting_AccountCode].Value = accCode;
					posting[TzPostingFrnFilter.Posting_Account_CurrencyFID].Value = a[TzAccountFilter.Account_CurrencyFID].IntValue;
					posting[TzPostingFrnFilter.Posting_Account_Unit].Value = a[TzAccountFrnFilter.Account_Unit].DecimalValue;
				}

				//vat
				string vatCode = posting[TzPostingFrnFilter.Posting_Vat_Code].StringTrimValue;
				// When VatAccountFID is -1 and a VAT code is present, VatFID is resolved from that
				// code through be_VATCode.
				if( posting.VatAccountFID == -1 && !string.IsNullOrEmpty( vatCode ) )
				{
					var r = this.be_VATCode.FindRow( "code", vatCode );

					if( r != null )
						posting.VatFID = (int)r["vatID"];
				}
				if( posting.VatFID > 0 )
				{
					this.be_VATCode.SelectedID = posting.VatFID;
					vatCode = ( this.be_VATCode.SelectedItem ?? new TzVATDataRow() )[TzVATFilter.VAT_Code].StringTrimValue;
					posting[TzPostingFrnFilter.Posting_Vat_Code].Value = vatCode;


					// VAT is computed only when VatAmount is zero, and it is then taken out of
					// Amount. Example: if CalcVATAmount returns 8 for an Amount of 108, VatAmount
					// becomes 8 and Amount becomes 100.
					if( posting.VatAmount == 0 ) // re-calculate VAT only if not existing --> new Posting with VAT number
					{
						decimal vatAmount, vatAmountFc;
						vatAmount = vatAmountFc = 0.00M;
						posting.VatAmount = TzFormat.CalcVATAmount( posting.Amount, posting.VatPercent, posting.VatQuote, posting.IsInclusive, ref vatAmount, ref vatAmountFc );
						posting.Amount = posting.Amount - posting.VatAmount;
					}

				}

				TzRow row = dg_Postings.NewRow();

				FillGridRow( row, posting, true );
				dg_Postings.Rows.Add( row );

				// Remembers the row whose posting Guid matches the form's PostingID, ignoring
				// empty Guids, so that it can be selected after the grid update.
				if( TransactionForm != null &&
					TransactionForm.PostingID == posting.Guid &&
					posting.Guid != Guid.Empty )
				{
					rowToSelect = row;
				}
			}

			dg_Postings.EndUpdate();

			// select row if required
			if( rowToSelect != null )
			{
				// Selecting the row also fills the editing controls through SelectedRow before the
				// add-button state is refreshed.
				dg_Postings.SelectedRow = rowToSelect;
				SelectedRow( rowToSelect );
				HandleAddButtonState();
			}

			Postings.UnlockRefresh( true );

			SaveEnabled = AllowSaveEnabled();
		}
	
		public override void OnAfterDiscardTransaction()
		{
			base.OnAfterDiscardTransaction();

			// Detaches every posting from the discarded transaction by resetting its
			// transactionFID to an empty Guid.
			foreach( TzDataRow dr in Postings )
			{
				dr["transactionFID"].Value = Guid.Empty;
			}

			SaveEnabled = AllowSaveEnabled();
		}

		public override string SetCaptionAddons( string addons )
		{
			// In money-account mode the money account's code and name are appended, and the base
			// addons are not used.
			if( isMoneyEditor )
			{
				return addons + ", " +
					TzLocalization.CreateText( 103310, "Money Account" ) + ": " + MoneyAccountInfo["code"].StringValue + " " + MoneyAccountInfo["name"].StringValue;
			}

			return base.SetCaptionAddons( addons );
		}

		public override void OnSetCaptionsDebitCredit()
		{
			// The base implementation is not called; debit and credit captions are localised only
			// in money-account mode.
			if( isMoneyEditor )
				LocalizeDebitCredit();
		}
		

		public override void OnBeforeShowAccountsForm()
		{
			// Postings are fetched from the account control only while it has focus.
			base.OnBeforeShowAccountsForm();

			// makes no sense to highlight the autopostings if another account was selected
			if( be_Account.Focused )
				GetPostingsFromButtonEdit( be_Account );
		}

		#endregion

		#region Methods

		/// <summary>
		/// Checks if transaction is a back-posting or original transaction, and returns
		/// if to proceed with save.
		/// </summary>
		/// <returns></returns>
		protected bool CheckTransactionLink()
		{
			// Any linked transaction blocks the save. The message depends on whether this
			// transaction's Guid is the link's origin FID, and both paths return false.
			if( dr_TransactionLink != null )
			{
				if ( dr_TransactionLink[TzTransactionLinkFilter.TransactionLink_OriginTransactionFID].GuidValue == TransactionInfo.Guid)
				{
					MessageBox.Show(TzLocalization.CreateToolTipText( 103321, "Back posting: Back posting transaction cannot be edited because it is linked to the origin transaction" ),
						TzLocalization.CreateText( 103321, "Edit transaction"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(TzLocalization.CreateToolTipText( 103322, "Origin transaction: Origin transaction cannot be edited because it is linked to the back posting" ),
						TzLocalization.CreateText( 103322, "Edit transaction"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk );
				}

				return false;
			}

			return true;
		}
		
		
		
		/// <summary>
		/// Fills the GUI controls with the data of the selected posting
		/// </summary>
		protected void SelectedRow(TzRow row)
		{
			// A non-null row loads that posting into the controls. A null row prepares a new
			// posting for the current open difference. The controls are changed while
			// controlLocker is held, and AddEnabled and SaveEnabled are recomputed after the
			// unlock.
			bool isValidRow = row != null; //any row is valid, main and cost distribution
			TzDataRow postingRow = row != null ? (TzDataRow)row.Tag : null; // any row can be a posting or cost center distribution
			
			// The foreign-currency rest also returns the exchange rate, which a new posting uses
			// below.
			decimal dif = CalculateDifferency();
			decimal restFc = CalculateDifferencyFC(postingRow, dif, out bool hasFC, out string currencyCode, out decimal exchangeRate, out decimal debitFc, out decimal creditFc);
			edit_Difference.DecimalValue = dif;

			this.controlLocker.Lock();

			AddEnabled = false;
			be_VATCode.RemoveFilter();
			if (isValidRow)
			{
				be_Account.Filter = null;
				be_Account.ReadOnly = false;
				be_VATCode.ReadOnly = false;

				int accountFidType = postingRow[TzPostingFilter.Posting_Type].IntValue;

				SetAccountCode( postingRow[TzPostingFilter.Posting_AccountFID].IntValue );

				SetVATCode(postingRow[TzPostingFilter.Posting_VatFID].IntValue);
				// The posting's inclusive flag is written onto the selected VAT row only if that
				// row is the VAT that is currently loaded.
				if( this.VATInfo.ID > 0 &&
					this.be_VATCode.SelectedRow != null &&
					this.be_VATCode.SelectedRow.GetSafeValue(TzVATFilter.VAT_ID, 0) == this.VATInfo.ID )
				{
					this.be_VATCode.SelectedRow.SetField("isInclusive", postingRow[TzPostingFilter.Posting_IsInclusive].BooleanValue);
				}

				int costCenterFID = -1;
				// Cost-center distribution rows keep the cost center but make account, VAT,
				// debit/credit and exchange rate read-only. Other rows reset the cost center to
				// -1. Either change is made only while lockCC is unlocked.
				if (accountFidType == (int)TzPostingAccountType.PAD_CostCenterDistribution)
				{
					costCenterFID = postingRow[ TzPostingFilter.Posting_CostCenterFID].IntValue;
					if (lockCC.Unlocked)
						SetCostCenter(costCenterFID);
					be_Account.ReadOnly = true;
					be_VATCode.ReadOnly = true;
					panel_DebitCredit.Enabled = false;
					edit_ExchangeRate.ReadOnly = true;
				}
				else
				{
					if (lockCC.Unlocked)
						SetCostCenter(costCenterFID);
					panel_DebitCredit.Enabled = true;
					edit_ExchangeRate.ReadOnly = false;
				}
				tb_Text.Text = postingRow[ TzPostingFilter.Posting_Text1].StringTrimValue;
				tb_Free.Text = postingRow[ TzPostingFilter.Posting_Text2].StringValue;
				SetInclExcl( postingRow[ TzPostingFilter.Posting_IsInclusive].BooleanValue);

				// A foreign-currency account or a rate other than 1 loads the stored amounts, with
				// the including-VAT amounts chosen for inclusive postings. The calculator is
				// unbound while these fields are written. Key-currency postings are set up through
				// DefineFCPosting instead.
				if( postingRow[TzPostingFrnFilter.Posting_Account_CurrencyFID].IntValue != KeyCurrency.ID ||
					postingRow[ TzPostingFilter.Posting_ExchangeRate].DecimalValue != 1 )
				{
					m_PostingCalculator.Unbind();
					edit_Amount.DecimalValue = postingRow[ TzPostingFilter.Posting_IsInclusive].BooleanValue ? postingRow[TzPostingFrnFilter.Posting_Amount_Including_Vat].DecimalValue : postingRow[ TzPostingFilter.Posting_Amount].DecimalValue;
					edit_FCAmount.DecimalValue =  postingRow[ TzPostingFilter.Posting_IsInclusive].BooleanValue ? postingRow[TzPostingFrnFilter.Posting_Amount_Including_Vat_FC].DecimalValue : postingRow[ TzPostingFilter.Posting_FcAmount].DecimalValue;
					edit_ExchangeRate.DecimalValue = postingRow[ TzPostingFilter.Posting_ExchangeRate].DecimalValue;
					edit_VATAmount.DecimalValue = postingRow[ TzPostingFilter.Posting_VatAmount].DecimalValue;
					this.unitControl.Unit = postingRow[TzPostingFrnFilter.Posting_Account_Unit].DecimalValue;
					m_PostingCalculator.Bind();
				}
				else
				{
					this.DefineFCPosting(AccountInfo);
				}
				SetDebitCredit( postingRow[ TzPostingFilter.Posting_IsDebit].BooleanValue );

				TzRow mainRow = dg_Postings.GetMainRow();
				// Unless editing the first posting is allowed, the main row restricts the account
				// list to its own account and disables the controls. m_GridEnabledChange is
				// cleared only for that change.
				if( this.m_AllowEditFirstPosting == false &&
					mainRow != null &&
					postingRow == mainRow.Tag )
				{
					be_Account.Filter = string.Format( "[accountID]={0}",
						postingRow[ TzPostingFilter.Posting_AccountFID].IntValue );

					m_GridEnabledChange = false;						
					this.ControlsEnabled = false;
					m_GridEnabledChange = true;
				}
				else
				{
					this.ControlsEnabled = true;
				}
			}
			else
			{
				// Text is regenerated by GetText only while lockGetText is unlocked; otherwise the
				// current text is kept.
				string text = tb_Text.Text;
				if( lockGetText.Unlocked )
				{
					text = GetText( text );
					tb_Text.Text = text;
				}

				edit_ExchangeRate.ReadOnly = false;
				be_Account.ReadOnly = false;
				be_Account.Filter = null;
				be_VATCode.ReadOnly = false;

				postingRow = new TzDataRow( TzTable.Posting );

				postingRow[TzPostingFilter.Posting_Type].Value = m_PostingType;
				postingRow[TzPostingFilter.Posting_Text1].Value = text;
				postingRow[TzPostingFilter.Posting_Text2].Value = tb_Free.Text;
				if (lockCC.Unlocked)
					SetCostCenter(-1);
				postingRow[TzPostingFilter.Posting_Type].Value = (int)m_PostingType;

				int lastIndex = AccountInfo.ID;

				int newIndex = GetNextAccountFID();

				// If the next account equals the current one, OnAccountChanged is invoked directly
				// instead of reselecting the same account.
				if( lastIndex == newIndex )
					OnAccountChanged( AccountInfo );
				else
					SetAccountCode( newIndex ); ;

				RefreshVATData();

				m_PostingCalculator.Unbind();

				// A difference of zero or less gives a debit, and the sign flip keeps the entered
				// amount non-negative. Example: a difference of -150 gives Debit 150, and a
				// difference of 80 gives Credit 80.
				bool isDebit = dif <= 0;

				int valueSign = isDebit ? -1 : 1;
				decimal value = valueSign * dif;
				decimal valueFc = valueSign * restFc;
				// IsEUR (Rundung des Fremdwährungsbetrags für Mandanten in Euro): in diesem Schema keine Spalte des Mandanten

				edit_Amount.DecimalValue = value;
				edit_FCAmount.DecimalValue = valueFc;
				edit_ExchangeRate.DecimalValue = exchangeRate;

				SetDebitCredit(isDebit);
				CalculateVATAmount(true);

				m_PostingCalculator.Bind();

				// make available
				panel_DebitCredit.Enabled = true;
				this.ControlsEnabled = true;
				be_Account.ReadOnly = false;
			}

			// The loaded or newly prepared posting becomes PostingInfo before the locker is
			// released.
			postingRow.CopyTo( PostingInfo );

			this.controlLocker.Unlock();

			AddEnabled = AllowAddEnabled();
			SaveEnabled = AllowSaveEnabled();
		}

		/// <summary>
		/// search the previous main posting before the given posting
		/// (a main posting is either a cosnumer or a creditor) (= !isCC)
		/// if a postings reachs a CC posting the search will be beaked off.
		/// if row is null the last posting is checked
		/// </summary>
		/// <param name="posting"></param>
		/// <returns>main posting or null</returns>
		protected TzDataRow SearchCCMainPosting( TzDataRow posting )
		{
			// Walks backwards from just before the given posting, or from the end of the list when
			// it is null, skipping cost-center distribution postings. The first main posting found
			// is returned. With a given posting, the search stops with null at the first posting
			// on the other debit/credit side. Example: for [A main debit, B CC debit, C CC debit],
			// starting from C returns A. A posting not found in the list starts at -2 and yields
			// null.
			int pos = -1;
			if( Postings.Count == 0 )
				return null;

			bool compareFlag = false;
			bool flag = true;
			TzDataRow p;

			// if we have an original posting -> start the search on its position--1
			if( posting != null )
			{
				compareFlag = true;
				p = posting;
				flag = p[ TzPostingFilter.Posting_IsDebit].BooleanValue;
				pos = Postings.IndexOf( p ) - 1;
			}
			else // search from the end of the list
			{
				pos = Postings.Count - 1;
			}

			while( pos >= 0 )
			{
				TzDataRow postingRow = (TzDataRow)Postings[pos];

				if( compareFlag &&							// only params given
					postingRow[ TzPostingFilter.Posting_IsDebit].BooleanValue != flag )	// and debit/credit don't match
				{
					return null;							// we are in the wrong side
				}
				else if( postingRow[ TzPostingFilter.Posting_Type].IntValue != (int)TzPostingAccountType.PAD_CostCenterDistribution )
				{
					return postingRow;
				}
				pos--;
			}

			return null;	//no posting found
		}

		/// <summary>
		/// search the previous main posting before the given row
		/// (a main posting is either a cosnumer or a creditor) (= !isCC)
		/// if a postings reachs a CC posting the search will be beaked off.
		/// if row is null the last posting is checked
		/// </summary>
		/// <param name="row"></param>
		/// <returns>main posting or null</returns>
		protected TzDataRow SearchCCMainPostingByRow( TzRow row )
		{
			// A null row searches from the end of Postings without any side check.
			if( row == null )
				return SearchCCMainPosting( null );

			return SearchCCMainPosting( (TzDataRow)row.Tag );
		}


		protected void CheckToGetPostingsFromAccount()
		{
			// Delegates to GetPostingsFromButtonEdit with the account control.
			GetPostingsFromButtonEdit( be_Account );
		}
		#endregion
	}
}
