/*
 * Reconciles the bank documents of one bank account against the postings stored in the database
 * and lets the user resolve each difference. Documents arrive from the bank through
 * BankCommunicator or from a saved zip or xml file into list_documents. GetReports turns their
 * entries and balances into source postings, queries the matching database postings as target
 * postings, runs PostingResolver over both lists and paints the results into gridSource and
 * gridTarget. Each grid row and its posting point at each other through Tag and RowTag, so the
 * resolve, confirm, delete and open actions can repaint rows in place. lockEvent holds back
 * automatic reloads while controls are set in code or while this form saves or deletes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using TelbeNix;
using PelriDor;
using TordaVo;
using DradaVel;
using IxtaVik;
using IxtaVik.PostingResolver;
using SelviRel;
using ZALVILIX;
using ZALVILIX.camt;
using Posting = IxtaVik.PostingResolver.Posting;
using Transaction = IxtaVik.PostingResolver.Transaction;

namespace PelvaTor
{
	/// <summary>   Form account statement reconciliation. </summary>
	public partial class TzFormAccountStatementReconciliation : TzForm
	{
        /// <summary>
        /// Guards every automatic reload: change handlers and client save/delete callbacks call
        /// GetReports only while Unlocked. Code that sets filter controls itself, or deletes a
        /// transaction, wraps the work in Lock and an Unlock inside finally, so an exception still
        /// re-enables reloads.
        /// </summary>
        private TzEventLocker lockEvent = new TzEventLocker(true);
        private TzDateTimePicker dtp_DateTo;
        private TzDateTimePicker dtp_DateFrom;
        private TzBankAccountButtonEdit be_BankAccount;
        private TzPanel pnl_Filter;
        private TzGrid gridTarget;
        private TzRadioButton rb_camt_054;
        private TzRadioButton rb_camt_053;
        private TzLabel lbl_DatesFilter;
        private TzLabel lbl_DocumentType;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStrip_StatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStrip_ProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel toolStrip_labelDock;
        private TzButton btn_Refresh;
        private TzClient netClient;
        private Line line2;
        private Line line1;
        private System.Windows.Forms.SplitContainer splitContainer;
        private TzGrid gridSource;
        private TzRadioButton rb_Horizontal;
        private TzRadioButton rb_Vertical;
        private TzLabel lbl_Orientation;
        private Line line3;
        private System.Windows.Forms.Panel panel2;
        private Line line4;
        private TzLabel lblAccount;
        private TzLabel lbl_BankStatement;
        private TzLabel lbl_DatabaseStatement;
        private TzButton btn_SaveStatements;
        private TzLabel lbl_StatementFiles;
        private TzButton btn_LoadStatements;
        private System.Windows.Forms.Panel panelStatementUtils;
        /// <summary>
        /// Extension of the last file opened through Load. It is static, so every instance of the
        /// form shares it and the open dialog starts with the type used last.
        /// </summary>
        private static string defExt = ".zip";

        /// <summary>
        /// Postings built from the bank documents: entry postings plus opening and closing balance
        /// postings. ProcessEntries appends to it and removes superseded groups, so it is cleared
        /// at the start of each processing pass.
        /// </summary>
        private List<IPosting> sourcePostings = new List<IPosting>();
        /// <summary>
        /// Postings returned by the database query for the same account and dates; cleared at the
        /// top of every GetReports call.
        /// </summary>
        private List<IPosting> targetPostings = new List<IPosting>();

        /// <summary>
        /// Parsed bank documents, filled either by a fetch from the bank or by loading a file.
        /// GetReports with reload false reprocesses this list without contacting the bank, which
        /// keeps type switches and refreshes after an edit local.
        /// </summary>
        private List<DocumentManager> list_documents = new List<DocumentManager>();
        /// <summary>
        /// The single open link dialog, or null when none is open; only the FormLink property
        /// creates it.
        /// </summary>
        TzFormReconciliationLink formLink;
        private System.Windows.Forms.Panel panelOrientation;
        private System.Windows.Forms.Panel panelDates;
        private System.Windows.Forms.Panel panelDocType;
        private System.Windows.Forms.Panel panelBA;
        /// <summary>
        /// Returns the open link dialog and brings it to the front, or creates, owns and shows a
        /// new one. When the dialog is disposed after closing with OK, the grids are rebuilt from
        /// the loaded documents unless reloads are locked. The field is then cleared, so the next
        /// access builds a fresh dialog instead of touching a disposed one.
        /// </summary>
        private TzFormReconciliationLink FormLink
        {
            get
            {
                if (formLink != null)
                {
                    formLink.Activate();
                    return formLink;
                }
                formLink = new TzFormReconciliationLink();
                formLink.Disposed += (x, y) =>
                {
                    if (formLink.DialogResult == System.Windows.Forms.DialogResult.OK && lockEvent.Unlocked)
                        GetReports(false);
                    formLink = null;
                };
                formLink.Owner = this;
                formLink.Show();
                return formLink;
            }
        }
        public override TzHelpTopic HelpTopic { get { return TzHelpTopic.BKBankReconciliation; } }

        /// <summary>
        /// Shows text in the status strip together with the marquee bar, or hides both when text is
        /// null or empty; the calls come in pairs around each step. DoEvents lets the strip repaint
        /// before the next blocking step, and the IsDisposed check stops updates once the form was
        /// closed during an await.
        /// </summary>
        private void ProgressStatus(string text = null)
        {
            if (IsDisposed)
                return;
            toolStrip_StatusLabel.Visible = toolStrip_ProgressBar.Visible = !string.IsNullOrEmpty(text);
            toolStrip_StatusLabel.Text = text;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Reloads with the dates currently in the pickers and treats a disposed form as a cancel
        /// request, so work stops at the next check once the window has closed.
        /// </summary>
        private System.Threading.Tasks.Task GetReports(bool reload)
        {
            return GetReports(dtp_DateFrom.Value, dtp_DateTo.Value, reload, () => IsDisposed);
        }

		/// <summary>   Gets the reports. </summary>
		///
		/// <param name="dateFrom"> . </param>
		/// <param name="dateTo">   . </param>
		/// <param name="reload">   true to reload. </param>
		private async System.Threading.Tasks.Task GetReports(DateTime dateFrom, DateTime dateTo, bool reload, Func<bool> cancelHandler)
		{
			// Both grids and the target list are emptied first, so any early return below (no
			// account, no bank settings, nothing to compare) leaves empty grids rather than stale
			// rows.
			targetPostings.Clear();
			gridSource.Rows.Clear();
			gridTarget.Rows.Clear();

			if ( be_BankAccount.SelectedItem == null )
				return;

			// The items were tagged with their TzBankAccountDataRow when OnShown filled the
			// account list.
			var bankAccount = (TzBankAccountDataRow)be_BankAccount.SelectedItem.Tag;
			// A CfgFID of -1 is treated as missing bank connection settings, as the warning says.
			// The check comes before the try block, so the filter panel is never disabled for such
			// an account.
			if ( bankAccount[TzBankAccountFilter.CfgFID].IntValue == -1 )
			{
				MessageBox.Show( this, TzLocalization.CreateToolTipText( 318306, "Bank account does not have bank connection settings", null ),
					TzLocalization.CreateText( 318306, "Reconciliation", null ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			// The client currency decides whether balances are filled in both currencies and
			// becomes the key currency of the database postings.
			var clientCurrency = netClient.Client[TzClientFrnFilter.CurrencyCode].StringTrimValue;
			try
			{
				pnl_Filter.Enabled = false;
				// camt.053 statements carry balances; with camt.054 selected no balance postings
				// are created and the server is asked for postings without balances.
				var withBalance = rb_camt_053.Checked;
				// Both document types are requested from the bank whatever the radio buttons say,
				// so switching type later needs only a local pass with GetReports(false).
				var types = new List<Type>();
				types.Add( typeof( camt_053_001Manager ) );
				types.Add( typeof( camt_054_001Manager ) );

				if ( reload )
				{
					// Cleared only on reload; otherwise the documents from the previous fetch or
					// from a loaded file are reused unchanged.
					list_documents.Clear();
					ProgressStatus( TzLocalization.CreateText( 318307, "Get bank settings", null ) );
					var settings = await BankCommunicator.GetBankConnectionSettingsAsync( bankAccount[TzBankAccountFilter.CfgFID].IntValue, this, netClient );
					// A null result ends the load; the finally block below re-enables the filter
					// panel and clears the status.
					if ( settings == null )
						return;

					// Checked after each await, so a form closed while the bank was answering does
					// no further work.
					if ( cancelHandler.Invoke() )
						return;

					using ( var bc = new BankCommunicator( settings, true ) )
					{
						ProgressStatus( TzLocalization.CreateText( 318308, "Get documents", null ) );
						// The bank is asked for the date range and the account's IBAN; every
						// returned document is kept, whatever its type.
						list_documents.AddRange( await bc.GetStatementAsync( types, dateFrom, dateTo, bankAccount[TzBankAccountFilter.IBAN].StringTrimValue ) );
					}
				}
				if ( cancelHandler.Invoke() )
					return;

				ProgressStatus( TzLocalization.CreateText( 318309, "Process statements", null ) );
				{
					// Running document number for source postings, one per bank entry that
					// produced postings, restarting at 1 on every pass.
					int bankDocNum = 1;
					// Maps a payment ID to the postings last created for it, so a later entry with
					// the same payment ID replaces the earlier group.
					var dictTransactionID = new Dictionary<string, List<IPosting>>();
					sourcePostings.Clear();
					var balanceItems = new List<TzBalanceItem>();
					// Pairs sent to the server as PostingFilter rows: Key fills
					// paymentOrderDetailID and Value fills paymentOrderTransactionID.
					// ProcessEntries adds each distinct payment ID once, with an empty Key.
					var list_endToEndID_paymentID = new List<KeyValuePair<string, string>>();

					foreach ( var d in list_documents )
					{
						// Subclasses are accepted as well. A document is processed only when its
						// type matches the checked radio button, so with camt.053 selected the
						// camt.054 documents are ignored, and the other way round.
						if ( d is camt_053_001Manager || d.GetType().IsSubclassOf( typeof( camt_053_001Manager ) ) )
						{
							if ( rb_camt_053.Checked )
							{
								camt_053_001Manager camt = d as camt_053_001Manager;
								foreach ( ZALVILIX.camt_053_001.Statement s in camt.Statements )
								{
									// One balance item per statement: the first balance gives the
									// opening date and amount, the last gives the closing date and
									// amount. The statement's creation date starts as both the
									// earliest and the latest creation date seen.
									var balanceItem = new TzBalanceItem();
									balanceItem.DocumentID = d.GetID;
									balanceItem.creationDateFrom = s.CreationDate;
									balanceItem.creationDateUntil = s.CreationDate;
									balanceItem.SequenceNumber = s.SequenceNumber;
									if ( s.Balances.Count > 0 )
									{
										var bFirst = s.Balances[0];
										var bLast = s.Balances[s.Balances.Count - 1];
										balanceItem.Currency = bFirst.Currency;
										balanceItem.dateFrom = bFirst.Date;
										balanceItem.dateTo = bLast.Date;
										balanceItem.BalanceFrom = bFirst.Amount;
										balanceItem.BalanceTo = bLast.Amount;
									}

									// Only items with a usable date range are kept: the condition
									// rejects a dateFrom of DateTime.MaxValue or a dateTo of
									// DateTime.MinValue.
									if ( balanceItem.dateFrom != DateTime.MaxValue && balanceItem.dateTo != DateTime.MinValue )
									{
										bool isSkipped = false;
										// Statements covering the same date range merge into one
										// item: the opening balance comes from the earliest
										// created statement and the closing balance from the
										// latest. Example: two statements for the same month,
										// created on day 2 with closing 500 and on day 5 with
										// closing 520, give one item closing at 520 whose opening
										// still comes from the day 2 statement.
										foreach ( var b_item in balanceItems )
										{
											if ( balanceItem.dateFrom == b_item.dateFrom && balanceItem.dateTo == b_item.dateTo )
											{
												if ( balanceItem.creationDateFrom < b_item.creationDateFrom )
												{
													b_item.BalanceFrom = balanceItem.BalanceFrom;
													b_item.creationDateFrom = balanceItem.creationDateFrom;
												}
												if ( balanceItem.creationDateUntil > b_item.creationDateUntil )
												{
													b_item.BalanceTo = balanceItem.BalanceTo;
													b_item.creationDateUntil = balanceItem.creationDateUntil;
												}
												isSkipped = true;
												break;
											}
										}
										if ( !isSkipped )
										{
											balanceItems.Add( balanceItem );
										}
									}

									// Entries are processed even when the statement had no
									// balances or its balance item was merged into an earlier one.
									ProcessEntries( ref bankDocNum, dictTransactionID, list_endToEndID_paymentID, d, s.Entries );
								}
							}
						}
						else if ( d is camt_054_001Manager || d.GetType().IsSubclassOf( typeof( camt_054_001Manager ) ) )
						{
							if ( rb_camt_054.Checked )
							{
								camt_054_001Manager camt = d as camt_054_001Manager;
								{
									// Notifications have no balances. One item spanning the picker
									// dates is added per notification document, and it only serves
									// as a date filter for the server query, since withBalance is
									// false here.
									balanceItems.Add(
										new TzBalanceItem()
										{
											dateFrom = dtp_DateFrom.Value.Date,
											dateTo = dtp_DateTo.Value.Date,
										} );
								}
								foreach ( ZALVILIX.camt_054_001.Notification s in camt.Notifications )
								{
									ProcessEntries( ref bankDocNum, dictTransactionID, list_endToEndID_paymentID, d, s.Entries );
								}
							}
						}
					}
					// When balances apply, each item yields an opening and a closing
					// BalancePosting. The constructor flag follows the isCfPosting convention of
					// the database balance rows below: true for the opening posting and false for
					// the closing one.
					foreach ( var i in balanceItems )
					{
						if ( withBalance )
						{
							var p = new BalancePosting( true );
							p.DocumentID = i.DocumentID;
							p.Date = i.dateFrom;
							p.CurrencyCode = i.Currency;
							// Balance is filled only when the statement currency equals the client
							// currency; otherwise only BalanceFC is set and Balance is left unset.
							if ( i.Currency == clientCurrency )
								p.Balance = p.BalanceFC = i.BalanceFrom;
							else
								p.BalanceFC = i.BalanceFrom;

							sourcePostings.Add( p );

							p = new BalancePosting( false );
							p.DocumentID = i.DocumentID;
							p.Date = i.dateTo;
							p.CurrencyCode = i.Currency;
							if ( i.Currency == clientCurrency )
								p.Balance = p.BalanceFC = i.BalanceTo;
							else
								p.BalanceFC = i.BalanceTo;

							sourcePostings.Add( p );
						}
					}
					// With no date ranges and no payment IDs the query would have no filter, so
					// processing stops and the grids stay empty.
					if ( balanceItems.Count == 0 && list_endToEndID_paymentID.Count == 0 )
						return;

					ProgressStatus( TzLocalization.CreateText( 318310, "Get account postings", null ) );
					// The request carries up to three tables: Settings with account ID and balance
					// flag, DateFilter with one row per balance item range, and PostingFilter only
					// when payment IDs were collected.
					using ( var sendQuery = new TzQuery( this, TzCommand.sGetPostingsForBankCompare ) )
					{
						DataTable dt = sendQuery.DS.Tables.Add( "Settings" );
						dt.Columns.Add( "bankAccountID", typeof( int ) );
						dt.Columns.Add( "withBalance", typeof( bool ) );
						dt.Rows.Add( new object[] { bankAccount.ID, withBalance } );

						dt = sendQuery.DS.Tables.Add( "DateFilter" );
						dt.Columns.Add( "dateFrom", typeof( DateTime ) );
						dt.Columns.Add( "dateUntil", typeof( DateTime ) );

						foreach ( var item in balanceItems )
						{
							dt.Rows.Add( new object[] { item.dateFrom, item.dateTo } );
						}

						if ( list_endToEndID_paymentID.Count > 0 )
						{
							dt = sendQuery.DS.Tables.Add( "PostingFilter" );
							dt.Columns.Add( "paymentOrderDetailID", typeof( string ) );
							dt.Columns.Add( "paymentOrderTransactionID", typeof( string ) );
							foreach ( var item in list_endToEndID_paymentID )
							{
								dt.Rows.Add( new object[] { item.Key, item.Value } );
							}
						}

						using ( TzQuery receiveQuery = await netClient.ProcessQueryAsync( sendQuery ) )
						{
							// Any other result leaves both grids empty, because they were cleared
							// at the start.
							if ( receiveQuery.Result == TzCommandError.None )
							{
								DataTable dtl = receiveQuery.DS.Tables["Posting"].Copy();
								if ( dtl != null )
								{
									foreach ( DataRow dr in dtl.Rows )
									{
										// Each result row becomes a BalancePosting or a regular
										// Posting, depending on isBalancePosting.
										var isCfPosting = Convert.ToBoolean( dr["isCfPosting"] );
										if ( Convert.ToBoolean( dr["isBalancePosting"] ) )
										{
											var p = new BalancePosting( isCfPosting );
											p.Date = (DateTime)dr["docDate"];
											p.CurrencyCode = (string)dr["currencyCode"];
											p.Balance = (decimal)dr["balance"];
											p.BalanceFC = (decimal)dr["balanceFC"];
											p.IsCFBalance = (bool)dr["isCfPosting"];
											p.IsBalance = (bool)dr["isBalancePosting"];
											targetPostings.Add( p );
										}
										else
										{
											// Database postings take the account number of the
											// selected bank account and the client currency as key
											// currency, while bank postings use the bank account
											// currency. FillRow compares CurrencyCode with
											// KeyCurrencyCode to decide whether the FC columns
											// show.
											Posting posting = new Posting();
											posting.TransactionFID = (Guid)dr["transactionFID"];
											posting.InvoiceFID = (Guid)dr["invoiceFID"];
											posting.PostingID = (string)dr["paymentOrderDetailID"];
											posting.TransactionID = (string)dr["paymentOrderTransactionID"];
											posting.IsConfirmed = (bool)dr["isConfirmed"];
											posting.IsDebit = (bool)dr["isDebit"];
											posting.Account = bankAccount[TzBankAccountFrnFilter.AccountNumber].StringTrimValue;
											posting.Text = (string)dr["text"];
											posting.DocNum = (int)dr["docNum"];
											posting.Date = (DateTime)dr["docDate"];
											posting.Amount = (decimal)dr["amount"];
											posting.AmountFC = (decimal)dr["fcAmount"];
											posting.ExchangeRate = (decimal)dr["exchangeRate"];
											posting.CurrencyCode = (string)dr["currencyCode"];
											posting.KeyCurrencyCode = clientCurrency;
											posting.TransactionType = (TzTransactionType)dr["transactionTypeFID"];
											posting.PaymentTransactionType = (TzPaymentTransactionType)dr["paymentTransactionTypeFID"];
											posting.PersonRoleFID = (int)dr["personRoleFID"];
											// The person role is the same integer cast to the
											// enum.
											posting.PersonRole = (TzPersonRole)posting.PersonRoleFID;
											targetPostings.Add( posting );
										}
									}
								}
								ProgressStatus();

								ProgressStatus( TzLocalization.CreateText( 318311, "Resolve postings", null ) );
								// The resolver pairs source and target transactions. Each result
								// may hold a source transaction, a target transaction or both, and
								// carries the Linked, OK and Errors values that FillRow reads.
								CompareResult[] results = new PostingResolver().Compare( sourcePostings, targetPostings );
								ProgressStatus();

								ProgressStatus( TzLocalization.CreateText( 318312, "Fill statements", null ) );
								gridTarget.BeginUpdate();
								gridTarget.Rows.Clear();
								var rows = new System.Collections.Generic.List<TzRow>();
								foreach ( CompareResult result in results )
								{
									if ( result.TargetTransaction != null )
										foreach ( IPosting posting in result.TargetTransaction.Postings )
										{
											// The row is created and cross-tagged before FillRow
											// runs, because FillRow finds the row through
											// posting.RowTag, while click and edit handlers get
											// back to the posting through row.Tag.
											var row = gridTarget.NewRow();
											posting.RowTag = row;
											row.Tag = posting;
											FillRow( posting, result, false );
											rows.Add( row );
										}
								}
								// Rows are added in one batch and sorted by date inside
								// BeginUpdate/EndUpdate, so the grid redraws once.
								gridTarget.Rows.AddRange( rows );
								gridTarget.Sort( "docDate", System.Windows.Forms.SortOrder.Ascending );
								gridTarget.EndUpdate();

								gridSource.BeginUpdate();
								gridSource.Rows.Clear();
								rows = new System.Collections.Generic.List<TzRow>();
								foreach ( CompareResult result in results )
								{
									if ( result.SourceTransaction != null )
										foreach ( IPosting posting in result.SourceTransaction.Postings )
										{
											var row = gridSource.NewRow();
											posting.RowTag = row;
											row.Tag = posting;
											// For source rows FillRow also copies the linked
											// database transaction ID, number and text into the
											// bank posting, which later actions depend on.
											FillRow( posting, result, true );
											rows.Add( row );
										}
								}
								gridSource.Rows.AddRange( rows );
								gridSource.Sort( "docDate", System.Windows.Forms.SortOrder.Ascending );
								gridSource.EndUpdate();
								ProgressStatus();
							}
						}
					}
				}
			}
			finally
			{
				// Runs on every exit, including the early returns inside try, so the filter panel
				// is re-enabled and the status hidden even after a failed fetch or an exception.
				ProgressStatus();
				pnl_Filter.Enabled = true;
			}
		}

        /// <summary>   Process the entries. </summary>
        ///
        /// <param name="bankDocNum">               [in,out] Bank documents number. </param>
        /// <param name="dictTransactionID">        Dictionary of transactions. </param>
        /// <param name="list_endToEndID_paymentID">    List of end-to-end and payment. </param>
        /// <param name="documentManager">              Manager for document. </param>
        /// <param name="entries">                      The entries. </param>

        private void ProcessEntries(ref int bankDocNum, Dictionary<string, List<IPosting>> dictTransactionID, List<KeyValuePair<string, string>> list_endToEndID_paymentID, DocumentManager documentManager, List<Entry> entries)
        {
            // Turns each bank entry into a group of source postings: one per entry detail without
            // transaction details, otherwise one per transaction detail. All postings of an entry
            // share bankDocNum, which rises once per entry that produced postings; an entry with
            // two transaction details followed by one with none gives DocNum 1, 1, 2. The selected
            // bank account must not be null, as GetReports makes sure.
            var bankAccount = (TzBankAccountDataRow)be_BankAccount.SelectedItem.Tag;
            var BankAccountCurrencyCode = bankAccount[TzBankAccountFrnFilter.CurrencyCode].StringTrimValue;
            foreach ( Entry entry in entries )
            {
                List<IPosting> list_tagPostings = new List<IPosting>();
                // Last non-empty payment ID seen so far in this entry. Each posting takes the
                // value current when it is built, and the value left after the loop keys the whole
                // group.
                string transactionID = string.Empty;
                foreach ( EntryDetails ed in entry.EntryDetails )
                {
                    if ( !string.IsNullOrEmpty( ed.PaymentID ) )
                        transactionID = ed.PaymentID;
                    if ( ed.TransactionDetails.Count == 0 )
                    {
                        var postingList = new Posting();
                        postingList.DocumentTag = documentManager;
                        list_tagPostings.Add( postingList );
                        postingList.DocumentID = documentManager.GetID;
                        postingList.Date = entry.BookingDate;
                        postingList.DocNum = bankDocNum;
                        postingList.Account = bankAccount[TzBankAccountFrnFilter.AccountNumber].StringTrimValue;
                        // Only booked entries count as confirmed; any other status gives false.
                        postingList.IsConfirmed = entry.Status == ZALVILIX.camt.EntryStatus.Booked;
                        postingList.Amount = ed.Amount;
                        // Without an FC amount the FC amount equals the amount, so the rate is
                        // calculated from two equal values.
                        postingList.AmountFC = ed.FcAmount == 0 ? ed.Amount : ed.FcAmount;
                        postingList.ExchangeRate = TzFormat.CalcRate( postingList.Amount, postingList.AmountFC );
                        postingList.KeyCurrencyCode = BankAccountCurrencyCode;
                        postingList.CurrencyCode = ed.Currency;
                        // Postings at entry-detail level get an empty PostingID; matching for them
                        // rests on the payment ID alone.
                        postingList.PostingID = "";
                        postingList.TransactionID = transactionID;
                        postingList.IsDebit = ed.CreditDebitCode == ZALVILIX.camt.CreditDebitCode.DBIT;
                    }
                    else
                    {
                        foreach ( TransactionDetails td in ed.TransactionDetails )
                        {
                            if ( !string.IsNullOrEmpty( td.PaymentID ) )
                                transactionID = td.PaymentID;
                            var postingList = new Posting();
                            postingList.DocumentTag = documentManager;
                            list_tagPostings.Add( postingList );
                            postingList.DocumentID = documentManager.GetID;
                            postingList.Date = entry.BookingDate;
                            postingList.DocNum = bankDocNum;
                            postingList.Account = bankAccount[TzBankAccountFrnFilter.AccountNumber].StringTrimValue;
                            postingList.IsConfirmed = entry.Status == ZALVILIX.camt.EntryStatus.Booked;
                            postingList.Amount = td.Amount;
                            postingList.AmountFC = td.FcAmount == 0 ? td.Amount : td.FcAmount;
                            postingList.ExchangeRate = TzFormat.CalcRate( postingList.Amount, postingList.AmountFC );
                            postingList.KeyCurrencyCode = BankAccountCurrencyCode;
                            postingList.CurrencyCode = td.Currency;
                            // The end-to-end ID becomes PostingID only while no payment ID has
                            // been found; once one exists, PostingID is empty and TransactionID
                            // carries the match key.
                            postingList.PostingID = string.IsNullOrEmpty( transactionID )? td.EndToEndID : string.Empty;
                            postingList.TransactionID = transactionID;
                            // An unknown indicator at transaction level falls back to the entry's
                            // own credit/debit indicator.
                            if ( td.CreditDebitCode == CreditDebitCode.UNKW )
                                postingList.IsDebit = entry.CreditDebitCode == CreditDebitCode.DBIT;
                            else
                                postingList.IsDebit = td.CreditDebitCode == CreditDebitCode.DBIT;
                        }
                    }
                }
                if ( list_tagPostings.Count > 0 )
                {
                    // A group with a payment ID replaces any earlier group with that ID in
                    // sourcePostings, and new IDs are queued once for the server filter. Groups
                    // without a payment ID are always appended. Since later documents win, the
                    // order of list_documents decides which version of a repeated payment remains.
                    string key_PaymentID = !string.IsNullOrEmpty(transactionID) ? transactionID : string.Empty;
                    if ( !string.IsNullOrEmpty( key_PaymentID ) )
                    {
                        if ( dictTransactionID.ContainsKey( key_PaymentID ) )
                        {
                            dictTransactionID[key_PaymentID].ForEach( x => sourcePostings.Remove( x ) );
                        }
						else
						{
							list_endToEndID_paymentID.Add(new KeyValuePair<string, string>(string.Empty, key_PaymentID));
						}
						dictTransactionID[key_PaymentID] = list_tagPostings;
					}

					sourcePostings.AddRange( list_tagPostings );
                    bankDocNum++;
                }
            }
        }

        /// <summary>
        /// Writes one posting into its grid row and colours it by the comparison result; it runs
        /// for fresh rows and again to repaint after a confirm or delete. For a linked source row
        /// it also copies TransactionFID, DocNum and Text from the first target posting into the
        /// bank posting, so open, resolve and delete can act on the database transaction from a
        /// bank row.
        /// </summary>
        private void FillRow(IPosting posting, CompareResult result, bool isSource)
		{
			var row = posting.RowTag as TzRow;
			// Balance rows are grey and all others white, resetting any earlier colour when the
			// row is repainted.
			row.BackColor = posting.IsBalance ? System.Drawing.Color.LightGray : System.Drawing.Color.White;

			if (isSource)
			{
				row["doc"].Value = posting.Document;
				row["id"].Value = posting.DocumentID;
			}
			else
				row["docNum"].Value = posting.DocNum;
			row["docDate"].Value = posting;
			row["text"].Value = posting.Text;
			row["isConfirmed"].Value = posting.IsConfirmed;
			row["debit"].Value = posting.DebitAmount;
			row["credit"].Value = posting.CreditAmount;
			row["currencyCode"].Value = posting.CurrencyCode;
			// Only the side carrying the amount is visible; balance rows hide both and show the
			// balance columns instead.
			row["debit"].Visible = posting.IsDebit && !posting.IsBalance;
			row["credit"].Visible = !posting.IsDebit && !posting.IsBalance;
			// FC amount and rate are hidden for postings in the key currency and for balance rows;
			// otherwise their values are filled.
			if (posting.CurrencyCode == posting.KeyCurrencyCode || posting.IsBalance)
				row["amountFC"].Visible = row["exchangeRate"].Visible = false;
			else
			{
				row["amountFC"].Value = posting.AmountFC;
				row["exchangeRate"].Value = posting.ExchangeRate;
			}
			row["balance"].Value = posting.Balance;
			row["balance"].Visible = posting.IsBalance;
			row["balanceFC"].Value = posting.BalanceFC;
			row["balanceFC"].Visible = posting.IsBalance;
			
			row["docNum"].Visible = !posting.IsBalance;
			// In the target grid the confirmation box is shown and editable only for non-balance
			// CfOut postings; an edit there goes through gridTarget_BeforeRowEdited to Confirm.
			if (isSource)
				row["isConfirmed"].Visible = !posting.IsBalance;
			else
				row["isConfirmed"].Editable = row["isConfirmed"].Visible = !posting.IsBalance && posting.TransactionType == TzTransactionType.CfOut;

			// Default button text. It stays Resolve when several errors apply, becomes empty for a
			// matching pair, and gets a specific text when exactly one error names the action that
			// Fix will take.
			var value = TzLocalization.CreateText(318334, "Resolve", null);
			if (result.Linked)
			{
				if (isSource)
				{
					// Linked implies a target transaction, and its first posting stands for the
					// whole database transaction.
					posting.TransactionFID = result.TargetTransaction.Postings[0].TransactionFID;
					posting.DocNum = result.TargetTransaction.Postings[0].DocNum;
					posting.Text = result.TargetTransaction.Postings[0].Text;
				}

				if (result.OK)
				{
					row["fix"].Visible = false;
					row["fix"].Editable = false;
					value = string.Empty;
				}
				else
				{
					row["fix"].Visible = true;
					row["fix"].Editable = true;
					// Each error reddens the cells it concerns; IsConfirmed and Keys leave the
					// cell colours unchanged here.
					foreach (CompareError error in result.Errors)
					{
						if (error == CompareError.Amount)
						{
							row["debit"].ForeColor = System.Drawing.Color.Red;
							row["credit"].ForeColor = System.Drawing.Color.Red;
						}
						else if (error == CompareError.AmountFC)
						{
							row["amountFC"].ForeColor = System.Drawing.Color.Red;
							row["exchangeRate"].ForeColor = System.Drawing.Color.Red;
						}
						else if (error == CompareError.Date)
						{
							row["docDate"].ForeColor = System.Drawing.Color.Red;
						}
						else if (error == CompareError.Balance)
						{
							row["balance"].ForeColor = System.Drawing.Color.Red;
						}
						else if (error == CompareError.BalanceFC)
						{
							row["balanceFC"].ForeColor = System.Drawing.Color.Red;
						}
					}
					if (result.Errors.Length == 1)
					{
						switch (result.Errors[0])
						{
							case CompareError.IsConfirmed:
								value = TzLocalization.CreateText(318313, "Confirm", null);
								break;
							case CompareError.Date:
								value = TzLocalization.CreateText(318314, "Change date", null);
								break;
							case CompareError.Amount:
							case CompareError.AmountFC:
								value = TzLocalization.CreateText(318315, "Change amounts", null);
								break;
							case CompareError.Balance:
							case CompareError.BalanceFC:
								value = TzLocalization.CreateText(318316, "Create transaction", null);
								break;
						}
					}
				}
				// Source rows show the database number and text just copied into the posting.
				if (isSource)
				{
					row["docNum"].Value = posting.DocNum;
					row["text"].Value = posting.Text;
				}
				// The status column gets one of two images, for a matching or a differing pair.
				row["status"].Value = result.OK ? Properties.Resources.invoiceRecognized : Properties.Resources.invoiceError;
			}
			else
			{
				// Unlinked bank rows show no database number or text, every cell turns red and the
				// button is offered, labelled Link transaction when Keys is the only error.
				if (isSource)
				{
					row["docNum"].Value = null;
					row["text"].Value = null;
				}
				row["status"].Value = null;
				foreach ( TzCell cell in row.Cells )
					cell.ForeColor = System.Drawing.Color.Red;
				row["fix"].Visible = true;
				row["fix"].Editable = true;
				if (result.Errors.Length == 1 && result.Errors[0] == CompareError.Keys)
				{
					value = TzLocalization.CreateText(318317, "Link transaction", null);
				}
			}
			row["fix"].Value = value;
			row["err"].ForeColor = System.Drawing.Color.Red;
			// Errors are joined with a semicolon and no leading separator: Amount followed by Date
			// gives the two localized names as A;B.
			var prefix = string.Empty;
			var err = string.Empty;
			foreach (CompareError e in result.Errors)
			{
				err += prefix + TzLocalization.GetEnumText(e);
				if (string.IsNullOrEmpty(prefix))
					prefix = ";";
			}
			row["err"].Value = err;
		}

		/// <summary>   Link transaction. </summary>
		///
		/// <param name="transaction">  The transaction. </param>
		private void LinkTransaction(Transaction transaction)
		{
			// FormLink is read twice: the first read creates and shows the dialog or activates an
			// existing one, the second returns the same instance. The dialog gets the bank
			// transaction and the picker dates, and closing it with OK reloads locally through its
			// Disposed handler.
			FormLink.FillData(transaction, dtp_DateFrom.Value.Date, dtp_DateTo.Value.Date);
			FormLink.Show();
		}

        /// <summary>   Open transaction. </summary>
        ///
        /// <param name="posting">  . </param>

        private void OpenTransaction(IPosting posting)
		{
			if (posting == null)
				return;

			// Bank postings have no transaction type, so they open the database transaction of the
			// posting they are linked to; without a transaction ID nothing opens.
			if (posting.TransactionType == TzTransactionType.None && posting.LinkedPosting != null)
				posting = posting.LinkedPosting;
			if (posting.TransactionFID == Guid.Empty)
				return;
			// The editor is chosen from the posting's type, payment type and direction.
			var editorType = GetEditorType(posting);
			netClient.FormTransaction.GetTransaction(editorType, posting.TransactionType, posting.TransactionFID, null, FillAction.None, false, null, null);
		}

		/// <summary>   Delete transaction. </summary>
		///
		/// <param name="targetPosting">  . </param>
		private void DeleteTransaction(IPosting targetPosting)
		{
			// Events stay locked for the whole call so the client's delete notifications do not
			// start a full reload; the grids are patched in place instead. The early returns still
			// unlock through finally.
			lockEvent.Lock();
			try
			{
				if (targetPosting == null || targetPosting.TransactionFID == Guid.Empty)
					return;
				if (MessageBox.Show(this, TzLocalization.CreateToolTipText(318318, "Do you want delete transaction?", null), TzLocalization.CreateText(318318, "Delete transaction", null), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
					return;
				bool isDeleted = false;
				// Only CfOut, Collection, VoucherOut and RefundVoucherOut are deleted; any other
				// type leaves isDeleted false and changes nothing.
				if (targetPosting.TransactionType == TzTransactionType.CfOut)
				{
					Payment payment = new Payment();
					payment.ID = targetPosting.TransactionFID;
					isDeleted = netClient.DeleteManualPayment(payment) == TzCommandError.None;
				}
				else if (targetPosting.TransactionType == TzTransactionType.Collection)
				{
					Invoice invoice = new Invoice();
					invoice.ID = targetPosting.TransactionFID;
					isDeleted = netClient.DeleteInvoice(invoice) == TzCommandError.None;
				}
				else if (targetPosting.TransactionType == TzTransactionType.VoucherOut || targetPosting.TransactionType == TzTransactionType.RefundVoucherOut)
				{
					DradaVel.Transaction tr = new DradaVel.Transaction();
					tr.ID = targetPosting.TransactionFID;
					isDeleted = netClient.DeleteTransaction(tr) == TzCommandError.None;
				}

				if (isDeleted)
				{
					// After deletion the database rows leave the target grid, and the linked bank
					// postings are compared against the now empty target list. That yields one
					// unlinked result, which FillRow uses to repaint the bank rows red with the
					// link action.
					var list = new List<IPosting>();
					if (targetPosting.Transaction.LinkedTransaction != null)
						list.AddRange(targetPosting.Transaction.LinkedTransaction.Postings);
					var list2 = new List<IPosting>(targetPosting.Transaction.Postings);

					gridSource.BeginUpdate();
					gridTarget.BeginUpdate();
					{
						foreach (var x in list2)
						{
							gridTarget.Rows.Remove(x.RowTag as TzRow);
						}
						list2.Clear();
					}
					var results = new PostingResolver().Compare(list, list2);
					if (results.Length == 1)
					{
						var result = results[0];
						foreach (IPosting post in result.SourceTransaction.Postings)
						{
							FillRow(post, result, true);
						}
					}
					gridTarget.EndUpdate();
					gridSource.EndUpdate();
				}
			}
			finally
			{
				lockEvent.Unlock();
			}
		}

		/// <summary>   Confirm. </summary>
		///
		/// <param name="targetPosting">    . </param>
		private async System.Threading.Tasks.Task<bool> Confirm(IPosting targetPosting)
		{
			// Toggles the confirmation of the target posting's transaction on the server and
			// returns whether the server accepted it. The server's reply, not the requested value,
			// goes into every posting of the transaction and its isConfirmed cell. The linked pair
			// is then compared again, so both grids show the new status.
			var isConfirmed = !targetPosting.IsConfirmed;
			var transactionFID = targetPosting.TransactionFID;

			using (var sendQuery = new TzQuery(this, TzCommand.sPaymentRunConfirmation))
			{
				DataTable dt = sendQuery.DS.Tables.Add("PaymentRun");
				dt.Columns.Add("paymentRunID", typeof(Guid));
				dt.Columns.Add("isConfirmed", typeof(bool));
				dt.Rows.Add(new object[] { transactionFID, isConfirmed });

				using (TzQuery receiveQuery = await netClient.ProcessQueryAsync(sendQuery))
				{
					var returnValue = receiveQuery.Result == TzCommandError.None;
					if (returnValue)
					{
						DataTable dtResult = receiveQuery.DS.Tables["PaymentRun"];
						// Reads the first returned row, which carries the transaction ID and flag
						// written back to each posting.
						var tFID = (Guid)dtResult.Rows[0]["paymentRunID"];
						var _isConfirmed = (bool)dtResult.Rows[0]["isConfirmed"];
						foreach (IPosting posting in targetPosting.Transaction.Postings)
						{
							posting.IsConfirmed = _isConfirmed;
							posting.TransactionFID = tFID;
							(posting.RowTag as TzRow)["isConfirmed"].Value = _isConfirmed;
						}
						var list = new List<IPosting>();
						if (targetPosting.Transaction.LinkedTransaction != null)
							list.AddRange(targetPosting.Transaction.LinkedTransaction.Postings);
						var list2 = new List<IPosting>(targetPosting.Transaction.Postings);
						var results = new PostingResolver().Compare(list, list2);
						if (results.Length == 1)
						{
							var result = results[0];
							gridSource.BeginUpdate();
							gridTarget.BeginUpdate();
							// An unlinked database transaction has no source side, so only its own
							// rows are repainted.
							if (result.SourceTransaction != null)
							foreach (IPosting post in result.SourceTransaction.Postings)
							{
								FillRow(post, result, true);
							}
							foreach (IPosting post in result.TargetTransaction.Postings)
							{
								FillRow(post, result, false);
							}
							gridTarget.EndUpdate();
							gridSource.EndUpdate();
						}
					}
					return returnValue;
				}
			}


		}

        /// <summary>   Initializes the form. </summary>

        protected override void InitForm()
		{
			// InitializeComponent runs after base.InitForm, then both grids get their columns; the
			// column keys here are the ones FillRow writes, with doc and id only on the source
			// grid. All setup runs under lock, so setting the date pickers starts no reload; the
			// first load happens in OnShown.
			base.InitForm();
			InitializeComponent();
			netClient = TzClient.Instance;
			lockEvent.Lock();
			try
			{
				// The grid names are set before columns and LoadConfig, and DoneForm saves the
				// configuration under the same grids.
				gridSource.Name = "ReconciliationGridSource";
				TzColumn tzColumn = new TzColumn("status", "");
				tzColumn.Width = 18;
				tzColumn.CaptionID = 318319;
				tzColumn.AllowEdit = false;
				tzColumn.AllowResize = false;
				tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				tzColumn.EditControl = new TzGridPictureButton();
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("doc", "Document");
				tzColumn.Width = 144;
				tzColumn.CaptionID = 318320;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("id", "ID");
				tzColumn.Width = 144;
				tzColumn.CaptionID = 318321;
				tzColumn.AllowEdit = false;
				tzColumn.Visible = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("docNum", "Doc#");
				tzColumn.Width = 40;
				tzColumn.CaptionID = 318322;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("docDate", "Date");
				tzColumn.Width = 64;
				tzColumn.CaptionID = 318323;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("text", "Text");
				tzColumn.Width = 150;
				tzColumn.CaptionID = 318324;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				// One number editor is shared by the amount and balance columns of this grid; the
				// exchange rate gets its own editor with a different input type.
				var col = new TzGridNumberEdit();
				col.InputType = TzInputType.Real;
				tzColumn = new TzColumn("debit", "Debit");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318325;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("credit", "Credit");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318326;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("balance", "Balance");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318327;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("balanceFC", "Balance FC");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318328;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("currencyCode", "Curr.");
				tzColumn.Width = 50;
				tzColumn.CaptionID = 318329;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("amountFC", "Amount FC");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318330;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				var col2 = new TzGridNumberEdit();
				col2.InputType = TzInputType.Numbers;
				tzColumn = new TzColumn("exchangeRate", "Ex. rate");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318331;
				tzColumn.EditControl = col2;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("isConfirmed", "Is confirmed");
				tzColumn.Width = 60;
				tzColumn.CaptionID = 318332;
				tzColumn.EditControl = new TzGridCheckBox();
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);
				tzColumn = new TzColumn("err", "Remarks");
				tzColumn.Width = 120;
				tzColumn.CaptionID = 318333;
				tzColumn.AllowEdit = false;
				gridSource.Columns.Add(tzColumn);

				// The source Resolve button runs Fix for the selected bank row.
				var col3 = new TzGridButton();
				col3.Text = TzLocalization.CreateText(318334, "Resolve", null);
				col3.Alignment = System.Drawing.StringAlignment.Center;
				col3.Click += btn_SourceFix_Click;

				tzColumn = new TzColumn("fix", "Resolve");
				tzColumn.Width = 64;
				tzColumn.CaptionID = 318334;
				tzColumn.AllowEdit = true;
				tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				tzColumn.EditControl = col3;
				gridSource.Columns.Add(tzColumn);

				var m1 = new TzMenuItem("Show statement");
				m1.Click += mi_ShowStatement_Click;
				m1.TextID = 318335;
				var m2 = new TzMenuItem("Link transaction");
				m2.Click += mi_LinkTransaction_Click;
				m2.TextID = 318336;
				var m3 = new TzMenuItem("Open transaction");
				m3.Tag = gridSource;
				m3.Click += mi_OpenTransaction_Click;
				m3.TextID = 318337;
				var m4 = new TzMenuItem("Delete transaction");
				m4.Tag = gridSource;
				m4.Click += mi_DeleteTransaction_Click;
				m4.TextID = 318338;
				// Show statement and Link transaction exist only on the source grid. The open and
				// delete items carry their grid in Tag, so one handler serves both grids.
				gridSource.AddMenuItemToBottom(m1, TzContextMenuItemEnabled.OneSelectedRow, true);
				gridSource.AddMenuItemToBottom(m2, TzContextMenuItemEnabled.OneSelectedRow, true);
				gridSource.AddMenuItemToBottom(m3, TzContextMenuItemEnabled.OneSelectedRow, false);
				gridSource.AddMenuItemToBottom(m4, TzContextMenuItemEnabled.OneSelectedRow, false);

				gridSource.MouseDoubleClicked += gridSource_MouseDoubleClicked;
				gridSource.LoadConfig();

				gridTarget.Name = "ReconciliationGridTarget";
				tzColumn = new TzColumn("status", "");
				tzColumn.Width = 18;
				tzColumn.CaptionID = 318319;
				tzColumn.AllowEdit = false;
				tzColumn.AllowResize = false;
				tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				tzColumn.EditControl = new TzGridPictureButton();
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("docNum", "Doc#");
				tzColumn.Width = 40;
				tzColumn.CaptionID = 318322;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("docDate", "Date");
				tzColumn.Width = 64;
				tzColumn.CaptionID = 318323;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("text", "Text");
				tzColumn.Width = 150;
				tzColumn.CaptionID = 318324;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				col = new TzGridNumberEdit();
				col.InputType = TzInputType.Real;
				tzColumn = new TzColumn("debit", "Debit");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318325;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("credit", "Credit");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318326;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("balance", "Balance");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318327;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("balanceFC", "Balance FC");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318328;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("currencyCode", "Curr.");
				tzColumn.Width = 50;
				tzColumn.CaptionID = 318329;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("amountFC", "Amount FC");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318330;
				tzColumn.EditControl = col;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				col2 = new TzGridNumberEdit();
				col2.InputType = TzInputType.Numbers;
				tzColumn = new TzColumn("exchangeRate", "Ex. rate");
				tzColumn.Width = 80;
				tzColumn.CaptionID = 318331;
				tzColumn.EditControl = col2;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("isConfirmed", "Is confirmed");
				tzColumn.Width = 60;
				tzColumn.CaptionID = 318332;
				tzColumn.EditControl = new TzGridCheckBox();
				// Unlike the source grid, confirmation is editable here at column level; FillRow
				// narrows it per row to CfOut postings.
				tzColumn.AllowEdit = true;
				gridTarget.Columns.Add(tzColumn);
				tzColumn = new TzColumn("err", "Remarks");
				tzColumn.Width = 120;
				tzColumn.CaptionID = 318333;
				tzColumn.AllowEdit = false;
				gridTarget.Columns.Add(tzColumn);

				col3 = new TzGridButton();
				col3.Text = "Resolve";
				col3.Alignment = System.Drawing.StringAlignment.Center;
				col3.Click += btn_TargetFix_Click;

				tzColumn = new TzColumn("fix", "Resolve");
				tzColumn.Width = 64;
				tzColumn.CaptionID = 318334;
				tzColumn.AllowEdit = true;
				tzColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
				tzColumn.EditControl = col3;
				// The target Resolve column starts hidden, while the source one is visible.
				tzColumn.Visible = false;
				gridTarget.Columns.Add(tzColumn);

				m3 = new TzMenuItem("Open transaction");
				m3.Tag = gridTarget;
				m3.Click += mi_OpenTransaction_Click;
				m3.TextID = 318337;
				m4 = new TzMenuItem("Delete transaction");
				m4.Tag = gridTarget;
				m4.Click += mi_DeleteTransaction_Click;
				m4.TextID = 318338;
				gridTarget.AddMenuItemToBottom(m3, TzContextMenuItemEnabled.OneSelectedRow, true);
				gridTarget.AddMenuItemToBottom(m4, TzContextMenuItemEnabled.OneSelectedRow, false);

				gridTarget.MouseDoubleClicked += gridTarget_MouseDoubleClicked;
				gridTarget.BeforeRowEdited += gridTarget_BeforeRowEdited;
				gridTarget.PreviewKeyDown += gridTarget_PreviewKeyDown;
				gridTarget.LoadConfig();
				// Bounds are widened before the values are set, so the defaults below are
				// accepted; afterwards each picker's change handler narrows the other's bound.
				dtp_DateFrom.MinValue = DateTime.MinValue;
				dtp_DateTo.MaxValue = DateTime.MaxValue;
				var dateNow = DateTime.Today;
				dtp_DateFrom.Value = new DateTime(dateNow.Year, dateNow.Month, 1);
				dtp_DateTo.Value = dateNow;
				// Default range is the current month up to today. When today lies after the end of
				// the fiscal year, the range becomes the whole fiscal year instead.
				if (netClient != null && dateNow > netClient.FiscalYear.DateFrom && dateNow > netClient.FiscalYear.DateUntil)
				{
					dtp_DateFrom.Value = netClient.FiscalYear.DateFrom;
					dtp_DateTo.Value = netClient.FiscalYear.DateUntil;
				}
			}
			finally
			{
				lockEvent.Unlock();
			}
			if (netClient != null)
			{
				// Every save and delete notification from the client reloads the grids from the
				// loaded documents; DoneForm removes exactly these handlers.
				netClient.OnDeleteTransaction += Instance_OnDeleteTransaction;
				netClient.OnSaveTransaction += Instance_OnSaveTransaction;
				netClient.OnSavePaymentRun += Instance_OnSaveTransaction;
				netClient.OnDeletePaymentRun += Instance_OnSaveTransaction;
				netClient.OnSaveManualPayment += Instance_OnSaveTransaction;
				netClient.OnDeleteManualPayment += Instance_OnSaveTransaction;
				netClient.OnSaveInvoice += Instance_OnSaveTransaction;
				netClient.OnDeleteInvoice += Instance_OnSaveTransaction;
				netClient.OnGetMoneyView += Instance_OnGetMoneyView;
			}
		}

		/// <summary>   Executes the done form action. </summary>

		protected override void DoneForm()
		{
			// Grid layouts are saved before teardown, and the client handlers are removed so the
			// shared client instance no longer calls into a closed form.
			if (gridSource != null)
				gridSource.SaveConfig();
			if (gridTarget != null)
				gridTarget.SaveConfig();
			base.DoneForm();
			if (netClient != null)
			{
				netClient.OnDeleteTransaction -= Instance_OnDeleteTransaction;
				netClient.OnSaveTransaction -= Instance_OnSaveTransaction;
				netClient.OnSavePaymentRun -= Instance_OnSaveTransaction;
				netClient.OnDeletePaymentRun -= Instance_OnSaveTransaction;
				netClient.OnSaveManualPayment -= Instance_OnSaveTransaction;
				netClient.OnDeleteManualPayment -= Instance_OnSaveTransaction;
				netClient.OnSaveInvoice -= Instance_OnSaveTransaction;
				netClient.OnDeleteInvoice -= Instance_OnSaveTransaction;
				netClient.OnGetMoneyView -= Instance_OnGetMoneyView;
				netClient = null;
			}
		}

		protected override void Localization()
		{
			base.Localization();
			TextID = 318300;
			lbl_DatesFilter.TextID = 318301;
			lbl_DocumentType.TextID = 318302;
			lblAccount.TextID = 318303;
			lbl_BankStatement.TextID = 318304;
			lbl_DatabaseStatement.TextID = 318305;

            // The bank account button keeps its fixed text with ID 0 instead of a localized one.
            be_BankAccount.ButtonTextID = 0;
            be_BankAccount.ButtonText = "...";
            btn_Refresh.TextID = 318348;
			rb_camt_053.TextID = 318349;
			rb_camt_054.TextID = 318350;
			lbl_Orientation.TextID = 318351;
			rb_Vertical.TextID = 318352;
			rb_Horizontal.TextID = 318353;

			lbl_StatementFiles.TextID = 318354;
			btn_SaveStatements.TextID = 318355;
			btn_LoadStatements.TextID = 318356;
		}

        /// <summary>   Raises the shown event. </summary>
        ///
        /// <param name="e">    Event information. </param>

        protected async override void OnShown(EventArgs e)
		{
			// Loads the bank accounts that have bank connection data and preselects the one whose
			// account number equals the user's money account code, or else the first. It then runs
			// the first full fetch. Adding and selecting happen under lock, so SelectedItemChanged
			// does not start a second load.
			base.OnShown(e);

			TzRow selectedRow = null;
			var row_Bankaccounts = new List<TzRow>();
			ProgressStatus(TzLocalization.CreateText(318339, "Get bank data", null));
			try
			{
				using (var sendQuery = new TzQuery(this, TzCommand.sGetBankAccountsForBankCompare))
				{
					using ( TzQuery query = await netClient.ProcessQueryAsync( sendQuery ) )
					{
						// On a failed query the method returns through finally, which clears the
						// status; no accounts and no warning are shown.
						if ( query.Result != TzCommandError.None )
							return;

						foreach ( DataRow r in query.DS.Tables["BankAccount"].Rows )
						{
							var ba = new TzBankAccountDataRow();
							ba.Import( r );

							var listItem = be_BankAccount.NewItem( ba );
							listItem.Tag = ba;
							row_Bankaccounts.Add( listItem );
							if ( netClient.UserClientCfg.MoneyAccCode != string.Empty &&
								ba[TzBankAccountFrnFilter.AccountNumber].StringValue == netClient.UserClientCfg.MoneyAccCode )
								selectedRow = listItem;
						}
					}
				};
			}
			finally
			{
				ProgressStatus();
			}

			if ( row_Bankaccounts.Count == 0 )
			{
				MessageBox.Show( this, TzLocalization.CreateToolTipText(318340, "There is no accounts with bank connection",null),
					TzLocalization.CreateText(318340, "Warning", null), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			lockEvent.Lock();
			try
			{
				be_BankAccount.Items.AddRange( row_Bankaccounts );
				if ( be_BankAccount.Items.Count > 0 && be_BankAccount.SelectedItem == null )
				{
					// An account already selected is kept; otherwise the matching money account,
					// or the first item.
					be_BankAccount.SelectedItem = selectedRow != null ? selectedRow : be_BankAccount.Items[0];
				}
			}
			finally
			{
				lockEvent.Unlock();
			}
			await GetReports( true );
		}

		/// <summary>   Fix. </summary>
		///
		/// <param name="fromSource">   true if from source. </param>
		/// <param name="posting">      The posting. </param>
		private async void Fix(bool fromSource, IPosting posting)
		{
			// Runs the one action matching the clicked posting's first applicable error, checked
			// in this order: Balance, Amount or AmountFC, Date, IsConfirmed. Failing those, a bank
			// row is linked, a database row with a Keys error is deleted, and anything else is
			// opened. sourcePosting and targetPosting are the bank and database sides of the pair,
			// whichever grid was clicked.
			var sourcePosting = fromSource ? posting : posting.LinkedPosting;
			var targetPosting = fromSource ? posting.LinkedPosting : posting;
			if ( posting.HaveError( CompareError.Balance ) )
			{
				var bankAccount = (TzBankAccountDataRow)be_BankAccount.SelectedItem.Tag;
				var text = posting.IsCFBalance ? "CF Transaction" : "Balance Transaction";
				// The difference is the clicked balance minus the first balance of the linked
				// side, negated for bank rows, so both sides give the same figure: bank 1000
				// against database 900 gives (1000−900)×−1 = −100 from the bank row and
				// (900−1000)×1 = −100 from the database row. A negative amount flips isDebit and
				// becomes 100.
				var amount = ( posting.Balance - posting.Transaction.LinkedTransaction.Postings[0].Balance ) * ( fromSource ? -1 : 1 );
				var isDebit = posting.IsDebit;
				if (amount < decimal.Zero)
				{
					isDebit = !isDebit;
					amount *= -1;
				}
				var form = netClient.FormTransaction;
				// The callback is assigned before NewTransaction opens the editor, and it fills in
				// a two-line voucher: the bank account line on the computed side and a counter
				// line on the opposite side, both for the same amount. CF balances are dated one
				// day before the balance date.
				form.GetTransactionCallback = transactionForm =>
				{
					transactionForm.IsCloseAfterSave = true;
					var editor = transactionForm.TransactionEditor;
					var value = editor.Transaction;
					value.TransactionType = TzTransactionType.VoucherOut;
					value[TzTransactionFrnFilter.TransactionType].Value = 3;
					value.DocDate = posting.IsCFBalance ? posting.Date.AddDays( -1 ) : posting.Date;
					var p = new DradaVel.Posting();
					value.AddPosting(p);
					p.Amount = amount;
					p.AccountFID = bankAccount[TzBankAccountFilter.AccountFID].IntValue;
					p[TzPostingFrnFilter.AccountNumber].Value = bankAccount[TzBankAccountFrnFilter.AccountNumber].StringTrimValue;
					p.IsDebit = isDebit;
					p.Text = text;
					p = new DradaVel.Posting();
					value.AddPosting(p);
					p[TzPostingFrnFilter.AccountNumber].Value = TzLocalization.CreateText(34604, "cAcc", null);
					p.Amount = amount;
					p.IsDebit = !isDebit;
					p.Text = text;
					editor.Transaction = value;
				};
				form.NewTransaction(TzTransactionEditorType.Collection, TzTransactionType.None);
			}
			else if (posting.HaveError(CompareError.Amount) || posting.HaveError(CompareError.AmountFC))
			{
				// A confirmed payment-run posting is toggled first, and awaited, before its
				// amounts are edited.
				if (targetPosting.IsConfirmed && targetPosting.PaymentTransactionType == TzPaymentTransactionType.PaymentRun)
				{
					await Confirm(targetPosting);
				}

				var sourceCombinedPosting = sourcePosting.Transaction.GetCombinedPosting();
				var targetCombinedPosting = targetPosting.Transaction.GetCombinedPosting();
				var docDate = sourceCombinedPosting.Date;
				var editorType = GetEditorType(targetPosting);
				// The callback dates the transaction with the bank date and hands both combined
				// postings to the payment run editor; other editor types only get
				// IsCloseAfterSave. The transaction ID of a bank row was copied from its linked
				// database posting by FillRow.
				netClient.FormTransaction.GetTransactionCallback = (transactionForm) =>
				{
					transactionForm.IsCloseAfterSave = true;
					if(transactionForm.TransactionEditor.GetType()==typeof(TzPaymentRunEditor))
					{
						var transaction = transactionForm.TransactionEditor.Transaction;
						transaction.DocDate = docDate;
						transactionForm.TransactionEditor.Transaction = transaction;
						var editor = transactionForm.TransactionEditor as TzPaymentRunEditor;
						editor.ResolveAmountPaymentRun(sourceCombinedPosting, targetCombinedPosting);
					}
				};
				netClient.FormTransaction.GetTransaction(editorType, posting.TransactionType, posting.TransactionFID, null);
			}
			else if (posting.HaveError(CompareError.Date))
			{
				// The database transaction opens with its document date replaced by the bank
				// posting's date; the user still saves it.
				var transactionDate = sourcePosting.Date;
				var editorType = GetEditorType(targetPosting);
				netClient.FormTransaction.GetTransactionCallback = (transactionForm) =>
				{
					transactionForm.IsCloseAfterSave = true;
					var transaction = transactionForm.TransactionEditor.Transaction;
					transaction.DocDate = transactionDate;
					transactionForm.TransactionEditor.Transaction = transaction;
				};
				netClient.FormTransaction.GetTransaction(editorType, posting.TransactionType, posting.TransactionFID, null);
			}
			else if (posting.HaveError(CompareError.IsConfirmed))
			{
				await Confirm(targetPosting);
			}
			else if (fromSource)
			{
				LinkTransaction(posting.Transaction);
			}
			else if (posting.HaveError(CompareError.Keys))
			{
				DeleteTransaction(targetPosting);
			}
			else
			{
				OpenTransaction(posting);
			}
			return;
		}

        /// <summary>   Gets the editor type. </summary>
        ///
        /// <param name="posting">  The posting. </param>
        ///
        /// <returns>   The editor type. </returns>
        TzTransactionEditorType GetEditorType(IPosting posting)
		{
			// Maps transaction type, payment type and direction to the editor to open. Anything
			// unmatched, including CfOut with another payment type, falls back to Collection.
			var editorType = TzTransactionEditorType.Collection;
			if (posting.TransactionType == TzTransactionType.Collection)
			{
				editorType = posting.IsDebit ? TzTransactionEditorType.OutpayingCredit : TzTransactionEditorType.InpayingDebit;
			}
			else if (posting.TransactionType == TzTransactionType.CfOut)
			{
				if (posting.PaymentTransactionType == TzPaymentTransactionType.CoinOut)
					editorType = posting.IsDebit ? TzTransactionEditorType.Debit : TzTransactionEditorType.Credit;
				else if (posting.PaymentTransactionType == TzPaymentTransactionType.PaymentRun)
					editorType = posting.IsDebit ? TzTransactionEditorType.InpayingManual : TzTransactionEditorType.OutpayingManual;
				else if (posting.PaymentTransactionType == TzPaymentTransactionType.Direct)
					editorType = TzTransactionEditorType.DirectPayment;
			}
			return editorType;
		}

		/// <summary>   Gets a compare items. </summary>
		///
		/// <param name="doc">              The document. </param>
		/// <param name="date">             [out] The date. </param>
		/// <param name="id">               [out] The identifier. </param>
		/// <param name="withDetails">      [out] true to with details. </param>
		private void GetCompareItems(DocumentManager doc, out DateTime date, out string id, out bool withDetails)
		{
			// Provides the sort keys for a camt document: group-header creation date, message ID,
			// and whether its first entry's first detail carries transaction details. Other
			// document types keep MinValue, GetID and false.
			date = DateTime.MinValue;
			id = doc.GetID;
			withDetails = false;
			if (doc is camt_053_001Manager || doc.GetType().IsSubclassOf(typeof(camt_053_001Manager)))
			{
				camt_053_001Manager camt = doc as camt_053_001Manager;
				date = camt.GrpHdr.CreationDate;
				id = camt.GrpHdr.MsgId;
				if (camt.BLevelItems.Count > 0 && camt.BLevelItems[0].Entries.Count > 0 && camt.BLevelItems[0].Entries[0].EntryDetails.Count > 0)
				{
					withDetails = camt.BLevelItems[0].Entries[0].EntryDetails[0].TransactionDetails.Count > 0;
				}
			}
			else if (doc is camt_054_001Manager || doc.GetType().IsSubclassOf(typeof(camt_054_001Manager)))
			{
				camt_054_001Manager camt = doc as camt_054_001Manager;
				date = camt.GrpHdr.CreationDate;
				id = camt.GrpHdr.MsgId;

				if (camt.BLevelItems.Count > 0 && camt.BLevelItems[0].Entries.Count > 0 && camt.BLevelItems[0].Entries[0].EntryDetails.Count > 0)
				{
					withDetails = camt.BLevelItems[0].Entries[0].EntryDetails[0].TransactionDetails.Count > 0;
				}
			}
		}

		private void btn_SourceFix_Click(object sender, EventArgs e)
		{
			// Both Resolve buttons act on the selected row of their own grid; the flag tells Fix
			// which side was clicked.
			if (gridSource.SelectedRow == null)
				return;
			var posting = gridSource.SelectedRow.Tag as IPosting;
			Fix(true, posting);
		}

		private void btn_TargetFix_Click(object sender, EventArgs e)
		{
			if (gridTarget.SelectedRow == null)
				return;
			var posting = gridTarget.SelectedRow.Tag as IPosting;
			Fix(false, posting);
		}

		private void gridSource_MouseDoubleClicked(object sender, EventArgs e)
		{
			if (gridSource.SelectedRow == null)
				return;
			var posting = gridSource.SelectedRow.Tag as IPosting;
			OpenTransaction(posting);
		}

		private void gridTarget_MouseDoubleClicked(object sender, EventArgs e)
		{
			if (gridTarget.SelectedRow == null)
				return;
			var targetPosting = gridTarget.SelectedRow.Tag as IPosting;
			OpenTransaction(targetPosting);
		}

		private void mi_LinkTransaction_Click(object sender, EventArgs e)
		{
			if (gridSource.SelectedRow == null)
				return;
			var posting = gridSource.SelectedRow.Tag as IPosting;
			// Balance rows have no transaction, so they cannot be linked, opened or deleted from
			// the menus.
			if (posting.IsBalance)
				return;
			LinkTransaction(posting.Transaction);
		}

		private void mi_OpenTransaction_Click(object sender, EventArgs e)
		{
			var grid = ( sender as ToolStripItem ).Tag as TzGrid;
			if ( grid.SelectedRow == null )
				return;
			var posting = grid.SelectedRow.Tag as IPosting;
			if ( posting.IsBalance )
				return;
			OpenTransaction( posting );
		}

        /// <summary>   Mi delete transaction click. </summary>
        ///
        /// <param name="sender">   Source of the event. </param>
        /// <param name="e">        Event information. </param>

        private void mi_DeleteTransaction_Click(object sender, EventArgs e)
		{
			var grid = ( sender as ToolStripItem ).Tag as TzGrid;
			if ( grid.SelectedRow == null)
				return;
			var posting = grid.SelectedRow.Tag as IPosting;
			if ( posting.IsBalance )
				return;

			// From the source grid the delete targets the linked database posting, which is null
			// for an unlinked bank row; DeleteTransaction returns early on null.
			var targetPosting = grid == gridTarget ? posting : posting.LinkedPosting;
			DeleteTransaction(targetPosting);
		}

		private async void gridTarget_BeforeRowEdited(GridEventArgs args, TzRow row, string columnName)
		{
			if (columnName == "isConfirmed")
			{
                // The cell is set from the server reply inside Confirm, not from the edit itself.
                var targetPosting = row.Tag as IPosting;
				await Confirm(targetPosting);
			}
		}

		private void gridTarget_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// The Delete key works only with exactly one selected row, and balance rows are
			// ignored.
			if (e.KeyCode == System.Windows.Forms.Keys.Delete && gridTarget.SelectedRows.Length == 1)
			{
				var targetPosting = gridTarget.SelectedRow.Tag as IPosting;
				if(targetPosting.IsBalance)
					return;
				DeleteTransaction(targetPosting);
			}
		}

		private async void dtp_DateFrom_ValueChanged(object sender, EventArgs e)
		{
			// Each picker bounds the other so From never exceeds To. A change fetches from the
			// bank again unless reloads are locked, as while a file is being loaded.
			dtp_DateTo.MinValue = dtp_DateFrom.Value;
			if ( lockEvent.Unlocked )
				await GetReports( true );
		}

		private async void dtp_DateTo_ValueChanged(object sender, EventArgs e)
		{
			dtp_DateFrom.MaxValue = dtp_DateTo.Value;
			if ( lockEvent.Unlocked )
				await GetReports( true );
		}

		private async void be_Account_SelectedItemChanged(object sender, EventArgs e)
		{
			if ( lockEvent.Unlocked )
				await GetReports( true );
		}

		private async void rb_camt_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons raise CheckedChanged when the selection moves; only the newly
			// checked one reloads, and only locally, since both document types were already
			// fetched.
			if ((sender as RadioButton).Checked)
			{
                if (lockEvent.Unlocked)
					await GetReports( false );
			}
		}

		private async void Instance_OnSaveTransaction(TzQuery query)
		{
            // Reloads locally after any transaction saved or deleted elsewhere, so the comparison
            // reflects the new database state.
            if (lockEvent.Unlocked)
				await GetReports( false );
		}

		private async void Instance_OnDeleteTransaction(TzQuery query)
		{
            if (lockEvent.Unlocked)
				await GetReports( false );
		}

		private void Instance_OnGetMoneyView(System.Data.DataSet ds)
		{
			// Selects the account whose number equals the money account code. The selection raises
			// SelectedItemChanged, which fetches again when reloads are unlocked; an empty code or
			// no match changes nothing.
			if ( netClient.UserClientCfg.MoneyAccCode == string.Empty )
				return;
			foreach ( TzRow row in be_BankAccount.Items )
			{
				var ba = row.Tag as TzBankAccountDataRow;
				var accountNumber = ba[TzBankAccountFrnFilter.AccountNumber].StringValue;
				if ( accountNumber == netClient.UserClientCfg.MoneyAccCode )
				{
					be_BankAccount.SelectedItem = row;
					return;
				}
			}
		}

		private async void btn_Refresh_Click(object sender, EventArgs e)
		{
			// Refresh always fetches from the bank, whatever the lock state.
			await GetReports( true );
		}

		private void rb_Vertical_CheckedChanged(object sender, EventArgs e)
		{
			// The splitter is placed at half the width or height so both grids get equal space.
			splitContainer.Orientation = System.Windows.Forms.Orientation.Vertical;
			splitContainer.SplitterDistance = splitContainer.Width / 2;
		}

		private void rb_Horizontal_CheckedChanged(object sender, EventArgs e)
		{
			splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			splitContainer.SplitterDistance = splitContainer.Height / 2;
		}

		private void mi_ShowStatement_Click(object sender, EventArgs e)
		{
			if (gridSource.SelectedRow == null)
				return;
			var posting = gridSource.SelectedRow.Tag as IPosting;
			// Opens the bank document behind the selected source posting in a modal window;
			// balance postings built in GetReports have no document tag, so nothing opens for
			// them.
			if (posting.DocumentTag != null && posting.DocumentTag is DocumentManager)
			{
				using (FormOrderStatement fos = new FormOrderStatement(posting.DocumentTag as DocumentManager))
				{
					fos.ShowDialog(this.Owner);
				}
			}
		}

		private void btn_SaveStatements_Click(object sender, EventArgs e)
		{
			// Writes every loaded document, named by its ID with .xml, into a temporary folder
			// named after the chosen file. It adds camt.cfg with account text, dates, selected
			// type and the list of xml names, zips the folder into the chosen file, then deletes
			// the folder. The chosen directory becomes the new default statements path.
			if (!Directory.Exists(TzTypesSettings.StatementsPath))
				Directory.CreateDirectory(TzTypesSettings.StatementsPath);

			string defaultName = netClient.Client.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

			using (SaveFileDialog sFD = new SaveFileDialog())
			{
				sFD.InitialDirectory = TzTypesSettings.StatementsPath;
				sFD.FileName = defaultName + ".zip";
				sFD.DefaultExt = ".zip"; // Default file extension
				sFD.Filter = "(*.zip)|*.zip"; // Filter files by extension

				// Show save fiile dialog box
				if (sFD.ShowDialog(this) != DialogResult.OK)
					return;

				TzTypesSettings.StatementsPath = Path.GetDirectoryName(sFD.FileName);
				defaultName = Path.GetFileNameWithoutExtension(sFD.FileName);
				string tmpPath = TzUtils.CreateDirectory(TzTypesSettings.StatementsPath, defaultName);
				try
				{
					bool isXmlSizeToSmall = true;
					var list_configXmlName = new List<string>();
					try
					{
						foreach (var doc in list_documents)
						{
							var docString = doc.Serialize();
							var xmlName = doc.GetID + ".xml";
							list_configXmlName.Add(xmlName);
							File.WriteAllText(Path.Combine(tmpPath, xmlName), docString, System.Text.Encoding.UTF8);
							// The flag turns false after the first document is written; if nothing
							// was written, no zip is produced even though the dialog closed with
							// OK.
							isXmlSizeToSmall = false;
						}
					}
					catch (Exception ex)
					{
						// A serialization error stops the loop but is shown only in debug mode;
						// documents written before it still go into camt.cfg and the zip.
						if (TzTypesSettings.isDebugMode)
							MessageBox.Show(this, ex.Message, "Exception");
					}
					DataSet configDS = new DataSet("DS");
					System.Data.DataTable dt = configDS.Tables.Add("Config");
					dt.Columns.Add("Acc", typeof(string));
					dt.Columns.Add("DateFrom", typeof(DateTime));
					dt.Columns.Add("DateTo", typeof(DateTime));
					dt.Columns.Add("Type", typeof(string));
					// The type is recorded from the radio buttons and read back by Load to restore
					// the same selection.
					dt.Rows.Add(new object[] { be_BankAccount.EditText, dtp_DateFrom.Value.Date, dtp_DateTo.Value.Date, rb_camt_053.Checked ? "camt_053" : (rb_camt_054.Checked ? "camt_054" : "unknown") });

					dt = configDS.Tables.Add("Items");
					dt.Columns.Add("name", typeof(string));
					list_configXmlName.ForEach(x =>
					{
						dt.Rows.Add(new object[] { x });
					});
					configDS.WriteXml(Path.Combine(tmpPath, "camt.cfg"), XmlWriteMode.WriteSchema);

					if (!isXmlSizeToSmall)
						TzUtils.ZipAll(1, tmpPath, sFD.FileName, false);
				}
				finally
				{
					// Runs whether or not zipping succeeded, so no temporary folder stays behind.
					if (Directory.Exists(tmpPath))
						Directory.Delete(tmpPath, true);
				}

			}
		}

		/// <summary>
		/// Accepts a zip made by Save or a single xml document. Zip contents are unpacked into a
		/// temporary folder; camt.cfg, when present, restores account text, dates and document type
		/// and lists the xml files to read, otherwise every xml in the folder is read. After the
		/// folder is removed and the lock released, the grids are rebuilt locally if any document
		/// loaded.
		/// </summary>
		private void btn_LoadStatements_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(TzTypesSettings.StatementsPath))
				Directory.CreateDirectory(TzTypesSettings.StatementsPath);

			string defaultName = netClient.Client.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

			using (OpenFileDialog olD = new OpenFileDialog())
			{
				olD.InitialDirectory = TzTypesSettings.StatementsPath;
				olD.FileName = defaultName + ".zip";
				olD.DefaultExt = defExt; // Default file extension
				olD.Filter = "(*.zip)|*.zip|(*.xml)|*.xml"; // Filter files by extension
				if (olD.ShowDialog(this) != DialogResult.OK)
					return;
				TzTypesSettings.StatementsPath = Path.GetDirectoryName(olD.FileName);
				defaultName = Path.GetFileNameWithoutExtension(olD.FileName);
				defExt = Path.GetExtension(olD.FileName);
				string tmpPath = TzUtils.CreateDirectory(TzTypesSettings.StatementsPath, defaultName);
				// The extension decides the path: a zip is unpacked and read through its config,
				// anything else is read as one xml file.
				bool isZip = StringComparer.OrdinalIgnoreCase.Compare(defExt, ".zip") == 0;
				if (isZip)
					TzUtils.UnZipAll(olD.FileName, tmpPath);
				// Held until the end, so setting the pickers, account text and radio buttons
				// starts no reloads; the finally block unlocks before the single local reload.
				lockEvent.Lock();
				try
				{
					list_documents.Clear();
					var configFileList = new List<string>();
					bool isMultiple = false;
					if (isZip)
					{
						string configFile = Path.Combine(tmpPath, "camt.cfg");
						if (File.Exists(configFile))
						{
							DataSet configDS = new DataSet();
							configDS.ReadXml(configFile);
							var dt = configDS.Tables["Config"];
							if (dt != null && dt.Rows.Count == 1)
							{
								var row = dt.Rows[0];
								var type = "unknown";

								// Both buttons are cleared first, so only the type named in the
								// file ends up checked. An unknown type shows a warning and stops,
								// leaving list_documents empty so no reload follows.
								rb_camt_053.Checked = false;
								rb_camt_054.Checked = false;
								if (dt.Columns.Contains("Acc") && !row.IsNull("Acc"))
									be_BankAccount.EditText = (string)row["Acc"];
								if (dt.Columns.Contains("DateFrom") && !row.IsNull("DateFrom"))
									dtp_DateFrom.Value = (DateTime)row["DateFrom"];
								if (dt.Columns.Contains("DateTo") && !row.IsNull("DateTo"))
									dtp_DateTo.Value = (DateTime)row["DateTo"];
								if (dt.Columns.Contains("Type") && !row.IsNull("Type"))
									type = (string)row["Type"];
								if (type == "camt_053")
									rb_camt_053.Checked = true;
								else if (type == "camt_054")
									rb_camt_054.Checked = true;
								else
								{
									MessageBox.Show(this, TzLocalization.CreateToolTipText(318357, "Unknown camt statement", null),
										TzLocalization.CreateText(318357, "Load statements", null), MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return;
								}
							}
							dt = configDS.Tables["Items"];
							if (dt != null && dt.Rows.Count > 0)
							{
								foreach (DataRow item in dt.Rows)
								{
									configFileList.Add(Path.Combine(tmpPath, (string)item["name"]));
								}
							}
						}
						// Without a config or an item list, every xml file unpacked from the zip
						// is read instead.
						if (configFileList.Count == 0)
							configFileList.AddRange(Directory.GetFiles(tmpPath, "*.xml"));
						isMultiple = configFileList.Count > 1;
					}
					else
						configFileList.Add(olD.FileName);

					try
					{
						foreach (var file in configFileList)
						{
							DocumentManager doc = XmlDocumentManager.CreateXmlDocumentManger(File.ReadAllText(file));
							// An unreadable file is reported and skipped; the others still load.
							if (doc == null)
								MessageBox.Show(this, TzLocalization.CreateToolTipText(318358, "Invalid statements file: '{0}'", new object[] { file }),
									TzLocalization.CreateText(318358, "Load statements", null), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							else
								list_documents.Add(doc);
						}

						if (isMultiple)
						{
							// The document IDs are written to the console before and after
							// sorting.
							System.Console.WriteLine("\n\rBefore Sort:");
							list_documents.ForEach(x => System.Console.WriteLine("ID: " + x.GetID));
							System.Console.WriteLine("\n\rAfter Sort:");
							// Order matters because ProcessEntries lets later documents replace
							// earlier postings with the same payment ID. camt documents sort by
							// creation date, then those without transaction details before those
							// with them, then by message ID in descending order; a camt document
							// sorts after any other kind.
							list_documents.Sort(new Comparison<DocumentManager>((x, y) =>
							{
								var x_isSubType = x is camt_053_001Manager || x.GetType().IsSubclassOf(typeof(camt_053_001Manager)) ||
									x is camt_054_001Manager || x.GetType().IsSubclassOf(typeof(camt_054_001Manager));
								var y_isSubType = y is camt_053_001Manager || y.GetType().IsSubclassOf(typeof(camt_053_001Manager)) ||
									y is camt_054_001Manager || y.GetType().IsSubclassOf(typeof(camt_054_001Manager));
								if (x_isSubType && y_isSubType)
								{
									GetCompareItems(x, out DateTime x_date, out string x_id, out bool x_WithDetails);
									GetCompareItems(y, out DateTime y_date, out string y_id, out bool y_WithDetails);

									if (x_date != y_date)
										return x_date.CompareTo(y_date);
									if (x_WithDetails != y_WithDetails)
										return x_WithDetails.CompareTo(y_WithDetails);
									return y_id.CompareTo(x_id);
								}
								else if (x_isSubType)
									return 1;
								else
									return -1;
							}));
							list_documents.ForEach(x => System.Console.WriteLine("ID: " + x.GetID));
						}
					}
					catch (Exception ex)
					{
						if (TzTypesSettings.isDebugMode)
							MessageBox.Show(this, ex.Message, "Exception");
					}
				}
				finally
				{
					if (Directory.Exists(tmpPath))
						Directory.Delete(tmpPath, true);
					lockEvent.Unlock();
					// Rebuilds the grids from the loaded documents without contacting the bank,
					// after the lock is released.
					if ( list_documents.Count > 0 )
					{
						GetReports( false );
					}

				}
			}
		}
	}
}
