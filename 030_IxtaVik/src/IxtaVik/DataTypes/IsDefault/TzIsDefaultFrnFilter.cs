/*
 * Maps the IsDefault setup table's default settings to code columns. Most members use TzReference
 * to tie a code name to an ID field of TzIsDefaultFilter and to the code field of the table that
 * the ID points into. Members 16 and 17 are instead declared as direct integer fields. Values are
 * explicit, and two aliases at the end reuse values 1 and 16, so renumbering a member also moves
 * its alias.
 */
using System;
namespace IxtaVik
{

	[TzSetupTable(TzTable.IsDefault,true)]
	public enum TzIsDefaultFrnFilter
	{
				/// <summary>
				/// Country, currency and language resolve against their own filters and carry no
				/// TzDefaultField, unlike the account members.
				/// </summary>
				[TzReference("defCountryCode", TzIsDefaultFilter.defCountryFID, TzCountryFilter.code)]defCountryCode= 0,
		[TzReference("defCurrencyCode", TzIsDefaultFilter.defCurrencyFID, TzCurrencyFilter.isoCode)]defCurrencyCode= 1,
		[TzReference("defLanguageCode", TzIsDefaultFilter.defLanguageFID, TzLanguageFilter.code)]defLanguageCode= 2,
		/// <summary>
		/// Each account default resolves its ID through TzAccountFrnFilter.code and is marked with
		/// TzDefaultField.
		/// </summary>
		[TzReference("defDebtorDiscountAccountCode", TzIsDefaultFilter.defDebtorDiscountAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defDebtorDiscountAccountCode= 3,
		[TzReference("defCreditorDiscountAccountCode", TzIsDefaultFilter.defCreditorDiscountAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defCreditorDiscountAccountCode= 4,
		[TzReference("defDebtorWriteOffAccountCode", TzIsDefaultFilter.defDebtorWriteOffAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defDebtorWriteOffAccountCode= 5,
		[TzReference("defCreditorWriteOffAccountCode", TzIsDefaultFilter.defCreditorWriteOffAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defCreditorWriteOffAccountCode= 6,
		[TzReference("defFeeAccountCode", TzIsDefaultFilter.defFeeAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defFeeAccountCode= 7,
		[TzReference("defDebtorAccountCode", TzIsDefaultFilter.defDebtorAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defDebtorAccountCode= 8,
		[TzReference("defCreditorAccountCode", TzIsDefaultFilter.defCreditorAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defCreditorAccountCode= 9,
		[TzReference("defAccrualAccountCode", TzIsDefaultFilter.defAccrualAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defAccrualAccountCode= 10,
		[TzReference("defDeferralAccountCode", TzIsDefaultFilter.defDeferralAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defDeferralAccountCode= 11,
			
		[TzReference("defRoundDifferenceAccountCode", TzIsDefaultFilter.defRoundDifferenceAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defRoundDifferenceAccountCode= 12,
		[TzReference("defShippingAccountCode", TzIsDefaultFilter.defShippingAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defShippingAccountCode= 13,
		[TzReference("defChargeAccountCode", TzIsDefaultFilter.defChargeAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defChargeAccountCode= 14,
		[TzReference("defDiscountAccountCode", TzIsDefaultFilter.defDiscountAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defDiscountAccountCode= 15,
		/// <summary>
		/// Unlike the reference members, this is a direct integer field joined to
		/// TzPayTermFilter.payTermID and marked for validation. The alias DebtorWriteOffAccountFID
		/// below shares its value, 16.
		/// </summary>
		[TzDescription("Obsolete Link to default creditor Payment Term")]
		[TzField("defPaymentTermFID", TzFieldType.Integer1m, false)]
			[TzJoin(TzPayTermFilter.payTermID)]
				[TzValidationField()]defPaymentTermFID= 16,
		/// <summary>
		/// This uses the same field form as member 16, but has neither a join nor a validation
		/// marker.
		/// </summary>
		[TzDescription("Obsolete Link to default money account")]
		[TzField("defMoneyAccountFID", TzFieldType.Integer1m, false)]
				defMoneyAccountFID= 17,
		/// <summary>
		/// Numbering resumes at 18 after the two direct fields, so the explicit values stay
		/// contiguous from 0 to 20.
		/// </summary>
		[TzReference("defCashAccountCode", TzIsDefaultFilter.defCashAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defCashAccountCode= 18,
		[TzReference("defCostAccountCode", TzIsDefaultFilter.defCostAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defCostAccountCode= 19,
		[TzReference("defRevenueAccountCode", TzIsDefaultFilter.defRevenueAccountFID, TzAccountFrnFilter.code)]
			[TzDefaultField()]defRevenueAccountCode= 20,

				#region Aliasnamen (009_JalraRex)
				// Namen, unter denen 009_JalraRex die Spalten anspricht
				flCURRENCY_CODE = defCurrencyCode,
				// TzIsDefaultManager.OnCheckRow: die alte gemeinsame Zahlungsbedingung, übernommen für Debitoren und Kreditoren
				DebtorWriteOffAccountFID = defPaymentTermFID,
				#endregion
	}
}
