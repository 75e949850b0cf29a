/*
 * Validates and normalises payment-method rows before the base table manager imports or updates
 * them. OnCheckRow runs first and turns the numbers supplied for the holder person, bank, booking
 * account and bank account into database IDs, falling back to client-wide defaults from the
 * parent. OnImportRow and OnUpdateRow then apply the same checks for each payment type. A failed
 * check is either returned at once when parent.IsLocal, or recorded through AddError as a warning;
 * processing stops only if AddError itself returns a nonzero code. CreateName builds a
 * "PayTypeName-CurrencyCode" label from two dictionaries that are filled from the database on
 * first use and then reused for the lifetime of the manager. ErrorProcessing fills still-defaulted
 * fields from the holder person and the account before the base error handling runs.
 */
using System.Collections.Generic;

using IxtaVik;
using IxtaVik.IBAN;

namespace JalraRex {
  /// <summary>
  /// Überschreibung von TzTableManager für PayMethod
  /// </summary>
  class TzPayMethodManager : TzTableManager {
    #region Eigenschaften
    internal override TzTable TableEnum { get { return TzTable.PayMethod; } }
    #endregion Eigenschaften

    #region Felder

    /// <summary>
    /// Maps account ID to its trimmed currency code. It is loaded once, on the first CreateName
    /// call, for parent.clientID only, and is not refreshed afterwards in this instance.
    /// </summary>
    private Dictionary<int, string> hash_AccountFID_CurrencyCode;
    /// <summary>
    /// Maps pay-type ID to its trimmed name. It is loaded once on first use and, unlike the account
    /// cache, has no client criterion.
    /// </summary>
    private Dictionary<int, string> hash_PayTypeFID_PayTypeName;

    #endregion Felder

    #region Methoden

    #region internal

    #region override
    /// <summary>
    /// The two settings are assigned after base.Init so that they replace whatever values the base
    /// class sets.
    /// </summary>
    internal override void Init() {
      base.Init();
      period = 5000;
      isRemoveDuplicatedRows = true;
    }

    /// <summary>
    /// Only Debitor and Kreditor rows pass. Every reference given as a number is replaced in the
    /// row by its database ID, so OnImportRow and OnUpdateRow later read IDs. The value -1 means
    /// "not given", and the base check runs only after all translations have succeeded.
    /// </summary>
    internal override TzCommandError OnCheckRow(TzDataRow row) {
      TzPersonRole personRole = (TzPersonRole)row[TzPayMethodFilter.PersonRoleEnum].IntValue;
      if (personRole != TzPersonRole.Debitor && personRole != TzPersonRole.Kreditor) return TzCommandError.HolderPersonRoleNotApplicable;

      int personFID = row.ID;

      // HolderPersonFID arrives holding a person number and is overwritten with the found ID. The
      // holder is mandatory, so a number that cannot be resolved rejects the row.
      int personNo = row[TzPayMethodFilter.HolderPersonFID].IntValue;
      int personID = -1;
      if (parent.FindID(TzTable.Person, personNo, ref personID) == true)
        row[TzPayMethodFilter.HolderPersonFID].Value = personID;
      else return TzCommandError.HolderPersonNotFound;
      personNo = personID;

      // The bank is optional: -1 is left in the row unchanged, and any other number must resolve
      // or the row is rejected.
      int bankNo = row[TzPayMethodFilter.BankFID].IntValue;
      int bankID = -1;
      if (bankNo != -1) {
        if (parent.FindID(TzTable.Bank, bankNo, ref bankID) == false) return TzCommandError.BankNotFound;
        row[TzPayMethodFilter.BankFID].Value = bankID;
        bankNo = bankID;
      }

      int accountNo = row[TzPayMethodFilter.AccountNrFID].IntValue;
      // With no account given, the role's default account is used. It is already an ID, so it is
      // verified with FindRow by ID rather than translated with FindID. For example, a Kreditor
      // row with AccountNrFID -1 and defCreditorAccountFID 42 gets 42 written back if account row
      // 42 exists. If no default is configured, the row fails with a role-specific error.
      if (accountNo == -1) { // Default-Account nehmen
        int accountFID = -1;
        switch (personRole) {
          case TzPersonRole.Debitor:
            if (parent.defDebtorAccountFID == -1) return TzCommandError.NoDefaultDebtorBookAccountFound;
            accountFID = parent.defDebtorAccountFID;
            break;
          case TzPersonRole.Kreditor:
            if (parent.defCreditorAccountFID == -1) return TzCommandError.NoDefaultCreditorBookAccountFound;
            accountFID = parent.defCreditorAccountFID;
            break;
          default:
            return TzCommandError.HolderPersonRoleNotApplicable;
        }
        if (parent.FindRow(TzTable.Account, TzAccountFilter.ID, accountFID) == null) return TzCommandError.BookAccountNotFound;
        accountNo = accountFID;
        row[TzPayMethodFilter.AccountNrFID].Value = accountFID;
      } else {
        int accountID = -1;
        if (parent.FindID(TzTable.Account, accountNo, ref accountID) == false) return TzCommandError.BookAccountNotFound;
        accountNo = accountID;
        row[TzPayMethodFilter.AccountNrFID].Value = accountNo;
      }
      // A given bank-account number must resolve to an ID. Without one, the client default
      // parent.defBankAccountFID is written into the row unchecked.
      int bankAccountNo = row[TzPayMethodFilter.BankAccountFID].IntValue;
      if (bankAccountNo != -1) {
        int bankAccountID = -1;
        if (parent.FindID(TzTable.BankAccount, bankAccountNo, ref bankAccountID) == false) return TzCommandError.BankAccountNotFound;
        row[TzPayMethodFilter.BankAccountFID].Value = bankAccountID;
      } else row[TzPayMethodFilter.BankAccountFID].Value = parent.defBankAccountFID;

      return base.OnCheckRow(row);
    }

    /// <summary>
    /// Local imports need insert permission on pay methods before any field is read.
    /// </summary>
    internal override TzCommandError OnImportRow(TzDataRow row) {
      TzCommandError error = TzCommandError.NO_ERROR;

      if (parent.IsLocal && !TZ_CI.Access(TzAccessArea.acPayMethod, TzAccessMethod.amInsert)) return TzCommandError.AccessNotAllowed;

      int bankID = row[TzPayMethodFilter.BankFID].IntValue;
      int bankAccountID = row[TzPayMethodFilter.BankAccountFID].IntValue;
      int accountID = row[TzPayMethodFilter.AccountNrFID].IntValue;
      int payTypeID = row[TzPayMethodFilter.PayTypeFID].IntValue;
      // Pay-type IDs are cast straight to TzPaymentType, so the stored ID and the enum value must
      // coincide.
      TzPaymentType paymentType = (TzPaymentType)payTypeID;
      TzPersonRole personRole = (TzPersonRole)row[TzPayMethodFilter.PersonRoleEnum].IntValue;
      string accountName = row[TzPayMethodFilter.IBAN_Identifier].StringTrimValue;

      // evtl. Default-PayType bestimmen
      if (payTypeID <= 0) {
        // A missing pay type (zero or negative) is replaced by the role's default, and a Person
        // role is rejected. Any other role leaves payTypeID unchanged and usually ends in the
        // default branch of the switch below.
        switch (personRole) {
          case TzPersonRole.Debitor:
            payTypeID = parent.defDebitPaymentTypeFID;
            break;
          case TzPersonRole.Kreditor:
            payTypeID = parent.defCreditPaymentTypeFID;
            break;
          case TzPersonRole.Person:
            return TzCommandError.HolderPersonRoleNotApplicable;
        }
        paymentType = (TzPaymentType)payTypeID;
        row[TzPayMethodFilter.PayTypeFID].Value = payTypeID;
        // This overwrites any supplied PaymentName whenever the pay type was defaulted. The check
        // at the end of the method only fills an empty name.
        row[TzPayMethodFilter.PaymentName].Value = CreateName(payTypeID, accountID);
      }

      // A Debitor may use only IncomingDebitorDDCollection, IncomingDebitorNoPaymentOption or
      // OutgoingKreditorDDCollection. A Kreditor may use anything except the two DD collection
      // types. For example, a Kreditor with OutgoingKreditorDDCollectionPaymentOrder gets
      // PaymentTypeNotAssignedPersonRole.
      if (((personRole == TzPersonRole.Debitor) && (paymentType != TzPaymentType.IncomingPaymentUsingDebitorDDCollectionPaymentOrder) && (paymentType != TzPaymentType.IncomingPaymentUsingDebitorNoPaymentOption) && (paymentType != TzPaymentType.OutgoingPaymentUsingKreditorDDCollectionPaymentOrder))
        || ((personRole == TzPersonRole.Kreditor) && ((paymentType == TzPaymentType.IncomingPaymentUsingDebitorDDCollectionPaymentOrder) || (paymentType == TzPaymentType.OutgoingPaymentUsingKreditorDDCollectionPaymentOrder)))) {
        return TzCommandError.PaymentTypeNotAssignedPersonRole;
      }

      // Each payment type has its own required fields. A missing bank is only ever a warning here,
      // while some other gaps become hard errors on local imports.
      switch (paymentType) {
        case TzPaymentType.OutgoingPaymentUsingKreditorBankTransfer:
          // Test bei Schweizer Konten, ob Postbank richtig zugeordnet ist
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          } else {
            // A bank without a BIC/SWIFT is accepted only when its country letter code is "CH". A
            // bank with no country (CountryFID -1) keeps an empty key and therefore fails this
            // test.
            TzDataRow bankRow = parent.FindRow(TzTable.Bank, TzBankFilter.ID, bankID);
            if (bankRow[TzBankFilter.BIC_SWIFT].StringTrimValue == string.Empty) {
              string countryKey = string.Empty;
              if (bankRow[TzBankFilter.CountryFID].IntValue != -1)
                countryKey = (parent.FindRow(TzTable.Country, TzCountryFilter.ID, bankRow[TzBankFilter.CountryFID].IntValue))[TzCountryFilter.LetterCode1].StringTrimValue;
              if (countryKey != "CH") {
                if (parent.IsLocal) return TzCommandError.CHPostCashGiroAccNumberOnlyForCHBank;
                error = AddError(new TzWarningItem(TzCommandError.CHPostCashGiroAccNumberOnlyForCHBank, row, null));
                if ((ushort)error != 0) return error;
              }
            }
          }

          // Kontonummer entweder IBAN oder CH-Giro
          TzCommandError accountError = IBANNumber.CheckIBAN(accountName);
          // The IBAN check result is returned directly and is not turned into a warning, so an
          // invalid account name stops the import even for non-local imports.
          if ((ushort)accountError != 0) return accountError;
          break;

        case TzPaymentType.IncomingPaymentUsingKreditorPostalTransfer:
        case TzPaymentType.OutgoingPaymentUsingDebitorPostalTransfer:
          // Postal transfers need an identifier: its absence is an error for local imports and a
          // warning otherwise. A missing bank only warns.
          if (accountName.Length == 0) {
            if (parent.IsLocal) return TzCommandError.NoIdentifierGiven;
            error = AddError(new TzWarningItem(TzCommandError.NoIdentifierGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          break;
        case TzPaymentType.IncomingPaymentUsingDebitorCredit:
          // When an account is set, its IsHolderRelated flag is loaded. A bank is expected only
          // for accounts that are not holder-related, and the flag is read from the first returned
          // row.
          if (accountID != -1) {
            dbm.Table = TzTable.Account;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.IsHolderRelated;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, accountID);
            TzDataTable data = null;
            error = dbm.dbSelect(out data);
            if ((ushort)error != 0) return error;
            if ((data.Rows[0][TzAccountFrnFilter.IsHolderRelated].BooleanValue == false)
                && (bankID == -1)) {
              error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
              if ((ushort)error != 0) return error;
            }
          }
          break;
        case TzPaymentType.OutgoingPaymentUsingKreditorNoPaymentOption:
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          break;
        case TzPaymentType.IncomingPaymentUsingDebitorDDCollectionPaymentOrder:
        case TzPaymentType.OutgoingPaymentUsingKreditorDDCollectionPaymentOrder:
          // Both DD collection types are checked against bank clearing, bank-account number and
          // account currency by the shared helper.
          error = CheckDDPaymentType(row);
          if ((ushort)error != 0) return error;
          break;
        // These types need no further field checks.
        case TzPaymentType.IncomingPaymentUsingDebitorNoPaymentOption:
        case TzPaymentType.OutgoingPaymentUsingDebitorBankLetter:
        case TzPaymentType.OutgoingPaymentUsingDebitorBillOfExchange:
        case TzPaymentType.OutgoingPaymentUsingDebitorCreditNote:
          break;
        // Any other value, including a pay type still at zero or negative after the default step,
        // rejects the row.
        default:
          return TzCommandError.NoPaymentTypeGiven;
      }
      // Fills the name only when it is null or empty after trimming, so a name supplied by the
      // caller is kept.
      if ((row[TzPayMethodFilter.PaymentName].StringTrimValue == null) || (row[TzPayMethodFilter.PaymentName].StringTrimValue == string.Empty)) {
        row[TzPayMethodFilter.PaymentName].Value = CreateName(payTypeID, accountID);
      }
      return base.OnImportRow(row);
    }

    /// <summary>
    /// Runs the same per-type checks as OnImportRow but without defaulting the pay type and without
    /// the role test. It needs edit permission when local.
    /// </summary>
    internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row) {
      TzCommandError error = TzCommandError.NO_ERROR;

      if (parent.IsLocal && !TZ_CI.Access(TzAccessArea.acPayMethod, TzAccessMethod.amEdit)) return TzCommandError.AccessNotAllowed;

      // Überprüfen ob AccountID verändert wurde, falls ja, schauen ob Zahlung mit dieser PayMethod schon existiert->Fehler
      if (parent.FindRow(TzTable.PayMethod, TzPayMethodFilter.ID, dbID)[TzPayMethodFilter.AccountNrFID].IntValue != row[TzPayMethodFilter.AccountNrFID].IntValue) {
        int count = 0;
        dbm.Table = TzTable.IncomingInvoice;
        dbm.Criteria.Add(TzInvoiceFilter.PayMethodFID, TzSQLOperator.Equal, dbID);
        error = dbm.dbCount(out count);
        if ((ushort)error != 0) return error;
        if (count != 0) return TzCommandError.PayMethodValueNotChangable;
      }

      int bankID = row[TzPayMethodFilter.BankFID].IntValue;
      int bankAccountID = row[TzPayMethodFilter.BankAccountFID].IntValue;
      int accountID = row[TzPayMethodFilter.AccountNrFID].IntValue;
      int payTypeID = row[TzPayMethodFilter.PayTypeFID].IntValue;
      TzPaymentType paymentType = (TzPaymentType)payTypeID;
      string accountName = row[TzPayMethodFilter.IBAN_Identifier].StringTrimValue;

      // The cases and outcomes match the switch in OnImportRow one for one.
      switch (paymentType) {
        case TzPaymentType.OutgoingPaymentUsingKreditorBankTransfer:
          // Test bei Schweizer Konten, ob Postbank richtig zugeordnet ist
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          } else {
            TzDataRow bankRow = parent.FindRow(TzTable.Bank, TzBankFilter.ID, bankID);

            if (bankRow[TzBankFilter.BIC_SWIFT].StringTrimValue == string.Empty) {
              string countryKey = string.Empty;
              if (bankRow[TzBankFilter.CountryFID].IntValue != -1)
                countryKey = (parent.FindRow(TzTable.Country, TzCountryFilter.ID, bankRow[TzBankFilter.CountryFID].IntValue))[TzCountryFilter.LetterCode1].StringTrimValue;
              if (countryKey != "CH") {
                if (parent.IsLocal) return TzCommandError.CHPostCashGiroAccNumberOnlyForCHBank;
                error = AddError(new TzWarningItem(TzCommandError.CHPostCashGiroAccNumberOnlyForCHBank, row, null));
                if ((ushort)error != 0) return error;
              }
            }
          }

          // Kontonummer entweder IBAN oder CH-Giro
          TzCommandError accountError = IBANNumber.CheckIBAN(accountName);
          if ((ushort)accountError != 0) return accountError;
          break;

        case TzPaymentType.IncomingPaymentUsingKreditorPostalTransfer:
        case TzPaymentType.OutgoingPaymentUsingDebitorPostalTransfer:
          if (accountName.Length == 0) {
            if (parent.IsLocal) return TzCommandError.NoIdentifierGiven;
            error = AddError(new TzWarningItem(TzCommandError.NoIdentifierGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          break;
        case TzPaymentType.IncomingPaymentUsingDebitorCredit:
          if (accountID != -1) {
            dbm.Table = TzTable.Account;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.IsHolderRelated;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, accountID);
            TzDataTable data = null;
            error = dbm.dbSelect(out data);
            if ((ushort)error != 0) return error;
            if ((data.Rows[0][TzAccountFrnFilter.IsHolderRelated].BooleanValue == false)
                && (bankID == -1)) {
              error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
              if ((ushort)error != 0) return error;
            }
          }
          break;
        case TzPaymentType.OutgoingPaymentUsingKreditorNoPaymentOption:
          if (bankID == -1) {
            error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
            if ((ushort)error != 0) return error;
          }
          break;
        case TzPaymentType.IncomingPaymentUsingDebitorDDCollectionPaymentOrder:
        case TzPaymentType.OutgoingPaymentUsingKreditorDDCollectionPaymentOrder:
          error = CheckDDPaymentType(row);
          if ((ushort)error != 0) return error;
          break;
        case TzPaymentType.IncomingPaymentUsingDebitorNoPaymentOption:
        case TzPaymentType.OutgoingPaymentUsingDebitorBankLetter:
        case TzPaymentType.OutgoingPaymentUsingDebitorBillOfExchange:
        case TzPaymentType.OutgoingPaymentUsingDebitorCreditNote:
          break;
        default:
          return TzCommandError.NoPaymentTypeGiven;
      }
      if ((row[TzPayMethodFilter.PaymentName].StringTrimValue == null) || (row[TzPayMethodFilter.PaymentName].StringTrimValue == string.Empty)) {
        row[TzPayMethodFilter.PaymentName].Value = CreateName(payTypeID, accountID);
      }
      // The base update runs only after every check has passed or been downgraded to a warning.
      return base.OnUpdateRow(dbID, row);
    }

    /// <summary>
    /// Runs three selects in sequence on the shared dbm: bank clearing, bank-account number and
    /// account currency. Any select error is returned at once. Missing rows then become errors when
    /// local or warnings otherwise, and the order-type check runs only when all three rows were
    /// found.
    /// </summary>
    private TzCommandError CheckDDPaymentType(TzDataRow row) {
      int bankID = row[TzPayMethodFilter.BankFID].IntValue;
      int bankAccountID = row[TzPayMethodFilter.BankAccountFID].IntValue;
      int accountID = row[TzPayMethodFilter.AccountNrFID].IntValue;
      TzPaymentType paymentType = (TzPaymentType)row[TzPayMethodFilter.PayTypeFID].IntValue;

      TzCommandError error;

      TzDataTable bankData = null;
      dbm.Table = TzTable.Bank;
      dbm.SelFlt = dbm.SelFlt.Empty | TzBankFilter.BankClearingFID;
      dbm.Criteria.Add(TzBankFilter.ID, TzSQLOperator.Equal, bankID);
      error = dbm.dbSelect(out bankData);
      if ((ushort)error != 0) return error;

      TzDataTable bankAccountData = null;
      dbm.Table = TzTable.BankAccount;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzBankAccountFrnFilter.BankAccountNr;
      dbm.Criteria.Add(TzBankAccountFilter.ID, TzSQLOperator.Equal, bankAccountID);
      error = dbm.dbSelect(out bankAccountData);
      if ((ushort)error != 0) return error;

      TzDataTable accountData = null;
      dbm.Table = TzTable.Account;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.CurrencyCode;
      dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, accountID);
      error = dbm.dbSelect(out accountData);
      if ((ushort)error != 0) return error;

      if (bankData.Rows.Count == 0) {
        if (parent.IsLocal) return TzCommandError.NoBankGiven;
        error = AddError(new TzWarningItem(TzCommandError.NoBankGiven, row, null));
        if ((ushort)error != 0) return error;
      }
      if (bankAccountData.Rows.Count == 0) {
        if (parent.IsLocal) return TzCommandError.NoIdentifierGiven;
        error = AddError(new TzWarningItem(TzCommandError.NoIdentifierGiven, row, null));
        if ((ushort)error != 0) return error;
      }
      if (accountData.Rows.Count == 0) {
        if (parent.IsLocal) return TzCommandError.NoAccountGiven;
        error = AddError(new TzWarningItem(TzCommandError.NoAccountGiven, row, null));
        if ((ushort)error != 0) return error;
      }
      if ((accountData.Rows.Count > 0) && (bankAccountData.Rows.Count > 0) && (bankData.Rows.Count > 0)) {
        // OutgoingKreditorDDCollection always uses EPO. Otherwise EZAG is chosen when the bank's
        // clearing value equals "9000", and ESR for every other value. For example, an incoming
        // debitor DD at a bank with clearing "1234" is checked as ESR.
        DDPaymentOrderType orderType = (paymentType == TzPaymentType.OutgoingPaymentUsingKreditorDDCollectionPaymentOrder)
                                      ? DDPaymentOrderType.EPO
                                      : (bankData.Rows[0][TzBankFilter.BankClearingFID].StringTrimValue == "9000")
                                        ? DDPaymentOrderType.EZAG
                                        : DDPaymentOrderType.ESR;
        // Checks the bank-account number and currency against the chosen order type. A failure is
        // returned when local and recorded as a warning otherwise.
        error = TzPaymentOrderHelper.CheckDDPayment(bankAccountData.Rows[0][TzBankAccountFrnFilter.BankAccountNr].StringTrimValue, accountData.Rows[0][TzAccountFrnFilter.CurrencyCode].StringTrimValue, orderType);
        if ((ushort)error != 0) {
          if (parent.IsLocal) return error;
          error = AddError(new TzWarningItem(error, row, null));
          if ((ushort)error != 0) return error;
        }
      }

      // Warnings recorded above still yield NO_ERROR, so the caller continues.
      return TzCommandError.NO_ERROR;
    }

    /// <summary>
    /// Before the base error handling, fills fields still holding default values. PersonRole and
    /// BankFID come from the holder person, limited to the current client, and HolderPersonNr comes
    /// from the account. A failed select or a row count other than one leaves the row unchanged,
    /// and the original error is passed on as given.
    /// </summary>
    internal override TzCommandError ErrorProcessing(TzDataRow row, TzCommandError error) {
      TzDataTable defaultData = null;

      dbm.Table = TzTable.Person;
      dbm.SelFlt = dbm.SelFlt.Empty | TzPartyFilter.PersonRole | TzPartyFilter.BankFID | TzPartyFilter.PersonNr | TzPartyFilter.BankAccountFID;
      dbm.Criteria.Add(TzPartyFilter.ID, TzSQLOperator.Equal, row[TzPayMethodFilter.HolderPersonFID].IntValue);
      dbm.Criteria.Add(TzPartyFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
      if ((ushort)dbm.dbSelect(out defaultData) == 0) {
        if (defaultData.Rows.Count == 1) { // Defaults-Values found, so apply
          if (row[TzPayMethodFrnFilter.PersonRole].IsDefValue) row[TzPayMethodFrnFilter.PersonRole].Value = defaultData.Rows[0][TzPartyFilter.PersonRole].Value;
          if (row[TzPayMethodFrnFilter.BankFID].IsDefValue) row[TzPayMethodFrnFilter.BankFID].Value = defaultData.Rows[0][TzPartyFilter.BankFID].Value;
        }
      }

      dbm.Table = TzTable.Account;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.HolderPersonNr;
      dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, row[TzPayMethodFilter.AccountNrFID].IntValue);
      dbm.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
      if ((ushort)dbm.dbSelect(out defaultData) == 0) {
        // Copies the holder person number only when the account lookup yields exactly one row and
        // the field is still at its default.
        if ((defaultData.Rows.Count == 1) && (row[TzPayMethodFrnFilter.HolderPersonNr].IsDefValue))
          row[TzPayMethodFrnFilter.HolderPersonNr].Value = defaultData.Rows[0][TzAccountFrnFilter.HolderPersonNr].Value;
      }

      return base.ErrorProcessing(row, error);
    }

    /// <summary>
    /// Uses its own TzDBManager instead of the shared dbm to fill the caches. Each cache is loaded
    /// only while it is null, so the database is queried at most once per cache.
    /// </summary>
    internal object CreateName(int payTypeFID, int accountFID) {
      TzDBManager TZ_QUK = new TzDBManager(this.TZ_CI, false, null);

      // Hash für evtl. spätere Abfragen füllen
      if (hash_AccountFID_CurrencyCode == null) {
        hash_AccountFID_CurrencyCode = new Dictionary<int, string>();
        TZ_QUK.Table = TzTable.Account;
        TZ_QUK.SelFlt = TZ_QUK.SelFlt.Empty | TzAccountFilter.ID;
        TZ_QUK.FrnFlt = TZ_QUK.FrnFlt.Empty | TzAccountFrnFilter.CurrencyCode;
        TZ_QUK.Criteria.Add(TzAccountFrnFilter.ClientFID, TzSQLOperator.Equal, parent.clientID);
        TzDataTable resultTable = null;
        // If the select fails, the dictionary stays empty but non-null, so it is not retried and
        // every lookup falls back to "Acc".
        if (TZ_QUK.dbSelect(out resultTable) == TzCommandError.NO_ERROR) {
          foreach (TzDataRow resRow in resultTable.Rows) {
            hash_AccountFID_CurrencyCode.Add(resRow.ID, resRow[TzAccountFrnFilter.CurrencyCode].StringTrimValue);
          }
        }
      }
      if (hash_PayTypeFID_PayTypeName == null) {
        hash_PayTypeFID_PayTypeName = new Dictionary<int, string>();
        TZ_QUK.Table = TzTable.PayType;
        TZ_QUK.SelFlt = TZ_QUK.SelFlt.Empty | TzPayTypeFilter.ID | TzPayTypeFilter.PayType;
        TzDataTable resultTable = null;
        if (TZ_QUK.dbSelect(out resultTable) == TzCommandError.NO_ERROR) {
          foreach (TzDataRow resRow in resultTable.Rows) {
            hash_PayTypeFID_PayTypeName.Add(resRow.ID, resRow[TzPayTypeFilter.PayType].StringTrimValue);
          }
        }
      }

      // Missing keys fall back to fixed words. For example, pay type 3 named "Bank" with account 7
      // in "EUR" gives "Bank-EUR", and two unknown IDs give "PayType-Acc".
      string result = hash_PayTypeFID_PayTypeName.ContainsKey(payTypeFID) ? hash_PayTypeFID_PayTypeName[payTypeFID] : "PayType";
      result += "-" + (hash_AccountFID_CurrencyCode.ContainsKey(accountFID) ? hash_AccountFID_CurrencyCode[accountFID] : "Acc");
      return result;
    }

    /// <summary>
    /// A local import refreshes the client cache for parent.clientGUID, and a nonzero result is
    /// returned before base.PostImport runs.
    /// </summary>
    internal override TzCommandError PostImport() {
      if (parent.IsLocal) {
        var syncResult = JalraRex.Utils.Helpers.ClientHelper.RefreshClientCache(this.TZ_CI, parent.clientGUID);
        if ((ushort)syncResult != 0) return syncResult;
      }
      return base.PostImport();
    }

    #endregion override

    #endregion internal

    #endregion Methoden
  }
}
