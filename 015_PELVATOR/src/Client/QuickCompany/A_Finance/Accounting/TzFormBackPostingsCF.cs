/*
 * Builds and posts a back-posting transaction that reverses the carried-forward balances of
 * balance-sheet accounts. Get sends the chosen date to the server, and Fill turns each returned
 * active or passive account with a nonzero balance into a TzPostingDataRow. That row is kept in
 * the grid row's Tag, and CreateNewGridRow creates the row. Swap then redraws the amounts, text,
 * document group and number from the option controls, and it runs again after each option changes.
 * On OK, SaveTransaction reads the Tag postings, not the grid cells, and sends one transaction
 * with all its postings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Основное окно для Backpostings Balance CF
    /// </summary>
    public partial class TzFormBackPostingsCF : TzForm
    {
        #region Constructor

        /// <summary>
        /// The date picker is limited to the current fiscal year, and it starts on the fiscal
        /// year's begin date.
        /// </summary>
        public TzFormBackPostingsCF()
        {
            InitializeComponent();
            Init();
            dtp_Date.MinValue = TzClient.Instance.FiscalYear[TzFiscalYearFilter.BeginDate].DateValue;
            dtp_Date.MaxValue = TzClient.Instance.FiscalYear[TzFiscalYearFilter.EndDate].DateValue;
            // The ValueChanged handler calls Get. The old value is compared before assigning, so
            // Get is called directly only when the value already equals the begin date. In every
            // other case, the assignment is relied on to load the data.
            bool isEqualOldValue = dtp_Date.Value == TzClient.Instance.FiscalYear[TzFiscalYearFilter.BeginDate].DateValue;
            dtp_Date.Value = TzClient.Instance.FiscalYear[TzFiscalYearFilter.BeginDate].DateValue;
            if (isEqualOldValue)
                Get();
        }

        /// <summary>
        /// Инициализация окна
        /// </summary>
        private void Init()
        {
            // Column keys such as "docNum", "debitGrossAmount" and "exchangeRate" are the names
            // CreateNewGridRow and Swap use to reach cells, so renaming a column here means
            // changing them too. All columns are display-only.
            be_NumberRange.AutoComplete = false;
            be_NumberRange.IsUsualForm = true;
            grid_BackPostings.BeginUpdate();
            //Номер документа
            var column = new TzColumn("docNum", "Doc.#");
            // The document number is shown as an integer. It is written only by Swap, from the
            // number-range text.
            TzGridNumberEdit docNum = new TzGridNumberEdit();
            docNum.InputType = TzInputType.Integer;
            column.EditControl = docNum;
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.AllowSort = true;
            column.CaptionID = 34601;
            grid_BackPostings.Columns.Add(column);
            //Дата документа
            column = new TzColumn("docDate", "D.-Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34602;
            grid_BackPostings.Columns.Add(column);
            //Тип документа
            column = new TzColumn("docType", "Doc.-Grp");
            column.Width = 20;
            column.AllowEdit = false;
            column.AllowEdit = false;
            column.CaptionID = 34600;
            grid_BackPostings.Columns.Add(column);
            //Код счета
            column = new TzColumn("accountCode", "Acc");
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34603;
            grid_BackPostings.Columns.Add(column);
            //Текст проводки
            column = new TzColumn("text", "Text");
            column.Width = 140;
            column.AllowEdit = false;
            column.CaptionID = 34605;
            grid_BackPostings.Columns.Add(column);
            //Сумма в дебет с оборотов
            TzGridNumberEdit debitGrossAmount = new TzGridNumberEdit();
            // Debit and credit show zero values, but the foreign amount hides zeros. The
            // exchange-rate column uses the rate input type instead of the amount type.
            debitGrossAmount.IsShowZero = true;
            debitGrossAmount.InputType = TzInputType.Amount;
            column = new TzColumn("debitGrossAmount", "Debit");
            column.Width = 80;
            column.AllowEdit = false;
            column.EditControl = debitGrossAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34606;
            grid_BackPostings.Columns.Add(column);
            //Сумма в кредит с оборотов
            TzGridNumberEdit creditGrossAmount = new TzGridNumberEdit();
            creditGrossAmount.IsShowZero = true;
            creditGrossAmount.InputType = TzInputType.Amount;
            column = new TzColumn("creditGrossAmount", "Credit");
            column.Width = 80;
            column.AllowEdit = false;
            column.EditControl = creditGrossAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34607;
            grid_BackPostings.Columns.Add(column);
            //Код валюты со счета
            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 50;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 34611;
            grid_BackPostings.Columns.Add(column);
            //Сумма из оборотов счета
            TzGridNumberEdit grossFcAmount = new TzGridNumberEdit();
            grossFcAmount.IsShowZero = false;
            grossFcAmount.InputType = TzInputType.Amount;
            column = new TzColumn("grossFcAmount", "F.-Amount");
            column.Width = 80;
            column.AllowEdit = false;
            column.EditControl = grossFcAmount;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34612;
            grid_BackPostings.Columns.Add(column);
            //Обменный курс
            TzGridNumberEdit exchRate = new TzGridNumberEdit();
            exchRate.IsShowZero = true;
            exchRate.InputType = TzInputType.ExRate;
            column = new TzColumn("exchangeRate", "Ex.-Rate");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = exchRate;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34613;
            grid_BackPostings.Columns.Add(column);
            grid_BackPostings.ReadOnly = false;
            grid_BackPostings.EndUpdate();
        }

        #endregion

        #region Функции

        /// <summary>
        /// Получение данных
        /// </summary>
        private void Get()
        {
            // The server receives a one-row "Settings" table that holds only the date. If the
            // answer is an error, nothing changes and the grid keeps its previous rows.
            var beginDate = dtp_Date.Value;
            using (var query = new TzQuery(this, TzCommand.GetBackPostingsCF))
            {
                var table = query.DS.Tables.Add("Settings");
                table.Columns.Add("date", typeof(DateTime));
                table.Rows.Add(beginDate);
                using (var answer = TzClient.Manager.ProcessQuery(query))
                {
                    // Fill works on a copy, because the answer is disposed when this using block
                    // ends.
                    if (answer.Result == TzCommandError.NoError)
                        Fill(answer.DS.Copy());
                }
            }
        }

        /// <summary>
        /// Формируем строку для грида
        /// </summary>
        /// <param name="ds"></param>
        private void Fill(DataSet ds)
        {
            // The number-range list is reloaded on every fetch, and the first item flagged
            // IsDefault becomes selected. A user's earlier choice is lost whenever the date
            // changes.
            DataTable table = ds.Tables["NumRange"];
            be_NumberRange.ImportFromTable(table); // импортируем в контрол
            foreach (TzRow row in be_NumberRange.Items)
            {
                if ((row.Tag as TzNumRangeDataRow)[TzNumRangeFrnFilter.IsDefault].BooleanValue)
                {
                    be_NumberRange.SelectedItem = row;
                    break;
                }
            }
            table = ds.Tables["Account"];
            // The grid is cleared even when the answer has no "Account" table, and Swap still runs
            // at the end.
            grid_BackPostings.Rows.Clear();
            if (table != null)
            {
                if (!table.Columns.Contains("text"))
                    table.Columns.Add("text", typeof(string));
                // QueueNum starts at 1 and rises by one only for postings that are actually added,
                // so the numbers stay consecutive. Only the row with QueueNum 1 is shaded and
                // shows the document cells.
                int queueNum = 1;
                grid_BackPostings.BeginUpdate();
                foreach (DataRow row in table.Rows)
                {
                    TzAccountTypeEnum accType = (TzAccountTypeEnum)Convert.ToInt32(row["accTypeFID"]);
                    // Only active and passive accounts are used. Other account types are skipped.
                    if (accType == TzAccountTypeEnum.Active || accType == TzAccountTypeEnum.Passive)
                    {
                        decimal grossAmount = Convert.ToDecimal(row["balanceCF"]);
                        decimal grossFcAmount = Convert.ToDecimal(row["balanceCFFC"]);
                        // An account is skipped if either balance is zero, which also keeps the
                        // exchange-rate division below from dividing by zero.
                        if (grossAmount != 0 && grossFcAmount != 0)
                        {
                            TzPostingDataRow posting = new TzPostingDataRow();
                            posting[TzPostingFilter.AccountID].Value = Convert.ToInt32(row["accountID"]);
                            posting[TzPostingFrnFilter.AccountCode].Value = Convert.ToString(row["code"]);
                            posting[TzPostingFrnFilter.Date].Value = dtp_Date.Value;
                            // The side is taken from the sign before the passive flip. For
                            // example, an active account with balanceCF -100 and balanceCFFC -80
                            // becomes a debit of 100 with a foreign debit of 80.
                            bool isDebit = grossAmount < 0;
                            if (accType == TzAccountTypeEnum.Passive)
                            {
                                // For passive accounts both values are negated together, so their
                                // ratio, and therefore the exchange rate, does not change.
                                grossAmount *= -1;
                                grossFcAmount *= -1;
                            }
                            posting[TzPostingFilter.Debit].Value = isDebit;
                            if (isDebit)
                            {
                                posting[TzPostingFrnFilter.DebitGrossAmount].Value = Math.Abs(grossAmount);
                                posting[TzPostingFrnFilter.DebitGrossFcAmount].Value = Math.Abs(grossFcAmount);
                            }
                            else
                            {
                                posting[TzPostingFrnFilter.CreditGrossFcAmount].Value = Math.Abs(grossFcAmount);
                                posting[TzPostingFrnFilter.CreditGrossAmount].Value = Math.Abs(grossAmount);
                            }

                            posting[TzPostingFilter.QueueNum].Value = queueNum; // обязательный параметр!!!
                            queueNum++;
                            posting[TzPostingFrnFilter.CurrencyID].Value = Convert.ToInt32(row["currencyFID"]);
                            posting[TzPostingFrnFilter.CurrencyCode].Value = Convert.ToString(row["currencyCode"]);
                            // Amount always holds the absolute foreign amount, whatever the side.
                            // Swap displays it as the foreign amount.
                            posting[TzPostingFrnFilter.Amount].Value = Math.Abs(grossFcAmount);

                            if (posting[TzPostingFrnFilter.CurrencyID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyID].IntValue)
                            {
                                // The rate is base amount divided by foreign amount, rounded to
                                // six places. For example, 100 / 80 gives 1.250000. The rate is
                                // set only for accounts whose currency is not the client's base
                                // currency.
                                decimal exchangeRate = Decimal.Round(grossAmount / grossFcAmount, 6);
                                posting[TzPostingFilter.ExchangeRate].Value = exchangeRate;
                            }
                            bool isColorCell = posting[TzPostingFilter.QueueNum].IntValue == 1;
                            Color color = posting[TzPostingFilter.QueueNum].IntValue != 1 ? Color.FromArgb(255, 255, 255) : Color.FromArgb(235, 235, 235);
                            TzRow gridRow = CreateNewGridRow(posting, color, isColorCell);
                            grid_BackPostings.Rows.Add(gridRow);
                        }
                    }
                }

                grid_BackPostings.EndUpdate();
            }

            Swap();
        }

        /// <summary>
        /// Создание новой строки грида
        /// </summary>
        /// <param name="posting"></param>
        /// <param name="backColor"></param>
        /// <returns></returns>
        private TzRow CreateNewGridRow(TzPostingDataRow posting, Color backColor, bool visibleCells)
        {
            // The posting is stored in Tag, and Swap and SaveTransaction later read it back from
            // there. Debit and credit amounts are not set here, because Swap fills them.
            var row = grid_BackPostings.NewRow();
            row.Tag = posting;
            // Currency, foreign amount and rate cells are shown only for foreign-currency
            // accounts. For base-currency rows they stay hidden.
            if (posting[TzPostingFrnFilter.CurrencyID].IntValue != TzClient.Instance.Client[TzClientFrnFilter.BaseCurrencyID].IntValue)
            {
                row["currencyCode"].Visible = true;
                row["grossFcAmount"].Visible = true;
                row["exchangeRate"].Visible = true;
            }
            else
            {
                row["currencyCode"].Visible = false;
                row["grossFcAmount"].Visible = false;
                row["exchangeRate"].Visible = false;
            }
            row["docDate"].Value = posting[TzPostingFrnFilter.Date].DateTimeValue;
            row["accountCode"].Value = posting[TzPostingFrnFilter.AccountCode].StringTrimValue;
            row["text"].Value = posting[TzPostingFilter.Text].StringTrimValue;
            row["currencyCode"].Value = posting[TzPostingFrnFilter.CurrencyCode].StringTrimValue;
            row["exchangeRate"].Value = posting[TzPostingFilter.ExchangeRate].DecimalValue;
            row.BackColor = backColor;

            // Document type, number and date are shown only on the row passed visibleCells = true.
            // Fill passes true only for the first posting.
            row["docType"].Visible = visibleCells;
            row["docNum"].Visible = visibleCells;
            row["docDate"].Visible = visibleCells;
            return row;
        }

        /// <summary>
        /// изменение знака
        /// </summary>
        private void Swap()
        {
            grid_BackPostings.BeginUpdate();
            // With swap sign checked, each amount is shown on the opposite side and negated.
            // Otherwise it stays on its original side with its original sign. For example, a
            // credit posting of 100 shows -100 in red under Debit with swap sign, and 100 in blue
            // under Credit without it.
            bool isSw = rb_swapSign.Checked;
            string docGroup = tb_DocGroup.Text.Trim();
            Int32 _docNum = -1;
            // TryParse writes 0 when parsing fails. So isAppend is false only when the text parses
            // as -1, and then the number cells are left untouched.
            Int32.TryParse(be_NumberRange.EditText.Trim(), out _docNum);
            Guid oldPostingGuid = Guid.Empty;
            bool isAppend = _docNum != -1;

            foreach (TzRow gridRow in grid_BackPostings.Rows)
            {
                TzPostingDataRow posting = (TzPostingDataRow)gridRow.Tag;
                Guid postingFID = posting[TzPostingFilter.TransactionID].GuidValue;
                DateTime docDate = (DateTime)gridRow["docDate"].Value;
                // The number goes up by one each time the transaction id differs from the previous
                // row's, so consecutive rows with the same id share a number. For example, with
                // 100 entered and one id that differs from Guid.Empty, every row shows 101.
                if (postingFID != oldPostingGuid)
                {
                    oldPostingGuid = postingFID;
                    _docNum++;
                }

                // The same text goes into every row: the text box contents when the checkbox is
                // set, otherwise an empty string.
                string txtPostingText = chb_UseFollowingText.Checked ? tb_Text.Text.Trim() : String.Empty;
                gridRow["text"].Value = txtPostingText;
                // Exactly one of the debit and credit cells is visible per row. The visible one is
                // picked by the posting's Debit flag, inverted in swap-sign mode.
                gridRow["debitGrossAmount"].Visible = isSw ? !posting[TzPostingFilter.Debit].BooleanValue : posting[TzPostingFilter.Debit].BooleanValue;
                gridRow["creditGrossAmount"].Visible = isSw ? posting[TzPostingFilter.Debit].BooleanValue : !posting[TzPostingFilter.Debit].BooleanValue;
                if (isAppend) { 
                gridRow["docNum"].Value = _docNum;
                }
                // The document group is written to every row, but it stays visible only on the
                // first row.
                gridRow["docType"].Value = docGroup;

                decimal debitAmount = isSw ? -posting[TzPostingFrnFilter.CreditGrossAmount].DecimalValue : posting[TzPostingFrnFilter.DebitGrossAmount].DecimalValue;
                gridRow["debitGrossAmount"].Value = debitAmount;
                decimal creditAmount = isSw ? -posting[TzPostingFrnFilter.DebitGrossAmount].DecimalValue : posting[TzPostingFrnFilter.CreditGrossAmount].DecimalValue;

                gridRow["creditGrossAmount"].Value = creditAmount;
                decimal grossFcAmount = isSw ? -posting[TzPostingFrnFilter.Amount].DecimalValue : posting[TzPostingFrnFilter.Amount].DecimalValue;
                gridRow["grossFcAmount"].Value = grossFcAmount;
                // Colours follow the sign shown: zero and positive amounts are blue, negative
                // amounts are red.
                gridRow["debitGrossAmount"].ForeColor = Convert.ToDecimal(gridRow["debitGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
                gridRow["creditGrossAmount"].ForeColor = Convert.ToDecimal(gridRow["creditGrossAmount"].Value) >= 0 ? Color.Blue : Color.Red;
                gridRow["grossFcAmount"].ForeColor = Convert.ToDecimal(gridRow["grossFcAmount"].Value) >= 0 ? Color.Blue : Color.Red;
            }

            grid_BackPostings.EndUpdate();
        }

        /// <summary>
        /// сохранение транзакции
        /// </summary>
        /// <returns></returns>
        private bool SaveTransaction()
        {
            // The transaction header takes its date, document number text, number range and
            // document group from the controls at save time, not from the grid cells.
            bool isSw = rb_swapSign.Checked;
            using (TzQuery query = new TzQuery(this, TzCommand.PostTransaction))
            {
                TzDataRow transaction = new TzTransactionDataRow();
                transaction[TzTransactionFilter.Date].Value = dtp_Date.Value;
                transaction[TzTransactionFilter.DocNum].Value = be_NumberRange.EditText.Trim();
                transaction[TzTransactionFrnFilter.NumRangeID].Value = be_NumberRange.LastNumRangeID;
                transaction[TzTransactionFilter.DocGroup].Value = tb_DocGroup.Text.Trim();
                transaction[TzTransactionFilter.Type].Value = (int)TransactionTypeEnum.Transaction;
                DataTable transactionTable = transaction.ExportToDataTable();
                query.DS.Tables.Add(transactionTable);

                // A single posting object is reused for every grid row. Each field is overwritten
                // before ExportToDataRow appends it to postingTable, so values do not carry over
                // between rows.
                TzDataRow posting = new TzPostingDataRow();
                DataTable postingTable = posting.CreateTableSchema();
                foreach (TzRow gridRow in grid_BackPostings.Rows)
                {
                    TzPostingDataRow row = (TzPostingDataRow)gridRow.Tag;
                    bool isDebit = row[TzPostingFilter.Debit].BooleanValue;
                    // The amount is read from the side given by the Debit flag but is always
                    // stored in the debit fields. The Debit flag tells the server which side it is
                    // on.
                    decimal debitAmount = isDebit ? row[TzPostingFrnFilter.DebitGrossAmount].DecimalValue : row[TzPostingFrnFilter.CreditGrossAmount].DecimalValue;
                    decimal grossFcAmount = isDebit ? row[TzPostingFrnFilter.DebitGrossFcAmount].DecimalValue : row[TzPostingFrnFilter.CreditGrossFcAmount].DecimalValue;
                    // In swap-sign mode the side is flipped and both amounts are negated. For
                    // example, a debit of 100 (foreign 80) is saved as a credit with amounts -100
                    // and -80. Without swap sign, the postings are sent with the side and sign
                    // Fill gave them.
                    if (isSw) {
                         isDebit = !isDebit;
                        debitAmount = debitAmount * -1;
                        grossFcAmount = grossFcAmount * -1; 
                    }
                    Int32 accountID = row[TzPostingFilter.AccountID].IntValue;
                    string txtPostingText = chb_UseFollowingText.Checked ? tb_Text.Text.Trim() : String.Empty;
                    Int32 queueNum = row[TzPostingFilter.QueueNum].IntValue;
                    posting[TzPostingFilter.QueueNum].Value = queueNum;
                    posting[TzPostingFilter.Debit].Value = isDebit;
                    posting[TzPostingFilter.AccountID].Value = accountID;
                    posting[TzPostingFilter.Text].Value = txtPostingText;
                    posting[TzPostingFilter.DebitGrossAmount].Value = debitAmount;
                    posting[TzPostingFilter.DebitGrossFcAmount].Value = grossFcAmount;
                    posting[TzPostingFilter.ExchangeRate].Value = row[TzPostingFilter.ExchangeRate].Value;
                    posting.ExportToDataRow(postingTable);
                }

                query.DS.Tables.Add(postingTable);
                // True is returned only when the server reports no error. Every other path ends at
                // the final return false.
                using (var answer = TzClient.Manager.ProcessQuery(query))
                    if (answer.Result == TzCommandError.NoError)
                        return
                            true;
            }

            return false;
        }

        #endregion

        #region Строковые ресурсы

        protected override void Localization()
        {
            // The base texts are applied first, and this form's controls are then given their own
            // text ids.
            base.Localization();
            be_NumberRange.CaptionID = 101003; // "Number Range"
            be_NumberRange.ButtonTextID = 101002; // "..."
            TextID = 119909; //Backposting
            chb_UseFollowingText.TextID = 117206; //Use following text
            gb_Method.TextID = 117201; //Method
            rb_swapDebitCredit.TextID = 117202; //'Swap debit/credit'
            rb_swapSign.TextID = 117203;   //'Swap sign'
            lbl_DocGroup.TextID = 117207; //msgNo := 117207; msgEN := 'Doc. Group'
            lbl_NumberRange.TextID = 117208; // msgNo := 117208; msgEN := 'Number Range'
            btn_OK.TextID = 51530;
            btn_Cancel.TextID = 51529;
            btn_Print.TextID = 13939;
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Изменение смены дебет/кредит
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_swapDebitCredit_CheckedChanged(object sender, EventArgs e)
        {
            // Swap reads rb_swapSign.Checked, so refreshing here redraws the grid each time this
            // button's checked state flips.
            Swap();
        }

        /// <summary>
        /// Изменение текста проводки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_Text_Leave(object sender, EventArgs e)
        {
            // The grid text is refreshed only when the text box loses focus, not on each
            // keystroke.
            Swap();
        }

        /// <summary>
        /// Изменение флага использовать текст проводки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chb_UseFollowingText_CheckedChanged(object sender, EventArgs e)
        {
            // The text box can be edited only while the checkbox is checked. Swap then either
            // writes its text into the rows or clears it.
            tb_Text.Enabled = chb_UseFollowingText.Checked;
            Swap();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only after the server accepts the transaction. On failure
            // the form stays open.
            if (SaveTransaction())
                DialogResult = DialogResult.OK;
        }

        private void tb_DocGroup_Leave(object sender, EventArgs e)
        {
            // Leaving the document-group box copies its trimmed text into every row's
            // document-type cell.
            Swap();
        }

        private void be_NumRange_Leave(object sender, EventArgs e)
        {
            // Leaving the number-range box renumbers the rows from the text that was entered.
            Swap();
        }

        private void btn_Print_ItemClicked(ToolStripItem item)
        {
        }

        private void dtp_Date_ValueChanged(object sender, EventArgs e)
        {
            // Each date change reloads the balances from the server and rebuilds the grid, and it
            // also resets the number range to its default.
            Get();
        }
        #endregion
    }
}
