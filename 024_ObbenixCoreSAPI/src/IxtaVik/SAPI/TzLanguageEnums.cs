/*
 * Describes the language record through three attribute-tagged enums. TzLanguageFilter ties each
 * member to a column name and a field type, and for strings also two length numbers, such as 1 and
 * 3 for code. TzLanguageFrnFilter declares further columns for the same table. TzLanguageDataView
 * builds the view by pointing each member at a member of one of those filters. Renaming or
 * removing a filter member therefore breaks the view's attributes at compile time.
 */
using System;

namespace IxtaVik {
	#region TzLanguage.DataView  ----------------------------------------------------
	public enum TzLanguageDataView {
		[TzItem(TzLanguageFilter.languageID)]
		[TzSelectField(retrieved : true, ascending: false)]
		countryID = 0,

		[TzItem(TzLanguageFilter.clientFID)]
		clientFID = 1,

		[TzItem(TzLanguageFilter.code)]
		[TzSelectField(retrieved : true, rank: 0)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		code = 2,

		[TzItem(TzLanguageFilter.name)]
		[TzSelectField(retrieved : true, rank: 1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]

		name = 3,

		/// <summary>
		/// Unlike the other view members, this one points into TzLanguageFrnFilter rather than
		/// TzLanguageFilter.
		/// </summary>
		[TzItem(TzLanguageFrnFilter.isDefault)]
		[TzSelectField(retrieved : true, rank: 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDefault = 4,
	}
	#endregion

	#region TzLanguage.Filter -------------------------------------------------------
	[TzSetupTable(TzTable.Language)]
	public enum TzLanguageFilter {
		[TzDescription("Language unique identifier", TzRequieredState.requiered)]
		[TzField("languageID", TzFieldType.Integer1m)]
		languageID = 0,

		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		clientFID = 1,

		[TzDescription("Language code", TzRequieredState.requiered)]
		[TzField("code", TzFieldType.String, 1, 3)]
		[TzCoincedenceField]
		[TzLocalizationAttribute(7000, "code", null)]
		code = 2,

		[TzDescription("Language name", TzRequieredState.requiered)]
		[TzField("name", TzFieldType.String, 1, 35)]
		name = 3,
	}
	#endregion

	#region TzLanguage.Filter.Frn ----------------------------------------------------
	/// <summary>
	/// A second column set for the same TzTable.Language, passed optional: true; its first two
	/// members also name a TzCriteriaFilter value.
	/// </summary>
	[TzSetupTable(TzTable.Language,optional: true)]
	public enum TzLanguageFrnFilter {
		[TzField("defLanguageFID", TzFieldType.Integer1m, TzCriteriaFilter.defLanguageFID)]
		defLanguageFID = 0,

		[TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultLanguage)]
		isDefault = 1,

		[TzField("convertedCode", TzFieldType.String, 1, 3, optional : false)]
		[TzLocalizationAttribute(533113, "Code before convertion", null)]
		convertedCode = 2,
	}
	#endregion
}
