/*
 * Edits one party's payment methods for a single person role as grid rows, each row carrying a
 * PayMethod in its Tag next to lookup cells for account, pay type, bank and internal bank account.
 * FillData loads the lookup editors and stored defaults from a DataSet, then FillRows builds the
 * rows and records lookup mismatches in err and errCell for Check and ShowErrorMessage. The edit
 * hooks copy cell values back into the row's PayMethod and rebuild the automatic
 * "payType-currency" name unless the user typed one. Payslip codes, QR bills and e-invoice data
 * prefill the new-row template, and RaiseNewRow then runs the same creation hook as an interactive
 * add. SavePayMethods exports the rows through GetPayMethods, sends them through the client
 * manager and reloads the grid from the reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PelriDor;
using DradaVel;
using TordaVo;
using TordaVo.Parsers;
using ESR = IxtaVik.ESR;
using System.Linq;
using TordaVo.Parsers.QrBillData;
using IxtaVik;
using IxtaVik.IBAN;
using System.Threading.Tasks;
using IxtaVik.Shared.Helpers;

namespace PelvaTor {
    /// <summary>
    /// Summary description for TzGridPayMethod.
    /// </summary>
    public class TzGridPayMethod : TzGrid {
        #region Controls

        /// <summary>
        /// Lookup editor whose Items carry bank data rows in their Tag; rows are matched by
        /// "bankID" when loading, by "code" when reading a payslip, and by bic when resolving an
        /// IBAN or switching to the Online pay type.
        /// </summary>
        private TzBankButtonEdit be_Bank;
        /// <summary>
        /// Lookup editor whose Items carry TzAccountDataRow tags; its DefaultValue follows the last
        /// confirmed account, so the next new row starts with that account.
        /// </summary>
        private TzAccountButtonEdit be_Account;
        /// <summary>
        /// Internal bank account list, rebuilt only by FillData with fillAll; its DefaultValue is
        /// an empty placeholder row unless an item matches defBankAccountFID.
        /// </summary>
        private TzGridComboBox gcb_BankAccount;
        /// <summary>
        /// Pay type list, rebuilt on every FillRows from dt_PayType; a change of selection switches
        /// the input filter of ftb_PCBANumber.
        /// </summary>
        private TzGridComboBox gcb_PayType;
        private TzGridRadioButton grb_Default;
        /// <summary>
        /// Payslip code editor; its filter admits only digits, plus, minus, the angle brackets and
        /// space.
        /// </summary>
        private TzFilterTextBox gne_PayslipCode;
        /// <summary>
        /// Bank account number editor; its filter becomes digits plus uppercase letters for the
        /// IBAN pay types and is emptied for the others.
        /// </summary>
        private TzFilterTextBox ftb_PCBANumber;
        public ErrorProvider infoProvider;

        #endregion

        #region Fields

        private bool m_Active = false;
        /// <summary>
        /// When true, OnBeforeRowCreated skips the money account confirmation and the default
        /// account bookkeeping; the payslip path resets it to false when IsAfterPressPayslipKey is
        /// set.
        /// </summary>
        private bool m_AutoCreated = false;
        private int m_PartyID = -1;
        /// <summary>
        /// Party's default pay method ID; FillRows marks the row with this ID as default and falls
        /// back to it when choosing the selected row.
        /// </summary>
        private int m_DefPayMethodID = -1;
        /// <summary>
        /// Preferred pay method to select; FillRows selects the row with this ID first, and
        /// SavePayMethods sets it to the saved ID of the previously selected row.
        /// </summary>
        private int m_PayMethodID = -1;
        private TzPersonRole m_PersonRole = TzPersonRole.Blank;
        /// <summary>
        /// Lookup mismatch found by FillRows; each mismatch overwrites the one before, so only the
        /// last is kept, and only FillData resets it to OK.
        /// </summary>
        private ERROR err = ERROR.OK;
        /// <summary>
        /// Cell of the last lookup mismatch; ShowErrorMessage activates it so the user lands on the
        /// value to correct.
        /// </summary>
        private TzCell errCell = null;
        /// <summary>
        /// Guards the payslip block in OnBeforeNewRowEdited: it is locked while that block sets
        /// cells and calls RaiseNewRow, so the block cannot start again inside itself.
        /// </summary>
        private TzEventLocker lockerGridEdit = new TzEventLocker(true);
        private TzClientManager manager = null;
        /// <summary>
        /// Stored default account for the current role, or -1 when none; while it is -1, every row
        /// creation and every confirmed account change sends SetDefaultAccount, since nothing here
        /// updates this field.
        /// </summary>
        private int _defAccountFID = -1;
        private int defPayTypeFID = -1;
        private int defBankAccountFID = -1;
        /// <summary>
        /// Last confirmed account per grid row, filled by FillRows and OnAfterRowCreated;
        /// OnCellEndEdit compares against it to detect a real change and restores it on cancel.
        /// Dictionary.Add throws if the same row is registered twice.
        /// </summary>
        private readonly Dictionary<TzRow, TzAccountDataRow> ht_rowAccount = new Dictionary<TzRow, TzAccountDataRow>();
        /// <summary>
        /// True when FillData received at least one ID other than -1; the grid then shows only
        /// those pay methods, read-only and without a new row.
        /// </summary>
        private bool _onlySelectMode = false;
        /// <summary>
        /// Pay methods with an obsolete payslip format that FillRows left out of the grid because
        /// the fiscal year no longer supports them; GetPayMethods appends them to the export so the
        /// saved table still contains them.
        /// </summary>
        private List<PayMethod> _obsoletePayMethods = new List<PayMethod>();
        /// <summary>
        /// Set by FillRows from the current fiscal year's start date; decides whether obsolete
        /// payslip formats are shown as rows or held in _obsoletePayMethods.
        /// </summary>
        private bool _isEsrPaymethodSupported = true;
        /// <summary>
        /// Pay type table from the last FillData, kept so FillRows can rebuild the pay type list
        /// after a fiscal year change.
        /// </summary>
        private DataTable dt_PayType;
        /// <summary>
        /// Pay method table from the last FillData, reloaded by Manager_FiscalYearChanged.
        /// </summary>
        private DataTable dt_PayMethod;
        /// <summary>
        /// When set, a successful payslip entry in the new row also clears AutoCreated.
        /// </summary>
        public bool IsAfterPressPayslipKey;

        #endregion

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Active {
            get { return m_Active; }
            set { m_Active = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCreated {
            get { return m_AutoCreated; }
            set { m_AutoCreated = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PartyID {
            get { return m_PartyID; }
            set { m_PartyID = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DefPayMethodID {
            get { return m_DefPayMethodID; }
            set { m_DefPayMethodID = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PayMethodID {
            // The selected row's ID takes precedence; the stored value is returned only when
            // nothing is selected, and the setter only stores it for the next FillRows.
            get {
                if (SelectedRow != null) {
                    return (SelectedRow.Tag as TzDataRow).ID;
                }

                return m_PayMethodID;
            }
            set { m_PayMethodID = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TzPersonRole PersonRole {
            get { return m_PersonRole; }
            // Creditors get an editable, visible payslip code column while mandante ID and signing
            // date are locked; every other role gets the reverse. The column lookups by name need
            // the columns added in InitControl to exist.
            set {
                m_PersonRole = value;
                if (value == TzPersonRole.Creditor) {
                    Columns["payslipCode"].Visible = true;
                    Columns["payslipCode"].AllowEdit = true;
                    Columns["mandanteID"].AllowEdit = false;
                    Columns["dateOfSigning"].AllowEdit = false;
                }
                else {
                    Columns["payslipCode"].Visible = false;
                    Columns["payslipCode"].AllowEdit = false;
                    Columns["mandanteID"].AllowEdit = true;
                    Columns["dateOfSigning"].AllowEdit = true;
                }
            }
        }

        [TzConfigItem, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new TzColumnCollection Columns { get { return base.Columns; } }

        public int Count {
            get { return RowsCount; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// All setup happens in InitControl, not here.
        /// </summary>
        public TzGridPayMethod() {
        }

        protected override void InitControl() {
            // The base setup runs first so the Columns collection and RowNew exist before columns
            // are added below.
            base.InitControl();

            InitializeComponent();

            // Создание контролов, находящихся в ячейках таблицы

            be_Account = new TzAccountButtonEdit();
            be_Account.Caption = "Accounts";
            be_Account.EditStyle = TzButtonEditStyle.DropDownList;
            be_Account.ButtonWidth = 20;
            be_Account.ButtonText = "...";
            be_Account.FixedButton = true;

            be_Bank = new TzBankButtonEdit();
            be_Bank.Caption = "Banks";
            be_Bank.EditStyle = TzButtonEditStyle.DropDownList;
            be_Bank.ButtonWidth = 20;
            be_Bank.ButtonText = "...";
            be_Bank.FixedButton = true;

            ftb_PCBANumber = new TzFilterTextBox();

            gcb_PayType = new TzGridComboBox();

            gne_PayslipCode = new TzFilterTextBox();
            gne_PayslipCode.Filter = "0123456789+->< ";

            gcb_BankAccount = new TzGridComboBox();
            grb_Default = new TzGridRadioButton();

            // Инициализация необходимыми колонками

            TzColumn column = new TzColumn("account", "Account");
            // Column names used here are the keys of every row["..."] lookup in this class, so
            // renaming one means updating each of those lookups.
            column.Width = 50;
            column.EditControl = be_Account;
            column.CaptionID = 29502; // Account
            Columns.Add(column);

            column = new TzColumn("name", "Name");
            column.Width = 78;
            column.CaptionID = 29500; // Name
            Columns.Add(column);

            column = new TzColumn("currency", "Cur.");
            column.Width = 30;
            column.AllowEdit = false;
            column.CaptionID = 29501; // Currency
            Columns.Add(column);

            column = new TzColumn("payType", "Payment Type");
            column.Width = 100;
            column.EditControl = gcb_PayType;
            column.CaptionID = 29504; // PaymentType
            Columns.Add(column);

            column = new TzColumn("bankAccountNum", "PC/Bank Account#");
            column.Width = 120;
            column.CaptionID = 29505;
            column.EditControl = ftb_PCBANumber;
            Columns.Add(column);

            column = new TzColumn("bank", "Bank");
            column.Width = 60;
            column.EditControl = be_Bank;
            column.CaptionID = 29503; // Bank
            Columns.Add(column);

            column = new TzColumn("bankAccount", "Internal Bank");
            column.Width = 130;
            column.EditControl = gcb_BankAccount;
            column.CaptionID = 29507; // BankAccount
            Columns.Add(column);

            column = new TzColumn("payslipCode", "Payslip code");
            column.Width = 103;
            column.EditControl = gne_PayslipCode;
            column.CaptionID = 29506; // PayslipCode
            Columns.Add(column);

            column = new TzColumn("mandanteID", "Mandante ID");
            column.Width = 100;
            column.CaptionID = 29517; // MandanteID
            // Mandante ID and signing date start hidden; PersonRole and the per-row visibility
            // logic decide when they show.
            column.Visible = false;
            Columns.Add(column);

            var dateOfSigningDatePicker = new TzGridDatePicker();

            column = new TzColumn("dateOfSigning", "Date of signing");
            column.Width = 100;
            column.EditControl = dateOfSigningDatePicker;
            column.CaptionID = 29518; // DateOfSigning
            column.Visible = false;
            Columns.Add(column);

            column = new TzColumn("isDefault", "Default");
            column.Width = 40;
            column.EditControl = grb_Default;
            column.CaptionID = 29508; // Default
            Columns.Add(column);

            // New rows never take a typed default flag; OnBeforeRowCreated makes a row default
            // only when the grid is empty.
            RowNew["isDefault"].Editable = false;
            RowNew["dateOfSigning"].Visible = false;

            // Unsubscribed again in DoneControl.
            gcb_PayType.SelectedIndexChanged += gcb_PayType_SelectedIndexChanged;

            // получаем ссылки на менеджера
            manager = TzClient.Manager;

            // Subscribes to a client-wide event; DoneControl, which Dispose calls, removes the
            // handler so a disposed grid is no longer called back.
            TzClient.FiscalYearChanged += Manager_FiscalYearChanged;
        }

        protected override void DoneControl() {
            base.DoneControl();
            TzClient.FiscalYearChanged -= Manager_FiscalYearChanged;

            // Removes the handler added in InitControl.
            gcb_PayType.SelectedIndexChanged -= gcb_PayType_SelectedIndexChanged;

            // освобождаем ссылки на менеджера
            manager = null;
        }

        protected override void OnBeforeRowCreated(ref GridEventArgs args, TzRow row) {
            // Runs for interactive adds and for RaiseNewRow; it needs non-null account, bank, pay
            // type and internal bank account cells, which RaiseNewRow checks before calling.
            base.OnBeforeRowCreated(ref args, row);

            // A money (equivalent) account needs confirmation unless the row is auto-created; the
            // default button is No, so pressing Enter cancels the add.
            if (row["account"].Value != null && !AutoCreated &&
                (row["account"].Value as TzAccountDataRow)[TzAccountFilter.equivalent].BooleanValue &&
                MessageBox.Show(this, TzLocalization.CreateToolTipText(29516, "Money account is selected. Do you want to continue anyway?"),
                    TzLocalization.CreateText(29516, "Warning"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                args.Cancel = true;
                return;
            }

            PayMethod payMethod = row.Tag as PayMethod;
            // The template may already hold a PayMethod created by OnBeforeNewRowEdited, which
            // keeps its ID and mandante values.
            if (payMethod == null) {
                payMethod = NewPaymethod(row);
            }

            // Read before the name is rebuilt so a user-typed name survives while an automatic one
            // is refreshed.
            bool isEnteredByUser = payMethod["isEnteredByUser"].BooleanValue;

            payMethod.AccountNum = row["bankAccountNum"].StringTrimValue;
            payMethod.PayslipCode = row["payslipCode"].StringTrimValue;
            payMethod.MandanteID = row["mandanteID"].StringTrimValue;
            payMethod.DateOfSigning = row["dateOfSigning"].DateValue;

            TzDataRow bankRow = row["bank"].Value as TzDataRow;
            payMethod.BankFID = bankRow.ID;

            // Устанавливаем счет по умолчанию, если новый заход в окно
            TzAccountDataRow accountRow = row["account"].Value as TzAccountDataRow;
            // For manual adds the chosen account becomes the server default when none is stored,
            // and the default of the account editor so the next new row starts with it.
            if (!AutoCreated) { // Если создаем автоматом, то используем дополнительную операцию
                Refresh();
                if (_defAccountFID == -1) {
                    SetDefaultAccount(accountRow.ID);
                }

                foreach (TzRow item in be_Account.Items) {
                    TzAccountDataRow adRow = item.Tag as TzAccountDataRow;
                    if (adRow.ID == accountRow.ID) {
                        be_Account.DefaultValue = adRow;
                        break;
                    }
                }
            }

            // Currency is never typed; it always comes from the selected account.
            row["currency"].Value = accountRow[TzAccountFrnFilter.currencyCode].StringTrimValue;

            payMethod.AccountFID = accountRow.ID;

            TzPayTypeDataRow paymentTypeRow = row["payType"].Value as TzPayTypeDataRow;
            payMethod.PayTypeFID = paymentTypeRow.ID;

            TzDataRow bankAccountRow = row["bankAccount"].Value as TzDataRow;
            payMethod.BankAccountFID = bankAccountRow.ID;

            string name = row["name"].StringTrimValue;
            // Automatic naming: with pay type text "X" and currency "CHF" the name becomes
            // "X-CHF"; an empty name is always replaced this way.
            if (string.IsNullOrEmpty(name) || !isEnteredByUser) {
                name = row["payType"].StringTrimValue + "-" + row["currency"].StringTrimValue;
            }

            // RowsCount is read before the row is added, so only the first row of an empty grid
            // becomes default.
            row["isDefault"].Value = (RowsCount == 0);

            payMethod.Name = name;
            row["name"].Value = name;

            // Later hooks (editing, deleting, export) read the PayMethod from the Tag.
            row.Tag = payMethod;
        }

        protected override void OnAfterRowCreated(TzRow row) {
            base.OnAfterRowCreated(row);
            // Clears the template so the next new row starts without the previous name and payslip
            // code.
            RowNew["name"].Value = string.Empty;
            RowNew["payslipCode"].Value = string.Empty;
            RowNew["dateOfSigning"].Visible = false;
            // The signing date shows only when the row has a mandante ID.
            row["dateOfSigning"].Visible = !string.IsNullOrEmpty(row["mandanteID"].StringTrimValue);
            // Registers the account as confirmed so a later account change is compared against it.
            ht_rowAccount.Add(row, (TzAccountDataRow)row["account"].Value);
        }

        protected override void OnBeforeNewRowEdited(GridEventArgs args, TzRow row,
            string columnName) {
            // При создании новой записи вызывается колбеком, поэтому проверяем, что это новая запись
            base.OnBeforeNewRowEdited(args, row, columnName);

            PayMethod payMethod = row.Tag as PayMethod;
            if (payMethod == null) {
                payMethod = NewPaymethod(row);
            }

            bool isEnteredByUser = payMethod["isEnteredByUser"].BooleanValue;

            bool mandanteEmpty = string.IsNullOrEmpty(row["mandanteID"].StringTrimValue);
            // Typing a mandante ID while the date is hidden prefills today's date; once visible
            // the date is left as the user set it.
            if (columnName == "mandanteID") {
                if (!row["dateOfSigning"].Visible && !mandanteEmpty) {
                    row["dateOfSigning"].Value = DateTime.Today;
                }
                payMethod[TzPayMethodFilter.mandanteID].Value = row["mandanteID"].StringTrimValue;
            }

            row["dateOfSigning"].Visible = !mandanteEmpty;
            payMethod[TzPayMethodFilter.dateOfSigning].Value = row["dateOfSigning"].DateValue;

            string name = row["name"].StringTrimValue;
            // Payslip parsing runs only for a creditor's new row and only while unlocked; the lock
            // stops the nested edits and RaiseNewRow below from starting it again.
            if (columnName == "payslipCode" && lockerGridEdit.Unlocked && row == RowNew && PersonRole == TzPersonRole.Creditor) {
                lockerGridEdit.Lock();
                bool editNewRow = true;

                // Производим попытки установить поля из строки платежа
                string payslipCode = Convert.ToString(row["payslipCode"].Value).Trim();

                if (payslipCode.Length > 0) {
                    try {
                        // The reader fills pay type, normalized code, account number and bank
                        // number from the typed text, and throws ESRException when it cannot parse
                        // it.
                        ESR.PayslipReader payslipReader = new ESR.PayslipReader(payslipCode, true);
                        if (payslipReader.PaymentType != TzPaymentType.Undef) {
                            // For the Online pay type the bank with code "9000" is required; when
                            // present, the reader's bank number is set so the bank lookup below
                            // selects it, otherwise a warning is shown and the bank cell is left
                            // unchanged.
                            if (payslipReader.PaymentType == TzPaymentType.Online) {
                                // если тип Online, то задаем банк 9000
                                bool found = false;
                                foreach (TzRow bankRow in ((TzBankButtonEdit)Columns["bank"].EditControl).Items) {
                                    TzDataRow bankDataRow = bankRow.Tag as TzDataRow;
                                    if (bankDataRow["code"].StringTrimValue == "9000") {
                                        found = true;
                                        break;
                                    }
                                }

                                if (!found) {
                                    MessageBox.Show(
                                        FindForm(),
                                        TzLocalization.CreateText(29515,
                                            "Bank 9000 not found"),
                                        TzLocalization.CreateText(520040, "Warning"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                } else {
                                    payslipReader.BankNum = "9000";
                                }
                            }

                            // The pay type is matched by comparing its payTypeID with the numeric
                            // value of the reader's payment type.
                            foreach (TzPayTypeDataRow item in ((ComboBox)(TzGridComboBox)Columns["payType"].EditControl).Items) {
                                if (item[TzPayTypeFilter.payTypeID].IntValue == Convert.ToInt32(payslipReader.PaymentType)) {
                                    row["payType"].Value = item;
                                    break;
                                }
                            }
                        }

                        // The normalized code replaces the typed text in both the editor and the
                        // cell.
                        if (payslipReader.PayslipCode != string.Empty) {
                            Columns["payslipCode"].EditControl.Text = payslipReader.PayslipCode;
                            row["payslipCode"].Value = payslipReader.PayslipCode;
                        }

                        if (payslipReader.BankAccountNum != string.Empty) {
                            row["bankAccountNum"].Value = payslipReader.BankAccountNum;
                        }

                        if (payslipReader.BankNum != string.Empty) {
                            foreach (TzRow bankRow in ((TzBankButtonEdit)Columns["bank"].EditControl).Items) {
                                TzDataRow bankDataRow = bankRow.Tag as TzDataRow;
                                if (bankDataRow["code"].StringTrimValue == payslipReader.BankNum) {
                                    row["bank"].Value = bankDataRow;
                                    break;
                                }
                            }
                        }
                    }
                    catch (ESR.ESRException exc) {
                        // A parse error is shown and the template stays unsubmitted, so the user
                        // can correct the code.
                        MessageBox.Show(TzErrorProvider.ErrorMessage(exc.CommandError),
                            TzErrorProvider.ErrorCaption(exc.CommandError),
                            MessageBoxButtons.OK, TzErrorProvider.Icon(exc.CommandError));
                        editNewRow = false;
                    }
                }

                // After parsing, or with an empty code, this edit is cancelled and the row is
                // created at once; RaiseNewRow still refuses if a required cell is empty.
                if (editNewRow) {
                    args.Cancel = true;
                    RaiseNewRow(); // Добавляем новую запись, чтобы можно было завершить работу с окном
                }

                if (IsAfterPressPayslipKey) {
                    AutoCreated = false;
                }

                lockerGridEdit.Unlock();
            }
            else if (columnName == "bankAccountNum" && lockerGridEdit.Unlocked && row == RowNew && PersonRole == TzPersonRole.Creditor) {
                if (!CheckIBAN(row)) {
                    args.Cancel = true;
                    return;
                }
            }

            if (columnName == "name") {
                // Typing a non-empty name marks it as user-entered; clearing the name switches
                // back to automatic naming.
                payMethod["isEnteredByUser"].Value = isEnteredByUser = !string.IsNullOrEmpty(name);
            }

            // Same naming rule as in OnBeforeRowCreated, so the template shows the name the row
            // will get.
            if (string.IsNullOrEmpty(name) || !isEnteredByUser) {
                name = row["payType"].StringTrimValue + "-" + row["currency"].StringTrimValue;
            }

            row["name"].Value = name;
        }

        protected override void OnBeforeRowEdited(GridEventArgs args, TzRow row,
            string columnName) {
            // Handles edits to existing rows; every edit copies all cell values into the row's
            // PayMethod, not only the edited column.
            base.OnBeforeRowEdited(args, row, columnName);

            // For creditors, changing the account number or the pay type re-derives the bank from
            // the IBAN; this check returns before BeginUpdate so the update pair stays balanced.
            if (PersonRole == TzPersonRole.Creditor) {
                if (columnName == "bankAccountNum" || columnName == "payType") {
                    if (!CheckIBAN(row)) {
                        args.Cancel = true;
                        return;
                    }
                }
            }

            // Existing rows always carry a PayMethod, set by FillRows or OnBeforeRowCreated.
            PayMethod payMethod = row.Tag as PayMethod;

            bool isEnteredByUser = payMethod["isEnteredByUser"].BooleanValue;

            string name = row["name"].StringTrimValue;
            if (columnName == "name") {
                payMethod["isEnteredByUser"].Value = isEnteredByUser = !string.IsNullOrEmpty(name);

            }

            BeginUpdate();

            // The default flag is exclusive: setting it on one row clears it everywhere else,
            // while clearing it does not move it to another row.
            if (columnName == "isDefault" && row["isDefault"].BoolValue) {
                foreach (TzRow curRow in Rows) {
                    if (curRow != row) {
                        curRow["isDefault"].Value = false;
                    }
                }
            }

            bool mandanteEmpty = string.IsNullOrEmpty(row["mandanteID"].StringTrimValue);
            if (columnName == "mandanteID") {
                // Same mandante rule as for the new row: a first mandante ID prefills today's
                // date.
                if (!row["dateOfSigning"].Visible && !mandanteEmpty) {
                    row["dateOfSigning"].Value = DateTime.Today;
                }
                payMethod[TzPayMethodFilter.mandanteID].Value = row["mandanteID"].StringTrimValue;
            }

            row["dateOfSigning"].Visible = !mandanteEmpty;
            payMethod[TzPayMethodFilter.dateOfSigning].Value = row["dateOfSigning"].DateValue;

            TzDataRow bankRow = row["bank"].Value as TzDataRow;
            payMethod.BankFID = bankRow.ID;

            TzPayTypeDataRow paymentTypeRow = row["payType"].Value as TzPayTypeDataRow;
            payMethod.PayTypeFID = paymentTypeRow.ID;

            TzDataRow bankAccountRow = row["bankAccount"].Value as TzDataRow;
            payMethod.BankAccountFID = bankAccountRow.ID;

            payMethod.AccountNum = row["bankAccountNum"].StringTrimValue;
            payMethod.PayslipCode = row["payslipCode"].StringTrimValue;

            TzAccountDataRow accountRow = row["account"].Value as TzAccountDataRow;
            // Currency is re-derived from the account on every edit so the automatic name below
            // uses the current value.
            row["currency"].Value = accountRow[TzAccountFrnFilter.currencyCode].StringTrimValue;

            if (string.IsNullOrEmpty(name) || !isEnteredByUser) {
                name = row["payType"].StringTrimValue + "-" + row["currency"].StringTrimValue;
            }

            payMethod.Name = name;
            row["name"].Value = name;

            EndUpdate();
        }

        protected override void OnCellEndEdit(TzRow row, string columnName) {
            // Only a finished edit of the account column on a registered row matters here; other
            // columns are synced in OnBeforeRowEdited.
            base.OnCellEndEdit(row, columnName);

            if (columnName != "account" || row["account"].Value == null || !ht_rowAccount.ContainsKey(row)) {
                return;
            }

            TzAccountDataRow currentRow = row["account"].Value as TzAccountDataRow;
            // No change from the confirmed account means no confirmation and no default
            // bookkeeping.
            if (currentRow == ht_rowAccount[row]) {
                return;
            }

            // Получаем признак МД (любого типа)
            bool isEquivalent = currentRow[TzAccountFilter.equivalent].BooleanValue;

            bool isCanceled = false;

            // Choosing a money account asks for confirmation; answering No restores the previously
            // confirmed account.
            if (isEquivalent && MessageBox.Show(this, TzLocalization.CreateToolTipText(29516,
                "Money account is selected. Do you want to continue anyway?"),
                TzLocalization.CreateText(29516, "Warning"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                row["account"].Value = currentRow = ht_rowAccount[row];
                isCanceled = true;
            }

            // A confirmed change updates the stored default when none exists, the confirmed map
            // and the account editor's default.
            if (!isCanceled) { // Если продолжили, то запоминаем
                Refresh();
                if (_defAccountFID == -1) {
                    SetDefaultAccount(currentRow.ID);
                }

                ht_rowAccount[row] = currentRow;

                foreach (TzRow item in be_Account.Items) {
                    TzAccountDataRow adRow = item.Tag as TzAccountDataRow;
                    if (adRow.ID == currentRow.ID) {
                        be_Account.DefaultValue = adRow;
                        break;
                    }
                }
            }

            // Runs in both cases, so after a cancel the PayMethod and currency are set back to the
            // restored account.
            PayMethod payMethod = row.Tag as PayMethod;
            payMethod.AccountFID = currentRow.ID;
            row["currency"].Value = currentRow[TzAccountFrnFilter.currencyCode].StringTrimValue;

            // Если операция отменена, то обновляем таблицу, что бы проставилось значение по умолчанию
            if (isCanceled) {
                Refresh();
            }
        }

        protected override void OnBeforeRowsDeleted(GridRowsEventArgs args, TzRow[] rows) {
            // Deletion is all or nothing: if any selected row is the default, none of the rows is
            // deleted.
            base.OnBeforeRowsDeleted(args, rows);

            // Если есть строка основного счета, удаление невозможно
            foreach (TzRow row in rows) {
                if (row["isDefault"].BoolValue) {
                    MessageBox.Show(this, TzLocalization.CreateText(29509, "Can't delete default transaction method"),
                        TzLocalization.CreateText(29514, "Delete transaction method"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    args.Cancel = true;
                    return;
                }
            }
        }

        protected override void OnSelectedIndexChanged(object sender, EventArgs e) {
            // Sets the account number filter for the selected row: IBAN pay types admit only
            // digits and uppercase letters, all others have no filter. The cast needs a
            // TzPayTypeDataRow in the cell, which FillRows always sets.
            base.OnSelectedIndexChanged(sender, e);

            TzRow row = SelectedRow;

            if (row != null) {
                TzPaymentType paymentType = (TzPaymentType)((TzPayTypeDataRow)row["payType"].Value)["payTypeID"].IntValue;
                if (paymentType == TzPaymentType.IBANOwn || 
                    paymentType == TzPaymentType.BarcodeIBANQR) {
                    ftb_PCBANumber.Filter = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                }
                else {
                    ftb_PCBANumber.Filter = string.Empty;
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Only an explicit dispose unhooks the events and drops the manager reference.
                DoneControl();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Legt aus den Vorgaben der Zeile für neue Einträge (Konto, Zahlungsart, Bank) einen Zahlungsweg an, wie
        /// wenn der Benutzer die neue Zeile bestätigt hätte (neuer Debitor/Kreditor ohne Zahlungsweg).
        /// </summary>
        /// <returns>true, wenn die Zeile angelegt ist.</returns>
        public bool RaiseNewRow() {
            // Copies every non-null template value into a fresh row; for example a template with
            // account, pay type and bank but no internal bank account returns false and adds
            // nothing.
            TzRow row = NewRow();
            TzRow template = RowNew;
            if (template != null) {
                foreach (TzColumn column in Columns) {
                    if (template[column.Name].Value != null) {
                        row[column.Name].Value = template[column.Name].Value;
                    }
                }
            }
            // ohne Konto, Zahlungsart oder Bank lässt sich kein Zahlungsweg bilden
            if (row["account"].Value == null || row["payType"].Value == null || row["bank"].Value == null || row["bankAccount"].Value == null) {
                return false;
            }
            GridEventArgs args = new GridEventArgs();
            // Calls the creation hook directly, so the same confirmation dialog and PayMethod
            // filling happen as for an interactive add; a cancel there leaves the grid unchanged.
            OnBeforeRowCreated(ref args, row);
            if (args.Cancel) {
                return false;
            }
            Rows.Add(row);
            OnAfterRowCreated(row);
            // The new row becomes the selection, which also makes it the PayMethodID result.
            SelectedRow = row;
            return true;
        }

        public bool Check() {
            // Reflects only lookup mismatches found by FillRows since the last FillData.
            return (err == ERROR.OK);
        }

        /// <summary>
        /// Shows the message for the current err with the caller's caption text and moves to the
        /// offending cell; for OK nothing is shown but the grid still takes focus.
        /// </summary>
        public void ShowErrorMessage(Form owner, int textID, string caption) {
            switch (err) {
                case ERROR.WRONG_ACCOUNT:
                    MessageBox.Show(this, TzLocalization.CreateToolTipText(29510,
                        "There is no account in transaction method. Please define account."),
                        TzLocalization.CreateText(textID, caption),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (errCell != null) { // На ячейку с ошибкой
                        ActivateCell(errCell, false);
                    }

                    break;
                case ERROR.WRONG_PAYTYPE:
                    MessageBox.Show(this, TzLocalization.CreateToolTipText(29511,
                        "There is wrong payType in transaction method. Please define payType."),
                        TzLocalization.CreateText(textID, caption),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (errCell != null) { // На ячейку с ошибкой
                        ActivateCell(errCell, false);
                    }

                    break;
                case ERROR.WRONG_BANK:
                    MessageBox.Show(this, TzLocalization.CreateToolTipText(29512,
                        "There is no bank in transaction method. Please define bank."),
                        TzLocalization.CreateText(textID, caption),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (errCell != null) { // На ячейку с ошибкой
                        ActivateCell(errCell, false);
                    }

                    break;
                case ERROR.WRONG_BANKACCOUNT:
                    MessageBox.Show(this, TzLocalization.CreateToolTipText(29513,
                        "There is no bank account in transaction method. Please define bank account."),
                        TzLocalization.CreateText(textID, caption),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (errCell != null) { // На ячейку с ошибкой
                        ActivateCell(errCell, false);
                    }

                    break;
            }
            Focus();
        }

        public void FillData(DataSet ds, bool fillAll, params int[] selectedIds) {
            // Example: no IDs or only -1 gives normal editing; IDs {-1, 5} show just pay method 5,
            // read-only with no new row.
            _onlySelectMode = selectedIds.Count(id => id != -1) > 0;

            // Error state is reset only here, not in FillRows.
            err = ERROR.OK;
            errCell = null;
            BeginUpdate();

            CanAddNewRow = !_onlySelectMode;
            ReadOnly = _onlySelectMode;

            DataTable dt_Account = ds.Tables["Account"];
            DataTable dt_Bank = ds.Tables["Bank"];
            DataTable dt_BankAccount = ds.Tables["BankAccount"];
            DataTable dt_IsDefault = ds.Tables["IsDefault"];

            dt_PayType = ds.Tables["PayType"];
            dt_PayMethod = ds.Tables["PayMethod"];

            defPayTypeFID = -1;
            defBankAccountFID = -1;
            _defAccountFID = -1;
            // Defaults come from the first IsDefault row; the role picks the debit or credit
            // columns, and other roles keep -1 for pay type and account. The default pay method
            // column is optional.
            if (dt_IsDefault != null && dt_IsDefault.Rows.Count > 0) {
                if (PersonRole == TzPersonRole.Debtor) {
                    defPayTypeFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defDebitPaymentTypeFID"]);
                    _defAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defDebtorAccountFID"]);
                }
                else if (PersonRole == TzPersonRole.Creditor) {
                    defPayTypeFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defCreditPaymentTypeFID"]);
                    _defAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defCreditorAccountFID"]);
                }
                defBankAccountFID = Convert.ToInt32(dt_IsDefault.Rows[0]["defBankAccountFID"]);
                if (dt_IsDefault.Columns.Contains("defPayMethodFID")) {
                    DefPayMethodID = Convert.ToInt32(dt_IsDefault.Rows[0]["defPayMethodFID"]);
                }
            }

            // When fillAll is false the bank, account and internal bank account editors keep what
            // they already hold.
            if (fillAll) { // Если данные для делегирования не заполнялись, заполняем их сами
                be_Bank.ImportFromTable(dt_Bank);
                RowNew["bank"].Value = be_Bank.DefaultValue;

                be_Account.ImportFromTable(dt_Account);
                // Выбираем действующий счет, а не костыль BalAccType.unknown
                foreach (TzRow row in be_Account.Items) {
                    TzAccountDataRow account_row = row.Tag as TzAccountDataRow;
                    if (account_row.ID == _defAccountFID) {
                        be_Account.DefaultValue = account_row;
                        break;
                    }
                }

                RowNew["account"].Value = be_Account.DefaultValue;

                gcb_BankAccount.Items.Clear();
                // An empty placeholder row is the internal bank account default until an item with
                // the stored default ID replaces it.
                TzDataRow defBankAccountDataRow = new TzDataRow(TzTable.BankAccount);
                defBankAccountDataRow.ToStringMethod = TzBankAccountDataRow.NameStringMethod;
                gcb_BankAccount.DefaultValue = defBankAccountDataRow;
                RowNew["bankAccount"].Value = defBankAccountDataRow;

                foreach (DataRow dr in dt_BankAccount.Rows) {
                    TzDataRow tzDataRow = new TzDataRow(dr);
                    tzDataRow.ToStringMethod = TzBankAccountDataRow.NameStringMethod;
                    gcb_BankAccount.Items.Add(tzDataRow);
                    if (tzDataRow.ID == defBankAccountFID) {
                        gcb_BankAccount.DefaultValue = tzDataRow;
                        RowNew["bankAccount"].Value = tzDataRow;
                    }
                }
            }

            // Builds the pay type list and the rows; it needs dt_PayType set above and a connected
            // manager for the fiscal year.
            FillRows(dt_PayMethod, selectedIds);

            EndUpdate();
        }

        /// <summary>
        /// Возвращает данные, подходящие для заполнения DataSet
        /// </summary>
        /// <returns>Таблица с данными</returns>
        public DataTable GetPayMethods(Action<PayMethod> defPayMethodAction) {
            // Exports every row's PayMethod and calls the callback for each row flagged default;
            // obsolete pay methods are appended when the fiscal year does not support them.
            DataTable dt = new PayMethod().CreateTableSchema();

            foreach (TzRow row in Rows) {
                PayMethod payMethod = row.Tag as PayMethod;

                payMethod.ExportToDataRow(dt);

                if (row["isDefault"].BoolValue && defPayMethodAction != null) {
                    defPayMethodAction(payMethod);
                }
            }

            if (!_isEsrPaymethodSupported) {
                foreach (PayMethod payMethod in _obsoletePayMethods) {
                    payMethod.ExportToDataRow(dt);
                }
            }

            return dt;
        }

        public TzCommandError SavePayMethods(out DataTable dt) {
            dt = null;

            // Запоминаем имя, по которому потом найдем новую запись
            string curName = (SelectedRow?.Tag as PayMethod)?.Name;

            // Without a manager nothing is sent and dt stays null.
            if (manager == null) {
                return TzCommandError.NotConnected;
            }

            TzCommandError commandResult = TzCommandError.OK;

            using (TzQuery query = new TzQuery(this, TzCommand.PayMethodSaveList)) {
                DataTable dt_Party = query.DS.Tables.Add("Party");
                dt_Party.Columns.Add("partyID", typeof(int));
                dt_Party.Columns.Add("personRoleFID", typeof(int));
                dt_Party.Columns.Add("payMethodFID", typeof(int));
                DataRow dr_Party = dt_Party.NewRow();
                // One party row: its pay method column starts at -1 and the GetPayMethods callback
                // overwrites it with the default row's PayMethod ID.
                dr_Party["partyID"] = PartyID;
                dr_Party["personRoleFID"] = PersonRole;
                dr_Party["payMethodFID"] = -1;
                dt_Party.Rows.Add(dr_Party);
                query.DS.Tables.Add(GetPayMethods(
                    payMethod =>
                        dr_Party["payMethodFID"] = payMethod.ID));

                using (TzQuery reply = manager.ProcessQuery(query, false)) {
                    commandResult = reply.Result;
                    if (commandResult == TzCommandError.OK) {
                        // The reply table is copied so it stays usable after the reply is
                        // disposed.
                        dt = reply.DS.Tables["PayMethod"].Copy();

                        // Забираем сохраненные id записей
                        foreach (DataRow dr in dt.Rows) {
                            PayMethod payMethod = new PayMethod();
                            payMethod.Import(dr);
                            // Matching is by name, so with duplicate names the last matching
                            // record wins; for example a selected row named "X-CHF" saved as ID 42
                            // makes FillRows select ID 42.
                            if (payMethod.Name == curName) {
                                m_PayMethodID = payMethod.ID;
                            }
                        }

                        // Reloads the grid from the saved records; lookups and err are not reset
                        // here.
                        FillRows(dt);

                        manager.GenerateEvents(reply);
                    }
                    else {
                        // On failure the reply message is shown and the grid keeps its unsaved
                        // rows.
                        reply.ShowMessage(this);
                    }
                }
            }

            return commandResult;
        }

        // Setters ...

        public bool SetPayslipCode(string payslipCode) {
            // Костыль, чтобы в описание вводилась текст QR чека, а в таблицу - заполненные поля
            string newPaySlipCode = string.Empty;
            // Normalizes the code for the duplicate check; on any parse exception the compared
            // value stays empty, so an existing row without a payslip code then makes this return
            // false.
            try {
                newPaySlipCode = new ESR.PayslipReader(payslipCode, false).PayslipCode;
            }
            catch { }

            foreach (TzRow item in Rows) {
                if ((item.Tag as PayMethod)[TzPayMethodFilter.payslipCode].StringTrimValue.Equals(newPaySlipCode)) {
                    return false;
                }
            }

            // The raw text goes into the template cell and RaiseNewRow creates the row; the result
            // is true whether or not a row was created.
            Focus();
            TzCell cell = RowNew["payslipCode"];
            ActivateCell(cell, false);
            cell.Value = payslipCode;
            RaiseNewRow();

            return true;
        }

        public bool SetQrBill(QrBill qrBill, 
            DataTable dt_Paymethods) {
            Focus();

            TzCell cell;

            List<string> rowNewDefinedValues = new List<string>();

            // Сначала заполняем необходимые поля, для выбора в дальнейшем нужной строки
            if (PersonRole == TzPersonRole.Creditor) {
                rowNewDefinedValues.Add("payType");
                cell = RowNew["payType"];
                cell.Value = gcb_PayType.Items.OfType<TzPayTypeDataRow>()
                    .Where(i => i.PaymentType == TzPaymentType.BarcodeIBANQR)
                    .FirstOrDefault();

                cell = RowNew["bank"];
                TzDataRow bankRow = GetBankRowByIBAN(qrBill.Account);
                if (bankRow != null && bankRow.ID > 0) {
                    rowNewDefinedValues.Add("bank");
                    cell.Value = bankRow;
                }
                if (!string.IsNullOrEmpty(qrBill.Account)) {
                    rowNewDefinedValues.Add("bankAccountNum");
                    cell = RowNew["bankAccountNum"];
                    cell.Value = qrBill.Account;
                }
            }

            cell = RowNew["account"];
            TzDataRow account_row = cell.Value as TzDataRow;

            // Currencies for which the supplied pay method table holds a record, ignoring empty
            // codes.
            HashSet<string> currenciesSet = dt_Paymethods
                .AsEnumerable()
                .Select(x => x["currencyCode"].ToString())
                .Where(x => !string.IsNullOrEmpty(x))
                .ToHashSet();

            // The bill currency is looked up case-insensitively, but the template account is
            // replaced only when its currency text differs exactly.
            if (!string.IsNullOrEmpty(qrBill.Currency) && currenciesSet.Contains(qrBill.Currency, StringComparer.OrdinalIgnoreCase)) {
                if (account_row == null || account_row[TzAccountFrnFilter.currencyCode].StringValue != qrBill.Currency) {
                    // Takes the account code of the first pay method for this role in the bill
                    // currency and finds the account with that code in the account editor.
                    var accountCode = dt_Paymethods.AsEnumerable()
                        .Where(pm => (int)pm["personRole"] == (int)PersonRole)
                        .Where(pm => pm["currencyCode"].ToString() == qrBill.Currency)
                        .Select(pm => pm["accountCode"].ToString())
                        .FirstOrDefault();
                    account_row = (accountCode != null ? be_Account.Items.ToArray()
                            .Where(accountItem => accountItem["code"].StringTrimValue == accountCode)
                            .FirstOrDefault()
                            : null)
                        ?.Tag as TzDataRow;

                    // No matching account: the template keeps the currency, loses name and
                    // account, and the account cell is focused so the user picks one; false means
                    // no row was created.
                    if (account_row == null) {
                        RowNew["currency"].Value = qrBill.Currency;
                        RowNew["name"].Value = string.Empty;
                        cell.Value = null;
                        ActivateCell(cell, false);

                        return false;
                    }
                    else {
                        cell.Value = account_row;
                    }
                }
            }

            // Currency joins the matching keys only when a real account (ID above 0) is set.
            if (account_row != null && account_row.ID > 0) {
                rowNewDefinedValues.Add("currency");
                RowNew["currency"].Value = account_row[TzAccountFrnFilter.currencyCode].StringTrimValue;
            }

            ActivateCell(cell, false);

            if (RowsCount > 0) {
                foreach (TzRow row in Rows) {
                    bool found = true;
                    foreach (var rowNewDefinedValue in rowNewDefinedValues) {
                        // A row matches when every recorded column equals the template by trimmed
                        // text; template cells left null are skipped. For example, same IBAN and
                        // currency but another bank is no match.
                        if (RowNew[rowNewDefinedValue].Value != null && row[rowNewDefinedValue].StringTrimValue != RowNew[rowNewDefinedValue].StringTrimValue) {
                            found = false;
                            break;
                        }
                    }

                    if (found) {
                        // An existing match is selected instead of adding a duplicate, and false
                        // reports that no row was created.
                        SelectedRow = row;
                        return false;
                    }
                }
            }
            RaiseNewRow();

            return true;
        }

        public bool CreateEInvoicePaymethod(PartyData partyData) {
            Focus();

            List<PayMethod> filteredPaymethods = new List<PayMethod>();
            foreach (TzRow item in Rows) {
                PayMethod payMethod = item.Tag as PayMethod;
                filteredPaymethods.Add(payMethod);
            }

            // The account code is taken from the first row before filtering, so a new pay method
            // reuses that row's account.
            string accountCode = filteredPaymethods.FirstOrDefault()?[TzPayMethodFrnFilter.accountCode].StringTrimValue ?? string.Empty;
            // A payTypeFID of 0 or less and an empty account number skip their filters; with
            // neither filter, any existing row means false.
            if (partyData.payTypeFID > 0) {
                filteredPaymethods = filteredPaymethods.Where(pm => pm.PayTypeFID == partyData.payTypeFID).ToList();
            }
            if (!string.IsNullOrEmpty(partyData.payMethodAccountNum)) {
                filteredPaymethods = filteredPaymethods.Where(pm => pm.AccountNum == partyData.payMethodAccountNum).ToList();
            }

            if (filteredPaymethods.Count == 0) {
                // The pay type is matched by comparing its PaymentType value with payTypeFID; no
                // match leaves the cell null and RaiseNewRow then adds nothing.
                RowNew["payType"].Value = gcb_PayType.Items.OfType<TzPayTypeDataRow>()
                    .Where(i => (int)i.PaymentType == partyData.payTypeFID)
                    .FirstOrDefault();

                object tag = be_Account.Items.ToArray()
                    .Where(a => a["code"].StringTrimValue == accountCode)
                    .FirstOrDefault()
                    ?.Tag;
                if (tag != null) {
                    RowNew["account"].Value = tag;
                }

                // The bank cell becomes null when the IBAN cannot be resolved, which also makes
                // RaiseNewRow refuse.
                RowNew["bank"].Value = GetBankRowByIBAN(partyData.payMethodAccountNum);
                RowNew["bankAccountNum"].Value = partyData.payMethodAccountNum;
                // True is returned whether or not RaiseNewRow created the row.
                RaiseNewRow();
                return true;
            }

            return false;
        }

        #endregion

        #region Functions

        private void InitializeComponent() {
        }

        /// <summary>
        /// Sends one IsDefault record naming this account as the role's default account; for roles
        /// other than debtor and creditor the enum column stays empty. The reply is not inspected
        /// and _defAccountFID is not updated.
        /// </summary>
        private void SetDefaultAccount(int accountID) {
            using (TzQuery query = new TzQuery(this, TzCommand.AccountSetDefault)) {
                DataTable dt_IsDefault = query.DS.Tables.Add("IsDefault");

                dt_IsDefault.Columns.Add("defEnum", typeof(int));
                dt_IsDefault.Columns.Add("defTable", typeof(int));
                dt_IsDefault.Columns.Add("defValue", typeof(int));

                DataRow dr_IsDefault = dt_IsDefault.NewRow();
                dr_IsDefault["defTable"] = (int)TzTable.Account;
                dr_IsDefault["defValue"] = accountID;
                if (PersonRole == TzPersonRole.Debtor) {
                    dr_IsDefault["defEnum"] = (int)TzIsDefaultFilter.defDebtorAccountFID;
                }
                else if (PersonRole == TzPersonRole.Creditor) {
                    dr_IsDefault["defEnum"] = (int)TzIsDefaultFilter.defCreditorAccountFID;
                }
                dt_IsDefault.Rows.Add(dr_IsDefault);

                if (manager != null) {
                    manager.Query(query);
                }
            }
        }
        private bool CheckIBAN(TzRow row) {
            string accounNum = row["bankAccountNum"].StringTrimValue;
            // An empty account number passes without a bank lookup.
            if (accounNum == string.Empty) {
                return true;
            }

            // Only the two IBAN pay types look up the bank, and only a found bank replaces the
            // cell; every path returns true.
            TzPaymentType type = (TzPaymentType)((TzPayTypeDataRow)row["payType"].Value)[TzPayTypeFilter.payTypeID].IntValue;
            switch (type) {
                case TzPaymentType.BarcodeIBANQR:
                case TzPaymentType.IBANOwn:
                    TzDataRow bankRow = GetBankRowByIBAN(accounNum);
                    if (bankRow != null) {
                        row["bank"].Value = bankRow;
                    }
                    return true;
            }

            return true;
        }

        private void FillRows(DataTable dt, params int[] selectedIds) {
            // Decides from the fiscal year start whether obsolete payslip formats stay visible;
            // manager must be non-null here.
            _isEsrPaymethodSupported = PaymentTypeHelper.IsEsrPaymethodSupported(manager.FiscalYear.DateFrom);
            _obsoletePayMethods.Clear();
            HashSet<int> selectedIdsSet = new HashSet<int>(selectedIds.Where(id => id != -1));

            gcb_PayType.Items.Clear();
            // An empty pay type row is the default until a role default is found.
            TzPayTypeDataRow payTypeDataRow = new TzPayTypeDataRow();
            gcb_PayType.DefaultValue = payTypeDataRow;
            RowNew["payType"].Value = payTypeDataRow;
            foreach (DataRow dr in dt_PayType.Rows) {
                TzPayTypeDataRow row = new TzPayTypeDataRow();
                row.Import(dr);
                TzPersonRole pr = (TzPersonRole)row[TzPayTypeFilter.personRole].IntValue;
                // Only pay types for this role or for the blank role are considered; the default
                // flag field is isDefaultDebit for DebtorPerson and isDefaultCredit for every
                // other role.
                if (pr == PersonRole || pr == TzPersonRole.Blank) {
                    row[PersonRole == TzPersonRole.DebtorPerson ? TzPayTypeFrnFilter.isDefaultDebit : TzPayTypeFrnFilter.isDefaultCredit].Value = (defPayTypeFID == row.ID);
                    // Pay types unsupported in the fiscal year are left out of the list, but the
                    // default check below still runs for them, so the template can get a pay type
                    // not in the list.
                    if (PaymentTypeHelper.IsPaymethodSupported(
                            (TzPaymentType)row[TzPayTypeFilter.payTypeID].IntValue, manager.FiscalYear.DateFrom)) {
                        gcb_PayType.Items.Add(row);
                    }

                    if (row[PersonRole == TzPersonRole.DebtorPerson ? TzPayTypeFrnFilter.isDefaultDebit : TzPayTypeFrnFilter.isDefaultCredit].BooleanValue) {
                        gcb_PayType.DefaultValue = row;
                        RowNew["payType"].Value = row;
                    }
                }
            }

            BeginUpdate();

            ClearRows();
            ht_rowAccount.Clear();

            if (dt != null) {
                TzRow selectedRow = null;
                List<TzRow> rowsToAdd = new List<TzRow>(dt.Rows.Count);

                foreach (DataRow dr in dt.Rows) {
                    PayMethod payMethod = new PayMethod();
                    payMethod.Import(dr);

                    // Obsolete payslip formats are held back for export instead of shown when the
                    // fiscal year does not support them.
                    if (payMethod[TzPayMethodFrnFilter.payslipCodeFormatIsObsolete].BooleanValue && !_isEsrPaymethodSupported) {
                        _obsoletePayMethods.Add(payMethod);
                        continue;
                    }

                    // A stored name counts as user-entered, so loaded names are not replaced by
                    // automatic ones.
                    payMethod["isEnteredByUser"].Value = !string.IsNullOrEmpty(payMethod.Name);

                    // Records for other roles are skipped without becoming rows.
                    if (payMethod.PersonRole == PersonRole) {
                        TzRow row = NewRow();
                        row.Tag = payMethod;

                        row["name"].Value = payMethod.Name;

                        row["bankAccountNum"].Value = payMethod.AccountNum;
                        row["payslipCode"].Value = payMethod.PayslipCode;
                        row["mandanteID"].Value = payMethod[TzPayMethodFilter.mandanteID].StringTrimValue;
                        row["dateOfSigning"].Visible = !string.IsNullOrEmpty(payMethod[TzPayMethodFilter.mandanteID].StringTrimValue);
                        row["dateOfSigning"].Value = payMethod[TzPayMethodFilter.dateOfSigning].DateValue;

                        row["isDefault"].Value = (payMethod.ID == DefPayMethodID);
                        // Each lookup follows one pattern: an ID of -1 takes the editor default, a
                        // known ID takes the match, and an unknown ID takes the default while
                        // recording err and errCell.
                        if (payMethod.BankFID != -1) {
                            TzDataRow bankRow = null;
                            foreach (TzRow item in be_Bank.Items) {
                                TzDataRow dataRowItem = item.Tag as TzDataRow;
                                if (dataRowItem["bankID"].IntValue == payMethod.BankFID) {
                                    bankRow = dataRowItem;
                                    break;
                                }
                            }

                            if (bankRow == null) {
                                err = ERROR.WRONG_BANK;
                                errCell = row["bank"];
                                row["bank"].Value = be_Bank.DefaultValue;
                            }
                            else {
                                row["bank"].Value = bankRow;
                            }
                        }
                        else {
                            row["bank"].Value = be_Bank.DefaultValue;
                        }

                        if (payMethod.AccountFID != -1) {
                            TzAccountDataRow accountRow = null;
                            foreach (TzRow item in be_Account.Items) {
                                TzAccountDataRow dataRowItem = item.Tag as TzAccountDataRow;
                                if (dataRowItem["accountID"].IntValue == payMethod.AccountFID) {
                                    accountRow = dataRowItem;
                                    break;
                                }
                            }

                            if (accountRow == null) {
                                err = ERROR.WRONG_ACCOUNT;
                                errCell = row["account"];
                                row["account"].Value = new TzAccountDataRow();
                                row["currency"].Value = string.Empty;
                            }
                            else {
                                row["account"].Value = accountRow;
                                row["currency"].Value = accountRow["currencyCode"].StringTrimValue;
                            }
                        }
                        else {
                            // A pay method without an account gets an empty account row, and its
                            // account text is painted white.
                            row["account"].ForeColor = Color.White;
                            row["account"].Value = new TzAccountDataRow();
                            row["currency"].Value = string.Empty;
                        }
                        // Registered even when the row is filtered out by selectedIds below.
                        ht_rowAccount.Add(row, (TzAccountDataRow)row["account"].Value);

                        if (payMethod.PayTypeFID != -1) {
                            TzPayTypeDataRow paymentTypeRow = null;
                            foreach (TzPayTypeDataRow item in gcb_PayType.Items) {
                                if (item["payTypeID"].IntValue == payMethod.PayTypeFID) {
                                    paymentTypeRow = item;
                                    break;
                                }
                            }

                            if (paymentTypeRow == null) {
                                err = ERROR.WRONG_PAYTYPE;
                                errCell = row["payType"];
                                row["payType"].Value = new TzPayTypeDataRow();
                            }
                            else {
                                row["payType"].Value = paymentTypeRow;
                            }
                        }
                        else {
                            row["payType"].Value = new TzPayTypeDataRow();
                        }

                        if (payMethod.BankAccountFID != -1) {
                            TzDataRow bankAccountRow = null;
                            foreach (TzDataRow item in gcb_BankAccount.Items) {
                                if (item["bankAccountID"].IntValue == payMethod.BankAccountFID) {
                                    bankAccountRow = item;
                                    break;
                                }
                            }

                            if (bankAccountRow == null) {
                                err = ERROR.WRONG_BANKACCOUNT;
                                errCell = row["bankAccount"];
                                row["bankAccount"].Value = gcb_BankAccount.DefaultValue;
                            }
                            else {
                                row["bankAccount"].Value = bankAccountRow;
                            }
                        }
                        else {
                            row["bankAccount"].Value = gcb_BankAccount.DefaultValue;
                        }

                        // With no selected IDs every row is added; otherwise only the listed ones.
                        if (selectedIdsSet.Count == 0 || selectedIdsSet.Contains(payMethod.ID)) {
                            rowsToAdd.Add(row);
                        }

                        // Selection preference: m_PayMethodID wins, then DefPayMethodID if nothing
                        // was chosen yet. For example, 7 absent and 3 present selects row 3; a
                        // choice filtered out falls back to the first added row.
                        if (payMethod.ID == m_PayMethodID) {
                            selectedRow = row;
                        }
                        else if (payMethod.ID == DefPayMethodID && selectedRow == null) {
                            selectedRow = row;
                        }
                    }
                }

                Rows.AddRange(rowsToAdd);
                if (rowsToAdd.Contains(selectedRow)) {
                    SelectedRow = selectedRow;
                }
                else if (rowsToAdd.Count > 0) {
                    SelectedRow = rowsToAdd[0];
                }
            }

            EndUpdate();
        }

        /// <summary>
        /// Gives the row a fresh PayMethod with a new ID from TableInfo.NewID, the current role and
        /// party, and stores it in the Tag.
        /// </summary>
        private PayMethod NewPaymethod(TzRow row) {
            PayMethod payMethod = new PayMethod();
            payMethod.ID = payMethod.TableInfo.NewID();
            payMethod.PersonRoleFID = (int)PersonRole;
            payMethod.PartyFID = m_PartyID;

            row.Tag = payMethod;

            return payMethod;
        }

        private TzDataRow GetBankRowByIBAN(string iban) {
            if (string.IsNullOrEmpty(iban)) {
                return null;
            }

            // A valid IBAN is resolved to the first bank whose bic equals the IBAN's clearing
            // number and whose IBAN country code matches.
            IBANNumber number = new IBANNumber(iban);
            if (number.IsCorrect) {
                var bankTzDataRowList = be_Bank.Items.ToArray().Select(b => (TzDataRow)b.Tag)
                    .Where(b => b[TzBankFilter.bic].StringTrimValue == number.ClearingNumber &&
                        b[TzBankFrnFilter.ibanCountryCode].StringTrimValue == number.CountryCode)
                    .ToArray();
                if (bankTzDataRowList.Length > 0) {
                    return bankTzDataRowList[0];
                }
                else {
                    // Warnings are queued on the current synchronization context, so the dialog
                    // appears after the current handler returns; FromCurrentSynchronizationContext
                    // needs a call from the UI thread.
                    Task.Factory.StartNew(() => {
                        MessageBox.Show(FindForm(), TzLocalization.CreateText(7612, "Bank not found"),
                            TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            else {
                Task.Factory.StartNew(() => {
                    MessageBox.Show(this, TzLocalization.CreateText(7611, "Incorrect IBAN#"),
                        TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }

            // Null is returned for a missing bank and for an invalid IBAN alike.
            return null;
        }

        #endregion

        #region Events

        private void Manager_FiscalYearChanged(object sender, EventArgs e) {
            // Ends any cell editing before the rows are rebuilt.
            ControlLostFocus(false, true);
            // Rebuilds without selected IDs, so a select-only filter from FillData is not applied
            // here, and lookups and err stay as they were.
            FillRows(dt_PayMethod); // Обновляем таблицу с использованием полей с обновленным годом
        }
        private void gcb_PayType_SelectedIndexChanged(object sender, EventArgs e) {
            // IBAN pay types restrict the account number to digits and uppercase letters; Online
            // assigns the bank whose bic is "9000" to the selected row and leaves the filter as it
            // was; all others clear the filter.
            if (gcb_PayType.SelectedIndex != -1) {
                TzPaymentType paymentType = (TzPaymentType)((TzPayTypeDataRow)gcb_PayType.SelectedItem)["payTypeID"].IntValue;
                if (paymentType == TzPaymentType.IBANOwn ||
                    paymentType == TzPaymentType.BarcodeIBANQR) {
                    ftb_PCBANumber.Filter = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                }
                else if (paymentType == TzPaymentType.Online && SelectedRow != null) {
                    TzDataRow bankRow = null;
                    foreach (TzRow item in be_Bank.Items) {
                        TzDataRow dataRowItem = item.Tag as TzDataRow;
                        if (dataRowItem[TzBankFilter.bic].StringTrimValue == "9000") {
                            bankRow = dataRowItem;
                            break;
                        }
                    }

                    if (bankRow != null) {
                        SelectedRow["bank"].Value = bankRow;
                    }
                    else {
                        MessageBox.Show(FindForm(), TzLocalization.CreateText(29515,
                            "Bank 9000 not found"),
                            TzLocalization.CreateText(520040, "Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else {
                    ftb_PCBANumber.Filter = string.Empty;
                }
            }
        }

        #endregion

        #region Declarations
        /// <summary>
        /// Kinds of lookup mismatch that FillRows records; OK means none, and each other value
        /// selects its message in ShowErrorMessage.
        /// </summary>
        internal enum ERROR {
            OK,
            WRONG_ACCOUNT,
            WRONG_PAYTYPE,
            WRONG_BANK,
            WRONG_BANKACCOUNT
        }

        #endregion

    }
}
