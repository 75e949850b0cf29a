/*
 * Provides the booking-transaction variant of the DMS document retriever, which lists documents in
 * a grid and creates accounting transactions from them. The constructor's optional transaction ID
 * switches on link mode. In that mode InitGrid and OnFillGridRow stop after the base work, so none
 * of the transaction columns are added or filled. Otherwise InitGrid adds read-only columns,
 * OnFillGridRow copies transaction fields into them, and OnCreateDocument reads the same columns
 * back to build a balanced two-posting transaction. OnCreateDocument then opens it in a
 * transaction form whose save and close callbacks report the result and may resume the batch.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;
using Document = PelvaTor.Classes.DMSDocuments.Document;

namespace PelvaTor
{
    public class TransactionRetreiver : DocumentRetreiver
    {
        /// <summary>
        /// Null means no transaction was given and IsLinkMode is false; any value, including
        /// Guid.Empty, makes IsLinkMode true.
        /// </summary>
        private Guid? _transactionID;

        // die Buchungsdokumente im DMS (GetTransactions ist der Name der Buchungsliste, CMD_TRANSACTIONS_GET)
        public override TzCommand DocumentsCommand => TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS;

        public TransactionRetreiver(Guid? transactionID = null) : base(null, null, Guid.Empty)
        {
            _transactionID = transactionID;
        }

        public override IDMSFileSettings OnGetDMSSettings(DMSManager manager)
        {
            return manager.TransactionSettings;
        }

        public override bool ShowAdditionalText
        {
            get
            {
                return false;
            }
        }

        public override Type JokerType
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Governs whether the grid gets the transaction-specific columns and whether rows are
        /// filled from transaction data.
        /// </summary>
        public override bool IsLinkMode
        {
            get
            {
                return _transactionID.HasValue;
            }
        }

        public override string TableName
        {
            get
            {
                return nameof(Transaction);
            }
        }

        public override string FormCaption
        {
            get
            {
                return TzLocalization.CreateText(311401, "Form DMS Transactions");
            }
        }

        public override string ProcessCaption
        {
            get
            {
                return TzLocalization.CreateText(311402, "Get Transactions");
            }
        }

        public override string CreateText
        {
            get
            {
                return TzLocalization.CreateText(311403, "Create Transaction");
            }
        }

        public override string CreateItemsText
        {
            get
            {
                return TzLocalization.Localize("ID_CREATE_TRANSACTIONS");
            }
        }

        public override string Name
        {
            get
            {
                return nameof(TransactionRetreiver);
            }
        }

        /// <summary>
        /// Adds two new columns to the filter row's table and fills them: the current fiscal year's
        /// name and onlyNotLinked = true. DataColumnCollection.Add throws when a column of that
        /// name already exists, so this must run only once per table.
        /// </summary>
        public override void OnFillFilter(DataRow dr, TzClientManager clientManager)
        {
            dr.Table.Columns.Add("fiscalYearName", typeof(string));
            dr["fiscalYearName"] = clientManager.FiscalYear.Name;
            dr.Table.Columns.Add("onlyNotLinked", typeof(bool));
            dr["onlyNotLinked"] = true;
        }

        protected override async Task<bool> OnCreateDocument(Document doc)
        {
            // The grid may have been disposed while the document was being fetched. In that case,
            // as when the fetch fails, nothing is created and false is returned.
            if (!await doc.GetDocumentAsync(this) || _grid.IsDisposed) return false;
            var createTransactionMsg = TzLocalization.Localize("ID_DOCSGRID_CREATE_TRANSACTION");
            // The message shown here is withdrawn by the same call with false once the form has
            // received the transaction.
            OnHandleMessage(createTransactionMsg, true);
            var row = doc.GridRow;
            var docNumber = row["docNum"].IntValue;
            var transaction = new Transaction
            {
                TransactionType = TzTransactionType.B,
                DocType = row["docType"].StringValue,
                DocDate = row["docDate"].DateValue
            };
            // A document number of 0 or less leaves DocNum unset on the new transaction.
            if (docNumber > 0) transaction.DocNum = docNumber;

            // Both postings take the same amount, foreign-currency amount, rate, text and free
            // code, and differ only in side and account. An amount of 100 therefore books 100 to
            // debitAccount and 100 to creditAccount, so the transaction balances.
            var debitPosting = new Posting
            {
                IsDebit = true,
                Amount = row["amount"].DecimalValue,
                FcAmount = row["fcAmount"].DecimalValue,
                ExchangeRate = row["exchangeRate"].DecimalValue,
                Text = row["text"].StringTrimValue,
                FreeCode = row["freeCode"].StringTrimValue
            };
            debitPosting[TzPostingFrnFilter.Account].Value = row["debitAccount"].StringValue;
            transaction.AddPosting(debitPosting);

            // Credit side, built the same way as the debit posting but booked to creditAccount.
            var creditPosting = new DradaVel.Posting
            {
                IsDebit = false,
                Amount = row["amount"].DecimalValue,
                FcAmount = row["fcAmount"].DecimalValue,
                ExchangeRate = row["exchangeRate"].DecimalValue,
                Text = row["text"].StringTrimValue,
                FreeCode = row["freeCode"].StringTrimValue
            };
            creditPosting[TzPostingFrnFilter.Account].Value = row["creditAccount"].StringValue;
            transaction.AddPosting(creditPosting);

            // Reset for each creation, so the Closed handler below sees only whether this form's
            // transaction was saved.
            _isTransactionSaved = false;
            var transactionForm = TransactionForm;

            // The form calls this with its editor. The editor receives the prepared transaction,
            // runs CheckSave, and the progress message is withdrawn.
            transactionForm.GetTransactionCallback = f =>
            {
                f.TransactionEditor.Transaction = transaction;
                f.TransactionEditor.CheckSave();
                OnHandleMessage(createTransactionMsg, false);
            };

            // The handler clears SaveTransactionCallback after its first run. Later saves in the
            // same form therefore do not call OnDocumentCreated for this row again.
            transactionForm.SaveTransactionCallback += (f, q) =>
            {
                _isTransactionSaved = true;
                OnDocumentCreated(row);
                f.SaveTransactionCallback = null;
                return true;
            };

            // On close, a saved transaction with the create-items toggle checked keeps the toggle
            // checked and queues BatchAction through AddMainAction. A close without saving
            // unchecks the toggle.
            transactionForm.Closed += (sender, args) =>
            {
                var checkCreateItem = tsb_CreateItems.Checked;
                OnHandleMessage(null, true);
                if (tsb_CreateItems != null)
                {
#pragma warning disable  VSTHRD101
                    if (_isTransactionSaved)
                    {
                        if (checkCreateItem)
                        {
                            tsb_CreateItems.Checked = true;
                            AddMainAction(async () =>
                            {
                                await BatchAction();
                            });
                        }
                    }
                    else
                    {
                        tsb_CreateItems.Checked = false;
                    }
#pragma warning restore VSTHRD101
                }
            };
            // Not awaited. The true returned below means the form was started, not that the user
            // saved the transaction.
            transactionForm.NewSimpleTransactionAsync(null, doc.Settings, null, FillAction.None);
            return true;
        }

        /// <summary>
        /// The base columns are added first; link mode stops there. The column keys added below are
        /// the ones OnFillGridRow writes and OnCreateDocument reads, so renaming one means changing
        /// all three places.
        /// </summary>
        public override void InitGrid(TzGrid grid)
        {
            base.InitGrid(grid);
            if (IsLinkMode) return;

            var column = new TzColumn("docDate", TzLocalization.Localize("ID_DOC_RETREIVER_DOCDATE_COLUMN"))
            {
                Width = 80,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Left,
                EditControl = new TzGridDatePicker()
            };
            _grid.Columns.Add(column);

            column = new TzColumn("docType", TzLocalization.Localize("ID_DOC_RETREIVER_DOCTYPE_COLUMN"))
            {
                Width = 80,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Left,
            };
            _grid.Columns.Add(column);

            column = new TzColumn("docNum", TzLocalization.Localize("ID_DOC_RETREIVER_DOCNUM_COLUMN"))
            {
                Width = 80,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Left,
                CaptionID = 311400
            };
            _grid.Columns.Add(column);

            // Each numeric column gets its own editor with the matching input type: currency for
            // the two amounts, exchange rate for the rate, VAT rate for the VAT column.
            var amountEdit = new TzGridNumberEdit();
            amountEdit.InputType = TzInputType.Currency;
            column = new TzColumn("amount", TzLocalization.Localize("ID_DOC_RETREIVER_AMOUNT_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Right,
                EditControl = amountEdit
            };
            _grid.Columns.Add(column);

            var fcAmountEdit = new TzGridNumberEdit();
            fcAmountEdit.InputType = TzInputType.Currency;
            column = new TzColumn("fcAmount", TzLocalization.Localize("ID_DOC_RETREIVER_FCAMOUNT_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Right,
                EditControl = fcAmountEdit
            };
            _grid.Columns.Add(column);

            var rateEdit = new TzGridNumberEdit();
            rateEdit.InputType = TzInputType.ExchangeRate;
            column = new TzColumn("exchangeRate", TzLocalization.Localize("ID_DOC_RETREIVER_RATE_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Right,
                EditControl = rateEdit
            };
            _grid.Columns.Add(column);

            column = new TzColumn("debitAccount", TzLocalization.Localize("ID_DOC_RETREIVER_DEBACC_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Center
            };
            _grid.Columns.Add(column);

            column = new TzColumn("creditAccount", TzLocalization.Localize("ID_DOC_RETREIVER_CREDACC_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Center,
            };
            _grid.Columns.Add(column);

            column = new TzColumn("vatCode", TzLocalization.Localize("ID_DOC_RETREIVER_VAT_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Center,
            };
            _grid.Columns.Add(column);

            column = new TzColumn("vatRate", TzLocalization.Localize("ID_DOC_RETREIVER_VATRATE_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Center,
                EditControl = new TzGridNumberEdit
                {
                    InputType = TzInputType.VATRate
                }
            };
            _grid.Columns.Add(column);

            column = new TzColumn("text", TzLocalization.Localize("ID_DOC_RETREIVER_TEXT_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Left
            };
            _grid.Columns.Add(column);

            column = new TzColumn("freeCode", TzLocalization.Localize("ID_DOC_RETREIVER_FREE_COLUMN"))
            {
                Width = 120,
                AllowEdit = false,
                TextAlign = System.Windows.Forms.HorizontalAlignment.Left
            };
            _grid.Columns.Add(column);
        }

        /// <summary>
        /// Fills a grid row from one transaction record after the base fill; in link mode only the
        /// base fill happens.
        /// </summary>
        public override void OnFillGridRow(TzRow row, TzDataRow dr)
        {
            base.OnFillGridRow(row, dr);

            if (IsLinkMode) return;

            row["docType"].Value = dr[TzTransactionFilter.DocType].Value;
            row["docDate"].Value = dr[TzTransactionFilter.DocDate].Value;
            // The document number, the amounts and the VAT rate are written only when non-zero. A
            // record with amount 0 therefore shows an empty cell rather than 0.
            if (dr[TzTransactionFilter.DocNum].IntValue > 0) row["docNum"].Value = dr[TzTransactionFilter.DocNum].IntValue;
            if (dr[TzTransactionFrnFilter.Amount].DecimalValue != 0) row["amount"].Value = dr[TzTransactionFrnFilter.Amount].Value;
            if (dr[TzTransactionFrnFilter.FcAmount].DecimalValue != 0) row["fcAmount"].Value = dr[TzTransactionFrnFilter.FcAmount].Value;
            // The rate is decided by whether the field is assigned, not by its value. An assigned
            // rate of 0 is shown, and an unassigned one is set to null so the cell is blank.
            if (dr[TzTransactionFrnFilter.ExchangeRate].Assigned)
            {
                row["exchangeRate"].Value = dr[TzTransactionFrnFilter.ExchangeRate].DecimalValue;
            }
            else
            {
                row["exchangeRate"].Value = null;
            }
            row["debitAccount"].Value = dr[TzTransactionFrnFilter.DebitAccount].Value;
            row["creditAccount"].Value = dr[TzTransactionFrnFilter.CreditAccount].Value;
            row["vatCode"].Value = dr[TzTransactionFrnFilter.VatCode].Value;
            if (dr[TzTransactionFrnFilter.VatRate].DecimalValue != 0) row["vatRate"].Value = dr[TzTransactionFrnFilter.VatRate].DecimalValue;
            row["text"].Value = dr[TzTransactionFrnFilter.Text].Value;
            row["freeCode"].Value = dr[TzTransactionFrnFilter.FreeCode].Value;
        }

    }
}
