/*
 * Lists the columns of the VAT data view. Each column is mapped by TzItem to a member of
 * TzVATFilter or TzVATFrnFilter, so the integers in this enum are its own and do not match those
 * enums; for example, code is 3 here but 2 in TzVATFilter. The aliases after vatPeriodFID reuse
 * existing values.
 */
namespace IxtaVik {
	public enum TzVATDataView {
		/// <summary>
		/// vatID, accountFID and vatPeriodFID use TzSelectField(true, false, -1) and carry no
		/// criteria or order attributes. clientFID has no TzSelectField at all. Every other member
		/// passes a second argument from 0 to 7, each number used once.
		/// </summary>
		[TzItem(TzVATFilter.vatID)]
		[TzSelectField(true, false, -1)]
		vatID = 0,
		[TzItem(TzVATFilter.clientFID)]
		clientFID = 1,
		[TzItem(TzVATFrnFilter.accountFID)]
		[TzSelectField(true, false, -1)]
		accountFID = 2,
		[TzItem(TzVATFilter.code)]
		[TzSelectField(true, 0)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		code = 3,
		[TzItem(TzVATFrnFilter.accountCode)]
		[TzSelectField(true, 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		accountCode = 4,
		[TzItem(TzVATFilter.isInclusive)]
		[TzSelectField(true, 3)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isInclusive = 5,
		[TzItem(TzVATFrnFilter.isInputTax)]
		[TzSelectField(true, 4)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isInputTax = 6,
		[TzItem(TzVATFrnFilter.rate)]
		[TzSelectField(true, 5)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		rate = 7,
		[TzItem(TzVATFrnFilter.quote)]
		[TzSelectField(true, 6)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		quote = 8,
		/// <summary>
		/// description is declared late but passes 1 to TzSelectField, so the numbers in that
		/// argument do not follow declaration order.
		/// </summary>
		[TzItem(TzVATFilter.description)]
		[TzSelectField(true, 1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		description = 9,
		[TzItem(TzVATFrnFilter.isUsed)]
		[TzSelectField(true, 7)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isUsed = 10,
		[TzItem(TzVATFrnFilter.vatPeriodFID)]
		[TzSelectField(true, false, -1)]
		vatPeriodFID = 11,
		// Namen, unter denen die MWST-Ansicht des Clients (015 TzVATDVManager) die Spalten anspricht
		VATCode = code,
		VATDescription = description,
		VATAccount = accountCode,
		VATInclExcl = isInclusive,
		VATIsInputTax = isInputTax,
		VATRate = rate,
		VATQuote = quote,

		// MWST-Liste (015)
		VATNotUsed = isUsed,
	}
}
