/*
 * Declares the enums that name the fields of payment methods, payment terms and their discount
 * details, and payment types, plus the list views of payables invoices, manual payments and
 * payment orders. Attributes attach metadata to each member. Filter enums mark table columns with
 * TzField and links with TzJoin. The ...FrnFilter enums, whose TzSetupTable carries a second
 * argument of true, hold members built through TzReference or a three-argument TzField. DataView
 * enums take their items from those filter enums through TzItem and add selection, criteria and
 * ordering attributes. After the attributed members, most enums append alias members assigned to
 * existing ones, so extra names map to the same numbers.
 */
namespace IxtaVik
{
	using System;
	using System.Data.Common;
	using System.Data.SqlClient;

	/* PayMethodFilter */
	[TzSetupTable(TzTable.PayMethod, true)]
	public enum TzPayMethodFrnFilter
	{
		/// <summary>
		/// Each TzReference names itself, then a link field of TzPayMethodFilter, then the member
		/// to read on the far side; clientFID is read from TzPartyFilter.clientFID through
		/// partyFID. Values are implicit and counted from zero in declaration order, so clientFID
		/// is 0 and default(TzPayMethodFrnFilter) equals it, as do its aliases ClientFID, ClientID,
		/// FRN_TP_Owner, OwnerClientID and All. Inserting or reordering a member shifts every later
		/// value and every alias bound to it.
		/// </summary>
		[TzReference("clientFID", TzPayMethodFilter.partyFID, TzPartyFilter.clientFID)]
		clientFID
	,
		/// <summary>
		/// partyNum, freePartyNum, accountCode, bankCode, bankSwift and bankAccountName are the
		/// only members here marked TzValidationField, and each also carries an optional
		/// TzDescription; the other references carry TzReference alone.
		/// </summary>
		[TzDescription("Number of party to which paymethod linked though the debtor or creditor", TzRequieredState.optional)]
		[TzReference("partyNum", TzPayMethodFilter.partyFID, TzPartyFilter.partyNum)]
		[TzValidationField]
		[TzLocalizationAttribute(26800, "Party#", null)]
		partyNum
	,
		[TzReference("partyName", TzPayMethodFilter.partyFID, TzPartyFilter.name)]
		partyName
	,
		[TzReference("partyShortName", TzPayMethodFilter.partyFID, TzPartyFilter.shortName)]
		partyShortName
	,
		[TzDescription("Free number of party to which paymethod linked though the debtor or creditor", TzRequieredState.optional)]
		[TzReference("freePartyNum", TzPayMethodFilter.partyFID, TzPartyFilter.freePartyNum)]
		[TzValidationField]
		[TzLocalizationAttribute(26840, "Free party#", null)]
		freePartyNum
	,
		/// <summary>
		/// The target comes from TzPartyFrnFilter rather than TzPartyFilter, so this reference
		/// chains to a member of another Frn enum instead of a plain party column; isInactivDebtor
		/// below does the same.
		/// </summary>
		[TzReference("isInactivCreditor", TzPayMethodFilter.partyFID, TzPartyFrnFilter.isInactivCreditor)]
		isInactivCreditor
	,
		[TzReference("isInactivDebtor", TzPayMethodFilter.partyFID, TzPartyFrnFilter.isInactivDebtor)]
		isInactivDebtor
	,
		/// <summary>
		/// accountCode has value 7 (counting from clientFID = 0), and account_code, SummaryAccount,
		/// ACCOUNT_CODE, AccountNum, Konto_Sachsbearbeiter and CPerIdION below all resolve to that
		/// same 7.
		/// </summary>
		[TzDescription("Code of linked account", TzRequieredState.optional)]
		[TzReference("accountCode", TzPayMethodFilter.accountFID, TzAccountFrnFilter.code)]
		[TzValidationField]
		[TzLocalizationAttribute(510134, "Account code", null)]
		accountCode
	,
		[TzReference("accountName", TzPayMethodFilter.accountFID, TzAccountFrnFilter.name)]
		accountName
	,
		[TzReference("accTypeName", TzPayMethodFilter.accountFID, TzAccountFrnFilter.accTypeName)]
		accTypeName
	,
		[TzReference("balance", TzPayMethodFilter.accountFID, TzAccountFrnFilter.balance)]
		balance
	,
		[TzReference("balanceFC", TzPayMethodFilter.accountFID, TzAccountFrnFilter.balanceFC)]
		balanceFC
	,
		/// <summary>
		/// Unlike its neighbours, currencyFID reads from TzAccountFilter, the account's own table
		/// enum, while the currency code, rate and unit beside it come from TzAccountFrnFilter
		/// through the same accountFID link.
		/// </summary>
		[TzReference("currencyFID", TzPayMethodFilter.accountFID, TzAccountFilter.currencyFID)]
		currencyFID
	,
		[TzReference("currencyCode", TzPayMethodFilter.accountFID, TzAccountFrnFilter.currencyCode)]
		currencyCode
	,
		[TzReference("currencyRate", TzPayMethodFilter.accountFID, TzAccountFrnFilter.currencyRate)]
		currencyRate
	,
		[TzReference("currencyUnit", TzPayMethodFilter.accountFID, TzAccountFrnFilter.currencyUnit)]
		currencyUnit
	,
		[TzReference("noAccBalance", TzPayMethodFilter.accountFID, TzAccountFrnFilter.noAccBalance)]
		noAccBalance
	,
		[TzReference("isKCAccount", TzPayMethodFilter.accountFID, TzAccountFrnFilter.isKCAccount)]
		isKCAccount
	,
		/// <summary>
		/// The bank members all travel through bankFID; only bankCountryCode reads from
		/// TzBankFrnFilter, the rest from TzBankFilter.
		/// </summary>
		[TzDescription("Code of linked bank", TzRequieredState.optional)]
		[TzReference("bankCode", TzPayMethodFilter.bankFID, TzBankFilter.code)]
		[TzValidationField]
		bankCode
	,
		[TzReference("bankName", TzPayMethodFilter.bankFID, TzBankFilter.name)]
		bankName
	,
		[TzReference("bankAddress", TzPayMethodFilter.bankFID, TzBankFilter.address)]
		bankAddress
	,
		[TzReference("bankPostAddress", TzPayMethodFilter.bankFID, TzBankFilter.postAddress)]
		bankPostAddress
	,
		[TzReference("bankZipCode", TzPayMethodFilter.bankFID, TzBankFilter.zipCode)]
		bankZipCode
	,
		[TzReference("bankCountryCode", TzPayMethodFilter.bankFID, TzBankFrnFilter.countryCode)]
		bankCountryCode
	,
		[TzReference("bankCity", TzPayMethodFilter.bankFID, TzBankFilter.city)]
		bankCity
	,
		[TzDescription("SWIFT of linked bank", TzRequieredState.optional)]
		[TzReference("bankSwift", TzPayMethodFilter.bankFID, TzBankFilter.swift)]
		[TzValidationField]
		bankSwift
	,
		[TzDescription("Name of linked bank account", TzRequieredState.optional)]
		[TzReference("bankAccountName", TzPayMethodFilter.bankAccountFID, TzBankAccountFilter.name)]
		[TzValidationField]
		bankAccountName
	,
		/// <summary>
		/// This reads the accountFID stored on the linked bank account, reached through
		/// bankAccountFID, which is a different path from the accountFID link used by accountCode
		/// and its neighbours.
		/// </summary>
		[TzReference("bankAccountAccountFID", TzPayMethodFilter.bankAccountFID, TzBankAccountFilter.accountFID)]
		bankAccountAccountFID
	,
		/// <summary>
		/// The target, TzPayTypeFrnFilter.isObsolete, is declared further down in this file as a
		/// TzField bound to TzCriteriaFilter.isObsoletePaymentTypeFID, so this value is two steps
		/// away from the pay method row.
		/// </summary>
		[TzReference("isObsolete", TzPayMethodFilter.payTypeFID, TzPayTypeFrnFilter.isObsolete)]
		isObsolete
	,
		/// <summary>
		/// isGenerated, isEnteredByUser and isWished pass the literal false as their third
		/// argument, whereas isDefault passes TzCriteriaFilter.isDefaultPayMethod; isDefault is the
		/// only one of these four tied to a criteria filter.
		/// </summary>
		[TzField("isGenerated", TzFieldType.False, false)]
		isGenerated
	,
		[TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultPayMethod)]
		isDefault
	,
		[TzField("isEnteredByUser", TzFieldType.False, false)]
		isEnteredByUser
	,
		/// <summary>
		/// isWished is the last member with an implicit value, 32 (clientFID 0 through isWished in
		/// declaration order). BAccNr below is computed as isWished + 1 = 33, so a new member added
		/// directly after isWished would also get 33 and silently share a value with BAccNr.
		/// </summary>
		[TzField("isWished", TzFieldType.False, false)]
		isWished,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		account_code = accountCode,
		/// <summary>
		/// An alias carries no attributes of its own; reflection over the alias field finds none.
		/// Enum.Parse on an alias name returns the shared value, Enum.GetValues lists that value
		/// once per name, and ToString or Enum.GetName on a shared value may return any of its
		/// names. Code that formats, compares or looks up attributes by name must therefore not
		/// expect the attributed member's name back.
		/// </summary>
		SummaryAccount = accountCode,
		AccountName = accountName,
		BankAddress = bankAddress,
		BankGiroCustomer = bankCode,
		BankName = bankName,
		Bic = bankSwift,
		ClientFID = clientFID,
		ClientID = clientFID,
		FRN_TP_Owner = clientFID,
		OwnerClientID = clientFID,
		CurrencyCode = currencyCode,
		IsDefault = isDefault,
		HolderPersonNr = partyNum,
		Num = partyNum,
		NumOfParty = partyNum,
		PartyNum = partyNum,
		ShortName = partyShortName,
		ACCOUNT_CODE = accountCode,
		AccountNum = accountCode,
		ACCOUNT_NAME = accountName,
		ACCTYPE_NAME = accTypeName,
		ACCOUNT_BALANCE = balance,
		ACCOUNT_BALANCEFC = balanceFC,
		CURRENCY_CODE = currencyCode,
		/// <summary>
		/// AccountCurrencyFK is the only alias of currencyFID (12); CURRENCY_CODE and CurrencyCode
		/// point at currencyCode (13), a different member.
		/// </summary>
		AccountCurrencyFK = currencyFID,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		BankId = bankCode,
		/// <summary>
		/// Kontonr resolves to partyNum (1), the same value as HolderPersonNr, Num, NumOfParty and
		/// PartyNum above.
		/// </summary>
		Kontonr = partyNum,
		Konto_Sachsbearbeiter = accountCode,
		CPerIdION = accountCode,
		// ohne Gegenstück in Obbenix (neue Bedeutung): neue Werte nach dem letzten
		BAccNr = isWished + 1,
		#endregion
		// veraltete Zahlungsverbindung (015 TzGridPayMethod)
		payslipCodeFormatIsObsolete = isObsolete,
		// Saldo des Kontos verborgen, Fremdwährungssaldo verborgen beim Konto in Leitwährung (015 TzGLAccountButtonEdit)
		HIDDEN = noAccBalance,
		HIDDEN_FC = isKCAccount,
		// Import des Servers (009 TzDebtorManager, TzCreditorManager: FindData): Mandant der Zahlungsverbindung
		All = clientFID,
	}
	/* PayTermDataView */
	public enum TzPayTermDataView
	{
		/// <summary>
		/// payTermID passes -1 through the three-argument TzSelectField, while the remaining
		/// members pass integers 0 through 4 in declaration order and also carry TzOrderField. This
		/// enum has no aliases, so every value has exactly one name.
		/// </summary>
		[TzItem(TzPayTermFilter.payTermID)]
		[TzSelectField(true, false, -1)]
		payTermID
	,
		/// <summary>
		/// code and description use TzTextCriteria while dueDays and the two default flags use
		/// TzCriteriaField; all five depend on TzFilterDependentType.Client.
		/// </summary>
		[TzItem(TzPayTermFilter.code)]
		[TzSelectField(true, 0)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		code
	,
		[TzItem(TzPayTermFilter.description)]
		[TzSelectField(true, 1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		description
	,
		[TzItem(TzPayTermFilter.dueDays)]
		[TzSelectField(true, 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		dueDays
	,
		/// <summary>
		/// The two default flags come from TzPayTermFrnFilter, declared below, where each is a
		/// TzField bound to a TzCriteriaFilter value rather than a stored column.
		/// </summary>
		[TzItem(TzPayTermFrnFilter.isDefaultDebtor)]
		[TzSelectField(true, 3)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDefaultDebtor
	,
		[TzItem(TzPayTermFrnFilter.isDefaultCreditor)]
		[TzSelectField(true, 4)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDefaultCreditor
	}
	/* PayTermDetailFilter */
	[TzSetupTable(TzTable.PayTermDetail)]
	public enum TzPayTermDetailFilter
	{
		/// <summary>
		/// Values run payTermDetailID 0, payTermFID 1, discount 2, withinDays 3, and every alias
		/// below lands on one of these four numbers.
		/// </summary>
		[TzDescription("PayTermDetail unique identifier", TzRequieredState.requiered)]
		[TzField("payTermDetailID", TzFieldType.Integer1m)]
		payTermDetailID
	,
		/// <summary>
		/// payTermFID is required, joins TzPayTermFilter.payTermID with TzRemoveConstraint.Auto,
		/// and is the only member here marked TzExportField with AlwaysExportable.
		/// </summary>
		[TzDescription("Link to payTerm", TzRequieredState.requiered)]
		[TzField("payTermFID", TzFieldType.Integer1m)]
		[TzJoin(TzPayTermFilter.payTermID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		payTermFID
	,
		/// <summary>
		/// discount is the only optional field in this enum; discount and withinDays are both
		/// coincidence fields with localization entries.
		/// </summary>
		[TzDescription("PayTermDetail discount, percentage", TzRequieredState.optional)]
		[TzField("discount", TzFieldType.Decimal0)]
		[TzCoincedenceField]
		[TzLocalizationAttribute(9801, "discount", null)]
		discount
	,
		[TzDescription("Number of days within discount is valid", TzRequieredState.requiered)]
		[TzField("withinDays", TzFieldType.Integer0)]
		[TzCoincedenceField]
		[TzLocalizationAttribute(9800, "within days", null)]
		withinDays,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		DiscountPercent = discount,
		/// <summary>
		/// Percentage, Dis_Dis, Discount, discPercent and payTermDetailPercent, together with
		/// DiscountPercent, all equal discount (2). Discount and discount differ only in case; C#
		/// keeps them apart, and a case-insensitive Enum.Parse finds either one with the same
		/// result.
		/// </summary>
		Percentage = discount,
		PayDetID = payTermDetailID,
		PaymentTermFID = payTermFID,
		PayTermFID = payTermFID,
		PayTermID = payTermFID,
		/// <summary>
		/// DayTerm through WithinDays, and PayOrder below, all equal withinDays (3). NetPaymentDays
		/// here is withinDays, whereas TzPayTermFilter.NetPaymentDays is dueDays: the same name in
		/// two enums stands for different fields.
		/// </summary>
		DayTerm = withinDays,
		DiscountAfter = withinDays,
		NetPaymentDays = withinDays,
		PaymentDays = withinDays,
		Dis_Dis = discount,
		Discount = discount,
		discPercent = discount,
		payTermDetailPercent = discount,
		payTermDetailFID = payTermDetailID,
		PayTerm_PayTerm_ID = payTermFID,
		Days_Days = withinDays,
		discWithinDays = withinDays,
		payTermDetailDays = withinDays,
		WithinDays = withinDays,
		// Reihenfolge der Skontostufen (nach Tagen; 009 OnMDPayTerm)
		PayOrder = withinDays,
		// Spaltennamen der Sage-Migration (015 Target-Mapper)
		ParentID = payTermFID,
	}
	/* PayTermDetailFrnFilter */
	[TzSetupTable(TzTable.PayTermDetail, true)]
	public enum TzPayTermDetailFrnFilter
	{
		/// <summary>
		/// clientFID is reached through the detail's payTermFID and read from
		/// TzPayTermFilter.clientFID; a detail has no client column of its own in
		/// TzPayTermDetailFilter.
		/// </summary>
		[TzReference("clientFID", 
			TzPayTermDetailFilter.payTermFID,
			TzPayTermFilter.clientFID)]
		clientFID
	,
		/// <summary>
		/// This code passes localization id 9500 and the text "code", the same as
		/// TzPayTermFilter.code, and it is the only validation field in this enum.
		/// </summary>
		[TzDescription("Code of payterm to which detail is linked", TzRequieredState.optional)]
		[TzReference("code", 
			TzPayTermDetailFilter.payTermFID,
			TzPayTermFilter.code)]
		[TzValidationField]
		[TzLocalizationAttribute(9500, "code", null)]
		code
	,
		/// <summary>
		/// The target is TzPayTermFrnFilter.isDefaultDebtor, itself a criteria-bound TzField, so
		/// this flag is resolved through the pay term and then through that criteria filter.
		/// </summary>
		[TzReference("isDefaultDebtor",
			TzPayTermDetailFilter.payTermFID,
			TzPayTermFrnFilter.isDefaultDebtor)]
		isDefaultDebtor
	,
		[TzReference("isDefaultCreditor",
			TzPayTermDetailFilter.payTermFID,
			TzPayTermFrnFilter.isDefaultCreditor)]
		isDefaultCreditor,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		ClientID = clientFID,
		OwnerClientID = clientFID,
		Code = code,
		PayTermCode = code,
		// Verweis auf die Zahlungsbedingung (ihr Code), unter dem 009 OnMDPayTerm.bllGetByClientID die Details liest
		PayTermID = code,
	}
	/* PayTermFilter */
	[TzSetupTable(TzTable.PayTerm)]
	public enum TzPayTermFilter
	{
		/// <summary>
		/// Values run payTermID 0, clientFID 1, code 2, description 3, dueDays 4.
		/// </summary>
		[TzDescription("PayTerm unique identifier", TzRequieredState.requiered)]
		[TzField("payTermID", TzFieldType.Integer1m)]
		payTermID
	,
		/// <summary>
		/// clientFID is optional but joins TzClientFilter.clientID with TzRemoveConstraint.Auto,
		/// the same constraint mode the detail enum uses for payTermFID.
		/// </summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		clientFID
	,
		/// <summary>
		/// code and dueDays are required, description is optional; code is the only coincidence
		/// field besides clientFID.
		/// </summary>
		[TzDescription("PayTerm code", TzRequieredState.requiered)]
		[TzField("code", TzFieldType.String, 1, 8)]
		[TzCoincedenceField]
		[TzLocalizationAttribute(9500, "code", null)]
		code
	,
		[TzDescription("PayTerm description", TzRequieredState.optional)]
		[TzField("description", TzFieldType.String, 0, 40)]
		[TzLocalizationAttribute(9501, "description", null)]
		description
	,
		/// <summary>
		/// dueDays is an Integer0 field; the aliases below give it the largest group of alternate
		/// names in this enum.
		/// </summary>
		[TzDescription("PayTerm Due Days, set due date of invoice by adding this value to invoice date", TzRequieredState.requiered)]
		[TzField("dueDays", TzFieldType.Integer0)]
		[TzLocalizationAttribute(9502, "due days", null)]
		dueDays,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		ClientID = clientFID,
		OrgID = clientFID,
		personFID = clientFID,
		Code = code,
		PayTermNbr = code,
		TZ_PAYTERM_CODE = code,
		Description = description,
		Name = description,
		PayTermName = description,
		TZ_PAYTERM_NAME = description,
		Days = dueDays,
		NetDays = dueDays,
		NetPaymentDays = dueDays,
		/// <summary>
		/// PayTermDays, paytermDays and payTermDays differ only in case and all equal dueDays (4),
		/// so any case-insensitive lookup of them gives the same value.
		/// </summary>
		PayTermDays = dueDays,
		paytermDays = dueDays,
		plusDays = dueDays,
		TZ_PAYTERM_DAY = dueDays,
		/// <summary>
		/// ID and Id both resolve to payTermID (0), the enum's default value, as does PayTermID
		/// below.
		/// </summary>
		ID = payTermID,
		Id = payTermID,
		partyID = payTermID,
		PayTermID = payTermID,
		payTermCode = code,
		payTermText = description,
		DueDays = dueDays,
		Faelligkeit = dueDays,
		PayTerm_NetPaymentDays = dueDays,
		payTermDays = dueDays,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		PayTerm_NetPayment = dueDays,
		#endregion
	}
	/* PayTermFrnFilter */
	[TzSetupTable(TzTable.PayTerm, true)]
	public enum TzPayTermFrnFilter
	{
		/// <summary>
		/// All four members are TzField entries of type False bound to a TzCriteriaFilter value;
		/// values run defDebtorPayTermFID 0, isDefaultDebtor 1, defCreditorPayTermFID 2,
		/// isDefaultCreditor 3.
		/// </summary>
		[TzField("defDebtorPayTermFID", TzFieldType.False,
				TzCriteriaFilter.defDebtorPayTermFID)]
		defDebtorPayTermFID
	,
		[TzField("isDefaultDebtor", TzFieldType.False,
				TzCriteriaFilter.isDebtorDefaultPayTerm)]
		isDefaultDebtor
	,
		[TzField("defCreditorPayTermFID", TzFieldType.False,
				TzCriteriaFilter.defCreditorPayTermFID)]
		defCreditorPayTermFID
	,
		[TzField("isDefaultCreditor", TzFieldType.False,
				TzCriteriaFilter.isCreditorDefaultPayTerm)]
		isDefaultCreditor,
		// Vorgabe-Zahlungsbedingungen, die 009 OnMDPayTerm.bllGetByClientID liest: Debitoren (Def), Kreditoren (MD)
		Def = isDefaultDebtor,
		/// <summary>
		/// MD equals isDefaultCreditor (3) and Def above equals isDefaultDebtor (1).
		/// </summary>
		MD = isDefaultCreditor,
	}
	/* PayTypeDataView */
	public enum TzPayTypeDataView
	{
		/// <summary>
		/// payTypeID and personRoleFID pass -1 to TzSelectField; the other members pass 0 through 5
		/// in declaration order. locName comes from TzPayTypeFrnFilter and is listed before name
		/// from TzPayTypeFilter.
		/// </summary>
		[TzItem(TzPayTypeFilter.payTypeID)]
		[TzSelectField(true, false, -1)]
		payTypeID
	,
		[TzItem(TzPayTypeFilter.personRoleFID)]
		[TzSelectField(true, false, -1)]
		personRoleFID
	,
		[TzItem(TzPayTypeFrnFilter.locName)]
		[TzSelectField(true, 0)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		locName
	,
		[TzItem(TzPayTypeFrnFilter.isDefaultDebit)]
		[TzSelectField(true, 1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDefaultDebit
	,
		[TzItem(TzPayTypeFrnFilter.isDefaultCredit)]
		[TzSelectField(true, 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDefaultCredit
	,
		[TzItem(TzPayTypeFrnFilter.usedIn)]
		[TzSelectField(true, 3)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		usedIn
	,
		[TzItem(TzPayTypeFilter.isManual)]
		[TzSelectField(true, 4)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isManual
	,
		[TzItem(TzPayTypeFilter.name)]
		[TzSelectField(true, 5)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		name
	}
	/* PayTypeFilter */
	[TzSetupTable(TzTable.PayType)]
	public enum TzPayTypeFilter
	{
		/// <summary>
		/// Values run payTypeID 0, personRoleFID 1, name 2, isManual 3. ID, PayType and paymentType
		/// all resolve to payTypeID (0), which is also default(TzPayTypeFilter).
		/// </summary>
		[TzField("payTypeID", TzFieldType.Integer1m)]
		payTypeID
	,
		/// <summary>
		/// This join to TzPersonRoleFilter.personRoleID passes no TzRemoveConstraint argument,
		/// unlike the joins in the pay term enums. PersonRoleFID, PayMode and personRole all
		/// resolve to it (1).
		/// </summary>
		[TzField("personRoleFID", TzFieldType.Integer1m)]
		[TzJoin(TzPersonRoleFilter.personRoleID)]
		personRoleFID
	,
		/// <summary>
		/// name is the only coincidence field in this enum, and the alias Name differs from it only
		/// in case.
		/// </summary>
		[TzField("name", TzFieldType.String, 1, 32)]
		[TzCoincedenceField]
		name
	,
		[TzField("isManual", TzFieldType.False)]
		isManual,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ID = payTypeID,
		Name = name,
		PayType = payTypeID,
		PersonRoleFID = personRoleFID,
		// Name der Vorgaben (015 TzFormDefaults): Zahlungsart für Debitoren oder Kreditoren
		PayMode = personRoleFID,
		#endregion
		// Rolle der Zahlungsart (015 TzGridPayMethod)
		personRole = personRoleFID,

		// Parteifenster (015): die Zahlungsart (TzPaymentType) ist die ID der Zahlungsart
		paymentType = payTypeID,
	}
	/* PayTypeFrnFilter */
	[TzSetupTable(TzTable.PayType, true)]
	public enum TzPayTypeFrnFilter
	{
		/// <summary>
		/// Every member is a TzField bound to a TzCriteriaFilter value. isDefaultDebit,
		/// isDefaultCredit, isObsolete and isISR use type False; usedIn and locName use type
		/// String. isObsolete here is the member that TzPayMethodFrnFilter.isObsolete references.
		/// </summary>
		[TzField("isDefaultDebit", TzFieldType.False,
				TzCriteriaFilter.isDefaultDebitPaymentTypeFID)]
		isDefaultDebit
	,
		[TzField("isDefaultCredit", TzFieldType.False,
				TzCriteriaFilter.isDefaultCreditPaymentTypeFID)]
		isDefaultCredit
	,
		[TzField("isObsolete", TzFieldType.False,
				TzCriteriaFilter.isObsoletePaymentTypeFID)]
		isObsolete
	,
		/// <summary>
		/// usedIn and locName are the two string members; TzPayTypeDataView lists both as
		/// selectable and criteria items.
		/// </summary>
		[TzField("usedIn", TzFieldType.String,
			TzCriteriaFilter.payTypeUsedIn)]
		usedIn
	,
		[TzField("locName", TzFieldType.String,
			TzCriteriaFilter.payTypeName)]
		locName
	,
		// Zahlungsart ESR/ISR (TzPaymentType.ESR); 009 OnMDPayType blendet sie aus, wo ESR nicht unterstützt ist
		[TzField("isISR", TzFieldType.False,
			TzCriteriaFilter.payType_isISR)]
		isISR,
		/// <summary>
		/// IsISR resolves to isISR (5); the two names differ only in case.
		/// </summary>
		IsISR = isISR,
	}
	/* PayablesInvoiceDataView */
	public enum TzPayablesInvoiceDataView
	{
		/// <summary>
		/// Values follow declaration order, from invoiceID 0 to remarks 44, and are unrelated to
		/// the integers passed to TzSelectField: invoiceNum is value 14 but passes 0, and
		/// inPaymentRunNum is value 2 but passes 16.
		/// </summary>
		[TzItem(TzInvoiceFilter.invoiceID)]
		[TzSelectField(true, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		invoiceID
	,
		/// <summary>
		/// personRoleFID passes an extra 3 to TzCriteriaField, the same argument personRoleFID uses
		/// in TzPayablesManualPaymentDataView.
		/// </summary>
		[TzItem(TzInvoiceFilter.personRoleFID)]
		[TzSelectField(true, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client, 3)]
		personRoleFID
	,
		[TzItem(TzInvoiceFrnFilter.inPaymentRunNum)]
		[TzSelectField(true, 16)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		inPaymentRunNum
	,
		[TzItem(TzInvoiceFilter.reminderLevel)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		reminderLevel
	,
		[TzItem(TzInvoiceFilter.payslipCode)]
		[TzSelectField(false, 23)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		payslipCode
	,
		[TzItem(TzInvoiceFilter.noReminders)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		noReminders
	,
		[TzItem(TzInvoiceFilter.isAuthorized)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		isAuthorized
	,
		[TzItem(TzInvoiceFrnFilter.currencyFID)]
		[TzSelectField(true, false, -1)]
		currencyFID
	,
		[TzItem(TzInvoiceFrnFilter.notConfirmedBalance)]
		[TzSelectField(false, true, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		notConfirmedBalance
	,
		[TzItem(TzInvoiceFrnFilter.notConfirmedBalanceFC)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		notConfirmedBalanceFC
	,
		[TzItem(TzInvoiceFrnFilter.currentReminder)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		currentReminder
	,
		[TzItem(TzInvoiceFrnFilter.bankName)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		bankName
	,
		[TzItem(TzInvoiceFrnFilter.bankAccountName)]
		[TzSelectField(false, false, -1)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		bankAccountName
	,
		/// <summary>
		/// isOpen is a criteria-only item with no TzSelectField and no TzOrderField; OpenInvoice,
		/// InitialSelectionCriterion and TZ_PINV_IS_OPEN below resolve to its value, 13.
		/// </summary>
		[TzItem(TzInvoiceFrnFilter.isOpen)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		isOpen
	,
		[TzItem(TzInvoiceFilter.invoiceNum)]
		[TzSelectField(true, 0)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		invoiceNum
	,
		[TzItem(TzInvoiceFilter.freeInvoiceNum)]
		[TzSelectField(true, 1)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		freeInvoiceNum
	,
		/// <summary>
		/// The object array names further members of this same enum, currencyCode and invoiceNum,
		/// before they are declared. This is legal because enum members are constants. partyNum and
		/// partyName pass the same array without the two leading booleans.
		/// </summary>
		[TzItem(TzInvoiceFrnFilter.partyShortName)]
		[TzSelectField(true, 2)]
		[TzOrderField(true, true, new object[] { TzPayablesInvoiceDataView.currencyCode, TzPayablesInvoiceDataView.invoiceNum })]
		[TzTextCriteria(TzFilterDependentType.Client)]
		partyShortName
	,
		[TzItem(TzInvoiceFrnFilter.partyNum)]
		[TzSelectField(true, 4)]
		[TzOrderField(new object[] { TzPayablesInvoiceDataView.currencyCode, TzPayablesInvoiceDataView.invoiceNum })]
		[TzCriteriaField(TzFilterDependentType.Client)]
		partyNum
	,
		/// <summary>
		/// invoiceDate, dueDate and inPaymentDate use TzDateTimeJockerCriteria instead of
		/// TzCriteriaField or TzTextCriteria.
		/// </summary>
		[TzItem(TzInvoiceFilter.invoiceDate)]
		[TzSelectField(true, 5)]
		[TzOrderField]
		[TzDateTimeJockerCriteria]
		invoiceDate
	,
		[TzItem(TzInvoiceFilter.dueDate)]
		[TzSelectField(true, 6)]
		[TzOrderField]
		[TzDateTimeJockerCriteria]
		dueDate
	,
		[TzItem(TzInvoiceFrnFilter.payTermCode)]
		[TzSelectField(true, 7)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		payTermCode
	,
		[TzItem(TzInvoiceFrnFilter.accountCode)]
		[TzSelectField(true, 8)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		accountCode
	,
		[TzItem(TzInvoiceFilter.text)]
		[TzSelectField(true, 9)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		text
	,
		[TzItem(TzInvoiceFilter.totalAmount)]
		[TzSelectField(true, 10)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		totalAmount
	,
		[TzItem(TzInvoiceFrnFilter.balance)]
		[TzSelectField(true, 11)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		balance
	,
		[TzItem(TzInvoiceFrnFilter.currencyCode)]
		[TzSelectField(false, true, 12)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		currencyCode
	,
		[TzItem(TzInvoiceFilter.totalAmountFC)]
		[TzSelectField(false, 13)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		totalAmountFC
	,
		[TzItem(TzInvoiceFrnFilter.balanceFC)]
		[TzSelectField(false, 14)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		balanceFC
	,
		[TzItem(TzInvoiceFilter.exchangeRate)]
		[TzSelectField(false, 15)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		exchangeRate
	,
		[TzItem(TzInvoiceFilter.modifyDate)]
		[TzSelectField(false, 18)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		modifyDate
	,
		[TzItem(TzInvoiceFrnFilter.userName)]
		[TzSelectField(false, 19)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		userName
	,
		[TzItem(TzInvoiceFrnFilter.docNum)]
		[TzSelectField(true, 17)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		docNum
	,
		[TzItem(TzInvoiceFilter.partyFID)]
		[TzSelectField(true, false, -1)]
		partyFID
	,
		[TzItem(TzInvoiceFrnFilter.authorizerName)]
		[TzSelectField(true, 20)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		authorizerName
	,
		[TzItem(TzInvoiceFrnFilter.freePartyNum)]
		[TzSelectField(false, 21)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		freePartyNum
	,
		[TzItem(TzInvoiceFilter.barCode)]
		[TzSelectField(false, true, 22)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		barCode
	,
		[TzItem(TzInvoiceFrnFilter.partyName)]
		[TzSelectField(false, 3)]
		[TzOrderField(new object[] { TzPayablesInvoiceDataView.currencyCode, TzPayablesInvoiceDataView.invoiceNum })]
		[TzTextCriteria(TzFilterDependentType.Client)]
		partyName
	,
		/// <summary>
		/// isDeleted passes false as an extra argument to TzCriteriaField, as isDeleted does in the
		/// manual payment view, where isConfirmed passes true.
		/// </summary>
		[TzItem(TzInvoiceFilter.isDeleted)]
		[TzSelectField(false, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client, false)]
		[TzOrderField]
		isDeleted
	,
		[TzItem(TzInvoiceFrnFilter.partyCity)]
		[TzSelectField(false, false, -1)]
		partyCity
	,
		[TzItem(TzInvoiceFrnFilter.inPaymentDate)]
		[TzSelectField(false, false, -1)]
		[TzDateTimeJockerCriteria]
		[TzOrderField]
		inPaymentDate
	,
		[TzItem(TzInvoiceFilter.hasDocument)]
		[TzSelectField(false, true, -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasDocument
	,
		[TzItem(TzInvoiceFrnFilter.hasAccrual)]
		[TzSelectField(false, true, 24)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasAccrual
	,
		[TzItem(TzInvoiceFrnFilter.hasValuation)]
		[TzSelectField(false, 25)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		hasValuation
	,
		[TzItem(TzInvoiceFrnFilter.isConfirmed)]
		[TzSelectField(false, 26)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isConfirmed
	,
		[TzItem(TzInvoiceFilter.remarks)]
		[TzSelectField(false, true, 27)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		remarks,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		OpenInvoice = isOpen,
		// Name, unter dem die Rechnungsseite des Clients (015) die Anfangsauswahl setzt (offene Rechnungen)
		InitialSelectionCriterion = isOpen,
		// Namen, unter denen die Rechnungslisten (015 TzInvoiceDVManager, TzPayablesInvoiceDVManager, TzInvoiceNavPane) die Spalten und Kriterien ansprechen
		IsOpen = invoiceDate,
		TransactionTypeCriterion = invoiceDate,
		OmitDeletedRows = isOpen,
		AddPosten = isDeleted,
		/// <summary>
		/// The 35 TZ_PINV_ names each map to a distinct member. Most follow the member's name, but
		/// TZ_PINV_PAYMENT_RUN_ID maps to inPaymentRunNum and TZ_PINV_LAST_PAYMENT_DATE to
		/// inPaymentDate. Ten members have no TZ_PINV_ name: invoiceID, personRoleFID,
		/// reminderLevel, noReminders, currencyFID, currentReminder, bankName, bankAccountName,
		/// partyFID and partyCity.
		/// </summary>
		TZ_PINV_IS_OPEN = isOpen,
		TZ_PINV_INVOICE_NUM = invoiceNum,
		TZ_PINV_FREE_INVOICE_NUM = freeInvoiceNum,
		TZ_PINV_PARTY_SHORT_NAME = partyShortName,
		TZ_PINV_PARTY_NAME = partyName,
		TZ_PINV_PARTY_NUM = partyNum,
		TZ_PINV_FREE_PARTY_NUM = freePartyNum,
		TZ_PINV_DATE = invoiceDate,
		TZ_PINV_DUE_DATE = dueDate,
		TZ_PINV_PAY_TERM_CODE = payTermCode,
		TZ_PINV_ACCOUNT_CODE = accountCode,
		TZ_PINV_TEXT = text,
		TZ_PINV_TOTAL_AMOUNT = totalAmount,
		TZ_PINV_BALANCE = balance,
		TZ_PINV_CURRENCY_CODE = currencyCode,
		TZ_PINV_TOTAL_AMOUNT_FC = totalAmountFC,
		TZ_PINV_BALANCE_FC = balanceFC,
		TZ_PINV_EXCHANGE_RATE = exchangeRate,
		TZ_PINV_PAYMENT_RUN_ID = inPaymentRunNum,
		TZ_PINV_DOC_NUM = docNum,
		TZ_PINV_MODIFY_DATE = modifyDate,
		TZ_PINV_USER_NAME = userName,
		TZ_PINV_IS_AUTHORIZED = isAuthorized,
		TZ_PINV_AUTHORIZER_NAME = authorizerName,
		TZ_PINV_BAR_CODE = barCode,
		TZ_PINV_PAYSLIP_CODE = payslipCode,
		TZ_PINV_REMARKS = remarks,
		TZ_PINV_NOT_CONFIRMED_BALANCE = notConfirmedBalance,
		TZ_PINV_NOT_CONFIRMED_BALANCE_FC = notConfirmedBalanceFC,
		TZ_PINV_IS_DELETED = isDeleted,
		TZ_PINV_LAST_PAYMENT_DATE = inPaymentDate,
		TZ_PINV_HAS_DOCUMENT = hasDocument,
		TZ_PINV_HAS_ACCRUAL = hasAccrual,
		TZ_PINV_HAS_VALUTATION = hasValuation,
		TZ_PINV_IS_CONFIRMED = isConfirmed,
	}
	/* PayablesManualPaymentDataView */
	public enum TzPayablesManualPaymentDataView
	{
		/// <summary>
		/// Values run paymentID 0 through isDeleted 20 in declaration order. currencyFID and
		/// isKCAccount pass -1 to TzSelectField and take no criteria; personRoleFID,
		/// paymentTransactionTypeFID and isConfirmed take criteria but have no TzSelectField.
		/// </summary>
		[TzItem(TzPaymentFilter.paymentID)]
		[TzSelectField(true, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		paymentID
	,
		[TzItem(TzPaymentFrnFilter.currencyFID)]
		[TzSelectField(true, false, -1)]
		currencyFID
	,
		[TzItem(TzPaymentFilter.personRoleFID)]
		[TzCriteriaField(TzFilterDependentType.Client, 3)]
		personRoleFID
	,
		/// <summary>
		/// paymentTransactionTypeFID passes 1 as an extra argument to TzCriteriaField, where
		/// personRoleFID passes 3. The alias PaymentType below resolves to this member (3).
		/// </summary>
		[TzItem(TzPaymentFilter.paymentTransactionTypeFID)]
		[TzCriteriaField(TzFilterDependentType.Client, 1)]
		paymentTransactionTypeFID
	,
		/// <summary>
		/// paymentNum is the only member in this file whose criteria depend on
		/// TzFilterDependentType.FiscalYear rather than Client.
		/// </summary>
		[TzItem(TzPaymentFrnFilter.paymentNum)]
		[TzSelectField(true, 0)]
		[TzCriteriaField(TzFilterDependentType.FiscalYear)]
		[TzOrderField]
		paymentNum
	,
		[TzItem(TzPaymentFrnFilter.partyNum)]
		[TzSelectField(true, 1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		partyNum
	,
		[TzItem(TzPaymentFrnFilter.partyShortName)]
		[TzSelectField(true, 2)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		partyShortName
	,
		/// <summary>
		/// docDate (7) carries the most aliases in this enum: PayDate, PostingDate and DateFilter
		/// all resolve to it.
		/// </summary>
		[TzItem(TzPaymentFrnFilter.docDate)]
		[TzSelectField(true, 3)]
		[TzOrderField]
		[TzDateTimeJockerCriteria]
		docDate
	,
		[TzItem(TzPaymentFilter.text)]
		[TzSelectField(true, 4)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		text
	,
		[TzItem(TzPaymentFrnFilter.accountCode)]
		[TzSelectField(true, 5)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		accountCode
	,
		[TzItem(TzPaymentFilter.amount)]
		[TzSelectField(true, 6)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		amount
	,
		[TzItem(TzPaymentFrnFilter.currencyCode)]
		[TzSelectField(false, 7)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		currencyCode
	,
		[TzItem(TzPaymentFilter.fcAmount)]
		[TzSelectField(false, 8)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		fcAmount
	,
		[TzItem(TzPaymentFilter.paymentRate)]
		[TzSelectField(false, 9)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		paymentRate
	,
		[TzItem(TzPaymentFrnFilter.partyName)]
		[TzSelectField(false, false, -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		partyName
	,
		[TzItem(TzPaymentFrnFilter.modifyDate)]
		[TzSelectField(false, 10)]
		[TzDateTimeJockerCriteria]
		[TzOrderField]
		modifyDate
	,
		[TzItem(TzPaymentFrnFilter.isConfirmed)]
		[TzCriteriaField(TzFilterDependentType.Client, true)]
		isConfirmed
	,
		[TzItem(TzPaymentFrnFilter.userName)]
		[TzSelectField(false, 11)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		userName
	,
		[TzItem(TzPaymentFrnFilter.isKCAccount)]
		[TzSelectField(true, false, -1)]
		isKCAccount
	,
		[TzItem(TzPaymentFrnFilter.freePartyNum)]
		[TzSelectField(false, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		freePartyNum
	,
		[TzItem(TzPaymentFrnFilter.isDeleted)]
		[TzSelectField(false, false, -1)]
		[TzCriteriaField(TzFilterDependentType.Client, false)]
		[TzOrderField]
		isDeleted,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		PaymentType = paymentTransactionTypeFID,
		PayDate = docDate,
		Confirmed = isConfirmed,
		// Name, unter dem die Seite der manuellen Zahlungen (015) das Buchungsdatum filtert
		PostingDate = docDate,
		// Namen der Liste der manuellen Zahlungen (015 TzManualPaymentDVManager): Datumsfilter, gelöschte (abgewählte) Zahlungen
		DateFilter = docDate,
		Unselected = isDeleted,
	}
	/* PayablesPaymentOrderDataView */
	public enum TzPayablesPaymentOrderDataView
	{
		/// <summary>
		/// Values run paymentOrderID 0 through creationDate 11. Most aliases below are PascalCase
		/// copies of member names, and Date and tzAllPayablesPaymentOrder both resolve to
		/// creationDate (11).
		/// </summary>
		[TzItem(TzPaymentOrderFilter.paymentOrderID)]
		[TzSelectField(true, false, -1)]
		paymentOrderID
	,
		[TzItem(TzPaymentOrderFilter.sendDate)]
		[TzSelectField(false, 1)]
		[TzOrderField]
		[TzDateTimeJockerCriteria]
		sendDate
	,
		[TzItem(TzPaymentOrderFilter.orderNum)]
		[TzSelectField(true, 2)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		orderNum
	,
		[TzItem(TzPaymentOrderFilter.state)]
		[TzSelectField(true, 3)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		state
	,
		[TzItem(TzPaymentOrderFrnFilter.userName)]
		[TzSelectField(true, 8)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		userName
	,
		/// <summary>
		/// orderType is selectable and sortable but has no criteria attribute, while isPending
		/// below has criteria but no TzSelectField or TzOrderField.
		/// </summary>
		[TzItem(TzPaymentOrderFilter.orderType)]
		[TzSelectField(true, true, -1)]
		[TzOrderField]
		orderType
	,
		[TzItem(TzPaymentOrderFilter.text)]
		[TzSelectField(true, 4)]
		[TzOrderField]
		[TzTextCriteria(TzFilterDependentType.Client)]
		text
	,
		[TzItem(TzPaymentOrderFrnFilter.invoiceCount)]
		[TzSelectField(true, 5)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		invoiceCount
	,
		[TzItem(TzPaymentOrderFrnFilter.totalAmount)]
		[TzSelectField(true, 6)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		totalAmount
	,
		[TzItem(TzPaymentOrderFrnFilter.isPending)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		isPending
	,
		[TzItem(TzPaymentOrderFilter.bankMessage)]
		[TzSelectField(true, 7)]
		[TzOrderField]
		[TzCriteriaField(TzFilterDependentType.Client)]
		bankMessage
	,
		[TzItem(TzPaymentOrderFilter.creationDate)]
		[TzSelectField(true, 8)]
		[TzOrderField]
		[TzDateTimeJockerCriteria]
		creationDate,
		// Namen der Zahlungsauftragsliste (015 TzPaymentOrderDVManager, TzPaymentOrderNavPane): Spalten, pendente Aufträge, alle Aufträge nach Erstellungsdatum
		OrderNum = orderNum,
		SendDate = sendDate,
		State = state,
		OrderType = orderType,
		UserName = userName,
		Text = text,
		InvoiceCount = invoiceCount,
		TotalAmount = totalAmount,
		Date = creationDate,
		tzExportDetailDataView = isPending,
		tzAllPayablesPaymentOrder = creationDate,
	}
}
