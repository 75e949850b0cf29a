/*
 * Defines a grid data view over payable invoices and the context-menu actions that act on the
 * selected rows. InitSchema lays out read-only columns for the invoice data-view items and a
 * boolean filter on the open flag. DoneSchema disposes the controls kept in fields after the base
 * cleanup has run. InitGrid and the right-click hook add release, unrelease and payment-order menu
 * items. Release sends the selected invoice IDs to the server and reloads the view when the reply
 * is OK. CreatePaymentOrder asks the server for a payment template covering the selected invoices
 * that still have a positive balance, loads it into the transaction form, and opens the
 * payment-order form for the saved payment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// Specialises TzInvoiceDVManager for payables: it supplies the editor types, the open-flag
	/// item, the column layout and the payables-only menu actions.
	/// </summary>
	public class TzPayablesInvoiceDVManager : TzInvoiceDVManager
	{
		/// <summary>
		/// Edit controls created in InitSchema are kept in fields so that DoneSchema can dispose
		/// and clear them, since Schema only receives the column objects.
		/// </summary>
		private TzGridNumberEdit ne_invoiceNum;
		private TzGridDatePicker dp_Date;
		private TzGridDatePicker dp_DueDate;
		private TzGridDatePicker dp_LatPaymentDate;
		private TzGridNumberEdit ne_Amount;
		private TzGridNumberEdit ne_Open;
        private TzGridNumberEdit ne_OpenAfterConfirmation;
        private TzGridNumberEdit ne_AmountFC;
		private TzGridNumberEdit ne_OpenFC;
        private TzGridNumberEdit ne_OpenFCAfterConfirmation;
        private TzGridNumberEdit ne_Rate;
		private TzBoolFilter boolFilter;
		private TzGridDatePicker gdp_ModifyDate;
		private TzGridCheckBox chb_isAuthorized;
		private TzGridCheckBox chb_isDeleted;
		/// <summary>
		/// Kept as a field, unlike the release items, because OnGridBeforeMouseRightButtonDown
		/// shows or hides it on every right-click.
		/// </summary>
		private TzMenuItem mi_CreatePaymentOrder;

        /// <summary>
        /// Fixes the data view kind to DATAVIEW_PAYABLE_INVOICE and passes mode, initial state and
        /// the auto-load flag to the base unchanged.
        /// </summary>
        public TzPayablesInvoiceDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState = TzDVStateEnum.DV_SS_NORMAL, bool autoGetDataView = true)
           : base(ui, TzDataViewEnum.DATAVIEW_PAYABLE_INVOICE, mode, initState, autoGetDataView) { }

        /// <summary>
        /// Payables-specific editor types that this class reports to the base invoice manager.
        /// </summary>
        public override TzTransactionEditorType TransactionEditorType => TzTransactionEditorType.PAYABLE_INVOICES;
        public override TzTransactionEditorType PrepaymentEditorType => TzTransactionEditorType.SUPPLIER_PREPAYMENT;
        /// <summary>
        /// Same data-view item that the boolean filter is registered on at the end of InitSchema.
        /// </summary>
        public override TzDataViewItem IsOpenItem => DataView[TzPayablesInvoiceDataView.TZ_PINV_IS_OPEN];

        protected override void InitSchema()
		{
            // gbe_Account and gcb_Currency, used for the account and currency columns below, are
            // inherited members and are not created in this method.
            base.InitSchema();

			// Integer input type, so the invoice number is handled as a whole number rather than
			// as a currency amount.
			ne_invoiceNum = new TzGridNumberEdit { InputType = TzInputType.TZC_INTEGER };

            TzColumn col = new TzColumn("invoiceNum", "Invoice#");
			col.EditControl  = ne_invoiceNum;
			col.Width		 = 50;
			// Every column in this schema is read-only except the Link button column, which sets
			// AllowEdit to true.
			col.AllowEdit	 = false;
			col.TextAlign	 = HorizontalAlignment.Right;
			col.CaptionID    = 46500;
			Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_INVOICE_NUM, col);

			col = new TzColumn("freeInvoiceNum", "Free #"); // svobodnyj n.
			col.Width		 = 50;
			col.AllowEdit	 = false;
			col.CaptionID    = 46515;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_FREE_INVOICE_NUM, col);
			col.Visible = false;

			col = new TzColumn("partyShortName", "Party");
			col.AllowEdit	 = false;
			col.Width 		 = 65;
			col.CaptionID    = 46501;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PARTY_SHORT_NAME, col);

			col = new TzColumn("partyName", "Party Name");
			col.AllowEdit	 = false;
			col.Width 		 = 80;
			col.CaptionID    = 46574;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PARTY_NAME, col);

			col = new TzColumn("partyNum", "Party#");
			col.AllowEdit	 = false;
			col.Width 		 = 45;
			col.TextAlign	 = HorizontalAlignment.Right;
			col.CaptionID    = 46502;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PARTY_NUM, col);

			col = new TzColumn("freePartyNum", "Party Free#");
			col.Width 		= 50;
			col.AllowEdit	= false;
			col.CaptionID   = 46570;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_FREE_PARTY_NUM, col);
			col.Visible = false;

			// Each date column gets its own picker instance. The same pattern is used for due
			// date, modify date and last payment date.
			dp_Date = new TzGridDatePicker();
			col = new TzColumn("invoiceDate", "Date");
			col.AllowEdit		= false;
			col.Width			= 70;
			col.EditControl		= dp_Date;
			col.CaptionID       = 46503;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_DATE, col);

			dp_DueDate = new TzGridDatePicker();
			col = new TzColumn("dueDate", "DueDate");
			col.Width			= 70;
			col.AllowEdit		= false;
			col.EditControl		= dp_DueDate;
			col.CaptionID       = 46504;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_DUE_DATE, col);

			col = new TzColumn("payTermCode", "PayTerm");
			col.Width 			= 40;
			col.AllowEdit		= false;
			col.CaptionID 		= 46505;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PAY_TERM_CODE, col);

			col = new TzColumn("accountCode", "Acc.");
			col.Width 			= 60;
			col.AllowEdit		= false;
			col.TextAlign		= HorizontalAlignment.Center;
			col.CaptionID 		= 46506;
			// Reuses the inherited account control instead of creating a new editor for this
			// column.
			col.EditControl     = gbe_Account;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_ACCOUNT_CODE, col);

			col = new TzColumn("text", "Text");
			col.Width 			= 210;
			col.AllowEdit		= false;
			col.CaptionID 		= 46507;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_TEXT, col);

			// Total, open, FC and after-confirmation amount columns all use the currency input
			// type and right alignment.
			ne_Amount = new TzGridNumberEdit { InputType = TzInputType.TZC_CURRENCY };
			col = new TzColumn("totalAmount", "Amount");
			col.Width 			= 80;
			col.AllowEdit		= false;
			col.TextAlign 		= HorizontalAlignment.Right;
			col.EditControl     = ne_Amount;
			col.CaptionID 		= 46509;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_TOTAL_AMOUNT, col);

			ne_Open         = new TzGridNumberEdit { InputType = TzInputType.TZC_CURRENCY };
			col = new TzColumn("balance", "Open");
			col.Width 			= 80;
			col.AllowEdit		= false;
			col.TextAlign 		= HorizontalAlignment.Right;
			col.EditControl     = ne_Open;
			col.CaptionID 		= 46511;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_BALANCE, col);

			col = new TzColumn("currencyCode", "Curr.");
			col.Width 			= 40;
			col.AllowEdit		= false;
			col.CaptionID 		= 46508;
			// Reuses the inherited currency control, as the account column does with gbe_Account.
			col.EditControl     = gcb_Currency;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_CURRENCY_CODE, col);

			ne_AmountFC = new TzGridNumberEdit { InputType = TzInputType.TZC_CURRENCY };
			col = new TzColumn("totalAmountFC", "AmountFC");
			col.Width 			= 80;
			col.AllowEdit		= false;
			col.TextAlign 		= HorizontalAlignment.Right;
			col.EditControl     = ne_AmountFC;
			col.CaptionID 		= 46510;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_TOTAL_AMOUNT_FC, col);

			ne_OpenFC = new TzGridNumberEdit	{ InputType = TzInputType.TZC_CURRENCY };
			col = new TzColumn("balanceFC", "OpenFC");
			col.Width 			= 80;
			col.AllowEdit		= false;
			col.TextAlign 		= HorizontalAlignment.Right;
			col.EditControl     = ne_OpenFC;
			col.CaptionID 		= 46512;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_BALANCE_FC, col);

			// Exchange rate uses the secondary-currency input type, unlike the amount columns,
			// which use TZC_CURRENCY.
			ne_Rate = new TzGridNumberEdit { InputType = TzInputType.TZC_SECONDARY_CURRENCY };
			col = new TzColumn("exchangeRate", "Exch. Rate");
			col.Width 			= 40;
			col.AllowEdit		= false;
			col.EditControl     = ne_Rate;
			col.CaptionID 		= 46513;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_EXCHANGE_RATE, col);

			col = new TzColumn("inPaymentRunNum", "In PaymentRun#");
			col.AllowEdit		= false;
			col.Width 			= 50;
			col.TextAlign		= HorizontalAlignment.Right;
			col.CaptionID 		= 46580;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PAYMENT_RUN_ID, col);

            col = new TzColumn("docNum", "Doc.#");
            col.AllowEdit = false;
            col.Width = 50;
            col.TextAlign = HorizontalAlignment.Right;
            col.CaptionID = 34601;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_DOC_NUM, col);

            gdp_ModifyDate = new TzGridDatePicker();
			col = new TzColumn("modifyDate", "Modify Date");
			col.Width			= 75;
			col.AllowEdit		= false;
			col.EditControl		= gdp_ModifyDate;
			col.CaptionID       = 3071;
			col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_MODIFY_DATE, col);

			col = new TzColumn("userName", "UserName");
			col.Width			= 75;
			col.AllowEdit		= false;
			col.CaptionID       = 3072;
			col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_USER_NAME, col);

            chb_isAuthorized = new TzGridCheckBox();
			col = new TzColumn("isAuthorized", "Is Authorized");
			col.Width			= 25;
			col.AllowEdit		= false;
			col.CaptionID       = 3073;
			col.Visible = false;
			col.EditControl		= chb_isAuthorized;
			Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_IS_AUTHORIZED, col);

			col = new TzColumn("authorizerName", "Authorizer");
			col.Width			= 75;
			col.AllowEdit		= false;
			col.CaptionID       = 3074;
			col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_AUTHORIZER_NAME, col);

			col = new TzColumn("barCode", "Barcode");
			col.Width 			= 80;
			col.AllowEdit		= false;
			col.CaptionID 		= 46571;
			col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_BAR_CODE, col);

			col = new TzColumn("payslipCode", "Payslip Code");
			col.Width 			= 176;
			col.AllowEdit		= false;
			col.CaptionID 		= 107409;
			col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_PAYSLIP_CODE, col);

            col = new TzColumn("remarks", "Remarks");
            col.Width = 80;
            col.AllowEdit = false;
            col.CaptionID = 107459;
            col.Visible = false;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_REMARKS, col);

            // The after-confirmation balances, in base currency and FC, are hidden by default, as
            // are the audit columns above them (modify date, user, authorization).
            ne_OpenAfterConfirmation = new TzGridNumberEdit { InputType = TzInputType.TZC_CURRENCY };
            col = new TzColumn("notConfirmedBalance", "Open after confirmation");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = ne_OpenAfterConfirmation;
            col.Visible = false;
            col.CaptionID = 46581;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_NOT_CONFIRMED_BALANCE, col);

            ne_OpenFCAfterConfirmation = new TzGridNumberEdit { InputType = TzInputType.TZC_CURRENCY };
            col = new TzColumn("notConfirmedBalanceFC", "Open FC after confirmation");
            col.Width = 80;
            col.AllowEdit = false;
            col.TextAlign = HorizontalAlignment.Right;
            col.EditControl = ne_OpenFCAfterConfirmation;
            col.Visible = false;
            col.CaptionID = 46582;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_NOT_CONFIRMED_BALANCE_FC, col);

            chb_isDeleted = new TzGridCheckBox();
            col = new TzColumn("isDeleted", "Is Deleted");
            col.Width = 25;
            col.AllowEdit = false;
            col.CaptionID = 46583;
            col.Visible = false;
            col.EditControl = chb_isDeleted;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_IS_DELETED, col);

            dp_LatPaymentDate = new TzGridDatePicker();
            col = new TzColumn("lastPaymentDate", "Last Payment Date");
            col.Width = 70;
            col.AllowEdit = false;
            col.EditControl = dp_LatPaymentDate;
            col.CaptionID = 46586;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_LAST_PAYMENT_DATE, col);

            // Link column: clicks on the picture button go to btn_Open_Click, an inherited
            // handler, not to any method in this class. It is registered through a TzSchemaItem
            // instead of the key-and-column overload used elsewhere.
            TzGridBooleanPictureButton btnLink = new TzGridBooleanPictureButton();
            btnLink.Click += btn_Open_Click;
            btnLink.Image = Properties.Resources.attachment.ToBitmap();
            btnLink.Text = "Link";
            col = new TzColumn("hasDocument", "Link");
            col.Width = 26;
            col.AllowEdit = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.EditControl = btnLink;
            col.CaptionID = 46589;
            Schema.Add(new TzSchemaItem(TzPayablesInvoiceDataView.TZ_PINV_HAS_DOCUMENT, col));

            // The accrual and valuation check boxes are local variables, not fields, so DoneSchema
            // has no reference to them.
            TzGridCheckBox chbHasAccrual = new TzGridCheckBox();
            col = new TzColumn("hasAccrual", "Has Accrual");
            col.Width = 25;
            col.AllowEdit = false;
            col.CaptionID = 46590;
            col.Visible = false;
            col.EditControl = chbHasAccrual;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_HAS_ACCRUAL, col);

            TzGridCheckBox chbHasValuation = new TzGridCheckBox();
            col = new TzColumn("hasValuation", "Has FC Valuation");
            col.Width = 25;
            col.AllowEdit = false;
            col.CaptionID = 46591;
            col.Visible = false;
            col.EditControl = chbHasValuation;
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_HAS_VALUTATION, col);

            col = new TzColumn("isConfirmed", "IsConfirmed");
            col.Width = 25;
            col.AllowEdit = false;
            col.CaptionID = 34622;
            col.Visible = false;
            // The check-box editor is created inline and is not kept anywhere in this class.
            col.EditControl = new TzGridCheckBox();
            Schema.Add(TzPayablesInvoiceDataView.TZ_PINV_IS_CONFIRMED, col);

            // The open flag gets a boolean filter instead of a grid column. The third argument is
            // passed alongside the filter in place of a column caption.
            boolFilter = new TzBoolFilter();
			Schema.Add(new TzSchemaItem(TzPayablesInvoiceDataView.TZ_PINV_IS_OPEN, boolFilter, 258501));
		}

		protected override void DoneSchema()
		{
            // The base cleanup runs first. Each field is then disposed and set to null, so a
            // repeated call skips every block here because all the fields are already null.
            base.DoneSchema();

			if (ne_invoiceNum != null)
			{
				ne_invoiceNum.Dispose();
				ne_invoiceNum = null;
			}
			if (dp_Date != null)
			{
				dp_Date.Dispose();
				dp_Date = null;
			}
			if (dp_DueDate != null)
			{
				dp_DueDate.Dispose();
				dp_DueDate = null;
			}
			if (ne_Amount != null)
			{
				ne_Amount.Dispose();
				ne_Amount = null;
			}
			if (ne_Open != null)
			{
				ne_Open.Dispose();
				ne_Open = null;
			}
			if (ne_AmountFC != null)
			{
				ne_AmountFC.Dispose();
				ne_AmountFC = null;
			}
			if (ne_OpenFC != null)
			{
				ne_OpenFC.Dispose();
				ne_OpenFC = null;
			}
			if (ne_Rate != null)
			{
				ne_Rate.Dispose();
				ne_Rate = null;
			}
			if (gdp_ModifyDate != null)
			{
				gdp_ModifyDate.Dispose();
				gdp_ModifyDate = null;
			}
			if (boolFilter != null)
			{
				boolFilter.Dispose();
				boolFilter = null;
			}
			if (chb_isAuthorized != null)
			{
				chb_isAuthorized.Dispose();
				chb_isAuthorized = null;
			}
			if (chb_isDeleted != null)
			{
				chb_isDeleted.Dispose();
				chb_isDeleted = null;
			}
		}

        protected override void InitGrid()
		{
			// Release and Unrelease share one method. The delegates pass true or false and carry
			// no other state.
			TzMenuItem menuItem = new TzMenuItem();
			TzLocalization.Localize(menuItem, "ID_RELEASE");
            menuItem.Click += delegate { Release(true); };

            TzMenuItem miUnrelease = new TzMenuItem();
			TzLocalization.Localize(miUnrelease, "ID_UNRELEASE");
            miUnrelease.Click += delegate { Release(false); };

            mi_CreatePaymentOrder = new TzMenuItem();
			mi_CreatePaymentOrder.Text = "Create payment order";
            TzLocalization.Localize(mi_CreatePaymentOrder, "ID_CREATE_PAYMENT_ORDER");
            mi_CreatePaymentOrder.Click += delegate { CreatePaymentOrder(); };
            // The separator, unrelease, release and separator items are all added before
            // base.InitGrid runs. All of them are tied to MULTIPLE_SELECTED_ROWS.
            Grid.AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.MULTIPLE_SELECTED_ROWS);

            Grid.AddMenuItem(miUnrelease, TzContextMenuItemEnabled.MULTIPLE_SELECTED_ROWS);
            Grid.AddMenuItem(menuItem, TzContextMenuItemEnabled.MULTIPLE_SELECTED_ROWS);

            Grid.AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.MULTIPLE_SELECTED_ROWS); 
            
            // The payment-order item is added only after base.InitGrid, and it is given the
            // inherited mi_PayInvoices item as its third argument.
            base.InitGrid();
            Grid.AddMenuItem(mi_CreatePaymentOrder, TzContextMenuItemEnabled.MULTIPLE_SELECTED_ROWS, mi_PayInvoices);
            
        }

        /// <summary>
        /// The base handler runs first. The payment-order item is then enabled and shown only when
        /// at least one row is selected, so with zero selected rows it is both hidden and disabled.
        /// </summary>
        protected override void OnGridBeforeMouseRightButtonDown()
        {
            base.OnGridBeforeMouseRightButtonDown();

            bool isRows = Grid.SelectedRows.Length > 0;
            mi_CreatePaymentOrder.Enabled = isRows;
            mi_CreatePaymentOrder.Visible = isRows;
        }

        /// <summary>
        /// Sends one release (true) or unrelease (false) request for all selected rows, then
        /// reloads the view if the server reply passes TzIxtaVikHelper.OK.
        /// </summary>
        private void Release(bool release)
		{
			// Stores the GUID of the first selected invoice in the inherited lastTransactionID
			// before the request is sent.
			if ((Grid.SelectedRows.Length > 0) && (Grid.SelectedRows[0].Tag != null))
			{
				TzInvoiceDataRow invoice = Grid.SelectedRows[0].Tag as TzInvoiceDataRow;
				lastTransactionID = invoice.Guid;
			}

			// The IDs are collected from every selected row, not only the first. For example,
			// three selected rows give three IDs.
			List<Guid> ids = new List<Guid>();
			foreach (TzRow row in Grid.SelectedRows)
			{
				TzDataRow invoise = row.Tag as TzDataRow;
				ids.Add(invoise.Guid);
			}

            // The request carries two tables. "Settings" holds a single boolean row with the
            // release flag, and "Invoice" holds one invoiceID row per collected ID. For example,
            // unrelease on three rows sends false plus three invoice rows. The using block
            // disposes the query after the reply is handled.
            using (TzQuery query = new TzQuery(TzCommand.TZ_CMD_RELEASE_PAYABLE_INVOICE))
			{
				DataTable table = query.DS.Tables.Add("Settings");
				table.Columns.Add("release", typeof(Boolean));
				table.Rows.Add(release);

				DataTable table1 = query.DS.Tables.Add("Invoice");
				table1.Columns.Add("invoiceID", typeof(Guid));
                foreach (Guid id in ids)
                {
                    DataRow row = table1.NewRow();
                    row["invoiceID"] = id;
                    table1.Rows.Add(row);
                }

				if (TzIxtaVikHelper.OK(netClient.Query(query)))
				{
					// Reloads the view only after a successful reply. On failure the grid keeps
					// its current rows.
					GetDataView(false);
				}
			}
		}

        /// <summary>
        /// Builds a payment-template request from the selected invoices, checks with the user about
        /// invoices that have nothing left to pay, then loads the template into the shared
        /// transaction form. On save, the form hands over to InstantPaymentOrder.
        /// </summary>
        private void CreatePaymentOrder()
        {
            using (TzQuery itemQuery = new TzQuery(this, TzCommand.TZ_CMD_GET_PAYMENT_TEMPLATE))
            {
                // The shared transaction form is switched to the PAYMENT_T editor before any
                // request is made. This happens even when the method later returns early.
                TzTransactionForm formTr = netClient.FormTransaction;
                formTr.TransactionEditorType = TzTransactionEditorType.PAYMENT_T;

                DataTable tbParam = itemQuery.DS.Tables.Add("Transaction");
                tbParam.Columns.Add("withAdditionalData", typeof(bool));
                tbParam.Columns.Add("paymentTransactionTypeFID", typeof(int));

                DataRow row = tbParam.NewRow();
                // Whether extra data is requested comes from the client cache entry for the
                // PAYMENT_T editor type.
                row["withAdditionalData"] = netClient.GetCache(TzTransactionEditorType.PAYMENT_T).isNeedData;
                row["paymentTransactionTypeFID"] = 3;
                tbParam.Rows.Add(row);

                DataTable tbInvoices = itemQuery.DS.Tables.Add("Invoice");
                tbInvoices.Columns.Add("invoiceID", typeof(Guid));

                List<TzDataRow> noDebtInvoices = new List<TzDataRow>();

                // Splits the selection by foreign-filter balance. Rows with a balance of zero or
                // less go to noDebtInvoices, and the rest go into the request. For example,
                // balances 100, 0 and -5 give one invoice row and two no-debt invoices.
                foreach (TzRow r in Grid.SelectedRows)
                {
                    TzInvoiceDataRow invoice = (TzInvoiceDataRow)r.Tag;
                    if (invoice[TzInvoiceFrnFilter.TZ_INVOICE_FRN_BALANCE].DecimalValue <= decimal.Zero)
                    {
                        noDebtInvoices.Add(invoice);
                    }
                    else
                    {
                        tbInvoices.Rows.Add(invoice.Guid);
                    }
                }

                if (noDebtInvoices.Count > 0)
                {
                    // When no selected invoice has a positive balance, the user is warned once and
                    // nothing is sent to the server.
                    if (tbInvoices.Rows.Count == 0)
                    {
                        MessageBox.Show(Grid.FindForm(), TzLocalization.Localize("ID_INVOICES_WHICH_ALREADY_BEEN_PAID"), TzLocalization.Localize("ID_CREATE_PAYMENT_ORDER"), 
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Otherwise the user is asked once per no-debt invoice, shown by its trimmed
                    // invoice number. The first No aborts the whole order. Invoices confirmed with
                    // Yes are still left out of the request.
                    foreach (TzDataRow invoice in noDebtInvoices)
                    {
                        if (MessageBox.Show(Grid.FindForm(), string.Format(TzLocalization.Localize("ID_INVOICES_WHICH_ALREADY_BEEN_PAID_TO_CONTINUE"), invoice[TzInvoiceFilter.TZ_INVOICE_INVOICE_NUM].StringTrimValue),
                            TzLocalization.Localize("ID_CREATE_PAYMENT_ORDER"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }


                // The template is loaded into the form only when the command returns
                // TZ_ERR_NO_ERROR. Any other result ends the method without showing anything.
                using (TzQuery query = netClient.ProcessQuery(itemQuery))
                {
                    if (query.Result == IxtaVik.TzCommandError.TZ_ERR_NO_ERROR)
                    {
                        formTr.FillData(query.DS);
                        // On save, the callback reads paymentID from the first row of the reply's
                        // "Payment" table, with Guid.Empty passed as the fallback. It then closes
                        // the form, opens the payment order using the editor's instant-payment
                        // flag, and returns true.
                        formTr.SaveTransactionCallback += (f, q) =>
                        {

                            Guid paymentId = q.DS.Tables["Payment"].Rows[0].GetSafeValue("paymentID", Guid.Empty);
                            TzPaymentRunEditor editor = formTr.TransactionEditor as TzPaymentRunEditor;
                            f.Close();
                            InstantPaymentOrder(paymentId, editor.IsInstantPayment);
                            return true;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Opens the payment-order form in PAYMENT_RUN mode for exactly one payment, passing null
        /// as the second argument and the instant flag as received.
        /// </summary>
        private void InstantPaymentOrder(Guid paymentId, bool isInstant)
        {
            var pofa = netClient.FormPaymentOrder;
            pofa.Show(TzPaymentOrderType.PAYMENT_RUN, null, isInstant, new Guid[] { paymentId });
        }
    }
}
