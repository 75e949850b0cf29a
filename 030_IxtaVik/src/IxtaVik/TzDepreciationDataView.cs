/*
 * Maps depreciation view columns onto TzDepreciationFilter through TzItem. name and rate take
 * select positions 0 and 1 and act as order and client-dependent criteria. depreciationID gets
 * position -1, and clientFID has no TzSelectField.
 */
namespace IxtaVik
{
    public enum TzDepreciationDataView
	{
		[TzSelectField(true, false, -1), TzItem(TzDepreciationFilter.depreciationID)]
		depreciationID,
		[TzItem(TzDepreciationFilter.clientFID)]
		clientFID,
		[TzSelectField(true, new object[] { 0 }), TzOrderField, TzTextCriteria(TzFilterDependentType.Client), TzItem(TzDepreciationFilter.name)]
		name,
		[TzSelectField(true, new object[] { 1 }), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzItem(TzDepreciationFilter.rate)]
		rate,
		// Namen, unter denen die Datenansicht des Clients (015 TzDepreciationDVManager) die Spalten anspricht
		Name = name,
		Rate = rate,
	}
}
