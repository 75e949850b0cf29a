/*
 * Implements a Windows Forms dialog that matches the lines of a bank payment run to debtor or
 * creditor invoices and then saves the result as a payment transaction. When the dialog is shown,
 * FillData loads the transaction, payment, payment run, bank account and bank link rows from the
 * PaymentBuilder, then asks the server for detail lines, accounts, default accounts, currencies
 * and number ranges. The shared paymentDetails list backs the grid, and each grid row's Tag points
 * at one detail row. ProcessDetails looks up each linked invoice, proposes discount and write-off
 * amounts, and writes error text into the state column. CheckTotalAmount recomputes the fee and
 * the difference and re-stacks the header controls. Grid edits and toPayControl edits write back
 * into the detail rows, and the save button sends everything to the server and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Obbenix.Core.Common.Helpers;

using PelvaTor.Controls;
using PelvaTor.Controls.SearchBox;
using PelvaTor.Reconciliation;

using TelbeNix;

using PelriDor;

using DradaVel;

using IxtaVik;

namespace PelvaTor
{
   public partial class TzFormReconcilationPaymentRun : TzForm
   {
      /// <summary>
      /// First BankLink row of the built data set, or null when that table is empty; on save it is
      /// added to the query only when it is not null.
      /// </summary>
      private TzDataRow bankLink;
      /// <summary>
      /// Number ranges returned by FillPaymentRun_Detail. The field is reassigned only when that
      /// query succeeds, so a failed query leaves the previous value in place when be_NumberRange
      /// imports it.
      /// </summary>
      private TzDataTable dt_NumRange;

      /// <summary>
      /// Supplies the data set for each fill and the client manager used for the server queries.
      /// </summary>
      private readonly PaymentBuilder _paymentBuilder;
      private readonly TzClient _manager;

      /// <summary>
      /// Bank account whose ID matches the payment run's bankAccountFID, or an empty row when none
      /// matches. Currency, book rate and key-currency lookups therefore always have a row to read
      /// from.
      /// </summary>
      private TzDataRow _bankAccount;

      /// <summary>
      /// Set only after a successful save, from the first Transaction row the server returns.
      /// </summary>
      public Guid TransactionFID { get; private set; }

      /// <summary>
      /// The transaction, payment and payment run rows are created once and then Reset and Imported
      /// on every FillData. They are the same instances that btn_SaveTransaction_Click exports.
      /// </summary>
      private TzTransactionDataRow transaction = new TzTransactionDataRow();
      private TzPaymentDataRow payment = new TzPaymentDataRow();
      private TzPaymentRunDataRow paymentRun = new TzPaymentRunDataRow();

      /// <summary>
      /// Ordered detail rows behind the grid. FillPaymentDetails builds one grid row per entry with
      /// Tag set to it. OnSelectInvoices inserts entries, row deletion removes them, and the save
      /// exports them in this order. After ProcessDetails, each entry's own Tag holds its invoice
      /// row.
      /// </summary>
      private List<TzDataRow> paymentDetails = new List<TzDataRow>();
      /// <summary>
      /// Currency rows keyed by ID, rebuilt by FillData and read by CheckRate. Dictionary.Add
      /// throws if the server returns the same ID twice.
      /// </summary>
      private Dictionary<int, TzDataRow> dicCurrency = new Dictionary<int, TzDataRow>();

      /// <summary>
      /// Derived from the two radio buttons rather than stored. Debitor is tested first, and None
      /// is returned when neither button is checked.
      /// </summary>
      private TzPersonRole PersonRole
      {
         get
         {
            if (rb_Debtor.Checked)
               return TzPersonRole.Debitor;
            if (rb_Creditor.Checked)
               return TzPersonRole.Creditor;
            return TzPersonRole.None;
         }
         set
         {
            // Returns when the role is unchanged, so the radio buttons are not touched and their
            // CheckedChanged handler is not raised again.
            if (value == PersonRole)
               return;

            if (value == TzPersonRole.Debitor)
            {
               rb_Debtor.Checked = true;
               return;
            }

            if (value == TzPersonRole.Creditor)
            {
               rb_Creditor.Checked = true;
               return;
            }

            // Any value other than Debitor or Creditor, including None, clears both buttons.
            rb_Debtor.Checked = false;
            rb_Creditor.Checked = false;
         }
      }


      /// <summary>
      /// Checked by rb_DebtorCreditor_CheckedChanged. The constructor locks it while it sets the
      /// initial role, so that handler does not call FillData before the form is shown.
      /// </summary>
      private TzEventLocker _lockEvents = new TzEventLocker(true);
      /// <summary>
      /// Edit history of the three linked amount columns, shared by all rows. The first entry is
      /// the least recently edited column, and that is the one the smart calculation recomputes.
      /// Example: editing toPay on the initial list gives {exchangeRate, toPayKC, toPay}, so the
      /// rate is recalculated. Editing exchangeRate next gives {toPayKC, toPay, exchangeRate}, so
      /// toPayKC is recalculated.
      /// </summary>
      List<string> lastColumns = new List<string>() { "exchangeRate", "toPayKC", "toPay" };

      /// <summary>
      /// InitForm must run before the role is set, because the radio buttons are created inside
      /// InitializeComponent.
      /// </summary>
      public TzFormReconcilationPaymentRun(PaymentBuilder paymentBuilder, TzPersonRole personRole) : base(false, true)
      {
         _paymentBuilder = paymentBuilder;
         _manager = _paymentBuilder.ClientManager;

         InitForm();

         _lockEvents.Lock();
         this.PersonRole = personRole;
         _lockEvents.Unlock();
      }

      /// <summary>
      /// This constructor assigns neither _paymentBuilder nor _manager, so both stay null and any
      /// data-loading path would need them set another way.
      /// </summary>
      protected TzFormReconcilationPaymentRun()
      {
      }

      /// <summary>
      /// The column names given here are the keys every row["..."] access in this class relies on,
      /// so renaming one means changing every such access.
      /// </summary>
      protected override void InitForm()
      {
         base.InitForm();
         InitializeComponent();

         TzColumn col = new TzColumn("invoiceNum", "Invoice#");
         col.CaptionID = 111423;
         col.Width = 80;
         col.AllowEdit = false;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("freeInvoiceNum", "Free Inv.#");
         col.CaptionID = 46515;
         col.Width = 80;
         col.Visible = false;
         col.AllowEdit = false;
         gridInvoice.Columns.Add(col);

         // Both grid buttons end in SelectInvoice: "Create..." passes true and "Choose..." passes
         // false.
         TzGridButton gbtNewInvoice = new TzGridButton();
         gbtNewInvoice.Text = "Create...";
         gbtNewInvoice.LocalizationID = 318365;
         gbtNewInvoice.Click += new EventHandler(gtbNewInvoice_Click);

         col = new TzColumn("createInvoice", "Create invoice");
         col.CaptionID = 318366;
         col.Width = 100;
         col.TextAlign = HorizontalAlignment.Center;
         col.EditControl = gbtNewInvoice;
         gridInvoice.Columns.Add(col);

         TzGridButton gbtChooseInvoice = new TzGridButton();
         gbtChooseInvoice.Text = "Choose...";
         gbtChooseInvoice.LocalizationID = 318367;
         gbtChooseInvoice.Click += new EventHandler(gtbChooseInvoice_Click);

         col = new TzColumn("chooseInvoice", "Choose invoice");
         col.CaptionID = 318368;
         col.Width = 100;
         col.TextAlign = HorizontalAlignment.Center;
         col.EditControl = gbtChooseInvoice;
         gridInvoice.Columns.Add(col);


         // The partyName case in gridInvoice_AfterRowEdited reads SelectedID from this search box,
         // so it must stay the EditControl of that column.
         SearchBoxGridControl partyBox = new SearchBoxGridControl(
            new PartySearchBox(c =>
            {
               c.DisplayColumnName = "name";
            }));
         col = new TzColumn("partyName", "Party Name");
         col.CaptionID = 46574;
         col.Width = 160;
         col.EditControl = partyBox;
         gridInvoice.Columns.Add(col);


         col = new TzColumn("payslip", "Payslip");
         col.CaptionID = 318369;
         col.Width = 120;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("invoiceDate", "Invoice date");
         col.CaptionID = 46503;
         col.Width = 70;
         col.AllowEdit = false;
         col.EditControl = new TzGridDatePicker();
         gridInvoice.Columns.Add(col);

         col = new TzColumn("dueDate", "Due date");
         col.CaptionID = 46504;
         col.Width = 70;
         col.AllowEdit = false;
         col.EditControl = new TzGridDatePicker();
         gridInvoice.Columns.Add(col);

         col = new TzColumn("payTermCode", "PayTerm");
         col.CaptionID = 46505;
         col.Width = 60;
         col.AllowEdit = false;
         gridInvoice.Columns.Add(col);


         // One editor instance is shared by the toPay, toPayKC and balance columns.
         TzGridNumberEdit gbnGridDTEditNum = new TzGridNumberEdit();
         gbnGridDTEditNum.TextAlign = HorizontalAlignment.Right;
         gbnGridDTEditNum.InputType = TzInputType.decimal_nosign;

         col = new TzColumn("currencyCode", "Cur.");
         col.Width = 31;
         col.AllowEdit = false;
         col.CaptionID = 111430;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("toPay", "To pay");
         col.CaptionID = 111429;
         col.Width = 70;
         col.EditControl = gbnGridDTEditNum;
         col.AllowEdit = true;
         col.TextAlign = HorizontalAlignment.Right;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("keyCurrencyCode", TzLocalization.Localize("ID_KEY_CURR"));
         col.Width = 31;
         col.AllowEdit = false;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("toPayKC", TzLocalization.Localize("ID_TO_PAY_KC"));
         col.Width = 70;
         col.EditControl = gbnGridDTEditNum;
         col.AllowEdit = true;
         col.TextAlign = HorizontalAlignment.Right;
         gridInvoice.Columns.Add(col);

         // Each row sets whether the rate is editable: FillPaymentDetails disables it, and
         // ProcessDetails enables it only for invoices not on a key-currency account.
         col = new TzColumn("exchangeRate", "Rate");
         col.CaptionID = 46513;
         col.Width = 60;
         col.AllowEdit = true;
         gridInvoice.Columns.Add(col);


         TzGridNumberEdit gbnGridDiscountEdit = new TzGridNumberEdit();
         gbnGridDiscountEdit.TextAlign = HorizontalAlignment.Right;
         gbnGridDiscountEdit.InputType = TzInputType.decimal_nosign;
         col = new TzColumn("discount", "Disc");
         col.Width = 70;
         col.CaptionID = 111428;
         col.TextAlign = HorizontalAlignment.Right;
         col.EditControl = gbnGridDiscountEdit;
         gridInvoice.Columns.Add(col);

         TzGridNumberEdit gbnGridWriteOffEdit = new TzGridNumberEdit();
         gbnGridWriteOffEdit.TextAlign = HorizontalAlignment.Right;
         gbnGridWriteOffEdit.InputType = TzInputType.decimal_nosign;
         col = new TzColumn("writeOff", "Write Off");
         col.CaptionID = 109235;
         col.TextAlign = HorizontalAlignment.Right;
         col.Width = 70;
         col.EditControl = gbnGridWriteOffEdit;
         gridInvoice.Columns.Add(col);


         TzGridNumberEdit gbnGridFeeEdit = new TzGridNumberEdit();
         gbnGridFeeEdit.TextAlign = HorizontalAlignment.Right;
         gbnGridFeeEdit.InputType = TzInputType.decimal_nosign;
         col = new TzColumn("fee", TzLocalization.Localize("Fee"));
         col.TextAlign = HorizontalAlignment.Right;
         col.Width = 70;
         col.EditControl = gbnGridFeeEdit;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("text", "Text");
         col.CaptionID = 111434;
         col.Width = 40;
         col.Visible = false;
         col.AllowEdit = false;
         gridInvoice.Columns.Add(col);


         col = new TzColumn("balance", "Balance");
         col.CaptionID = 111427;
         col.Width = 70;
         col.EditControl = gbnGridDTEditNum;
         col.AllowEdit = false;
         col.TextAlign = HorizontalAlignment.Right;
         gridInvoice.Columns.Add(col);

         col = new TzColumn("state", "State");
         col.CaptionID = 318370;
         col.Width = 100;
         gridInvoice.Columns.Add(col);


         // AfterRowEdited keeps the detail rows in step with grid edits.
         gridInvoice.AfterRowEdited += gridInvoice_AfterRowEdited;

         TzMenuItem mi = new TzMenuItem("Open invoice", new EventHandler(mi_ShowInvoice_OnClick));
         mi.TextID = 109327;
         // The item is enabled only while at least one row is selected; the handler still checks
         // for a linked invoice.
         gridInvoice.AddMenuItem(mi, TzContextMenuItemEnabled.AtLeastOneRowSelected);
         gridInvoice.AfterRowsDeleted += new RowsEventHandler(gridInvoice_AfterRowsDeleted);
         // Loaded after all columns exist, so the stored layout can apply to every column;
         // DoneForm saves it back.
         gridInvoice.LoadConfig();

         // Unsubscribed in DoneForm.
         toPayControl.Updated += new System.Action<TzPaymentInvoicePropertyType>(toPayControlUpdated);

         // Places the error icon to the left of the total field.
         errorProvider.SetIconAlignment(de_Total, ErrorIconAlignment.MiddleLeft);
      }

      protected override void DoneForm()
      {
         // Detaches the handler added in InitForm before the form is torn down.
         toPayControl.Updated -= toPayControlUpdated;

         if (gridInvoice != null)
            gridInvoice.SaveConfig();

         base.DoneForm();
      }

      protected override void Localization()
      {
         base.Localization();

         TextID = 520159;
         btn_SaveTransaction.TextID = 101204;
         lbl_Date.TextID = 319400;
         lbl_ValueDate.TextID = 319401;
         lbl_Text.TextID = 319402;
         lbl_DocNumber.TextID = 319403;
         lbl_DocType.TextID = 319404;
         lbl_Total.TextID = 319406;
         lbl_Difference.TextID = 113412;

         TzLocalization.Localize(lbl_Fee, "Fee");
         TzLocalization.Localize(rb_Debtor, "Debtor");
         TzLocalization.Localize(rb_Creditor, "Creditor");
         TzLocalization.Localize(lbl_AccountAssignment, "ID_AccountAssignment");
         toPayControl.Localization();
      }

      protected override void OnShowed(EventArgs e)
      {
         // Data is loaded only once the form is visible, and the totals and header layout are
         // computed straight after.
         base.OnShowed(e);

         FillData();
         CheckTotalAmount();
      }

      protected override void OnExceptionHandled(Exception ex)
      {
         base.OnExceptionHandled(ex);
         // Shows the handled exception to the user, with this form as owner.
         TzClient.ShowException(this, ex);
      }

      /// <summary>
      /// Rebuilds all state for the current PersonRole and is also called again after a role
      /// change. It indexes Rows[0] of the Transaction, Payment and PaymentRun tables, so the
      /// builder must return at least one row in each.
      /// </summary>
      private void FillData()
      {
         using (var ds = _paymentBuilder.BuildDataSet(PersonRole))
         {
            // The panel is cleared and given the role before any row is selected again.
            toPayControl.Clear();
            toPayControl.PersonRole = PersonRole;

            var transTable = new TzDataTable(TzTable.Transaction, ds);
            var paymentTable = new TzDataTable(TzTable.Payment, ds);
            var paymentRunTable = new TzDataTable(TzTable.PaymentRun, ds);
            var bankAccountTable = new TzDataTable(TzTable.BankAccount, ds);
            var bankLinkTable = new TzDataTable(TzTable.BankLink, ds);

            // Reset before Import so values from a previous fill under the other role do not carry
            // over.
            transaction.Reset();
            transaction.Import(transTable.Rows[0]);

            if (bankLinkTable.Rows.Count > 0)
            {
               bankLink = new TzDataRow(TzTable.BankLink);
               bankLink.Reset();
               bankLink.Import(bankLinkTable.Rows[0]);
            }
            else
               bankLink = null;

            payment.Reset();
            payment.Import(paymentTable.Rows[0]);

            paymentRun.Reset();
            paymentRun.Import(paymentRunTable.Rows[0]);

            // Matches the payment run's bankAccountFID against the bank account rows, and falls
            // back to an empty row when there is no match.
            _bankAccount = bankAccountTable.Rows
               .AsEnumerable()
               .Where(i => i.ID == paymentRunTable.Rows[0][TzPaymentRunFilter.bankAccountFID].IntValue)
               .FirstOrDefault() ?? new TzDataRow(TzTable.BankAccount);

            dtp_DocumentDate.Value = transaction[TzTransactionFilter.docDate].DateValue;
            dtp_ValueDate.Value = paymentRun[TzPaymentRunFilter.discDate].DateValue;

            de_Fee.DecimalValue = paymentRun[TzPaymentRunFrnFilter.totalFee].DecimalValue;
            // Hidden when the run has no total fee; CheckTotalAmount later recomputes both the
            // value and the visibility from the detail fees.
            de_Fee.Visible = lbl_Fee.Visible = paymentRun[TzPaymentRunFrnFilter.totalFee].DecimalValue != decimal.Zero;

            string currencyCode = _bankAccount[TzBankAccountFrnFilter.currencyCode].StringTrimValue;
            lbl_Total.Text = TzLocalization.Localize("319406") + " " + currencyCode;

            // Shown as an absolute value; CheckTotalAmount compares against the signed payment
            // amount.
            de_Total.DecimalValue = Math.Abs(payment[TzPaymentFilter.amount].DecimalValue);
            transaction[TzTransactionFrnFilter.editorType].Value = PersonRole == TzPersonRole.Debitor ? TzTransactionEditorType.SalesPayment : TzTransactionEditorType.PurchasePayment;

            var paymentDetailTable = new TzDataTable(TzTable.PaymentDetail, ds);

            paymentDetails.Clear();
            // The server receives a Settings table with one row (role as int, document date, bank
            // account ID), the current detail rows and the ESR settings. It returns Account,
            // IsDefault, CurrencyRate, Currency, PaymentDetail and NumRange tables.
            using (TzQuery query = new TzQuery(TzCommand.FillPaymentRun_Detail))
            {
               DataTable dtPersonRole = query.DS.Tables.Add("Settings");
               dtPersonRole.Columns.Add("personRole", typeof(int));
               dtPersonRole.Columns.Add("docDate", typeof(DateTime));
               dtPersonRole.Columns.Add("bankAccountID", typeof(int));
               dtPersonRole.Rows.Add((int)PersonRole, transaction[TzTransactionFilter.docDate].DateValue, _bankAccount.ID);

               paymentDetailTable.ExportToDataSet(query.DS);
               TzClient.ClientConfig.ESRSettings.ToDataTable().ExportToDataSet(query.DS);

               using (TzQuery qrResult = _manager.ProcessQuery(query))
               {
                  // On any error result nothing inside this block runs: accounts, currencies,
                  // details and number ranges are not refreshed, and paymentDetails stays empty
                  // after the Clear above.
                  if (qrResult.Result == TzCommandError.None)
                  {
                     var dtAccount = qrResult.DS.Tables["Account"];
                     var dtDefaults = qrResult.DS.Tables["IsDefault"];

                     // Each default account falls back to -1 when no value is available. The save
                     // treats -1 as "no account" and then omits the column.
                     int discountAccountFID = PersonRole == TzPersonRole.Debitor
                        ? DataRowHelper.GetSafeValue(dtDefaults.Rows[0], TzIsDefaultFilter.defaultDiscDebitor, -1)
                        : DataRowHelper.GetSafeValue(dtDefaults.Rows[0], TzIsDefaultFilter.defaultDiscCreditor, -1);

                     int writeOffAccountFID = PersonRole == TzPersonRole.Debitor
                        ? DataRowHelper.GetSafeValue(dtDefaults.Rows[0], TzIsDefaultFilter.defaultWriteOffDebitor, -1)
                        : DataRowHelper.GetSafeValue(dtDefaults.Rows[0], TzIsDefaultFilter.defaultWriteOffCreditor, -1);

                     be_DiscountAccount.DataTable = dtAccount;
                     be_DiscountAccount.SelectedDataID = discountAccountFID;

                     be_WriteOffAccount.DataTable = dtAccount;
                     be_WriteOffAccount.SelectedDataID = writeOffAccountFID;

                     TzDataTable dt_CurrRate = new TzDataTable(TzTable.CurrencyRate, qrResult.DS);
                     // die Kurse stehen in diesem Schema je Einheit der Währung in einer Tabelle (CurrencyRate)
                     TzDataTable dt_CurrRateScaled = null;
                     this._manager.FillCurrencyRates(dt_CurrRate, dt_CurrRateScaled);

                     // Replaced rather than cleared, so CheckRate only ever sees the currencies
                     // from the latest query.
                     dicCurrency = new Dictionary<int, TzDataRow>();
                     foreach (TzDataRow row in new TzDataTable(qrResult.DS.Tables["Currency"]).Rows)
                     {
                        dicCurrency.Add(row.ID, row);
                     }

                     // The server's detail rows replace the ones that were sent. The rows added to
                     // paymentDetails next are the very rows the grid edits and the save exports.
                     paymentDetailTable.Clear();
                     paymentDetailTable.Import(qrResult.DS.Tables["PaymentDetail"]);

                     dt_NumRange = new TzDataTable(TzTable.NumRange, qrResult.DS);


                     foreach (TzDataRow item in paymentDetailTable.Rows)
                     {
                        paymentDetails.Add(item);
                     }

                     // Called only on success; FillPaymentDetails replaces all grid rows from
                     // paymentDetails.
                     FillPaymentDetails();
                  }
               }
            }

            // The order matters. CheckRate needs dicCurrency and sets de_Rate visibility.
            // ProcessDetails needs the grid rows. CheckTotalAmount uses the detail amounts and the
            // de_Rate visibility for its layout.
            CheckRate();
            ProcessDetails(true);
            CheckTotalAmount();

            // The first item is preselected as a fallback, then the loop below replaces it with
            // the first item flagged isDefault.
            be_NumberRange.ImportFromTable(dt_NumRange);
            if (be_NumberRange.Items.Count > 0)
               be_NumberRange.SelectedItem = be_NumberRange.Items[0];


            foreach (TzRow item in be_NumberRange.Items)
            {
               if ((item.Tag as TzDataRow)[TzNumRangeFrnFilter.isDefault].BooleanValue)
               {
                  be_NumberRange.SelectedItem = item;
                  break;
               }
            }
         }
      }

      private void SelectInvoice(bool isNew)
      {
         // Leaves the grid editor before the selected row's detail is read and handed to the
         // invoice dialog.
         gridInvoice.ControlLostFocus(true);

         TzRow row = gridInvoice.SelectedRow;
         // Returns without action when no row is selected or the row carries no detail row.
         if (row == null || row.Tag == null)
            return;

         TzDataRow paymentDetail = row.Tag as TzDataRow;
         using (TzFormReconciliationInvoiceSelect frm = new TzFormReconciliationInvoiceSelect(PersonRole))
         {
            // The dialog receives the detail row, both dates with the time removed, the bank
            // account, and OnSelectInvoices as the callback that applies the chosen invoices.
            frm.FillData(_manager, paymentDetail, dtp_DocumentDate.Value.Date, dtp_ValueDate.Value.Date, OnSelectInvoices, _bankAccount);
            if (isNew)
            {
               // For a new invoice, NewInvoice is called instead of ShowDialog, and the using
               // block disposes the dialog when it returns.
               frm.NewInvoice(this);
               return;
            }
            frm.ShowDialog(this);
         }
      }

      /// <summary>
      /// Spreads the selected detail line's amount over the chosen invoices. The first invoice
      /// reuses the existing detail row, and each further invoice gets a new detail row inserted
      /// directly after the previous one.
      /// </summary>
      private void OnSelectInvoices(Invoice[] invoices)
      {
         TzRow row = gridInvoice.SelectedRow;
         if (row == null || row.Tag == null || invoices.Length == 0)
            return;

         int sourceIndex = gridInvoice.Rows.IndexOf(row);
         TzDataRow pd = row.Tag as TzDataRow;

         // if not full invoices, load in server
         using (var query = new TzQuery(this, TzCommand.FillReconciliationInvoices))
         {
            var dt = query.DS.Tables.Add("Invoice");
            dt.Columns.Add("invoiceID", typeof(Guid));

            foreach (var invoice in invoices)
            {
               dt.Rows.Add(invoice.Guid);
            }

            using (var result = TzClient.Manager.ProcessQuery(query))
            {
               if (result.Result == TzCommandError.None)
               {
                  var list = new List<Invoice>();
                  foreach (DataRow item in result.DS.Tables["Invoice"].Rows)
                  {
                     Invoice inv = new Invoice();
                     inv.Import(item, false);
                     list.Add(inv);
                  }
                  invoices = list.ToArray();
               }
               else return;
            }
         }


         // Selection is cleared before the rows are rebuilt; it is restored by index at the end.
         gridInvoice.SelectedRow = null;
         decimal toPay = pd[TzPaymentDetailFilter.amount].DecimalValue;
         decimal toPayKC = pd[TzPaymentDetailFilter.amountKeyCurr].DecimalValue;
         // isEq is true when the line's amount equals its key-currency amount. In that case the
         // key-currency amount is kept as a copy of the amount instead of being taken from the
         // invoice's key-currency balance.
         bool isEq = toPay == toPayKC;
         for (int i = 0; i < invoices.Length; i++)
         {
            var invoice = invoices[i];
            // A new detail row is inserted after the current one, and pd moves to it so the
            // assignments below fill the new row.
            if (i > 0) // add the extra items
            {
               TzDataRow pda = new TzDataRow(TzTable.PaymentDetail);
               paymentDetails.Insert(paymentDetails.IndexOf(pd) + 1, pda);
               pd = pda;
            }
            // With a single invoice the amounts are overwritten only when the bank account is in
            // key currency and the invoice is not; otherwise the line keeps its amounts.
            if (invoices.Length == 1)
            {
               string keyCurrency = _manager.Client[TzClientFrnFilter.currencyCode].StringTrimValue;
               string currencyCode = _bankAccount[TzBankAccountFrnFilter.currencyCode].StringTrimValue;
               string invoiceCode = invoice[TzInvoiceFrnFilter.currencyCode].StringTrimValue;
               if (keyCurrency == currencyCode && currencyCode != invoiceCode)
               {
                  pd[TzPaymentDetailFilter.amount].Value = invoice[TzInvoiceFrnFilter.balanceRate].DecimalValue;
                  pd[TzPaymentDetailFilter.amountKeyCurr].Value = isEq ? invoice[TzInvoiceFrnFilter.balanceRate].DecimalValue : invoice[TzInvoiceFrnFilter.balance].DecimalValue;
               }
            }
            else
            {
               // With several invoices, every invoice except the last takes its open balance, or
               // its total when balanceRate is zero. The last one takes what remains. Example: 300
               // paid against balances 100, 150 and 80 gives 100, 150 and 50.
               if (i == invoices.Length - 1) // sometimes global value at last one
               {
                  pd[TzPaymentDetailFilter.amount].Value = toPay;
                  pd[TzPaymentDetailFilter.amountKeyCurr].Value = isEq ? toPay : toPayKC;
               }
               else
               {
                  if (invoice[TzInvoiceFrnFilter.balanceRate].DecimalValue == decimal.Zero)
                  {
                     pd[TzPaymentDetailFilter.amount].Value = invoice.TotalAmountFC;
                     pd[TzPaymentDetailFilter.amountKeyCurr].Value = isEq ? invoice.TotalAmountFC : invoice.TotalAmount;
                  }
                  else
                  {
                     pd[TzPaymentDetailFilter.amount].Value = invoice[TzInvoiceFrnFilter.balanceRate].DecimalValue;
                     pd[TzPaymentDetailFilter.amountKeyCurr].Value = isEq ? invoice[TzInvoiceFrnFilter.balanceRate].DecimalValue : invoice[TzInvoiceFrnFilter.balance].DecimalValue;
                  }
               }
            }

            // Running remainder that the last invoice receives. With isEq, the key-currency
            // remainder follows the amount.
            toPay -= pd[TzPaymentDetailFilter.amount].DecimalValue;
            toPayKC -= isEq ? pd[TzPaymentDetailFilter.amount].DecimalValue : pd[TzPaymentDetailFilter.amountKeyCurr].DecimalValue;
            pd[TzPaymentDetailFilter.invoiceNum].Value = invoice.InvoiceNum;
            pd[TzPaymentDetailFilter.invoiceFID].Value = invoice.Guid;
         }

         // Rebuilds the grid from paymentDetails and refetches all linked invoices, so the new
         // lines get their invoice data, discounts and error state.
         FillPaymentDetails();
         ProcessDetails(true);

         if (sourceIndex >= 0 && sourceIndex < gridInvoice.Rows.Count)
            gridInvoice.SelectedRow = gridInvoice.Rows[sourceIndex];
      }

      /// <summary>
      /// refreshInvoices true refetches every linked invoice from the server and treats each as
      /// newly attached. False reuses the invoice cached in each detail's Tag and keeps the
      /// discount and write-off already set.
      /// </summary>
      private void ProcessDetails(bool refreshInvoices)
      {
         var fftSettings = TzClient.ClientConfig.ESRSettings;

         Dictionary<Guid, TzDataRow> invoiceInfos = new Dictionary<Guid, TzDataRow>();
         if (refreshInvoices)
         {
            // One filter row per grid row that has a linked invoice, carrying the role, the value
            // date and the invoice Guid.
            DataTable dt = new DataTable("InvoiceFilter");
            dt.Columns.Add("personRoleFID", typeof(int));
            dt.Columns.Add("discDate", typeof(DateTime));
            dt.Columns.Add("invoiceID", typeof(Guid));

            foreach (TzRow row in gridInvoice.Rows)
            {
               if ((row.Tag as TzDataRow)[TzPaymentDetailFilter.invoiceFID].GuidValue != Guid.Empty)
               {
                  DataRow dr = dt.NewRow();
                  dr["personRoleFID"] = PersonRole;
                  dr["discDate"] = dtp_ValueDate.Value;
                  dr["invoiceID"] = (row.Tag as TzDataRow)[TzPaymentDetailFilter.invoiceFID].GuidValue;
                  dt.Rows.Add(dr);
               }
            }

            // The server is called only when at least one row has an invoice; otherwise
            // invoiceInfos stays empty.
            if (dt.Rows.Count > 0)
            {
               using (var query = new TzQuery(this, TzCommand.FillInvoicesForPayment))
               {
                  query.DS.Tables.Add(dt);
                  using (TzQuery result = TzClient.Manager.ProcessQuery(query))
                  {
                     // On an error result invoiceInfos stays empty, and every linked row below is
                     // marked "Invoice not found".
                     if (result.Result == TzCommandError.None)
                     {
                        foreach (DataRow dr in result.DS.Tables["Invoice"].Rows)
                        {
                           TzDataRow drRow = new TzDataRow(dr);
                           invoiceInfos.Add(drRow.Guid, drRow);
                        }
                     }
                  }
               }
            }
         }

         // EndUpdate sits in the finally block, so the grid is released even if a row throws.
         gridInvoice.BeginUpdate();
         try
         {
            foreach (TzRow row in gridInvoice.Rows)
            {
               // Resets the colours first, because this method is rerun and marks only the rows
               // that are still wrong.
               row["payslip"].ForeColor = Color.Black;
               row["partyName"].ForeColor = Color.Black;
               row["toPay"].ForeColor = Color.Black;
               row["toPayKC"].ForeColor = Color.Black;
               row["invoiceNum"].ForeColor = Color.Black;

               var paymentDetail = row.Tag as TzDataRow;
               // Clearing the Tag makes the check further down treat the invoice as new, so
               // discount, write-off and display columns are recomputed.
               if (refreshInvoices)
                  paymentDetail.Tag = null;

               StringBuilder errorSb = new StringBuilder();

               if (paymentDetail[TzPaymentDetailFilter.invoiceFID].GuidValue != Guid.Empty)
               {
                  TzDataRow invoiceToStore;
                  if (refreshInvoices)
                     invoiceInfos.TryGetValue(paymentDetail[TzPaymentDetailFilter.invoiceFID].GuidValue, out invoiceToStore);
                  else
                     invoiceToStore = paymentDetail.Tag as TzDataRow;

                  if (invoiceToStore != null)
                  {
                     // patch -> default values for payment line
                     if (row["toPay"].DecimalValue == decimal.Zero)
                     {
                        paymentDetail[TzPaymentDetailFilter.amount].Value = invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue;
                        row["toPay"].Value = Math.Abs(invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue);
                     }
                     if (row["toPayKC"].DecimalValue == decimal.Zero)
                     {
                        paymentDetail[TzPaymentDetailFilter.amountKeyCurr].Value = invoiceToStore[TzInvoiceFrnFilter.balance].DecimalValue;
                        row["toPayKC"].Value = Math.Abs(invoiceToStore[TzInvoiceFrnFilter.balance].DecimalValue);
                     }
                     //end patch

                     string keyCurrency = _manager.Client[TzClientFrnFilter.currencyCode].StringTrimValue;
                     string currencyCode = _bankAccount[TzBankAccountFrnFilter.currencyCode].StringTrimValue;
                     string invoiceCurrencyCode = invoiceToStore[TzInvoiceFrnFilter.currencyCode].StringTrimValue;

                     // Bank, key and invoice currency are all the same, so the amounts are forced
                     // equal and the rate is set to 1.
                     if (keyCurrency == currencyCode && currencyCode == invoiceCurrencyCode && paymentDetail[TzPaymentDetailFilter.amount].DecimalValue != paymentDetail[TzPaymentDetailFilter.amountKeyCurr].DecimalValue)
                     {
                        paymentDetail[TzPaymentDetailFilter.amount].Value = paymentDetail[TzPaymentDetailFilter.amountKeyCurr].Value;
                        paymentDetail[TzPaymentDetailFilter.exchangeRate].Value = 1;

                        row["toPay"].Value = paymentDetail[TzPaymentDetailFilter.amount].DecimalValue;
                        row["exchangeRate"].Value = paymentDetail[TzPaymentDetailFilter.exchangeRate].DecimalValue;
                     }
                     else if (keyCurrency != currencyCode && currencyCode == invoiceCurrencyCode && paymentDetail[TzPaymentDetailFilter.amount].DecimalValue == paymentDetail[TzPaymentDetailFilter.amountKeyCurr].DecimalValue)
                     {
                        paymentDetail[TzPaymentDetailFilter.exchangeRate].Value = invoiceToStore[TzInvoiceFilter.exchangeRate].Value;

                        if (paymentDetail[TzPaymentDetailFilter.amount].DecimalValue == invoiceToStore[TzInvoiceFilter.amountFC].DecimalValue)
                            paymentDetail[TzPaymentDetailFilter.amountKeyCurr].Value = invoiceToStore[TzInvoiceFilter.amount].DecimalValue;
                        else
                            paymentDetail[TzPaymentDetailFilter.amountKeyCurr].Value = TzFormat.CalcAmount(paymentDetail[TzPaymentDetailFilter.amount].DecimalValue, invoiceToStore[TzInvoiceFilter.exchangeRate].DecimalValue, 1, true);

                        row["toPayKC"].Value = paymentDetail[TzPaymentDetailFilter.amountKeyCurr].DecimalValue;
                        row["exchangeRate"].Value = paymentDetail[TzPaymentDetailFilter.exchangeRate].DecimalValue;
                     }


                     // Discount, write-off and display fields are proposed only when the line has
                     // no cached invoice or is linked to a different one, so user corrections
                     // survive ProcessDetails(false).
                     if (paymentDetail.Tag == null || (paymentDetail.Tag as TzDataRow).Guid != invoiceToStore.Guid)
                     {
                        var isSpecialDiscount = false;
                        // Only an underpayment, where the open balance exceeds the paid amount,
                        // leads to a discount or write-off proposal.
                        if (invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue > paymentDetail[TzPaymentDetailFilter.amount].DecimalValue)
                        {
                           var discountAmount = Obbenix.Core.Common.Helpers.InvoiceHelper.GetInvoiceDiscount(new Obbenix.Core.Common.DTO.Invoices.Invoice(invoiceToStore[TzInvoiceFilter.id].GuidValue, invoiceToStore[TzInvoiceFrnFilter.fiscalYearFID].IntValue, invoiceToStore[TzInvoiceFilter.partyFID].IntValue, invoiceToStore[TzInvoiceFilter.invoiceDate].DateValue, invoiceToStore[TzInvoiceFilter.invoiceNum].IntValue, invoiceToStore[TzInvoiceFilter.amount].DecimalValue, invoiceToStore[TzInvoiceFrnFilter.notConfirmedBalance].DecimalValue, invoiceToStore[TzInvoiceFrnFilter.partyName].StringTrimValue, invoiceToStore[TzInvoiceFilter.payslipCode].StringTrimValue, invoiceToStore[TzInvoiceFrnFilter.discountPercent].DecimalValue > 0, invoiceToStore[TzInvoiceFrnFilter.discountPercent].DecimalValue, invoiceToStore[TzInvoiceFrnFilter.notConfirmedBalanceFC].DecimalValue, invoiceToStore[TzInvoiceFilter.invoiceDate].DateTimeValue.AddDays(invoiceToStore[TzInvoiceFrnFilter.maxWithinDays].IntValue), invoiceToStore[TzInvoiceFilter.exchangeRate].DecimalValue, invoiceToStore[TzInvoiceFrnFilter.currencyCode].StringTrimValue), TzClient.Manager.Client.IsDiscountSwissRounded);

                           if (discountAmount > 0)
                           {
                              DateTime dtToleranceDate = invoiceToStore[TzInvoiceFilter.invoiceDate].DateTimeValue.AddDays(invoiceToStore[TzInvoiceFrnFilter.maxWithinDays].IntValue);
                              int iTolerance = TzClient.ClientConfig.ESRSettings.ToleranceDays;
                              // The discount deadline is the invoice date plus maxWithinDays, and
                              // it may lie up to ToleranceDays before the document date. Example:
                              // deadline on day 10, document on day 13, tolerance 5 gives a limit
                              // of day 8, and 10 ≥ 8, so the discount applies.
                              if (dtToleranceDate >= dtp_DocumentDate.Value.AddDays(-iTolerance))
                              {
                                 isSpecialDiscount = true;
                                 // Example with balance 1000, discount 20 and tolerance 5. A
                                 // payment of 975 leaves a gap of 25 ≤ 25, so the whole 25 is
                                 // booked as discount. A payment of 970 leaves write-off 30 − 25 =
                                 // 5 ≤ 5, so discount 25 and write-off 5. A larger gap sets
                                 // neither.
                                 if (invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue <= discountAmount + fftSettings.DiscountToleranceAmount)
                                 {
                                    paymentDetail[TzPaymentDetailFilter.discount].Value = invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue;
                                 }
                                 else
                                 {
                                    var writeOffAmount = invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue - (discountAmount + fftSettings.DiscountToleranceAmount);
                                    if (writeOffAmount <= fftSettings.DiscountToleranceAmount)
                                    {
                                       paymentDetail[TzPaymentDetailFilter.discount].Value = invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue - writeOffAmount;
                                       paymentDetail[TzPaymentDetailFilter.writeOff].Value = writeOffAmount;
                                    }
                                 }
                              }
                           }

                           // Without a discount, the write-off is the smaller of
                           // WriteOffToleranceAmount and the gap minus discountAmount. It is set
                           // only when it closes the gap exactly. Example: gap 3, tolerance 5
                           // gives write-off 3; gap 8 gives 5, leaves 3, and sets nothing.
                           if (!isSpecialDiscount)  // no special discount,but maybe Write-Off
                           {
                              var diffAmount = Math.Min(fftSettings.WriteOffToleranceAmount, invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue - discountAmount);
                              if (diffAmount > 0 && invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.amount].DecimalValue - discountAmount - diffAmount == 0)
                              {
                                 paymentDetail[TzPaymentDetailFilter.writeOff].Value = diffAmount;
                              }
                           }
                        }

                        row["discount"].Value = paymentDetail[TzPaymentDetailFilter.discount].DecimalValue;
                        row["writeOff"].Value = paymentDetail[TzPaymentDetailFilter.writeOff].DecimalValue;
                        row["fee"].Value = paymentDetail[TzPaymentDetailFilter.fee].DecimalValue;
                        row["invoiceNum"].Value = invoiceToStore[TzInvoiceFilter.invoiceNum].IntValue;
                        row["invoiceNum"].Visible = true;
                        row["freeInvoiceNum"].Value = invoiceToStore[TzInvoiceFilter.freeInvoiceNum].StringTrimValue;
                        row["freeInvoiceNum"].Visible = true;
                        row["invoiceDate"].Value = invoiceToStore[TzInvoiceFilter.invoiceDate].DateValue;
                        row["dueDate"].Value = invoiceToStore[TzInvoiceFilter.dueDate].DateValue;
                        row["payTermCode"].Value = invoiceToStore[TzInvoiceFrnFilter.payPackageCode].StringTrimValue;
                        // The rate column is shown and editable only when the invoice is not on a
                        // key-currency account.
                        row["exchangeRate"].Visible = row["exchangeRate"].Editable = !invoiceToStore[TzInvoiceFrnFilter.isKCAccount].BooleanValue;

                        // Party name is copied from the invoice only when the line has none, so a
                        // name from the bank data is kept and checked below.
                        if (string.IsNullOrEmpty(paymentDetail[TzPaymentDetailFilter.partyName].StringTrimValue))
                        {
                           paymentDetail[TzPaymentDetailFilter.partyName].Value = invoiceToStore[TzInvoiceFrnFilter.partyName].StringTrimValue;
                           row["partyName"].Value = invoiceToStore[TzInvoiceFrnFilter.partyName].StringTrimValue;
                        }
                     }

                     // Caches the invoice on the detail; FillCalcControls and
                     // ProcessDetails(false) read it from here.
                     paymentDetail.Tag = invoiceToStore;
                     row["balance"].Value = invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue;

                     string text = paymentDetail[TzPaymentDetailFilter.text].StringTrimValue;
                     // Falls back to the invoice's document text when the line has no text of its
                     // own.
                     row["text"].Value = String.IsNullOrEmpty(text)
                        ? invoiceToStore[TzInvoiceFilter.docText].StringTrimValue
                        : text;

                     row["currencyCode"].Value = invoiceToStore[TzInvoiceFrnFilter.currencyCode].StringTrimValue;

                     // A line reference is valid only when, after PadPayslip, it equals the
                     // invoice's payslip code. An empty reference is not checked.
                     if (!string.IsNullOrWhiteSpace(paymentDetail[TzPaymentDetailFilter.reference].StringTrimValue) &&
                         IxtaVik.ESR.ESRNumber.PadPayslip(paymentDetail[TzPaymentDetailFilter.reference].StringTrimValue) != invoiceToStore[TzInvoiceFilter.payslipCode].StringTrimValue)
                     {
                        row["payslip"].ForeColor = Color.Red;
                        errorSb.Append(errorSb.Length > 0 ? "," : String.Empty);
                        errorSb.Append(TzLocalization.CreateText(520161, "Wrong reference number"));
                     }

                     // Party names are compared with AreEqualWithoutUmlauds; an empty name on the
                     // line is not checked.
                     if (!string.IsNullOrWhiteSpace(paymentDetail[TzPaymentDetailFilter.partyName].StringTrimValue) && !Obbenix.Core.Common.Helpers.InvoiceHelper.AreEqualWithoutUmlauds(paymentDetail[TzPaymentDetailFilter.partyName].StringTrimValue, invoiceToStore[TzInvoiceFrnFilter.partyName].StringTrimValue))
                     {
                        row["partyName"].ForeColor = Color.Red;
                        errorSb.Append(errorSb.Length > 0 ? "," : String.Empty);
                        errorSb.Append(TzLocalization.CreateText(520162, "Wrong party"));
                     }

                     // The paid amount must equal the open balance minus discount and write-off.
                     // Example: 1000 − 25 − 5 must equal 970.
                     if (paymentDetail[TzPaymentDetailFilter.amount].DecimalValue != invoiceToStore[TzInvoiceFrnFilter.balanceRate].DecimalValue - paymentDetail[TzPaymentDetailFilter.discount].DecimalValue - paymentDetail[TzPaymentDetailFilter.writeOff].DecimalValue)
                     {
                        row["toPay"].ForeColor = Color.Red;
                        row["toPayKC"].ForeColor = Color.Red;
                        errorSb.Append(errorSb.Length > 0 ? "," : String.Empty);
                        errorSb.Append(TzLocalization.CreateText(520163, "Wrong amount"));
                     }
                  }
                  else
                  {
                     row["invoiceNum"].ForeColor = Color.Red;
                     errorSb.Append(errorSb.Length > 0 ? "," : String.Empty);
                     errorSb.Append(TzLocalization.CreateText(520164, "Invoice not found"));
                  }
               }
               else
               {
                  // No invoice is linked. The party cell stays black only when a party ID is set;
                  // the payslip, amount and invoice number cells are always marked red.
                  row["partyName"].ForeColor = paymentDetail[TzPaymentDetailFilter.partyFID].IntValue > 0 ? Color.Black : Color.Red;
                  row["payslip"].ForeColor = Color.Red;
                  row["toPay"].ForeColor = Color.Red;
                  row["toPayKC"].ForeColor = Color.Red;
                  row["invoiceNum"].ForeColor = Color.Red;
                  errorSb.Append(errorSb.Length > 0 ? "," : String.Empty);
                  errorSb.Append(TzLocalization.CreateText(520164, "Invoice not found"));
               }

               // Comma-separated messages, left empty when the row has no problems; the column is
               // always drawn in red.
               row["state"].Value = errorSb.ToString();
               row["state"].ForeColor = Color.Red;
            }
         }
         finally
         {
            gridInvoice.EndUpdate();
         }
      }

      /// <summary>
      /// Builds fresh grid rows from paymentDetails. The amount columns show gross values including
      /// the fee, while the detail keeps net amounts. Example: amount 95 and fee 5 display as 100,
      /// and the edit handlers subtract the fee again.
      /// </summary>
      private void FillPaymentDetails()
      {
         List<TzRow> rows = new List<TzRow>();

         foreach (TzDataRow pd in paymentDetails)
         {
            TzRow row = gridInvoice.NewRow();
            row.Tag = pd;

            decimal toPay = pd[TzPaymentDetailFilter.amount].DecimalValue;
            decimal toPayKC = pd[TzPaymentDetailFilter.amountKeyCurr].DecimalValue;
            decimal fee = pd[TzPaymentDetailFilter.fee].DecimalValue;
            decimal feeKC = pd[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;
            decimal rate = pd[TzPaymentDetailFilter.exchangeRate].DecimalValue;

            // A missing rate is derived from the two amounts and written back into the detail, so
            // later calculations have a non-zero rate.
            if (rate == decimal.Zero)
            {
               rate = TzFormat.CalcRate(toPayKC, toPay, 1, 1);
               pd[TzPaymentDetailFilter.exchangeRate].Value = rate;
            }

            // An invoice number of -1 is treated as a credit note and hides both invoice-number
            // cells.
            if (pd[TzPaymentDetailFilter.invoiceNum].IntValue == -1)
            {
               // credit notes
               row["invoiceNum"].Value = "";
               row["invoiceNum"].Visible = false;
               row["freeInvoiceNum"].Value = "";
               row["freeInvoiceNum"].Visible = false;
            }
            else
            {
               row["invoiceNum"].Value = pd[TzPaymentDetailFilter.invoiceNum].StringTrimValue;
               row["invoiceNum"].Visible = true;
               row["freeInvoiceNum"].Value = pd[TzPaymentDetailFilter.freeInvoiceNum].StringTrimValue;
               row["freeInvoiceNum"].Visible = true;
            }

            row["currencyCode"].Value = pd[TzPaymentDetailFilter.currencyCode].StringTrimValue;
            // Always the client's key currency, the same for every row.
            row["keyCurrencyCode"].Value = _manager.Client[TzClientFrnFilter.currencyCode].StringTrimValue;

            row["partyName"].Value = pd[TzPaymentDetailFilter.partyName].StringValue;
            row["partyName"].Editable = true;

            row["payslip"].Value = pd[TzPaymentDetailFilter.reference].StringValue;
            row["payslip"].Editable = false;


            row["toPay"].Value = toPay + fee;
            row["toPayKC"].Value = toPayKC + feeKC;
            // The rate starts read-only; ProcessDetails may enable it once an invoice is attached.
            row["exchangeRate"].Editable = false;
            row["exchangeRate"].Value = rate;

            row["state"].Value = "";
            row["state"].Editable = false;

            rows.Add(row);
         }

         // All rows are replaced at once, so row Tags and paymentDetails stay one-to-one.
         gridInvoice.Rows.Clear();
         gridInvoice.Rows.AddRange(rows);
      }

      /// <summary>
      /// Sums the lines in key currency when the bank account is a key-currency account, and in
      /// line currency otherwise. The run's total fee is the starting value, and each line's fee is
      /// added to it.
      /// </summary>
      private void CheckTotalAmount()
      {
         bool isInvoice = _bankAccount[TzBankAccountFrnFilter.isKCAccount].BooleanValue;
         decimal totalAmount = paymentRun[TzPaymentRunFrnFilter.totalFee].DecimalValue;

         decimal totalToPay = 0m;
         foreach (TzRow row in gridInvoice.Rows)
         {
            var pd = row.Tag as TzDataRow;
            totalToPay += isInvoice ? pd[TzPaymentDetailFilter.amountKeyCurr].DecimalValue : pd[TzPaymentDetailFilter.amount].DecimalValue;
            totalAmount += isInvoice ? pd[TzPaymentDetailFilter.feeKeyCurr].DecimalValue : pd[TzPaymentDetailFilter.fee].DecimalValue;
         }

         int sign = (PersonRole == TzPersonRole.Debitor) ? -1 : 1;
         var balanceAmount = payment[TzPaymentFilter.amount].DecimalValue;
         // Overwrites the fee that FillData loaded with the summed total.
         de_Fee.DecimalValue = totalAmount;

         var diff = totalToPay + totalAmount * sign - balanceAmount;
         tb_Difference.DecimalValue = diff;

         bool isFee = totalAmount != decimal.Zero;
         bool isDiff = diff != decimal.Zero;
         panelHeader.SuspendLayout();

         // Fee and difference rows stack 22 pixels apart below the total, or below the rate when
         // the rate is visible.
         Control prev = lbl_Total, prevValue = de_Total;
         if (de_Rate.Visible)
         {
            prev = chb_ExchangeRate; prevValue = de_Rate;
         }

         if (isFee)
         {
            Point bottom = prev.Location;
            bottom.Offset(0, 22);
            lbl_Fee.Location = bottom;

            bottom = prevValue.Location;
            bottom.Offset(0, 22);
            de_Fee.Location = bottom;

            prev = lbl_Fee;
            prevValue = de_Fee;
         }

         if (isDiff)
         {
            Point bottom = prev.Location;
            bottom.Offset(0, 22);
            lbl_Difference.Location = bottom;

            bottom = prevValue.Location;
            bottom.Offset(0, 22);
            tb_Difference.Location = bottom;

            prev = lbl_Difference;
            prevValue = tb_Difference;
         }
         int diffHeight = prev.Bottom - panelHeader.Top;
         // The header never shrinks below 52 pixels, even when only the total row is shown.
         if (diffHeight < 52) diffHeight = 52;

         panelHeader.Height = diffHeight;
         de_Fee.Visible = lbl_Fee.Visible = isFee;
         lbl_Difference.Visible = tb_Difference.Visible = isDiff;

         panelHeader.ResumeLayout(false);
      }

      /// <summary>
      /// Shows an exchange rate only when the bank account's currency is found in dicCurrency and
      /// differs from the client's key currency. Otherwise the rate is 1. The result and the
      /// currency's unit are written to the bank account as book rate and scale.
      /// </summary>
      private void CheckRate()
      {
         int keyCurrencyFID = _manager.Client.CurrencyFID;
         int currencyFID = _bankAccount[TzBankAccountFrnFilter.currencyFID].IntValue;

         TzDataRow currencyRow;
         dicCurrency.TryGetValue(currencyFID, out currencyRow);
         string code = currencyRow?[TzCurrencyFilter.code].StringTrimValue;
         decimal rate = currencyRow?[TzCurrencyFilter.rate].DecimalValue ?? decimal.One;
         decimal nominal = currencyRow?[TzCurrencyFilter.unit].DecimalValue ?? decimal.One;

         if (currencyFID != -1 && currencyRow != null && currencyFID != keyCurrencyFID)
         {
            // Fetches the rate for the value date, passing the currency row's stored rate as an
            // argument.
            de_Rate.DecimalValue = rate = TzClient.Instance.GetCurrencyRate(code, dtp_ValueDate.Value, rate);
            de_Rate.Visible = chb_ExchangeRate.Visible = true;
         }
         else
         {
            de_Rate.DecimalValue = rate = decimal.One;
            de_Rate.Visible = chb_ExchangeRate.Visible = false;
         }

         _bankAccount[TzBankAccountFrnFilter.zfBookRate].Value = rate;
         _bankAccount[TzBankAccountFrnFilter.zfBookRateScale].Value = nominal;
      }

      /// <summary>
      /// Amount that would settle the line: balance plus fee minus discount and write-off. Example:
      /// 1000 + 5 − 20 − 0 = 985.
      /// </summary>
      decimal CalcTotalPay(TzRow row, TzDataRow dataRow)
      {
         return row["balance"].DecimalValue
            + dataRow[TzPaymentDetailFilter.fee].DecimalValue
            - dataRow[TzPaymentDetailFilter.discount].DecimalValue
            - dataRow[TzPaymentDetailFilter.writeOff].DecimalValue;
      }

      /// <summary>
      /// Pushes the selected line's values into toPayControl and sets the payment run's default
      /// rate and scale from the cached invoice. Without a cached invoice, the defaults stay -1 and
      /// 1 and the panel's pay controls are turned off.
      /// </summary>
      private void FillCalcControls(TzRow row)
      {
         var dataRow = row?.Tag as TzDataRow;

         paymentRun[TzPaymentRunFrnFilter.defaultExchangeScaleFID].Value = -1;
         paymentRun[TzPaymentRunFrnFilter.defaultExchangeRateFID].Value = 1m;

         if (dataRow != null && dataRow.Tag != null)
         {
            var dt = dataRow.Tag as TzDataRow;
            paymentRun[TzPaymentRunFrnFilter.defaultExchangeScaleFID].Value = dt[TzInvoiceFrnFilter.defaultExchScale].IntValue;
            paymentRun[TzPaymentRunFrnFilter.defaultExchangeRateFID].Value = dt[TzInvoiceFilter.exchangeRate].DecimalValue;

            string keyCurrency = _bankAccount[TzBankAccountFrnFilter.currencyCode].StringTrimValue;
            string invoiceCode = dt[TzInvoiceFrnFilter.currencyCode].StringTrimValue;

            // Gross values including the fee, matching what the grid shows.
            decimal toPay = dataRow[TzPaymentDetailFilter.amount].DecimalValue + dataRow[TzPaymentDetailFilter.fee].DecimalValue;
            decimal toPayKC = dataRow[TzPaymentDetailFilter.amountKeyCurr].DecimalValue + dataRow[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;

            // The difference passed in is CalcTotalPay minus the gross amount paid.
            toPayControl.FillCalcControls(dataRow[TzPaymentDetailFilter.text].StringTrimValue, dataRow[TzPaymentDetailFilter.exchangeRate].DecimalValue, keyCurrency, toPayKC, invoiceCode, toPay, dataRow[TzPaymentDetailFilter.discount].DecimalValue,
               dataRow[TzPaymentDetailFilter.writeOff].DecimalValue, dataRow[TzPaymentDetailFilter.fee].DecimalValue, CalcTotalPay(row, dataRow) - toPay, row["balance"].DecimalValue, false);
            return;
         }

         toPayControl.SetPayControls(false);
      }

      /// <summary>
      /// Writes a grid edit back into the row's detail. For the three linked amount columns, the
      /// least recently edited one is recomputed from the other two.
      /// </summary>
      private void gridInvoice_AfterRowEdited(TzRow row, string columnName)
      {
         var payment = row.Tag as TzDataRow;
         if (payment == null)
            return;

         #region Smart Calculation
         // Converts the gross amount at the row rate into the key currency, then stores both net
         // of their fees in the detail.
         System.Action calcToPayKC = () =>
         {
            var toPay = row["toPay"].DecimalValue;

            var rate = row["exchangeRate"].DecimalValue;

            // Rounding follows the client's keyCurrDecimals flag.
            var toPayKC = TzFormat.CalcAmount(toPay, rate, 1, _manager.Client[TzClientFilter.keyCurrDecimals].BooleanValue);

            row["toPayKC"].Value = toPayKC;

            payment[TzPaymentDetailFilter.amount].Value = toPay - payment[TzPaymentDetailFilter.fee].DecimalValue;
            payment[TzPaymentDetailFilter.amountKeyCurr].Value = toPayKC - payment[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;
         };

         System.Action calcToPay = () =>
         {
            var toPayKC = row["toPayKC"].DecimalValue;

            var rate = row["exchangeRate"].DecimalValue;

            var toPay = TzFormat.CalcFCAmount(toPayKC, rate, 1);

            row["toPay"].Value = toPay;
            payment[TzPaymentDetailFilter.amount].Value = toPay - payment[TzPaymentDetailFilter.fee].DecimalValue;
            payment[TzPaymentDetailFilter.amountKeyCurr].Value = toPayKC - payment[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;
         };

         // Only the grid cell is updated here; the callers copy the new rate into the detail.
         System.Action calcRate = () =>
         {
            var toPay = row["toPay"].DecimalValue;
            var toPayKC = row["toPayKC"].DecimalValue;

            var rate = TzFormat.CalcRate(toPayKC, toPay, 1, 1);

            row["exchangeRate"].Value = rate;
         };

         // After a rate edit, toPay is recomputed when it is the least recent column; otherwise
         // toPayKC is recomputed.
         System.Action setRate = () =>
         {
            var rate = row["exchangeRate"].DecimalValue;

            payment[TzPaymentDetailFilter.exchangeRate].Value = rate;

            if (lastColumns.First() == "toPay")
            {
               var toPay = TzFormat.CalcFCAmount(row["toPayKC"].DecimalValue, rate, 1);

               row["toPay"].Value = toPay;
               payment[TzPaymentDetailFilter.amount].Value = toPay - payment[TzPaymentDetailFilter.fee].DecimalValue;
            }
            else
            {
               var toPayKC = TzFormat.CalcAmount(row["toPay"].DecimalValue, rate, 1, _manager.Client[TzClientFilter.keyCurrDecimals].BooleanValue);

               row["toPayKC"].Value = toPayKC;
               payment[TzPaymentDetailFilter.amountKeyCurr].Value = toPayKC - payment[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;
            }
         };
         #endregion

         switch (columnName)
         {
            case "toPay":
               // Moves the edited column to the end of the history.
               lastColumns.Remove(columnName);
               lastColumns.Add(columnName);

               var toPay = row["toPay"].DecimalValue;

               payment[TzPaymentDetailFilter.amount].Value = toPay - payment[TzPaymentDetailFilter.fee].DecimalValue;

               // toPayKC is recalculated only when it is the oldest edit; otherwise the rate is
               // derived from the two amounts.
               if (lastColumns.First() == "toPayKC")
               {
                  calcToPayKC();
               }
               else
               {
                  calcRate();
                  payment[TzPaymentDetailFilter.exchangeRate].Value = row["exchangeRate"].DecimalValue;
               }

               CheckTotalAmount();
               break;
            case "toPayKC":
               {
                  lastColumns.Remove(columnName);
                  lastColumns.Add(columnName);

                  // Mirror of the toPay case, with the roles of the amount columns swapped.
                  var toPayKC = row["toPayKC"].DecimalValue;

                  payment[TzPaymentDetailFilter.amountKeyCurr].Value = toPayKC - payment[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;

                  if (lastColumns.First() == "toPay")
                  {
                     calcToPay();
                  }
                  else
                  {
                     calcRate();
                     payment[TzPaymentDetailFilter.exchangeRate].Value = row["exchangeRate"].DecimalValue;
                  }
                  CheckTotalAmount();
               }
               break;
            case "exchangeRate":
               {
                  lastColumns.Remove(columnName);
                  lastColumns.Add(columnName);

                  setRate();

                  CheckTotalAmount();
               }
               break;
            // Discount and write-off edits are copied into the detail only, without recomputing
            // totals or the row state.
            case "writeOff":
               payment[TzPaymentDetailFilter.writeOff].Value = row["writeOff"].Value;
               break;
            case "discount":
               payment[TzPaymentDetailFilter.discount].Value = row["discount"].Value;
               break;
            // The fee is converted at the row rate, and both net amounts are reduced by their fee.
            // Example: toPay 100, fee 5, rate 1.1 gives fee KC 5.5, amount 95, and amountKeyCurr
            // equal to toPayKC − 5.5.
            case "fee":
               payment[TzPaymentDetailFilter.fee].Value = row["fee"].Value;
               payment[TzPaymentDetailFilter.feeKeyCurr].Value = TzFormat.CalcAmount(row["fee"].DecimalValue, row["exchangeRate"].DecimalValue, 1, _manager.Client[TzClientFilter.keyCurrDecimals].BooleanValue);
               payment[TzPaymentDetailFilter.amount].Value = row["toPay"].DecimalValue - payment[TzPaymentDetailFilter.fee].DecimalValue;
               payment[TzPaymentDetailFilter.amountKeyCurr].Value = row["toPayKC"].DecimalValue - payment[TzPaymentDetailFilter.feeKeyCurr].DecimalValue;
               CheckTotalAmount();
               break;
            case "partyName":
               var control = gridInvoice.Columns[columnName].EditControl as SearchBoxGridControl;
               var partyControl = control.SearchControl as PartySearchBox;
               payment[TzPaymentDetailFilter.partyName].Value = row[columnName].StringTrimValue;
               // The party ID comes from the search box's current selection and the name from the
               // cell text.
               payment[TzPaymentDetailFilter.partyFID].Value = partyControl.SelectedID;
               break;
            default:
               break;
         }

         // The side panel is refreshed after every edit, including edits to columns not handled
         // above.
         FillCalcControls(row);
      }

      /// <summary>
      /// The "toPay" values of the deleted lines are added to the last remaining line, but only
      /// when that line has no invoice. The grid is then rebuilt and all invoices are refetched.
      /// </summary>
      private void gridInvoice_AfterRowsDeleted(TzRow[] rows)
      {
         decimal toPay = 0m;
         foreach (TzRow row in rows)
         {
            var pd = row.Tag as TzDataRow;
            toPay += pd["toPay"].DecimalValue;
            paymentDetails.Remove(pd);
         }

         //- add remaining amount to payment amount
         if (paymentDetails.Count > 0)
         {
            var pd = paymentDetails.Last();
            if (pd["invoiceFID"].GuidValue == Guid.Empty)
            {
               pd["toPay"].Value = pd["toPay"].DecimalValue + toPay;
            }
         }
         //- end
         FillPaymentDetails();
         ProcessDetails(true);
      }

      private void gridInvoice_SelectedIndexChanged(TzRow row)
      {
         // A null selection leaves the panel unchanged.
         if (row != null)
            FillCalcControls(row);
      }

      #region Buttons Events
      private void gtbChooseInvoice_Click(object sender, EventArgs e)
      {
         SelectInvoice(false);
      }

      private void gtbNewInvoice_Click(object sender, EventArgs e)
      {
         SelectInvoice(true);
      }

      /// <summary>
      /// Opens the linked invoice of the selected line. The editor type depends on the role, and a
      /// role other than Debitor or Creditor throws.
      /// </summary>
      private void mi_ShowInvoice_OnClick(object sender, EventArgs e)
      {
         if (gridInvoice.SelectedRow == null)
            return;

         var invoiceID = (gridInvoice.SelectedRow.Tag as TzDataRow)[TzPaymentDetailFilter.invoiceFID].GuidValue;
         if (invoiceID == Guid.Empty)
            return;

         TzTransactionEditorType editorType;
         switch (PersonRole)
         {
            case TzPersonRole.Debitor:
               editorType = TzTransactionEditorType.SalesTransaction;
               break;
            case TzPersonRole.Creditor:
               editorType = TzTransactionEditorType.PurchaseTransaction;
               break;
            default:
               throw new Exception("TODO");
         }

         var frm = new TzTransactionForm()
         {
            Owner = TzClient.MainForm,
            SubForm = { IsInvoiceOpenedFromPayment = true }
         };

         frm.SubForm.GetTransaction(editorType, TzTransactionType.Invoice, invoiceID, null, FillAction.None, false);
      }

      private void btn_SaveTransaction_Click(object sender, EventArgs e)
      {
         // The query carries transaction, payment, payment run, the optional bank link and all
         // detail lines in paymentDetails order.
         using (TzQuery query = new TzQuery(this, TzCommand.SaveReconciliationPayment))
         {
            // The document text comes from the number range box's edit text.
            transaction[TzTransactionFilter.docText].Value = be_NumberRange.EditText.Trim();
            transaction[TzTransactionFilter.docDate].Value = dtp_DocumentDate.Value;
            transaction[TzTransactionFilter.transType].Value = TzTransactionType.Payment;
            transaction[TzTransactionFilter.isPosted].Value = false;
            transaction[TzTransactionFrnFilter.srcTransType].Value = false;
            DataTable dtTransaction = transaction.ExportToDataTable();
            query.DS.Tables.Add(dtTransaction);

            payment[TzPaymentFilter.text].Value = tb_Text.Text;
            payment[TzPaymentFilter.personRole].Value = (int)PersonRole;
            payment[TzPaymentFrnFilter.totalFee].Value = de_Fee.DecimalValue;

            DataTable dtPayment = payment.ExportToDataTable();

            //- fill discount account and write off
            if (be_DiscountAccount.SelectedDataID != -1)
            {
               dtPayment.Columns.Add("discountAccountFID", typeof(int));
               dtPayment.Rows[0]["discountAccountFID"] = be_DiscountAccount.SelectedDataID;
            }
            if (be_WriteOffAccount.SelectedDataID != -1)
            {
               dtPayment.Columns.Add("writeOffAccountFID", typeof(int));
               dtPayment.Rows[0]["writeOffAccountFID"] = be_WriteOffAccount.SelectedDataID;
            }
            //- end

            query.DS.Tables.Add(dtPayment);

            DataTable dtPaymentRun = paymentRun.ExportToDataTable();
            query.DS.Tables.Add(dtPaymentRun);

            if (bankLink != null)
            {
               DataTable bankLinkTable = bankLink.ExportToDataTable();
               query.DS.Tables.Add(bankLinkTable);
            }

            TzDataTable paymentTable = new TzDataTable(TzTable.PaymentDetail);
            foreach (TzDataRow item in paymentDetails)
            {
               paymentTable.Rows.Add(item);
            }
            query.DS.Tables.Add(paymentTable.Export());

            using (TzQuery result = _manager.ProcessQuery(query))
            {
               // On error the method returns, and the dialog stays open with its data unchanged.
               if (result.Result != TzCommandError.None)
                  return;

               var dtTransact = new TzDataTable(TzTable.Transaction, result.DS);
               // The new transaction's Guid is taken from the first returned Transaction row
               // before the dialog closes with OK.
               TransactionFID = dtTransact.Rows[0].Guid;

               DialogResult = DialogResult.OK;
               Close();
            }
         }
      }
      #endregion

      #region Controls Events
      private void chb_ExchangeRate_CheckedChanged(object sender, EventArgs e)
      {
         // The rate field can be edited only while the checkbox is cleared.
         de_Rate.Enabled = !chb_ExchangeRate.Checked;
      }

      /// <summary>
      /// Copies panel values into the selected row and its detail. ToPay and Fee store net amounts
      /// as the absolute value minus the fee, and the rate also becomes the payment run's default.
      /// Unless the type is None, rate, row state (from cached invoices) and totals are then
      /// refreshed.
      /// </summary>
      private void toPayControlUpdated(TzPaymentInvoicePropertyType propertyType)
      {
         var row = gridInvoice.SelectedRow;
         if (row != null)
         {
            gridInvoice.BeginUpdate();
            var dataRow = row.Tag as TzDataRow;
            switch (propertyType)
            {
               case TzPaymentInvoicePropertyType.ToPay:
               case TzPaymentInvoicePropertyType.Fee:
                  row["toPay"].Value = toPayControl.ToPay;
                  row["toPayKC"].Value = toPayControl.ToPayKC;
                  row["exchangeRate"].Value = toPayControl.Rate;
                  row["fee"].Value = toPayControl.Fee;

                  dataRow[TzPaymentDetailFilter.fee].Value = toPayControl.Fee;
                  dataRow[TzPaymentDetailFilter.feeKeyCurr].Value = toPayControl.FeeKC;
                  // Example: panel ToPay −100 with fee 5 stores amount 95.
                  dataRow[TzPaymentDetailFilter.amount].Value = Math.Abs(toPayControl.ToPay) - toPayControl.Fee;
                  dataRow[TzPaymentDetailFilter.amountKeyCurr].Value = Math.Abs(toPayControl.ToPayKC) - toPayControl.FeeKC;
                  dataRow[TzPaymentDetailFilter.exchangeRate].Value = toPayControl.Rate;
                  paymentRun[TzPaymentRunFrnFilter.defaultExchangeRateFID].Value = toPayControl.Rate;

                  toPayControl.Difference = CalcTotalPay(row, dataRow) - toPayControl.ToPay;
                  break;
               case TzPaymentInvoicePropertyType.Discount:
                  dataRow[TzPaymentDetailFilter.discount].Value = row["discount"].Value = toPayControl.Discount;
                  toPayControl.Difference = CalcTotalPay(row, dataRow) - toPayControl.ToPay;
                  break;
               case TzPaymentInvoicePropertyType.WriteOff:
                  dataRow[TzPaymentDetailFilter.writeOff].Value = row["writeOff"].Value = toPayControl.WriteOff;
                  toPayControl.Difference = CalcTotalPay(row, dataRow) - toPayControl.ToPay;
                  break;
               case TzPaymentInvoicePropertyType.Text:
                  dataRow[TzPaymentDetailFilter.text].Value = row["text"].Value = toPayControl.PayText;
                  break;
            }
            gridInvoice.EndUpdate();
         }

         if (propertyType != TzPaymentInvoicePropertyType.None)
         {
            CheckRate();
            ProcessDetails(false);
            CheckTotalAmount();
         }
      }

      /// <summary>
      /// Ignores the event raised for the button being unchecked and any change while the locker is
      /// held, so the data reloads once per switch.
      /// </summary>
      private void rb_DebtorCreditor_CheckedChanged(object sender, EventArgs e)
      {
         var radioButton = sender as TzRadioButton;
         if (_lockEvents.Locked || !radioButton.Checked)
            return;

         if (rb_Debtor.Checked)
            PersonRole = TzPersonRole.Debitor;
         else
            PersonRole = TzPersonRole.Creditor;

         FillData();
      }
      #endregion
   }
}
