/*
 * Describes the columns of the table marked TzTable.IsDefault as one enum. Each member from
 * defaultID = 0 to defRevenueAccountFID = 55 is a column, and its attributes give the database
 * name, field type, description and required state. For link columns they also give the target key
 * of the TzJoin, with an optional text tag and remove constraint. The remaining members are
 * aliases, each set equal to one of those columns, so a caller's own spelling yields the same
 * number as the column. The aliases carry no attributes, so anything read by reflection from
 * attributes is found only on the 56 column members.
 */
using System;
namespace IxtaVik
{

	/// <summary>
	/// The values are written out and run from 0 to 55 without a gap. A new column needs 56,
	/// because reusing a taken number compiles without complaint and makes the new member share its
	/// value with an existing column.
	/// </summary>
	[TzSetupTable(TzTable.IsDefault)]
	public enum TzIsDefaultFilter
	{
				/// <summary>
				/// The first TzField argument is the column name, which matches the member name for
				/// every column here. The second is the field type: each link column uses
				/// Integer1m, as do defaultID, defBudgetPeriodFID and defRepLanguageFID, which have
				/// no TzJoin.
				/// </summary>
				[TzDescription("Default unique identifier", TzRequieredState.optional)]
		[TzField("defaultID", TzFieldType.Integer1m)]defaultID= 0,
		/// <summary>
		/// clientFID is the only member marked TzCoincedenceField and the only join that passes
		/// TzRemoveConstraint.Auto. Its TzJoin names TzClientFilter.clientID with no text tag.
		/// </summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
			[TzJoin(TzClientFilter.clientID,TzRemoveConstraint.Auto)]
				[TzCoincedenceField()]
						clientFID= 1,
		/// <summary>
		/// defCountryFID, defCurrencyFID and defLanguageFID are requiered links whose TzJoin gives
		/// only the target key, passing neither a tag nor a TzRemoveConstraint.
		/// </summary>
		[TzDescription("Link to Client's Country", TzRequieredState.requiered)]
		[TzField("defCountryFID", TzFieldType.Integer1m)]
			[TzJoin(TzCountryFilter.countryID)]
						defCountryFID= 2,
		[TzDescription("Link to Client's Currency", TzRequieredState.requiered)]
		[TzField("defCurrencyFID", TzFieldType.Integer1m)]
			[TzJoin(TzCurrencyFilter.currencyID)]
						defCurrencyFID= 3,
		[TzDescription("Link to Client's Language", TzRequieredState.requiered)]
		[TzField("defLanguageFID", TzFieldType.Integer1m)]
			[TzJoin(TzLanguageFilter.languageID)]
						defLanguageFID= 4,
		/// <summary>
		/// The bank account link is optional and, like the country, currency and language links,
		/// passes no TzRemoveConstraint.
		/// </summary>
		[TzDescription("Link to default Client's Internal Bank Account", TzRequieredState.optional)]
		[TzField("defBankAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzBankAccountFilter.bankAccountID)]
						defBankAccountFID= 5,
		/// <summary>
		/// Both payment-type links join the same key, TzPayTypeFilter.payTypeID, and are told apart
		/// only by the tags "Deb" and "Cre". They are also the only link columns marked
		/// TzDefaultField.
		/// </summary>
		[TzDescription("Link to default debit payment type", TzRequieredState.requiered)]
		[TzField("defDebitPaymentTypeFID", TzFieldType.Integer1m)]
			[TzJoin(TzPayTypeFilter.payTypeID, "Deb")]
				[TzDefaultField()]
						defDebitPaymentTypeFID= 6,
		[TzDescription("Link to default credit payment type", TzRequieredState.requiered)]
		[TzField("defCreditPaymentTypeFID", TzFieldType.Integer1m)]
			[TzJoin(TzPayTypeFilter.payTypeID, "Cre")]
				[TzDefaultField()]
						defCreditPaymentTypeFID= 7,
		/// <summary>
		/// The debtor and creditor payment-term links both join TzPayTermFilter.payTermID without a
		/// tag, unlike the payment-type pair above.
		/// </summary>
		[TzDescription("Link to default debtor Payment Term", TzRequieredState.requiered)]
		[TzField("defDebtorPaymentTermFID", TzFieldType.Integer1m)]
			[TzJoin(TzPayTermFilter.payTermID)]
						defDebtorPaymentTermFID= 8,
		[TzDescription("Link to default creditor Payment Term", TzRequieredState.requiered)]
		[TzField("defCreditorPaymentTermFID", TzFieldType.Integer1m)]
			[TzJoin(TzPayTermFilter.payTermID)]
						defCreditorPaymentTermFID= 9,
		/// <summary>
		/// Members 10 to 16, 25 and 26 join TzAccountFilter.accountID with
		/// TzRemoveConstraint.Abort, while 48 to 51 and 53 to 55 join the same key with Resolve.
		/// Every account join carries its own tag, such as "DebDisc" here, so these many joins onto
		/// one key stay distinguishable.
		/// </summary>
		[TzDescription("Link to debtor discount Account", TzRequieredState.optional)]
		[TzField("defDebtorDiscountAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "DebDisc",TzRemoveConstraint.Abort)]
						defDebtorDiscountAccountFID= 10,
		[TzDescription("Link to creditor discount Account", TzRequieredState.optional)]
		[TzField("defCreditorDiscountAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "CreDisc",TzRemoveConstraint.Abort)]
						defCreditorDiscountAccountFID= 11,
		[TzDescription("Link to debtor write Off Account", TzRequieredState.optional)]
		[TzField("defDebtorWriteOffAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "DebWrite",TzRemoveConstraint.Abort)]
						defDebtorWriteOffAccountFID= 12,
		[TzDescription("Link to creditor write Off Account", TzRequieredState.optional)]
		[TzField("defCreditorWriteOffAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "CreWrite",TzRemoveConstraint.Abort)]
						defCreditorWriteOffAccountFID= 13,
		[TzDescription("Link to default fee Account", TzRequieredState.optional)]
		[TzField("defFeeAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Fee",TzRemoveConstraint.Abort)]
						defFeeAccountFID= 14,
		/// <summary>
		/// The tags "Deb" and "Cre" appear again here, but on joins to TzAccountFilter.accountID
		/// rather than to the payment-type key of members 6 and 7.
		/// </summary>
		[TzDescription("Link to default debtor Account (used in Payment(Transaction) Method)", TzRequieredState.optional)]
		[TzField("defDebtorAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Deb",TzRemoveConstraint.Abort)]
						defDebtorAccountFID= 15,
		[TzDescription("Link to default creditor Account (used in Payment(Transaction) Method)", TzRequieredState.optional)]
		[TzField("defCreditorAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Cre",TzRemoveConstraint.Abort)]
						defCreditorAccountFID= 16,
		/// <summary>
		/// Has no TzJoin despite the FID ending. The aliases BudgetPeriodFID, DefBudgetPeriodFID
		/// and tzStdPlanungsver all evaluate to 17.
		/// </summary>
		[TzDescription("Kind of default budget representation (4  = Quarters, 8 = Months)", TzRequieredState.optional)]
		[TzField("defBudgetPeriodFID", TzFieldType.Integer1m)]defBudgetPeriodFID= 17,
		/// <summary>
		/// Members 18 and 19 are the only Decimal0 columns. Along with 24, 27, 28, 29 and 31, they
		/// are the plain value columns marked TzDefaultField.
		/// </summary>
		[TzDescription("Default discount amount", TzRequieredState.optional)]
		[TzField("defAutoDiscountAmount", TzFieldType.Decimal0)]
			[TzDefaultField()]defAutoDiscountAmount= 18,
		[TzDescription("Maximum Amount with which invoices do not proposed to reminders", TzRequieredState.optional)]
		[TzField("defNoReminderAmount", TzFieldType.Decimal0)]
			[TzDefaultField()]defNoReminderAmount= 19,
		/// <summary>
		/// The four counters 20 to 23 are the only Integer1 columns. Together with the three
		/// country, currency and language links and the four payment-type and payment-term links,
		/// they make up the eleven members marked requiered.
		/// </summary>
		[TzDescription("Current Party Number", TzRequieredState.requiered)]
		[TzField("currPartyNum", TzFieldType.Integer1)]currPartyNum= 20,
		[TzDescription("Current Purchase Invoice Number", TzRequieredState.requiered)]
		[TzField("currPurchaseInvoiceNum", TzFieldType.Integer1)]currPurchaseInvoiceNum= 21,
		[TzDescription("Current Sales Invoice Number", TzRequieredState.requiered)]
		[TzField("currSalesInvoiceNum", TzFieldType.Integer1)]currSalesInvoiceNum= 22,
		[TzDescription("Current Reminder Number", TzRequieredState.requiered)]
		[TzField("currReminderNum", TzFieldType.Integer1)]currReminderNum= 23,
		/// <summary>
		/// clientConfig is the only member with TzRequieredState.none and the only Array column.
		/// The alias defaultValue evaluates to its value, 24.
		/// </summary>
		[TzDescription("Archived XML Client config (handled by the system)", TzRequieredState.none)]
		[TzField("clientConfig", TzFieldType.Array)]
			[TzDefaultField()]clientConfig= 24,
		/// <summary>
		/// The accrual and deferral account links, 25 and 26, use Abort like the account joins 10
		/// to 16. The recurrent-transaction aliases idefDefAccrualAccountFID and
		/// idefDefDeferralAccountFID at the end resolve to them.
		/// </summary>
		[TzDescription("Default account which used in accruals recurrent transactions", TzRequieredState.optional)]
		[TzField("defAccrualAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Accrual",TzRemoveConstraint.Abort)]
						defAccrualAccountFID= 25,
		[TzDescription("Default account which used in deferrals recurrent transactions", TzRequieredState.optional)]
		[TzField("defDeferralAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Deferral",TzRemoveConstraint.Abort)]
						defDeferralAccountFID= 26,
		/// <summary>
		/// Members 27 and 28 are the only Date columns, and both are marked TzDefaultField.
		/// DefaultPeriodFrom and idefRecurringFromDate resolve to 27; DefaultPeriodTo and
		/// idefRecurringUntilDate resolve to 28.
		/// </summary>
		[TzDescription("Default begin date of recurrent transaction", TzRequieredState.optional)]
		[TzField("defRecurrentDateFrom", TzFieldType.Date)]
			[TzDefaultField()]defRecurrentDateFrom= 27,
		[TzDescription("Default end date of recurrent transaction", TzRequieredState.optional)]
		[TzField("defRecurrentDateUntil", TzFieldType.Date)]
			[TzDefaultField()]defRecurrentDateUntil= 28,
		/// <summary>
		/// The yes/no columns described with "Whether" or "Wether" are declared with either
		/// TzFieldType.True (29, 31 and 38 to 42) or TzFieldType.False (32 to 35 and 45 to 47).
		/// </summary>
		[TzDescription("Whether the client address included to reminder report", TzRequieredState.optional)]
		[TzField("inclAddressInReport", TzFieldType.True)]
			[TzDefaultField()]inclAddressInReport= 29,
		/// <summary>
		/// Has no TzJoin, whereas defLanguageFID (4) and defPartyLanguageFID (37) both join
		/// TzLanguageFilter.languageID. RepLanguageFID, CurrRepLanguageFID and DefRepLanguageFID
		/// all resolve to 30.
		/// </summary>
		[TzDescription("Default Report Language", TzRequieredState.optional)]
		[TzField("defRepLanguageFID", TzFieldType.Integer1m)]defRepLanguageFID= 30,
		[TzDescription("Position of text in reminder reports", TzRequieredState.optional)]
		[TzField("isLeftPosition", TzFieldType.True)]
			[TzDefaultField()]isLeftPosition= 31,
		/// <summary>
		/// The four members 32 to 35 are reached through the aliases DebitPartyNumFree,
		/// DebitInvoiceNumFree, CreditPartyNumFree and CreditInvoiceNumFree.
		/// isCustomerUseInvoiceNum and isSupplierUseInvoiceNum also map to 33 and 35.
		/// </summary>
		[TzDescription("Wether the free party number should be used in receivables reporting", TzRequieredState.optional)]
		[TzField("useDebtorFreePartyNum", TzFieldType.False)]useDebtorFreePartyNum= 32,
		[TzDescription("Wether the free invoice number should be used in receivables reporting", TzRequieredState.optional)]
		[TzField("useDebtorFreeInvoiceNum", TzFieldType.False)]useDebtorFreeInvoiceNum= 33,
		[TzDescription("Wether the free party number should be used in payables reporting", TzRequieredState.optional)]
		[TzField("useCreditorFreePartyNum", TzFieldType.False)]useCreditorFreePartyNum= 34,
		[TzDescription("Wether the free invoice number should be used in payables reporting", TzRequieredState.optional)]
		[TzField("useCreditorFreeInvoiceNum", TzFieldType.False)]useCreditorFreeInvoiceNum= 35,
		[TzDescription("Default Country for Party", TzRequieredState.optional)]
		[TzField("defPartyCountryFID", TzFieldType.Integer1m)]
			[TzJoin(TzCountryFilter.countryID)]
						defPartyCountryFID= 36,
		[TzDescription("Default Language for Party", TzRequieredState.optional)]
		[TzField("defPartyLanguageFID", TzFieldType.Integer1m)]
			[TzJoin(TzLanguageFilter.languageID)]
						defPartyLanguageFID= 37,
		[TzDescription("Whether sender address include to Single Invoice Report", TzRequieredState.optional)]
		[TzField("inclSenderAddressIR", TzFieldType.True)]inclSenderAddressIR= 38,
		[TzDescription("Whether address on left postition in Single Invoice Report", TzRequieredState.optional)]
		[TzField("isLeftPositionIR", TzFieldType.True)]isLeftPositionIR= 39,
		[TzDescription("Whether vat included in Single Invoice Report", TzRequieredState.optional)]
		[TzField("isVATIncludedIR", TzFieldType.True)]isVATIncludedIR= 40,
		[TzDescription("Whether us VAT in Single Invoice Report", TzRequieredState.optional)]
		[TzField("useVATIR", TzFieldType.True)]useVATIR= 41,
		[TzDescription("Whether total Row 1 is used for VAT simplified  in Single Invoice Report", TzRequieredState.optional)]
		[TzField("useTotalRow1IR", TzFieldType.True)]useTotalRow1IR= 42,
		/// <summary>
		/// Members 43 and 44 are the only String columns, each declared with the extra arguments 0
		/// and 64. FreeSalesInvoiceNum and FreePurchaseInvoiceNum resolve to them.
		/// </summary>
		[TzDescription("Current Sales Invoice Free Number", TzRequieredState.optional)]
		[TzField("currSalesInvoiceFreeNum", TzFieldType.String,0, 64)]currSalesInvoiceFreeNum= 43,
		[TzDescription("Current Purchase Invoice Free Number", TzRequieredState.optional)]
		[TzField("currPurchaseInvoiceFreeNum", TzFieldType.String,0, 64)]currPurchaseInvoiceFreeNum= 44,
		[TzDescription("Update daily rates when ntransaction saved with new rate", TzRequieredState.optional)]
		[TzField("updateRate", TzFieldType.False)]updateRate= 45,
		[TzDescription("Automatically control ISO codes country, languages, etc.", TzRequieredState.optional)]
		[TzField("controlMDISO", TzFieldType.False)]controlMDISO= 46,
		[TzDescription("Automatically add discount for cerdit/debit notes", TzRequieredState.optional)]
		[TzField("autoDiscountCreditNote", TzFieldType.False)]autoDiscountCreditNote= 47,
		/// <summary>
		/// From here to the last column, every join passes TzRemoveConstraint.Resolve.
		/// </summary>
		[TzDescription("Link to default rounding difference account", TzRequieredState.optional)]
		[TzField("defRoundDifferenceAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "RoundDiff",TzRemoveConstraint.Resolve)]
						defRoundDifferenceAccountFID= 48,
		[TzDescription("Link to default shipping and handling account", TzRequieredState.optional)]
		[TzField("defShippingAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "ShipHandl",TzRemoveConstraint.Resolve)]
						defShippingAccountFID= 49,
		[TzDescription("Link to default charge account", TzRequieredState.optional)]
		[TzField("defChargeAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Charge",TzRemoveConstraint.Resolve)]
						defChargeAccountFID= 50,
		[TzDescription("Link to default discount account", TzRequieredState.optional)]
		[TzField("defDiscountAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "eInvDisc",TzRemoveConstraint.Resolve)]
						defDiscountAccountFID= 51,
		/// <summary>
		/// defDebtorPartyFID is the only link to TzPartyFilter.partyID, and it has no tag. Its
		/// aliases include IS_DefaultDebtor, debitorIdentifierFID, Party and PartieFID, all equal
		/// to 52.
		/// </summary>
		[TzDescription("Link to default party debtor", TzRequieredState.optional)]
		[TzField("defDebtorPartyFID", TzFieldType.Integer1m)]
			[TzJoin(TzPartyFilter.partyID,TzRemoveConstraint.Resolve)]
						defDebtorPartyFID= 52,
		[TzDescription("Link to default cash account", TzRequieredState.optional)]
		[TzField("defCashAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Cash",TzRemoveConstraint.Resolve)]
						defCashAccountFID= 53,
		[TzDescription("Link to default cost account", TzRequieredState.optional)]
		[TzField("defCostAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Cost",TzRemoveConstraint.Resolve)]
						defCostAccountFID= 54,
		[TzDescription("Link to default revenue account", TzRequieredState.optional)]
		[TzField("defRevenueAccountFID", TzFieldType.Integer1m)]
			[TzJoin(TzAccountFilter.accountID, "Revenue",TzRemoveConstraint.Resolve)]
						defRevenueAccountFID= 55,

						#region Aliasnamen (009_JalraRex)
						// Namen, unter denen 009_JalraRex die Spalten anspricht
						IRD = defaultID,
						/// <summary>
						/// Each alias is the same constant as its column; for example, defaultValue
						/// is 24. A switch over this enum therefore cannot list a column and its
						/// alias as separate case labels. ToString on 24 may return either name, so
						/// a value cannot tell which spelling produced it.
						/// </summary>
						defaultValue = clientConfig,
						/// <summary>
						/// Enum names are case-sensitive, so ClientID here and clientID further
						/// down are two distinct members. Both are 1, so a case-insensitive
						/// Enum.Parse gives the same value whichever of them it matches.
						/// </summary>
						ClientID = clientFID,
						ClientFID = clientFID,
						LanguageFID = defLanguageFID,
						CreditPaymentTypeFID = defCreditPaymentTypeFID,
						DebitPaymentTypeFID = defDebitPaymentTypeFID,
						PartyLanguageFID = defPartyLanguageFID,
						AccrualAccountFID = defAccrualAccountFID,
						CashAccountFID = defCashAccountFID,
						ChargeAccountFID = defChargeAccountFID,
						CostAccountFID = defCostAccountFID,
						CountryFID = defCountryFID,
						CreditorAccountFID = defCreditorAccountFID,
						CreditorDiscountAccountFID = defCreditorDiscountAccountFID,
						CreditorPaymentTerm = defCreditorPaymentTermFID,
						CreditorWriteOffAccountFID = defCreditorWriteOffAccountFID,
						DebtorAccountFID = defDebtorAccountFID,
						DebtorDiscountAccountFID = defDebtorDiscountAccountFID,
						DebtorPaymentTerm = defDebtorPaymentTermFID,
						DebtorWriteOffAccountFID = defDebtorWriteOffAccountFID,
						DeferralAccountFID = defDeferralAccountFID,
						DiscountAccountFID = defDiscountAccountFID,
						FeeAccountFID = defFeeAccountFID,
						RevenueAccountFID = defRevenueAccountFID,
						RoundDifferenceAccountFID = defRoundDifferenceAccountFID,
						ShippingAccountFID = defShippingAccountFID,
						clientID = clientFID,
						BudgetPeriodFID = defBudgetPeriodFID,
						/// <summary>
						/// CurrencyFID is one of many names for defCurrencyFID. DefCurrencyFID,
						/// DefaultCurrencyFID, DefaultCurID, TzCurrencyID, KeyCurrency, CurId and
						/// BuchID, among others, all evaluate to 3.
						/// </summary>
						CurrencyFID = defCurrencyFID,
						LastPartyNum = currPartyNum,
						LastPurchaseInvoiceNum = currPurchaseInvoiceNum,
						LastReminderNum = currReminderNum,
						LastSalesInvoiceNum = currSalesInvoiceNum,
						PartyCountryFID = defPartyCountryFID,
						BankAccountFID = defBankAccountFID,
						/// <summary>
						/// DefBudgetPeriodFID repeats the value of BudgetPeriodFID above. Both are
						/// 17.
						/// </summary>
						DefBudgetPeriodFID = defBudgetPeriodFID,
						DefaultsClientID = clientFID,
						FreePurchaseInvoiceNum = currPurchaseInvoiceFreeNum,
						FreeSalesInvoiceNum = currSalesInvoiceFreeNum,
						RepLanguageFID = defRepLanguageFID,
						defaultCreditPaytype = defCreditPaymentTypeFID,
						defaultDebitPaytype = defDebitPaymentTypeFID,
						ControlMDISO = controlMDISO,
						DefCurrencyFID = defCurrencyFID,
						DefaultCurrencyFID = defCurrencyFID,
						DefaultPeriodFrom = defRecurrentDateFrom,
						DefaultPeriodTo = defRecurrentDateUntil,
						InclAddressInReminder = inclAddressInReport,
						LeftPositionInReminder = isLeftPosition,
						fldDEFCURRENCYFID = defCurrencyFID,
						iisDefaultCyFID = defCurrencyFID,
						CurrRepLanguageFID = defRepLanguageFID,
						/// <summary>
						/// CurrentPartyNo, LastPartyNum and PartyNum all resolve to the counter
						/// currPartyNum, 20.
						/// </summary>
						CurrentPartyNo = currPartyNum,
						DebtorAccountPartyFID = defDebtorPartyFID,
						DefRepLanguageFID = defRepLanguageFID,
						DefaultCreditorPayTermFID = defCreditorPaymentTermFID,
						DefaultCurID = defCurrencyFID,
						DefaultDebitorPayTermFID = defDebtorPaymentTermFID,
						DefaultForClientID = clientFID,
						FYGUID = clientFID,
						IsDefault_ID = defaultID,
						TzCurrencyID = defCurrencyFID,
						debitorIdentifierFID = defDebtorPartyFID,
						flCLI_ID = clientFID,
						fldCLIENTFID = clientFID,
						id = defaultID,
						isCustomerUseInvoiceNum = useDebtorFreeInvoiceNum,
						isSupplierUseInvoiceNum = useCreditorFreeInvoiceNum,
						tzClient_ID = clientFID,
						/// <summary>
						/// tzStdBankkontoFID and BankAccountFID both resolve to defBankAccountFID,
						/// 5.
						/// </summary>
						tzStdBankkontoFID = defBankAccountFID,
						tzStdPlanungsver = defBudgetPeriodFID,
						AccountFID_Cost = defCostAccountFID,
						AccountFID_Revenue = defRevenueAccountFID,
						ClID = clientFID,
						Client = clientFID,
						ClientGUID = clientFID,
						DefaultsCreditorAccountAuditFID = defCreditorAccountFID,
						DefaultsDebitorAccountAuditFID = defDebtorAccountFID,
						DefaultsDiscountAccountAuditFID = defDiscountAccountFID,
						Dft_Cur = defCurrencyFID,
						IsDefault = defaultID,
						IsDefaultFID = defaultID,
						/// <summary>
						/// IsDefaultID and IsDefaultId differ only in case. Both evaluate to 0, as
						/// do IRD, IsDefault, IsDefaultFID, IsDefault_ID and flDEFAULT_ID.
						/// </summary>
						IsDefaultID = defaultID,
						IsDefaultId = defaultID,
						TzClientID = clientFID,
						UpdateRates = updateRate,
						flCURRENCY_ID = defCurrencyFID,
						flDEFAULT_ID = defaultID,
						objectFID = defCurrencyFID,
						reference = clientFID,
						tDefCreditorDiscountAccountFID = defCreditorDiscountAccountFID,
						tDefCreditorWriteOffAccountFID = defCreditorWriteOffAccountFID,
						tDefDebtorDiscountAccountFID = defDebtorDiscountAccountFID,
						tDefDebtorWriteOffAccountFID = defDebtorWriteOffAccountFID,
						tDefFeeAccountFID = defFeeAccountFID,
						tabClientsFID = clientFID,
						tclientID = clientFID,
						value = clientFID,
						#endregion

				#region Aliasnamen (015_PELVATOR ATM-Import)
				// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
				CurId = defCurrencyFID,
				/// <summary>
				/// Both names in this group resolve to defCurrencyFID, so either one yields 3.
				/// </summary>
				BuchID = defCurrencyFID,
				#endregion
		// Namen der Vorgaben im Client (015 TzFormDefaults, TzFormClientDetail)
		PartieFID = defDebtorPartyFID,
		/// <summary>
		/// Several columns in this block get two names side by side. For example, PartieFID and
		/// Party both give 52, and RndAccountFID and RoundingAccount both give 48.
		/// </summary>
		Party = defDebtorPartyFID,
		RndAccountFID = defRoundDifferenceAccountFID,
		RoundingAccount = defRoundDifferenceAccountFID,
		/// <summary>
		/// The numbered names here cross over to differently named columns: ChargeTaxAccount1FID is
		/// the shipping account, 49, and ChargeTaxAccount2FID is the charge account, 50.
		/// </summary>
		ChargeTaxAccount1FID = defShippingAccountFID,
		ShippingAccount = defShippingAccountFID,
		ChargeTaxAccount2FID = defChargeAccountFID,
		ChargeAccount = defChargeAccountFID,
		DiscountAccount = defDiscountAccountFID,
		DeDiscountAccountFID = defDebtorDiscountAccountFID,
		DebtorDiscount = defDebtorDiscountAccountFID,
		DeWriteOffAccountFID = defDebtorWriteOffAccountFID,
		DebtorWriteOff = defDebtorWriteOffAccountFID,
		CrDiscountAccountFID = defCreditorDiscountAccountFID,
		CreditorDiscount = defCreditorDiscountAccountFID,
		CrWriteOffAccountFID = defCreditorWriteOffAccountFID,
		CreditorWriteOff = defCreditorWriteOffAccountFID,
		/// <summary>
		/// DefferalAccount is spelled as it stands. It resolves to defDeferralAccountFID, 26.
		/// </summary>
		DefferalAccount = defDeferralAccountFID,
		AccrualAccount = defAccrualAccountFID,
		PaymentDebitAccountFID = defDebtorAccountFID,
		DebitAccount = defDebtorAccountFID,
		PaymentCreditAccountFID = defCreditorAccountFID,
		CreditAccount = defCreditorAccountFID,
		ChargeCreditAccountFID = defFeeAccountFID,
		FeeAccount = defFeeAccountFID,
		CamtKasseAccountFID = defCashAccountFID,
		CamtKassenkonto = defCashAccountFID,
		CamtCostAccountFID = defCostAccountFID,
		CamtAufwandskonto = defCostAccountFID,
		CamtRevenueAccountFID = defRevenueAccountFID,
		CamtErtragskonto = defRevenueAccountFID,
		DePayTypeFID = defDebitPaymentTypeFID,
		DebtorPaymentType = defDebitPaymentTypeFID,
		CrPayTypeFID = defCreditPaymentTypeFID,
		CreditorPaymentType = defCreditPaymentTypeFID,
		/// <summary>
		/// KeyCountry, KeyCurrency and KeyLanguage resolve to the client links 2, 3 and 4, not to
		/// the party defaults 36 and 37.
		/// </summary>
		KeyCountry = defCountryFID,
		KeyCurrency = defCurrencyFID,
		KeyLanguage = defLanguageFID,
		DebitPartyNumFree = useDebtorFreePartyNum,
		DebitInvoiceNumFree = useDebtorFreeInvoiceNum,
		CreditPartyNumFree = useCreditorFreePartyNum,
		CreditInvoiceNumFree = useCreditorFreeInvoiceNum,
		// Namen der Zahlungsmasken (015 TzManualPaymentEditor, TzPaymentRunEditor): Vorgabekonten für Skonto, Verlust, Spesen
		DefDebtorWriteOffAccountFID = defDebtorWriteOffAccountFID,
		/// <summary>
		/// These names differ from the column names only in their first letter. For example,
		/// DefCreditorWriteOffAccountFID and defCreditorWriteOffAccountFID are both 13.
		/// </summary>
		DefCreditorWriteOffAccountFID = defCreditorWriteOffAccountFID,
		DefDebtorDiscountAccountFID = defDebtorDiscountAccountFID,
		DefCreditorDiscountAccountFID = defCreditorDiscountAccountFID,
		feeAccountFID = defFeeAccountFID,
		// Namen der Zahlungs- und Abgleichsmasken (015 ReconciliationManager, TzFormReconcilationPaymentRun, TzPaymentInvoiceDetails): Vorgabekonten Debitor/Kreditor/Kasse, Skonto- und Abschreibungskonten, Vorgabe-Debitor
		DB_FID = defDebtorAccountFID,
		CR_FID = defCreditorAccountFID,
		NAT_FID = defCashAccountFID,
		IS_DefaultDebtor = defDebtorPartyFID,
		IsDefaultCustomerDiscountAFID = defDebtorDiscountAccountFID,
		IsDefaultCustomerWriteOffAFID = defDebtorWriteOffAccountFID,
		IsDefaultSupplierDiscountAFID = defCreditorDiscountAccountFID,
		IsDefaultSupplierWriteOffAFID = defCreditorWriteOffAccountFID,
		/// <summary>
		/// The four names ending in Debitor or Creditor resolve, in order, to 10, 11, 12 and 13.
		/// </summary>
		defaultDiscDebitor = defDebtorDiscountAccountFID,
		defaultDiscCreditor = defCreditorDiscountAccountFID,
		defaultWriteOffDebitor = defDebtorWriteOffAccountFID,
		defaultWriteOffCreditor = defCreditorWriteOffAccountFID,

		// Parteifenster (015): Vorgaben einer neuen Partei
		CountryID = defPartyCountryFID,
		LanguageID = defPartyLanguageFID,
		PartyNum = currPartyNum,
		/// <summary>
		/// PayMethodID and PayTypeID both give the debit payment type, 6. The creditor side uses
		/// CreditorPayMethodID, which gives 7.
		/// </summary>
		PayMethodID = defDebitPaymentTypeFID,
		PayTypeID = defDebitPaymentTypeFID,
		DebtorPayTermID = defDebtorPaymentTermFID,
		DebtorAccountID = defDebtorAccountFID,
		CreditorPayMethodID = defCreditPaymentTypeFID,
		CreditorPayTermID = defCreditorPaymentTermFID,
		CreditorAccountID = defCreditorAccountFID,
		// Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor)
		idefDefAccrualAccountFID = defAccrualAccountFID,
		idefDefDeferralAccountFID = defDeferralAccountFID,
		idefRecurringFromDate = defRecurrentDateFrom,
		idefRecurringUntilDate = defRecurrentDateUntil,
	}
}
