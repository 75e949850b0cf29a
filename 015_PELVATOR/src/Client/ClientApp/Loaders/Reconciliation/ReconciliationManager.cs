/*
 * Drives bank-statement reconciliation for one bank account in a WinForms client. LoadData finds
 * the account by the view model's account code, builds a query from the view model and asks the
 * CAMT report repository for comparison results or parsed postings, then raises CamtDataLoaded or
 * CamtReportParsed. Each repository call first goes through CancelAndTakeToken, which cancels the
 * previous operation's token; a superseded call returns false instead of publishing its results.
 * Actions on single results (auto-resolve, open, delete, new transaction, payment run, balance
 * correction) go through the client's transaction form or the repository, and most of them reload
 * afterwards. Client save, delete and query events also trigger a reload while EventLocker is
 * unlocked; Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZALVILIX;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;
using Obbenix.Core.Messages.Accounting.Synchronization;
using Obbenix.Core.Messages.CamtReports;
using TelbeNix;
using DradaVel;
using IxtaVik;

namespace PelvaTor.Reconciliation
{
    public class ReconciliationManager : IReconciliationManager, IDisposable
    {
        private const String ModuleName = "Reconciliation";

        /// <summary>
        /// Bank transaction codes that FillTransaction treats as cash movements. Counter postings
        /// for these codes go to the NAT default account instead of the debit or credit default.
        /// </summary>
        private static readonly String[] _cashAccountCodes = new String[] { "CDPT", "CWDL", "CHKD" };

        public ReconciliationViewModel ReconciliationViewModel { get; } = new ReconciliationViewModel();

        /// <summary>
        /// Read by the client event handlers. While it is locked, external save, delete and query
        /// events do not reload the data, so the manager's own edits can be made without triggering
        /// repeated reloads.
        /// </summary>
        public TzEventLocker EventLocker { get; private set; } = new TzEventLocker(true);

        /// <summary>
        /// Set by each LoadData call to the account whose number matches the view model's account
        /// code, or to null when none matches. CreateQuery and FixCamtResult read its fields, so
        /// they expect a LoadData call to have found an account first.
        /// </summary>
        public TzBankAccountDataRow BankAccount { get; private set; }

        public String BankAccountCurrencyCode
        {
            // The null-conditional gives null when no account is loaded. CalcAmounts then treats
            // that null as different from the key currency.
            get { return BankAccount?[TzBankAccountFrnFilter.SK_bername].StringTrimValue; }
        }

        public String KeyCurrencyCode
        {
            get { return client.Client[TzClientFrnFilter.SK_currencyCode].StringTrimValue; }
        }

        public Boolean IsDisposed { get; private set; }

        private readonly TzClient client = null;

        private readonly IWin32Window owner = null;

        private readonly IBankAccountsLoader bankAccountsLoader = null;

        private readonly ICamtReportRepository camtReportRepository = null;

        /// <summary>
        /// Captured once in the constructor. Dispose therefore removes exactly the log subscription
        /// that the constructor added, even if debug mode changes later.
        /// </summary>
        private readonly Boolean withLogs = false;

        /// <summary>
        /// Remembers the last chosen statement file across calls, so the next dialog can open on it
        /// or the dialog can be skipped.
        /// </summary>
        private String fileName = null;

        /// <summary>
        /// Replaced by every CancelAndTakeToken call. Only the newest source's token stays
        /// uncancelled.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Invoked each time a filter is built, so changes to the parsing settings take effect on
        /// the next load without recreating the manager.
        /// </summary>
        private readonly System.Func<CamtParsingSettings> _getCamtParsingSettings;

        public event System.Action<StatementCompareResult[]> CamtDataLoaded;

        public event System.Action<IList<SynchronizationPosting>> CamtReportParsed;

        public ReconciliationManager(
            TzClient client,
            IWin32Window owner,
            IBankAccountsLoader bankAccountsLoader,
            ICamtReportRepository camtReportRepository,
            System.Func<CamtParsingSettings> getCamtParsingSettings)
        {
            this.client = client ?? throw new ArgumentNullException(nameof(client));
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.bankAccountsLoader = bankAccountsLoader ?? throw new ArgumentNullException(nameof(bankAccountsLoader));
            this.camtReportRepository = camtReportRepository ?? throw new ArgumentNullException(nameof(camtReportRepository));
            this._getCamtParsingSettings = getCamtParsingSettings;

            // When debug mode is on, logger messages are forwarded to the client's message list as
            // warnings through OnLogMessage.
            this.withLogs = IxtaVik.TzTypesSettings.isDebugMode;

            if (this.withLogs)
            {
                LanviRa.BCLogger.Logger.OnLogMessage += OnLogMessage;
            }

            if (this.client != null)
            {
                // OnSaveTransaction also handles payment-run, manual-payment and invoice saves and
                // deletes; every one of these reloads like a transaction save. Dispose must remove
                // each of these handlers again.
                this.client.OnDeleteTransaction += this.OnDeleteTransaction;
                this.client.OnSaveTransaction += this.OnSaveTransaction;
                this.client.OnSavePaymentRun += this.OnSaveTransaction;
                this.client.OnDeletePaymentRun += this.OnSaveTransaction;
                this.client.OnSaveManualPayment += this.OnSaveTransaction;
                this.client.OnDeleteManualPayment += this.OnSaveTransaction;
                this.client.OnSaveInvoice += this.OnSaveTransaction;
                this.client.OnDeleteInvoice += this.OnSaveTransaction;
                this.client.QueryProcessed += this.OnQueryProcessed;
            }
        }

        /// <summary>
        /// Cancels the token held by whichever operation started last. When that operation resumes
        /// after its await, it sees the cancellation and returns false without raising events. The
        /// method then returns the token of a fresh source. It only signals cancellation; it does
        /// not wait for the earlier work to stop.
        /// </summary>
        public CancellationToken CancelAndTakeToken()
        {
            if (_cts != null)
            {
                _cts.Cancel();
            }
            _cts = new CancellationTokenSource();

            return _cts.Token;
        }

        public String ChooseStatementFile()
        {
            var hasFileSelectedOnPath = !String.IsNullOrEmpty(this.fileName) && System.IO.File.Exists(this.fileName);
            // Holding Ctrl while a previously chosen file still exists skips the dialog and
            // returns that file again. Without Ctrl, or when the file is gone, the dialog is
            // shown.
            var showSelectForm = !(Control.ModifierKeys == Keys.Control && hasFileSelectedOnPath);

            // The statements folder is created on demand so the dialog can start in it.
            if (!System.IO.Directory.Exists(TzTypesSettings.StatementsPath))
            {
                System.IO.Directory.CreateDirectory(TzTypesSettings.StatementsPath);
            }

            if (showSelectForm)
            {
                using (var dlg = new OpenFileDialog())
                {
                    // A remembered file preselects its own folder and name; otherwise the dialog
                    // opens in the statements folder.
                    if (hasFileSelectedOnPath)
                    {
                        dlg.InitialDirectory = System.IO.Path.GetDirectoryName(this.fileName);
                        dlg.FileName = System.IO.Path.GetFileName(this.fileName);
                    }
                    else
                    {
                        dlg.InitialDirectory = TzTypesSettings.StatementsPath;
                    }

                    dlg.Filter = "*.zip *.xml|*.zip;*.xml|(*.zip)|*.zip|(*.xml)|*.xml";

                    // On Cancel the method returns null but keeps the earlier fileName for the
                    // next call.
                    if (dlg.ShowDialog(this.owner) != DialogResult.OK)
                        return null;

                    this.fileName = dlg.FileName;
                }
            }

            return this.fileName;
        }

        public async Task<Boolean> LoadData()
        {
            // Case-insensitive match on the account number. When nothing matches, BankAccount
            // becomes null, nothing is loaded and no event is raised, yet the method still returns
            // true.
            BankAccount = bankAccountsLoader.BankAccounts.Find((b) =>
                TzIxtaVikHelper.EqualNoCase(
                    b[TzBankAccountFrnFilter.SK_number].StringTrimValue,
                    ReconciliationViewModel.AccountCode));

            if (BankAccount != null)
            {
                var token = CancelAndTakeToken();

                var query = CreateQuery();

                if (ReconciliationViewModel.ReconciliationView == ReconciliationView.Reconciliation)
                {
                    // Reconciliation view: the repository returns per-statement comparison
                    // results, which are handed to CamtDataLoaded listeners.
                    StatementCompareResult[] compareResults = await this.camtReportRepository.LoadReconciliationList(
                        query,
                        token);

                    // The auto-resolve button is shown when any transaction result has errors for
                    // which OnlyAutoresolvable holds; a null result hides it. This is set before
                    // the cancellation check, so a superseded call can still update it.
                    ReconciliationViewModel.AutoResolveButtonVisible = compareResults != null && compareResults.Any(r =>
                        r.TransactionCompareResults.Any(t => t.Errors.OnlyAutoresolvable()));

                    // A newer operation has taken over. Returning false here stops stale results
                    // from reaching the listeners.
                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }

                    CamtDataLoaded?.Invoke(compareResults);
                }
                else if (ReconciliationViewModel.ReconciliationView == ReconciliationView.AccSync)
                {
                    // AccSync view wraps the same filter and adds the balance-error flag, then
                    // gets parsed synchronization postings.
                    var syncQuery = new ParseCamtReportQuery
                    {
                        ReportFilter = query,
                        ShowBalanceErrors = ReconciliationViewModel.ShowBalanceErrors
                    };

                    var result = await this.camtReportRepository.ParseCamtReport(syncQuery, token);

                    if (token.IsCancellationRequested)
                    {
                        return false;
                    }

                    CamtReportParsed?.Invoke(result);
                }
                else
                {
                    // Any other view value faults the returned task.
                    throw new NotSupportedException();
                }

                // An event handler runs synchronously and may start a new operation, which cancels
                // this token. In that case the call reports false.
                if (token.IsCancellationRequested)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file as text on the calling thread before any await. The parsed
        /// comparison result goes to CamtDataLoaded without using BankAccount or the view model's
        /// filter.
        /// </summary>
        public async Task<Boolean> ParseStatement(String filename)
        {
            var data = System.IO.File.ReadAllText(filename);

            var token = CancelAndTakeToken();

            var compareResult = await camtReportRepository.ParseStatement(data, token);

            if (token.IsCancellationRequested)
            {
                return false;
            }

            CamtDataLoaded?.Invoke(compareResult);

            return true;
        }

        /// <summary>
        /// All five view model values are set before LoadData, because CreateQuery and the view
        /// switch read them from there.
        /// </summary>
        public async Task<Boolean> GetCamtReports(String accountCode, Boolean onlyUnprocessed, IxtaVik.ReconciliationTypeEnum type, ReconciliationPeriod period, ReconciliationView view)
        {
            this.ReconciliationViewModel.AccountCode = accountCode;
            this.ReconciliationViewModel.OnlyUnprocessed = onlyUnprocessed;
            this.ReconciliationViewModel.ReconciliationType = type;
            this.ReconciliationViewModel.ReconciliationPeriod = period;
            this.ReconciliationViewModel.ReconciliationView = view;

            return await LoadData();
        }

        /// <summary>
        /// Passing null for both ids lets the repository auto-resolve across the whole current
        /// query range. LoadData then takes its own new token to refresh.
        /// </summary>
        public async Task<Boolean> AutoResolve()
        {
            var token = CancelAndTakeToken();

            var query = CreateQuery();

            await this.camtReportRepository.AutoResolve(query, null, null, token);

            if (token.IsCancellationRequested)
            {
                return false;
            }

            return await LoadData();
        }

        public async Task FixCamtResult(ICompareResult result, Action<TransactionCompareResult> defaultHandler)
        {
            // Transaction results go down one of four paths in order: auto-resolve, payment run,
            // open existing target, or the caller's defaultHandler.
            if (result is TransactionCompareResult)
            {
                TransactionCompareResult tcResult = result as TransactionCompareResult;
                // When only auto-resolvable errors remain, the filter is narrowed to the source
                // transaction's date with no report ids. The target transaction id (possibly null)
                // and the source unique id are passed so the repository can resolve just this
                // pair.
                if (tcResult.Errors.OnlyAutoresolvable())
                {
                    var token = CancelAndTakeToken();

                    Obbenix.Core.Common.DTO.CamtReports.ReportFilter query = new Obbenix.Core.Common.DTO.CamtReports.ReportFilter()
                    {
                        ReportIds = new int[0],
                        DateFrom = tcResult.Source.Date,
                        DateUntil = tcResult.Source.Date,
                        ParsingSettings = this._getCamtParsingSettings.Invoke(),
                        BankAccountNumber = this.BankAccount[TzBankAccountFilter.SK_ID].StringTrimValue,
                        IBAN = this.BankAccount[TzBankAccountFilter.SK_iban].StringTrimValue,
                        AltIBAN = this.BankAccount[TzBankAccountFilter.SK_ibanalt].StringTrimValue,
                        Type = (int)this.ReconciliationViewModel.ReconciliationType
                    };

                    await this.camtReportRepository.AutoResolve(
                        query,
                        tcResult.Target?.TransactionID,
                        tcResult.Source.UniqueId,
                        token);

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    await LoadData();
                    
                    return;
                }

                // A payment run is offered only when every source posting carries a reference
                // number or is an FCToAcc posting. Otherwise an existing target is opened, and
                // with neither the caller decides what to do.
                if (IncomingPaymentEnabler(tcResult))
                {
                    await CreatePaymentRun(tcResult);
                }
                else if (tcResult.Target != null)
                {
                    OpenTransaction(tcResult.Target);
                }
                else
                {
                    defaultHandler(tcResult);
                }
            }

            else if (result is StatementCompareResult)
            {
                StatementCompareResult scr = result as StatementCompareResult;
                // Statement results need both sides present. Only balance mismatches lead to
                // action; any other statement error is ignored.
                if (scr.Target != null && scr.Source != null)
                {
                    if (scr.Errors.ContainsError<WrongBalanceFrom>() ||
                        scr.Errors.ContainsError<WrongBalanceUntil>())
                    {
                        // When both balances are wrong, the opening balance is corrected first.
                        Boolean isFrom = scr.Errors.ContainsError<WrongBalanceFrom>();

                        // Exact, case-sensitive match on the account number, used to book the
                        // correction on that account's ledger entry.
                        TzBankAccountDataRow bankAccount =
                            this.bankAccountsLoader.BankAccounts.Find(
                                (ba) => ba[TzBankAccountFrnFilter.SK_number].StringTrimValue ==
                                        this.ReconciliationViewModel.AccountCode);

                        String text = "Balance Transaction";

                        // The difference is source minus target, with a missing balance counted as
                        // 0. Example: source 1000 and target 950 give 50, booked debit on the bank
                        // account; source 950 and target 1000 give -50, which becomes a credit of
                        // 50.
                        Decimal amount = isFrom ?
                            (scr.Source.BalanceFrom.GetValueOrDefault() - scr.Target.BalanceFrom.GetValueOrDefault()) :
                            (scr.Source.BalanceUntil.GetValueOrDefault() - scr.Target.BalanceUntil.GetValueOrDefault());

                        Boolean isDebit = amount > 0;

                        amount = Math.Abs(amount);

                        TzTransactionForm form = this.client.FormTransaction;

                        // Runs when the form asks for its new transaction. It builds a two-posting
                        // collective entry, so both sides carry the same amount with opposite
                        // debit flags.
                        form.GetTransactionCallback = (transactionForm) =>
                        {
                            transactionForm.IsCloseAfterSave = true;

                            TzTransactionEditor transactionEditor = transactionForm.TransactionEditor;

                            DradaVel.Transaction transaction = transactionEditor.Transaction;

                            transaction.TransactionType = TzTransactionType.Transaction;
                            transaction[TzTransactionFrnFilter.SK_transType].Value = 3;
                            // An opening-balance correction is dated the day before the
                            // statement's DateFrom, so it falls before the period; a closing
                            // correction is dated DateUntil.
                            transaction.DocDate = isFrom ?
                                ((scr.Source.DateFrom.Date).AddDays(-1)) :
                                scr.Source.DateUntil;

                            DradaVel.Posting posting = new DradaVel.Posting();

                            transaction.AddPosting(posting);

                            posting.Amount = amount;
                            posting.AccountFID = bankAccount[TzBankAccountFilter.SK_accountFID].IntValue;
                            posting[TzPostingFrnFilter.SK_paccount].Value = bankAccount[TzBankAccountFrnFilter.SK_number].StringTrimValue;
                            posting.IsDebit = isDebit;
                            posting.Text = text;

                            posting = new DradaVel.Posting();

                            transaction.AddPosting(posting);

                            // The counter posting gets no account FID, only the localized
                            // placeholder text, and is left for the user to choose in the form.
                            posting[TzPostingFrnFilter.SK_paccount].Value = TzLocalization.CreateText(34604, "cAcc");

                            posting.Amount = amount;
                            posting.IsDebit = !isDebit;
                            posting.Text = text;

                            transactionEditor.Transaction = transaction;
                        };

                        form.SaveTransactionCallback = (transactionForm, readQuery) =>
                        {
                            return false;
                        };

                        form.NewTransaction(TzTransactionEditorType.CollectiveTransaction, TzTransactionType.None);
                    }
                }
            }
        }

        /// <summary>
        /// Gives false without a source transaction. Otherwise it is true when each posting has a
        /// reference number or is FCToAcc; an empty posting list also gives true. Example: one
        /// FCToAcc posting plus one with a reference gives true, and adding one posting with
        /// neither gives false.
        /// </summary>
        internal static Boolean IncomingPaymentEnabler(TransactionCompareResult tcResult)
        {
            if (tcResult.Source == null)
            {
                return false;
            }

            foreach (CamtPosting posting in tcResult.Source.Postings)
            {
                if (String.IsNullOrEmpty(posting.ReferenceNumber) && posting.PostingType != CamtPostingType.FCToAcc)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Simple and standard editor types open a transaction form filled from the CAMT
        /// transaction. Every other editor type is routed to a payment run.
        /// </summary>
        public async Task CreateTransaction(TzTransactionEditorType editorType, TransactionCompareResult result)
        {
            if (editorType == TzTransactionEditorType.SimpleTransaction ||
                editorType == TzTransactionEditorType.StandardTransaction)
            {
                CamtTransaction transaction = result.Source;

                TzTransactionForm form = TzClient.TransactionForm;

                // The form calls this when it creates the new transaction, which is where
                // FillTransaction copies the CAMT amounts and postings in.
                form.GetTransactionCallback = (f) =>
                {
                    FillTransaction(f, transaction, this.ReconciliationViewModel.AccountCode);
                };

                // The callback clears itself on first save, so later saves on the shared form do
                // not reuse it. It then closes the form and reports the save as handled.
                form.SaveTransactionCallback = (f, q) =>
                {
                    form.SaveTransactionCallback = null;

                    var guid = form.TransactionEditor.Transaction.Guid;

                    form.CloseForm(true);

                    return true;
                };

                form.NewTransaction(editorType, TzTransactionType.None);
            }
            else
            {
                await CreatePaymentRun(result);
            }
        }

        /// <summary>
        /// Maps the stored transaction to the editor that opens it. Invoices choose incoming or
        /// outgoing by IsDebit. Payments choose by PaymentTransactionType 1, 3 or 2, and other
        /// types stay on the standard editor. Example: a debit payment with type 1 opens as
        /// OutgoingPayment.
        /// </summary>
        public void OpenTransaction(DbTransaction transaction)
        {
            Guid transactionId = transaction.TransactionID;

            TzTransactionType tzTransactionType = (TzTransactionType)transaction.TransactionType;

            TzTransactionEditorType tzTransactionEditorType = TzTransactionEditorType.StandardTransaction;

            var isDebit = transaction.IsDebit;

            if (tzTransactionType == TzTransactionType.Invoice)
            {
                tzTransactionEditorType = isDebit ? TzTransactionEditorType.IncomingInvoice : TzTransactionEditorType.OutgoingInvoice;
            }
            else if (tzTransactionType == TzTransactionType.Payment)
            {
                if (transaction.PaymentTransactionType == 1)
                {
                    tzTransactionEditorType = isDebit ? TzTransactionEditorType.OutgoingPayment : TzTransactionEditorType.IncomingPayment;
                }
                else if (transaction.PaymentTransactionType == 3)
                {
                    tzTransactionEditorType = isDebit ? TzTransactionEditorType.ForeignPaymentSent : TzTransactionEditorType.ForeignPaymentReceived;
                }
                else if (transaction.PaymentTransactionType == 2)
                {
                    tzTransactionEditorType = TzTransactionEditorType.SalaryAccountEntry;
                }
            }

            this.client.FormTransaction.GetTransaction(tzTransactionEditorType, tzTransactionType, transactionId);
        }

        /// <summary>
        /// Transactions with an empty id are skipped, and the user must confirm. Only payment,
        /// invoice and transaction or incoming-payment types are deleted; any other type leaves
        /// success false. The list reloads only when the client reports no error. Being async void,
        /// exceptions here are not returned to the caller.
        /// </summary>
        public async void DeleteTransaction(DbTransaction transaction)
        {
            if (transaction.TransactionID == Guid.Empty)
                return;

            var anwser = MessageBox.Show(this.owner,
                    TzLocalization.CreateToolTipText(318318, "Do you want delete transaction?"),
                    TzLocalization.CreateText(318318, "Delete transaction"),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (anwser == DialogResult.Cancel)
                return;

            Boolean success = false;

            if (transaction.TransactionType == (Int32)TzTransactionType.Payment)
            {
                Payment tzPayment = new Payment();

                tzPayment.ID = transaction.TransactionID;

                success = this.client.DeleteManualPayment(tzPayment) == TzCommandError.None;
            }
            else if (transaction.TransactionType == (Int32)TzTransactionType.Invoice)
            {
                Invoice tzInvoice = new Invoice();

                tzInvoice.ID = transaction.TransactionID;

                success = this.client.DeleteInvoice(tzInvoice) == TzCommandError.None;
            }
            else if (transaction.TransactionType == (Int32)TzTransactionType.Transaction ||
                    transaction.TransactionType == (Int32)TzTransactionType.IncomingPayment)
            {
                DradaVel.Transaction tzTransaction = new DradaVel.Transaction();

                tzTransaction.ID = transaction.TransactionID;

                success = this.client.DeleteTransaction(tzTransaction) == TzCommandError.None;
            }

            if (success)
            {
                await LoadData();
            }
        }

        /// <summary>
        /// Fetches the raw report text by the source's report id and shows it in a modal viewer.
        /// Empty content shows a message and returns false.
        /// </summary>
        public async Task<Boolean> ShowCamtReport(TransactionCompareResult result)
        {
            var token = CancelAndTakeToken();

            var camtReportContent = await camtReportRepository.GetCamtReportContent(result.Source.CamtReportId, token);

            if (token.IsCancellationRequested)
            {
                return false;
            }

            if (String.IsNullOrEmpty(camtReportContent))
            {
                MessageBox.Show("Camt report content is empty");
                return false;
            }

            using (var form = new FormOrderStatement(XmlDocumentManager.CreateXmlDocumentManager(camtReportContent)))
            {
                form.ShowDialog(this.owner);
            }

            return true;
        }

        /// <summary>
        /// Returns false when the user cancels or the repository reports failure, without
        /// reloading. Otherwise the result of the reload is returned.
        /// </summary>
        public async Task<Boolean> DeleteCamtReport(Int32 reportID)
        {
            DialogResult answer = MessageBox.Show(this.owner,
                TzLocalization.Localize("Do you want delete statement?"),
                TzLocalization.Localize("Delete statement"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (answer == DialogResult.Cancel)
            {
                return false;
            }

            var token = CancelAndTakeToken();

            if (await camtReportRepository.DeleteCamtReport(reportID, token) == false)
            {
                return false;
            }

            return await LoadData();
        }

        /// <summary>
        /// The IsDisposed flag makes repeated calls harmless. The unsubscriptions mirror the
        /// constructor's subscriptions one for one.
        /// </summary>
        public void Dispose()
        {
            if (this.IsDisposed)
                return;

            this.IsDisposed = true;

            if (withLogs)
            {
                LanviRa.BCLogger.Logger.OnLogMessage -= this.OnLogMessage;
            }

            if (this.client != null)
            {
                this.client.OnDeleteTransaction -= this.OnDeleteTransaction;
                this.client.OnSaveTransaction -= this.OnSaveTransaction;
                this.client.OnSavePaymentRun -= this.OnSaveTransaction;
                this.client.OnDeletePaymentRun -= this.OnSaveTransaction;
                this.client.OnSaveManualPayment -= this.OnSaveTransaction;
                this.client.OnDeleteManualPayment -= this.OnSaveTransaction;
                this.client.OnSaveInvoice -= this.OnSaveTransaction;
                this.client.OnDeleteInvoice -= this.OnSaveTransaction;
                this.client.QueryProcessed -= this.OnQueryProcessed;
            }
        }

        /// <summary>
        /// The BankAccountNumber field is filled from the account's ID column, not its number
        /// column. The period, type, processed flag and parsing settings come from the view model
        /// and the settings callback at call time.
        /// </summary>
        private ReconciliationListQuery CreateQuery()
        {
            return new ReconciliationListQuery
            {
                BankAccountNumber = this.BankAccount[TzBankAccountFilter.SK_ID].StringTrimValue,
                IBAN = this.BankAccount[TzBankAccountFilter.SK_iban].StringTrimValue,
                AltIBAN = this.BankAccount[TzBankAccountFilter.SK_ibanalt].StringTrimValue,
                DateFrom = ReconciliationViewModel.ReconciliationPeriod.DateFrom,
                DateUntil = ReconciliationViewModel.ReconciliationPeriod.DateTo,
                Type = (Int32)ReconciliationViewModel.ReconciliationType,
                OnlyUnprocessed = this.ReconciliationViewModel.OnlyUnprocessed,
                ParsingSettings = this._getCamtParsingSettings.Invoke()
            };
        }

        /// <summary>
        /// The client role is chosen when the source is a debtor payment; otherwise the supplier
        /// role is used. Header data comes from the CAMT transaction.
        /// </summary>
        private async Task CreatePaymentRun(TransactionCompareResult result)
        {
            if (result.Source == null)
            {
                return;
            }

            CamtTransaction transaction = result.Source;

            TzPersonRole role = result.Source.IsDebtorPayment ? TzPersonRole.Client : TzPersonRole.Supplier;

            PaymentBuilder builder = new PaymentBuilder();

            builder
                .OnAccount(this.ReconciliationViewModel.AccountCode)
                .OnAccountNumber(transaction.AccountNumber)
                .WithDate(transaction.Date)
                .WithRawId(transaction.RawId)
                .WithValueDate(transaction.ValueDate)
                .WithConfirmationFlag(transaction.Confirmed)
                .WithFee(transaction.Fee)
                .OnEntry(transaction.Id)
                .WithTotalAmounts(transaction.Amount, transaction.AmountFc, transaction.IsDebit);

            // FCToAcc postings are left out of the invoice payments. These are the same postings
            // that IncomingPaymentEnabler accepts without a reference number.
            foreach (CamtPosting posting in transaction.Postings)
            {
                if (posting.PostingType != CamtPostingType.FCToAcc)
                {
                    builder.WithInvoicePayment(posting.PartyName, posting.ReferenceNumber,
                        posting.Amount, posting.AmountFc, posting.CurrencyCode,
                        posting.IsDebit, posting.Text);
                }
            }

            await builder.Build(this.owner, this.bankAccountsLoader, this.client, role, false);
        }

        /// <summary>
        /// Converts only when the bank account's currency differs from the key currency. A posting
        /// in the key currency has amount and fcAmount swapped. A posting in another currency whose
        /// rate is still 1 and whose two amounts are equal gets the client's rate for the date, and
        /// its amount is recalculated from fcAmount. Example: amount 100 and fcAmount 110 in key
        /// currency become amount 110 and fcAmount 100. In every case the rate is then recomputed
        /// from the final pair.
        /// </summary>
        private void CalcAmounts(String currencyCode, DateTime date, ref Decimal amount, ref Decimal fcAmount, ref Decimal rate)
        {
            if (BankAccountCurrencyCode != KeyCurrencyCode)
            {
                if (currencyCode == KeyCurrencyCode)
                {
                    var temp = fcAmount;
                    fcAmount = amount;
                    amount = temp;
                }
                else if (rate == 1 && amount == fcAmount)
                {
                    rate = this.client.GetCurrencyRate(currencyCode, date, rate);
                    amount = TzFormat.CalcAmount(fcAmount, rate, 1, this.client.Client.IsKCSwissRounded);
                }
            }

            rate = TzFormat.CalcRate(amount, fcAmount, 1, 1);
        }

        /// <summary>
        /// Skipped while locked or when the query failed. Only saving a CAMT report or an import
        /// parse reloads. Being async void, exceptions here are not returned to the event source.
        /// </summary>
        private async void OnQueryProcessed(TzQuery query)
        {
            if (this.EventLocker.Locked || query.Result != TzCommandError.None)
                return;

            var cmd = query.Cmd;

            if (cmd == TzCommand.QueryCamtReportSave
                || cmd == TzCommand.RunImportCamtParse)
            {
                await LoadData();
            }
        }

        private async void OnSaveTransaction(TzQuery query)
        {
            if (this.EventLocker.Unlocked)
            {
                await LoadData();
            }
        }

        private async void OnDeleteTransaction(TzQuery query)
        {
            if (this.EventLocker.Unlocked)
            {
                await LoadData();
            }
        }

        /// <summary>
        /// Debug log lines appear in the client's message list as warnings under this module's
        /// name.
        /// </summary>
        private void OnLogMessage(String msg)
        {
            this.client.AddMessage(ModuleName, msg, true, TzCommandError.Warning);
        }

        /// <summary>
        /// Fills a new simple or standard transaction from a CAMT transaction. The first posting
        /// books the full amount on the bank account's ledger entry in the statement's direction.
        /// Counter postings are booked in the opposite direction on default accounts.
        /// </summary>
        private void FillTransaction(TzTransactionForm form, CamtTransaction transaction, String accountCode)
        {
            DataSet dataSet = form.TransactionDataSet;

            DataTable accountingTable = dataSet.Tables["Account"];
            DataRow defaultsRow = dataSet.Tables["IsDefault"].Rows[0];

            // Looks up the ledger account FID for the given account code in the form's Account
            // table.
            Int32 fid = DataRowHelper.GetValue<Int32>(accountingTable.AsEnumerable().FirstOrDefault(acc =>
                DataRowHelper.GetValue<String>(acc, TzAccountFrnFilter.Number) == accountCode), TzAccountFilter.FID);

            // Each missing default account is read as -1, which marks it as absent in the account
            // choice below.
            var debDefaultAcc = DataRowHelper.GetSafeValue<Int32>(defaultsRow, TzIsDefaultFilter.DB_FID, -1);
            var credDefaultAcc = DataRowHelper.GetSafeValue<Int32>(defaultsRow, TzIsDefaultFilter.CR_FID, -1);
            var natDefaultAcc = DataRowHelper.GetSafeValue<Int32>(defaultsRow, TzIsDefaultFilter.NAT_FID, -1);

            // Removes the editor types that this flow does not fill, leaving the plain transaction
            // editors to choose from.
            form.TypesRemove(
                TzTransactionEditorType.IncomingInvoice,
                TzTransactionEditorType.OutgoingInvoice,
                TzTransactionEditorType.SalaryAccountEntry,
                TzTransactionEditorType.OutgoingCreditNote,
                TzTransactionEditorType.ForeignPaymentSent,
                TzTransactionEditorType.ForeignPaymentReceived
                );

            TzTransactionEditor transactionEditor = form.TransactionEditor;

            DradaVel.Transaction tzTransaction = transactionEditor.Transaction;

            // Existing postings are cleared so only the postings built here remain.
            tzTransaction.Postings.Clear();

            Decimal amount = transaction.Amount;
            Decimal amountFC = transaction.AmountFc;
            Decimal rate = 1;

            CalcAmounts(transaction.CurrencyCode, transaction.Date, ref amount, ref amountFC, ref rate);

            DradaVel.Posting posting = new DradaVel.Posting();

            posting.Amount = amount;
            posting.FcAmount = amountFC;
            posting.ExchangeRate = rate;
            posting.IsDebit = transaction.IsDebit;
            posting.Text = transaction.Text;
            posting.AccountFID = fid;
            posting[TzPostingFrnFilter.SK_paccount].Value = accountCode;

            tzTransaction.AddPosting(posting);

            tzTransaction.DocDate = transaction.Date;
            tzTransaction.RawId = transaction.RawId;

            var postings = new List<Obbenix.Core.Common.Reconciliation.Entities.Posting>();

            // The simple editor takes only the first CAMT posting as its counter line; other
            // editors take all of them.
            if (transactionEditor is TzSimpleTransactionEditor)
            {
                postings.Add(transaction.Postings[0]);
            }
            else
            {
                postings.AddRange(transaction.Postings);
            }

            foreach (Obbenix.Core.Common.Reconciliation.Entities.Posting post in postings)
            {
                DradaVel.Posting tzPosting = new DradaVel.Posting();

                amount = post.Amount;
                amountFC = post.AmountFc;
                rate = 1;

                CalcAmounts(post.CurrencyCode, transaction.Date, ref amount, ref amountFC, ref rate);

                tzPosting.Amount = amount;
                tzPosting.FcAmount = amountFC;
                tzPosting.ExchangeRate = rate;
                // Counter postings flip each source posting's own debit flag.
                tzPosting.IsDebit = !post.IsDebit;
                var description = post.Text;

                if (String.IsNullOrEmpty(description))
                {
                    description = transaction.Text;
                }
                tzPosting.Text = description;

                var fidAccount = -1;

                // The account choice falls through in order: the NAT default for cash codes, then
                // the credit default when the statement transaction is a debit or the debit
                // default otherwise, then the localized placeholder when that default is -1 too.
                if (_cashAccountCodes.Contains(transaction.BankTransactionCode))
                {
                    fidAccount = natDefaultAcc;
                }

                if (fidAccount == -1)
                {
                    fidAccount = transaction.IsDebit ? credDefaultAcc : debDefaultAcc;
                }

                tzPosting.AccountFID = fidAccount;

                if (fidAccount == -1)
                {
                    tzPosting[TzPostingFrnFilter.SK_paccount].Value = TzLocalization.CreateText(34604, "cAcc");
                }

                tzTransaction.AddPosting(tzPosting);
            }

            transactionEditor.Transaction = tzTransaction;
        }
    }
}
