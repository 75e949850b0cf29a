/*
 * Declares, as attributed enums, the columns of the bank account and bank account type tables.
 * TzBankAccountFilter lists the stored columns with their TzField name and type and the TzJoin to
 * each linked table. TzBankAccountFrnFilter lists values that are either read through those links
 * or supplied by a TzCriteriaFilter; each TzReference names a local link member and a member of
 * the linked table's enum. TzBankAccountType gives the numbers behind bankAccountTypeFID. Members
 * without an explicit value are numbered from 0 in declaration order, and every alias reuses one
 * of those values, so an alias adds a name but no column.
 */
using System;
using System.Windows.Forms;

namespace IxtaVik
{
    #region TzBankAccountFilter
    /// <summary>
    /// Stored columns of a bank account row, with bankAccountID through publicSettings taking the
    /// values 0 to 14 in order. Inserting a member before publicSettings shifts every later value.
    /// The aliases follow such a shift automatically because they are written as member references,
    /// not numbers.
    /// </summary>
    [TzSetupTable(TzTable.BankAccount)]
    public enum TzBankAccountFilter
    {
        [TzDescription("Bank Account unique identifier", TzRequieredState.requiered)]
        [TzField("bankAccountID", TzFieldType.Integer1m)]
        bankAccountID,
        /// <summary>
        /// clientFID and name are the two members here marked TzCoincedenceField. This join uses
        /// TzRemoveConstraint.Auto, bankConnectionSettingsFID uses Resolve, and accountFID, bankFID
        /// and bankAccountTypeFID give no removal constraint.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID,
        [TzDescription("Link to account", TzRequieredState.requiered)]
        [TzField("accountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID)]
        accountFID,
        /// <summary>
        /// The only column here with TzRequieredState.both. TzBankAccountFrnFilter follows this
        /// link to read the bank's code, name, address, city, zip code, SWIFT and country code.
        /// </summary>
        [TzDescription("Link to bank", TzRequieredState.both)]
        [TzField("bankFID", TzFieldType.Integer1m)]
        [TzJoin(TzBankFilter.bankID)]
        bankFID,
        [TzDescription("Link to bank connection settings", TzRequieredState.optional)]
        [TzField("bankConnectionSettingsFID", TzFieldType.Integer1m)]
        [TzJoin(TzBankConnectionSettingsFilter.bankConnectionSettingsID, TzRemoveConstraint.Resolve)]
        bankConnectionSettingsFID,
        /// <summary>
        /// The numbers in the description match TzBankAccountType below: BankAccount is 1,
        /// PostalAccount 2 and GLAccount 3. The value 0 is TzBankAccountType.None and is not listed
        /// in the description.
        /// </summary>
        [TzDescription("Type of bankAccount (BankAccount = 1, PostalAccount = 2,GLAccount = 3)", TzRequieredState.requiered)]
        [TzField("bankAccountTypeFID", TzFieldType.Integer1m)]
        [TzJoin(TzBankAccountTypeFilter.bankAccountTypeID)]
        bankAccountTypeFID,
        [TzDescription("Bank account number", TzRequieredState.optional)]
        [TzField("accountNum", TzFieldType.String, 0, 36)]
        accountNum,
        /// <summary>
        /// The only member of this enum with a TzLocalizationAttribute.
        /// </summary>
        [TzDescription("Name of bank account", TzRequieredState.requiered)]
        [TzField("name", TzFieldType.String, 1, 52)]
        [TzCoincedenceField]
        [TzLocalizationAttribute(7600, "name", null)]
        name,
        [TzDescription("IBAN", TzRequieredState.optional)]
        [TzField("iban", TzFieldType.String, 0, 36)]
        iban,
        /// <summary>
        /// QRIBAN, AltIban, AltIBAN and SK_ibanalt further down all equal this member, so those
        /// names address this column and not iban.
        /// </summary>
        [TzDescription("Alternative IBAN", TzRequieredState.optional)]
        [TzField("altIban", TzFieldType.String, 0, 36)]
        altIban,
        [TzDescription("Credit line(limit) of bank account", TzRequieredState.optional)]
        [TzField("creditLine", TzFieldType.Decimal0)]
        creditLine,
        [TzDescription("Whether BankAccount is inactive", TzRequieredState.optional)]
        [TzField("isInactive", TzFieldType.False)]
        isInactive,
        [TzDescription("ESR party number. Used in LSV Plus", TzRequieredState.optional)]
        [TzField("esrPartyNum", TzFieldType.String, 0, 9)]
        esrPartyNum,
        [TzDescription("LSV/DD senderID", TzRequieredState.optional)]
        [TzField("senderID", TzFieldType.String, 0, 35)]
        senderID,
        /// <summary>
        /// The only string column here declared without length arguments. It is distinct from
        /// TzBankConnectionSettingsFrnFilter.publicSettings, and seven aliases below, among them
        /// MppDataGen and subscriberSettingsPaymentOrders, equal it.
        /// </summary>
        [TzDescription("Bank public settings", TzRequieredState.optional)]
        [TzField("publicSettings", TzFieldType.String)]
        publicSettings,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AccountFID = accountFID,
        /// <summary>
        /// Here AccountID is the link accountFID, whereas TzBankAccountFrnFilter.AccountID is the
        /// linked account's code. The same alias text therefore yields a different value depending
        /// on which enum it is parsed against.
        /// </summary>
        AccountID = accountFID,
        tzAccount_ID = accountFID,
        /// <summary>
        /// Alias members carry no attributes of their own. Reading TzField, TzDescription or TzJoin
        /// by reflection from an alias field such as AccountNumber finds nothing; the attributes
        /// sit only on the member the alias equals.
        /// </summary>
        AccountNumber = accountNum,
        BankAccountNo = accountNum,
        Nr = accountNum,
        TZ_BANKACC_NUM = accountNum,
        tzAccountNumber = accountNum,
        QRIBAN = altIban,
        /// <summary>
        /// Enum.ToString or Enum.GetName on a value shared by several names may return any of them.
        /// Text produced from bankAccountID can therefore be ID, tzID or another alias rather than
        /// the attributed name, so compare values, not names.
        /// </summary>
        BankAccountFID = bankAccountID,
        BankAccountID = bankAccountID,
        ID = bankAccountID,
        tzID = bankAccountID,
        tzBankConnection_ID = bankConnectionSettingsFID,
        /// <summary>
        /// Bank is the link bankFID here, while TzBankFilter.Bank is the bank's name.
        /// </summary>
        Bank = bankFID,
        BankFID = bankFID,
        tzBank_ID = bankFID,
        Client = clientFID,
        ClientFID = clientFID,
        ClientID = clientFID,
        /// <summary>
        /// clientID and ClientID differ only in case. Both equal clientFID, so a case-insensitive
        /// Enum.Parse yields the same value whichever one it matches.
        /// </summary>
        clientID = clientFID,
        tzClient_ID = clientFID,
        baPartyNum = esrPartyNum,
        TZ_BANKACC_ESR_1 = esrPartyNum,
        baIBAN = iban,
        IBAN = iban,
        IBANCode = iban,
        TZ_BANKACC_IBAN = iban,
        tzIBAN = iban,
        Name = name,
        TZ_BANKACC_NAME = name,
        baPublicSettings = publicSettings,
        MppDataGen = publicSettings,
        PaymentSettings = publicSettings,
        PublicSettings = publicSettings,
        /// <summary>
        /// Group_Id and Org_ID both equal senderID, so they address the same column.
        /// </summary>
        Group_Id = senderID,
        // Kennung des Gläubigers bei der Bank (009 OnPayment: pain.008 V1, CdtrAgt.Id)
        Org_ID = senderID,
        TADC_BNKA_ACCOUNT_FID = accountFID,
        AccountNm = accountNum,
        AccountNum = accountNum,
        Bei_Bankkontonummer = accountNum,
        /// <summary>
        /// SK_ID names accountNum, the account number text, not the bankAccountID key.
        /// </summary>
        SK_ID = accountNum,
        TADC_BNKA_ACCOUNT_NUM = accountNum,
        AltIban = altIban,
        AltIBAN = altIban,
        SK_ibanalt = altIban,
        /// <summary>
        /// Equals the integer key bankAccountID; this enum declares no separate GUID column.
        /// </summary>
        GuidBankAccountID = bankAccountID,
        BankAccountType = bankAccountTypeFID,
        BankAccountTypeID = bankAccountTypeFID,
        TADC_BNKA_TYPE_FID = bankAccountTypeFID,
        BankConnectionID = bankConnectionSettingsFID,
        CfgFID = bankConnectionSettingsFID,
        DB_BankConnectionSettingID = bankConnectionSettingsFID,
        /// <summary>
        /// BankID and BAccBankID name the link bankFID here. In TzBankAccountFrnFilter, BankID is
        /// the bank code, and in TzBankFilter it is the bank's own key bankID.
        /// </summary>
        BAccBankID = bankFID,
        BankID = bankFID,
        TADC_BNKA_BANK_FID = bankFID,
        TZ_BANK_ID = bankFID,
        CreditLine = creditLine,
        TADC_BNKA_CREDIT_LINE = creditLine,
        EsrPartyNm = esrPartyNum,
        Bei_IBAN = iban,
        Iban = iban,
        SK_iban = iban,
        TADC_BNKA_IBAN = iban,
        IsInactive = isInactive,
        AccountName = name,
        Bei_Bank_Name = name,
        sName = name,
        TADC_BNKA_NAME = name,
        Bei_bank_public_settings = publicSettings,
        PUBLICSETTINGS = publicSettings,
        subscriberSettingsPaymentOrders = publicSettings,
        SenderID = senderID,
        TADC_BNKA_SENDERID = senderID,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        BankAccount = accountNum,
        /// <summary>
        /// IsPostGiro holds the type key, not a boolean: compare it with
        /// TzBankAccountType.PostalAccount, which is 2.
        /// </summary>
        IsPostGiro = bankAccountTypeFID,
        #endregion
        // Konto des Bankkontos (015 ReconciliationManager)
        SK_accountFID = accountFID,
    }
    #endregion

    #region TzBankAccountFrnFilter
    /// <summary>
    /// Derived values of a bank account row. TzReference members follow a link column of
    /// TzBankAccountFilter to a member of the linked table's enum. TzField members whose third
    /// argument is a TzCriteriaFilter get their value from that filter. Numbering starts at 0
    /// independently of TzBankAccountFilter, so equal integers in the two enums do not mean the
    /// same column.
    /// </summary>
    [TzSetupTable(TzTable.BankAccount, true)]
    public enum TzBankAccountFrnFilter
    {
        /// <summary>
        /// Reads the client's GUID through clientFID instead of the integer client key.
        /// </summary>
        [TzReference("clientGUID", TzBankAccountFilter.clientFID, TzClientFilter.GUID)]
        clientGUID,
        /// <summary>
        /// bankCode, bankName, bankAccountTypeName and accountCode are the four members here marked
        /// TzValidationField, and each reads a code or name of a linked row.
        /// </summary>
        [TzReference("bankCode", TzBankAccountFilter.bankFID, TzBankFilter.code)]
        [TzDescription("Code of linked bank", TzRequieredState.optional)]
        [TzValidationField]
        bankCode,
        [TzReference("bankName", TzBankAccountFilter.bankFID, TzBankFilter.name)]
        [TzDescription("Name of linked bank", TzRequieredState.optional)]
        [TzValidationField]
        bankName,
        [TzReference("bankAddress", TzBankAccountFilter.bankFID, TzBankFilter.address)]
        bankAddress,
        [TzReference("bankCity", TzBankAccountFilter.bankFID, TzBankFilter.city)]
        bankCity,
        [TzReference("bankZipCode", TzBankAccountFilter.bankFID, TzBankFilter.zipCode)]
        bankZipCode,
        /// <summary>
        /// Takes two hops: bankFID leads to the bank row, and TzBankFrnFilter.countryCode is itself
        /// a reference from the bank's countryFID to TzCountryFilter.code.
        /// </summary>
        [TzReference("bankCountryCode", TzBankAccountFilter.bankFID, TzBankFrnFilter.countryCode)]
        bankCountryCode,
        [TzReference("bankPostAddress", TzBankAccountFilter.bankFID, TzBankFilter.postAddress)]
        bankPostAddress,
        [TzReference("bankSWIFT", TzBankAccountFilter.bankFID, TzBankFilter.swift)]
        bankSWIFT,

        /// <summary>
        /// Reads the type's locName, which TzBankAccountTypeFrnFilter gets from
        /// TzCriteriaFilter.bankAccountTypeName. bankAccountTypeName below instead reads the stored
        /// TzBankAccountTypeFilter.name.
        /// </summary>
        [TzReference("bankAccountType", TzBankAccountFilter.bankAccountTypeFID, TzBankAccountTypeFrnFilter.locName)]
        bankAccountType,
        [TzReference("bankAccountTypeName", TzBankAccountFilter.bankAccountTypeFID, TzBankAccountTypeFilter.name)]
        [TzValidationField]
        bankAccountTypeName,

        /// <summary>
        /// Of the values read through accountFID, only currencyFID comes from TzAccountFilter; this
        /// one and all the others point at TzAccountFrnFilter members.
        /// </summary>
        [TzReference("accountCode", TzBankAccountFilter.accountFID, TzAccountFrnFilter.code)]
        [TzValidationField]
        [TzDescription("Code of linked account", TzRequieredState.optional)]  
        accountCode,
        [TzReference("accountName", TzBankAccountFilter.accountFID, TzAccountFrnFilter.name)]
        accountName,
        [TzReference("currencyFID", TzBankAccountFilter.accountFID, TzAccountFilter.currencyFID)]
        currencyFID,
        [TzReference("currencyCode", TzBankAccountFilter.accountFID, TzAccountFrnFilter.currencyCode)]
        currencyCode,
        [TzReference("currencyRate", TzBankAccountFilter.accountFID, TzAccountFrnFilter.currencyRate)]
        currencyRate,
        [TzReference("currencyUnit", TzBankAccountFilter.accountFID, TzAccountFrnFilter.currencyUnit)]
        currencyUnit,
        [TzReference("accountBalance", TzBankAccountFilter.accountFID, TzAccountFrnFilter.balance)]
        accountBalance,
        [TzReference("accountBalanceFC", TzBankAccountFilter.accountFID, TzAccountFrnFilter.balanceFC)]
        accountBalanceFC,

        [TzReference("isKCAccount", TzBankAccountFilter.accountFID, TzAccountFrnFilter.isKCAccount)]
        isKCAccount,

        /// <summary>
        /// defBankAccountFID, isDefault, disposable, paymentRun, available and hasWarning are not
        /// references. Each names the TzCriteriaFilter member that supplies its value.
        /// </summary>
        [TzField("defBankAccountFID", TzFieldType.False, TzCriteriaFilter.defBankAccountFID)]
        defBankAccountFID,
        [TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultBankAccount)]
        isDefault,
        [TzReference("noAccBalance", TzBankAccountFilter.accountFID, TzAccountFrnFilter.noAccBalance)]
        noAccBalance,

        [TzField("disposable", TzFieldType.Decimal0, TzCriteriaFilter.bankAccount_Disposable)]
        disposable,
        [TzField("paymentRun", TzFieldType.Decimal0, TzCriteriaFilter.bankAccount_PaymentRun)]
        paymentRun,
        [TzField("available", TzFieldType.Decimal0, TzCriteriaFilter.bankAccount_Available)]
        available,

        [TzField("hasWarning", TzFieldType.False, TzCriteriaFilter.bankAccountHasWarning)]
        hasWarning,

        /// <summary>
        /// Reads TzBankConnectionSettingsFilter.settings, a column marked EncryptedField in its own
        /// enum.
        /// </summary>
        [TzReference("bcSettings", TzBankAccountFilter.bankConnectionSettingsFID, TzBankConnectionSettingsFilter.settings)]
        [TzDescription("Bank connection settings", TzRequieredState.optional)]
        bcSettings,

        [TzReference("bcName", TzBankAccountFilter.bankConnectionSettingsFID, TzBankConnectionSettingsFilter.name)]
        [TzDescription("Bank connection settings name", TzRequieredState.optional)]
        bcName,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        AccountCode = accountCode,
        TZ_BANKACCFRN_ADDRESS = bankAddress,
        TZ_BANKACCFRN_CITY = bankCity,
        BankCode = bankCode,
        BLZ = bankCode,
        TZ_BANKACCFRN_CLEARNUM = bankCode,
        BankCountry = bankCountryCode,
        TZ_BANKACCFRN_IDCOUNTRY = bankCountryCode,
        BankName = bankName,
        NameBank = bankName,
        TZ_BANKACCFRN_LABEL = bankName,
        BIC = bankSWIFT,
        TZ_BANKACCFRN_SWIFT = bankSWIFT,
        TZ_BANKACCFRN_ZIP = bankZipCode,
        FcCode = currencyCode,
        TZ_BANKACCFRN_IDCURRENCY = currencyCode,
        CurrencyID = currencyFID,
        CurrBalance = accountBalance,
        /// <summary>
        /// AccountNumber here is the linked account's code, while TzBankAccountFilter.AccountNumber
        /// is the bank account's own accountNum.
        /// </summary>
        AccountNumber = accountCode,
        Code = accountCode,
        ExtAccountCode = accountCode,
        TADC_FTBA_ACCOUNT_CODE = accountCode,
        TZ_ACCOUNT_CODE = accountCode,
        ExtAccountName = accountName,
        ExtBankAccountTypeName = bankAccountTypeName,
        TADC_FTBA_BANK_CODE = bankCode,
        BANKNAME = bankName,
        ExtBankName = bankName,
        SK_bername = bankName,
        Bei_Waehrung = currencyCode,
        CurrencyCode = currencyCode,
        ExtCurrencyCode = currencyCode,
        TADC_FTBA_CURRENCY_CODE = currencyCode,
        TZ_ACCOUNT_CURRENCY = currencyCode,
        HasWarning = hasWarning,
        IsDefault = isDefault,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        AccID = accountCode,
        BankID = bankCode,
        #endregion
        // Namen der Abgleichsseite und -masken (015 TzReconciliationNavPane, ReconciliationManager, CamtReportSynchronizer, TzFormReconcilationPaymentRun, TzBankAccountButtonEdit): Konto, Bankschnittstelle, Saldo in Leit- bzw. Fremdwährung, Kurs
        SK_number = accountCode,
        /// <summary>
        /// NM_Name is the bank connection settings name, not the bank name.
        /// </summary>
        NM_Name = bcName,
        ReadOnlyTranGroup = noAccBalance,
        TZDLBALAHALV_Use = isKCAccount,
        Bei_Lastschriftlimit_Ist = accountBalance,
        Bei_Lastschriftlimit_Min = accountBalanceFC,
        zfBookRate = currencyRate,
        zfBookRateScale = currencyUnit,

        // Bankkonten-Liste (015): Nummer des Kontos im Kontenplan
        AccountLongNm = accountCode,
        AccountID = accountCode,
    }
    #endregion

    /// <summary>
    /// Values are set explicitly, so they do not depend on member order, and None (0) stands for no
    /// type. Cash and CreditCard have no TzLocalizationAttribute and share 3 and 1 with GLAccount
    /// and BankAccount, so ToString on 3 or 1 may return either name.
    /// </summary>
    public enum TzBankAccountType
    {
        None = 0,
        [TzLocalizationAttribute(531807, "BankAccount", null)]
        BankAccount = 1,
        [TzLocalizationAttribute(531809, "PostalAccount", null)]
        PostalAccount = 2,
        [TzLocalizationAttribute(531808, "GLAccount", null)]
        GLAccount = 3,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Cash = GLAccount,
        CreditCard = BankAccount,
        #endregion
    }

    #region TzBankAccountTypeFilter
    /// <summary>
    /// Stored columns of the account type table. LocName is an alias of the stored name, not of
    /// TzBankAccountTypeFrnFilter.locName.
    /// </summary>
    [TzSetupTable(TzTable.BankAccountType)]
    public enum TzBankAccountTypeFilter
    {
        [TzField("bankAccountTypeID", TzFieldType.Integer1m)]
        bankAccountTypeID,
        [TzField("name", TzFieldType.String, 1, 30)]
        [TzCoincedenceField]
        name,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        LocName = name,
    }
    #endregion

    #region TzBankAccountTypeFrnFilter
    /// <summary>
    /// A single derived member whose value comes from TzCriteriaFilter.bankAccountTypeName;
    /// TzBankAccountFrnFilter.bankAccountType reads it.
    /// </summary>
    [TzSetupTable(TzTable.BankAccountType, true)]
    public enum TzBankAccountTypeFrnFilter
    {
        [TzField("locName", TzFieldType.String, TzCriteriaFilter.bankAccountTypeName)]
        locName
    }
    #endregion
}
