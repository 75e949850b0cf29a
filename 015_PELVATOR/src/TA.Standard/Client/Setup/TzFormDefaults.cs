/*
 * Sets up the client defaults dialog. It fills one reference grid per text category with that
 * category's jokers, maps each default-text box to a joker type and index, and wires the handlers
 * that save, cancel, copy and reload settings. Double-clicking a joker row inserts "[code]" into
 * the registered text box that last lost focus, so the Leave handlers, the double-click handler
 * and the tree-panel handler all share the lastSelectedTextBox field. Automatic texts sit in their
 * own grid, whose edits and deletions go to the server through TzQuery. Long-running queries keep
 * their command GUID in _taskId so that Cancel can abort them instead of closing the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using IxtaVik;


namespace PelvaTor
{
	public partial class TzFormDefaults : TzForm
	{
		/// <summary>
		/// Every control is configured and wired here rather than in a constructor, and the
		/// handlers used below are local functions declared at the end of this method.
		/// </summary>
		protected override void InitForm()
		{
			// The base initialisation runs first and InitializeComponent second, so the designer
			// controls exist before any of them is touched below.
			base.InitForm();

			InitializeComponent();

			// Both info providers are given the same icon resource.
			infoProvider.Icon = Properties.Resources.info1;
			infoProvider2.Icon = Properties.Resources.info1;

			_client = TzClient.Instance;

			// The joker manager is built from the fiscal year's start and end dates and today's
			// date. It is kept in a field and handed to the automatic-text joker dialog that the
			// "..." grid button opens.
			this.jokerManager = new TzDateStringJokerManager(_client.FiscalYear.DateFrom, _client.FiscalYear.DateUntil, DateTime.Today);

			// Copies the client configuration's ESR settings into RFSettings as an exported table
			// before any grid or text box is filled.
			RFSettings.TableESRDetail = _client.ClientCfg.ESRSettings.ToDataTable().Export();

			// Every joker grid gets the same two unsortable columns, keyed "joker" and
			// "description". SetJokerGrid and grid_MouseDoubleClicked read cells by these keys, so
			// renaming a key breaks both filling the grid and inserting jokers.
			var column = grid_DefaultText_Pain001.Columns.Add("joker", "Joker", 50);
			column.CaptionID = 254029;
			column.AllowSort = false;

			column = grid_DefaultText_Pain001.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_ESR.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_ESR.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_Invoice.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_Invoice.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_DefaultText_PrePayment.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_DefaultText_PrePayment.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_Manual.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_Manual.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_PaymentRun.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_PaymentRun.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_LSV.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_LSV.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_defaultText_PAIN008.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_defaultText_PAIN008.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_DefaultText_Recurrent.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_DefaultText_Recurrent.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			column = grid_DefaultText_Valuation.Columns.Add("joker", "Joker", 50);
			column.AllowSort = false;
			column.CaptionID = 254029;

			column = grid_DefaultText_Valuation.Columns.Add("description", "Description", 350);
			column.AllowSort = false;
			column.CaptionID = 254030;

			// Grid configuration is loaded only after both columns have been added to every joker
			// grid.
			this.grid_DefaultText_Pain001.LoadConfig();
			this.grid_defaultText_ESR.LoadConfig();
			this.grid_defaultText_Invoice.LoadConfig();
			this.grid_DefaultText_PrePayment.LoadConfig();
			this.grid_defaultText_LSV.LoadConfig();
			this.grid_defaultText_PAIN008.LoadConfig();
			this.grid_defaultText_Manual.LoadConfig();
			this.grid_defaultText_PaymentRun.LoadConfig();
			this.grid_DefaultText_Recurrent.LoadConfig();
			this.grid_DefaultText_Valuation.LoadConfig();


			// Each list holds the joker attributes read from one joker type. Its entries become
			// the rows of the grid for that text category, one row per attribute.
			List<TzJokerAttribute> invoiceJoker = TzJokerManager.GetJokerAttributes(typeof(TzInvoiceJokers));
			List<TzJokerAttribute> prePaymentJoker = TzJokerManager.GetJokerAttributes(typeof(TzPrePaymentJokers));
			List<TzJokerAttribute> manualPaymentJoker = TzJokerManager.GetJokerAttributes(typeof(TzPaymentJokers));
			List<TzJokerAttribute> paymentRunJoker = TzJokerManager.GetJokerAttributes(typeof(TzPaymentRunJokers));
			List<TzJokerAttribute> dtaJoker = TzJokerManager.GetJokerAttributes(typeof(TzDTAJokers));
			List<TzJokerAttribute> pain001Joker = TzJokerManager.GetJokerAttributes(typeof(TzPAIN001Jokers));
			List<TzJokerAttribute> esrJoker = TzJokerManager.GetJokerAttributes(typeof(TzESRJokers));
			List<TzJokerAttribute> ezagJoker = TzJokerManager.GetJokerAttributes(typeof(TzEZAGJokers));
			List<TzJokerAttribute> lsvJoker = TzJokerManager.GetJokerAttributes(typeof(TzLSVJokers));
			List<TzJokerAttribute> pain008Joker = TzJokerManager.GetJokerAttributes(typeof(TzPAIN008Jokers));
			List<TzJokerAttribute> recurrentJoker = TzJokerManager.GetJokerAttributes(typeof(TzRecurrectTransactionJokers));
			List<TzJokerAttribute> valuationJoker = TzJokerManager.GetJokerAttributes(typeof(TzValuationTransactionJokers));

			// SetJokerGrid clears a grid before filling it, so calling it again for a grid
			// replaces its rows instead of appending to them.
			SetJokerGrid(grid_defaultText_Invoice, invoiceJoker);
			SetJokerGrid(grid_DefaultText_PrePayment, prePaymentJoker);
			SetJokerGrid(grid_DefaultText_Pain001, pain001Joker);
			SetJokerGrid(grid_defaultText_ESR, esrJoker);
			SetJokerGrid(grid_defaultText_Manual, manualPaymentJoker);
			SetJokerGrid(grid_defaultText_PaymentRun, paymentRunJoker);
			SetJokerGrid(grid_defaultText_LSV, lsvJoker);
			SetJokerGrid(grid_defaultText_PAIN008, pain008Joker);
			SetJokerGrid(grid_DefaultText_Recurrent, recurrentJoker);
			SetJokerGrid(grid_DefaultText_Valuation, valuationJoker);

			// ht_Controls maps a record of joker type and index to the text box that holds that
			// default text. Indexes start at 1 within each type and follow the trailing comments;
			// for example, esr with index 4 maps to tb_ESR_WriteOff.
			var record = new TzJokerTypeRecord(TzJokerType.pain001, 1);   //1 BookingText
			ht_Controls.Add(record, tb_pain001_1);

			record = new TzJokerTypeRecord(TzJokerType.lSV, 1);   //1 BookingText
			ht_Controls.Add(record, tb_LSV_1);

			record = new TzJokerTypeRecord(TzJokerType.lSV, 2);   //2 Credit Notice Text
			ht_Controls.Add(record, tb_LSV_2);

			record = new TzJokerTypeRecord(TzJokerType.lSV, 3);   //3 DD Reject Notice Text
			ht_Controls.Add(record, tb_LSV_3);

			record = new TzJokerTypeRecord(TzJokerType.lSV, 4);   //4 No Coverage Notice Text
			ht_Controls.Add(record, tb_LSV_4);

			// This is the only text slot registered for PAIN008.
			record = new TzJokerTypeRecord(TzJokerType.Pain008, 1);
			ht_Controls.Add(record, tb_PAIN008_1);

			record = new TzJokerTypeRecord(TzJokerType.esr, 1);	//1 BookingText
			ht_Controls.Add(record, tb_ESR_Posting);

			record = new TzJokerTypeRecord(TzJokerType.esr, 2);	    //2 Esr_OtherBookingText
			ht_Controls.Add(record, tb_ESR_Other);

			record = new TzJokerTypeRecord(TzJokerType.esr, 3);	    //3 Esr_DiscountText
			ht_Controls.Add(record, tb_ESR_Discount);

			record = new TzJokerTypeRecord(TzJokerType.esr, 4);	    //4 Esr_WriteOffText
			ht_Controls.Add(record, tb_ESR_WriteOff);

			record = new TzJokerTypeRecord(TzJokerType.esr, 5);	    //5 Esr_FeeText
			ht_Controls.Add(record, tb_ESR_Fee);

			record = new TzJokerTypeRecord(TzJokerType.esr, 6);		//6 Esr_DifferenceBookingText
			ht_Controls.Add(record, tb_ESR_Difference);

			record = new TzJokerTypeRecord(TzJokerType.invoice, 1);	//1 Inv_BookingText
			ht_Controls.Add(record, tb_Invoice_1);

			record = new TzJokerTypeRecord(TzJokerType.invoice, 2); //2 Inv_PrintText
			ht_Controls.Add(record, tb_Invoice_2);

			record = new TzJokerTypeRecord(TzJokerType.prepayment, 1);
			ht_Controls.Add(record, tb_PrePayment1);

			record = new TzJokerTypeRecord(TzJokerType.prepayment, 2);
			ht_Controls.Add(record, tb_PrePayment2);

			record = new TzJokerTypeRecord(TzJokerType.manual, 1);	//1 Manual_BookingTextBookingText
			ht_Controls.Add(record, tb_Manual_Posting);

			record = new TzJokerTypeRecord(TzJokerType.manual, 2);	//2 Man_OtherBookingText
			ht_Controls.Add(record, tb_Manual_Other);

			record = new TzJokerTypeRecord(TzJokerType.manual, 3);	//3 Man_DiscountText
			ht_Controls.Add(record, tb_Manual_Discount);

			record = new TzJokerTypeRecord(TzJokerType.manual, 4);	//4 Man_WriteOffText
			ht_Controls.Add(record, tb_Manual_WriteOff);

			record = new TzJokerTypeRecord(TzJokerType.manual, 5);	//5 Man_FeeText
			ht_Controls.Add(record, tb_Manual_Fee);

			record = new TzJokerTypeRecord(TzJokerType.manual, 6);	//6 Man_DifferenceBookingText
			ht_Controls.Add(record, tb_Manual_Difference);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 1);	//1 Run_BookingText
			ht_Controls.Add(record, tb_Run_Posting);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 2);	//2 Run_OtherBookingText
			ht_Controls.Add(record, tb_Run_Other);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 3);	//3 Run_DiscountText
			ht_Controls.Add(record, tb_Run_Discount);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 4);	//4 Run_WriteOffText
			ht_Controls.Add(record, tb_Run_WriteOff);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 5);	//5 Run_FeeText
			ht_Controls.Add(record, tb_Run_Fee);

			record = new TzJokerTypeRecord(TzJokerType.paymentrun, 6);		//6 Run_Difference_BookingText
			ht_Controls.Add(record, tb_Run_Difference);

			// Recurrent transactions and valuations each register two slots: index 1 for the main
			// text and index 2 for the second text box.
			record = new TzJokerTypeRecord(TzJokerType.recurrentTransaction, 1);
			ht_Controls.Add(record, text_Recurrent_Auto);

			record = new TzJokerTypeRecord(TzJokerType.recurrentTransaction, 2);
			ht_Controls.Add(record, text_Recurrent_Back);

			record = new TzJokerTypeRecord(TzJokerType.valuation, 1);
			ht_Controls.Add(record, text_Valuation);

			record = new TzJokerTypeRecord(TzJokerType.valuation, 2);
			ht_Controls.Add(record, text_Valuation_Back);


			// All joker grids share one double-click handler. That handler picks the grid to read
			// from the tree panel that is currently selected, not from the sender.
			this.grid_defaultText_PAIN008.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_DefaultText_Recurrent.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_defaultText_Invoice.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_DefaultText_PrePayment.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_defaultText_Manual.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_defaultText_PaymentRun.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_DefaultText_Pain001.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_defaultText_ESR.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_defaultText_LSV.MouseDoubleClicked += grid_MouseDoubleClicked;
			this.grid_DefaultText_Valuation.MouseDoubleClicked += grid_MouseDoubleClicked;

			// Every mapped text box records itself as the insertion target when it loses focus.
			// Clicking into a joker grid takes focus away, so the box the user was just editing
			// becomes lastSelectedTextBox.
			this.tb_Invoice_1.Leave += textBox_Leave;
			this.tb_Invoice_2.Leave += textBox_Leave;
			this.tb_PrePayment1.Leave += textBox_Leave;
			this.tb_PrePayment2.Leave += textBox_Leave;
			this.tb_pain001_1.Leave += textBox_Leave;
			this.tb_LSV_1.Leave += textBox_Leave;
			this.tb_LSV_2.Leave += textBox_Leave;
			this.tb_LSV_3.Leave += textBox_Leave;
			this.tb_LSV_4.Leave += textBox_Leave;
			this.tb_PAIN008_1.Leave += textBox_Leave;
			this.tb_ESR_Posting.Leave += textBox_Leave;
			this.tb_ESR_Other.Leave += textBox_Leave;
			this.tb_ESR_Discount.Leave += textBox_Leave;
			this.tb_ESR_WriteOff.Leave += textBox_Leave;
			this.tb_ESR_Fee.Leave += textBox_Leave;
			this.tb_ESR_Difference.Leave += textBox_Leave;
			this.tb_Manual_Posting.Leave += textBox_Leave;
			this.tb_Manual_Other.Leave += textBox_Leave;
			this.tb_Manual_Discount.Leave += textBox_Leave;
			this.tb_Manual_WriteOff.Leave += textBox_Leave;
			this.tb_Manual_Fee.Leave += textBox_Leave;
			this.tb_Manual_Difference.Leave += textBox_Leave;
			this.tb_Run_Posting.Leave += textBox_Leave;
			this.tb_Run_Other.Leave += textBox_Leave;
			this.tb_Run_Discount.Leave += textBox_Leave;
			this.tb_Run_WriteOff.Leave += textBox_Leave;
			this.tb_Run_Fee.Leave += textBox_Leave;
			this.tb_Run_Difference.Leave += textBox_Leave;
			this.text_Recurrent_Back.Leave += textBox_Leave;
			this.text_Recurrent_Auto.Leave += textBox_Leave;
			this.text_Valuation.Leave += textBox_Leave;
			this.text_Valuation_Back.Leave += textBox_Leave;


			// The three automatic-text columns are added between BeginUpdate and EndUpdate, so the
			// grid is not redrawn after each addition.
			this.grid_AutoText.BeginUpdate();
			column = new TzColumn("name", "Name")
			{
				Width = 60,
				CaptionID = 118930
			};
			this.grid_AutoText.Columns.Add(column);

			column = new TzColumn("text", "Text")
			{
				Width = 190,
				CaptionID = 118931
			};
			this.grid_AutoText.Columns.Add(column);

			// The third column has an empty caption and uses a "..." button as its edit control,
			// which opens the joker dialog for the selected row.
			column = new TzColumn("edit", "")
			{
				Width = 20
			};
			TzGridButton gridButton = new TzGridButton();
			gridButton.Text = "...";
			// The button reads the trimmed text of the selected row and opens the joker dialog. On
			// OK it writes the new text into the row, then calls the same before-edit and
			// after-edit handlers that a direct edit in the grid triggers.
			gridButton.Click += (s, e) =>
			{
				string autoText = this.grid_AutoText.SelectedRow["text"].StringTrimValue;
				using (var form = new TzFormAutomaticTextsJoker(jokerManager))
				{
					form.AutoText = autoText;
					if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
						return;
					// A new GridEventArgs is created here to receive the Cancel flag that the
					// before-edit handler may set.
					GridEventArgs args = new GridEventArgs();
					this.grid_AutoText.SelectedRow["text"].Value = form.AutoText;
					this.grid_AutoText_BeforeRowEdited(args, this.grid_AutoText.SelectedRow, "text");
					// If the before-edit handler rejects the text, the previous text is written
					// back and the after-edit handler is skipped, so the row never keeps a
					// rejected value.
					if (args.Cancel)
					{
						this.grid_AutoText.SelectedRow["text"].Value = autoText;
						return;
					}
					this.grid_AutoText_AfterRowEdited(this.grid_AutoText.SelectedRow, "text");
				}
			};
			column.EditControl = gridButton;
			this.grid_AutoText.Columns.Add(column);

			this.grid_AutoText.EndUpdate();

			this.grid_AutoText.BeforeRowCreated += grid_AutoText_BeforeRowCreated;
			this.grid_AutoText.BeforeRowEdited += grid_AutoText_BeforeRowEdited;
			// Before rows are deleted, their IDs are sent to the server with the SetAutomaticTexts
			// command. Each ID is read from the row's Tag, cast to int, and added to an "AutoText"
			// table; deleting rows tagged 7 and 9, for example, sends two rows. Any result other
			// than OK cancels the deletion, so the grid keeps rows the server did not remove.
			this.grid_AutoText.BeforeRowsDeleted += (GridRowsEventArgs args, TzRow[] rows) =>
			{
				using (TzQuery query = new TzQuery(TzCommand.SetAutomaticTexts))
				{
					DataTable table = query.DS.Tables.Add();
					table.TableName = "AutoText";
					var col = table.Columns.Add("autoTextID", typeof(int));
					foreach (TzRow row in rows)
					{
						int id = (int)row.Tag;
						table.Rows.Add(new object[] { id });
					}
					using (var result = this._client.ProcessQuery(query))
					if (result.Result != TzCommandError.OK)
					{
						args.Cancel = true;
					}
				}
			};

			this.grid_AutoText.SelectedIndexChanged += this.grid_AutoText_SelectedIndexChanged;
			this.grid_AutoText.AfterRowEdited += this.grid_AutoText_AfterRowEdited;

			// The export dialog is restricted to choosing other clients. Empty GUIDs are skipped,
			// and if no target client remains, nothing is sent.
			this.btn_CopyToOtherClientsAutoText.Click += async (sender, e) =>
			{
				using (var form = new TzFormDataViewExport())
				{
					form.SetExportToOtherClientsOnly();
					if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
					{
						return;
					}
					using (TzQuery sendQuery = new TzQuery(this, TzCommand.SendAutomaticTexts))
					{
						var clientDestinationDt = sendQuery.DS.Tables.Add();
						clientDestinationDt.TableName = "Client";
						clientDestinationDt.Columns.Add("GUID", typeof(Guid));
						foreach (Guid item in form.list_ClientGuid)
						{
							if (item != Guid.Empty)
							{
								clientDestinationDt.Rows.Add(new object[] { item });
							}
						}

						if (clientDestinationDt.Rows.Count == 0) return;
						// _taskId is set before the await so that Cancel can abort this task while
						// it runs. It is reset to Guid.Empty as soon as the await completes,
						// whatever the result.
						_taskId = sendQuery.CmdGUID;
						using (TzQuery result = await this._client.TaskQuery(sendQuery, ExecuteOptions: null))
						{
							this._taskId = Guid.Empty;
							// The form may have been closed while the task was awaited, so
							// IsDisposed is checked before anything else happens.
							if (this.IsDisposed || result.Result != TzCommandError.OK)
							{
								return;
							}
						}
					}
				}
			};

			// Switching tree panels clears the insertion target, so a joker cannot be inserted
			// into a text box on a panel that is no longer shown.
			tvp.AfterSelectedChanged += (object sender, TreeViewEventArgs e) =>
			{
				lastSelectedTextBox = null;
			};
			this.btn_ReminderTexts.Click += async (sender, e) =>
			{
				// The button stays disabled while the default reminder texts are being fetched. It
				// is enabled again only after an OK result on a form that is still open.
				using (TzQuery query = new TzQuery(this, this, TzCommand.GetDefaultReminderTexts))
				{
					this._taskId = query.CmdGUID;
					this.btn_ReminderTexts.Enabled = false;
					using (TzQuery result = await this._client.TaskQuery(query, ExecuteOptions: null))
					{
						this._taskId = Guid.Empty;
						if (this.IsDisposed || result.Result != TzCommandError.OK)
						{
							return;
						}
						this.btn_ReminderTexts.Enabled = true;

						// check already saved window data
						DataTable dtWindow = null;
						// Once the reminder dialog has been confirmed, its two flags are passed
						// back from drDefault in a one-row "IsDefault" table, so the dialog
						// reopens with them. Before the first confirmation, null is passed.
						if (isReminderWindowAlreadySaved)
						{
							dtWindow = new DataTable("IsDefault");
							dtWindow.Columns.Add("inclAddressInReport", typeof(bool));
							dtWindow.Columns.Add("isLeftPosition", typeof(bool));
							dtWindow.Rows.Add(drDefault["inclAddressInReport"].Value,
								drDefault["isLeftPosition"].Value);
						}

						using (var form = new TzFormReminderTexts(result.DS, false, dtWindow))
						{
							if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
							{
								return;
							}
							// Confirming the dialog marks the reminder settings as saved and
							// copies the dialog's two flags into drDefault, where the next opening
							// will read them.
							isReminderWindowAlreadySaved = true;
							drDefault["inclAddressInReport"].Value = form.inclAddressInReport;
							drDefault["isLeftPosition"].Value = form.isLeftPosition;
						}
					}
				}
			};

			// The link label starts empty and then shows the trimmed Name1 of the selected party.
			// Clicking it opens the properties of the party button edit.
			this.ll_DebtorPartyInfo.Text = string.Empty;
			this.ll_DebtorPartyInfo.LinkClicked += (s, e) =>
			{
				be_Parties.ShowProperties();
			};

			this.be_Parties.SelectedItemChanged += (sender, e) =>
			{
				if (be_Parties.SelectedItem == null)
				{
					this.ll_DebtorPartyInfo.Text = string.Empty;
					return;
				}
				this.ll_DebtorPartyInfo.Text = be_Parties.SelectedItem[TzPartyFilter.Name1].StringTrimValue;
			};

			//fields with button edit
			be_Parties.EditStyle = TableButtonEditStyle.AccountTransaction;
			// All of these button-edit fields use the same account-transaction edit style.
			be_RoundingAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_ShippingAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_ChargeAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_DiscountAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_DebtorDiscount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_DebtorWriteOff.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_CreditorDiscount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_CreditorWriteOff.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_DefferalAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_AccrualAccount.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_Debit.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_Credit.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_Fee.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_CamtKasse.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_CamtCost.EditStyle = TableButtonEditStyle.AccountTransaction;
			be_CamtRevenue.EditStyle = TableButtonEditStyle.AccountTransaction;

			// An index of -1 means no client is selected and is ignored. Otherwise, after the user
			// confirms, the chosen client's GUID is sent in a one-row "DefaultsSettings" table
			// with RequestClientDefaults. On OK the returned data is passed to Fill with true;
			// answering No leaves the form unchanged.
			this.cmb_Clients.SelectedIndexChanged += (s, e) =>
			{
				if (cmb_Clients.SelectedIndex == -1)
					return;
				if (MessageBox.Show(this, TzLocalization.CreateText(284019, "Are you sure that you want to overwrite defaults from selected client?"),
																						TzLocalization.CreateText(520040, "Warning"),
																						System.Windows.Forms.MessageBoxButtons.YesNo,
																						System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
				{
					Guid sourceClientGuid = ((DradaVel.Client)this.cmb_Clients.SelectedItem).GUID;

					DataTable dt = new DataTable("DefaultsSettings");
					dt.Columns.Add("sourceClientGuid", typeof(Guid));
					dt.Rows.Add(new object[] { sourceClientGuid });

					using (TzQuery query = new TzQuery(TzCommand.RequestClientDefaults))
					{
						query.DS.Tables.Add(dt);
						using (TzQuery result = this._client.ProcessQuery(query))
						{
							if (result.Result == IxtaVik.TzCommandError.OK)
								Fill(result.DS, true);
						}
					}
				}
			};

			this.btn_OK.Click += (s, e) =>
			{
				Save();
			};
			// While a task query is running, _taskId is not empty; Cancel then aborts that query
			// and sets DialogResult to None so the form stays open. When no task is running,
			// Cancel closes the form.
			this.btn_Cancel.Click += (s, e) =>
			{
				if (this._taskId != Guid.Empty)
				{
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					this._client.AbortQuery(this._taskId);
					return;
				}
				Close();
			};

			// Builds one row per attribute, holding its code and description, and adds all the
			// rows with a single AddRange. EndUpdate is in finally, so the grid leaves update mode
			// even if building a row throws. An empty list leaves the grid empty.
			void SetJokerGrid(TzGrid jokerGrid, List<TzJokerAttribute> attributes)
			{
				jokerGrid.BeginUpdate();
				jokerGrid.ClearRows();
				try
				{
					List<TzRow> jokerRows = new List<TzRow>();
					foreach (TzJokerAttribute attribute in attributes)
					{
						TzRow jokerRow = jokerGrid.NewRow();
						jokerRow["joker"].Value = attribute.Code;
						jokerRow["description"].Value = attribute.Description;
						jokerRows.Add(jokerRow);
					}
					jokerGrid.Rows.AddRange(jokerRows);
				}
				finally
				{
					jokerGrid.EndUpdate();
				}
			}

			void grid_MouseDoubleClicked(object sender, EventArgs e)
			{
				// The invoice grid is the fallback when the selected panel matches none of the
				// listed panels.
				TzGrid jokerGrid = grid_defaultText_Invoice;
				ScrollableControl selectedPanel = tvp.SelectedPanel;
				if (esr_payment == selectedPanel)
					jokerGrid = grid_defaultText_ESR;
				else if (pain001 == selectedPanel)
					jokerGrid = grid_DefaultText_Pain001;
				else if (payment_run == selectedPanel)
					jokerGrid = grid_defaultText_PaymentRun;
				else if (manual_payment == selectedPanel)
					jokerGrid = grid_defaultText_Manual;
				else if (lsv_payment == selectedPanel)
					jokerGrid = grid_defaultText_LSV;
				else if (pain008 == selectedPanel)
					jokerGrid = grid_defaultText_PAIN008;
				else if (prepayment == selectedPanel)
					jokerGrid = grid_DefaultText_PrePayment;
				else if (automatic_transaction == selectedPanel)
					jokerGrid = grid_DefaultText_Recurrent;
				else if (valuation == selectedPanel)
					jokerGrid = grid_DefaultText_Valuation;

				TzRow selectedRow = jokerGrid.SelectedRow;
				// Nothing is inserted unless a joker row is selected and a text box has lost focus
				// since the last panel change. The code is wrapped in brackets and replaces the
				// box's current selection, or is inserted at the caret; a code of Date, for
				// example, becomes "[Date]".
				if (selectedRow != null && lastSelectedTextBox != null)
				{
					string jokerText = "[" + (string)selectedRow["joker"].Value + "]";
					lastSelectedTextBox.SelectedText = jokerText;
				}
			}

			void textBox_Leave(object sender, EventArgs e)
			{
				// The "as" cast yields null if the sender is not a TzTextBox, which clears the
				// insertion target.
				lastSelectedTextBox = sender as TzTextBox;
			}
		}
	}
}
